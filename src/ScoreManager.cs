/*
 * Records stars per level number, keeping each level's best, and sums them; instance() returns
 * whichever instance woke last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the most stars collected on each level.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    static ScoreManager current;
    readonly Dictionary<int, int> levelStars = new Dictionary<int, int>();

    void Awake()
    {
        current = this;
    }

    public static ScoreManager instance()
    {
        return current;
    }

    public void SetLevelStars(int level, int stars)
    {
        // Example: 3 then 2 stars on level 1 keeps 3; with no levels recorded the total is 0.
        if (!levelStars.ContainsKey(level) || levelStars[level] < stars)
        {
            levelStars[level] = stars;
        }
    }

    public int GetTotalCollectedStars()
    {
        return levelStars.Values.Sum();
    }
}
