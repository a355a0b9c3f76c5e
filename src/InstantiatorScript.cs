using UnityEngine;

[System.Serializable]
public class LevelColorDetails {
    public Color Platform_Beat_col;
}

public class InstantiatorScript : MonoBehaviour {

    public LevelColorDetails[] levelColorDetails;

    [HideInInspector]
    public int LevelNumber;

    // Each level takes the next colour set, round and round.
    void Awake () {
        LevelNumber = (PlayerPrefs.GetInt("CurrentLevel", 1) - 1) % levelColorDetails.Length;
    }
}
