// Stand-in for the Unity engine's Animator, SpriteRenderer, AudioSource, AudioClip, Camera, Debug,
// Gizmos, Application and inspector attributes. What a player would see or hear is one console line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Engine types the scripts call, kept as plain state; Animator parameters sit in a dictionary
    /// that Clone copies, so a cloned Animator does not share them with its source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Debug.Log(this.name + ": " + name);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && value is true;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out object value) && value is float number ? number : 0;
        }

        internal override Component Clone()
        {
            var clone = (Animator)base.Clone();
            clone.parameters = new Dictionary<string, object>(parameters);
            return clone;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipY;
    }

    /// <summary>
    /// A named blank placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log(name + ": plays " + clip?.name);
        }
    }

    /// <summary>
    /// An orthographic camera of size 5 on an 800 by 600 pixel screen, 60 pixels a unit.
    /// </summary>
    public class Camera : Behaviour
    {
        public const int pixelWidth = 800;
        public const int pixelHeight = 600;
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - pixelWidth / 2) * unitsPerPixel, center.y + (position.y - pixelHeight / 2) * unitsPerPixel, center.z + position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Editor drawing; nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Unlike Unity, where Quit ends the running player, this stub only raises quitting, and
        /// the caller decides whether to stop.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
