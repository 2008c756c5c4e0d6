/*
 * Holds the cell arrays of the nine boxes and the highlight objects for a box, a column and a row.
 * GetPalace maps a ThePalace value to its cell array, logging and returning null for anything
 * else. ShowPromptBox turns on three highlights and remembers their indices. HidePromptBox turns
 * off only the remembered ones, so calling it before any Show switches off index 0 of each array.
 */
using UnityEngine;

public class PalaceScript : MonoBehaviour
{
    public GroundBlock[] No1Palace;
    public GroundBlock[] No2Palace;
    public GroundBlock[] No3Palace;
    public GroundBlock[] No4Palace;
    public GroundBlock[] No5Palace;
    public GroundBlock[] No6Palace;
    public GroundBlock[] No7Palace;
    public GroundBlock[] No8Palace;
    public GroundBlock[] No9Palace;

    //提示框
    public GameObject[] PromptPalace;
    public GameObject[] PromptX;
    public GameObject[] PromptY;

    private int lastCellX;
    private int lastCellY;
    private ThePalace lastThePalace;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public GroundBlock[] GetPalace(ThePalace thePalace)
    {
        switch (thePalace)
        {
            case ThePalace.No1:
                return No1Palace;
            case ThePalace.No2:
                return No2Palace;
            case ThePalace.No3:
                return No3Palace;
            case ThePalace.No4:
                return No4Palace;
            case ThePalace.No5:
                return No5Palace;
            case ThePalace.No6:
                return No6Palace;
            case ThePalace.No7:
                return No7Palace;
            case ThePalace.No8:
                return No8Palace;
            case ThePalace.No9:
                return No9Palace;
            default:
                Debug.Log("九宫格对应不上" + thePalace.ToString());
                return null;


        }
    }

    /// <summary>
    /// The first argument indexes PromptY and the second indexes PromptX; GroundBlock passes
    /// (CellX, CellY), so CellX selects the PromptY entry.
    /// </summary>
    public void ShowPromptBox(int cellY, int cellX, ThePalace thePalace)
    {
        lastCellX = cellX;
        lastCellY = cellY;
        lastThePalace = thePalace;

        // The enum's integer value is the array index, so PromptPalace must follow ThePalace's
        // order.
        PromptPalace[(int)thePalace].SetActive(true);
        PromptX[cellX].SetActive(true);
        PromptY[cellY].SetActive(true);
    }
    public  void  HidePromptBox()
    {


        PromptPalace[(int)lastThePalace].SetActive(false);
        PromptX[lastCellX].SetActive(false);
        PromptY[lastCellY].SetActive(false);


    }


}
