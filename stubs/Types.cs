// Stand-in for the Unity engine's smaller types: saved settings, log, random numbers, sound, physics
// components and the UI's Text and Toggle. There is no sound device and no physics: a sound prints
// its clip's name, and collisions and triggers are delivered by the host program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Saved settings, kept in a plain text file that the host names: one "key, type, value" line
	/// each, separated by tabs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string path;

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Load(string file)
		{
			path = file;
			values.Clear();
			foreach (string[] f in File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')) : new string[0][])
			{
				values[f[0]] = f[1] == "float" ? (object)float.Parse(f[2], CultureInfo.InvariantCulture) : int.Parse(f[2], CultureInfo.InvariantCulture);
			}
		}

		public static void Save()
		{
			if (path != null)
			{
				File.WriteAllText(path, Contents());
			}
		}

		public static string Contents()
		{
			return string.Concat(values.Select(v => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\n", v.Key, v.Value is float ? "float" : "int", v.Value)));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// A whole number from min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezePositionZ = 4,
		FreezeRotation = 8,
		FreezeAll = 15
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}
}
