// Part of the stand-in for the game engine: the application, the console log and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer, Android
	}

	public static class Application
	{
		// The game's device.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The save folder: GAME_DATA_PATH if set, else "game-data" in the home folder.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "game-data");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }

		public static void Quit()
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				foreach (Component c in go.components.ToArray())
				{
					Engine.Send(c, "OnApplicationQuit", null);
				}
			}
			Console.WriteLine("Application quit");
			Engine.QuitRequested = true;
		}
	}

	// Messages go to standard output, errors to standard error.
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	// Stands in for the Android bridge: objects keep the calls made on them, and a call that returns
	// nothing prints what it would send, e.g. "Android startActivity: android.content.Intent setAction(...) ...".
	public class AndroidJavaObject
	{
		private readonly string className;
		private readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		// A string constant is named after its class, e.g. "android.content.Intent.ACTION_SEND".
		public T GetStatic<T>(string fieldName)
		{
			object value = typeof(T) == typeof(string) ? this.className + "." + fieldName : (object)new AndroidJavaObject(fieldName);
			return value is T ? (T)value : default(T);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			this.calls.Add(methodName + "(" + Describe(args) + ")");
			return this is T ? (T)(object)this : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			this.calls.Add(methodName + "(" + Describe(args) + ")");
			Console.WriteLine("Android " + methodName + ": " + Describe(args));
		}

		public override string ToString() { return this.className + (this.calls.Count > 0 ? " " : string.Empty) + string.Join(" ", this.calls); }

		private static string Describe(object[] args)
		{
			List<string> parts = new List<string>();
			foreach (object arg in args)
			{
				parts.Add(arg == null ? "null" : arg.ToString().Replace("\n", "\\n"));
			}
			return string.Join(", ", parts);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
