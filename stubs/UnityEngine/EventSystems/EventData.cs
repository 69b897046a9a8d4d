// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData and PointerEventData: the data handed to the UI event handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}
