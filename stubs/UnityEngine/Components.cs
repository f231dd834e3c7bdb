// Stand-in for Unity's rendering, animation and audio components: they hold the state the scripts set.
// No renderer, animation clip or speaker is rebuilt; assets (clips, materials, meshes, sprites) are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Material : Object { }

    public class Mesh : Object { }

    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        private Dictionary<string, object> parameters;

        // the state last asked for (the clips themselves are not played)
        public string playingState { get; private set; }

        public void Play(string stateName) { playingState = stateName; }

        public void SetBool(string name, bool value) { set(name, value); }

        public bool GetBool(string name) { return parameters != null && parameters.TryGetValue(name, out object value) && (bool)value; }

        public void SetInteger(string name, int value) { set(name, value); }

        private void set(string name, object value)
        {
            if (parameters == null) parameters = new Dictionary<string, object>();
            parameters[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Clear() { }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Pause() { isPlaying = false; }

        // a one-shot sound leaves no state behind
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Camera : Behaviour
    {
        // the first enabled camera tagged MainCamera
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in EngineLoop.objects)
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null && camera.enabled && gameObject.activeInHierarchy && gameObject.tag == "MainCamera") return camera;
                }
                return null;
            }
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material[] materials;
        public Mesh sharedMesh;
    }
}
