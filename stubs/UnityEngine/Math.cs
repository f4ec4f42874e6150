// Stand-in for the Unity engine (not Unity's code): vectors, angles, maths, random numbers and time.
using System;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        // Steps at most maxDistanceDelta toward target, and returns target itself once it is in reach.
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            float share = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * share, current.y + (target.y - current.y) * share);
        }

        public static float Distance(Vector2 a, Vector2 b) {
            return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // Kept as its Euler angles, which is all the game reads.
    public struct Quaternion {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Random {
        static readonly System.Random numbers = new System.Random();

        // max is excluded.
        public static int Range(int min, int max) => numbers.Next(min, max);
    }

    public static class Time {
        public static float timeScale = 1;
        public static float fixedDeltaTime = Engine.Frame;
        // Scaled by timeScale, as is time, the game time since the engine started.
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
