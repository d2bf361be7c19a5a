// Stand-in for the Unity engine's built-in components that the game uses: animator, sprite,
// collider, particles and an orthographic camera on a screen of a set size.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Nothing plays the animations here, so a trigger stays set once it is set.
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.ContainsKey(name) && parameters[name]; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
        public bool enabled = true;
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
        }

        // Orthographic: the screen's height spans twice orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - p.x) / unit, Screen.height / 2f + (position.y - p.y) / unit, position.z - p.z);
        }
    }
}
