using System.Collections.Generic;
using UnityEngine;

public class PalaceParent : MonoBehaviour
{
    public int CellX;
    public int CellY;
    //是否被点击
    public bool BlockIsClick;
    //能否被点击
    public bool BlockIsCanPlace;

    public int BlockNum;
    //预选
    public int[] PreselectedNum;
    //9个九宫格
    public ThePalace thePalace;

    //标记
    public List<int> SignNum = new List<int>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual void SetBlockText()
    {

    }
    public virtual void SetButtonImage(){
    }
    //根据传来的 颜色 决定 格子中的输入字体颜色
    public virtual void AddBlockTrueAnswer(Color color)
    {
    }
    public virtual void AddBlockFalseAnswer(Color color, int num)
    {
    }
}
