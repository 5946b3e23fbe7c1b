using UnityEngine;

/// GvrPointer Interface for providing information about object intersections from arbitrary
/// scene pointer controllers. This allows the input module to query a pointer implementation
/// of choice for information used in pointer generation and interaction support.
///
/// This interface describes an opaque object for determining raycast intersection information. It is
/// left to the specific implementation to define how the underlying raycasting
/// information is derived. A typical implementation would be a class that
/// summarizes a PointerEventData object from a Unity EventSystem raycast.
///
/// The orientation of the pointer is given by the transform object, with the
/// forward direction defined as the z component.
///
/// @note When using GvrPointer, always invoke OnPointerEnter and OnPointerExit
/// pairs. Breaking this contract will lead to invalid pointer state
/// and unexpected events.
public interface IGvrPointer {
  /// Notifies pointer when the input module is enabled.
  /// This will be called by the input module when its OnEnable is called.
  void OnInputModuleEnabled();

  /// Notifies pointer when the input module is disabled.
  /// This will be called by the input module when its OnDisable is called.
  void OnInputModuleDisabled();

  /// Signals that the pointer has entered an object.
  /// @note Always pair this call with a call to ::OnPointerExit.
  /// @note The contract between OnPointerEnter() and OnPointerExit() must never
  /// be broken.
  ///
  /// @param targetObject The object under the pointer.
  /// @param intersectionPosition The intersection point from raycasting.
  /// @param intersectionRay The pointer ray.
  /// @param isInteractive Indicator as to the interactivity of the target.
  void OnPointerEnter(GameObject targetObject, Vector3 intersectionPosition,
                      Ray intersectionRay, bool isInteractive);

  /// Signals that the pointer is hovering over an object.
  /// This call must occur between OnPointerEnter and OnPointerExit calls.
  ///
  /// @param targetObject The object under the pointer.
  /// @param intersectionPosition The intersection point from raycasting.
  /// @param intersectionRay The pointer ray.
  /// @param isInteractive Indicator as to the interactivity of the target.
  void OnPointerHover(GameObject targetObject, Vector3 intersectionPosition,
                      Ray intersectionRay, bool isInteractive);

  /// Signals that the pointer is leaving an object.
  /// This call signals the end of a "Pointer Enter" call and object interactions.
  /// The pointer contract between the input module and the pointer must not be broken.
  void OnPointerExit(GameObject targetObject);

  /// Signals that a click is in progress.
  void OnPointerClickDown();

  /// Signals that a click is completed.
  void OnPointerClickUp();

  /// @return Maximum length of the pointer raycast.
  float GetMaxPointerDistance();

  /// @return Reticle transform.
  /// This is the actual line drawn for the pointer.
  Transform GetPointerTransform();

  /// Get the visual radius of the pointer.
  /// This is the actual apparent width of the pointer. Pointer drawing is done
  /// by input module, although the radius, which is a function of distance, is
  /// supplied by the GvrPointer implementation.
  ///
  /// @param outerRadius [out] Outer radius in meters.
  /// @param innerRadius [out] Inner radius in meters.
  /// @note Outer radius must be greater than or equal to inner radius.
  void GetPointerRadius(out float innerRadius, out float outerRadius);
}
