/*
 * Marks a rook's moves on BoardManager.Instance.ChessPieces by walking four straight rays: up,
 * right, down and left. Each ray marks the empty squares it crosses, marks the first enemy piece
 * and stops there, and stops before a piece of its own colour or at the board edge.
 */
using UnityEngine;

public class Rook : Piece
{
    public override bool[,] PossibleMoves()
    {
        bool[,] p = new bool[8, 8];
        // The rays share moveRange and n, so both are reset before each walk.
        bool moveRange = true;
        Piece comparePiece;
        BoardManager boardIns = BoardManager.Instance;

        // up
        int n = this.PositionY;

        // Walks up. For example, a rook at (0, 0) with an enemy on (0, 4) marks (0, 1) through (0,
        // 4).
        while (moveRange)
        {
            n++;
            // n is checked against the edge before it indexes the board.
            if (n < 8)
            {
                comparePiece = boardIns.ChessPieces[this.PositionX, n];
                if (comparePiece == null)
                {
                    p[this.PositionX, n] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[this.PositionX, n] = true;
                    }
                    // A piece of either colour ends the ray, so no square beyond it is reached.
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }

        // right
        moveRange = true;
        n = this.PositionX;

        // Walks right along the row; a rook on column 7 gets no squares here.
        while (moveRange)
        {
            n++;
            if (n < 8)
            {
                comparePiece = boardIns.ChessPieces[n, this.PositionY];
                if (comparePiece == null)
                {
                    p[n, this.PositionY] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[n, this.PositionY] = true;
                    }
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }

        // down
        moveRange = true;
        n = this.PositionY;

        // Walks down; the walk ends once n reaches -1.
        while (moveRange)
        {
            n--;
            if (n >= 0)
            {
                comparePiece = boardIns.ChessPieces[this.PositionX, n];
                if (comparePiece == null)
                {
                    p[this.PositionX, n] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[this.PositionX, n] = true;
                    }
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }

        // left
        moveRange = true;
        n = this.PositionX;

        // Walks left along the row, toward column 0.
        while (moveRange)
        {
            n--;
            if (n >= 0)
            {
                comparePiece = boardIns.ChessPieces[n, this.PositionY];
                if (comparePiece == null)
                {
                    p[n, this.PositionY] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[n, this.PositionY] = true;
                    }
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }

        // Castling squares are added by GameLogic.Castling, which checks for this class's type
        // when it tests the corner squares for a rook.
        return p;
    }
}
