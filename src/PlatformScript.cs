/*
 * Controls one reusable platform. BreakPlatform hides it, breaks its pieces and disables its
 * colliders. ResetPlatform undoes that, picks the active DanHolder child through
 * DifficultyManager, and destroys any attached diamonds.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour {

    public int platformType;

	public Transform BrokensHolder;
	public Transform DanHolder;
    int maxDifficulty;

	MeshRenderer _meshrenderer;

	DifficultyManager difficultyManager;

	void Awake () {
		_meshrenderer = GetComponent<MeshRenderer> ();
        // Highest child index; with 4 children this is 3.
        maxDifficulty = DanHolder.childCount-1;


		difficultyManager = FindObjectOfType<DifficultyManager>();
	}

    public void BreakPlatform(Color breakColor)
    {
        _meshrenderer.enabled = false;
		foreach(BrokenPeice peice in GetComponentsInChildren<BrokenPeice>())
		{
            peice.Break(breakColor);
		}
        foreach (Collider c in GetComponentsInChildren<Collider>())
        {
            c.enabled = false;
        }
    }

    public void ResetPlatform()
    {
        foreach (BrokenPeice peice in GetComponentsInChildren<BrokenPeice>())
        {
            peice.Reset();
        }
        foreach (Collider c in GetComponentsInChildren<Collider>())
        {
            c.enabled = true;
        }
        _meshrenderer.enabled = true;
        setDans();

        foreach (DiamondScript diamond in GetComponentsInChildren<DiamondScript>())
        {
            diamond.DestroyDiamond();
        }

    }

    void setDans()
    {	
		// All children are switched off first, so at most the chosen one stays active.
		for (int a = 0; a < DanHolder.childCount; a++) {
			DanHolder.GetChild (a).gameObject.SetActive (false);
		}

		int danToBeStarted = difficultyManager.GetDifficulty (maxDifficulty);

		// -1 leaves every DanHolder child inactive; any other value is used directly as a child
		// index.
		if (danToBeStarted == -1) {
	
		} else {
			DanHolder.GetChild (danToBeStarted).gameObject.SetActive (true);
		}
    }

}
