/*
 * Holds one board cell's state: its Value, a candidate list that is built on first read from
 * GameData.gameMode, and a lazily created DuplicateDel dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a single cell/square in the Sudoko board
/// </summary>
public class Cell : MonoBehaviour {
    /// <summary>
    /// Built on first read: 1–9 for Sudoku and Palace9, 1–4 for Palace4, 1–6 for Palace6, and left
    /// null for any other mode. A later change of gameMode does not rebuild a list that already
    /// exists.
    /// </summary>
    public List<int> Candidate {
        get {
            if (candidate == null) {
                if (GameData.gameMode == GameMode.Sudoku || GameData.gameMode == GameMode.Palace9) {
                    candidate = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                }
                else if (GameData.gameMode == GameMode.Palace4) {
                    candidate = new List<int> { 1, 2, 3, 4 };
                }
                else if (GameData.gameMode == GameMode.Palace6) {
                    candidate = new List<int> { 1, 2, 3, 4, 5, 6 };
                }
                
            }
            return candidate;
        }
        set { candidate = value; }
    }

    /// <summary>
    /// The getter never returns null: a missing or nulled dictionary is replaced by an empty one on
    /// the next read.
    /// </summary>
    public Dictionary<int, int> DuplicateDel
    {
        get
        {
            if(duplicateDel == null)
            {
                duplicateDel = new Dictionary<int, int>();
            }
            return duplicateDel;
        }
        set { duplicateDel = value; }
    }


    public int Value {
        get { return value; }
        set { this.value = value; }
    }
    
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    List<int> candidate;
    Dictionary<int, int> duplicateDel;
    int value;

}
