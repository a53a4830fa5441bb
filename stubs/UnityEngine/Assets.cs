// Stand-in for Unity asset types (Unity engine): TextAsset, Sprite, AudioClip, Material, AnimationClip and ScriptableObject (art is not shipped: blank placeholders).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; } = string.Empty;
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }

    public class Material : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }

    public class ScriptableObject : Object
    {
    }
}
