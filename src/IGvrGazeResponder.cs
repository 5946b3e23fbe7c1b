using UnityEngine;
using UnityEngine.EventSystems;

/// @cond
/// <summary>
/// This interface is needed for backward compatibility.
/// </summary>
public interface IGvrGazeResponder {
  /// <summary>
  /// These are the gaze callbacks that older responders still implement.
  /// </summary>
  void OnGazeEnter();
  void OnGazeExit();
  void OnGazeTrigger();
}
/// @endcond
