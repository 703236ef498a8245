// Stand-in for the minimap package, which can't be had here: the map and its item icons are
// drawn by the package, so these keep only the members the scripts call.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    /// <summary>The object the map follows.</summary>
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Removes the item's icon from the map; there is no icon to remove here.</summary>
    public void DestroyItem(bool inmediate)
    {
    }
}
