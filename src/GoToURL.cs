using UnityEngine;
using UnityEngine.UI;

public class GoToURL : MonoBehaviour
{

    private Button button;

    //URL to open
    public string url;

    // Use this for initialization
    void Awake()
    {
        button = GetComponent<Button>();
        // Without a Button nothing is wired here, but PolicyPrivacy stays public for direct calls.
        if (button != null) // if there is add listener
        {
            button.onClick.AddListener(PolicyPrivacy);

        }
    }

    public void PolicyPrivacy()
    {
        Application.OpenURL(url);
    }
}
