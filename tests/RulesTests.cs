using System.Collections;
using System.Collections.Generic;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.TestTools;

/// <summary>
/// Rules and the computer's search, on the board that src/Test.cs's helpers build. Moves are
/// given as fromX, fromY, toX, toY.
/// </summary>
public class RulesTests
{
    private readonly Test scene = new Test();

    private BoardManager CreateBoard()
    {
        BoardManager bm = scene.CreateTestManager();
        new GameObject().AddComponent<HighlightTiles>().InitHighlightTest();
        scene.CreateUserInterface();
        return bm;
    }

    private static void Play(BoardManager bm, params int[] moves)
    {
        for (int i = 0; i < moves.Length; i += 4)
        {
            bm.SelectPiece(moves[i], moves[i + 1]);
            Assert.IsTrue(bm.MoveSelectedPiece(moves[i + 2], moves[i + 3]), "move " + (i / 4 + 1));
        }
    }

    [TearDown]
    public void Reset()
    {
        scene.Reset();
    }

    [UnityTest]
    public IEnumerator PawnOnTheLastRankBecomesAQueen()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        Play(bm, 1, 1, 1, 3, 0, 6, 0, 4, 1, 3, 0, 4, 7, 6, 7, 5, 0, 4, 0, 5, 7, 5, 7, 4, 0, 5, 1, 6, 7, 4, 7, 3, 1, 6, 0, 7);
        Assert.IsTrue(bm.ChessPieces[0, 7].GetType() == typeof(Queen));
        Assert.IsTrue(bm.ChessPieces[0, 7].isWhite);
        Assert.IsTrue(bm.ChessPieces[1, 6] == null);
        Assert.IsTrue(bm.ActiveWhitePieces.Contains(bm.ChessPieces[0, 7]));
        Assert.AreEqual(16, bm.ActiveWhitePieces.Count);
    }

    [UnityTest]
    public IEnumerator CheckmateEndsTheGameAndShowsTheWinner()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        Play(bm, 5, 1, 5, 2, 4, 6, 4, 4, 6, 1, 6, 3);
        bm.SelectPiece(3, 7);
        // The mating move is made and reported, and the selection is dropped.
        Assert.IsTrue(bm.MoveSelectedPiece(7, 3));
        Assert.IsTrue(bm.SelectedChessPiece == null);
        Assert.IsTrue(bm.ChessPieces[7, 3].GetType() == typeof(Queen));
        Assert.IsTrue(bm.blackWins.activeSelf);
        Assert.IsFalse(bm.whiteWins.activeSelf);

        // The computer, asked for the mated side, has no move to give.
        Move none = new AlphaBeta().GetMove();
        Assert.AreSame(none.firstPosition, none.secondPosition);
    }

    [UnityTest]
    public IEnumerator APinnedPieceMayNotTakeTheChecker()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        // The queen on (4,3) checks along the file; the bishop on (1,3) pins the knight on (3,1).
        Play(bm, 4, 1, 4, 3, 3, 6, 3, 4, 4, 3, 3, 4, 3, 7, 3, 4, 3, 1, 3, 3, 4, 6, 4, 5,
            1, 0, 3, 1, 5, 7, 1, 3, 0, 1, 0, 2, 3, 4, 4, 3);
        bm.SelectPiece(3, 1);
        Assert.IsFalse(bm.MoveSelectedPiece(4, 3));
        Assert.IsTrue(bm.ChessPieces[4, 3].GetType() == typeof(Queen));
    }

    [UnityTest]
    public IEnumerator NoCastlingOutOfADiscoveredCheck()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        // The knight leaving (1,4) uncovers the queen on (0,3), which checks the king on (4,7).
        Play(bm, 1, 0, 0, 2, 3, 6, 3, 4, 0, 2, 1, 4, 6, 6, 6, 5, 2, 1, 2, 2, 5, 7, 6, 6,
            3, 0, 0, 3, 6, 7, 5, 5, 1, 4, 3, 3);
        bm.SelectPiece(4, 7);
        Assert.IsFalse(bm.MoveSelectedPiece(6, 7));
        Assert.IsTrue(bm.ChessPieces[4, 7].GetType() == typeof(King));
    }

    [UnityTest]
    public IEnumerator ACaptureIsAllowedAfterAKingWithNoMoveWasClicked()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        // The knight on (4,4) guards (3,6), the king's only square; the bishop on (4,5) may
        // still take the first listed white piece, the pawn on (0,1).
        Play(bm, 6, 0, 5, 2, 3, 6, 3, 5, 5, 2, 4, 4, 2, 7, 4, 5, 7, 1, 7, 2);
        bm.SelectPiece(4, 7);
        Assert.IsTrue(bm.SelectedChessPiece == null);
        bm.SelectPiece(4, 5);
        Assert.IsTrue(bm.MoveSelectedPiece(0, 1));
    }

    [UnityTest]
    public IEnumerator FailedComputerMovesOfAnEarlierGameDoNotEndTheNext()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        // Four moves refused in the computer's turn; a fifth in the same game would end it.
        bm.IsSinglePlayer = true;
        Play(bm, 4, 1, 4, 3);
        for (int i = 0; i < 4; i++)
        {
            bm.SelectPiece(4, 6);
            bm.MoveSelectedPiece(5, 3);
        }
        bm.Reset();
        bm.IsSinglePlayer = true;
        Play(bm, 4, 1, 4, 3);
        bm.SelectPiece(4, 6);
        bm.MoveSelectedPiece(5, 3);
        Assert.IsFalse(bm.whiteWins.activeSelf);
    }

    [UnityTest]
    public IEnumerator NoShortCastlingAfterTheRookLeftAndCameBack()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        Play(bm, 0, 1, 0, 2, 6, 7, 5, 5, 0, 2, 0, 3, 4, 6, 4, 5, 1, 1, 1, 2, 5, 7, 4, 6,
            1, 2, 1, 3, 7, 7, 6, 7, 7, 1, 7, 2, 6, 7, 7, 7, 7, 2, 7, 3);
        bm.SelectPiece(4, 7);
        Assert.IsFalse(bm.SelectedChessPiece == null);
        Assert.IsFalse(bm.MoveSelectedPiece(6, 7));
        Assert.IsTrue(bm.ChessPieces[4, 7].GetType() == typeof(King));
        Assert.IsTrue(bm.ChessPieces[7, 7].GetType() == typeof(Rook));
    }

    [UnityTest]
    public IEnumerator SearchLeavesTheGameAsItFoundItAndTakesTheMate()
    {
        BoardManager bm = CreateBoard();
        yield return null;

        // After 1. f3 e5 2. g4 black mates with the queen on (7, 3).
        Play(bm, 5, 1, 5, 2, 4, 6, 4, 4, 6, 1, 6, 3);
        Piece[,] pieces = (Piece[,])bm.ChessPieces.Clone();
        List<Piece> white = new List<Piece>(bm.ActiveWhitePieces);
        List<Piece> black = new List<Piece>(bm.ActiveBlackPieces);

        Move move = new AlphaBeta().GetMove();

        Assert.AreEqual(new Vector2(3, 7), move.firstPosition.Position);
        Assert.AreEqual(new Vector2(7, 3), move.secondPosition.Position);
        Assert.IsFalse(bm.IsWhiteTurn);
        CollectionAssert.AreEqual(pieces, bm.ChessPieces);
        CollectionAssert.AreEqual(white, bm.ActiveWhitePieces);
        CollectionAssert.AreEqual(black, bm.ActiveBlackPieces);
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                Assert.IsTrue(pieces[x, y] == null || pieces[x, y].position == new Vector2(x, y));
                Assert.IsTrue(Board.Instance.boardAI[x, y].CurrentPiece == pieces[x, y]);
            }
        }
    }
}
