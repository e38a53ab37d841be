// Stand-in for NGUI (Tasharen's UI plug-in): NGUITools' helpers.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }

    /// <summary>Shows or hides the object, as NGUI does for its widgets.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    /// <summary>Draws the object above the others: the last child of its parent.</summary>
    public static void BringForward(GameObject go)
    {
        go.transform.SetAsLastSibling();
    }

    /// <summary>An instance of the prefab as a new child of the parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab, parent.transform);
        child.SetActive(true);
        return child;
    }

    public static void DestroyChildren(Transform parent)
    {
        foreach (Transform child in parent) Object.Destroy(child.gameObject);
    }
}
