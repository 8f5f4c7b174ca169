using UnityEngine;


public class Tile
{
    /** 
     * Tile blev givet videre fra tiden med at jeg fik lavet highlight - alpha channel burde have hånded det...
     * som sikrede at skak turens forudsigning ikk ødelgagde det normale brug af tiles.
    */

    Vector2 position = Vector2.zero;

    /// <summary>
    /// Copies the piece on BoardManager's board at creation; it is not updated later by itself.
    /// </summary>
    public Tile(int newX, int newY)
    {
        position.x = newX;
        position.y = newY;

        this.CurrentPiece = BoardManager.Instance.ChessPieces[newX, newY];
    }

    public Piece CurrentPiece { get; set; }

    public Vector2 Position
    {
        get
        {
            return position;
        }
    }

    /// <summary>
    /// UpdatePosition moves the piece's stored coordinates, so the real board must be restored
    /// afterwards.
    /// </summary>
    public void SwapFakePieces(Piece piece)
    {
        this.CurrentPiece = piece;
        this.CurrentPiece.UpdatePosition((int)position.x, (int)position.y);
    }
}
