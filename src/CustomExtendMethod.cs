/*
 * Extends Transform with a search of all descendants below a parent for the first exact name
 * match, returning null when none matches.
 */
using UnityEngine;

public static class CustomExtendMethod
{
    /// <summary>
    /// 从父节点中查找子节点
    /// </summary>
    /// <param name="parent">父母节点</param>
    /// <param name="childName">孩子名称</param>
    /// <returns>孩子节点</returns>
    public static Transform GetChildByName(this Transform parent, string childName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == childName)
                return child;
            // Recursing here, before the next sibling, lets a deeper match under an earlier child
            // win.
            var result = GetChildByName(child, childName);
            if (result != null)
                return result;
        }
        return null;
    }
}
