using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Central driver for board state, input, turn order and Photon turn callbacks; ChessPieces, the
/// two active piece lists and the scene objects must be kept in step on every capture, promotion
/// and reset.
/// </summary>
public class BoardManager : MonoBehaviour, IPunTurnManagerCallbacks
{

    public static BoardManager Instance { get; set; }

    private List<Piece> activeWhitePieces = new List<Piece>();
    public List<Piece> ActiveWhitePieces
    {
        get { return activeWhitePieces; }
    }

    private List<Piece> activeBlackPieces = new List<Piece>();
    public List<Piece> ActiveBlackPieces
    {
        get { return activeBlackPieces; }
    }

    /// <summary>
    /// Indexed [x, y] with x as file 0-7 and y as rank 0-7; white starts on ranks 0-1, black on
    /// ranks 6-7, and an empty cell is null.
    /// </summary>
    public Piece[,] ChessPieces { get; set; }

    private GameLogic logic;
    private AlphaBeta ab;

    // References for in game
    public GameObject whiteWins;
    public GameObject blackWins;
    public GameObject inGameButton;
    public GameObject resetCameraButton;
    public GameObject inGameMenu;
    public GameObject connecting;
    public GameObject playerLeft;

    public List<GameObject> prefabsPieces;

    private Vector2 mousePosition = Vector2.zero;

    private Material previousMaterial;

    public Material selectedMaterial;

    private Piece selectedChessPiece;
    public Piece SelectedChessPiece
    {
        get { return selectedChessPiece; }
    }

    /// <summary>
    /// Coordinates of the last online move, -1 meaning none is pending; onlineMoveY == -1 is what
    /// stops the remote branch of Update from replaying a move.
    /// </summary>
    private int onlinePosX = -1;
    private int onlinePosY = -1;
    private int onlineMoveX = -1;
    private int onlineMoveY = -1;
    /// <summary>
    /// Counts failed AI move attempts since its last move; after more than four failures the game
    /// is ended in favour of the other side.
    /// </summary>
    private int failedAIMoves = 0;

    /// <summary>
    /// Pieces sit at cell centres, so cell (3, 2) is placed at world (3.5, 0, 2.5).
    /// </summary>
    private const float _OFFSET = 0.5f;
    public bool[,] ValidMoves { get; set; }
    public float OFFSET { get { return _OFFSET; } }
    /// <summary>
    /// Holds the square a pawn skipped over on a two-step move, or {-1, -1} when no en passant
    /// capture is possible.
    /// </summary>
    public int[] EnPassant { get; set; }
    public bool HasPossibleMove { get; set; }
    public bool IsWhiteTurn { get; set; }
    public bool IsHotSeat { get; set; }
    public bool IsPaused { get; set; }
    public bool IsSinglePlayer { get; set; }
    public bool BothPlayerOnline { get; set; }


    private bool isPlayerTurn;

    // Photon online
    private PunTurnManager turnManager;

    private void Start()
    {
        // Instance must be set before Initialize, since other components reach this manager
        // through it.
        Instance = this;
        ab = new AlphaBeta();
        logic = GameLogic.Instance;
        Initialize();
        GenerateBoard();
        Board.Instance.CreateAIBoard();
    }
    // initialization of the game, set the board, set players, deactivate game objects
    private void Initialize()
    {
        // Setting chess piece array size for the game UI
        ChessPieces = new Piece[8, 8];
        // Stores the position of a pawn if it moves up 2 cell.
        EnPassant = new int[2] { -1, -1 };
        // who's turn it is
        IsWhiteTurn = true;

        // Managing turn for online
        isPlayerTurn = true;
    
        IsHotSeat = false;

        // In case the player chooses now to play in single player game
        IsSinglePlayer = false;

        // Online player join the party
        BothPlayerOnline = false;

        // Failed AI moves of an earlier game do not count in this one
        failedAIMoves = 0;

        // Assume the game is paused
        IsPaused = true;

        // Setting up the check for who player is in check
        logic.check[(int)Player.IsWhite] = false;
        logic.check[(int)Player.IsBlack] = false;

        // Setting up castling array
        logic.CastlingMoved = new bool[6];

        //Disable game objects
        whiteWins.SetActive(false);
        blackWins.SetActive(false);
        inGameMenu.SetActive(false);
        inGameButton.SetActive(false);
        resetCameraButton.SetActive(false);

        turnManager = null;

    }

    // generate a complete board, create both player, set direction.
    private void GenerateBoard()
    {
        // Creates all white pawn from A2 (0,1) to H2 (7,1)
        // Creates all black pawn from A7 (0,6) to H7 (7,6)
        for (int i = 0; i < 8; i++)
        {
            // for white pawn
            PlaceChessPieces((int)ChessPieceType.Pawn, i, 1);

            // for black pawn
            PlaceChessPieces((int)ChessPieceType.Pawn_Black, i, 6);
        }


        // Creates 2 white & 2 black knight
        PlaceChessPieces((int)ChessPieceType.Knight, 1, 0);
        PlaceChessPieces((int)ChessPieceType.Knight, 6, 0);

        PlaceChessPieces((int)ChessPieceType.Knight_Black, 1, 7);
        PlaceChessPieces((int)ChessPieceType.Knight_Black, 6, 7);

        // Creates 2 white & 2 black bishop
        PlaceChessPieces((int)ChessPieceType.Bishop, 2, 0);
        PlaceChessPieces((int)ChessPieceType.Bishop, 5, 0);

        PlaceChessPieces((int)ChessPieceType.Bishop_Black, 2, 7);
        PlaceChessPieces((int)ChessPieceType.Bishop_Black, 5, 7);

        // Creates 2 white & 2 black Rook
        PlaceChessPieces((int)ChessPieceType.Rook, 0, 0);
        PlaceChessPieces((int)ChessPieceType.Rook, 7, 0);

        PlaceChessPieces((int)ChessPieceType.Rook_Black, 0, 7);
        PlaceChessPieces((int)ChessPieceType.Rook_Black, 7, 7);

        // Creates 1 white & 1 black Queen
        PlaceChessPieces((int)ChessPieceType.Queen, 3, 0);
        PlaceChessPieces((int)ChessPieceType.Queen_Black, 3, 7);

        // Creates 1 white & 1 black King
        PlaceChessPieces((int)ChessPieceType.King, 4, 0);
        PlaceChessPieces((int)ChessPieceType.King_Black, 4, 7);
    }

    private void PlaceChessPieces(int index, int x, int y)
    {
        // The index picks both the prefab and the facing, so prefabsPieces must be ordered the
        // same way as ChessPieceType.
        GameObject gameObject = Instantiate(prefabsPieces[index], new Vector3(x + OFFSET, 0, y + OFFSET), Direction(index));
        gameObject.transform.SetParent(transform);
        ChessPieces[x, y] = gameObject.GetComponent<Piece>();
        // The piece must know its own cell because MovePiece and RookMoved read PositionX and
        // PositionY.
        ChessPieces[x, y].UpdatePosition(x, y);

        if (ChessPieces[x, y].isWhite) activeWhitePieces.Add(ChessPieces[x, y]);
        else activeBlackPieces.Add(ChessPieces[x, y]);
    }

    // Face the chesspieces in the correct direction
    private Quaternion Direction(int index)
    {
        if (index == (int)ChessPieceType.King || index == (int)ChessPieceType.King_Black)
        {
            return Quaternion.Euler(0, 0, 0);
        }
        else if (index == (int)ChessPieceType.Bishop_Black || index == (int)ChessPieceType.Knight_Black)
        {
            return Quaternion.Euler(0, 270, 0);
        }
        else
        {
            return Quaternion.Euler(0, 90, 0);
        }
    }

    // Manages the in game turns
    private void Update()
    {
        if (!IsPaused)
        {
            // A room with fewer than MaxPlayers players during an online game means the opponent
            // left, so the game is paused.
            if (turnManager != null && PhotonNetwork.room.PlayerCount < PhotonNetwork.room.MaxPlayers) PopUpPlayerLeft();

            // Managing Online game
            if ((isPlayerTurn && turnManager == null) ||
                    (BothPlayerOnline && ConvertTeamColor(PhotonNetwork.player.GetTeam()) == IsWhiteTurn)) 
            { 
                UpdateMousePosition();

                if (Input.GetMouseButtonDown(0))
                {
                    if (mousePosition.x != -1 && mousePosition.y != -1)
                    {
                        if (selectedChessPiece == null)
                        {
                            SelectPiece((int)mousePosition.x, (int)mousePosition.y);
                        }
                        else
                        {
                            if (BothPlayerOnline)
                            {
                                // Saved before the move because MoveSelectedPiece clears
                                // selectedChessPiece, and SendMove still needs the origin.
                                onlinePosX = selectedChessPiece.PositionX;
                                onlinePosY = selectedChessPiece.PositionY;
                            }

                            //Capture Piece if conditions are met
                            if (MoveSelectedPiece((int)mousePosition.x, (int)mousePosition.y))
                            {
                                //If both players are online then it creates an OnTurnCompleted event (Photon)
                                if (turnManager != null)
                                {
                                    turnManager.SendMove(new int[] { onlinePosX, onlinePosY, (int)mousePosition.x, (int)mousePosition.y }, true);
                                }
                            }
                                   
                        }
                    }
                }
            }
            else if (IsSinglePlayer)
            {
                // for the ai
                MovesAI();                
            }
            else
            {
                // Applies the opponent's move only after Photon reports their turn finished and
                // OnPlayerFinished has stored valid coordinates.
                if (turnManager.GetPlayerFinishedTurn(PhotonNetwork.player.GetNext()) && onlineMoveY != -1)
                {
                    SelectPiece(onlinePosX, onlinePosY);

                    // The pending move is cleared only when it succeeds; a move that fails stays
                    // stored and is tried again on a later frame.
                    if (MoveSelectedPiece(onlineMoveX, onlineMoveY))
                    {
                        onlinePosX = -1;
                        onlinePosY = -1;
                        onlineMoveX = -1;
                        onlineMoveY = -1;
                    }

                    // will really end the turn when the local player is ready (finished) as well
                    TryNextTurn();
                }
            }
        }
    }

    private void PopUpPlayerLeft()
    {
        inGameMenu.SetActive(false);
        whiteWins.SetActive(false);
        blackWins.SetActive(false);
        inGameButton.SetActive(false);
        resetCameraButton.SetActive(false);
        playerLeft.SetActive(true);
        IsPaused = true;
    }

    private void MovesAI()
    {
        // Equal start and end cells mean the AI returned no real move, so only the selection is
        // made.
        Move selected = ab.GetMove();
        int firstPosX = (int)selected.firstPosition.Position.x;
        int firstPosY = (int)selected.firstPosition.Position.y;
        int lastPosX = (int)selected.secondPosition.Position.x;
        int lastPosY = (int)selected.secondPosition.Position.y;

        SelectPiece(firstPosX, firstPosY);

        // to make sure that the player has a valid move 
        // and avoid unnecessary verifictione
        if (firstPosX != lastPosX || firstPosY != lastPosY)
        {
            // the second time that the ai will try to get a move can be invalid
            // since it could be blocked by a friendly piece
            // or in a check situation that a piece was willing to capture
            if (!MoveSelectedPiece(lastPosX, lastPosY))
            {
                // this will avoid an unnecessary error check and trying to
                // capture a king by a bishop or rook
                if (failedAIMoves <= 3) failedAIMoves++;
                else
                {
                    isPlayerTurn = true;
                    EndGame();
                }

            }
            else failedAIMoves = 0;
            
        }

    }

    // Verify if a piece is selected
    public void SelectPiece(int posX, int posY)
    {

        // to verify if at least one of the pieces are able to move
         HasPossibleMove = false;

        if (ChessPieces[posX, posY] != null 
                                        && (ChessPieces[posX, posY].isWhite == IsWhiteTurn))
        {
            // The piece's raw moves are filtered by GameLogic, which is expected to drop moves
            // that would leave its own king in check.
            ValidMoves = ChessPieces[posX, posY].PossibleMoves();

            ValidMoves = logic.VerifyPossibleMoves(posX, posY, ValidMoves, ChessPieces);

            // to ensure that the ai has a move to do
            
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (ValidMoves[i, j])
                    {
                        HasPossibleMove = true;
                    }
                }
            }
            

            // Will only show possible moves if the piece actually has some moves
            if (HasPossibleMove)
            {
                // An earlier selection gets its own material back before the new one is kept.
                if (selectedChessPiece != null) selectedChessPiece.GetComponent<MeshRenderer>().material = previousMaterial;
                selectedChessPiece = ChessPieces[posX, posY];

                ShowHighlight();

            }
        }
    }

    // Used to show highlighted material near the piece you want to move
    private void ShowHighlight()
    {
        // The current material is kept so MoveSelectedPiece can restore it after the move or a
        // cancelled selection.
        previousMaterial = selectedChessPiece.GetComponent<MeshRenderer>().material;

        // The shared highlight material takes the piece's texture, so the piece keeps its look
        // while tinted.
        selectedMaterial.mainTexture = previousMaterial.mainTexture;
        
        selectedChessPiece.GetComponent<MeshRenderer>().material = selectedMaterial;

        HighlightTiles.Instance.HighlightValidMoves(ValidMoves);
    }

    // Verify for check mate etc
    public bool MoveSelectedPiece(int posX, int posY)
    {
        bool result = false;

        // This is to hold the previous chesspiece location
        if (selectedChessPiece != null)
        {            
            // if the move that the player next wants to do is located under valid piece move
            // per position it will do the move, if not the player will not be able to move the piece.
            if (ValidMoves[posX, posY])
            {
                // capturing a piece
                Piece capturePiece = ChessPieces[posX, posY];

                if (capturePiece != null 
                                                              && capturePiece.isWhite != IsWhiteTurn)
                {
                    CapturePiece(capturePiece);
                }

                // To check if the king has already moved before a castlingCheck
                // or just the kingside
                if (selectedChessPiece.GetType().Equals(typeof(King)))
                {
                   if (!logic.CastlingMoved[(int)CastlingLogic.WhiteKing] ||
                            !logic.CastlingMoved[(int)CastlingLogic.BlackKing])
                    {
                        // Runs while either king's castling flag is still clear; GameLogic decides
                        // if this king move is a castle and moves the rook.
                        logic.CastlingRook(posX, posY);
                    }
                }

                // Changes the castle state
                // Case the king had already moved,
                // or both castle has moved the engine will reset the moves made
                if (selectedChessPiece.GetType().Equals(typeof(Rook)))
                {
                    // Must run before MovePiece, because RookMoved reads the rook's starting
                    // square to know which castling right to remove.
                    RookMoved();
                }

                // Must run before MovePiece, since it reads the pawn's old PositionY and the
                // EnPassant value from the previous move.
                PawnRule(posX, posY);

                MovePiece(posX, posY);


                // Checks from the moved piece's new cell whether it now gives check.
                logic.IsCheck(posX, posY, ChessPieces);
                IsWhiteTurn = !IsWhiteTurn;
                if(IsSinglePlayer) isPlayerTurn = !isPlayerTurn;

                if ((IsWhiteTurn && logic.check[(int)Player.IsWhite]) ||
                            (!IsWhiteTurn && logic.check[(int)Player.IsBlack]))
                {              
                    // On checkmate the game ends, and the mating move is still made and reported.
                    logic.TestCheckmate(ChessPieces);
                    
                }


                // Reset camera position for hotseat
                // For the camera change position
                if (IsHotSeat && IsWhiteTurn)
                {
                    MainCamera.Instance.CameraWhite();                   
                }
                else if (IsHotSeat && !IsWhiteTurn)
                {
                    MainCamera.Instance.CameraBlack();
                }

               result = true;
            }
            else
            {
                // If the ai which uses the alphabeta pruning to set a move
                // is unable to do a submitted move it will look for another and resubmit it
                if(!isPlayerTurn && IsSinglePlayer)
                {
                    if (failedAIMoves <= 3) failedAIMoves++;
                    else
                    {
                        isPlayerTurn = true;
                        EndGame();
                    }
                }
            }

            // Stop highlighting, trigger the hideHighlight method in highlightTiles class
            selectedChessPiece.GetComponent<MeshRenderer>().material = previousMaterial;

            HighlightTiles.Instance.HideHighlights();

            selectedChessPiece = null;
        }

        return result;
    }

    private void CapturePiece(Piece piece)
    {
        if (piece.isWhite)
        {
            activeWhitePieces.Remove(piece);
        }
        else
        {
            activeBlackPieces.Remove(piece);
        }
        Destroy(piece.gameObject);
    }

    // Moves the selected piece to the desired position
    private void MovePiece(int moveX, int moveY)
    {
        // All the highlights that has things to do with AI ends up here
        if(!isPlayerTurn)
        {
            HighlightTiles.Instance.HighlightAI(selectedChessPiece.position, moveX, moveY);
        }
        else
        {
            HighlightTiles.Instance.HideHighlightsAI();
        }

        // The old cell is cleared before the new one is set, since a promoted piece was already
        // placed in the target cell.
        ChessPieces[selectedChessPiece.PositionX, selectedChessPiece.PositionY] = null;
        selectedChessPiece.transform.position = new Vector3(moveX + OFFSET, 0, moveY + OFFSET);
        selectedChessPiece.UpdatePosition(moveX, moveY);
        ChessPieces[moveX, moveY] = selectedChessPiece;

        UserInterface.Instance.soundPlayer.Play();
        // The AI board is rebuilt after each move so the search works from the current position.
        Board.Instance.CreateAIBoard();
    }

    private void RookMoved()
    {
        if (IsWhiteTurn)
        {
            // Only moves that start from a rook's home corner remove a castling right; later rook
            // moves change nothing.
            if (selectedChessPiece.PositionX == 0 && selectedChessPiece.PositionY == 0)
            {
                logic.CastlingMoved[(int)CastlingLogic.WhiteQR] = true;
            }
            else if (selectedChessPiece.PositionX == 7 && selectedChessPiece.PositionY == 0)
            {
                logic.CastlingMoved[(int)CastlingLogic.WhiteKR] = true;
            }
        }
        else
        {
            if (selectedChessPiece.PositionX == 0 && selectedChessPiece.PositionY == 7)
            {
                logic.CastlingMoved[(int)CastlingLogic.BlackQR] = true;

            }
            else if (selectedChessPiece.PositionX == 7 && selectedChessPiece.PositionY == 7)
            {
                logic.CastlingMoved[(int)CastlingLogic.BlackKR] = true;
            }
        }
    }

    // Tests if a pawn can be captured if movement was
    // Was able to move diagonally or was able to be captured
    private void PawnRule(int posX, int posY)
    {
        if (selectedChessPiece.GetType().Equals(typeof(Pawn)))
        {
            // The local position where the pawn moves
            if (posX == EnPassant[0] && posY == EnPassant[1])
            {
                if (IsWhiteTurn)
                {
                    activeBlackPieces.Remove(ChessPieces[posX, posY - 1]);
                    Destroy(ChessPieces[posX, posY - 1].gameObject);
                    ChessPieces[posX, posY - 1] = null;
                }
                else
                {
                    activeWhitePieces.Remove(ChessPieces[posX, posY + 1]);
                    Destroy(ChessPieces[posX, posY + 1].gameObject);
                    ChessPieces[posX, posY + 1] = null;
                }
            }
        }

        // Can be captured if the pawn moves two cell ahead, and if the xPosition 
        // (same for black side) is one from the next movement

        EnPassant[0] = -1;
        EnPassant[1] = -1;

        if (selectedChessPiece.GetType().Equals(typeof(Pawn)))
        {
            // Make the pawn Promote to a higher power piece if it reaches the end of the board.
            if (posY == 7)
            {
                activeWhitePieces.Remove(selectedChessPiece);
                ChessPieces[selectedChessPiece.PositionX, selectedChessPiece.PositionY] = null;
                Destroy(selectedChessPiece.gameObject);
                PlaceChessPieces((int)ChessPieceType.Queen, posX, posY);
                // selectedChessPiece now points at the new queen, so later code moves the queen
                // and the pawn checks below read the queen's position.
                selectedChessPiece = ChessPieces[posX, posY];
            }
            else if (posY == 0)
            {
                activeBlackPieces.Remove(selectedChessPiece);
                ChessPieces[selectedChessPiece.PositionX, selectedChessPiece.PositionY] = null;
                Destroy(selectedChessPiece.gameObject);
                PlaceChessPieces((int)ChessPieceType.Queen_Black, posX, posY);
                selectedChessPiece = ChessPieces[posX, posY];
            }

            // the pawn only needs to move 2 cells to seet it can be captured,
            // so if this condition this true in the next two cell ahead of the pawn black or white
            // it will set that cell ahead as a test position and look for a pawn that can capture pawn in such position
            if (selectedChessPiece.PositionY == 1 && posY == 3)
            {
                EnPassant[0] = posX;
                EnPassant[1] = posY - 1;
            }
            else if (selectedChessPiece.PositionY == 6 && posY == 4)
            {
                EnPassant[0] = posX;
                EnPassant[1] = posY + 1;
            }
        }
    }

    private void UpdateMousePosition()
    {

            if (Camera.main == null) return;

            RaycastHit hit;
            // Go outside the camera and create a ray based on the mouse position 
            // Raymask is used to make sure that the only thing the raycast will detect if the gameBoard (chessBoard) but not the environment
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 15f, LayerMask.GetMask("ChessBoard")))
            {
                mousePosition.x = (int)hit.point.x;
                mousePosition.y = (int)hit.point.z;
            }
            else
            {
                mousePosition.x = -1;
                mousePosition.y = -1;
            }
    }

    // Shows the winner and hides the in game buttons
    public void EndGame()
    {
        // Runs after the turn has passed, so the side now to move is the one that lost.
        if (!IsWhiteTurn)
        {
            whiteWins.SetActive(true);
        }
        else
        {
            blackWins.SetActive(true);
        }

        isPlayerTurn = true;
        inGameButton.SetActive(false);
        inGameMenu.SetActive(false);
        resetCameraButton.SetActive(false);
    }

    // Reset the game completely, remove all pieces and reinitializes
    public void Reset()
    {

        HighlightTiles.Instance.HideHighlights();
        HighlightTiles.Instance.HideHighlightsAI();

        // disconnect from Photon Online Server
        PhotonNetwork.Disconnect();

        // The next online game adds a turn manager of its own
        if (turnManager != null) Destroy(turnManager);

        //Delete all the existing objects
        foreach(Piece piece in activeWhitePieces)
        {
            Destroy(piece.gameObject);
        }

        foreach(Piece piece in activeBlackPieces)
        {
            Destroy(piece.gameObject);
        }

        // reset the pieces, so no elements will be left
        activeWhitePieces.Clear();
        activeBlackPieces.Clear();
        ChessPieces = null;

    
        // Initialize replaces ChessPieces with a new 8x8 array, so setting it to null just before
        // is safe.
        Initialize();
        GenerateBoard();
        Board.Instance.CreateAIBoard();

    }

    // called by connectOnline once both players are connected, set on behalf of online
    public void ConnectSuccessful()
    {
        //Enable game objects
        BothPlayerOnline = true;
        IsPaused = false;
        inGameButton.SetActive(true);
        resetCameraButton.SetActive(true);

        // Set the turn manager
        TurnManager();       
        UserInterface.Instance.ResetCamera();

    }

    // Set Photon turn
    public void TurnManager()
    {
        // Only the master client begins the first turn, so both clients share one turn sequence.
        turnManager = gameObject.AddComponent<PunTurnManager>();
        turnManager.TurnManagerListener = this;
        if (PhotonNetwork.isMasterClient)
        {
            turnManager.BeginTurn();
        }
    }

    // Convert Team Color
    private bool ConvertTeamColor(PunTeams.Team team)
    {
        return team == PunTeams.Team.white;
    }

    // Photon Turn events
    public void OnTurnBegins(int turn)
    {
       
    }

    public void OnTurnCompleted(int turn)
    {
        
    }

    public void OnPlayerMove(PhotonPlayer player, int turn, object move)
    {

    }

    public void OnPlayerFinished(PhotonPlayer player, int turn, object move)
    {
        if(!player.IsLocal)
        {
            int[] receiver = move as int[];

            // Remote data is ignored unless it holds exactly four on-board coordinates, since
            // Update later indexes ChessPieces with them.
            if (receiver == null || receiver.Length != 4) return;

            for (int i = 0; i < receiver.Length; i++)
            {
                if (!IsOnBoard(receiver[i])) return;
            }

            onlinePosX = receiver[0];
            onlinePosY = receiver[1];
            onlineMoveX = receiver[2];
            onlineMoveY = receiver[3];

        }
    }

    public void OnTurnTimeEnds(int turn) { }

    private static bool IsOnBoard(int coordinate)
    {
        return coordinate >= 0 && coordinate < 8;
    }

    public void TryNextTurn()
    {
        // A new turn begins only when both players have finished, so one side cannot move twice in
        // a row.
        if(turnManager.IsCompletedByAll) turnManager.BeginTurn();
    }

    public void InitForTest(List<GameObject> prefabs, Material mat)
    {
        whiteWins = new GameObject();
        blackWins = new GameObject();
        inGameMenu = new GameObject();
        inGameButton = new GameObject();
        resetCameraButton = new GameObject();
        connecting = new GameObject();
        playerLeft = new GameObject();
        prefabsPieces = new List<GameObject>(prefabs);
        selectedMaterial = mat;
    }
}
