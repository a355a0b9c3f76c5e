/*
 * Lets a diamond remove its own game object when the ball takes it.
 */
using UnityEngine;

public class DiamondScript : MonoBehaviour {

    public void DestroyDiamond()
    {
        Destroy(gameObject);
    }
}
