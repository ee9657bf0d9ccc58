/*
 * Copies each Adman.SendMsg text into the Text component on its own GameObject; Awake finds that
 * component before OnEnable subscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdmanMsgSetter : MonoBehaviour
{
    private Text msg;

    private void OnEnable()
    {
        Adman.OnSendMsg += PrintMsg;
    }

    private void OnDisable()
    {
        Adman.OnSendMsg -= PrintMsg;
    }

    private void Awake()
    {
        msg = gameObject.GetComponent<Text>();
    }

    private void PrintMsg (string text)
    {
        msg.text = text;
    }
}
