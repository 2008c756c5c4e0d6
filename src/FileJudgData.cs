/// <summary>
/// 存档中一个格子的铅笔记号
/// </summary>
public class FileJudgData {
    public int CellX;
    public int CellY;
    public int[] JudgNums;

    /// <summary>
    /// Keeps the caller's array reference rather than a copy, so later changes to nums show up
    /// here.
    /// </summary>
    public void GetJudgData(int x, int y, int[] nums) {
        CellX = x;
        CellY = y;
        JudgNums = nums;
    }
}
