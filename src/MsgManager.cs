/*
 * Shows text sent from anywhere through the static SendMsg in a pop-up. The component listens only
 * while enabled, so a message sent while it is disabled or absent is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgManager : MonoBehaviour
{
    #region EVENT HANDLER

    public static event EventHandlerString OnSendMsg;
    public delegate void EventHandlerString(string text);

    public static void SendMsg(string text)
    {
        if (OnSendMsg != null)
        {
            OnSendMsg(text);
        }
    }

    #endregion

    [Header("UI References")]
    public GameObject popUp;
    public Text msg;

    private void OnEnable()
    {
        OnSendMsg += ShowMsg;
    }

    private void OnDisable()
    {
        OnSendMsg -= ShowMsg;
    }

    private void ShowMsg(string text)
    {
        msg.text = text;
        popUp.SetActive(true);
    }
}
