using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{

    /// <summary>
    /// Drops the entries whose objects have been destroyed.
    /// </summary>
    public static void CheckEmptyItems<T>(this List<T> list) where T : Object
    {
        list.RemoveAll(item => item == null);
    }
}
