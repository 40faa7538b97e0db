/*
 * Checks BombGuardian against a GameScene driven by "move" and "hit n" commands and by frames: it
 * steps to a free neighbour after each player move, fetches a bomb of a board colour, drops it on
 * a jewel where the bomb counts down the player's moves, takes hits and explodes. MoveAndArrive
 * waits for the guardian to claim a new cell and stand in it. DropWithin seeds Random with 7 so
 * the same drop cell comes out each run. Tests wait 30 frames first, after which the guardian
 * stands at (2, 2).
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuardianTests
{
    readonly GameScene scene = new GameScene();

    BombGuardian Guardian => scene.Guardian;

    /// <summary>
    /// The player moves; runs frames until the guardian has claimed another cell and stands in it.
    /// </summary>
    static (int column, int row) MoveAndArrive(GameScene scene)
    {
        BombGuardian guardian = scene.Guardian;
        (int, int) from = (guardian.column, guardian.row);
        scene.Command("move");
        // At most 120 frames; a guardian that never moves is returned at its old cell, which
        // StaysPutOutsidePlayModeOrWithNoFreeNeighbour relies on.
        for (int i = 0; i < 120; i++)
        {
            Engine.RunFrame();
            // Arrival needs position equal to the cell exactly, not merely close.
            if ((guardian.column, guardian.row) != from && guardian.transform.position.x == guardian.column
                && guardian.transform.position.y == guardian.row)
            {
                break;
            }
        }
        return (guardian.column, guardian.row);
    }

    (int column, int row) MoveAndArrive() => MoveAndArrive(scene);

    /// <summary>
    /// The first active bomb, or null when none, which the tests read as false.
    /// </summary>
    static Jewel DroppedBomb(GameScene scene) => scene.Bombs.FirstOrDefault(b => b.gameObject.activeSelf);

    /// <summary>
    /// The board's child jewels, bombs left out.
    /// </summary>
    static Jewel[] BoardJewels(GameScene scene) =>
        scene.Board.transform.Cast<Transform>().Select(t => t.GetComponent<Jewel>()).Where(j => !j.IsBomb).ToArray();

    [Fact]
    public void MovesToAFreeNeighbourAfterAPlayerMove()
    {
        Engine.RunFrames(30);
        Assert.Equal(new Vector3(2, 2, 0.5f).ToString(), Guardian.transform.position.ToString());

        (int column, int row) = MoveAndArrive();

        // One step away: e.g. (3, 2) gives 1 + 0.
        Assert.Equal(1, System.Math.Abs(column - 2) + System.Math.Abs(row - 2));
        Assert.Equal(new Vector3(column, row, 0.5f).ToString(), Guardian.transform.position.ToString());
        // The ghost lookup moves with it: the new cell holds the guardian and (2, 2) is empty.
        Assert.Same(Guardian, scene.Board.GetGhost(column, row));
        Assert.False(scene.Board.GetGhost(2, 2));
    }

    [Fact]
    public void WithoutABombItFetchesOneOfABoardColour()
    {
        Engine.RunFrames(30);
        (int column, _) = MoveAndArrive();
        float farthest = 0;
        // Up to 400 frames until it carries a bomb, tracking the farthest x it reaches; reaching x
        // of at least 11 shows it went off to fetch one.
        for (int i = 0; i < 400 && !Guardian.BatBomb.activeSelf; i++)
        {
            Engine.RunFrame();
            farthest = System.Math.Max(farthest, Guardian.transform.position.x);
        }
        Engine.RunFrames(200);

        Assert.True(farthest >= 11);
        Assert.True(Guardian.BatBomb.activeSelf);
        Assert.Contains(Guardian.BatBomb.tag, GameScene.Colors);
        Assert.Equal("bomb-" + Guardian.BatBomb.tag, Guardian.BatBombSpriteRenderer.sprite.name);
        // It comes back to the column it had claimed.
        Assert.Equal((float)column, Guardian.transform.position.x);
    }

    /// <summary>
    /// Carrying a bomb of the given colour, the player moves until the guardian drops it or the moves
    /// run out.
    /// </summary>
    static Jewel DropWithin(GameScene scene, int moves, string color)
    {
        Random.InitState(7);
        Engine.RunFrames(30);
        // Gives the guardian a bomb directly instead of waiting for a fetch.
        scene.Guardian.BatBomb.SetActive(true);
        scene.Guardian.BatBomb.tag = color;
        for (int i = 0; i < moves && !DroppedBomb(scene); i++)
        {
            MoveAndArrive(scene);
        }
        return DroppedBomb(scene);
    }

    [Fact]
    public void DropsItsBombOnAJewelAndTheBombCountsDownThePlayersMoves()
    {
        Jewel bomb = DropWithin(scene, 40, "red");
        Assert.True(bomb);
        // Exactly one board jewel is hidden: the one the bomb covers, in the same cell.
        Jewel hidden = BoardJewels(scene).Single(j => !j.gameObject.activeSelf);

        Assert.Equal((hidden.column, hidden.row), (bomb.column, bomb.row));
        Assert.Same(bomb, scene.Board.GetJewel(bomb.column, bomb.row));
        Assert.Equal("red", bomb.tag);
        Assert.Equal("bomb-red", bomb.GetComponent<SpriteRenderer>().sprite.name);
        // The bomb takes that jewel's place in the board and the map code there is 1.
        Assert.Equal(1, scene.Board.GetLevelMapCodeAtLocation(bomb.column, bomb.row));
        Assert.False(Guardian.BatBomb.activeSelf);

        string sounds = Output.Of(() =>
        {
            // Before each of five moves MovesLeft reads 5 down to 1 and the game is still in Play;
            // the fifth move brings it to 0, plays the explosion and ends the game.
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(5 - i, bomb.BombPref.MovesLeft);
                Assert.Equal(GameManager.GameModes.Play, scene.Game.GameMode);
                scene.Command("move");
                Engine.RunFrames(3);
            }
        });

        Assert.Equal(0, bomb.BombPref.MovesLeft);
        Assert.Contains("sound: bomb-explosion", sounds);
        Assert.Equal(GameManager.GameModes.GameOver, scene.Game.GameMode);
    }

    [Fact]
    public void DropRules()
    {
        // Red and blue alternate, so every blue jewel has a red neighbour: a red bomb goes on red only.
        foreach (Jewel jewel in BoardJewels(scene))
        {
            jewel.tag = (jewel.column + jewel.row) % 2 == 0 ? "red" : "blue";
        }
        Jewel bomb = DropWithin(scene, 40, "red");
        Assert.True(bomb);
        // The bomb landed on an even (column + row), a red cell.
        Assert.Equal(0, (bomb.column + bomb.row) % 2);

        // Never on an orb, fruit, a destroyed or fixed jewel, or a bomb.
        GameScene plain = new GameScene();
        // Cycling i % 5 gives every jewel one disqualifying property: orb, fruit, destroyed, fixed
        // or bomb, so forty moves bring no drop.
        foreach (var (jewel, i) in BoardJewels(plain).Select((j, i) => (j, i % 5)))
        {
            jewel.tag = i == 0 ? "orb" : "red";
            jewel.IsFruit = i == 1;
            jewel.IsDestroyed = i == 2;
            jewel.AllowMove = i != 3;
            jewel.IsBomb = i == 4;
        }
        Assert.False(DropWithin(plain, 40, "red"));
    }

    [Fact]
    public void HitsByPowerupsOneAndTwoDamageItThenTheLastExplodesIt()
    {
        Engine.RunFrames(30);
        string sounds = Output.Of(() => scene.Command("hit 1"));
        Assert.Equal(2, Guardian.HitPoints);
        Assert.Equal("guardian-hit-1", Guardian.bodySpriteRenderer.sprite.name);
        Assert.True(Guardian.HitEffect.activeSelf);
        // The first hit takes it from 3 to 2 points, switches the body sprite and shows the hit
        // effect.
        Assert.Contains("sound: guardian-hit", sounds);

        // 30 frames between hits clear the repeat guard; 20 frames do not.
        Engine.RunFrames(30);
        scene.Command("hit 2");
        Assert.Equal(1, Guardian.HitPoints);
        Assert.Equal("guardian-hit-2", Guardian.bodySpriteRenderer.sprite.name);

        Engine.RunFrames(30);
        // Held before the last hit, since the guardian is gone afterwards.
        GameObject explosion = Guardian.Explosion;
        sounds = Output.Of(() => scene.Command("hit 1"));

        Assert.False(Guardian);
        Assert.True(explosion.activeSelf && Guardian.DestroyEffect2.activeSelf);
        Assert.Null(explosion.transform.parent);
        // The explosion is detached from the guardian and every shard is pushed up with force y of
        // 100.
        Assert.All(explosion.transform.Cast<Transform>(), shard => Assert.Equal(100, shard.GetComponent<Rigidbody2D>().force.y));
        Assert.Contains("sound: hit-fire", sounds);
        Assert.Contains("sound: bomb-explosion", sounds);
    }

    [Fact]
    public void IgnoresOtherPowerupsQuickRepeatsAndHitsWhileMoving()
    {
        Engine.RunFrames(30);
        // Powerup 3 does no damage.
        scene.Command("hit 3");
        Assert.Equal(3, Guardian.HitPoints);

        scene.Command("hit 1");
        Engine.RunFrames(20);
        scene.Command("hit 1");
        Assert.Equal(2, Guardian.HitPoints);

        scene.Command("move");
        Engine.RunFrames(10);
        scene.Command("hit 1");
        // Ten frames after a move it is still moving, so the hit is ignored.
        Assert.Equal(2, Guardian.HitPoints);
    }

    [Fact]
    public void StaysPutOutsidePlayModeOrWithNoFreeNeighbour()
    {
        Engine.RunFrames(30);
        // Outside Play the guardian does not move.
        scene.Game.GameMode = GameManager.GameModes.GameOver;
        MoveAndArrive();
        Assert.Equal((2, 2), (Guardian.column, Guardian.row));

        // In the top right corner of a 3 by 3 board, with the two cells beside it off the map.
        GameScene corner = new GameScene(3, 3);
        corner.Board.setLevelMapCodeAtLocation(0, 1, 2);
        corner.Board.setLevelMapCodeAtLocation(0, 2, 1);
        Engine.RunFrames(30);
        corner.Command("move");
        Engine.RunFrames(120);
        // With no free neighbour it stays at (2, 2).
        Assert.Equal((2, 2), (corner.Guardian.column, corner.Guardian.row));
        Assert.Equal(new Vector3(2, 2, 0.5f).ToString(), corner.Guardian.transform.position.ToString());
    }
}
