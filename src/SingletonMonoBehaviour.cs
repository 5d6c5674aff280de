/*
 * Gives each component type T one shared instance, either found in the scene or created on a new
 * GameObject named after the type.
 */
using UnityEngine;
using MyCustom;

public abstract class SingletonMonoBehaviour<T> : CustomMonoBehaviour
	where T : CustomMonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// Unity's overloaded equality treats a destroyed component as null, so a destroyed
			// instance is found or created again.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					instance = new GameObject().AddComponent<T>();
					instance.gameObject.name = instance.GetType().Name;
				}
			}

			return instance;
		}
	}
}
