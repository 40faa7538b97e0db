using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public static PoolManager current;
    /// <summary>
    /// The pooled bombs, kept inactive below the level until they are used.
    /// </summary>
    public Jewel[] Bombs;

    void Awake()
    {
        current = this;
    }

    public Jewel GetPooledBomb()
    {
        foreach (Jewel bomb in Bombs)
        {
            if (!bomb.gameObject.activeSelf)
            {
                return bomb;
            }
        }
        return null;
    }
}
