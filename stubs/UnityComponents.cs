// Stand-in for the engine's (Unity's) rendering, physics and constraint components, not the real
// engine: nothing is drawn; each component keeps what it is given so a host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public int cullingMask { get; set; } = -1;
    }

    /// <summary>Keeps each value a shader would be given, by its property name.</summary>
    public class Material : Object
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => Values[name] = value;

        public void SetVector(string name, Vector4 value) => Values[name] = value;

        public void SetTexture(string name, Texture value) => Values[name] = value;

        public void SetColor(string name, Color value) => Values[name] = value;
    }

    public class Renderer : Component
    {
        public Material[] materials { get; set; } = { new Material() };
    }

    public struct Bounds
    {
        public Vector3 center;

        public Bounds(Vector3 center) { this.center = center; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds localBounds { get; set; }
    }

    public struct RaycastHit
    {
    }

    /// <summary>This stand-in has no colliders, so a line never hits anything.</summary>
    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default;
            return false;
        }
    }
}

namespace UnityEngine.Animations
{
    public struct ConstraintSource
    {
        public Transform sourceTransform { get; set; }

        public float weight { get; set; }
    }

    /// <summary>Keeps its sources and their offsets; the engine would move its object to follow them.</summary>
    public class ParentConstraint : Behaviour
    {
        public bool constraintActive { get; set; }

        public readonly List<ConstraintSource> Sources = new List<ConstraintSource>();

        public readonly List<Vector3> TranslationOffsets = new List<Vector3>();

        public int AddSource(ConstraintSource source)
        {
            Sources.Add(source);
            TranslationOffsets.Add(Vector3.zero);
            return Sources.Count - 1;
        }

        public void SetTranslationOffset(int index, Vector3 value) => TranslationOffsets[index] = value;
    }
}
