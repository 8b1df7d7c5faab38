/*
 * Stand-in for the Unity engine's components (UnityEngine, UnityEngine.UI, UnityEngine.Video): state only,
 * nothing is rendered, played or simulated.
 */
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Canvas : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
        private bool playing;
        public void Play() { playing = true; }
        public bool isPlaying { get { return playing && enabled; } }
    }
}
