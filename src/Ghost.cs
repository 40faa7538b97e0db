using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy that stands in one cell of the level and can be hit by powerups.
/// </summary>
public class Ghost : MonoBehaviour
{
    public int column, row;

    public virtual void OnHit(int powerup)
    {
    }

    /// <summary>
    /// A random neighbouring cell (up, down, left or right) that is on the board and holds no ghost,
    /// as (column, row); (-1, -1) when there is none.
    /// </summary>
    protected Vector2 GetDestination()
    {
        Level level = GameManager.current.getLevel();
        List<Vector2> free = new List<Vector2>();
        foreach (Vector2 step in new[] { new Vector2(0, 1), new Vector2(0, -1), new Vector2(-1, 0), new Vector2(1, 0) })
        {
            int c = column + (int)step.x;
            int r = row + (int)step.y;
            if (level.GetLevelMapCodeAtLocation(c, r) != 0 && !level.GetGhost(c, r))
            {
                free.Add(new Vector2(c, r));
            }
        }
        return free.Count == 0 ? new Vector2(-1, -1) : free[Random.Range(0, free.Count)];
    }
}
