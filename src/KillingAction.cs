/// <summary>
/// The type of GameFlow.killingAction; nothing calls it.
/// </summary>
public class KillingAction : UnityEngine.MonoBehaviour
{
}
