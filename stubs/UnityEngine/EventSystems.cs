// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour (base of the UI components),
// EventSystem and BaseEventData (what a click hands to its handler).
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
	}

	public class EventSystem : UIBehaviour { }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}
}
