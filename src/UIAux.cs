/*
 * At Start, fills or moves a UI element by its own or its parent's name: the saved track name, the
 * player name, or a racer name clone raised to height 2.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIAux : MonoBehaviour
{
    private void Start()
    {
        if (transform.parent.name == "CircuitName")
        {
            GetComponent<Text>().text = PlayerPrefs.GetString("TrackName");
        }
        if (name == "PlayerName")
        {
            GetComponent<Text>().text = PlayerManager.playerName;
        }
        if (name == "RacerNameV3 (Clone)")
        {
            Vector3 position = transform.position;
            position.y = 2f;
            transform.position = position;
        }
    }
}
