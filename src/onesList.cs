/// <summary>
/// Holds a row and column with three integer weights, all set by the constructor and kept as public
/// fields.
/// </summary>
public class onesList
{
    public int row;
    public int col;
    public int weightRow;
    public int weightCol;
    public int weightTotal;


    public onesList(int row, int col, int weightRow, int weightCol, int weightTotal)
    {
        this.row = row;
        this.col = col;
        this.weightRow = weightRow;
        this.weightCol = weightCol;
        this.weightTotal = weightTotal;
    }
}
