/* A stand-in for the Unity engine: values, input, screen, sound, sprites, UI text, scenes and pointer events. Not Unity's code. */
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /* degrees between two directions, 0 when either has no length */
        public static float Angle(Vector3 from, Vector3 to)
        {
            double lengths = Math.Sqrt((from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
            double dot = from.x * to.x + from.y * to.y + from.z * to.z;
            return lengths == 0 ? 0 : (float)(Math.Acos(Math.Clamp(dot / lengths, -1, 1)) * 180 / Math.PI);
        }
    }

    /* a turn about z in degrees, the only axis the scripts turn about */
    public struct Quaternion
    {
        internal float z;

        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static int Range(int min, int max) => source.Next(min, max);
    }

    public enum KeyCode { W, S, A, D, Space, Alpha1, Alpha2, Keypad1, Keypad2, LeftArrow, RightArrow, UpArrow, DownArrow }

    public enum FontStyle { Normal, Bold }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum EventType { Layout, Repaint }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /* plays for the clip's length; each start is told to the host in Engine.sounds */
    public class AudioSource : Component
    {
        public AudioClip clip;
        float until;

        public bool isPlaying => Time.timeSinceLevelLoad < until;

        public void Play()
        {
            until = Time.timeSinceLevelLoad + clip.length;
            Engine.sounds.Add(clip.name);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /* a circle of the given radius */
    public class Collider2D : Component
    {
        public float radius;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public FontStyle fontStyle;
    }
}

namespace UnityEngine.SceneManagement
{
    /* the scene loads at the end of the frame */
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.loading = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
