// Stand-in for the Unity engine (not Unity's code): nothing is rendered. Materials, line renderers,
// textures, the skybox, the GUI, the cursor and the screen keep the values the scripts give them, and
// the animator keeps its state and parameters. OnGUI runs for a Layout and a Repaint event each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string property, Color color) => values[property] = color;
        public void SetFloat(string property, float value) => values[property] = value;
        public float GetFloat(string property) => values.TryGetValue(property, out object value) ? (float)value : 0;
        public override string ToString() => name + Engine.Format(values);
    }

    public class MeshRenderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public bool useWorldSpace = true;

        public int numPositions { get => positions.Length; set => System.Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static void DrawTexture(Rect position, Texture2D image) { }
    }

    public enum EventType { Layout, Repaint }

    /// <summary>The GUI event that OnGUI is called for: a Layout and a Repaint each frame.</summary>
    public class Event
    {
        public static Event current;
        public EventType type;
    }

    public enum CursorMode { ForceSoftware }
    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>A played state lasts one second, then the animator is back in "Idle".</summary>
    public class Animator : Behaviour
    {
        string state = "Idle";
        float playedAt;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer)
        {
            state = stateName;
            playedAt = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Time.time - playedAt < 1 ? state : "Idle");
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
        public override string ToString() => $"({Engine.Format(time)}, {Engine.Format(value)})";
    }

    /// <summary>Linear between its keys, and level before the first and after the last.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            int next = System.Array.FindIndex(keys, key => key.time >= time);
            if (next <= 0)
                return next == 0 ? keys[0].value : keys[^1].value;
            Keyframe a = keys[next - 1], b = keys[next];
            return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
        }

        public override string ToString() => Engine.Format(keys);
    }
}
