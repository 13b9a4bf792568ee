/*
 * Text files by name in Application.persistentDataPath. Reading a file that does not exist gives an
 * empty string.
 */
using System.IO;
using UnityEngine;

public static class FileManager
{
	static string GetPath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	public static string ReadFile(string name)
	{
		string path = GetPath(name);
		if (!File.Exists(path))
		{
			return string.Empty;
		}
		return File.ReadAllText(path);
	}

	public static void WriteFile(string name, string content)
	{
		string path = GetPath(name);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, content);
	}

	public static void DeleteFile(string name)
	{
		string path = GetPath(name);
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}
}
