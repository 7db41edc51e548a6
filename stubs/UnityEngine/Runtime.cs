// Stand-in for the Unity engine (not the engine itself): the player's settings and data, values,
// art and sound placeholders, and JSON handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public static class Application
    {
        /// <summary>Setting GAME_DATA_PATH: the folder of this run's files (default ./data).</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "data";
                Directory.CreateDirectory(path);
                return Path.GetFullPath(path);
            }
        }
        public static string version => "1.0.0";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>Setting GAME_OFFLINE=1: the device has no network.</summary>
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(all));
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    /// <summary>Art is not part of this stand-in: a sprite or texture is a blank, named placeholder.</summary>
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    /// <summary>A silent clip; only its length matters to the scripts.</summary>
    public class AudioClip : Object { public float length = 1f; }

    /// <summary>No sound is made: playing lasts the clip's length in game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float _endsAt = -1;
        public bool isPlaying => _endsAt >= 0 && Time.time < _endsAt;
        public void Play() => _endsAt = Time.time + (clip != null ? clip.length : 0);
        public void Stop() => _endsAt = -1;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.All.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public struct ColliderDistance2D
    {
        public Vector2 normal;
        public float distance;
    }

    /// <summary>No physics runs: colliders are boxes around the transform, and the host says when two meet.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>The normal points from the other collider to this one: moving the other by normal times distance makes the two touch.</summary>
        public ColliderDistance2D Distance(Collider2D other)
        {
            Vector3 d = transform.position - other.transform.position;
            float len = (float)Math.Sqrt(d.x * d.x + d.y * d.y);
            float gap = len - (size.x + other.size.x) / 2;
            return new ColliderDistance2D { normal = len == 0 ? new Vector2(1, 0) : new Vector2(d.x / len, d.y / len), distance = gap };
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Without a renderer the canvas is flat at its transform: the local point is the screen point less the canvas position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    /// <summary>Unity's JSON rules (public and [SerializeField] fields, no properties) over Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var fields = new List<MemberInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                if (p.PropertyType == typeof(string)) p.ValueProvider = new EmptyForNull(p.ValueProvider);
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type type)
            {
                var contract = base.CreateObjectContract(type);
                if (type.GetConstructor(Type.EmptyTypes) == null)
                {
                    contract.OverrideCreator = _ => RuntimeHelpers.GetUninitializedObject(type);
                    contract.CreatorParameters.Clear();
                }
                return contract;
            }
        }

        /// <summary>The engine writes a string field that was never set as "".</summary>
        class EmptyForNull : IValueProvider
        {
            readonly IValueProvider _field;
            public EmptyForNull(IValueProvider field) { _field = field; }
            public object GetValue(object target) => _field.GetValue(target) ?? "";
            public void SetValue(object target, object value) => _field.SetValue(target, value);
        }

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, Settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);
        public static void FromJsonOverwrite(string json, object target) => JsonConvert.PopulateObject(json, target, Settings);
    }
}
