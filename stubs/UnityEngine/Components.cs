// Stand-in for the Unity engine: the built-in components the game uses. They keep or print what they
// are given; there is no physics, rendering or audio.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// The sum of the forces and torques given, and where the last force was applied.
        /// </summary>
        public Vector2 force, forcePosition;
        public float torque;

        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            this.force += force;
            forcePosition = position;
        }

        public void AddTorque(float torque)
        {
            this.torque += torque;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /// <summary>
        /// The host says which platform it runs as.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.IPhonePlayer;
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;

        public static float time => Engine.frameCount * Engine.FrameTime;
    }
}
