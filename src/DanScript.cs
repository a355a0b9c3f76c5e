using UnityEngine;
using System.Collections.Generic;

public class DanScript : MonoBehaviour {

    /// <summary>
    /// The active dans. Created by ManagerScript.Awake and ShopManager.Awake.
    /// </summary>
    public static List<DanScript> danScripts;

    public float beatScale = 1.3f;
    float lerpSpeed = 6;
    Vector3 normalScale;

    void Awake()
    {
        normalScale = transform.localScale;
    }

    void OnEnable()
    {
        danScripts.Add(this);
    }

    void OnDisable()
    {
        danScripts.Remove(this);
    }

    public void OnBeat()
    {
        transform.localScale = normalScale * beatScale;
    }

    // Eases back to the normal scale, as PlatformBeat does with its colour.
    void Update () {
        transform.localScale = Vector3.Lerp(transform.localScale, normalScale, lerpSpeed * Time.deltaTime);
    }
}
