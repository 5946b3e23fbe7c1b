/// <summary>
/// The confirm popups of the option screen (Canvas_Option.SetPopupPrefab).
/// </summary>
public enum PopupType
{
    LogOut,
    Dropout,
}
