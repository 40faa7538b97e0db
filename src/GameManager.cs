using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager current;

    public enum GameModes
    {
        Play,
        GameOver
    }

    public GameModes GameMode = GameModes.Play;
    public bool AllowMove = true;
    /// <summary>
    /// The player's moves on this level.
    /// </summary>
    public int LevelMoveStats;
    /// <summary>
    /// The board has stopped falling.
    /// </summary>
    public bool IsLanded = true;
    public Level level;

    void Awake()
    {
        current = this;
    }

    public Level getLevel()
    {
        return level;
    }
}
