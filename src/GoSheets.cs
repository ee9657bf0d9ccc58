using System.Collections;
using UnityEngine;

public class GoSheets : MonoBehaviour
{
    public delegate void CellHandler(string url, int column, int row, string value);

    // Rows and columns count from 1, as in the spreadsheet; a cell past the end is empty.
    public void GetCell(string url, int column, int row, CellHandler callback)
    {
        StartCoroutine(DownloadCell(url, column, row, callback));
    }

    private IEnumerator DownloadCell(string url, int column, int row, CellHandler callback)
    {
        WWW www = new WWW(url);

        yield return www;

        string[] rows = www.text.Split('\n');
        string[] cells = row <= rows.Length ? rows[row - 1].TrimEnd('\r').Split('\t') : new string[0];

        callback(url, column, row, column <= cells.Length ? cells[column - 1] : string.Empty);
    }
}
