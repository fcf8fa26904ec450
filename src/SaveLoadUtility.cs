using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// File access for SaveLoadManager: the list export and import as XML, and the saved state as a
/// binary blob. Both loads return null when the file is missing or can't be read as T.
/// </summary>
public static class SaveLoadUtility
{
	public static void SaveDataToXml<T>(T data, string path)
	{
		using (var stream = File.Create(path))
		{
			new XmlSerializer(typeof(T)).Serialize(stream, data);
		}
	}

	public static object LoadDataFromXml<T>(string path)
	{
		try
		{
			using (var stream = File.OpenRead(path))
			{
				return new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Could not load XML from " + path + ": " + e.Message);
			return null;
		}
	}

	public static void SaveDataToBlob<T>(T data, string path)
	{
		using (var stream = File.Create(path))
		{
			new BinaryFormatter().Serialize(stream, data);
		}
	}

	public static object LoadDataFromBlob<T>(string path)
	{
		try
		{
			using (var stream = File.OpenRead(path))
			{
				var data = new BinaryFormatter().Deserialize(stream);
				return data is T ? data : null;
			}
		}
		catch (Exception)
		{
			// SaveLoadManager logs the missing or unreadable save itself.
			return null;
		}
	}

	public static void CreateDirectory(string path)
	{
		Directory.CreateDirectory(path);
	}
}
