using System;
using UnityEngine;

/// <summary>
/// Counts the player's moves down from Moves; at 0 it explodes and the level is lost.
/// </summary>
public class Bomb : MonoBehaviour
{
    public int Moves = 5;
    public int MovesLeft;
    public SpriteRenderer BombSpriteRenderer;
    /// <summary>
    /// Ordered as BombGuardian's BombSprites: blue, red, green, pink, yellow, white.
    /// </summary>
    public Sprite[] BombSprites;

    static readonly string[] Colors = { "blue", "red", "green", "pink", "yellow", "white" };
    bool counting;
    int lastLevelMoveCount;

    public void SetColor(string color)
    {
        int index = Array.IndexOf(Colors, color);
        if (index >= 0)
        {
            BombSpriteRenderer.sprite = BombSprites[index];
        }
    }

    public void CountDown()
    {
        MovesLeft = Moves;
        lastLevelMoveCount = GameManager.current.LevelMoveStats;
        counting = true;
    }

    void Update()
    {
        if (!counting || GameManager.current.LevelMoveStats <= lastLevelMoveCount)
        {
            return;
        }
        MovesLeft -= GameManager.current.LevelMoveStats - lastLevelMoveCount;
        lastLevelMoveCount = GameManager.current.LevelMoveStats;
        if (MovesLeft <= 0)
        {
            counting = false;
            SoundManager.current.PlayBombExplosionSound();
            GameManager.current.GameMode = GameManager.GameModes.GameOver;
        }
    }
}
