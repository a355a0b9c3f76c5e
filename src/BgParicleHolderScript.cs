/*
 * Declares a behaviour with no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

public class BgParicleHolderScript : MonoBehaviour {
}
