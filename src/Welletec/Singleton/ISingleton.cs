namespace Welletec.Singleton
{
    /// <summary>
    /// SingletonCreator calls OnSingletonInit once on each instance it makes.
    /// </summary>
    public interface ISingleton
    {
        void OnSingletonInit();
    }
}
