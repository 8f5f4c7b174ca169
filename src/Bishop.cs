using UnityEngine;

public class Bishop : Piece
{
    /// <summary>
    /// Four diagonals, as the queen's; each ray stops at the first piece, and includes it only if it
    /// is an enemy.
    /// </summary>
    public override bool[,] PossibleMoves()
    {
        bool[,] p = new bool[8, 8];
        BoardManager boardIns = BoardManager.Instance;
        // up right, up left, down left, down right
        int[] stepX = { 1, -1, -1, 1 };
        int[] stepY = { 1, 1, -1, -1 };

        for (int d = 0; d < 4; d++)
        {
            int n = this.PositionX + stepX[d];
            int n2 = this.PositionY + stepY[d];
            while (n >= 0 && n < 8 && n2 >= 0 && n2 < 8)
            {
                Piece comparePiece = boardIns.ChessPieces[n, n2];
                if (comparePiece == null || this.isWhite != comparePiece.isWhite)
                {
                    p[n, n2] = true;
                }
                if (comparePiece != null)
                {
                    break;
                }
                n += stepX[d];
                n2 += stepY[d];
            }
        }
        return p;
    }
}
