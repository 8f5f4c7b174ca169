/*
 * Places marker objects on board squares. HighlightValidMoves puts one copy of the first prefab on
 * each square set in an 8 by 8 move grid, and HighlightAI marks a start and an end square with the
 * second prefab. Each method keeps its markers in its own list, and the matching Hide method
 * destroys the markers in that list. Board x maps to world x and board y to world z, both shifted
 * by BoardManager.Instance.OFFSET.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighlightTiles : MonoBehaviour
{
    public static HighlightTiles Instance { get; set; }

    public GameObject highlightPrefab;

    public GameObject highlightPrefabAI;
    

    private List<GameObject> highlights;
    private List<GameObject> highlightsAI;
  
    /// <summary>
    /// Move markers sit this far above y 0, while AI markers sit at 0.
    /// </summary>
    private float overhang = 0.01f;

    private void Start()
    {
        // Instance stays null until Start runs, so code reaching this class through it before then
        // gets null.
        Instance = this;
        highlights = new List<GameObject>();
        highlightsAI = new List<GameObject>();
    }

    public void HighlightValidMoves(bool[,] moves)
    {

        for (int xMove = 0; xMove < 8; ++xMove)
        {
            for (int yMove = 0; yMove < 8; ++yMove)
            {
                if (moves[xMove, yMove])
                {
                    GameObject go = Instantiate(highlightPrefab);
                    go.SetActive(true);
                    go.transform.position = new Vector3(xMove + BoardManager.Instance.OFFSET, overhang, yMove + BoardManager.Instance.OFFSET);
                    highlights.Add(go);
                }
            }
        }
    }

    public void HideHighlights()
    {
        foreach (GameObject go in highlights)
        {
            Destroy(go);
        }
    }
    
    public void HighlightAI(Vector2 start, int endX, int endY)
    {
        GameObject go;
        go = Instantiate(highlightPrefabAI);
        go.SetActive(true);
        go.transform.position = new Vector3(start.x + BoardManager.Instance.OFFSET, 0, start.y + BoardManager.Instance.OFFSET);
        highlightsAI.Add(go);

        go = Instantiate(highlightPrefabAI);
        go.SetActive(true);
        go.transform.position = new Vector3(endX + BoardManager.Instance.OFFSET, 0, endY + BoardManager.Instance.OFFSET);
        highlightsAI.Add(go);
    }

    public void HideHighlightsAI()
    {
        foreach (GameObject go in highlightsAI)
        {
            Destroy(go);
        }
    }

    public void InitHighlightTest()
    {
        highlightPrefab = new GameObject();
        highlightPrefabAI = new GameObject();
    }
}
