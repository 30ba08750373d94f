// A stand-in of the Unity engine, not Unity itself: transforms, time, input, sound, and plain gravity
// over one flat ground at y = 0; no physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity checks this attribute in the editor and on AddComponent and adds the required
    /// component; this stub ignores the type given.
    /// </summary>
    public sealed class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, A, D, S, W, Space, Tab, Return, KeypadEnter, Escape, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new(), pressed = new(), released = new();
        static HashSet<KeyCode> down = new(), up = new();
        static float mouseX, mouseY, nextMouseX, nextMouseY;

        /// The host's input, seen by the next frame.
        public static void Press(KeyCode key) { held.Add(key); pressed.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); released.Add(key); }
        public static void MoveMouse(float dx, float dy) { nextMouseX += dx; nextMouseY += dy; }

        internal static void BeginFrame()
        {
            down = new(pressed);
            up = new(released);
            pressed.Clear();
            released.Clear();
            (mouseX, mouseY, nextMouseX, nextMouseY) = (nextMouseX, nextMouseY, 0, 0);
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            nextMouseX = nextMouseY = 0;
            BeginFrame();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        /// <summary>
        /// An unknown axis name gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => 0f
        };

        static float Axis(KeyCode positive, KeyCode negative) => (held.Contains(positive) ? 1f : 0f) - (held.Contains(negative) ? 1f : 0f);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics
    {
        public static Vector3 gravity = new(0, -9.81f, 0);

        // Only the ground can be hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            origin.y >= 0 && direction.y < 0 && origin.y / -direction.normalized.y <= maxDistance;
    }

    public enum ForceMode { Force, Impulse }

    public sealed class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public bool freezeRotation;

        /// <summary>
        /// This stub adds to the velocity at once and never divides by a mass, so it acts as it
        /// would on a body of mass 1. Unity divides both Force and Impulse by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;

        // One fixed step; the ground holds up the collider's bottom.
        internal void Step()
        {
            linearVelocity += Physics.gravity * Time.deltaTime;
            Vector3 next = transform.position + linearVelocity * Time.deltaTime;
            float bottom = (GetComponent<CapsuleCollider>()?.height ?? 0f) / 2f;
            if (next.y < bottom)
            {
                next.y = bottom;
                linearVelocity.y = Math.Max(0f, linearVelocity.y);
            }
            transform.position = next;
        }
    }

    public sealed class CapsuleCollider : Component
    {
        public float height = 2f;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// A second Play while already playing only leaves isPlaying true here, while Unity
        /// restarts the clip from its beginning.
        /// </summary>
        public void Play()
        {
            if (!isPlaying) Console.WriteLine("Sound: " + clip?.name);
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
