/*
 * Reparents a GameObject under a newly created empty GameObject.
 */
using UnityEngine;


public static class ExtensionMethods
{
    public static void RemoveFromDontDestroyOnLoad(this GameObject go)
    {
        GameObject newParent = new GameObject();
        go.transform.parent = newParent.transform;
    }
}
