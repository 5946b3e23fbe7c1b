using UnityEngine.EventSystems;

/// Interface for handling hover events.
/// This can be attached to any object in the scene which needs to be queried for GvrPointer events. There is no guarantee that this will be
/// called. This class is meant to be used with GvrEventSystems and GvrPointerInputModules.
/// This pattern is modeled after:
/// http://docs.unity3d.com/Manual/EventSystem.html
public interface IGvrPointerHoverHandler :IEventSystemHandler {

  /// Handler function to receive OnPointerHover events.
  /// @param eventData GvrPointerInputModule event. Reusing the Unity interface, it contains the pointer
  /// raycast info for pointer events. Additional controller data is available in GvrPointerEventData.
  void OnGvrPointerHover(PointerEventData eventData);

}
