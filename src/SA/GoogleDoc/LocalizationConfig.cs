/*
 * Holds the localization settings asset, loaded lazily from Resources, and looks up the
 * localization document through its stored key.
 */
namespace SA.GoogleDoc
{
	using UnityEngine;
	using UnityEditor;
	using SA.Common.Models;

	public class LocalizationConfig : ScriptableObject
	{
		public const string VERSION_NUMBER    = "1.0";
		public const string DEBUG_LOG_PREFIX  = "Localization: ";
		private const string ConfigAssetName  = "LocalizationSettings";
		private const string ConfigAssetExtension = ".asset";
		private static LocalizationConfig instance = null;
		public string LocalizationDocKey = string.Empty;

		public bool isLanguagesInfoOpen;
		public bool isWorksheetInfoOpen;

		public LocalizationConfig () 
		{

		}

		public static LocalizationConfig Instance
		{
			get
			{
				if (instance == null)
				{
					// Falls back to a fresh in-memory instance when no LocalizationSettings asset
					// is found under Resources, so Instance is never null, but LocalizationDocKey
					// is then empty.
					instance = Resources.Load (ConfigAssetName) as LocalizationConfig;
					if (instance == null)
					{
						instance = ScriptableObject.CreateInstance<LocalizationConfig> ();
					}
				}
				return instance;
			}
		}

		public DocTemplate LocalizationDoc
		{
			get
			{
				return Settings.Instance.GetDocByKey (LocalizationDocKey);
			}
		}
	}
}
