// plain stand-in for the Unity engine, not Unity: the components, assets, physics and UI that src/ uses;
// nothing is drawn or heard, each keeps what it was told so that a host can read it
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force, Impulse
    }

    // moved each frame by Host.Step, no collision response
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float rotation;
        public float gravityScale = 1f;
        internal Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Force ? force * Time.deltaTime : force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += mode == ForceMode2D.Force ? torque * Time.deltaTime : torque;
        }

        public void MovePosition(Vector2 position)
        {
            target = position;
        }
    }

    // a circle about its object's position
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
    }

    // a box about its object's position, scaled with it
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    // a screen point is the world point, looking along z
    public class Camera : Behaviour
    {
        public static Camera main => Host.Live<Camera>().FirstOrDefault();

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray { origin = new Vector3(pos.x, pos.y, transform.position.z) };
        }
    }

    public static class Physics
    {
        // hits the nearest box under the ray
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            foreach (var box in Host.Live<Collider>().Where(c => c.enabled))
            {
                Vector3 at = box.transform.position, scale = box.transform.localScale;
                float distance = at.z - ray.origin.z;
                bool under = System.Math.Abs(ray.origin.x - at.x) <= box.size.x * scale.x / 2 && System.Math.Abs(ray.origin.y - at.y) <= box.size.y * scale.y / 2;
                if (under && distance >= 0 && distance <= maxDistance && (hitInfo.collider == null || at.z < hitInfo.collider.transform.position.z))
                {
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        // what was played, for the host
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        public static Texture2D texture { get; internal set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public class RectTransform
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public readonly RectTransform rectTransform = new RectTransform();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
