/*
 * Checks what the leaderboard commands send through Social, reading the output of
 * ShowLeaderboardUI as what was submitted.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
    readonly GameScene scene = new GameScene();

    string Submitted()
    {
        return Output.Of(() => Social.ShowLeaderboardUI());
    }

    [Fact]
    public void SubmitsTheTotalOfTheMostStarsOnEachLevelAfterSignIn()
    {
        scene.Command("stars 1 3");
        scene.Command("stars 2 2");
        scene.Command("leaderboard submit");
        // Before any frame the player is not signed in, so nothing is submitted.
        Assert.DoesNotContain("LEADERBOARD_ID", Submitted());

        Engine.RunFrame();
        scene.Command("stars 1 1");
        scene.Command("leaderboard submit");
        // Level 1 keeps its best of 3 stars despite the later 1, so the total is 3 + 2 = 5.
        Assert.Contains("LEADERBOARD_ID: 5", Submitted());
    }

    [Fact]
    public void SubmitsNothingOnAnotherPlatform()
    {
        // On Android nothing is submitted.
        Application.platform = RuntimePlatform.Android;
        Engine.RunFrame();
        scene.Command("stars 1 3");
        scene.Command("leaderboard submit");
        Assert.DoesNotContain("LEADERBOARD_ID", Submitted());
    }

    [Fact]
    public void ShowsTheLeaderboardsWhenSignedInOrOnceSignInSucceeds()
    {
        Assert.False(Social.localUser.authenticated);
        // Showing while signed out signs in and then shows the boards.
        Assert.Contains("leaderboards:", Output.Of(() => scene.Command("leaderboard show")));
        Assert.True(Social.localUser.authenticated);

        Engine.RunFrame();
        Assert.Contains("leaderboards:", Output.Of(() => scene.Command("leaderboard show")));
    }
}
