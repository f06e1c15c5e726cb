/*
 * Extension that returns the first component of type T whose GameObject name matches, searching
 * root and its children; a null root falls back to the scene's UIRoot.
 */
using UnityEngine;

public static class UnityUtilty
{
    /// <summary>
    /// GUI部件提取方法
    /// </summary>
    public static T GetNGUIPart<T>(this Transform root, string name) where T : Component
    {
        if (root == null)
        {
            UIRoot guiRoot = Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (guiRoot != null)
            {
                root = guiRoot.transform;
            }
        }
        // This overload skips inactive children.
        T[] childrenComponent = root.GetComponentsInChildren<T>();
        foreach (T item in childrenComponent)
        {
            if (item.name == name)
            {
                return item;
            }
        }
        return null;
    }


}
