using UnityEngine;

/// <summary>
/// A piece on the board; its colour is its tag. A bomb is a jewel with IsBomb and a Bomb.
/// </summary>
public class Jewel : MonoBehaviour
{
    public string color;
    public bool IsFruit;
    public bool IsDestroyed;
    public bool AllowMove = true;
    public bool IsBomb;
    public bool IsLanded = true;
    public int column, row;
    public Bomb BombPref;

    public GameObject MyGameObject;
    public Transform MyTransform;

    void Awake()
    {
        MyGameObject = gameObject;
        MyTransform = transform;
        color = tag;
    }
}
