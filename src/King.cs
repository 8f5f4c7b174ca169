/*
 * Lists the king's one-step moves on BoardManager.Instance.ChessPieces; the castling squares two
 * steps away are added separately by GameLogic.Castling.
 */
using UnityEngine;

public class King : Piece
{
    public override bool[,] PossibleMoves()
    {
        bool[,] p = new bool[8, 8];
        Piece comparePiece;
        int Ypos = this.PositionY + 1;
        int Xpos = this.PositionX - 1;

        // Clamps the scan start to the board. For example, a king at (0, 7) scans y 7 down to 6
        // and x 0 to 1. Its own square is scanned but never marked, since it holds a piece of the
        // same colour.
        if (Xpos < 0) { Xpos++; }
        if (Ypos >= 8) { Ypos--; }

        for (int y = Ypos; y >= this.PositionY - 1; --y)
        {
            if (y >= 0)
            {
                for (int x = Xpos; x <= this.PositionX + 1; ++x)
                {
                    if (x < 8)
                    {
                        comparePiece = BoardManager.Instance.ChessPieces[x, y];
                        if (comparePiece == null || this.isWhite != comparePiece.isWhite)
                        {
                            p[x, y] = true;
                        }
                    }
                }
            }
        }
        return p;
    }
}
