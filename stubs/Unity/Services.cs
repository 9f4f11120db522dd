// Stand-in for the engine's services (UnityEngine): time, screen, input, application and levels, player
// preferences kept in memory, the web request (a real HTTP GET through the proxy that WWW_PROXY names),
// sound, animation and the plain rest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		internal static int frameCount;
		/// <summary>
		/// Each frame lasts a fixed 0.02 s here, and time just counts frames, unlike Unity, where
		/// deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time => frameCount * 0.02f;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 800 by 480, and SetResolution below changes nothing, unlike Unity,
		/// which reports and sets the real display size.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Mouse and touch positions count from the bottom-left corner, as on the engine.</summary>
	public static class Input
	{
		internal static Vector2? click;
		internal static (Vector2, string)? typed;
		internal static KeyCode? key;
		internal static bool held, down, up;
		internal static Vector3 mouse;
		internal static readonly List<Touch> touches = new List<Touch>();

		public static bool GetKeyDown(KeyCode k) => key == k;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static Vector3 mousePosition => mouse;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];

		internal static void EndFrame()
		{
			click = null;
			typed = null;
			key = null;
			down = up = false;
			touches.Clear();
		}
	}

	public static class Application
	{
		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		public static void Quit()
		{
			Engine.quit = true;
			Engine.Print("quit");
		}

		public static void OpenURL(string url) => Engine.Print("url " + url);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary and are gone when the process ends, unlike Unity's
		/// PlayerPrefs, which persist between runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class SystemInfo
	{
		public static readonly string deviceUniqueIdentifier =
			Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName)));
	}

	public static class QualitySettings
	{
		internal static int level;
		public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
	}

	public static class Caching
	{
		/// <summary>
		/// Returns true without clearing anything, unlike Unity, which deletes the cached files.
		/// </summary>
		public static bool CleanCache() => true;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("log " + message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	/// <summary>A real HTTP GET, sent through the loopback proxy that WWW_PROXY names; done when made.</summary>
	public class WWW
	{
		public string text = "";
		public string error;

		public WWW(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
			if (string.IsNullOrEmpty(proxy))
				error = "no internet connection";
			else
			{
				try
				{
					using HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) };
					using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			}
			Engine.Print("www " + url + " -> " + (error ?? "200"));
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Muted when no enabled AudioListener is live or the volume is 0.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			bool heard = AudioListener.volume > 0 && Engine.Live.Any(o => o.components.OfType<AudioListener>().Any(l => l.enabled));
			Engine.Print("sound " + (clip ? clip.name : "none") + (heard ? "" : " (muted)"));
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour { }
	public class Renderer : Behaviour { }

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		/// <summary>
		/// An unknown name makes and keeps a new state, unlike Unity, which gives null for a clip
		/// the Animation lacks.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
		public void Play() => playing ??= "default";
		public void Play(string name) => playing = name;
		public void Stop() => playing = null;
		public bool IsPlaying(string name) => playing == name;

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.states = new Dictionary<string, AnimationState>();
			return copy;
		}
	}
}
