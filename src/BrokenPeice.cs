using UnityEngine;

/// <summary>
/// A piece of a broken platform. It stays active and only its renderer is shown or hidden, as
/// GetComponentsInChildren skips inactive objects.
/// </summary>
public class BrokenPeice : MonoBehaviour {

    public void Break(Color breakColor)
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.enabled = true;
        meshRenderer.material.color = breakColor;
    }

    public void Reset()
    {
        GetComponent<MeshRenderer>().enabled = false;
    }
}
