/*
 * Keeps named byte records as files in the persistent data folder. loadRecord gives an empty
 * array when the record does not exist yet, so a first launch falls back to the defaults.
 */
using System.IO;
using UnityEngine;

public class DataManager
{
	static string RecordPath (string name)
	{
		return Path.Combine (Application.persistentDataPath, name);
	}

	public static byte[] loadRecord (string name)
	{
		string path = RecordPath (name);
		if (!File.Exists (path)) {
			return new byte[0];
		}
		return File.ReadAllBytes (path);
	}

	public static void saveRecord (string name, byte[] data)
	{
		File.WriteAllBytes (RecordPath (name), data);
	}
}
