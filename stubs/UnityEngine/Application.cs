// Stand-in for the Unity 4 engine: time, input, levels, logging, saved prefs, audio and the web.
// There is no audio device: clips are blank and a played sound is logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape, Z, F1, F2, F3, F4, H, U, L, Y }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
		public static bool GetKeyUp(KeyCode key) { return Engine.keyUp == key; }
	}

	public class AsyncOperation {
		public bool isDone = true;
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.Load(name, false); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name) {
			Engine.Load(name, true);
			return new AsyncOperation();
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit() {
			Engine.Clear(true);
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class HideInInspector : Attribute {
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A real HTTP GET; HttpClient honours the standard http_proxy setting.
	public class WWW {
		static HttpClient client = new HttpClient();
		Task<string> request;

		public WWW(string url) { request = client.GetStringAsync(url); }
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
	}

	// Keeps its keys in one file in the user's home, read back at the next launch.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> keys;

		static string path { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs"); } }

		static Dictionary<string, string> Keys() {
			if (keys == null)
				keys = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			return keys;
		}

		static string Get(string key, object defaultValue) {
			string v;
			return Keys().TryGetValue(key, out v) ? v : Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
		}

		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(Get(key, defaultValue)); }
		public static float GetFloat(string key, float defaultValue = 0) { return float.Parse(Get(key, defaultValue), CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Keys()[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Keys()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void Save() { File.WriteAllLines(path, Keys().Select(k => k.Key + "=" + k.Value)); }
	}

	public class AudioClip : Object {
	}

	public static class Resources {
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}

	public class AudioSource : Component {
		public float panLevel, pitch = 1;
		public void PlayOneShot(AudioClip clip) { Debug.Log("PlayOneShot " + clip.name + " at pitch " + pitch); }
	}
}
