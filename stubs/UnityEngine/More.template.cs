// Part of the stand-in for the Unity engine: members the game template needs.
namespace UnityEngine
{
    public partial class AnimationCurve
    {
        /// <summary>An empty curve (Instantiate copies a serialized curve through it).</summary>
        public AnimationCurve() : this(new Keyframe[0])
        {
        }
    }
}
