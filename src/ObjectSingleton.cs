/*
 * On first access, creates a new GameObject named after T and adds T as its component.
 */
using UnityEngine;

public class ObjectSingleton<T> : MonoBehaviour where T : ObjectSingleton<T>
{
	private static T _instance;
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				System.Type type = typeof(T);
				_instance = new GameObject {name = type.Name}.AddComponent(type) as T;
			}

			return _instance;
		}
	}
}
