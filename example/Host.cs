// The host's part of the scene, standing in for the Unity scene: builds it in code, feeds input, runs frames, shows the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code and drives it as text: Command turns one line into input or a UI
/// call and then runs frames, Screen draws the board, panels, camera and sound, and Clean tears the
/// scene down. Build must come first, since every other member reads what it set.
/// </summary>
public class Host
{
    // Frames run after each command: enough for the computer's reply and the camera to settle.
    private const int Settle = 60;

    public BoardManager Board { get; private set; }
    public UserInterface UI { get; private set; }
    public ConnectOnline Connect { get; private set; }
    public GameObject[] Panels { get; private set; }
    public Transform Rig { get; private set; }
    private GameObject highlight;
    private GameObject highlightAI;
    /// <summary>
    /// Every object Build creates or instantiates, so that Clean can destroy them.
    /// </summary>
    private readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// True when the sound player's PlayCount changed over the last recognised command; an unknown
    /// command leaves it as it was.
    /// </summary>
    private bool soundPlayed;

    public static Host Build()
    {
        Host host = new Host();
        GameObject manager = host.Make("Game Manager");
        BoardManager bm = host.Board = manager.AddComponent<BoardManager>();
        HighlightTiles tiles = manager.AddComponent<HighlightTiles>();
        UserInterface ui = host.UI = manager.AddComponent<UserInterface>();
        host.Connect = manager.AddComponent<ConnectOnline>();

        // BoardManager hides five panels at start; "connecting" and "playerLeft" start hidden.
        string[] names = { "whiteWins", "blackWins", "inGameButton", "resetCameraButton", "inGameMenu", "connecting", "playerLeft" };
        host.Panels = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            host.Panels[i] = host.Make(names[i]);
            host.Panels[i].SetActive(i < 5);
        }
        // The indices follow the names array, which is also the order in which Screen lists the
        // active panels.
        bm.whiteWins = host.Panels[0];
        bm.blackWins = host.Panels[1];
        bm.inGameButton = host.Panels[2];
        bm.resetCameraButton = host.Panels[3];
        bm.inGameMenu = host.Panels[4];
        bm.connecting = host.Panels[5];
        bm.playerLeft = host.Panels[6];

        bm.prefabsPieces = new List<GameObject>();
        // Loads white then black, each from King to Pawn, matching ChessPieceType, whose values
        // index this list.
        foreach (string side in new[] { "White", "Black" })
        {
            foreach (string piece in new[] { "King", "Queen", "Rook", "Bishop", "Knight", "Pawn" })
            {
                bm.prefabsPieces.Add(Resources.Load(side + " " + piece) as GameObject);
            }
        }
        bm.selectedMaterial = Resources.Load("Selected Chessman") as Material;

        // The highlight objects serve as templates and stay inactive; Screen recognises the game's
        // copies by their name plus "(Clone)", and Clean by the name prefix.
        tiles.highlightPrefab = host.highlight = host.Make("Highlight");
        tiles.highlightPrefabAI = host.highlightAI = host.Make("Highlight AI");
        host.highlight.SetActive(false);
        host.highlightAI.SetActive(false);

        ui.slider = host.Keep(UnityEngine.Object.Instantiate(Resources.Load("Slider") as GameObject)).GetComponent<Slider>();
        ui.soundPlayer = host.Keep(UnityEngine.Object.Instantiate(Resources.Load("Audio Source") as GameObject)).GetComponent<AudioSource>();
        // The listener makes any change of slider.value, such as the volume command, reach
        // UserInterface.SoundVolume.
        ui.slider.onValueChanged.AddListener(value => ui.SoundVolume());

        GameObject rig = host.Make("Camera Rig");
        GameObject camera = host.Make("Main Camera");
        camera.transform.SetParent(rig.transform);
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCamera>();
        host.Rig = rig.transform;

        GameObject board = host.Make("Chess Board");
        board.layer = LayerMask.NameToLayer("ChessBoard");
        BoxCollider box = board.AddComponent<BoxCollider>();
        // The collider spans x and z from 0 to 8 and y from -0.1 to 0, so its top face lies on the
        // board's plane at y 0.
        box.center = new Vector3(4, -0.05f, 4);
        box.size = new Vector3(8, 0.1f, 8);

        // Runs the settle frames once before returning, so the first Screen shows the scene after
        // it has started.
        Frames.Run(Settle);
        return host;
    }

    private GameObject Make(string name)
    {
        return Keep(new GameObject(name));
    }

    private GameObject Keep(GameObject go)
    {
        made.Add(go);
        return go;
    }

    // The camera rig's angles in whole degrees, -179..180.
    public int Yaw { get { return Angle(Rig.rotation.eulerAngles.y); } }
    public int Pitch { get { return Angle(Rig.rotation.eulerAngles.x); } }

    /// <summary>
    /// Rounds to whole degrees and folds into -179..180: 359.6 rounds to 360 and wraps to 0, and
    /// 270 gives -90; a negative input such as -90 stays -90, since % keeps the sign.
    /// </summary>
    private static int Angle(float degrees)
    {
        int a = (int)Math.Round(degrees) % 360;
        return a > 180 ? a - 360 : a;
    }

    public void Command(string line)
    {
        // Words are split on spaces with empties dropped, so a blank line returns at once without
        // running frames.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // PlayCount is read before the command and again after the settle frames, so soundPlayed
        // covers sounds from the command and from anything those frames set off.
        int played = UI.soundPlayer.PlayCount;
        switch (w[0])
        {
            case "click":
                // The cursor goes to the middle of the given pixel: click 100 200 puts it at
                // (100.5, 200.5).
                Input.mousePosition = new Vector3(Number(w, 1) + 0.5f, Number(w, 2) + 0.5f, 0);
                Input.SetMouseButtonDown(0);
                break;
            case "drag":
                // The right button is held with the two axes set for one frame, then released; the
                // axes are left as set.
                Input.SetKey(KeyCode.Mouse1, true);
                Input.SetAxis("Mouse X", Number(w, 1));
                Input.SetAxis("Mouse Y", Number(w, 2));
                Frames.Run();
                Input.SetKey(KeyCode.Mouse1, false);
                break;
            case "volume": UI.slider.value = Number(w, 1); break;
            case "wait": Wait(Number(w, 1)); break;
            case "HotSeat": UI.HotSeat(); break;
            case "SinglePlayer": UI.SinglePlayer(); break;
            case "Online": UI.Online(); break;
            case "Pause": UI.Pause(); break;
            case "ResetCamera": UI.ResetCamera(); break;
            case "Exit": UI.Exit(); break;
            case "TryConnecting": Connect.TryConnecting(); break;
            case "Reset": Board.Reset(); break;
            // Returns before the settle frames, so nothing runs and soundPlayed keeps its value.
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Frames.Run(Settle);
        soundPlayed = UI.soundPlayer.PlayCount != played;
    }

    // A command's number; a missing or malformed one is a FormatException.
    private static float Number(string[] w, int i)
    {
        // An index past the end and an unparsable word both surface as FormatException, which
        // Program catches; the throw skips the settle frames.
        if (i >= w.Length) throw new FormatException();
        return float.Parse(w[i], CultureInfo.InvariantCulture);
    }

    // Frames paced in real time, so that network input can arrive meanwhile.
    private static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Runs ceil(seconds × 60) frames and sleeps so that frame i ends no sooner than i×1000/60
        // whole ms in: wait 0.5 runs 30 frames over about 500 ms. Frames that fall behind get no
        // sleep, so a slow run is not slowed further.
        for (int i = 1; i <= Math.Ceiling(seconds * 60); i++)
        {
            Frames.Run();
            int ahead = (int)(i * 1000 / 60 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    // The board from white's side, rank 8 on top: [x] a highlighted square, (x) the computer's move.
    public string Screen()
    {
        char[,] marks = new char[8, 8];
        // Marks come from copies of the two highlight objects lying within the board; a square
        // with both shows the player's highlight, since '[' is never overwritten and '(' always
        // is.
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            char mark = go.name == highlight.name + "(Clone)" ? '[' : go.name == highlightAI.name + "(Clone)" ? '(' : ' ';
            int x = (int)go.transform.position.x, y = (int)go.transform.position.z;
            if (mark != ' ' && x >= 0 && x < 8 && y >= 0 && y < 8 && marks[x, y] != '[') marks[x, y] = mark;
        }
        StringBuilder s = new StringBuilder("  0  1  2  3  4  5  6  7\n");
        for (int y = 7; y >= 0; y--)
        {
            s.Append(y);
            for (int x = 0; x < 8; x++)
            {
                Piece p = Board.ChessPieces[x, y];
                // Knight is 'N' since 'K' belongs to King; other pieces take their class name's
                // first letter, lowercased for black.
                char c = p == null ? '.' : p is Knight ? 'N' : p.GetType().Name[0];
                if (p != null && !p.isWhite) c = char.ToLower(c);
                s.Append(marks[x, y] == '[' ? "[" + c + "]" : marks[x, y] == '(' ? "(" + c + ")" : " " + c + " ");
            }
            s.Append('\n');
        }
        List<string> shown = new List<string>();
        foreach (GameObject panel in Panels)
        {
            if (panel.activeSelf) shown.Add(panel.name);
        }
        s.Append("Turn: " + (Board.IsWhiteTurn ? "white" : "black") + (Board.IsPaused ? ", paused" : "") + "\n");
        s.Append("Panels: " + (shown.Count == 0 ? "none" : string.Join(", ", shown)) + "\n");
        s.Append(string.Format(CultureInfo.InvariantCulture, "Camera: yaw {0}, pitch {1}\n", Yaw, Pitch));
        s.Append(string.Format(CultureInfo.InvariantCulture, "Sound: {0}volume {1:0.00}\n", soundPlayed ? "move played, " : "", UI.soundPlayer.volume));
        return s.ToString();
    }

    // Destroys what Build made and the pieces and markers the game made, and clears the singletons.
    public void Clean()
    {
        // Pieces go first, then every object whose name starts with the highlight object's name,
        // which takes in both templates and their copies, then everything in made.
        foreach (Piece piece in UnityEngine.Object.FindObjectsOfType<Piece>())
        {
            UnityEngine.Object.Destroy(piece.gameObject);
        }
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (go.name.StartsWith(highlight.name)) UnityEngine.Object.Destroy(go);
        }
        foreach (GameObject go in made)
        {
            UnityEngine.Object.Destroy(go);
        }
        // The static Instance of these five classes is cleared so that nothing reaches this
        // scene's objects through them.
        BoardManager.Instance = null;
        HighlightTiles.Instance = null;
        UserInterface.Instance = null;
        MainCamera.Instance = null;
        GameLogic.Instance = null;
    }
}
