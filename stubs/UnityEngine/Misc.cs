// Stand-in for the Unity engine: Debug, Application, Screen, Resources, assets, rendering, audio, Social, JSON, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	// Every line goes to EngineHost.Log (errors also to EngineHost.Errors), and to the console when EngineHost.Echo is set.
	public static class Debug
	{
		public static void Log(object message) => Write(message == null ? "Null" : message.ToString(), false);
		public static void LogError(object message) => Write("Error: " + message, true);

		public static void LogException(Exception e)
		{
			MethodBase at = e.TargetSite;
			Write("Exception: " + e.GetType().Name + ": " + e.Message + (at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")"), true);
		}

		static void Write(string line, bool error)
		{
			EngineHost.Log.Add(line);
			if (error) EngineHost.Errors.Add(line);
			if (EngineHost.Echo) Console.Out.WriteLine(line);
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Settable in this stub; in Unity this path is read-only.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "WaveShooter");

		// No browser here: the address is logged and kept.
		public static void OpenURL(string url)
		{
			EngineHost.LastOpenedUrl = url;
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
		public static int sleepTimeout { get; set; } = -2;

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	// No device here: the activity indicator does nothing.
	public static class Handheld
	{
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public class AsyncOperation : YieldInstruction { }

	// What the player registered under that path, null otherwise.
	public static class Resources
	{
		public static Object Load(string path) => EngineHost.s_Resources.TryGetValue(path, out Object o) && o ? o : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		/// <summary>
		/// Returns null in this stub, where Unity returns an AsyncOperation to wait on.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => null;
	}

	public class Camera : Behaviour
	{
		public static Camera main => EngineHost.FindObjects<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class Material : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public sealed class Sprite : Object
	{
		/// <summary>
		/// The texture, rect and pivot are ignored in this stub; Unity builds the sprite from them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
	}

	public enum HumanBodyBones { Hips, Spine, Chest, Head, LeftHand, RightHand }

	// No animation here; a bone is the descendant named after the HumanBodyBones member.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => m_Bools[name] = value;
		public bool GetBool(string name) => m_Bools.TryGetValue(name, out bool value) && value;

		public Transform GetBoneTransform(HumanBodyBones bone) => Find(transform, bone.ToString());

		static Transform Find(Transform t, string name)
		{
			foreach (Transform c in t.m_Children)
			{
				Transform found = c.name == name ? c : Find(c, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	// No sound device: the source only keeps its settings.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
	}

	// No sign-in service: reported achievements are logged.
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Achievement reported: " + achievementID);
			// The callback always gets true here; in Unity the result comes from the platform's
			// social service.
			callback?.Invoke(true);
		}

		public static void ShowAchievementsUI() => Debug.Log("Achievements UI shown");
	}

	// System.Text.Json with the fields only, like the engine's serializer.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
		};

		static void FieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			for (int i = info.Properties.Count - 1; i >= 0; i--)
			{
				if (!(info.Properties[i].AttributeProvider is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute))) info.Properties.RemoveAt(i);
			}
		}

		public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
		public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, s_Options);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;
		public RequireComponent(Type type) { m_Type = type; }
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler { }
}
