// A stand-in for the Unity engine (not the engine itself): the host registers a binary resource as the editor holds it.
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Registers a binary file (a TextAsset of these bytes) under a Resources path.</summary>
        public static void Register(string path, byte[] bytes)
        {
            Resources.s_registered[path] = new TextAsset(bytes);
        }
    }
}
