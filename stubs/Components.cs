// Stand-in for the Unity engine (not the engine itself): the components that draw, animate and
// play sound. Nothing is drawn or heard; each keeps what the scripts set, so it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    /// <summary>Keeps its parameters; a trigger stays set, there being no animation to use it.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1f : 0f;
        public void SetTrigger(string name) => parameters[name] = 1f;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => GetFloat(name) != 0f;
        public float GetFloat(string name) => parameters.TryGetValue(name, out float v) ? v : 0f;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, float>(parameters);
            return copy;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public int particleCount;
        public void Emit(int count) => particleCount += count;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];

        internal override Component Copy()
        {
            var copy = (LineRenderer)base.Copy();
            copy.positions = (Vector3[])positions.Clone();
            return copy;
        }
    }

    public class Material : Object { }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
