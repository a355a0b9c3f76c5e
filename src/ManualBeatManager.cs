/*
 * Plays the music and fires a beat on every registered DanScript and PlatformBeat. After a
 * 2-second wait, BeatLooper starts after offsetTime and repeats every loopTime. Whenever playback
 * passes the next syncTimes entry, the loop restarts from that moment to stay aligned. After 124
 * seconds StopBeats halts everything and starts again 1 second later.
 */
using UnityEngine;

public class ManualBeatManager : MonoBehaviour {

    public AudioSource audioSource;

    BgParicleHolderScript[] bgParicleHolderScripts;

    public float lerpSpeed = 5;

    public float offsetTime, loopTime;
    public float[] syncTimes;
    int synctimeIdx;

	// Use this for initialization
	void Start () {
        
        bgParicleHolderScripts = FindObjectsOfType<BgParicleHolderScript>();

        Invoke("LoadWaitComplete", 2f);
    }

    void LoadWaitComplete()
    {
        if (audioSource != null) {
            audioSource.Play ();
        }
        synctimeIdx = 0;

        Invoke("BeatLooper", offsetTime);

        Invoke ("StopBeats", 124);

    }

    public void StopBeats()
    {
        // Clears every pending Invoke on this component, including BeatLooper.
        CancelInvoke();
        audioSource.Stop();

        Invoke("LoadWaitComplete", 1f);
    }


    void BeatLooper()
    {
        OnBeat();
        

        Invoke ("BeatLooper", loopTime);
    }

    // Update is called once per frame
    void Update () {
		// syncTimes must be ascending, and at most one entry is handled per frame.
		if (synctimeIdx < syncTimes.Length && audioSource.time > syncTimes[synctimeIdx])
        {
            sync();
            synctimeIdx++;
        }
	}

    void sync()
    {
        CancelInvoke("BeatLooper");
        OnBeat();

        Invoke("BeatLooper", loopTime);
    }
    
    void OnBeat()
    {
        // dans
        foreach (DanScript danScript in DanScript.danScripts)
        {
            danScript.OnBeat();
        }
        
        // platform
		foreach (PlatformBeat PlatformBeatScript in PlatformBeat.PlatformBeatScripts)
        {
			PlatformBeatScript.OnBeat();
		}
        
    }

}
