/*
 * Marks a queen's moves on BoardManager.Instance.ChessPieces by walking eight rays from its
 * square: four along its row and column and four along the diagonals. Each ray marks the empty
 * squares it crosses, marks the first enemy piece and stops there, and stops before a piece of its
 * own colour or at the board edge.
 */
using UnityEngine;

public class Queen : Piece
{

    public override bool[,] PossibleMoves()
    {
        bool[,] p = new bool[8, 8];

        // moveRange ends the current ray; both it and n are reset before each of the eight walks.
        bool moveRange = true;
        Piece comparePiece;
        BoardManager boardIns = BoardManager.Instance;
        int n = this.PositionY;
        // Walks up, toward higher y. For example, a queen at (3, 3) with its own piece at (3, 6)
        // marks (3, 4) and (3, 5) and then stops.
        while (moveRange)
        {
            n++;
            // The bound check comes before the array read, so the loop ends at the edge without an
            // index error.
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
                    // A piece of either colour blocks every square beyond it.
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }

        moveRange = true;
        n = this.PositionX;
        // Walks right, toward higher x, along the queen's row.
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

        moveRange = true;
        n = this.PositionY;
        // Walks down, toward lower y; the walk ends when n reaches -1, without reading the board.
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

        moveRange = true;
        n = this.PositionX;
        // Walks left, toward lower x.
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

        // up right
        n = this.PositionX;
        // n2 tracks y while n tracks x, so both step together along a diagonal.
        int n2 = this.PositionY;
        moveRange = true;
        // Walks up and to the right. From (3, 3) with an enemy on (6, 6), it marks (4, 4), (5, 5)
        // and then (6, 6), and stops. The ray also ends when either coordinate leaves the board,
        // so from (6, 3) it covers only (7, 4), if that square is free or holds an enemy.
        while (moveRange)
        {
            n++;
            n2++;
            if (n < 8 && n2 < 8)
            {
                comparePiece = boardIns.ChessPieces[n, n2];
                if (comparePiece == null)
                {
                    p[n, n2] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[n, n2] = true;
                    }
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }
        // up left
        n = this.PositionX;
        n2 = this.PositionY;
        moveRange = true;
        // Walks up and to the left: x falls while y rises.
        while (moveRange)
        {
            n--;
            n2++;
            if (n >= 0 && n2 < 8)
            {
                comparePiece = boardIns.ChessPieces[n, n2];
                if (comparePiece == null)
                {
                    p[n, n2] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[n, n2] = true;
                    }
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }
        // down left
        n = this.PositionX;
        n2 = this.PositionY;
        moveRange = true;
        // Walks down and to the left, with both coordinates falling; a queen on row 0 or column 0
        // gets no squares here.
        while (moveRange)
        {
            n--;
            n2--;
            if (n >= 0 && n2 >= 0)
            {
                comparePiece = boardIns.ChessPieces[n, n2];
                if (comparePiece == null)
                {
                    p[n, n2] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[n, n2] = true;
                    }
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }

        // down right
        n = this.PositionX;
        n2 = this.PositionY;
        moveRange = true;
        // Walks down and to the right: x rises while y falls.
        while (moveRange)
        {
            n++;
            n2--;
            if (n < 8 && n2 >= 0)
            {
                comparePiece = boardIns.ChessPieces[n, n2];
                if (comparePiece == null)
                {
                    p[n, n2] = true;
                }
                else
                {
                    if (this.isWhite != comparePiece.isWhite)
                    {
                        p[n, n2] = true;
                    }
                    moveRange = false;
                }
            }
            else
            {
                moveRange = false;
            }
        }


        // The grid is indexed [x, y]. GameLogic.VerifyPossibleMoves later removes any square that
        // would leave the own king in check.
        return p;
    }
}
