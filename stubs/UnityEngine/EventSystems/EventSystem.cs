// Stands in for Unity's EventSystem (UnityEngine.EventSystems).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; set; }

        void OnEnable() => current = this;
        void OnDisable() { if (current == this) current = null; }

        /// <summary>Whether the pointer is over UI: the host decides (Host.PointerOverUI).</summary>
        public bool IsPointerOverGameObject() => Host.PointerOverUI;
    }
}
