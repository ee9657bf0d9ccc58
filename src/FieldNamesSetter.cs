/*
 * Shows the naming popup while either the player or the team name still has its default value, and
 * stores whatever was typed into PlayerManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldNamesSetter : MonoBehaviour
{
    [Header("UI References")]
    public GameObject popUp;
    public InputField nameInput;
    public InputField teamInput;
    public Button button;
    public Button buttonPanel;


    void Start()
    {
        button.onClick.AddListener(SetValues);
        buttonPanel.onClick.AddListener(SetValues);

        if(PlayerManager.playerName == "New Player" || PlayerManager.teamName == "New Team")
        {
            popUp.SetActive(true);
        }
    }

    /// <summary>
    /// Both buttons call this. An empty field leaves its stored name unchanged, so either name can
    /// be set on its own.
    /// </summary>
    private void SetValues()
    {
        if(nameInput.text != string.Empty)
        {
            PlayerManager.playerName = nameInput.text;
        }

        if (teamInput.text != string.Empty)
        {
            PlayerManager.teamName = teamInput.text;
        }
    }
}
