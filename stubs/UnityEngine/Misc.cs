// Stand-in for the Unity engine: application, materials, renderers, sound, attributes and waits.
using System;

namespace UnityEngine
{
    public static class Application
    {
        // Set by Quit; the host decides to stop.
        public static bool QuitRequested;

        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        // How many times Play was called.
        public int PlayCount;

        public void Play()
        {
            PlayCount++;
        }
    }

    public sealed class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }

        public float Seconds { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
