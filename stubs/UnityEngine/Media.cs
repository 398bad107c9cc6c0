// Stand-in for the Unity engine, not the engine: sound, particles and the camera, with nothing
// heard or drawn. A sound plays for its clip's length; the camera projects like a pinhole.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A blank clip of fixed length.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; } = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        float playingUntil;
        public bool isPlaying => Time.time < playingUntil;
        public void Play() => PlayOneShot(clip);
        public void Stop() => playingUntil = 0;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip)
                playingUntil = Math.Max(playingUntil, Time.time + clip.length);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

        /// <summary>
        /// Pixels from the bottom left, with a 60 degree vertical field of view; z is the depth.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height * 0.5f / (float)Math.Tan(Math.PI / 6);
            return new Vector3(Screen.width * 0.5f + p.x * focal / p.z, Screen.height * 0.5f + p.y * focal / p.z, p.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam ? cam.WorldToScreenPoint(worldPoint) : worldPoint;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Text : MonoBehaviour
    {
        public string text;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Outline : MonoBehaviour { }
}
