// Stand-in for Unity's plain components (Unity is not rebuilt): holders of what the scripts set,
// for the example and the tests to read; nothing is played, drawn or rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying;
        public float pitch = 1;
        public float volume = 1;

        public void Play() => isPlaying = true;
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color color) => colors[name] = color;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color color) ? color : new Color(0, 0, 0, 0);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class ParticleEmitter : Component
    {
        public float minEmission;
        public float maxEmission;
        public Vector3 worldVelocity;
        // How many particles Emit has given off in all.
        public float emitted;

        public void Emit() => emitted += Mathf.Lerp(minEmission, maxEmission, Random.Range(0, 101) / 100f);
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class GUITexture : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }
}
