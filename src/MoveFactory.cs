using System.Collections.Generic;
using UnityEngine;

public class MoveFactory
{
    public static MoveFactory Instance { get; set; }
    private GameLogic logic = GameLogic.Instance;

    // The Tile's current piece when AI makes the move.
    private Tile[,] boardAI;

    public MoveFactory(Board board)
    {
        boardAI = board.boardAI;
    }

    /// <summary>
    /// Builds legal moves from the tile board; boardAI must be in sync with BoardManager, because
    /// PossibleMoves reads that board.
    /// </summary>
    public List<Move> GetMoves(Piece piece, Vector2 position)
    {
        List<Move> moves = new List<Move>();
        bool[,] verifiedMove = piece.PossibleMoves();
        Piece[,] tmpPieces = new Piece[8, 8];

        // Adding the current chessBoard tilesPieces to the already made Piece[,] array.
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                tmpPieces[x, y] = boardAI[x, y].CurrentPiece;
            }
        }

        // Filtering uses the current turn in BoardManager, so the piece should belong to the side
        // to move.
        verifiedMove = logic.VerifyPossibleMoves((int)position.x, (int)position.y, verifiedMove, tmpPieces);

        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (verifiedMove[x, y])
                {
                    Move newMove = new Move
                    {
                        firstPosition = boardAI[(int)position.x, (int)position.y],
                        secondPosition = boardAI[x, y],
                        pieceMoved = piece
                    };
                    moves.Add(newMove);
                }
            }
        }

        return moves;
    }

}
