/*
 * Shows the glory reward box in one of three states, together with the points collected toward it,
 * based on GloryRewardManager. Drawing waits until the manager instance exists. Clock and manager
 * events redraw after half a second, and Update refreshes the countdown while the waiting skin is
 * visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GloryRewardSetter : MonoBehaviour
{
    [Header("Skins")]
    public GameObject toOpenSkin;
    public GameObject nextInSkin;
    public GameObject openSkin;

    [Header("UI References")]
    public Button openButton;
    public Text amount;
    public Text time;

    private ClockManager clock;

    IEnumerator WaitToInstance()
    {
        while (GloryRewardManager.instance == null)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        SetSkin();
    }

    /// <summary>
    /// Does nothing unless the manager reports that the box can be opened; the OnOpen event that
    /// follows redraws the skins.
    /// </summary>
    public void OpenPack()
    {
        if (!GloryRewardManager.instance.CanOpen())
        {
            return;
        }

        GloryRewardManager.instance.Open();
    }

    private void SetSkin()
    {
        // Available but not yet openable shows toOpenSkin, neither shows nextInSkin, and both
        // shows openSkin; openable while unavailable shows none.
        toOpenSkin.SetActive(GloryRewardManager.instance.IsAvailable() && !GloryRewardManager.instance.CanOpen());
        nextInSkin.SetActive(!GloryRewardManager.instance.IsAvailable() && !GloryRewardManager.instance.CanOpen());
        openSkin.SetActive(GloryRewardManager.instance.IsAvailable() && GloryRewardManager.instance.CanOpen());
        // Shown as collected over required, for example "4/10".
        amount.text = GloryRewardManager.instance.gloryPoints + "/" + GloryRewardManager.instance.gloryPointsRequired;
    }

    private void Awake()
    {
        clock = GetComponent<ClockManager>();
    }

    private void OnEnable()
    {
        SetSkin();
        clock.OnFinishWait += DelaySetSkin;
        GloryRewardManager.OnOpen += DelaySetSkin;
        clock.OnRestart += DelaySetSkin;
    }

    private void OnDisable()
    {
        clock.OnFinishWait -= DelaySetSkin;
        GloryRewardManager.OnOpen -= DelaySetSkin;
        clock.OnRestart -= DelaySetSkin;
    }

    void Start()
    {
        StartCoroutine(WaitToInstance());
        openButton.onClick.AddListener(OpenPack);
    }

    void Update()
    {
        if(nextInSkin.activeSelf)
        {
            time.text = clock.GetCurrentTime(false);
        }
    }

    void DelaySetSkin()
    {
        StartCoroutine(WaitSet());
    }

    /// <summary>
    /// Each event starts its own coroutine, so a burst of events gives several redraws, each half a
    /// second after its event.
    /// </summary>
    IEnumerator WaitSet()
    {
        yield return new WaitForSeconds(0.5f);
        SetSkin();
    }
}
