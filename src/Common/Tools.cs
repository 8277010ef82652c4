using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers that every lesson calls.
/// </summary>
public static class Tools
{
    /// <summary>
    /// The lessons are laid out for 1366x768, shown full screen.
    /// </summary>
    public static void AdaptResolution()
    {
        Screen.SetResolution(1366, 768, true);
    }

    /// <summary>
    /// Returns a new list of the same items in random order.
    /// </summary>
    public static List<T> RandomSortList<T>(List<T> list)
    {
        List<T> sorted = new List<T>(list);
        for (int i = sorted.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T temp = sorted[i];
            sorted[i] = sorted[j];
            sorted[j] = temp;
        }
        return sorted;
    }

    /// <summary>
    /// Instantiates the prefab under parent with the prefab's local position and scale.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localScale = prefab.transform.localScale;
        return go;
    }
}
