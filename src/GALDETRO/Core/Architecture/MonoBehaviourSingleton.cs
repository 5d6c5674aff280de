/*
 * Gives a component type T one instance that lives as long as the application: Instance finds it
 * in the scene, or creates a GameObject named after the type carrying it, and keeps it across
 * scene loads. It can be read from any Awake, including one that runs before the instance's own.
 */
using UnityEngine;

namespace GALDETRO.Core.Architecture
{
    public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so it is found or created again.
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}
