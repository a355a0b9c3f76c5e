using UnityEngine;

public class DiamondCounter : MonoBehaviour {

    /// <summary>
    /// Diamonds taken this level. ManagerScript banks them when the level is complete.
    /// </summary>
    public static int diamondsCollected;
}
