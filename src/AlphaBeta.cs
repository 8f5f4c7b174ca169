using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The computer's player: an alpha-beta search for the side to move over MoveFactory's legal
/// moves. Each trial move is made on BoardManager's board, its tiles and piece lists, as the game
/// makes it, and taken back, so everything is left as it was found.
/// </summary>
public class AlphaBeta
{
    // Plies searched: the reply, the opponent's answer and the next reply.
    private const int Depth = 3;
    private const int Mate = 100000;

    // Indexed by Piece.pieceType: KING, QUEEN, BISHOP, ROOK, KNIGHT, PAWN.
    private static readonly int[] material = { 10000, 900, 330, 500, 320, 100 };
    // Points for each step a piece stands in from the edges of the board.
    private static readonly int[] centre = { 0, 1, 3, 0, 4, 2 };

    private BoardManager bm;
    private GameLogic logic;

    public AlphaBeta()
    {
        MoveFactory.Instance = new MoveFactory(Board.Instance);
    }

    /// <summary>
    /// Returns the best move; of equal moves the first found wins. Its first and second tile are
    /// the same when the side to move has no move.
    /// </summary>
    public Move GetMove()
    {
        bm = BoardManager.Instance;
        logic = GameLogic.Instance;

        Move best = null;
        int alpha = -2 * Mate;
        foreach (Move move in Moves())
        {
            int score = Try(move, Depth - 1, alpha, 2 * Mate);
            if (score > alpha)
            {
                alpha = score;
                best = move;
            }
        }

        if (best == null)
        {
            Tile tile = Board.Instance.boardAI[0, 0];
            best = new Move { firstPosition = tile, secondPosition = tile, pieceMoved = tile.CurrentPiece };
        }
        return best;
    }

    // Score of the position for the side to move.
    private int Search(int depth, int alpha, int beta)
    {
        List<Move> moves = Moves();
        if (moves.Count == 0)
        {
            // Mated, the sooner the worse, or stalemate.
            return logic.check[bm.IsWhiteTurn ? (int)Player.IsWhite : (int)Player.IsBlack] ? -Mate - depth : 0;
        }

        foreach (Move move in moves)
        {
            int score = Try(move, depth - 1, alpha, beta);
            if (score > alpha)
            {
                alpha = score;
            }
            if (alpha >= beta)
            {
                break;
            }
        }
        return alpha;
    }

    private List<Move> Moves()
    {
        List<Move> moves = new List<Move>();
        foreach (Piece piece in bm.IsWhiteTurn ? bm.ActiveWhitePieces : bm.ActiveBlackPieces)
        {
            moves.AddRange(MoveFactory.Instance.GetMoves(piece, piece.position));
        }
        return moves;
    }

    // Makes the move, scores the position for the side that made it and takes the move back.
    private int Try(Move move, int depth, int alpha, int beta)
    {
        Tile from = move.firstPosition;
        Tile to = move.secondPosition;
        Piece piece = move.pieceMoved;
        Piece captured = to.CurrentPiece;
        List<Piece> capturedList = null;
        int capturedIndex = -1;
        bool[] check = (bool[])logic.check.Clone();
        int[] checkPosition = (int[])logic.checkPosition.Clone();
        int fromX = (int)from.Position.x, fromY = (int)from.Position.y;
        int toX = (int)to.Position.x, toY = (int)to.Position.y;

        if (captured != null)
        {
            capturedList = captured.isWhite ? bm.ActiveWhitePieces : bm.ActiveBlackPieces;
            capturedIndex = capturedList.IndexOf(captured);
            capturedList.RemoveAt(capturedIndex);
        }
        bm.ChessPieces[fromX, fromY] = null;
        bm.ChessPieces[toX, toY] = piece;
        from.CurrentPiece = null;
        to.SwapFakePieces(piece);
        logic.IsCheck(toX, toY, bm.ChessPieces);
        bm.IsWhiteTurn = !bm.IsWhiteTurn;

        int score = depth == 0 ? Evaluate() : Search(depth, -beta, -alpha);

        bm.IsWhiteTurn = !bm.IsWhiteTurn;
        Array.Copy(check, logic.check, check.Length);
        Array.Copy(checkPosition, logic.checkPosition, checkPosition.Length);
        bm.ChessPieces[toX, toY] = captured;
        bm.ChessPieces[fromX, fromY] = piece;
        to.CurrentPiece = captured;
        from.SwapFakePieces(piece);
        if (captured != null)
        {
            capturedList.Insert(capturedIndex, captured);
        }
        return -score;
    }

    // Material and centre of both sides, for the side to move.
    private int Evaluate()
    {
        int score = 0;
        foreach (List<Piece> pieces in new[] { bm.ActiveWhitePieces, bm.ActiveBlackPieces })
        {
            foreach (Piece piece in pieces)
            {
                int type = (int)piece.Type;
                if (type < 0)
                {
                    continue;
                }
                int value = material[type] + centre[type] * (Math.Min(piece.PositionX, 7 - piece.PositionX) + Math.Min(piece.PositionY, 7 - piece.PositionY));
                score += piece.Player == Piece.playerColor.WHITE ? value : -value;
            }
        }
        return bm.IsWhiteTurn ? score : -score;
    }
}
