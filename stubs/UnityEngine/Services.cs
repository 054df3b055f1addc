// Stand-in for the Unity engine's services and built-in components (UnityEngine): time, screen,
// saved settings in memory, resources from the output folder, physics values, audio (the console is
// its speaker), cameras and coroutine waits, with the members that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		internal static double now;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		public static void SetResolution(int width, int height, bool fullScreen)
		{
			// Takes effect at once here; Unity applies the new resolution when the current frame
			// ends.
			Screen.width = width;
			Screen.height = height;
			Screen.fullScreen = fullScreen;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> saved = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return saved.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) return null;
			// Each call makes a new, empty object; Unity hands back the loaded asset, the same one
			// on repeated calls.
			return new T { name = Path.GetFileName(path) };
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;

		public void PlayOneShot(AudioClip clip) { Speak(clip == null ? "nothing" : clip.name); }
		public void Play() { Speak("its clip"); }

		void Speak(string what)
		{
			if (enabled && gameObject.activeInHierarchy) Debug.Log("[sound] " + name + " plays " + what);
		}
	}

	public class AudioListener : Behaviour { }
	public class Camera : Behaviour { }
	public class ParticleSystem : Component { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		float sliderValue;
		/// <summary>
		/// Changing minValue or maxValue here leaves value as it was; Unity's Slider clamps value
		/// again.
		/// </summary>
		public float minValue = 0f, maxValue = 1f;
		public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp(value, minValue, maxValue); } }
	}
}
