// Stand-in for the engine's (Unity's) objects, not the real engine: game objects with their
// components, transforms in a parent chain (translation and rotation, no scale), sound that is
// printed instead of heard, and placeholder asset bundles (a text file of asset names; the art is
// not in this source, so each asset is blank).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>The stand-in keeps no scene, so there is nothing to remove the object from.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];

        public bool active { get; private set; } = true;

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Local position and rotation relative to the parent; world values follow from the parent
    /// chain. Setting parent keeps the world position and rotation, as the engine does.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }

    public class Behaviour : Component
    {
    }

    public class AudioClip : Object
    {
        /// <summary>Placeholder clips hold no sound, so their length is 0.</summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        /// <summary>Prints what would be heard, and where.</summary>
        public void Play()
        {
            Console.WriteLine($"[sound] '{clip?.name}' plays at {transform.position} with volume {volume}");
        }
    }

    public class Texture : Object
    {
    }

    /// <summary>A placeholder bundle: a text file with one asset name a line.</summary>
    public class AssetBundle : Object
    {
        HashSet<string> assetNames;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            var names = File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0);
            return new AssetBundle { name = Path.GetFileName(path), assetNames = new HashSet<string>(names) };
        }

        /// <summary>A blank asset of that name, or null when the bundle lacks it.</summary>
        public T LoadAsset<T>(string name) where T : Object, new()
        {
            return assetNames.Contains(name) ? new T { name = name } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("INF " + message);

        public static void LogWarning(object message) => Console.WriteLine("WRN " + message);
    }
}

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute
    {
    }
}
