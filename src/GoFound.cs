/*
 * Answers GoFinder searches for id while enabled, so a disabled object cannot be found.
 */
using UnityEngine;

public class GoFound : MonoBehaviour
{
    public string id;

    void OnEnable()
    {
        GoFinder.OnFind += Find;
    }

    void OnDisable()
    {
        GoFinder.OnFind -= Find;
    }

    void Find(string code)
    {
        if (code == id)
        {
            GoFinder.SaveFound(gameObject);
        }
    }
}
