// A stand-in for the Unity engine (not the engine itself): a binary resource the host registers.
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Registers bytes as a binary TextAsset under a Resources path (a .bytes file as the editor holds it).</summary>
        public static void Register(string path, byte[] bytes)
        {
            Register(path, new TextAsset(bytes));
        }
    }
}
