/*
 * Keeps the first instance of T alive across scene loads and destroys the GameObjects of any later
 * duplicates.
 */
using UnityEngine;

public class MakedObjectSingleton_DontDestroy<T> : MonoBehaviour where T : MakedObjectSingleton_DontDestroy<T>
{
	static T _instance;
	public static T Instance
	{
		get
		{
			return _instance;
		}
	}
	
	/// <summary>
	/// Instance stays null until this runs, so subclasses that override Awake must call this base
	/// method.
	/// </summary>
	public virtual void Awake()
	{
		if (_instance != null) 
		{
			Destroy(gameObject);
		} 
		else 
		{
			_instance = GetComponent<T>();
			DontDestroyOnLoad(gameObject);
		}
	}
}
