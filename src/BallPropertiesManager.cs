/*
 * Keeps a price and colour per ball and paints ballRenderer with the colour at a given index.
 */
using UnityEngine;

[System.Serializable]
public class BallProperties {
    public int price;
    public Color color;
}

public class BallPropertiesManager : MonoBehaviour {

    public BallProperties[] ballProperties;
    public MeshRenderer ballRenderer;

    public void SetBallProperties(int index)
    {
        ballRenderer.material.color = ballProperties[index].color;
    }
}
