// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI events): the data handed to event handlers.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}
}
