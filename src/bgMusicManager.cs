using UnityEngine;

public class bgMusicManager : MonoBehaviour
{
    public ManualBeatManager manualBeatManager;

    private AudioSource audioSource;

    public static bgMusicManager Instance;

    public float lerpSpeed = 5f;

    private float targetVolume = 1f;

    private bool targetReached = true;

    // Use this for initialization
    void Awake()
    {
        //persist between scenes
        DontDestroyOnLoad(this);
        //singleton pattern
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        //get the audio component
        audioSource = GetComponent<AudioSource>();
    }

    public void SetVolume(float val)
    {
        //transition to this volume
        targetReached = false;
        targetVolume = val;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame closes lerpSpeed * deltaTime of the gap: 5 * 0.02s closes 10%.
        if(!targetReached)
        {
            //lerp the volume
            audioSource.volume = Mathf.Lerp(audioSource.volume, targetVolume, lerpSpeed * Time.deltaTime);
            // Lerp only approaches the target, so a 0.02 band ends the fade.
            if (audioSource.volume > targetVolume - 0.02f && audioSource.volume < targetVolume + 0.02f)
            {
                //once it's within 0.02 of the target, make it the target and declare done
                audioSource.volume = targetVolume;
                targetReached = true;
                // The exact compare works because the volume was just snapped to the target.
                // Fading to silence stops the beats, then restores full volume for the next
                // playback.
                if (targetVolume == 0f)
                {
                    manualBeatManager.StopBeats();
                    targetVolume = 1f;
                    audioSource.volume = targetVolume;
                }
            }
        }
    }
}
