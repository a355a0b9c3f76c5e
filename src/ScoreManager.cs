/*
 * Keeps the run score in a static field so it survives scene loads. Each AddScore adds the current
 * level number and refreshes the label, and MakeAnimScore spawns a "+ n" popup under
 * HolderTransform.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

    public static int currentScore;
    public static int LevelNumber = 0;

    public Text scoreText;

    public RectTransform HolderTransform;
    public GameObject ScoreAddedPrefab;
    // Use this for initialization
    void Start () {

        // Until Start runs, LevelNumber keeps its previous value, which is 0 on first load.
        LevelNumber = PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    public void AddScore()
    {
        static_AddScore();

        UpdateScoreUi();
    }

	public static void static_AddScore()
    {
        // On level 3 each call adds 3; this path does not update the UI.
        currentScore += LevelNumber;
    }

    void UpdateScoreUi()
    {
        scoreText.text = currentScore.ToString();
    }


    void MakeAnimScore(int addedScore)
    {
        GameObject ScoreText_Obj = Instantiate(ScoreAddedPrefab);

        RectTransform canvasObjRect = ScoreText_Obj.GetComponent<RectTransform>();
        Text canvasText = canvasObjRect.GetChild(0).GetComponent<Text>();

        canvasObjRect.SetParent(HolderTransform);
        canvasObjRect.localPosition = Vector3.zero;
        canvasObjRect.localScale = Vector3.one;

        canvasText.text = "+ " + addedScore.ToString();
    }

}
