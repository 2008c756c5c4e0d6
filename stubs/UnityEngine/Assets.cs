// Stand-in for Unity's assets and plain components: Sprite, Texture, Font, AudioClip, TextAsset (placeholders with a
// name), AudioSource (holds what is set; no sound), BoxCollider, TextMesh, WWW, and Animation with host-given clips.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public Sprite(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Rect and pivot are ignored here, unlike Unity, whose sprite takes its area and pivot
        /// from them; every sprite made here is named "Sprite".
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite("Sprite") { texture = texture };
        }
    }

    public class Font : Object
    {
        public Font(string name)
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

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text { get { return content; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        [NonSerialized] public bool isPlaying;
        [NonSerialized] public AudioClip lastOneShot;

        /// <summary>
        /// isPlaying stays true here until Stop is called, unlike Unity, where it turns false once
        /// a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    /// <summary>Downloads its URL on a thread; texture reads width and height from the PNG header.</summary>
    public class WWW
    {
        volatile bool done;
        byte[] bytes;

        public WWW(string url)
        {
            new Thread(() =>
            {
                try
                {
                    using (var client = new WebClient()) bytes = client.DownloadData(url);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            }).Start();
        }

        public bool isDone { get { return done; } }

        /// <summary>Null after a good download, else what went wrong.</summary>
        public string error { get; private set; }

        public void Dispose()
        {
            bytes = null;
        }

        public Texture2D texture
        {
            get
            {
                if (bytes == null || bytes.Length < 24) return new Texture2D(8, 8);
                return new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20));
            }
        }

        static int BigEndian(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }

    /// <summary>
    /// Plays clips the host gave (name, length, the method its end event calls). Play restarts a clip; isPlaying holds
    /// while one runs in scaled time; its end sends the event to the object as an animation event does.
    /// </summary>
    public class Animation : Behaviour
    {
        class Clip
        {
            public float length;
            public string endEvent;
        }

        Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        [NonSerialized] string current;
        [NonSerialized] float elapsed;

        /// <summary>
        /// Unity's AddClip takes an AnimationClip and a name; here a name, a length in seconds and
        /// an optional end method stand in for the clip.
        /// </summary>
        public void AddClip(string name, float length, string endEvent = null)
        {
            clips = new Dictionary<string, Clip>(clips);
            clips[name] = new Clip { length = length, endEvent = endEvent };
        }

        public bool isPlaying { get { return current != null; } }

        public bool IsPlaying(string name) { return current == name; }

        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation))
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            current = animation;
            elapsed = 0;
            if (!Engine.animations.Contains(this)) Engine.animations.Add(this);
            return true;
        }

        public void Stop()
        {
            current = null;
            Engine.animations.Remove(this);
        }

        internal void Advance(float deltaTime)
        {
            if (current == null || destroyed || !gameObject.activeInHierarchy)
            {
                Stop();
                return;
            }
            elapsed += deltaTime;
            Clip clip = clips[current];
            if (elapsed < clip.length) return;
            Stop();
            if (clip.endEvent != null) gameObject.SendMessage(clip.endEvent);
        }
    }
}
