/*
 * Reads a list of ads from a spreadsheet one cell at a time into krakenList, then raises the
 * static OnRead event. Start empties the list, adds a GoSheets component and asks for column 1 of
 * row 2. Each answer to OnGetCell requests the next cell, so the downloads run one after another
 * and never overlap.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsKrakenReader : MonoBehaviour
{
    #region INSTANCE

    public static AdsKrakenReader instance;

    #endregion

    #region EVENT HANDLER

    public static event ReadEventHandler OnRead;
    public delegate void ReadEventHandler();

    public static void CastRead()
    {
        if (OnRead != null)
        {
            OnRead();
        }
    }

    #endregion

    public class KrakenAd
    {
        public string url;
        public string texture;
    }

    [Header("Data")]
    public List<KrakenAd> krakenList;

    // From row 2: column 1 the url to open, column 2 the image address, until an empty url.
    public string urlSheet = "https://docs.google.com/spreadsheets/d/SHEET_ID/export?format=tsv&id=SHEET_ID&gid=1";

    private GoSheets go;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        krakenList = new List<KrakenAd>();
        go = gameObject.AddComponent<GoSheets>();
        go.GetCell(urlSheet, 1, 2, OnGetCell);
    }

    /// <summary>
    /// Column 1 gives a new ad's url and column 2 its texture, then the next row is read. For
    /// example, with rows 2 and 3 filled and row 4 empty, the requests are (1,2), (2,2), (1,3),
    /// (2,3) and (1,4), giving two ads and then OnRead. A column 2 answer always follows an Add, so
    /// the list is never empty when its last entry is set.
    /// </summary>
    private void OnGetCell(string url, int column, int row, string value)
    {
        if (column == 2)
        {
            krakenList[krakenList.Count - 1].texture = value;
            go.GetCell(url, 1, row + 1, OnGetCell);
        }
        else if (value != string.Empty)
        {
            krakenList.Add(new KrakenAd { url = value });
            go.GetCell(url, 2, row, OnGetCell);
        }
        else
        {
            CastRead();
        }
    }
}
