/*
 * Marks a pawn's moves on BoardManager.Instance.ChessPieces. White moves toward higher y and black
 * toward lower y. A pawn steps one square onto an empty square, two from its starting row, and
 * diagonally onto an enemy piece or onto the square held in EnPassant.
 */
using UnityEngine;

public class Pawn : Piece
{
    public override bool[,] PossibleMoves()
    {
        bool[,] p = new bool[8, 8];

        Piece c1;
        Piece c2;
        BoardManager boardManager = BoardManager.Instance;
        int[] enPassant = boardManager.EnPassant;

        if (this.isWhite)
        {
            // The last-row check keeps PositionY + 1 inside the array.
            if (PositionY != 7 && boardManager.ChessPieces[this.PositionX, this.PositionY + 1] == null)
            {
                p[this.PositionX, this.PositionY + 1] = true;
            }

            // White starts on row 1, and both the square passed over and the landing square must
            // be empty. For example, a pawn at (4, 1) gets (4, 3) only when (4, 2) and (4, 3) are
            // both free.
            if (this.PositionY == 1)
            {
                c1 = boardManager.ChessPieces[this.PositionX, this.PositionY + 1];
                c2 = boardManager.ChessPieces[this.PositionX, this.PositionY + 2];
                if (c1 == null & c2 == null)
                {
                    p[this.PositionX, this.PositionY + 2] = true;
                }
            }
            // This is the left diagonal; the guards keep PositionX - 1 and PositionY + 1 on the
            // board before any read.
            if (PositionX != 0 && PositionY != 7)   // hvis pawn ikk er furthest left
            {
                // en passant
                if ((enPassant[0] == (this.PositionX - 1)) && (enPassant[1] == (this.PositionY + 1)))
                {
                    // EnPassant[0] and [1] hold the x and y of a square; when they match this
                    // diagonal, the square is marked whatever stands on it.
                    p[PositionX - 1, this.PositionY + 1] = true;

                }

                // A plain capture needs a black piece on the diagonal, so an empty square or a
                // white piece leaves it unmarked.
                c1 = boardManager.ChessPieces[this.PositionX - 1, this.PositionY + 1];
                if (c1 != null && c1.isWhite == false)
                {
                    p[this.PositionX - 1, this.PositionY + 1] = true; //Selected piece corner kill

                }
            }
            if (PositionX != 7 && PositionY != 7)
            {
                if ((enPassant[0] == (this.PositionX + 1)) && (enPassant[1] == (this.PositionY + 1)))
                {
                    p[PositionX + 1, this.PositionY + 1] = true;

                }

                c1 = boardManager.ChessPieces[this.PositionX + 1, this.PositionY + 1];
                if (c1 != null && c1.isWhite == false)
                {
                    p[this.PositionX + 1, this.PositionY + 1] = true; //Selected piece corner kill
                }
            }
        }
        else
        {
            // Black mirrors the white branch with y decreasing, using start row 6 and edge row 0.
            if (PositionY != 0 && boardManager.ChessPieces[this.PositionX, this.PositionY - 1] == null)
            {
                p[this.PositionX, this.PositionY - 1] = true;
            }
            if (this.PositionY == 6)
            {
                c1 = boardManager.ChessPieces[this.PositionX, this.PositionY - 1];
                c2 = boardManager.ChessPieces[this.PositionX, this.PositionY - 2];
                if (c1 == null & c2 == null)
                {
                    p[this.PositionX, this.PositionY - 2] = true;
                }
            }
            // This is the left diagonal for black, one row lower, with the same en passant and
            // capture rules as white.
            if (PositionX != 0 && PositionY != 0)   // hvis pawn ikk er furthest left
            {
                // en passant
                if ((enPassant[0] == (this.PositionX - 1)) && (enPassant[1] == (this.PositionY - 1)))
                {
                    p[PositionX - 1, this.PositionY - 1] = true;

                }
                c1 = boardManager.ChessPieces[this.PositionX - 1, this.PositionY - 1];
                if (c1 != null && c1.isWhite == true)
                {
                    p[this.PositionX - 1, this.PositionY - 1] = true; //Selected piece corner kill

                }
            }
            if (PositionX != 7 && PositionY != 0)
            {
                if ((enPassant[0] == (this.PositionX + 1)) && (enPassant[1] == (this.PositionY - 1)))
                {
                    p[PositionX + 1, this.PositionY - 1] = true;

                }
                c1 = boardManager.ChessPieces[this.PositionX + 1, this.PositionY - 1];
                if (c1 != null && c1.isWhite == true)
                {
                    p[this.PositionX + 1, this.PositionY - 1] = true;
                }
            }
        }
        return p;
    }



}
