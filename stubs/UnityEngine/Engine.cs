// Stand-in for the Unity 4 engine's runtime services: time, application, screen, input, log,
// GUI and the Android Java bridge (a device: calls are recorded and answered empty; the push
// bridge answers a registration with the setting GCM_REGISTRATION_ID).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
	}

	public enum WrapMode
	{
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public static class Time
	{
		internal static float _time;
		internal static int _frameCount;

		public static float timeScale = 1f;
		/// <summary>
		/// Always the fixed 1/30 s frame length times timeScale here, where Unity's deltaTime
		/// measures how long the last frame really took.
		/// </summary>
		public static float deltaTime { get { return Player.FRAME_TIME * timeScale; } }
		public static float time { get { return _time; } }
		public static int frameCount { get { return _frameCount; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Player.platform; } }
		public static string loadedLevelName { get { return Player.loadedLevelName; } }
		public static string persistentDataPath { get { return Player.persistentDataPath; } }
		public static string dataPath { get { return Player.resourcesPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(Player.resourcesPath, "StreamingAssets"); } }
		public static bool genuine { get { return false; } }

		public static void OpenURL(string url)
		{
			Player.openedUrls.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 640 by 960 at 326 dpi here, whatever the display, while Unity
		/// reports the real screen or window.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static float dpi { get { return 326f; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Player.operatingSystem; } }
	}

	public class QualitySettings : Object
	{
		private static int level;

		public static int GetQualityLevel()
		{
			return level;
		}

		/// <summary>
		/// applyExpensiveChanges is ignored and no setting changes here: only the index is kept for
		/// GetQualityLevel, where Unity switches to that level's quality settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}
	}

	public static class Input
	{
		internal static bool mouseHeld;
		internal static bool mouseDown;
		internal static bool mouseUp;
		internal static KeyCode keyUp = KeyCode.None;
		internal static Vector3 _mousePosition;

		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get { return _mousePosition; } }

		/// <summary>
		/// Only button 0 is ever reported here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Player.writeLog("", message);
		}

		public static void LogWarning(object message)
		{
			Player.writeLog("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Player.errors.Add(message == null ? "Null" : message.ToString());
			Player.writeLog("Error: ", message);
		}

		public static void LogException(Exception e)
		{
			LogError(e.ToString());
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public enum EventType
	{
		KeyUp = 5,
		Repaint = 7,
		Layout = 8,
	}

	public class Event
	{
		private bool _isKey;
		private KeyCode _keyCode;
		private EventType _type;

		public static Event current
		{
			get {
				Event e = new Event();
				e._type = Player.guiEvent;
				e._isKey = e._type == EventType.KeyUp;
				e._keyCode = Input.keyUp;
				return e;
			}
		}

		public bool isKey { get { return _isKey; } }
		public EventType type { get { return _type; } }

		public static Event KeyboardEvent(string key)
		{
			Event e = new Event();
			e._isKey = true;
			e._keyCode = (KeyCode)Enum.Parse(typeof(KeyCode), key, true);
			return e;
		}

		public override bool Equals(object o)
		{
			Event e = o as Event;
			return e != null && e._isKey == _isKey && e._keyCode == _keyCode;
		}

		public override int GetHashCode()
		{
			return (int)_keyCode;
		}
	}

	public class GUI
	{
		public static Color color = Color.white;

		public static bool Button(Rect position, string text)
		{
			Player.guiButtons.Add(text);
			if (Player.guiPressed != null && Player.guiPressed == text) {
				Player.guiPressed = null;
				return true;
			}
			return false;
		}

		public static void Label(Rect position, string text)
		{
			Player.guiLabels.Add(text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	// A device: the Android Java bridge records its calls and answers empty, but for the
	// plugin's getUuid, which gives the device a new unique id.
	public class AndroidJavaObject
	{
		internal static readonly List<string> calls = new List<string>();
		private static string pushReceiver;
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			calls.Add("new " + className);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			calls.Add(className + "." + methodName);
			if (methodName == "getUuid") return (ReturnType)(object)Guid.NewGuid().ToString();
			return empty<ReturnType>(methodName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			calls.Add(className + "." + methodName);
			// The push bridge sends the registration id to the object it was given by name.
			if (methodName == "setGameObject") pushReceiver = (string)args[0];
			string id = Environment.GetEnvironmentVariable("GCM_REGISTRATION_ID");
			if (methodName == "gcmRegistrar" && !string.IsNullOrEmpty(id)) GameObject.Find(pushReceiver).SendMessage("OnRegistered", id);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			calls.Add(className + "." + fieldName);
			return empty<FieldType>(fieldName);
		}

		internal static T empty<T>(string name)
		{
			if (typeof(T) == typeof(string)) return (T)(object)string.Empty;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Only the namespace is imported by the scripts (LocalSetting.cs).
	public interface ILocalUser
	{
	}
}
