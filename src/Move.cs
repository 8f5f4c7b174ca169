/// <summary>
/// A move of the AI, from one tile of Board.boardAI to another.
/// </summary>
public class Move
{
    public Tile firstPosition;
    public Tile secondPosition;
    public Piece pieceMoved;
}
