/*
 * Runs the ball shop: it browses the ball list with a wrapping index, previews each ball through
 * BallPropertiesManager, and unlocks or selects balls using diamonds. Each ball's state is saved
 * under "b_id_" plus its index: 2 for locked (the default), 1 for unlocked and 0 for selected.
 * UpdateShop redraws the number, lock cube, price, indicator and button from that state. The
 * static canvasToEnable string, set before the scene loads, picks which of six canvases is shown
 * and is cleared once used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopManager : MonoBehaviour {

	public Text ballNumber;
    public GameObject lockCube;
    public GameObject ballPriceObject;
    public GameObject Notif_notEnough;
    public RectTransform shopCanvas;

    public Text ballPrice;
    public Image indicatorImage;
    public Text diamondsYouHave;
    public Text diamondsYouHave2;
    public Image SelectButtonImage;
    public ParticleSystem UnlockPs;

    public Sprite[] IndicatorSprites;

    public Sprite selectSprite;
    public Sprite unlockSprite;

    BallPropertiesManager ballPropertiesManager;
    public static bool MainSceneLoaded = false;

    public static string canvasToEnable = string.Empty;

    public GameObject mainCanvas, freeDiamondCanvas, IAPCanvas, DonationCanvas, ThanksCanvas, Above13Canvas;

    int IndexPointer;

    void Awake()
    {   
        // MainSceneLoaded is set by ManagerScript.Awake, so until the main scene has run once, the
        // shop sends the player there.
        if (!MainSceneLoaded) {
            SceneManager.LoadScene("1");
        }

        // for displaying preview
        DanScript.danScripts = new System.Collections.Generic.List<DanScript>();
        PlatformBeat.PlatformBeatScripts = new System.Collections.Generic.List<PlatformBeat>();

        canvasEnabler();
    }

    void canvasEnabler()
    {   
        // An unmatched value switches no canvas and leaves them as the scene set them. The reset
        // below makes the next call show mainCanvas unless the string is set again.
        if (canvasToEnable == string.Empty) {
			enableGivenCanvas (mainCanvas);
		} else if (canvasToEnable == "freeDiamond") {
			enableGivenCanvas (freeDiamondCanvas);
		} else if (canvasToEnable == "IAP") {
            enableGivenCanvas (IAPCanvas);
        } else if (canvasToEnable == "donate") {
            enableGivenCanvas (DonationCanvas);
        }else if (canvasToEnable == "thanks") {
            enableGivenCanvas (ThanksCanvas);
        }else if (canvasToEnable == "above13") {
            enableGivenCanvas (Above13Canvas);
        }


        canvasToEnable = string.Empty;
    }

	void enableGivenCanvas(GameObject c)
    {
        // Everything is switched off first, so exactly one canvas ends up active.
        mainCanvas.SetActive(false);
        freeDiamondCanvas.SetActive(false);
        IAPCanvas.SetActive(false);
        DonationCanvas.SetActive(false);
        ThanksCanvas.SetActive(false);
        Above13Canvas.SetActive(false);

        c.SetActive(true);
    }

    // Use this for initialization
    void Start () {
		ballPropertiesManager = FindObjectOfType<BallPropertiesManager> ();
        UnlockAndSelectFirst();
        UpdateShop();
	}

	public void UpdateShop()
	{	
        ballPropertiesManager.SetBallProperties (IndexPointer);

		// A ball with no saved key counts as locked.
		int state = PlayerPrefs.GetInt ("b_id_" + IndexPointer.ToString(), 2);

        BallNumberUpdate();
        LockCubeUpdate(state);
        BallPriceUpdate(state);
        IndicatorImageUpdate(state);
        SelectButtonUpdate(state);
        diamondsYouHaveUpdate();
   }

    void diamondsYouHaveUpdate()
    {
        diamondsYouHave.text = "YOU HAVE   " + (PlayerPrefs.GetInt ("diamonds", 0)).ToString () + "  `";
        diamondsYouHave2.text = "YOU HAVE   " + (PlayerPrefs.GetInt("diamonds", 0)).ToString() + "  `";
    }

    void LockCubeUpdate(int state)
    {
        if (state == 2)
        {
            lockCube.SetActive(true);
        }
        else
        {
            lockCube.SetActive(false);
        }
    }

    void BallNumberUpdate()
    {
        ballNumber.text = (IndexPointer+1).ToString();
    }

    void BallPriceUpdate(int state)
    {
        if (state == 2) {
            ballPriceObject.SetActive(true);
            ballPrice.text = " x " + ballPropertiesManager.ballProperties[IndexPointer].price.ToString();
        } else
        {
            ballPriceObject.SetActive(false);
        }
    }

    void IndicatorImageUpdate(int state)
    {
        // The state is used as an index, so IndicatorSprites needs entries for 0, 1 and 2.
        indicatorImage.sprite = IndicatorSprites[state];
    }

    void SelectButtonUpdate(int state)
    {
        if (state == 2)
        {
            SelectButtonImage.sprite = unlockSprite;
        } else
        {
            SelectButtonImage.sprite = selectSprite;
        }
    }


    void nextBall()
    {
         IndexPointer++;

		// Wraps around: with 5 balls, next from index 4 goes to 0, and previous from 0 goes to 4.
		if (IndexPointer >= ballPropertiesManager.ballProperties.Length) {
			IndexPointer = 0;
		}
			
		UpdateShop ();
    }


    void previousBall()
    {
        IndexPointer--;

		if (IndexPointer < 0) {
			IndexPointer = ballPropertiesManager.ballProperties.Length-1;
		}

		UpdateShop ();
		
    }

    void SelectOrUnlock()
    {
        int state = PlayerPrefs.GetInt("b_id_" + IndexPointer.ToString(), 2);
        // A selected ball (state 0) needs no action, so only the refresh runs.
        if (state == 2)
        {
            UnlockBall();
        }
        else if (state == 1)
        {
            SelectBall();
        }
        UpdateShop();
    }



    void UnlockBall()
    {
        // With 120 diamonds and a price of 100, the ball becomes unlocked but not selected, and 20
        // diamonds remain. With fewer diamonds than the price, nothing is saved and a notice
        // appears.
        if (PlayerPrefs.GetInt ("diamonds", 0) >= ballPropertiesManager.ballProperties [IndexPointer].price) {
            PlayerPrefs.SetInt ("b_id_" + IndexPointer.ToString (), 1);
            PlayerPrefs.SetInt ("diamonds", (PlayerPrefs.GetInt ("diamonds", 0) - ballPropertiesManager.ballProperties [IndexPointer].price));

			UnlockPs.Play ();
        } else {
            ShowNotif_NotEnough(new Vector3(0, 36, 0), Notif_notEnough);
        }

        
    }

    void SelectBall()
    {
        int selectedBallId = PlayerPrefs.GetInt("selectedBall", 0);
        // The previous ball is demoted to 1 before the new one is marked 0. State 0 never reaches
        // here, so the two indices differ.
        PlayerPrefs.SetInt("b_id_" + selectedBallId.ToString(), 1);
        PlayerPrefs.SetInt("b_id_" + IndexPointer.ToString(), 0);
        PlayerPrefs.SetInt("selectedBall", IndexPointer);


        
    }

    void GoBack()
    {
        SceneManager.LoadScene("1");
    }

    void UnlockAndSelectFirst()
    {
        // Ball 0 starts owned and selected the first time the shop opens.
        if (PlayerPrefs.GetInt("b_id_0", 2) == 2) {
            PlayerPrefs.SetInt("b_id_0", 0);
            PlayerPrefs.SetInt("selectedBall", 0);

        }
    }

	 void ShowNotif_NotEnough(Vector3 pos, GameObject notif_Prefab)
	{

		GameObject ui_object = Instantiate (notif_Prefab);
		RectTransform notifTransform = ui_object.GetComponent<RectTransform> ();
		// Parented keeping its world position, then local position and scale are overwritten, so
		// the notice lands at pos on the canvas.
		notifTransform.SetParent (shopCanvas);
		notifTransform.localPosition = pos;
		notifTransform.localScale = Vector3.one;

	}

    void GoBackToShop()
    {
        // canvasToEnable is normally empty here, so this usually returns to mainCanvas.
        canvasEnabler();

    }

    void DonateButton()
    {
        // Without the saved above13 flag, the shop scene is reloaded and its Awake opens
        // Above13Canvas through canvasToEnable.
        if (PlayerPrefs.GetInt("above13", 0) == 1) {
            canvasToEnable = "donate";
            canvasEnabler();
        } else {
            canvasToEnable = "above13";
            SceneManager.LoadScene("shop");
        }
    }



    // for UI
    public void _NextButton()
    {
        nextBall();
    }

    public void _PreviousButton()
    {
        previousBall();
    }


    public void _Select_Unlock_Button()
    {
        SelectOrUnlock();
        
    }

    public void _BackButton()
    {
        GoBack();
    }

    public void _GoBackToShop()
    {
        GoBackToShop();
    }

    public void _DonateButton()
    {
        DonateButton();
    }

}
