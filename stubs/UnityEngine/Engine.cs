// Stand-in for UnityEngine's value types, components and resources that the game's scripts call:
// no physics, drawing or sound is simulated. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>Keeps the Euler angles it was made from.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Max(0, Math.Min(1, t));
            t = 3 * t * t - 2 * t * t * t;
            return from + (to - from) * t;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Resources
    {
        /// <summary>Missing art: a blank placeholder outside the scene.</summary>
        public static Object Load(string path) => new GameObject(path, false);
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled && c.tag == "MainCamera");
    }

    public enum RigidbodyConstraints { None, FreezePositionY }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        // Mass 1: Force and Acceleration act over the step, Impulse and VelocityChange at once.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity = velocity + (mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force);
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(force, mode);
    }

    public class Collider : Component { }
    public class SphereCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play keeps isPlaying true until Stop and no clip ever runs out, while in Unity it turns
        /// false when a clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class LensFlare : Behaviour { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }
}
