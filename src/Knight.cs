/*
 * Marks the eight knight jumps from the piece's square, keeping those that land on the board on an
 * empty square or an enemy piece.
 */
using UnityEngine;

public class Knight : Piece
{
    public void MoveKnight(int posX, int posY, ref bool[,] move)
    {
        // Targets off the board are dropped before the array is read; a knight at (0, 0) keeps
        // only (1, 2) and (2, 1).
        if (posX >= 0 && posX < 8 && posY >= 0 && posY < 8)
        {
            Piece comparePieces = BoardManager.Instance.ChessPieces[posX, posY];
            if (comparePieces == null || this.isWhite != comparePieces.isWhite)
            {
                move[posX, posY] = true;
            }
        }
    }
    public override bool[,] PossibleMoves()
    {
        bool[,] p = new bool[8, 8];

        // The jumps are tried clockwise from (+1, +2); the order does not matter, since each call
        // writes only its own cell.
        MoveKnight(this.PositionX + 1, this.PositionY + 2, ref p);
        MoveKnight(this.PositionX + 2, this.PositionY + 1, ref p);
        MoveKnight(this.PositionX + 2, this.PositionY - 1, ref p);
        MoveKnight(this.PositionX + 1, this.PositionY - 2, ref p);
        MoveKnight(this.PositionX - 1, this.PositionY - 2, ref p);
        MoveKnight(this.PositionX - 2, this.PositionY - 1, ref p);
        MoveKnight(this.PositionX - 2, this.PositionY + 1, ref p);
        MoveKnight(this.PositionX - 1, this.PositionY + 2, ref p);

        return p;
    }
}
