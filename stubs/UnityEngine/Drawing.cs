// Stand-in for the game engine's drawing: nothing is rendered. GUI calls are recorded for the
// screen print and a button answers this frame's click; materials, renderers, text meshes,
// cameras, render settings and sounds keep the state that the scripts set. Art and sounds are
// blank placeholders that carry only a name.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public Material(string name)
        {
            this.name = name;
            Engine.materials.Add(this);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip is null) return;
            // Nothing is played and volumeScale is ignored; the call only counts plays per clip
            // name in Engine.sounds, whereas Unity plays the clip through this source.
            Engine.sounds[clip.name] = Engine.sounds.TryGetValue(clip.name, out int n) ? n + 1 : 1;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = (float)Screen.width / Screen.height;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        Matrix4x4? projection;

        public static Camera main => Engine.objects
            .Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Matrix4x4 projectionMatrix
        {
            get => projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            set => projection = value;
        }

        public void ResetProjectionMatrix() => projection = null;

        // Camera space looks down -Z.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                var flip = Matrix4x4.identity;
                flip[2, 2] = -1;
                return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            }
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static Material skybox;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 1280 by 720 here, unlike Unity, where they report the
        /// actual window or display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        static void Record(string kind, Rect rect, string text) =>
            Engine.guiRecords.Add(new GuiRecord { Kind = kind, Rect = rect, Text = text });

        public static void Label(Rect position, string text) => Record("label", position, text);
        public static void DrawTexture(Rect position, Texture image) => Record("texture", position, image?.name);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
        public static bool Button(Rect position, Texture image) => Button(position, image?.name);

        // The first button that holds this frame's click uses it up.
        public static bool Button(Rect position, string text)
        {
            Record("button", position, text);
            if (Input.click is Vector2 p && !Input.clickUsed && position.Contains(p))
            {
                Input.clickUsed = true;
                return true;
            }
            return false;
        }
    }
}
