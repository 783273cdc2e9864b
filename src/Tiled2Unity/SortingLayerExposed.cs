using UnityEngine;

namespace Tiled2Unity {
    /// <summary>
    /// It has no members, so adding it changes no behaviour by itself.
    /// </summary>
    public class SortingLayerExposed : MonoBehaviour {
        // Just a MonoBehavior to allow us to store this on a GameObject
    }
}
