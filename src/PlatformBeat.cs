/*
 * Flashes a platform to the level's beat colour when ManualBeatManager calls OnBeat, then fades it
 * back to its material colour each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformBeat : MonoBehaviour {


    MeshRenderer _meshRenderer;
	public Color NormalColor;
    public Color BeatColor;

    float lerpSpeed = 6;

    public static List<PlatformBeat> PlatformBeatScripts;
    void OnEnable()
    {
        // Needs PlatformBeatScripts to exist already; ManagerScript.Awake and ShopManager.Awake
        // create it.
        PlatformBeatScripts.Add(this);
    }



    // Use this for initialization
    void Start () {
        _meshRenderer = GetComponent<MeshRenderer>();
        NormalColor = _meshRenderer.material.color;

        InstantiatorScript instantiatorScript = FindObjectOfType<InstantiatorScript>();
        BeatColor = instantiatorScript.levelColorDetails[instantiatorScript.LevelNumber].Platform_Beat_col;
    }

    public void OnBeat()
    {
        _meshRenderer.material.color = BeatColor;
    }



    // Update is called once per frame
    void Update () {
        if (_meshRenderer.enabled) {
            // At 60 fps, 6 times deltaTime closes about a tenth of the remaining gap per frame.
            _meshRenderer.material.color = Color.Lerp (_meshRenderer.material.color, NormalColor, lerpSpeed * Time.deltaTime);

	    }}

}
