// Stand-in for UnityEngine's animation, sound, art and immediate-mode GUI: Animator runs the state
// machine a scene gives it, AudioSource and GUI say what a player would hear and see.
using System.Collections.Generic;
using System.Linq;
using static System.FormattableString;

namespace UnityEngine
{
    public class Animator : Component
    {
        /// <summary>A move to another state: when a bool is true, or after a time in the state.</summary>
        public class Move
        {
            public string from, when, to;
            public float after;
        }

        /// <summary>The controller a scene gives: the current state, its moves ("*" is any state) and curve values.</summary>
        public string state;
        public readonly List<Move> moves = new List<Move>();
        public readonly Dictionary<(string state, string name), float> curves = new Dictionary<(string, string), float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float elapsed;

        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
        public void SetBool(string name, bool value) => bools[name] = value;
        public float GetFloat(string name) => curves.TryGetValue((state, name), out var f) ? f : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = state };

        /// <summary>At most one move a frame.</summary>
        internal void Step()
        {
            elapsed += Time.deltaTime;
            var m = moves.FirstOrDefault(m => (m.from == state || m.from == "*" && m.to != state)
                && (m.when == null ? elapsed >= m.after : GetBool(m.when)));
            if (m == null) return;
            state = m.to;
            elapsed = 0;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string name) => name == "Base Layer." + this.name || name == this.name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public void Play() { if (!mute) Engine.output.WriteLine("music " + clip.name); }
        public void Stop() => Engine.output.WriteLine("music stopped");
        public void PlayOneShot(AudioClip clip) { if (!mute) Engine.output.WriteLine("sound " + clip.name); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class GUIStyle
    {
        public string name;
    }

    /// <summary>Records what each frame draws, in screen pixels from the top left.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
        internal static readonly List<string> drawn = new List<string>();
        /// <summary>What the last frame drew, a line each.</summary>
        public static IReadOnlyList<string> screen => drawn;

        static string Place(Rect r)
        {
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
            return Invariant($"{a.x:0.#} {a.y:0.#} {b.x - a.x:0.#} {b.y - a.y:0.#}");
        }

        public static void DrawTexture(Rect position, Texture image) => drawn.Add($"texture {image.name} {Place(position)}");

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Vector3 a = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
            drawn.Add(Invariant($"label \"{text}\" {a.x:0.#} {a.y:0.#}"));
        }

        /// <summary>True in the frame a tap is released inside the button.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add($"button {style.name} {Place(position)}");
            return Input.mouseUp && position.Contains(matrix.InversePoint(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0)));
        }
    }
}
