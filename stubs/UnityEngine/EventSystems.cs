// Stand-in for the Unity engine (UnityEngine.EventSystems), not the engine: just the types the add-on uses.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unlike Unity's, these event data classes need no EventSystem to construct and carry no data.
    /// </summary>
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public class AxisEventData : BaseEventData
    {
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IMoveHandler { void OnMove(AxisEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler { void OnUpdateSelected(BaseEventData eventData); }
}
