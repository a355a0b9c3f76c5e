/*
 * Holds one static flag, AdVideoUsed, which lasts across scene loads.
 */
using UnityEngine;

public class UI_ButtonsManager : MonoBehaviour {

    public static bool AdVideoUsed;
}
