// Stands in for Unity's EventSystem (UnityEngine.EventSystems): the enabled one is `current`.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        protected void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        protected void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
