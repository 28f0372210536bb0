// Stand-in for the Unity engine's built-in components and services that the game's scripts use:
// renderers, UI text, audio, camera, 2D physics bodies and colliders, input, time, screen,
// application and scene loading, resources, PlayerPrefs (kept in a file), WWW (a real HTTP GET),
// Debug and Analytics (printed). Nothing is drawn: the host prints what is visible.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (clip != null) Engine.Print("[sound] " + name + ": " + clip.name + (loop ? " (loop)" : ""));
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip sound) { PlayOneShot(sound, 1f); }
		public void PlayOneShot(AudioClip sound, float volumeScale)
		{
			if (sound != null) Engine.Print("[sound] " + name + ": " + sound.name);
		}
	}

	/// <summary>The master volume; nothing is heard.</summary>
	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>An orthographic camera: a screen of Screen.width x Screen.height pixels shows
	/// 2 * orthographicSize world units of height around the camera's position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel, Screen.height / 2f + (p.y - c.y) / UnitsPerPixel, 0f);
		}
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public class Rigidbody2D : Component
	{
		bool simulatedFlag = true;
		public bool isKinematic;
		public float gravityScale = 1f;
		internal Vector2 velocity;
		public bool simulated
		{
			get { return simulatedFlag; }
			set { simulatedFlag = value; if (!value) velocity = Vector2.zero; }
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, -1); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, -1); }
		/// <summary>With a zero direction this is a point test; the nearest (lowest z), newest collider wins.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return new RaycastHit2D { collider = Engine.ColliderAt(origin, layerMask) };
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0
	}

	/// <summary>Fed by the host through Engine: a key or button is "down" on the frame it was pressed.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down.Contains(KeyCode.Mouse0); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up.Contains(KeyCode.Mouse0); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return Application.pendingLevel == null; } }
	}

	public static class Application
	{
		internal static string pendingLevel;
		public static string loadedLevelName { get; internal set; }
		/// <summary>Set by the host: true when it runs as a phone.</summary>
		public static bool isMobilePlatform;
		/// <summary>The scene is built at the end of the frame by the builder the host registered.</summary>
		public static void LoadLevel(string name) { pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name) { pendingLevel = name; return new AsyncOperation(); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>The prefab that the host registered under that name, or null.</summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			return prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	/// <summary>Kept in a JSON file (path: PlayerPrefs.FilePath, a setting), written by Save.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath = "playerprefs.json";
		static Dictionary<string, JsonElement> values;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				return values;
			}
		}
		/// <summary>Forgets what was read, so the file is read again (a restart).</summary>
		public static void Reload() { values = null; }
		static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}
		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
	}

	/// <summary>A real HTTP GET, run in the background. The frames run faster than real time, so a
	/// coroutine that yields it holds the frame until the answer (or the error) is in.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task request;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }
		public string data { get { return text; } }

		public WWW(string url)
		{
			request = client.GetStringAsync(url).ContinueWith(task =>
			{
				if (task.IsFaulted) { error = task.Exception.GetBaseException().Message; text = ""; }
				else text = task.Result;
			});
		}

		internal void Wait() { request.Wait(); }
	}

	public static class Debug
	{
		/// <summary>True in a development build; false (the default) runs as a release build.</summary>
		public static bool isDebugBuild;
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	/// <summary>Prints each event with its parameters.</summary>
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return CustomEvent(customEventName, new Dictionary<string, object>());
		}
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> p in eventData) parts.Add(p.Key + "=" + p.Value);
			Engine.Print("[analytics] " + customEventName + (parts.Count > 0 ? " " + string.Join(" ", parts) : ""));
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only its namespace is used (scenes load through Application).</summary>
	public static class SceneManager { }
}
