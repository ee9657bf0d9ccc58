/*
 * Fills the end-of-race panel in two steps. GuiManager.OnEndGame opens the popup with the win or
 * lose text, position and ordinal, and reports the score and the first-place achievement.
 * RewardManager.OnGetReward then fills the stars and reward rows. The button returns to the main
 * menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndPanelSetter : MonoBehaviour
{
    [Header("UI References")]
    public GameObject popUp;
    public Text result;
    public Text posText;
    public Text posOrdinal;
    public List<Toggle> stars;
    public GameObject resourcePx;
    public GameObject resourceRank;
    public GameObject resourceCoins;
    public GameObject resourceHardCoins;
    public GameObject resourcePack;
    public Text pxText;
    public Text rankText;
    public Text coinsText;
    public Text hardCoinsText;
    public Text packText;
    public Image packIcon;
    public Button button;


    void Start()
    {
        button.onClick.AddListener(ButtonAction);
    }

    private void OnEnable()
    {
        GuiManager.OnEndGame += SetEndPanel;
        RewardManager.OnGetReward += SetRewards;
    }

    private void OnDisable()
    {
        GuiManager.OnEndGame -= SetEndPanel;
        RewardManager.OnGetReward -= SetRewards;
    }

    private void SetEndPanel(int pos)
    {
        popUp.SetActive(true);
        // Positions 1 to 3 count as a win, so 3 shows "YOU WIN" and 4 shows "YOU LOSE".
        result.text = pos <= 3 ? "YOU WIN" : "YOU LOSE";
        posText.text = pos.ToString();
        posOrdinal.text = GetOrdinal(pos);

        //Sends score to leaderboard at the end of every race
        GameServicesManager.instance.SubmitScore("trophies", GuiManager.rank);

        //Everytime a race is over, the game checks whether the player came in first and reports the achievement
        if(pos == 1)
        {
            GameServicesManager.instance.ReportAchievement("winner");
        }
    }

    private void SetRewards(RewardManager.RewardData rewardData)
    {
        SetStars(rewardData.gloryPoints);
        resourcePx.SetActive(rewardData.px > 0);
        // Rank is the only reward that can be negative, so its row shows for any nonzero change.
        resourceRank.SetActive(rewardData.rank != 0);
        resourceCoins.SetActive(rewardData.coins > 0);
        resourceHardCoins.SetActive(rewardData.hardCoins > 0);
        resourcePack.SetActive(rewardData.pack != null);

        pxText.text =  "+" + rewardData.px;
        // Positive ranks get a plus sign, as in "+5"; negative ones keep their own sign, as in
        // "-3".
        rankText.text = rewardData.rank > 0 ? "+" + rewardData.rank : rewardData.rank.ToString();
        coinsText.text = "+" + rewardData.coins;
        hardCoinsText.text = "+" + rewardData.hardCoins;

        if(rewardData.pack != null)
        {
            packText.text = rewardData.pack.packName;
            packIcon.sprite = rewardData.pack.icon;
        }
    }

    /// <summary>
    /// Turns on the first gloryPoints stars: 2 points with 3 stars lights stars 0 and 1.
    /// </summary>
    private void SetStars(int gloryPoints)
    {
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].isOn = gloryPoints > i;
        }
    }

    /// <summary>
    /// Only 1, 2 and 3 get special suffixes; every other position, including 11, 21 or 22, gets
    /// "th".
    /// </summary>
    private string GetOrdinal(int pos)
    {
        string num = string.Empty;

        switch (pos)
        {
            case 1:
                num = "st";
                break;

            case 2:
                num = "nd";
                break;

            case 3:
                num = "rd";
                break;

            default:
                num = "th";
                break;
        }

        return num;

    }

    private void ButtonAction()
    {
        // Time.timeScale is global and outlives scene loads, so it is reset to normal speed before
        // the main menu loads.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
