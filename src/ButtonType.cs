/// <summary>
/// Canvas_Button.SetButtonType values. BACK (3) is the episode info's way back to the board; 1 (in
/// game) and 2 (the board) are passed as numbers.
/// </summary>
public enum ButtonType
{
    BACK = 3,
}
