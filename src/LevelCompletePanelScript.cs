/*
 * Holds the level-complete panel's Text for the total diamonds, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompletePanelScript : MonoBehaviour {

    public Text totalDiamonds;
}
