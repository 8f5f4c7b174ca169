using UnityEngine;

/// <summary>
/// Singleton holding check state for both sides; index 0 is white and index 1 is black in check and
/// simCheck.
/// </summary>
public class GameLogic
{


    // File for checkmate logic for playing locally and ability to cancel moves if they create a check on the board.

    private Piece savedMover;
    private Piece savedTarget;

    /// <summary>
    /// Flags set by CastlingRook: 0-2 are white (rook at x 0, king, rook at x 7), 3-5 the same for
    /// black.
    /// </summary>
    public bool[] CastlingMoved;
    public bool[] check = new bool[2];
    /// <summary>
    /// Checking piece coordinates, white's checker at 0-1 and black's at 2-3; -1 means none.
    /// </summary>
    public int[] checkPosition = new int[4] { -1, -1, -1, -1 };

    /// <summary>
    /// Scratch result of the last TestCheck, written during simulated moves and copied into check
    /// by IsCheck.
    /// </summary>
    private bool[] simCheck = new bool[2];
    private int[] simCheckPosition = new int[4] { -1, -1, -1, -1 };

    /// <summary>
    /// Read once when this object is built, so BoardManager.Instance must exist before the first
    /// GameLogic.Instance call.
    /// </summary>
    private BoardManager bm = BoardManager.Instance;

    // singleton
    private static GameLogic _instance = null;

    public GameLogic() { }

    public static GameLogic Instance
    {
        get
        {
            if (_instance == null) { _instance = new GameLogic(); }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public bool[] SimCheck
    {
        get { return simCheck; }
    }

    public int[] SimCheckPosition
    {
        get { return simCheckPosition; }
    }

    /// <summary>
    /// Clears squares in possibleMoves that would leave the mover's king attacked, then adds
    /// castling squares for a king; the array is changed in place and also returned.
    /// </summary>
    public bool[,] VerifyPossibleMoves(int posX, int posY, bool[,] possibleMoves, Piece[,] chessPieces)
    {
        for (int x = 0; x < 8; ++x)
        {
            for (int y = 0; y < 8; ++y)
            {
                if (possibleMoves[x, y])
                {
                    // A king move shifts the attacked square itself, so every enemy piece is
                    // rechecked instead of only the current checker.
                    if (chessPieces[posX, posY].GetType() == typeof(King))
                    {
                        if (!AvoidCheck(posX, posY, x, y, chessPieces))
                        {
                            possibleMoves[x, y] = false;
                        }
                    }
                    else
                    {
                        // While in check, the known checker is retested after the simulated move,
                        // and capturing it counts as lifting the check; AvoidCheck then tests every
                        // other attacker too (a pinned piece, a double check).
                        if (bm.IsWhiteTurn && check[0])
                        {
                            // The board is mutated here and must be restored by SimulateEnd before
                            // the next square is tried.
                            chessPieces = SimulateStart(posX, posY, x, y, chessPieces);

                            if (checkPosition[0] == x && checkPosition[1] == y)
                            {
                                simCheck[0] = false;
                            }
                            else
                            {
                                TestCheck(checkPosition[0], checkPosition[1], chessPieces);
                            }

                            if (simCheck[0])
                            {
                                possibleMoves[x, y] = false;
                            }
                            chessPieces = SimulateEnd(posX, posY, x, y, chessPieces);
                            if (!AvoidCheck(posX, posY, x, y, chessPieces)) possibleMoves[x, y] = false;
                        }
                        else if (!bm.IsWhiteTurn && check[1])
                        {
                            chessPieces = SimulateStart(posX, posY, x, y, chessPieces);

                            if (checkPosition[2] == x && checkPosition[3] == y)
                            {
                                simCheck[1] = false;
                            }
                            else
                            {
                                TestCheck(checkPosition[2], checkPosition[3], chessPieces);
                            }

                            if (simCheck[1])
                            {
                                possibleMoves[x, y] = false;
                            }
                            chessPieces = SimulateEnd(posX, posY, x, y, chessPieces);
                            if (!AvoidCheck(posX, posY, x, y, chessPieces)) possibleMoves[x, y] = false;
                        }
                        else if (!AvoidCheck(posX, posY, x, y, chessPieces))
                        {
                            possibleMoves[x, y] = false;
                        }
                    }
                }
            }
        }

        // Castling squares are added after filtering, so they bypass the loop above and rely on
        // Castling's own AvoidCheck calls.
        if (chessPieces[posX, posY].GetType() == typeof(King))
        {
            if ((bm.IsWhiteTurn && !check[0] && !CastlingMoved[(int)CastlingLogic.WhiteKing]) || (!bm.IsWhiteTurn && !check[1] && !CastlingMoved[(int)CastlingLogic.BlackKing]))
            {
                possibleMoves = Castling(posX, posY, possibleMoves, chessPieces);
            }
        }
        return possibleMoves;

    }
    /// <summary>
    /// Only one move can be simulated at a time, since the saved pieces live in two shared fields;
    /// nesting calls overwrites them.
    /// </summary>
    public Piece[,] SimulateStart(int startX, int startY, int moveX, int moveY, Piece[,] chessPieces) // simulate move before delete pieces, for when checkmate to calculate multiple positions
    {
        savedMover = chessPieces[startX, startY];
        savedTarget = chessPieces[moveX, moveY];

        chessPieces[moveX, moveY] = savedMover;
        chessPieces[moveX, moveY].UpdatePosition(moveX, moveY);
        chessPieces[startX, startY] = null;

        return chessPieces;
    }

    /// <summary>
    /// Must get the same coordinates as the matching SimulateStart; a captured piece gets its old
    /// position back too.
    /// </summary>
    public Piece[,] SimulateEnd(int startX, int startY, int moveX, int moveY, Piece[,] chessPieces) // simulate move after deleted pieces, after checkmate calculations
    {
        chessPieces[moveX, moveY] = savedTarget;
        if (chessPieces[moveX, moveY] != null)
        {
            chessPieces[moveX, moveY].UpdatePosition(moveX, moveY);
        }
        chessPieces[startX, startY] = savedMover;
        chessPieces[startX, startY].UpdatePosition(startX, startY);

        return chessPieces;
    }

    /// <summary>
    /// Returns false if any enemy piece attacks the mover's king after the simulated move; the
    /// board is always restored before returning.
    /// </summary>
    public bool AvoidCheck(int xPos, int yPos, int xMove, int yMove, Piece[,] chessPieces)
    {
        bool safe = true;
        chessPieces = SimulateStart(xPos, yPos, xMove, yMove, chessPieces);

        // A captured piece's cell now holds the mover, whose TestCheck writes only the other
        // side's flag, so a flag left from an earlier call must not be read as this move's.
        simCheck[0] = false;
        simCheck[1] = false;

        if (bm.IsWhiteTurn) // when white move check black
        {
            foreach (Piece black in bm.ActiveBlackPieces)
            {
                // TestCheck sets simCheck[0] when a black piece attacks the white king, which is
                // what a white move must avoid.
                TestCheck(black.PositionX, black.PositionY, chessPieces);
                if ((bm.IsWhiteTurn && simCheck[0]) || (!bm.IsWhiteTurn && simCheck[1])) //checks both if black kings is in check + move is on equal side
                {
                    safe = false;
                    break;
                }
            }
        }
        else // when black move check white
        {
            foreach (Piece white in bm.ActiveWhitePieces)
            {
                // Skips pieces of the moving side, which are not attackers here.
                if (bm.IsWhiteTurn == white.isWhite) { continue; }
                TestCheck(white.PositionX, white.PositionY, chessPieces);
                if ((bm.IsWhiteTurn && simCheck[0]) || (!bm.IsWhiteTurn && simCheck[1])) //checks both if white kings is in check + move is on equal side
                {
                    safe = false;
                    break;
                }
            }
        }

        chessPieces = SimulateEnd(xPos, yPos, xMove, yMove, chessPieces);

        return safe;
    }

    /// <summary>
    /// Writes the result into simCheck and simCheckPosition for the king opposite to the piece at
    /// x, y; an empty square leaves them unchanged.
    /// </summary>
    public void TestCheck(int x, int y, Piece[,] chessPieces)
    {
        Piece piece = chessPieces[x, y];

        if (piece != null)
        {
            // PossibleMoves reads BoardManager.Instance.ChessPieces rather than the passed array,
            // so the simulated board must be that same array.
            bool[,] possibleMove = piece.PossibleMoves();

            for (int h = 0; h < 8; h++)
            {
                for (int k = 0; k < 8; k++)
                {
                    // Each square visited resets the flag, so only the exit below on finding the
                    // king keeps it true.
                    if (possibleMove[k, h] && (chessPieces[k, h] != null)) //checks if any unit has a possible move, any knows if a unit has won or lost, white vs black
                    {
                        if (piece.isWhite)
                        {
                            if (chessPieces[k, h].GetType() == typeof(King) && !chessPieces[k, h].isWhite)
                            {
                                simCheck[1] = true;
                                simCheckPosition[2] = x;
                                simCheckPosition[3] = y;

                                // Setting both loop counters to 8 ends both loops once the king is
                                // found.
                                h = 8;
                                k = 8;
                            }
                            else
                            {
                                simCheck[1] = false;
                                simCheckPosition[2] = -1;
                                simCheckPosition[3] = -1;
                            }
                        }
                        else
                        {
                            if (chessPieces[k, h].GetType() == typeof(King) && chessPieces[k, h].isWhite)
                            {
                                simCheck[0] = true;
                                simCheckPosition[0] = x;
                                simCheckPosition[1] = y;

                                h = 8;
                                k = 8;
                            }
                            else
                            {
                                simCheck[0] = false;
                                simCheckPosition[0] = -1;
                                simCheckPosition[1] = -1;
                            }
                        }
                    }
                    else
                    {
                        if (piece.isWhite)
                        {
                            simCheck[1] = false;
                            simCheckPosition[2] = -1;
                            simCheckPosition[3] = -1;
                        }
                        else
                        {
                            simCheck[0] = false;
                            simCheckPosition[0] = -1;
                            simCheckPosition[1] = -1;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects the king on its starting file at x 4; queenside lands at x - 2 and kingside at x +
    /// 2, each needing the rook on its corner.
    /// </summary>
    public bool[,] Castling(int x, int y, bool[,] AllowedMoves, Piece[,] chessPieces)
    {

        Piece p1 = chessPieces[1, y];
        Piece p2 = chessPieces[2, y];
        Piece p3 = chessPieces[3, y];

        Piece p5 = chessPieces[5, y];
        Piece p6 = chessPieces[6, y];

        bool queensideRook = chessPieces[0, y] != null && ((bm.IsWhiteTurn == chessPieces[0, y].isWhite) && (chessPieces[0, y].GetType() == typeof(Rook)));
        bool kingsideRook = chessPieces[7, y] != null && ((bm.IsWhiteTurn == chessPieces[7, y].isWhite) && (chessPieces[7, y].GetType() == typeof(Rook)));

        if (p1 == null && p2 == null && p3 == null)
        {
            // The two squares the king crosses toward x 1 must not be attacked; AvoidCheck
            // restores the board after each test.
            if ((bm.IsWhiteTurn ? !CastlingMoved[(int)CastlingLogic.WhiteQR] : !CastlingMoved[(int)CastlingLogic.BlackQR]) && queensideRook && AvoidCheck(x, y, x - 1, y, chessPieces) && AvoidCheck(x, y, x - 2, y, chessPieces)) //checks if left side are correct and if the rook and king hasn't moved yet and if there are no pieces between and if king is not hit at one of the two locations the king needs to move
            {
                AllowedMoves[x - 2, y] = true;
                bm.HasPossibleMove = true;
            }
        }
        if (p5 == null && p6 == null)
        {
            if ((bm.IsWhiteTurn ? !CastlingMoved[(int)CastlingLogic.WhiteKR] : !CastlingMoved[(int)CastlingLogic.BlackKR]) && kingsideRook && AvoidCheck(x, y, x + 1, y, chessPieces) && AvoidCheck(x, y, x + 2, y, chessPieces)) //checks if right side are correct and if the rook and king hasn't moved yet and if there are no pieces between and if king is not hit at one of the three locations pieces needs to move
            {
                AllowedMoves[x + 2, y] = true;
                bm.HasPossibleMove = true;
            }
        }
        return AllowedMoves;
    }

    /// <summary>
    /// Moves the rook beside a king that just castled: from x 0 to x 3, or from x 7 to x 5.
    /// </summary>
    public void CastlingRook(int x, int y)
    {
        Piece rook;
        int queensideRookX;
        int kingsideRookX;

        if (bm.IsWhiteTurn) // this whole method has static value instead of just looking up piece position it only does if both rook and king has played no roles yet.
        {
            // Compares against the king's position before it moves, so this must run before the
            // king is updated.
            if (!CastlingMoved[(int)CastlingLogic.WhiteQR] && !CastlingMoved[(int)CastlingLogic.WhiteKing] && (x == bm.SelectedChessPiece.PositionX - 2))
            {
                rook = bm.ChessPieces[0, y];
                // The rook is at x 0, so 0 + 3 = 3.
                queensideRookX = rook.PositionX + 3;
                rook.transform.position = new Vector3(queensideRookX + bm.OFFSET, 0, y + bm.OFFSET);
                rook.UpdatePosition(queensideRookX, y);
                bm.ChessPieces[queensideRookX, y] = rook;
                bm.ChessPieces[0, y] = null;
            }
            else if (!CastlingMoved[(int)CastlingLogic.WhiteKing] && !CastlingMoved[(int)CastlingLogic.WhiteKR] && (x == bm.SelectedChessPiece.PositionX + 2))
            {
                rook = bm.ChessPieces[7, y];
                // The rook is at x 7, so 7 - 2 = 5.
                kingsideRookX = rook.PositionX - 2;
                rook.transform.position = new Vector3(kingsideRookX + bm.OFFSET, 0, y + bm.OFFSET);
                rook.UpdatePosition(kingsideRookX, y);
                bm.ChessPieces[kingsideRookX, y] = rook;
                bm.ChessPieces[7, y] = null;
            }
            // Any castling attempt marks the whole side as moved, so it can castle only once.
            CastlingMoved[(int)CastlingLogic.WhiteQR] = true;
            CastlingMoved[(int)CastlingLogic.WhiteKing] = true;
            CastlingMoved[(int)CastlingLogic.WhiteKR] = true;
        }
        if (!bm.IsWhiteTurn)
        {
            if (!CastlingMoved[(int)CastlingLogic.BlackQR] && !CastlingMoved[(int)CastlingLogic.BlackKing] && (x == bm.SelectedChessPiece.PositionX - 2))
            {
                rook = bm.ChessPieces[0, y];
                queensideRookX = rook.PositionX + 3;
                rook.transform.position = new Vector3(queensideRookX + bm.OFFSET, 0, y + bm.OFFSET);
                rook.UpdatePosition(queensideRookX, y);
                bm.ChessPieces[queensideRookX, y] = rook;
                bm.ChessPieces[0, y] = null;
            }
            else if (!CastlingMoved[(int)CastlingLogic.BlackKing] && !CastlingMoved[(int)CastlingLogic.BlackKR] && (x == bm.SelectedChessPiece.PositionX + 2))
            {
                rook = bm.ChessPieces[7, y];
                kingsideRookX = rook.PositionX - 2;
                rook.transform.position = new Vector3(kingsideRookX + bm.OFFSET, 0, y + bm.OFFSET);
                rook.UpdatePosition(kingsideRookX, y);
                bm.ChessPieces[kingsideRookX, y] = rook;
                bm.ChessPieces[7, y] = null;
            }
            CastlingMoved[(int)CastlingLogic.BlackQR] = true;
            CastlingMoved[(int)CastlingLogic.BlackKing] = true;
            CastlingMoved[(int)CastlingLogic.BlackKR] = true;
        }
    }

    /// <summary>
    /// Calls EndGame when the side to move has no legal move, which covers both checkmate and
    /// stalemate.
    /// </summary>
    public bool TestCheckmate(Piece[,] chessPieces)
    {
        bool noPossibleMoves = true;
        bool[,] possibleMoves;

        if (bm.IsWhiteTurn)
        {
            foreach (Piece p in bm.ActiveWhitePieces)
            {
                // The side's piece list is iterated while VerifyPossibleMoves simulates moves,
                // which only changes the board array and not the list.
                possibleMoves = VerifyPossibleMoves(p.PositionX, p.PositionY, p.PossibleMoves(), chessPieces);
                for (int x = 0; x < 8; x++)
                {
                    for (int y = 0; y < 8; y++)
                    {
                        if (possibleMoves[x, y]) { noPossibleMoves = false; } //  if any white pieces has a remaining move noPossibleMoves goes false for white and game continues
                    }
                }
            }
        }
        else // If black has a remaining move game continues
        {
            foreach (Piece p in bm.ActiveBlackPieces)
            {
                possibleMoves = VerifyPossibleMoves(p.PositionX, p.PositionY, p.PossibleMoves(), chessPieces);
                for (int x = 0; x < 8; x++)
                {
                    for (int y = 0; y < 8; y++)
                    {
                        if (possibleMoves[x, y]) { noPossibleMoves = false; } // if any Black pieces has a remaining move noPossibleMoves goes false for black and game continues
                    }
                }
            }
        }

        if (noPossibleMoves)
        {
            bm.EndGame();
        }

        return noPossibleMoves;
    }

    /// <summary>
    /// Run after a move by the piece at x, y; it stores whether that move checks the opposing
    /// king.
    /// </summary>
    public void IsCheck(int x, int y, Piece[,] chessPieces)
    {
        TestCheck(x, y, chessPieces);

        // The move may also uncover a check by another piece of the same side.
        foreach (Piece p in bm.IsWhiteTurn ? bm.ActiveWhitePieces : bm.ActiveBlackPieces)
        {
            if (simCheck[bm.IsWhiteTurn ? 1 : 0]) break;
            TestCheck(p.PositionX, p.PositionY, chessPieces);
        }

        // The turn flag has not yet switched here, so a white move updates black's check entry.
        if (bm.IsWhiteTurn)
        {
            check[1] = SimCheck[1];
            checkPosition[2] = SimCheckPosition[2];
            checkPosition[3] = SimCheckPosition[3];
        }
        if (!bm.IsWhiteTurn)
        {
            check[0] = SimCheck[0];
            checkPosition[0] = SimCheckPosition[0];
            checkPosition[1] = SimCheckPosition[1];
        }
    }
}
