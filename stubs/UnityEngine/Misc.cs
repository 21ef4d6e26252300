// Stand-in for the Unity engine: Debug, Application, Screen, Resources, assets, rendering, audio, Social, JSON, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string line, bool error)
		{
			EngineHost.Log.Add(line);
			if (error) EngineHost.Errors.Add(line);
			if (EngineHost.Echo) Console.Out.WriteLine(line);
		}

		static string Text(object message) => message == null ? "Null" : message.ToString();
		public static void Log(object message) => Write(Text(message), false);
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Write("Warning: " + Text(message), false);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Write("Error: " + Text(message), true);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception e)
		{
			MethodBase at = e.TargetSite;
			string where = at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")";
			Write("Exception: " + e.GetType().Name + ": " + e.Message + where, true);
		}
		public static void LogException(Exception e, Object context) => LogException(e);
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying => true;
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "WaveShooter");
		public static void OpenURL(string url)
		{
			EngineHost.LastOpenedUrl = url;
			Debug.Log("OpenURL: " + url);
		}
		public static void Quit() => Debug.Log("Application.Quit");
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	// No device here: the activity indicator and vibration do nothing.
	public static class Handheld
	{
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
		public static void Vibrate() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;
	}

	public static class Resources
	{
		public static Object Load(string path) => EngineHost.s_Resources.TryGetValue(path, out Object o) && o ? o : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public static Camera main => EngineHost.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
	}

	public enum LightType { Spot, Directional, Point, Area }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public float intensity { get; set; } = 1;
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; }
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
		public bool enabled { get; set; } = true;
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
	}

	public enum HumanBodyBones
	{
		Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head,
		LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand,
		LeftToes, RightToes, LeftEye, RightEye, Jaw
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

		T Get<T>(string name) => m_Params.TryGetValue(name, out object v) && v is T t ? t : default(T);
		public void SetBool(string name, bool value) => m_Params[name] = value;
		public bool GetBool(string name) => Get<bool>(name);
		public void SetFloat(string name, float value) => m_Params[name] = value;
		public float GetFloat(string name) => Get<float>(name);
		public void SetInteger(string name, int value) => m_Params[name] = value;
		public int GetInteger(string name) => Get<int>(name);
		public void SetTrigger(string name) => m_Params[name] = true;
		public void Play(string stateName) { }

		public Transform GetBoneTransform(HumanBodyBones bone) => Find(transform, bone.ToString());

		static Transform Find(Transform t, string name)
		{
			foreach (Transform c in t.m_Children)
			{
				if (c.name == name) return c;
				Transform r = Find(c, name);
				if (r != null) return r;
			}
			return null;
		}
	}

	// No sound device: the source only keeps its state.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public float pitch { get; set; } = 1;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public sealed class AudioClip : Object
	{
		AudioClip() { }
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
	}

	// No sign-in service: nobody is authenticated; reported achievements are recorded and logged.
	public static class Social
	{
		public static readonly List<string> Reported = new List<string>();
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Reported.Add(achievementID);
			Debug.Log("Achievement reported: " + achievementID);
			callback?.Invoke(true);
		}

		public static void ShowAchievementsUI() => Debug.Log("Achievements UI shown");
		public static void ShowLeaderboardUI() => Debug.Log("Leaderboard UI shown");

		class LocalUser : ILocalUser
		{
			public bool authenticated => false;
			public string userName => "";
			public string id => "";
			public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Plain = Options(false), s_Pretty = Options(true);

		// Fields only, like the engine's serializer.
		static JsonSerializerOptions Options(bool pretty)
		{
			var resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info =>
			{
				if (info.Kind != JsonTypeInfoKind.Object) return;
				for (int i = info.Properties.Count - 1; i >= 0; i--)
				{
					var f = info.Properties[i].AttributeProvider as FieldInfo;
					if (f == null || f.IsDefined(typeof(NonSerializedAttribute))) info.Properties.RemoveAt(i);
				}
			});
			return new JsonSerializerOptions { IncludeFields = true, WriteIndented = pretty, TypeInfoResolver = resolver };
		}

		public static string ToJson(object obj, bool prettyPrint = false) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_Pretty : s_Plain);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, s_Plain);

		public static void FromJsonOverwrite(string json, object target)
		{
			object fresh = FromJson(json, target.GetType());
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
					if (f != null) f.SetValue(target, f.GetValue(fresh));
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t0, Type t1 = null, Type t2 = null) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler { }
}
