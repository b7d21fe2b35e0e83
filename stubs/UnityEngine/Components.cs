// Stand-in for the Unity engine: the built-in components that the game's scripts use. There is no
// physics and no drawing: the host sends trigger and collision messages itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>Each fixed step moves the transform by this much per second.</summary>
        public Vector2 velocity;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider2D : Component
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        private readonly ContactPoint2D contact;

        public Collision2D(Vector2 normal)
        {
            contact = new ContactPoint2D { normal = normal };
        }

        public ContactPoint2D GetContact(int index) => contact;
    }

    public class Animator : Component
    {
        /// <summary>The clip's length in seconds.</summary>
        public float length = 1;
        internal float time;
        private readonly Dictionary<string, float> floats = new();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name) => floats.GetValueOrDefault(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = time / length };
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Camera : Component
    {
        private const float screenWidth = 1280;
        private const float screenHeight = 720;
        public float orthographicSize = 5;

        /// <summary>The shown camera tagged MainCamera.</summary>
        public static Camera main => System.Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera");

        /// <summary>A pixel of the 1280×720 screen, whose centre is on the camera, in world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unit = 2 * orthographicSize / screenHeight;
            var camera = transform.position;
            return new Vector3(camera.x + (position.x - screenWidth / 2) * unit,
                camera.y + (position.y - screenHeight / 2) * unit, camera.z + position.z);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
