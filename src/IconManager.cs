/*
 * Loads an icon asset by id from the Resources Icons folder, logging and returning null when it is
 * missing.
 */
using UnityEngine;

public class IconManager : Singleton<IconManager>
{
    public static IconData GetIcon(string id)
    {
        var iconData = Resources.Load<IconData>("Icons/" + id);
        if (iconData == null)
        {
            Debug.Log("iconData not found=" + id);
        }
        return iconData;
    }
}
