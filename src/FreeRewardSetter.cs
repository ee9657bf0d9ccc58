/*
 * Shows the free reward box either as a countdown or as ready to open, based on FreeRewardManager.
 * Start waits in a coroutine until the manager instance exists before drawing. Clock and manager
 * events redraw after a half-second delay, and Update refreshes the countdown text while it is
 * visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeRewardSetter : MonoBehaviour
{
    [Header("Skins")]
    public GameObject nextInSkin;
    public GameObject openSkin;

    [Header("UI References")]
    public Button openButton;
    public Text time;

    private ClockManager clock;

    /// <summary>
    /// Polls every frame until the singleton exists, then waits one more frame before drawing.
    /// </summary>
    IEnumerator WaitToInstance()
    {
        while (FreeRewardManager.instance == null)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        SetSkin();
    }

    public void OpenPack()
    {
        if (!FreeRewardManager.instance.CanOpen())
        {
            return;
        }

        // After opening, a notification is scheduled with a delay in seconds of the clock's hours,
        // minutes and seconds plus one: 1 h 2 min 3 s gives 3600 + 120 + 3 + 1 = 3724.
        FreeRewardManager.instance.Open();

        // we create a notification where when the next free reward box is available
        NotificationsManager.CreateNotification("FreeReward", "Your free reward is ready!", "You can already collect your reward.", clock.hours * 3600 + clock.mins * 60 + clock.secs + 1);
    }

    private void SetSkin()
    {
        // When availability and openability disagree, neither skin is shown.
        nextInSkin.SetActive(!FreeRewardManager.instance.IsAvailable() && !FreeRewardManager.instance.CanOpen());
        openSkin.SetActive(FreeRewardManager.instance.IsAvailable() && FreeRewardManager.instance.CanOpen());
    }

    private void Awake()
    {
        clock = GetComponent<ClockManager>();
    }

    private void OnEnable()
    {
        SetSkin();
        clock.OnFinishWait += DelaySetSkin;
        FreeRewardManager.OnOpen += DelaySetSkin;
        clock.OnRestart += DelaySetSkin;
    }

    private void OnDisable()
    {
        clock.OnFinishWait -= DelaySetSkin;
        FreeRewardManager.OnOpen -= DelaySetSkin;
        clock.OnRestart -= DelaySetSkin;
    }

    void Start()
    {
        StartCoroutine(WaitToInstance());
        openButton.onClick.AddListener(OpenPack);
        clock = GetComponent<ClockManager>();
    }

    void Update()
    {
        if (nextInSkin.activeSelf)
        {
            time.text = clock.GetCurrentTime(false);
        }
    }

    void DelaySetSkin()
    {
        StartCoroutine(WaitSet());
    }

    IEnumerator WaitSet()
    {
        // Each event starts its own coroutine, so several events close together each cause a
        // redraw half a second after they fire.
        yield return new WaitForSeconds(0.5f);
        SetSkin();
    }
}
