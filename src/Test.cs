/*
 * Play-mode tests for the chess board: each builds a BoardManager from Resources prefabs, usually
 * adds HighlightTiles and a UserInterface, waits a frame, then plays through SelectPiece and
 * MoveSelectedPiece and checks the ChessPieces grid. The grid is indexed [x, y], with white's back
 * rank at y = 0 and its pawns at y = 1, and black's at y = 7 and y = 6. The move sequences assume
 * that white moves first and that turns alternate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.TestTools;
using NUnit.Framework;

public class Test
{
    /// <summary>
    /// Passes InitForTest twelve prefabs, the white King through Pawn and then the black ones, plus
    /// the selection material; a prefab missing from Resources would go in as null because of the
    /// as cast.
    /// </summary>
    public BoardManager CreateTestManager()
    {
        GameObject refGameObject = new GameObject();
        BoardManager reference = refGameObject.AddComponent<BoardManager>();

        List<GameObject> chessmen = new List<GameObject>()
            {
                Resources.Load("White King") as GameObject,
                Resources.Load("White Queen") as GameObject,
                Resources.Load("White Rook") as GameObject,
                Resources.Load("White Bishop") as GameObject,
                Resources.Load("White Knight") as GameObject,
                Resources.Load("White Pawn") as GameObject,
                Resources.Load("Black King") as GameObject,
                Resources.Load("Black Queen") as GameObject,
                Resources.Load("Black Rook") as GameObject,
                Resources.Load("Black Bishop") as GameObject,
                Resources.Load("Black Knight") as GameObject,
                Resources.Load("Black Pawn") as GameObject
    };

        Material material = Resources.Load("Selected Chessman") as Material;


        reference.InitForTest(chessmen, material);

        return reference;
    }

    /// <summary>
    /// The slider and audio source are injected before a frame passes, so Start finds both set.
    /// Callers create the board manager first, because UserInterface.Start reads
    /// BoardManager.Instance.
    /// </summary>
    public void CreateUserInterface()
    {
        GameObject refGameObject = new GameObject();
        UserInterface reference = refGameObject.AddComponent<UserInterface>();
        Slider slider = UnityEngine.Object.Instantiate(Resources.Load("Slider") as GameObject).GetComponent<Slider>();
        AudioSource audio = UnityEngine.Object.Instantiate(Resources.Load("Audio Source") as GameObject).GetComponent<AudioSource>();
        reference.InitGUITest(slider, audio);
    }

    /// <summary>
    /// Runs after every test and destroys each board manager, piece, highlight, UI, slider and
    /// audio source, then clears GameLogic.Instance, so no test sees objects or static state from
    /// an earlier one; Object.Destroy takes effect at the end of the frame.
    /// </summary>
    [TearDown]
    public void Reset()
    {
        foreach (var manager in UnityEngine.Object.FindObjectsOfType<BoardManager>())
        {
            UnityEngine.Object.Destroy(manager.gameObject);
        }
        foreach (var chessman in UnityEngine.Object.FindObjectsOfType<Piece>())
        {
            UnityEngine.Object.Destroy(chessman.gameObject);
        }
        foreach (var highlights in UnityEngine.Object.FindObjectsOfType<HighlightTiles>())
        {
            UnityEngine.Object.Destroy(highlights.gameObject);
        }
        foreach (var userIF in UnityEngine.Object.FindObjectsOfType<UserInterface>())
        {
            UnityEngine.Object.Destroy(userIF.gameObject);
        }
        foreach (var slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            UnityEngine.Object.Destroy(slider.gameObject);
        }
        foreach (var audio in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            UnityEngine.Object.Destroy(audio.gameObject);
        }
        GameLogic.Instance = null;
    }

    [UnityTest]
    public IEnumerator TestPiecePosition()
    {
        var bm = CreateTestManager();
        // One frame lets Unity call Start on the newly added components before the board is
        // inspected.
        yield return null;

        // Samples the setup: Rook, Knight, Bishop and Queen on x = 0 to 3 of white's rank, pawns
        // on y = 1 and y = 6, the black King on (4, 7), empty middle squares, and a position field
        // that equals the grid indices.
        Assert.IsTrue(bm.ChessPieces[0, 0].GetType() == typeof(Rook));
        Assert.IsTrue(bm.ChessPieces[1, 0].GetType() == typeof(Knight));
        Assert.IsTrue(bm.ChessPieces[2, 0].GetType() == typeof(Bishop));
        Assert.IsTrue(bm.ChessPieces[3, 0].GetType() == typeof(Queen));
        Assert.IsTrue(bm.ChessPieces[5, 1].GetType() == typeof(Pawn));
        Assert.IsTrue(bm.ChessPieces[6, 0].GetType() == typeof(Knight));
        Assert.IsTrue(bm.ChessPieces[4, 7].GetType() == typeof(King));
        Assert.IsTrue(bm.ChessPieces[2, 6].GetType() == typeof(Pawn));
        Assert.IsTrue(bm.ChessPieces[3, 3] == null);
        Assert.IsTrue(bm.ChessPieces[5, 5] == null);
        Assert.IsTrue(bm.ChessPieces[4, 0].position == new Vector2(4, 0));
        Assert.IsTrue(bm.ChessPieces[6, 7].position == new Vector2(6, 7));
    }

    [UnityTest]
    public IEnumerator TestListBlackWhitePieces()
    {
        var bm = CreateTestManager();
        yield return null;

        // Each list must hold only its own colour, with exactly 16 pieces at the start.
        foreach(var white in bm.ActiveWhitePieces)
            Assert.IsTrue(white.isWhite);
        foreach (var black in bm.ActiveBlackPieces)
            Assert.IsTrue(!black.isWhite);

        Assert.IsTrue(bm.ActiveWhitePieces.Count == 16);
        Assert.IsTrue(bm.ActiveBlackPieces.Count == 16);
    }

    [UnityTest]
    public IEnumerator TestSelectPiece()
    {
        var bm = CreateTestManager();

        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        yield return null;

        Assert.IsTrue(bm.SelectedChessPiece == null);

        // (4, 4) is empty, so nothing is selected, while (4, 1) holds a white pawn on white's
        // turn.
        bm.SelectPiece(4, 4);
        Assert.IsTrue(bm.SelectedChessPiece == null);

        bm.SelectPiece(4, 1);
        Assert.IsFalse(bm.SelectedChessPiece == null);
    }

    [UnityTest]
    public IEnumerator TestValidMoves()
    {
        var bm = CreateTestManager();
        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        CreateUserInterface();
        yield return null;

        // A pawn may not step diagonally onto an empty square, so (5, 2) stays empty, and the pawn
        // is selected again for its two-square advance.
        bm.SelectPiece(4, 1);
        bm.MoveSelectedPiece(5, 2);
        Assert.IsTrue(bm.ChessPieces[5, 2] == null);
        bm.SelectPiece(4, 1);
        bm.MoveSelectedPiece(4, 3);
        Assert.IsTrue(bm.ChessPieces[4, 3].GetType() == typeof(Pawn));
        Assert.IsTrue(bm.ChessPieces[4, 3].isWhite);

        // It is black's turn, so the white knight cannot be selected.
        bm.SelectPiece(1, 0);
        Assert.IsTrue(bm.SelectedChessPiece == null);
        bm.SelectPiece(4, 6);
        bm.MoveSelectedPiece(4, 4);
        Assert.IsTrue(bm.ChessPieces[4, 4].GetType() == typeof(Pawn));
        Assert.IsTrue(!bm.ChessPieces[4, 4].isWhite);

        // On white's turn (4, 1) is now empty, and the pawn on (4, 3) is blocked by the black pawn
        // on (4, 4); both attempts are expected to leave nothing selected.
        bm.SelectPiece(4, 1);
        Assert.IsTrue(bm.SelectedChessPiece == null);
        bm.SelectPiece(4, 3);
        Assert.IsTrue(bm.SelectedChessPiece == null);

    }

    [UnityTest]
    public IEnumerator TestCapturePiece()
    {
        var bm = CreateTestManager();

        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        CreateUserInterface();
        yield return null;

        bm.SelectPiece(4, 1); 
        bm.MoveSelectedPiece(4, 3);
        bm.SelectPiece(4, 6);
        bm.MoveSelectedPiece(4, 4);
        bm.SelectPiece(1, 0);
        bm.MoveSelectedPiece(2, 2);
        bm.SelectPiece(3, 6);
        bm.MoveSelectedPiece(3, 4);

        // The knight may not land on its own pawn, so both stay in place, it remains white's turn,
        // and the pawn then captures diagonally on (3, 4).
        bm.SelectPiece(2, 2);
        bm.MoveSelectedPiece(4, 3);
        Assert.IsTrue(bm.ChessPieces[4, 3].GetType() == typeof(Pawn));
        Assert.IsTrue(bm.ChessPieces[4, 3].isWhite);
        Assert.IsTrue(bm.ChessPieces[2, 2].GetType() == typeof(Knight));
        Assert.IsTrue(bm.ChessPieces[2, 2].isWhite);

        bm.SelectPiece(4, 3);
        bm.MoveSelectedPiece(3, 4);
        Assert.IsTrue(bm.ChessPieces[3, 4].GetType() == typeof(Pawn));
        Assert.IsTrue(bm.ChessPieces[3, 4].isWhite);
    }
    [UnityTest]
    public IEnumerator TestEnPassant()
    {
        var bm = CreateTestManager();
 
        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        CreateUserInterface();
        yield return null;

        // White's pawn reaches (4, 4), and black's pawn jumps from (5, 6) to (5, 4) beside it.
        // White then steps behind it onto the empty (5, 5), which must also remove the black pawn
        // from (5, 4).
        bm.SelectPiece(4, 1);
        bm.MoveSelectedPiece(4, 3);
        bm.SelectPiece(0, 6);
        bm.MoveSelectedPiece(0, 4);
        bm.SelectPiece(4, 3);
        bm.MoveSelectedPiece(4, 4);
        bm.SelectPiece(5, 6);
        bm.MoveSelectedPiece(5, 4);
        bm.SelectPiece(4, 4);
        bm.MoveSelectedPiece(5, 5);
        Assert.IsTrue(bm.ChessPieces[5, 5].GetType() == typeof(Pawn));
        Assert.IsTrue(bm.ChessPieces[5, 5].isWhite);
        Assert.IsTrue(bm.ChessPieces[4, 4] == null);
        Assert.IsTrue(bm.ChessPieces[5, 4] == null);     // capture pawn enpassant
    }

    [UnityTest]
    public IEnumerator TestCastling()
    {
        var bm = CreateTestManager();
        
        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        CreateUserInterface();
        yield return null;

        // These moves empty (1, 0), (2, 0), (3, 0), (5, 7) and (6, 7), so both kings have a clear
        // path to castle.
        bm.SelectPiece(3, 1);
        bm.MoveSelectedPiece(3, 3);
        bm.SelectPiece(4, 6);
        bm.MoveSelectedPiece(4, 4);

        bm.SelectPiece(2, 0);
        bm.MoveSelectedPiece(4, 2);
        bm.SelectPiece(5, 7);
        bm.MoveSelectedPiece(4, 6);

        bm.SelectPiece(3, 0);
        bm.MoveSelectedPiece(3, 1);
        bm.SelectPiece(6, 7);
        bm.MoveSelectedPiece(5, 5);

        bm.SelectPiece(1, 0);
        bm.MoveSelectedPiece(2, 2);

        // Black castles short, with the rook going from (7, 7) to (5, 7); white then castles long,
        // with the rook going from (0, 0) to (3, 0).
        bm.SelectPiece(4, 7);
        bm.MoveSelectedPiece(6, 7);
        Assert.IsTrue(bm.ChessPieces[6, 7].GetType() == typeof(King));
        Assert.IsTrue(!bm.ChessPieces[6, 7].isWhite);
        Assert.IsTrue(bm.ChessPieces[4, 7] == null);
        Assert.IsTrue(bm.ChessPieces[5, 7].GetType() == typeof(Rook));
        Assert.IsTrue(!bm.ChessPieces[5, 7].isWhite);
        Assert.IsTrue(bm.ChessPieces[7, 7] == null);

        bm.SelectPiece(4, 0);
        bm.MoveSelectedPiece(2, 0);
        Assert.IsTrue(bm.ChessPieces[2, 0].GetType() == typeof(King));
        Assert.IsTrue(bm.ChessPieces[2, 0].isWhite);
        Assert.IsTrue(bm.ChessPieces[4, 0] == null);
        Assert.IsTrue(bm.ChessPieces[3, 0].GetType() == typeof(Rook));
        Assert.IsTrue(bm.ChessPieces[3, 0].isWhite);
        Assert.IsTrue(bm.ChessPieces[0, 0] == null);
    }

    [UnityTest]
    public IEnumerator TestCastlingIfCheckPossibility()
    {
        var bm = CreateTestManager();
 
        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        CreateUserInterface();
        yield return null;

        bm.SelectPiece(4, 1);
        bm.MoveSelectedPiece(4, 3);
        bm.SelectPiece(3, 6);
        bm.MoveSelectedPiece(3, 4);

        // The knight and the bishop leave (6, 0) and (5, 0), so the path is clear, and the king on
        // (4, 0) is not itself in check.
        bm.SelectPiece(6, 0);
        bm.MoveSelectedPiece(5, 2);
        bm.SelectPiece(3, 7);
        bm.MoveSelectedPiece(3, 6);

        // The black queen takes the bishop on (1,4) and from there attacks (5,0), which the king
        // crosses when castling short.
        bm.SelectPiece(5, 0);
        bm.MoveSelectedPiece(1, 4);
        bm.SelectPiece(3, 6);
        bm.MoveSelectedPiece(1, 4);

        bm.SelectPiece(4, 0);
        Assert.IsFalse(bm.MoveSelectedPiece(6, 0));

    }

    [UnityTest]
    public IEnumerator TestMovesCheck()
    {
        var bm = CreateTestManager();

        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        CreateUserInterface();
        yield return null;

        // White's pawn goes from (5, 1) through (5, 3) and takes on (4, 4); the black queen then
        // goes to (7, 3) and checks the king on (4, 0) along the diagonal through the empty (5,
        // 1).
        bm.SelectPiece(5, 1);
        bm.MoveSelectedPiece(5, 3);      
        bm.SelectPiece(4, 6);
        bm.MoveSelectedPiece(4, 4);      
        bm.SelectPiece(5, 3);
        bm.MoveSelectedPiece(4, 4);       
        bm.SelectPiece(3, 7);
        bm.MoveSelectedPiece(7, 3);       

        // Each neighbouring square holds a white piece or, like (5, 1), is covered by the queen,
        // so the king stays unselected, on the second try as well.
        bm.SelectPiece(4, 0);       
        Assert.IsTrue(bm.SelectedChessPiece == null);
        bm.SelectPiece(4, 0);      
        Assert.IsTrue(bm.SelectedChessPiece == null);

        // Moving the pawn to (6, 2) blocks the checking diagonal, so the move must succeed.
        bm.SelectPiece(6, 1);
        Assert.IsFalse(bm.SelectedChessPiece == null);
        Assert.IsTrue(bm.MoveSelectedPiece(6, 2));
    }
    [UnityTest]
    public IEnumerator TestAI()
    {
        var bm = CreateTestManager();
        GameObject refGameObject = new GameObject();
        HighlightTiles highlight = refGameObject.AddComponent<HighlightTiles>();
        highlight.InitHighlightTest();
        CreateUserInterface();

        // Single-player mode and unpausing are set after the first wait; each white move then gets
        // four seconds for black's reply.
        yield return new WaitForSeconds(1);
        bm.IsSinglePlayer = true;
        bm.IsPaused = false;
        bm.SelectPiece(4, 1);
        bm.MoveSelectedPiece(4, 3);

        yield return new WaitForSeconds(4);
        bm.SelectPiece(2, 1);
        bm.MoveSelectedPiece(2, 2);

        yield return new WaitForSeconds(4);
        // After two black replies, (4, 3), where white's pawn stood, is expected to hold a black
        // knight.
        Assert.IsFalse(bm.ChessPieces[4, 3].GetType() == typeof(Pawn));
        Assert.IsFalse(bm.ChessPieces[4, 3].isWhite);
        Assert.IsTrue(bm.ChessPieces[4, 3].GetType() == typeof(Knight));
        Assert.IsTrue(!bm.ChessPieces[4, 3].isWhite);
    }
}
