/*
 * Loads the Sentences text resource once in Awake and returns line i, counted from 0, with
 * surrounding whitespace (carriage returns included) trimmed.
 */
using UnityEngine;

public class SentencesReader : MonoBehaviour
{
    #region INSTANCE

    public static SentencesReader instance;

    #endregion

    private string[] sentences;

    private void Awake()
    {
        instance = this;

        sentences = Resources.Load<TextAsset>("Sentences").text.Split('\n');
    }

    public string Translation(int i)
    {
        return sentences[i].Trim();
    }
}
