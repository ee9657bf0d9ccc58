/*
 * Opens a booster pack as the reward for a rewarded ad. The active flag means the shared
 * Adman.OnGetReward event opens the pack only for ads started by ShowVideoReward here.
 */
using UnityEngine;

public class LimitedReward : MonoBehaviour
{
    public BoosterPackInfo pack;
    private bool active;


    public void ShowVideoReward()
    {
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }

        active = true;
        Adman.instance.ShowRewardedAd();
    }

    private void OnEnable()
    {
        Adman.OnGetReward += GetReward;
    }

    private void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    private void GetReward()
    {
        if (active == false)
        {
            return;
        }
        active = false;

        pack.OpenBoosterPack();
    }
}
