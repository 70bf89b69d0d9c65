// Replacement for Easy Save 2, written from the game's calls: one plain text file per save name under
// Application.persistentDataPath, a tag=value line per tag, readable and editable by hand. Paths are
// "file?tag=name" ("encrypt=true" is accepted and stores the same plain text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
	static (string file, string tag) Parse(string path)
	{
		int q = path.IndexOf('?');
		string file = Path.Combine(Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
		string tag = q < 0 ? null : path.Substring(q + 1).Split('&').Where(p => p.StartsWith("tag=")).Select(p => p.Substring(4)).FirstOrDefault();
		return (file, tag);
	}

	public static void Save<T>(T value, string path)
	{
		var (file, tag) = Parse(path);
		var tags = KeyValueFile.Read(file);
		tags[tag] = Convert.ToString(value, CultureInfo.InvariantCulture);
		KeyValueFile.Write(file, tags);
	}

	/// <summary>A tag never saved loads as 0 or empty.</summary>
	public static T Load<T>(string path)
	{
		var (file, tag) = Parse(path);
		if (!KeyValueFile.Read(file).TryGetValue(tag, out var text)) return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
		return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
	}

	/// <summary>With a tag, whether that tag was saved; without, whether the file exists.</summary>
	public static bool Exists(string path)
	{
		var (file, tag) = Parse(path);
		return tag == null ? File.Exists(file) : KeyValueFile.Read(file).ContainsKey(tag);
	}

	public static byte[] LoadRaw(string path)
	{
		var (file, _) = Parse(path);
		return File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
	}
}
