/// <summary>
/// The AI's copy of the board as tiles. It needs no scene object; MoveFactory keeps boardAI, so the
/// array is refilled in place and never replaced.
/// </summary>
public class Board
{
    private static Board _instance = null;

    public static Board Instance
    {
        get
        {
            if (_instance == null) { _instance = new Board(); }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public Tile[,] boardAI = new Tile[8, 8];

    // Makes the tiles from BoardManager's current pieces.
    public void CreateAIBoard()
    {
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                boardAI[x, y] = new Tile(x, y);
            }
        }
    }
}
