// Stand-in for UnityEngine's BoxCollider (Unity engine, not rebuilt): a component that marks an object's touch area; no physics runs.
namespace UnityEngine
{
    public class BoxCollider : Component
    {
    }
}
