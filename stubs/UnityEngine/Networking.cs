// Stand-in for UnityEngine.Networking (Unity engine, not rebuilt): the game imports the namespace and calls nothing in it.
namespace UnityEngine.Networking
{
}
