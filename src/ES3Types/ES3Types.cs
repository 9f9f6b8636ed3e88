/*
 * Converters that let the save system write and read the game's save types: item ownership sets,
 * game options, picture progress, player data, equipment and a timestamp. Each object converter
 * stores its fields as named properties through an ES3Writer and restores them by name from an
 * ES3Reader, and each has a matching array converter built on it. Converters reach each other
 * through static Instance fields set in their constructors. PlayerData's converter hands nested
 * values to the PlayerEquipInfo and PlayerTimeInfo converters, and PlayerEquipInfo's hands them to
 * EquipItemOwnInfo's. Those fields stay null until the constructors run, so construction order
 * matters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ES3Types
{
	/// <summary>
	/// The names listed here match the keys used in WriteObject and ReadObject; stored data is
	/// keyed by these strings, so renaming one on only one side leaves that value unread and the
	/// field at its prior value.
	/// </summary>
	[ES3PropertiesAttribute("Item")]
	public class ES3Type_EquipItemOwnInfo : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor; ES3Type_PlayerEquipInfo passes it when writing and reading
		/// OwnPoint and OwnKnot, so this converter must be constructed before those calls run, or
		/// they receive null.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3Type_EquipItemOwnInfo() : base(typeof(global::EquipItemOwnInfo))
		{ 
            Instance = this;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::EquipItemOwnInfo)obj;
			
			// No converter is named for the HashSet<string>, so choosing one is left to the
			// writer, unlike the bool and string properties elsewhere that name ES3Type_bool or
			// ES3Type_string.
			writer.WriteProperty("Item", instance.Item);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::EquipItemOwnInfo)obj;
			// Properties are matched by name, not by position, so their order in the data does not
			// matter; a property absent from the data leaves the field as it was on the passed
			// object.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Item":
						instance.Item = reader.Read<System.Collections.Generic.HashSet<string>>();
						break;
					// Unknown names are skipped rather than failing, so data holding a property
					// this converter no longer handles still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object from the parameterless constructor is filled in place by the other
			// overload, so any property missing from the data keeps that constructor's value.
			var instance = new global::EquipItemOwnInfo();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3Type_EquipItemOwnInfoArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3Type_EquipItemOwnInfo.Instance is read once here, at construction, so the element
		/// converter has to be constructed first; otherwise null is handed to the base as the
		/// element converter.
		/// </summary>
		public ES3Type_EquipItemOwnInfoArray() : base(typeof(global::EquipItemOwnInfo[]), ES3Type_EquipItemOwnInfo.Instance)
		{
			Instance = this;
		}
	}


	[ES3PropertiesAttribute("BGM", "Sound", "Vibration", "GuideCircle", "RemoveAds")]
	public class ES3Type_GameOptionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_GameOptionData() : base(typeof(global::GameOptionData))
		{ 
            Instance = this;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GameOptionData)obj;
			
			// Each of the five flags is written with an explicit bool converter and read back the
			// same way; for example, data holding only BGM and Sound leaves Vibration, GuideCircle
			// and RemoveAds at their GameOptionData constructor values when read through
			// ReadObject<T>(reader).
			writer.WriteProperty("BGM", instance.BGM, ES3Type_bool.Instance);
			writer.WriteProperty("Sound", instance.Sound, ES3Type_bool.Instance);
			writer.WriteProperty("Vibration", instance.Vibration, ES3Type_bool.Instance);
			writer.WriteProperty("GuideCircle", instance.GuideCircle, ES3Type_bool.Instance);
			writer.WriteProperty("RemoveAds", instance.RemoveAds, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GameOptionData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BGM":
						instance.BGM = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Sound":
						instance.Sound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Vibration":
						instance.Vibration = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "GuideCircle":
						instance.GuideCircle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RemoveAds":
						instance.RemoveAds = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GameOptionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3Type_GameOptionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_GameOptionDataArray() : base(typeof(global::GameOptionData[]), ES3Type_GameOptionData.Instance)
		{
			Instance = this;
		}
	}


	[ES3PropertiesAttribute("Id", "ClearPieces", "IsCleared")]
	public class ES3Type_HasPictureInfo : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_HasPictureInfo() : base(typeof(global::HasPictureInfo))
		{ 
            Instance = this;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::HasPictureInfo)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
			// ClearPieces, a dictionary keyed by GridPoint, goes through whatever converter the
			// writer resolves, since none is named here or at its read below.
			writer.WriteProperty("ClearPieces", instance.ClearPieces);
			writer.WriteProperty("IsCleared", instance.IsCleared, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::HasPictureInfo)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ClearPieces":
						instance.ClearPieces = reader.Read<System.Collections.Generic.Dictionary<global::GridPoint, System.Int32>>();
						break;
					case "IsCleared":
						instance.IsCleared = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::HasPictureInfo();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3Type_HasPictureInfoArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_HasPictureInfoArray() : base(typeof(global::HasPictureInfo[]), ES3Type_HasPictureInfo.Instance)
		{
			Instance = this;
		}
	}


	[ES3PropertiesAttribute("HasPictures", "EquipInfo", "TimeInfo")]
	public class ES3Type_PlayerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_PlayerData() : base(typeof(global::PlayerData))
		{ 
            Instance = this;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::PlayerData)obj;
			
			// PlayerData is the root of the nesting: EquipInfo goes through
			// ES3Type_PlayerEquipInfo, which writes two EquipItemOwnInfo objects, and TimeInfo
			// through ES3Type_PlayerTimeInfo; those Instance fields are read on each call, so they
			// must be constructed before the first write or read.
			writer.WriteProperty("HasPictures", instance.HasPictures);
			writer.WriteProperty("EquipInfo", instance.EquipInfo, ES3Type_PlayerEquipInfo.Instance);
			writer.WriteProperty("TimeInfo", instance.TimeInfo, ES3Type_PlayerTimeInfo.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::PlayerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "HasPictures":
						instance.HasPictures = reader.Read<System.Collections.Generic.Dictionary<System.String, global::HasPictureInfo>>();
						break;
					case "EquipInfo":
						instance.EquipInfo = reader.Read<global::PlayerEquipInfo>(ES3Type_PlayerEquipInfo.Instance);
						break;
					case "TimeInfo":
						instance.TimeInfo = reader.Read<global::PlayerTimeInfo>(ES3Type_PlayerTimeInfo.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::PlayerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3Type_PlayerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_PlayerDataArray() : base(typeof(global::PlayerData[]), ES3Type_PlayerData.Instance)
		{
			Instance = this;
		}
	}


	[ES3PropertiesAttribute("CurEquipPoint", "CurEquipKnot", "OwnPoint", "OwnKnot")]
	public class ES3Type_PlayerEquipInfo : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_PlayerEquipInfo() : base(typeof(global::PlayerEquipInfo))
		{ 
            Instance = this;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::PlayerEquipInfo)obj;
			
			// The equipped point and knot are stored as strings, and OwnPoint and OwnKnot share
			// the EquipItemOwnInfo converter, so each is written as a nested object holding one
			// Item property.
			writer.WriteProperty("CurEquipPoint", instance.CurEquipPoint, ES3Type_string.Instance);
			writer.WriteProperty("CurEquipKnot", instance.CurEquipKnot, ES3Type_string.Instance);
			writer.WriteProperty("OwnPoint", instance.OwnPoint, ES3Type_EquipItemOwnInfo.Instance);
			writer.WriteProperty("OwnKnot", instance.OwnKnot, ES3Type_EquipItemOwnInfo.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::PlayerEquipInfo)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CurEquipPoint":
						instance.CurEquipPoint = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CurEquipKnot":
						instance.CurEquipKnot = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OwnPoint":
						instance.OwnPoint = reader.Read<global::EquipItemOwnInfo>(ES3Type_EquipItemOwnInfo.Instance);
						break;
					case "OwnKnot":
						instance.OwnKnot = reader.Read<global::EquipItemOwnInfo>(ES3Type_EquipItemOwnInfo.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::PlayerEquipInfo();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3Type_PlayerEquipInfoArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_PlayerEquipInfoArray() : base(typeof(global::PlayerEquipInfo[]), ES3Type_PlayerEquipInfo.Instance)
		{
			Instance = this;
		}
	}


	[ES3PropertiesAttribute("LatestMagicItemVideoAdsTime")]
	public class ES3Type_PlayerTimeInfo : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_PlayerTimeInfo() : base(typeof(global::PlayerTimeInfo))
		{ 
            Instance = this;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::PlayerTimeInfo)obj;
			
			// The timestamp goes through the DateTime converter on both sides; an absent entry
			// leaves LatestMagicItemVideoAdsTime at the value the new PlayerTimeInfo had.
			writer.WriteProperty("LatestMagicItemVideoAdsTime", instance.LatestMagicItemVideoAdsTime, ES3Type_DateTime.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::PlayerTimeInfo)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LatestMagicItemVideoAdsTime":
						instance.LatestMagicItemVideoAdsTime = reader.Read<System.DateTime>(ES3Type_DateTime.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::PlayerTimeInfo();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3Type_PlayerTimeInfoArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// As with the other array converters, ES3Type_PlayerTimeInfo must already be constructed
		/// for its Instance to be non-null here.
		/// </summary>
		public ES3Type_PlayerTimeInfoArray() : base(typeof(global::PlayerTimeInfo[]), ES3Type_PlayerTimeInfo.Instance)
		{
			Instance = this;
		}
	}
}
