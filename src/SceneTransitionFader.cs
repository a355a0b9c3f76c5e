/*
 * On load, turns this image black and starts its UI_fader with Fade(true).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneTransitionFader : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        GetComponent<Image>().color = Color.black;
        GetComponent<UI_fader>().enabled = true;
        GetComponent<UI_fader>().Fade(true);
    }
	

}
