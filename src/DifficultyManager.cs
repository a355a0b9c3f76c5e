using UnityEngine;

public class DifficultyManager : MonoBehaviour {

    public int TotalPlatforms;
    public float diamondFrequency;

    /// <summary>
    /// The DanHolder child to switch on, or -1 for none. Level 1 gives -1 or 0, and each level admits
    /// one harder dan, up to maxDifficulty.
    /// </summary>
    public int GetDifficulty(int maxDifficulty)
    {
        int level = PlayerPrefs.GetInt("CurrentLevel", 1);
        return Random.Range(-1, Mathf.Min(level - 1, maxDifficulty) + 1);
    }
}
