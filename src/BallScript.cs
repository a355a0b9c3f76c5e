/*
 * Drives the falling ball: horizontal swipes turn the platforms' parent, the camera follows the
 * ball's height, and each contact is sorted into a diamond taken, a dan that ends the run, the
 * finish that completes the level, or a platform that breaks and scores. Start looks up the
 * ManagerScript and ScoreManager that this contact handling calls. Once DeadState or
 * LevelCompleteState is set, every later contact is ignored.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

    public bool DeadState;
    public bool LevelCompleteState;

    public GameObject levelCompletePanel;
    public float cameraOffset;
    public Transform platformsParent;
    public float rotateSpeed = 1;

    ManagerScript managerScript;
    ScoreManager scoreManager;
    bool firstPlatformCrossed;

    void Start () {
        managerScript = FindObjectOfType<ManagerScript>();
        scoreManager = FindObjectOfType<ScoreManager>();
        // The ball chosen in the shop.
        GetComponent<BallPropertiesManager>().SetBallProperties(PlayerPrefs.GetInt("selectedBall", 0));
    }

    // The event is static and outlives the scene, so the ball leaves it when disabled.
    void OnEnable()
    {
        SwipeRotateManager.MouseMoved += RotatePlatforms;
    }

    void OnDisable()
    {
        SwipeRotateManager.MouseMoved -= RotatePlatforms;
    }

    void RotatePlatforms(float xmovement, float ymovement)
    {
        Vector3 rotation = platformsParent.localRotation.eulerAngles;
        // The turn is xmovement * rotateSpeed degrees about y, so with rotateSpeed 1 a movement of
        // 5 adds 5 degrees to every platform under the parent at once.
        rotation.y += xmovement * rotateSpeed;
        platformsParent.localRotation = Quaternion.Euler(rotation);
    }

    // Keeps the camera at the ball's height, so LevelGenerator generates ahead as the ball descends.
    void Update () {
        Transform cameraTransform = Camera.main.transform;
        cameraTransform.position = new Vector3(cameraTransform.position.x, transform.position.y + cameraOffset, cameraTransform.position.z);
    }

    void OnTriggerEnter(Collider other)
    {
        if (DeadState || LevelCompleteState) {
            return;
        }

        DiamondScript diamond = other.GetComponent<DiamondScript>();
        PlatformScript platform = other.GetComponent<PlatformScript>();
        // The checks run in this order, so a collider with a DiamondScript counts as a diamond
        // even if it has other scripts, and a platform counts only when it has no diamond or dan
        // script and no Finish tag.
        if (diamond != null) {
            DiamondCounter.diamondsCollected++;
            diamond.DestroyDiamond();
        } else if (other.GetComponent<DanScript>() != null) {
            DeadState = true;
            managerScript.DeadStateEvents();
        } else if (other.CompareTag("Finish")) {
            LevelCompleteState = true;
            levelCompletePanel.SetActive(true);
            managerScript.LevelCompleteStateEvents();
        } else if (platform != null) {
            // The pieces take the ball's current colour, which Start set from the saved ball.
            platform.BreakPlatform(GetComponent<MeshRenderer>().material.color);
            scoreManager.AddScore();
            // The flag is never cleared here, so firstPlatformCrossedEvents runs once per ball, on
            // the first platform broken.
            if (!firstPlatformCrossed) {
                firstPlatformCrossed = true;
                managerScript.firstPlatformCrossedEvents();
            }
        }
    }
}
