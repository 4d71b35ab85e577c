// Stands in for Unity's RaycastResult (UnityEngine.EventSystems): one object hit by a UI raycast.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
