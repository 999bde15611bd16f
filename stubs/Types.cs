// Stand-in of Unity's API for running the game's scripts here, not the engine: values, time, input and the cursor.
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
        }
    }

    /// <summary>Keeps the Euler angles it was made from.</summary>
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 0 and reseeded by Engine.Reset, so runs repeat; Unity seeds
        /// its generator differently each run.
        /// </summary>
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        /// <summary>Scaled seconds since the reset.</summary>
        public static float time;
    }

    public enum KeyCode { Escape, Equals, Minus, LeftShift }

    /// <summary>What the player does in this frame; the host sets it.</summary>
    public static class Input
    {
        public static float horizontal;
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseDown;

        /// <summary>
        /// Any other axis reads 0 here; Unity reads the configured axis, or throws for one that is
        /// not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public enum CursorLockMode { None, Locked }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
        /// <summary>The texture SetCursor last gave.</summary>
        public static Texture2D texture;

        /// <summary>
        /// Only the texture is kept, the hotspot and mode are ignored, and nothing is drawn; Unity
        /// draws the texture at that hotspot.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public static class Application
    {
        /// <summary>Whether Quit was asked.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}
