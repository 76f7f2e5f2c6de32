using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 存档: a key/value store per file under Application.persistentDataPath, one "key=value" line each;
/// a file is read once and written on each set.
/// </summary>
public static class GameDataManager 
{
	static Dictionary<string, Dictionary<string, string>> m_FileDic = new Dictionary<string, Dictionary<string, string>>();

	public static string GetSerializeData(string fileName, string key, string defaultValue)
	{
		string value = null;
		if(!GetFile(fileName).TryGetValue(key, out value))
		{
			return defaultValue;
		}
		return value;
	}

	public static void SetSerializeData(string fileName, string key, string value)
	{
		Dictionary<string, string> data = GetFile(fileName);
		data[key] = value;
		List<string> lines = new List<string>();
		foreach(var pair in data)
		{
			lines.Add(pair.Key + "=" + pair.Value);
		}
		File.WriteAllLines(GetPath(fileName), lines);
	}

	static string GetPath(string fileName)
	{
		return Application.persistentDataPath + "/" + fileName + ".txt";
	}

	static Dictionary<string, string> GetFile(string fileName)
	{
		string path = GetPath(fileName);
		Dictionary<string, string> data = null;
		if(m_FileDic.TryGetValue(path, out data))
		{
			return data;
		}
		data = new Dictionary<string, string>();
		if(File.Exists(path))
		{
			foreach(string line in File.ReadAllLines(path))
			{
				int index = line.IndexOf('=');
				if(index > 0) data[line.Substring(0, index)] = line.Substring(index + 1);
			}
		}
		m_FileDic.Add(path, data);
		return data;
	}
}
