using System;
using System.Reflection;
using UnityEngine;

namespace Welletec.Singleton
{
    /**
	 * @brief SingletonCreator class, can respond for SingletonMonoAutoCreator and SingletonAutoCreator
	*/

    public class SingletonCreator : object
    {
        public SingletonCreator()
        {
        }
        /**
		 * @brief SingletonMono creator. To use this, T can not be normal Singleton.
		 * @template This class must be MonoBehaviour. 
		*/
        public static T CreateSingletonMono<T>()
            where T : MonoBehaviour, ISingleton
        {
            // A matching object already in the loaded scene is reused, and OnSingletonInit is only
            // called for a newly created one.
            T instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
            if (instance == null)
            {
                GameObject obj = new GameObject("[Singleton] " + typeof(T).Name);
                // The new object survives scene loads, so later lookups keep finding the same
                // instance.
                GameObject.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<T>();
                instance.OnSingletonInit();
                
            }

            return instance;
        }
        /**
         * @brief Singleton creator. A public parameterless ctor is nessesary.  To use this, T can not be SingletonMono.
         */
        public static T CreateSingleton<T>()
            where T : class, ISingleton
        {
            ConstructorInfo[] ctors = typeof(T).GetConstructors();
            // GetConstructors returns only public constructors, so T needs a public parameterless
            // one; nothing is cached here, and each call builds a new instance.
            ConstructorInfo ctor = Array.Find(ctors, c => c.GetParameters().Length == 0);
            if (ctor == null)
            {
                throw new Exception("Non-public ctor() not found! in " + typeof(T));
            }

            T instance = ctor.Invoke(null) as T;
            instance.OnSingletonInit();

            return instance;
        }
    }
}
