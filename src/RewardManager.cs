/*
 * Pays the race reward while enabled, whenever GuiManager.EndGame announces the finishing
 * position. It adds coins, hard coins, trophies and glory points, opens the pack if one is set,
 * then raises OnGetReward with the same data.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    #region EVENT HANDLER

    public static event EventHandlerReward OnGetReward;
    public delegate void EventHandlerReward(RewardData rewardData);

    public static void CastGetReward(RewardData rewardData)
    {
        if (OnGetReward != null)
        {
            OnGetReward(rewardData);
        }
    }

    #endregion

    [System.Serializable]
    public class RewardData
    {
        public int gloryPoints;
        public int px;
        public int rank;
        public int coins;
        public int hardCoins;
        public BoosterPackInfo pack;
    }

    [Header("By finishing position (the last one serves every position after it)")]
    public List<RewardData> rewards;

    private void OnEnable()
    {
        GuiManager.OnEndGame += GiveReward;
    }

    private void OnDisable()
    {
        GuiManager.OnEndGame -= GiveReward;
    }

    private void GiveReward(int position)
    {
        // With three rewards, position 2 gives index 1, and position 7 gives Min(7, 3) - 1 = 2,
        // the last entry. Position 0 or an empty list gives index -1 and throws.
        RewardData rewardData = rewards[System.Math.Min(position, rewards.Count) - 1];

        GuiManager.coins += rewardData.coins;
        GuiManager.hardCoins += rewardData.hardCoins;
        GuiManager.rank += rewardData.rank;
        // Needs a GloryRewardManager to have run its Awake, since instance is read here.
        GloryRewardManager.instance.gloryPoints += rewardData.gloryPoints;

        if (rewardData.pack != null)
        {
            rewardData.pack.OpenBoosterPack();
        }

        CastGetReward(rewardData);
    }
}
