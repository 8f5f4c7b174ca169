/// <summary>
/// Index of a flag in GameLogic.CastlingMoved.
/// </summary>
public enum CastlingLogic
{
    WhiteQR,
    WhiteKing,
    WhiteKR,
    BlackQR,
    BlackKing,
    BlackKR
}
