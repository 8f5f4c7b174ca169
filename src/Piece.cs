/*
 * Base class for every chess piece. It keeps the board square both as two ints and as a Vector2,
 * along with the colour flag and the colour and type values used by the AI. Move generation is
 * left to each subclass.
 */
using UnityEngine;
using System;

public abstract class Piece : MonoBehaviour
{
    [HideInInspector]
    public int PositionX;

    [HideInInspector]
    public int PositionY;

    [HideInInspector]
    public Vector2 position;

    public bool isWhite;

    // Piece enums - used in AI //

    [SerializeField] private playerColor pieceColor; //SerializeField for debugging /
    [SerializeField] private pieceType _pieceTyp;

    public enum playerColor { BLACK, WHITE };

    public enum pieceType
    {
        KING, QUEEN, BISHOP, ROOK, KNIGHT, PAWN, UNKNOWN = -1
    };

    public abstract bool[,] PossibleMoves();

    public playerColor Player
    {
        get { return pieceColor; }
    }

    public pieceType Type
    {
        get { return _pieceTyp; }
    }

    public void UpdatePosition(int posX, int posY)
    {
        position = new Vector2(posX, posY);
        // pieceColor follows isWhite only from the first UpdatePosition call; before that, Player
        // returns the serialized value.
        pieceColor = isWhite ? playerColor.WHITE : playerColor.BLACK;
        PositionX = posX;
        PositionY = posY;
    }
}
