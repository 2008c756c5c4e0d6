/*
 * Extension that copies one row of a 2D array into a new array; a row outside the first dimension
 * throws IndexOutOfRangeException.
 */
using System;

public static class ctl_utils
{
    public static T[] GetRow<T>(this T[,] input2DArray, int row) where T : IComparable
    {
        var columnsCount = input2DArray.GetLength(1);  // number of columns

        var rowArray = new T[columnsCount];

        for (var i = 0; i < columnsCount; i++)
        {
            rowArray[i] = input2DArray[row, i];
        }

        return rowArray;
    }
}
