/// <summary>
/// Index into BoardManager.prefabsPieces, so the prefab list must keep this order: the white
/// pieces, then the same with _Black.
/// </summary>
public enum ChessPieceType
{
    King,
    Queen,
    Rook,
    Bishop,
    Knight,
    Pawn,
    King_Black,
    Queen_Black,
    Rook_Black,
    Bishop_Black,
    Knight_Black,
    Pawn_Black
}
