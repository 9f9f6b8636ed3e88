/*
 * Lazily creates one instance of T through a non-public constructor.
 */
using System;
using System.Reflection;

public class SimpleSingleton<T> where T : SimpleSingleton<T>
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				Type type = typeof (T);
				ConstructorInfo[] ctorInfos = type.GetConstructors ();

				// GetConstructors returns only public constructors, so this throws whenever T
				// exposes one.
				if (ctorInfos.Length > 0)
				{
					throw new InvalidOperationException (string.Format ("{0}의 생성자가 존재하지 않습니다.", type.Name));
				}

				// Passing true lets Activator call T's non-public parameterless constructor.
				_instance = (T)Activator.CreateInstance (type, true);
			}

			return _instance;
		}
	}
}
