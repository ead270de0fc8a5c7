/*
 * UI helpers for the menus.
 */
using UnityEngine;

public static class AlviriaUI
{
    /// <summary>
    /// Instantiates the prefab under the parent, keeping its local layout, names it and returns it.
    /// </summary>
    public static GameObject instUI(GameObject prefab, RectTransform parent, string name)
    {
        GameObject ui = Object.Instantiate(prefab, parent);
        ui.name = name;
        return ui;
    }
}
