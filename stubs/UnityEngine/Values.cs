// Stand-in for the engine's value types, assets and drawing and sound components (UnityEngine).
// Nothing is drawn; a sound that starts is printed as one line.
namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public class Sprite : Object {
    }

    public class AudioClip : Object {
    }

    public class Renderer : Component {
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class GUIElement : Behaviour {
    }

    public class TextMesh : Component {
        public string text;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        /// <summary>
        /// Only Play and Stop set this, so a clip never ends here and a non-looping sound stays
        /// playing; in Unity isPlaying turns false when the clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Player.Print("AudioSource.Play " + clip.name + " volume " + volume + (loop ? " loop" : string.Empty));
        }

        public void Stop() {
            isPlaying = false;
            Player.Print("AudioSource.Stop " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale) {
            Player.Print("AudioSource.PlayOneShot " + oneShot.name + " volume " + volumeScale);
        }
    }
}
