// Stand-in for Firebase (namespaces Firebase, Firebase.Unity.Editor, Firebase.Analytics,
// Firebase.Database): the app reports its dependencies available, analytics prints each event to
// standard output, and the realtime database is read from the JSON file firebase_database.json beside
// this assembly (or the file named by the environment variable FIREBASE_DATABASE_FILE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus
	{
		Available,
		UnavailableOther
	}

	/// <summary>
	/// The app's settings; DatabaseUrl is null (no database URL configured).
	/// </summary>
	public class AppOptions
	{
		public string DatabaseUrl;
	}

	/// <summary>
	/// The Firebase app: one default instance, with nothing missing.
	/// </summary>
	public class FirebaseApp
	{
		private static FirebaseApp defaultInstance = new FirebaseApp();

		public AppOptions Options = new AppOptions();

		public static FirebaseApp DefaultInstance
		{
			get { return defaultInstance; }
		}

		public static DependencyStatus CheckDependencies()
		{
			return DependencyStatus.Available;
		}

		public static Task FixDependenciesAsync()
		{
			return Task.CompletedTask;
		}
	}
}

namespace Firebase.Unity.Editor
{
	/// <summary>
	/// Editor-only app setting: the database URL, which here is only printed.
	/// </summary>
	public static class FirebaseEditorExtensions
	{
		public static void SetEditorDatabaseUrl(this FirebaseApp app, string url)
		{
			UnityEngine.Engine.Print("[firebase] database url " + url);
		}
	}
}

namespace Firebase.Analytics
{
	/// <summary>
	/// One named value of an analytics event.
	/// </summary>
	public class Parameter
	{
		public string name;
		public object value;

		public Parameter(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		public Parameter(string name, long value)
		{
			this.name = name;
			this.value = value;
		}

		public Parameter(string name, double value)
		{
			this.name = name;
			this.value = value;
		}
	}

	/// <summary>
	/// Analytics: every event is printed as "[firebase] event name param=value ...".
	/// </summary>
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";

		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
			UnityEngine.Engine.Print("[firebase] analytics collection " + (enabled ? "enabled" : "disabled"));
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			StringBuilder line = new StringBuilder("[firebase] event " + name);
			foreach (Parameter parameter in parameters)
			{
				line.Append(" " + parameter.name + "=" + Convert.ToString(parameter.value, CultureInfo.InvariantCulture));
			}
			UnityEngine.Engine.Print(line.ToString());
		}
	}
}

namespace Firebase.Database
{
	/// <summary>
	/// The realtime database, served from the JSON file (see the top of this file).
	/// </summary>
	public class FirebaseDatabase
	{
		private static FirebaseDatabase defaultInstance = new FirebaseDatabase();

		public static FirebaseDatabase DefaultInstance
		{
			get { return defaultInstance; }
		}

		public DatabaseReference GetReference(string path)
		{
			return new DatabaseReference(path);
		}
	}

	/// <summary>
	/// A path in the database ("a/b" walks nested objects).
	/// </summary>
	public class DatabaseReference
	{
		private string path;

		public DatabaseReference(string path)
		{
			this.path = path;
		}

		/// <summary>
		/// A completed task with the data at the path; a faulted task when the file cannot be
		/// read or has nothing at the path.
		/// </summary>
		public Task<DataSnapshot> GetValueAsync()
		{
			try
			{
				string file = Environment.GetEnvironmentVariable("FIREBASE_DATABASE_FILE");
				if (string.IsNullOrEmpty(file))
				{
					file = Path.Combine(AppContext.BaseDirectory, "firebase_database.json");
				}
				using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
				{
					JsonElement node = document.RootElement;
					foreach (string key in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
					{
						if (node.ValueKind != JsonValueKind.Object || !node.TryGetProperty(key, out node))
						{
							throw new KeyNotFoundException("No data at " + path);
						}
					}
					return Task.FromResult(new DataSnapshot(ToValue(node)));
				}
			}
			catch (Exception e)
			{
				return Task.FromException<DataSnapshot>(e);
			}
		}

		// Objects become Dictionary<string, object>, whole numbers long, other numbers double.
		private static object ToValue(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> children = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						children[property.Name] = ToValue(property.Value);
					}
					return children;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if (element.TryGetInt64(out whole))
					{
						return whole;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// The data read at a path: Value, and Child(name) for the data under it (Value null when
	/// there is none).
	/// </summary>
	public class DataSnapshot
	{
		private object value;

		public DataSnapshot(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}

		public DataSnapshot Child(string name)
		{
			Dictionary<string, object> children = value as Dictionary<string, object>;
			object child = null;
			if (children != null)
			{
				children.TryGetValue(name, out child);
			}
			return new DataSnapshot(child);
		}
	}
}
