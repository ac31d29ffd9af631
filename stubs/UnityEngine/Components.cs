// Stand-in for the Unity engine's built-in components and assets: Camera, Animator, Animation,
// AudioSource/AudioClip, colliders and Physics raycasts, Texture2D, TextAsset, ScriptableObject,
// WWW/AssetBundle (real HTTP), AndroidJavaClass (printed: the Android side is not here).
// Nothing is rendered or heard; each keeps only the state the project reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public bool orthographic;

        /// <summary>Enabled cameras on active objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> result = new List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    if (((Camera)o).enabled)
                    {
                        result.Add((Camera)o);
                    }
                }
                return result.ToArray();
            }
        }

    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    /// <summary>The current state is "Base Layer." plus the last flag set true.</summary>
    public class Animator : Behaviour
    {
        private string mState = "idle";
        public float speed = 1;

        /// <summary>
        /// Unlike Unity, where a bool only sets a controller parameter and transitions pick the
        /// state, a true value here makes that name the current state at once; false changes
        /// nothing.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            if (value)
            {
                mState = name;
            }
        }

        /// <summary>
        /// The layer is ignored: every layer reports the same state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + mState) };
        }

        /// <summary>
        /// This hash is not the one Unity computes, so its values match only other hashes from this
        /// stub, not ids taken from a real project.
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> mEvents = new List<AnimationEvent>();
        public float length;

        /// <summary>The clip lasts at least until its last event.</summary>
        public void AddEvent(AnimationEvent e)
        {
            mEvents.Add(e);
            mEvents.Sort((a, b) => a.time.CompareTo(b.time));
            length = Math.Max(length, e.time);
        }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1;
        public float time;
        public bool enabled;
    }

    /// <summary>Plays clips in game time; their AnimationEvents reach the object by SendMessage as time passes.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> mStates = new List<AnimationState>();
        public AnimationClip clip;

        public void AddClip(AnimationClip newClip, string newName)
        {
            newClip.name = newName;
            mStates.Add(new AnimationState { name = newName, clip = newClip });
        }

        public AnimationState this[string name] { get { return mStates.Find(s => s.name == name); } }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>
        /// Unlike Unity, whose Play stops the other states on its layer by default, only the named
        /// state restarts here; any others keep running.
        /// </summary>
        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null)
            {
                return false;
            }
            state.time = 0;
            state.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in mStates)
            {
                s.enabled = false;
                s.time = 0;
            }
        }

        public IEnumerator GetEnumerator() { return mStates.GetEnumerator(); }

        private void Update()
        {
            foreach (AnimationState s in mStates.ToArray())
            {
                if (!s.enabled)
                {
                    continue;
                }
                float from = s.time;
                s.time += Time.deltaTime * s.speed;
                foreach (AnimationEvent e in s.clip.mEvents.ToArray())
                {
                    if (e.time > from && e.time <= s.time && s.enabled && enabled)
                    {
                        gameObject.SendMessage(e.functionName);
                    }
                }
                if (s.time >= s.clip.length)
                {
                    s.enabled = false;
                }
            }
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept; the sample count, channels and frequency are ignored.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>Nothing is heard: each play is printed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Debug.Log("[audio] play " + (clip != null ? clip.name : "(none)") + (loop ? " (loop)" : string.Empty));
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Debug.Log("[audio] stop " + clip.name);
            }
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("[audio] play " + (oneShot != null ? oneShot.name : "(none)"));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    /// <summary>Axis-aligned box around the object: size scaled and turned with it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.rotation * Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only "Obstacle" is known, as layer 8; any other name, Unity's built-in "Default" too,
        /// gives -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Obstacle": return 8;
                default: return -1;
            }
        }
    }

    public static class Physics
    {
        /// <summary>The ray against the enabled colliders of active objects on the mask's layers.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                float d;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out d) && d <= distance)
                {
                    // Only the collider is filled in; point, distance and normal keep their
                    // defaults, unlike Unity.
                    hits.Add(new RaycastHit { collider = c });
                }
            }
            return hits.ToArray();
        }
    }

    public class Texture2D : Object
    {
        private readonly Color[] mPixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            mPixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { mPixels[y * width + x] = color; }

        public Color GetPixel(int x, int y)
        {
            return mPixels[y * width + x];
        }

    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    /// <summary>Real HTTP through HttpClient, done by the time the constructor returns.</summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public string text { get { return bytes != null ? System.Text.Encoding.UTF8.GetString(bytes) : string.Empty; } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                }
                HttpResponseMessage response = sClient.Send(request);
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached: each call downloads afresh.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        /// <summary>A downloaded bundle; its contents are placeholders.</summary>
        public AssetBundle assetBundle { get { return error == null ? new AssetBundle() : null; } }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        /// <summary>Placeholder art: a blank GameObject of that name.</summary>
        public Object Load(string name, Type type)
        {
            // Each call builds a new blank object and the type is not checked, unlike a real
            // bundle, which gives back its stored asset.
            EngineDriver.sPrefabDepth++;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                EngineDriver.sPrefabDepth--;
            }
        }

        /// <summary>
        /// Does nothing here; there is nothing held to release.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    /// <summary>The Android side is not here: each static call is printed.</summary>
    public class AndroidJavaClass : IDisposable
    {
        private readonly string mClassName;

        public AndroidJavaClass(string className) { mClassName = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[android] " + mClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }
}
