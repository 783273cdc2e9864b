using UnityEngine;

namespace Welletec.Singleton
{
    public abstract class SingletonMono<T> : MonoBehaviour, ISingleton where T : SingletonMono<T>
    {
        private static T s_instance;

        /// <summary>
        /// Made on first use; a destroyed instance compares equal to null and is made again.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = SingletonCreator.CreateSingletonMono<T>();
                }
                return s_instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
