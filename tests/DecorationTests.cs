/*
 * Checks the scene's decorations frame by frame: the breaking block, the drifting bottle, the menu
 * sun, the leaf, the coin counter and the sparkle. Record runs frames and samples a value after
 * each, so tests assert on the highest, lowest or last value of a series rather than on one frame.
 * Ranges in the asserts allow for float error.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorationTests
{
    readonly GameScene scene = new GameScene();

    /// <summary>
    /// Samples after each frame, so element 0 is the state after the first frame and the list holds
    /// exactly frames values.
    /// </summary>
    static List<float> Record(int frames, System.Func<float> value)
    {
        List<float> values = new List<float>();
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame();
            values.Add(value());
        }
        return values;
    }

    [Fact]
    public void BlockBreakPushesItsPiecesApartAndHidesAfterFourSeconds()
    {
        Engine.RunFrame();
        foreach (Rigidbody2D piece in scene.Block.RigidBodies)
        {
            float x = piece.transform.localPosition.x;
            // Min and Max because x may be negative: a piece at x = -0.5 needs a force x between
            // -750 and -250, pushing it away from the centre.
            Assert.InRange(piece.force.x, System.Math.Min(x * 500, x * 1500), System.Math.Max(x * 500, x * 1500));
            Assert.Equal(150, piece.force.y);
            Assert.Equal("(3, 4)", piece.forcePosition.ToString());
            Assert.InRange(piece.torque, 300, 1199);
        }
        // A piece at x = 0 passes the range with zero force; this makes sure the first piece was
        // actually pushed.
        Assert.NotEqual(0, scene.Block.RigidBodies[0].force.x);

        // 1 + 235 = 236 frames still shows the block; by frame 246 it is hidden, around four
        // seconds at 60 frames each.
        Engine.RunFrames(235);
        Assert.True(scene.Block.gameObject.activeSelf);
        Engine.RunFrames(10);
        Assert.False(scene.Block.gameObject.activeSelf);
    }

    [Fact]
    public void BottleDriftsWrapsAndBobs()
    {
        List<float> heights = Record(60, () => scene.Bottle.transform.position.y);
        // After 60 frames the bottle has drifted to x = -1 while its height bobs between -3 and
        // -2.9.
        Assert.InRange(scene.Bottle.transform.position.x, -1.01f, -0.99f);
        Assert.InRange(heights.Max(), -2.91f, -2.89f);
        Assert.InRange(heights.Min(), -3.01f, -2.99f);

        scene.Bottle.transform.position = new Vector3(-7, -3, 0);
        Engine.RunFrame();
        // At x = -7 one frame wraps it to x = 12.
        Assert.Equal(12, scene.Bottle.transform.position.x);

        scene.Bottle.Loop = false;
        scene.Bottle.LeftDirection = false;
        scene.Bottle.transform.position = new Vector3(7, -3, 0);
        Engine.RunFrames(5);
        // With Loop off and moving right from x = 7, five frames leave it at x = 7.
        Assert.Equal(7, scene.Bottle.transform.position.x);
    }

    [Fact]
    public void MenuSunTurnsATenthOfADegreeEachFrame()
    {
        Engine.RunFrames(10);
        // Ten frames at a tenth of a degree each give one degree.
        Assert.InRange(scene.Sun.transform.rotation.eulerAngles.z, 0.99f, 1.01f);
    }

    [Fact]
    public void LeafSwaysIdlyAndSwingsWhenDragged()
    {
        List<float> idle = Record(400, () => scene.Leaf.transform.rotation.eulerAngles.z);
        Assert.InRange(idle.Max(), 1.9f, 7);
        // The last sample is at least one degree below the highest, so the idle sway swings back.
        Assert.InRange(idle.Last(), 0, idle.Max() - 1);

        // The drag swings the leaf to 10–12 degrees; afterwards it returns to the idle range.
        scene.Command("leaf 1 1");
        List<float> swing = Record(170, () => scene.Leaf.transform.rotation.eulerAngles.z);
        Assert.InRange(swing.Max(), 10, 12.01f);

        List<float> after = Record(400, () => scene.Leaf.transform.rotation.eulerAngles.z);
        Assert.InRange(after.Max(), 1.9f, 7);
    }

    [Fact]
    public void CoinsCountUpAndRedrawAtOnceOnDeductAndSet()
    {
        scene.Command("coins add 200");
        Engine.RunFrame();
        // One frame after adding 200 the text reads 11; it reaches 200 within the next 100 frames.
        Assert.Equal("11", scene.CoinsText());
        Engine.RunFrames(100);
        Assert.Equal("200", scene.CoinsText());

        scene.Command("coins deduct 50");
        // Deduct and set redraw without running a frame.
        Assert.Equal("150", scene.CoinsText());
        scene.Command("coins set 42");
        Assert.Equal("42", scene.CoinsText());

        // A balance that drops snaps down, so the next addition counts up from there.
        scene.Command("coins deduct 2");
        Engine.RunFrame();
        scene.Command("coins add 10");
        Engine.RunFrame();
        // One frame after adding 10 to 40 the text reads 41, so the count resumed from 40.
        Assert.Equal("41", scene.CoinsText());
    }

    [Theory]
    [InlineData(-5, "0", 0)]
    [InlineData(7, "7", 0)]
    [InlineData(42, "42", 0.005f)]
    [InlineData(512, "512", 0)]
    [InlineData(4821, "4821", 0.005f)]
    [InlineData(90210, "90210", 0)]
    [InlineData(2000000, "999999", 0.05f)]
    public void CoinDigitsAreCentredForTheirWidth(int coins, string shown, float centre)
    {
        scene.Coins.SetCoins(coins);
        Assert.Equal(shown, scene.CoinsText());
        float[] positions = scene.Coins.digits.Where(d => d.enabled).Select(d => d.transform.localPosition.x).ToArray();
        // The average x of the enabled digits must lie within 0.001 of the expected centre;
        // negative balances show 0 and 2000000 shows 999999.
        Assert.InRange(positions.Average(), centre - 0.001f, centre + 0.001f);
    }

    [Fact]
    public void SparkleGrowsTurnsHidesAndRepeats()
    {
        Renderer renderer = scene.Sparkle.GetComponent<Renderer>();
        List<float> shown = Record(200, () => renderer.enabled ? scene.Sparkle.transform.localScale.x : 0);

        // The sparkle stays hidden for the first 29 frames.
        Assert.All(shown.Take(29), scale => Assert.Equal(0, scale));
        Assert.InRange(shown.Max(), 0.869f, 0.871f);
        Assert.InRange(shown.Where(scale => scale > 0).Min(), 0.299f, 0.331f);
        // It is visible for exactly 20 of the 200 frames, growing from about 0.3 to 0.87, and ends
        // turned to 80 degrees.
        Assert.Equal(20, shown.Count(scale => scale > 0));
        Assert.InRange(scene.Sparkle.transform.rotation.eulerAngles.z, 79.9f, 80.1f);

        List<float> again = Record(400, () => renderer.enabled ? scene.Sparkle.transform.localScale.x : 0);
        Assert.InRange(again.Max(), 0.869f, 0.871f);
    }
}
