/*
 * Finds a GameObject by string id by broadcasting the id through OnFind. A matching listener
 * answers through SaveFound, and Search returns that object or null.
 */
using UnityEngine;

public static class GoFinder
{
    public static bool isFound = false;
    public static GameObject found;

    public delegate void GOHandler(string s);
    public static event GOHandler OnFind;

    static void NotifyFind(string id)
    {
        if (OnFind != null)
        {
            OnFind(id);
        }

    }

    public static GameObject Search(string id)
    {
        // Cleared first so that an earlier result is not returned when nothing answers; if several
        // listeners match, the last one to answer wins.
        isFound = false;
        NotifyFind(id);
        if (isFound)
        {
            return found;
        }
        else
        {
            return null;
        }
    }

    public static void SaveFound(GameObject go)
    {
        found = go;
        isFound = true;
    } 
   
}
