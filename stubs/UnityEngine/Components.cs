// Engine stand-in for Unity's engine-side components and assets. Physics and rendering are not
// simulated: components hold their state, Rigidbody2D records forces, collisions are sent by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
    public class Texture : Object { public int width = 2, height = 2; }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(2, 2);
        public Rect rect { get; private set; } = new Rect(0, 0, 2, 2);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture ?? new Texture2D(2, 2), rect = rect, name = texture?.name ?? "" };
        internal static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, string name) { var s = Create(texture, rect, pivot); s.name = name; return s; }
    }
    public class AudioClip : Object { public float length = 1f; }

    public class SpriteRenderer : Component
    {
        /// <summary>
        /// A new SpriteRenderer starts with a blank sprite here, unlike Unity, where a newly added
        /// SpriteRenderer has a null sprite until one is assigned.
        /// </summary>
        Sprite s = Sprite.Create(null, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        public Sprite sprite { get => s; set => s = value; }
        public Color color = Color.white;
    }
    public class TrailRenderer : Component { public bool autodestruct; }
    public class TextMesh : Component { public string text = ""; public Color color = Color.white; }
    public class ParticleSystem : Component
    {
        bool playing;
        public float startSize = 1f;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>
        /// Both overloads ignore their arguments and change no state, unlike Unity's Animator.Play,
        /// which switches the given layer to the named state at the given normalized time.
        /// </summary>
        public void Play(string stateName) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
    }
    public class AudioSource : Behaviour
    {
        // A blank placeholder has a blank clip, never a null one.
        public AudioClip clip = new AudioClip();
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false by itself
        /// once a non-looping clip has played to its end.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour { }

    // An orthographic camera over Screen: ScreenToWorldPoint maps pixels to world units.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// Unity returns the first enabled camera tagged MainCamera, or null when there is none;
        /// this stub also accepts a camera whose object is named MainCamera, then falls back to any
        /// camera at all.
        /// </summary>
        public static Camera main
        {
            get
            {
                var cams = FindObjectsOfType<Camera>();
                return cams.FirstOrDefault(c => c.gameObject.tag == "MainCamera" || c.gameObject.name == "MainCamera") ?? cams.FirstOrDefault()
                    ?? GameObject.Find("MainCamera").GetComponent<Camera>();
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                               ((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        // A null camera is a screen-space overlay canvas, whose world units are pixels.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
    }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public enum ForceMode2D { Force, Impulse }
    public class Rigidbody2D : Component
    {
        public readonly List<Vector2> forces = new List<Vector2>();
        bool sleeping;
        public void AddForce(Vector2 force) => forces.Add(force);
        /// <summary>
        /// The mode is ignored and the force is only recorded, so Impulse and Force are stored
        /// alike; Unity applies the force to the body's velocity, which this stub never moves.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => forces.Add(force);
        public void Sleep() { sleeping = true; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() => sleeping;
    }
    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Collider2D collider { get; internal set; }
    }
    // Built by the host to deliver a collision: go.SendMessage("OnCollisionEnter2D", new Collision2D(other, point)).
    public class Collision2D
    {
        public Collision2D(GameObject other, Vector2 contactPoint)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { point = contactPoint, collider = other.GetComponent<Collider2D>() } };
        }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider2D collider => gameObject.GetComponent<Collider2D>() ?? gameObject.GetComponent<CircleCollider2D>();
        public ContactPoint2D[] contacts { get; }
    }
    /// <summary>
    /// Only CircleCollider2D objects are found here, and OverlapCircleAll compares the query radius
    /// with the distance to the collider's centre without adding the collider's own radius, unlike
    /// Unity, which tests every 2D collider shape for overlap.
    /// </summary>
    public static class Physics2D
    {
        // The active enabled circle colliders on the masked layers whose object lies within the radius.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Object.FindObjectsOfType<CircleCollider2D>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Vector2.Distance(c.transform.position, point) <= radius)
                .ToArray<Collider2D>();
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1) =>
            Object.FindObjectsOfType<CircleCollider2D>()
                .FirstOrDefault(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0
                    && Vector2.Distance(c.transform.position, point) <= c.radius * Math.Abs(c.transform.lossyScale.x));
    }

    // The operation of a scene load or an unload; progress stops at 0.9 while allowSceneActivation is false.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    // A local path or file:// URL reads the file (a missing image is a blank texture); http(s) asks with a
    // short timeout, and on failure text is empty and error is set. The answer is there when the object is made.
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };
        byte[] data = new byte[0];
        public string url { get; }
        public string error { get; private set; }
        public bool isDone => true;
        public override bool keepWaiting => false;
        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://")) data = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
                else
                {
                    string path = url.StartsWith("file://") ? url.Substring(7) : url;
                    if (File.Exists(path)) data = File.ReadAllBytes(path); else error = "file not found: " + path;
                }
            }
            catch (Exception e) { error = e.Message; }
        }
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public Texture2D texture => new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url) };
    }
}
