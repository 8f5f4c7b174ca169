/// <summary>
/// Index of a side in GameLogic.check.
/// </summary>
public enum Player
{
    IsWhite = 0,
    IsBlack = 1
}
