/*
 * Drives one run in the main scene. Awake detaches its children and resets the static registries,
 * and Start applies the saved volume and counts the game to decide which overlay panels survive.
 * Update turns a tap in the bottom third of the screen into a restart after death, or a move to
 * the next level after completion. The death and completion handlers block such taps for 0.3
 * seconds, and on completion they bank the collected diamonds.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

[Serializable]
public class OverlayPanels {
    public GameObject highlightStore;
    public GameObject MFD_Panel;
    public GameObject TutorialPanel;
}
public class ManagerScript : MonoBehaviour {

public static int TheGameNumber = 0;

    public OverlayPanels overlayPanels;
    SwipeRotateManager swipeRotateManager;
    public BallScript ballScript;

    public GameObject MFD_buttons;
    bool waitState;

    void Awake () {

        //unparent
        for (int i = transform.childCount - 1; i >= 0; i--) {
            transform.GetChild(i).SetParent(null);
        }

        // Tells the shop scene that the main scene has run; otherwise ShopManager.Awake sends the
        // player to scene "1".
        ShopManager.MainSceneLoaded = true;

        DanScript.danScripts = new System.Collections.Generic.List<DanScript>();
        PlatformBeat.PlatformBeatScripts = new System.Collections.Generic.List<PlatformBeat>();
    }

    void Start () {
        swipeRotateManager = GetComponent<SwipeRotateManager> ();
        // Stored value divided by 10: the default 10 gives 1, and a saved 7 gives 0.7.
        AudioListener.volume = PlayerPrefs.GetFloat("_volume", 10)/10;


        NewGameEvents ();
    }

    void Update () {
        if (Input.GetMouseButtonDown(0)) {
            // Screen y is measured from the bottom, so only taps in the lower third count.
            if (Input.mousePosition.y < Screen.height/3 && !waitState) {
                if (ballScript.DeadState) {
                    TapToRestart ();

                }

                if (ballScript.LevelCompleteState) {
                    TapToNextLevel ();
                }
            }

        }



        // for testing
        if (Input.GetKeyDown (KeyCode.C)) {
            TapToNextLevel ();
        }
    }

    public void CanSwipeRotate(bool state)
    {
        swipeRotateManager.enabled = state;
    }


    public void DeadStateEvents()
    {
        
        waitState = true;
        Invoke ("disableWaitState", 0.3f);

    }

    public void LevelCompleteStateEvents()
    {
        
        waitState = true;
        Invoke ("disableWaitState", 0.3f);

        // for showing text
        PlayerPrefs.SetInt ("CurrentLevel", PlayerPrefs.GetInt ("CurrentLevel", 1) + 1);

        // Adds this run's diamonds to the saved total before the counter is cleared below.
        PlayerPrefs.SetInt ("diamonds", PlayerPrefs.GetInt ("diamonds", 0) + DiamondCounter.diamondsCollected);
        FindObjectOfType<LevelCompletePanelScript>().totalDiamonds.text = "  x " + (PlayerPrefs.GetInt("diamonds", 0)).ToString();
        DiamondCounter.diamondsCollected = 0;
        
    }

    void disableWaitState()
    {
        waitState = false;
    }



    void TapToRestart()
    {
        // Reloads the current scene; the static score and diamond counters outlive the load, so
        // they are reset here.
        SceneManager.LoadSceneAsync (SceneManager.GetActiveScene ().name);
        DiamondCounter.diamondsCollected = 0;
        ScoreManager.currentScore = 0;

        UI_ButtonsManager.AdVideoUsed = false;
        bgMusicManager.Instance.SetVolume (1);

        CheckIfToShowAd ();
    }

    void CheckIfToShowAd()
    {
        FindObjectOfType<AdsManager>().CheckShowAd();
    }

    void TapToNextLevel()
    {
        bgMusicManager.Instance.SetVolume (0);
        SceneManager.LoadSceneAsync ("1");

    }



    // for MFD Panel
    public void _MFD_GiveReview()
    {
        Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
        PlayerPrefs.SetInt ("diamonds", PlayerPrefs.GetInt ("diamonds", 0) + 50);
        SceneManager.LoadScene ("1");
    }

    // for MFD Panel
    public void _MFD_Close()
    {
        SceneManager.LoadScene ("1");
    }




    // for all events treggered when new game is started
    void NewGameEvents()
    {
        PlayerPrefs.SetInt ("TheGameNo", PlayerPrefs.GetInt ("TheGameNo", 0) + 1);
        TheGameNumber = PlayerPrefs.GetInt ("TheGameNo", 0);


        // The game count picks the overlay: tutorial on the first game, store highlight on the
        // 20th, MFD panel on the 25th. Each panel not shown is destroyed, and the last two also
        // disable swipe rotation.
        if (TheGameNumber == 1) {
            overlayPanels.TutorialPanel.SetActive (true);
        } else {
            Destroy (overlayPanels.TutorialPanel);
        }

        if (TheGameNumber == 20) {
            overlayPanels.highlightStore.SetActive (true);
            CanSwipeRotate (false);
        } else {
            Destroy (overlayPanels.highlightStore);
        }

        if (TheGameNumber == 25) {
            overlayPanels.MFD_Panel.SetActive (true);
            Invoke ("EnableMFDbuttons", 1f);
            CanSwipeRotate (false);
        } else {
            Destroy (overlayPanels.MFD_Panel);
        }
    }


    // triggered when first stabble platform is reached
    public void firstPlatformCrossedEvents()
    {
        // The panel may already have been destroyed by NewGameEvents.
        if (overlayPanels.TutorialPanel != null)
            Destroy (overlayPanels.TutorialPanel);
    }

    void EnableMFDbuttons()
    {
        MFD_buttons.SetActive (true);
    }
}
