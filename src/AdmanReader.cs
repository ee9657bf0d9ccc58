/*
 * Loads the ad configuration from a spreadsheet read cell by cell through GoSheets and caches it
 * in PlayerPrefs. The configuration is the interstitial cooldown plus three ordered network lists:
 * banners, rewarded videos and full-screen ads. Init waits for internet, then requests the version
 * cell. A sheet version newer than the saved one starts a download that walks each mediation
 * column row by row until a none cell; otherwise the cached lists are loaded. Each list sets its
 * read flag when done, and once all three are set, CheckRead saves the version and raises OnRead,
 * which Adman uses to initialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdmanReader : MonoBehaviour
{
    #region INSTANCE

    public static AdmanReader instance;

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

    private GoSheets go;
    /// <summary>
    /// Network names in the sheet must match these members exactly. none ends a list, and next
    /// marks an entry that every show method in Adman skips.
    /// </summary>
    public enum networks { none, admob, unityAds, appodeal, adsKraken, next };

    public int sheetVersion;

    /// <summary>
    /// Interstitial cooldown in seconds, read by Adman.WaitTime. It is 30 when loaded from an empty
    /// cache.
    /// </summary>
    public float time;

    [Header("Data")]
    public List<networks> bannerMediation;
    public List<networks> rewardedMediation;
    public List<networks> fullScreenMediation;

    private readonly string masterUrlSheet = "https://docs.google.com/spreadsheets/d/SHEET_ID/export?format=tsv&id=SHEET_ID&gid=0";
    public string alternativeUrlSheet = string.Empty;

    /// <summary>
    /// Cell coordinates as (row, column). Each mediation list starts at row 5 of its own column and
    /// continues downward.
    /// </summary>
    private readonly Position version_pos = new Position(2, 1);
    private readonly Position time_pos = new Position(2, 3);
    private readonly Position bannerMediationFirst_pos = new Position(5, 4);
    private readonly Position rewardedMediationFirst_pos = new Position(5, 7);
    private readonly Position fullScreenMediationFirst_pos = new Position(5, 10);

    private readonly string version_key = "sheetVersion";
    private readonly string time_key = "adTime";
    private readonly string bannerMediation_key = "bannerMediation";
    private readonly string rewardedMediation_key = "rewardedMediation";
    private readonly string fullScreenMediation_key = "fullScreenMediation";

    /// <summary>
    /// Saved sheet version, 0 when absent, so the first connected run downloads whenever the sheet
    /// holds a positive version. The setter also copies the value into sheetVersion.
    /// </summary>
    private int version
    {
        get => PlayerPrefs.GetInt(version_key, 0);
        set
        {
            PlayerPrefs.SetInt(version_key, value);
            sheetVersion = value;
        }
    }


    public bool readBannerR;
    public bool readRewardedR;
    public bool readFullScreenR;

    /// <summary>
    /// Each setter calls CheckRead, so setting the last of the three flags is what raises OnRead.
    /// </summary>
    private bool readBanner
    {
        get => readBannerR;
        set
        {
            readBannerR = value;
            CheckRead();
        }
    }
    private bool readRewarded
    {
        get => readRewardedR;
        set
        {
            readRewardedR = value;
            CheckRead();
        }
    }
    private bool readFullScreen
    {
        get => readFullScreenR;
        set
        {
            readFullScreenR = value;
            CheckRead();
        }
    }

    private void CheckRead()
    {
        if (readBanner && readRewarded && readFullScreen)
        {
            // The version is saved only here, after all three lists are complete, so an
            // interrupted download is retried on the next launch.
            if (version < sheetVersion)
            {
                version = sheetVersion;
            }

            CastRead();
        }
    }

    /// <summary>
    /// Enum.Parse is case-sensitive. Besides none itself, only the literal marker string yields
    /// none. Any text that fails to parse, including an empty cell, becomes next and is kept in the
    /// list.
    /// </summary>
    private networks StringToNetworks(string value)
    {
        networks r = networks.none;

        if (value == "VIH")
        {
            r = networks.none;
        }
        else
        {
            try
            {
                r = (networks)System.Enum.Parse(typeof(networks), value);
            }
            catch
            {
                r = networks.next;
            }
        }

        return r;
    }

    private void GetCell(Position pos)
    {
        // A non-empty alternativeUrlSheet replaces the built-in sheet address.
        string urlToUse = alternativeUrlSheet != string.Empty ? alternativeUrlSheet : masterUrlSheet;
        // GoSheets takes the column before the row, while Position puts the row first.
        go.GetCell(urlToUse, pos.column, pos.row, OnGetCell);
    }

    private void OnGetCell(string url, int column, int row, string value)
    {
        // Built row first to match Position's constructor, so IsEqual can compare it against the
        // fixed positions.
        Position pos = new Position(row, column);

        // VERSION
        if (pos.IsEqual(version_pos))
        {
            // The version cell must hold an integer; a non-numeric value makes Convert.ToInt32
            // throw.
            int v = System.Convert.ToInt32(value);

            if (version < v)
            {
                sheetVersion = v;
                DownloadData();
            }
            else
            {
                sheetVersion = v;
                LoadSavedData();
                return;
            }
        }

        // OTHER POS
        else
        {
            GetData(pos, value);
        }
    }

    /// <summary>
    /// Each answer comes back through OnGetCell and GetData. After that, each mediation column
    /// keeps requesting its own next row.
    /// </summary>
    private void DownloadData()
    {
        GetCell(time_pos);
        GetCell(bannerMediationFirst_pos);
        GetCell(rewardedMediationFirst_pos);
        GetCell(fullScreenMediationFirst_pos);
    }

    private void LoadSavedData()
    {
        // 30 seconds is used when no cooldown has been cached.
        time = PlayerPrefs.GetFloat(time_key, 30);

        bannerMediation = LoadMediation(bannerMediation_key);
        readBanner = true;

        rewardedMediation = LoadMediation(rewardedMediation_key);
        readRewarded = true;

        fullScreenMediation = LoadMediation(fullScreenMediation_key);
        readFullScreen = true;
    }

    /// <summary>
    /// Reads key0, key1 and so on until an entry maps to none; a missing key also counts as none.
    /// Example: bannerMediation0 = admob, bannerMediation1 = appodeal, bannerMediation2 = none
    /// gives [admob, appodeal].
    /// </summary>
    private List<networks> LoadMediation (string mediationKey)
    {
        int i = 0;

        networks network = StringToNetworks(PlayerPrefs.GetString(mediationKey + i, networks.none.ToString()));

        List<networks> returnList = new List<networks>();

        while (network != networks.none)
        {
            returnList.Add(network);
            i++;
            network = StringToNetworks(PlayerPrefs.GetString(mediationKey + i, networks.none.ToString()));
        }

        return returnList;
    }

    private void GetData(Position pos, string value)
    {
        if(pos.IsEqual(time_pos))
        {
            // float.Parse follows the device's current culture when reading the decimal separator.
            time = float.Parse(value);
            PlayerPrefs.SetFloat(time_key, time);
        }

        // A mediation cell is recognized by its column and a row at or below the list's first row.
        // The time cell at row 2, column 3 matches none of the three columns.
        if (pos.row >= fullScreenMediationFirst_pos.row && pos.column == fullScreenMediationFirst_pos.column)
        {
            if (StringToNetworks(value) != networks.none)
            {
                // Only a null or empty list is replaced. A list already filled in the Inspector
                // keeps its entries, and downloaded ones are appended after them.
                if (fullScreenMediation == null || fullScreenMediation.Count <= 0)
                {
                    fullScreenMediation = new List<networks>();
                }

                fullScreenMediation.Add(StringToNetworks(value));

                // The cache index is the offset from the first row: row 5 is saved as key0, row 6
                // as key1.
                int position = pos.row - fullScreenMediationFirst_pos.row;
                PlayerPrefs.SetString(fullScreenMediation_key + position, value);
                
                // Requests the cell below; the column ends only when a cell maps to none.
                GetCell(new Position(pos.row + 1, pos.column));
            }
            else
            {
                // Writing none at the end position stops LoadMediation there on later launches,
                // even if the cached list used to be longer.
                PlayerPrefs.SetString(fullScreenMediation_key + (pos.row - fullScreenMediationFirst_pos.row), networks.none.ToString());
                readFullScreen = true;
            }
        }
        else if (pos.row >= rewardedMediationFirst_pos.row && pos.column == rewardedMediationFirst_pos.column)
        {
            if (StringToNetworks(value) != networks.none)
            {
                if (rewardedMediation == null || rewardedMediation.Count <= 0)
                {
                    rewardedMediation = new List<networks>();
                }

                rewardedMediation.Add(StringToNetworks(value));

                int position = pos.row - rewardedMediationFirst_pos.row;
                PlayerPrefs.SetString(rewardedMediation_key + position, value);

                GetCell(new Position(pos.row + 1, pos.column));
            }
            else
            {
                PlayerPrefs.SetString(rewardedMediation_key + (pos.row - rewardedMediationFirst_pos.row), networks.none.ToString());
                readRewarded = true;
            }
        }
        else if (pos.row >= bannerMediationFirst_pos.row && pos.column == bannerMediationFirst_pos.column)
        {
            if (StringToNetworks(value) != networks.none)
            {
                if (bannerMediation == null || bannerMediation.Count <= 0)
                {
                    bannerMediation = new List<networks>();
                }

                bannerMediation.Add(StringToNetworks(value));

                int position = pos.row - bannerMediationFirst_pos.row;
                PlayerPrefs.SetString(bannerMediation_key + position, value);
                GetCell(new Position(pos.row + 1, pos.column));
            }
            else
            {
                PlayerPrefs.SetString(bannerMediation_key + (pos.row - bannerMediationFirst_pos.row), networks.none.ToString());
                readBanner = true;
            }
        }
    }

    /// <summary>
    /// Sheet coordinate. IsEqual compares both fields, and Print logs them.
    /// </summary>
    public class Position
    {
        public int row;
        public int column;

        public Position (int _row, int _column)
        {
            row = _row;
            column = _column;
        }

        public bool IsEqual (Position pos)
        {
            bool r = false;

            if (pos.row == row && pos.column == column)
            {
                r = true;
            }

            return r;
        }

        public void Print ()
        {
            Debug.Log("row: " + row + " column: " + column);
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        Adman.SendMsg(SentencesReader.instance.Translation(0));

        if (CheckInternetConnection())
        {
            Adman.SendMsg(SentencesReader.instance.Translation(1));

            // The GoSheets component is added only on the connected path, and GetCell uses it, so
            // no cell is requested before this.
            go = gameObject.AddComponent<GoSheets>();
            GetCell(version_pos);
        }
        else
        {
            Adman.SendMsg(SentencesReader.instance.Translation(2));

            // Init runs again every 3 seconds until the device reports a reachable network.
            StartCoroutine(InitLoop());
        }
    }

    private bool CheckInternetConnection ()
    {
        bool r = true;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            r = false;
        }

        return r;
    }

    private IEnumerator InitLoop ()
    {
        yield return new WaitForSeconds(3);
        Init();
    }
}
