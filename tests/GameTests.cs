/*
 * Checks the gameplay scene from the outside: each test starts a level, calls GameScript's public
 * handlers as its buttons would, lets game time pass, and reads back positions, panels, HUD texts,
 * the timer and PlayerPrefs. Walk turns movement into a distance, so speeds, stops and boosts can
 * be checked as numbers against the motor's speed of 6. Timed rules are checked just before and
 * just after their deadlines, and movement with ranges that leave room for frame steps.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    static Transform Player => Game.Player.transform;

    /// <summary>
    /// Gives how far the player moves along x while the given seconds pass; the other axes are
    /// ignored, so it measures speed only where the level faces the player along x.
    /// </summary>
    static float Walk(float seconds)
    {
        var before = Player.position;
        Wait(seconds);
        return Player.position.x - before.x;
    }

    [Fact]
    public void LevelIdSetsTheLevelPlaceHeadingEnemiesTimeAndBrief()
    {
        StartLevel(2);
        Assert.True(Game.Levels[2].activeInHierarchy);
        Assert.False(Game.Levels[0].activeInHierarchy);
        // The heading is read as eulerAngles.y, which Quaternion.Euler wraps into 0 to 360
        // degrees.
        Assert.Equal(139.3f, Player.position.x, 0.01f);
        Assert.Equal(67.7f, Player.position.z, 0.01f);
        Assert.Equal(149.714f, Player.eulerAngles.y, 0.01f);
        Assert.Equal(2, GameScript.EnemyCounter);
        Assert.InRange(Game.timeClass.totalTime, 39.5f, 40f);
        Assert.Contains("'2'", Game.infoText.text);
        Assert.True(Game.InfoPanel.activeInHierarchy);
    }

    [Fact]
    public void OkLetsThePlayerMoveAlongItsHeadingWithTheMinimapFollowing()
    {
        StartLevel(0);
        Hold(1);
        // During the brief the input controller is off and the timer stands: a second of held
        // input moves nothing and the 40 seconds stay whole.
        Assert.Equal(0f, Walk(1));
        Assert.Equal(40f, Game.timeClass.totalTime);
        Game.Ok();
        Assert.False(Game.InfoPanel.activeInHierarchy);
        Assert.True(Game.GameplayScreenPanel.activeInHierarchy);
        // One second at the motor's speed of 6 gives about 6; the range allows for the frame
        // steps.
        Assert.InRange(Walk(1), 5.9f, 6.3f);
        var minimap = Host.Scripts.OfType<Minimap>().Single().transform;
        // The minimap keeps the player's x and z, its own height of 100 set when the scene is
        // built, and the player's heading.
        Assert.Equal(Player.position.x, minimap.position.x);
        Assert.Equal(Player.position.z, minimap.position.z);
        Assert.Equal(100f, minimap.position.y);
        Assert.Equal(Player.eulerAngles.y, minimap.eulerAngles.y);
    }

    [Fact]
    public void HudShowsEnemiesBulletsDollarsAndTime()
    {
        StartLevel(1);
        Game.Ok();
        // The static counter is set directly, so this checks only that the HUD copies it within a
        // second.
        GameScript.EnemyCounter = 1;
        Wait(1);
        Assert.Equal("1", Game.EnemyToKill.text);
        Assert.Equal("15", Game.bulletText.text);
        Assert.Equal("0", Game.DollarsText.text);
        // Timer shows whole seconds by truncation, so 38.9 seconds left reads as 38.
        Assert.Equal("38", Game.timeClass.timerText.text);
    }

    [Fact]
    public void BoostSpeedsUpAndDisablesItsButtonFor3AndAHalfSeconds()
    {
        StartLevel(0);
        Game.Ok();
        Hold(1);
        Game.Boost();
        Assert.False(Game.Bost.interactable);
        // About 15 in one second, some 2.5 times the plain speed of 6.
        Assert.InRange(Walk(1), 14.5f, 16f);
        // Together with the walk, 1 + 2.6 = 3.6 seconds have passed, just past the 3.5 the button
        // stays off.
        Wait(2.6f);
        Assert.True(Game.Bost.interactable);
        Assert.InRange(Walk(1), 5.9f, 6.3f);
        Game.Boost();
        // A second Boost turns the button off again, and one second later it is still off.
        Wait(1);
        Assert.False(Game.Bost.interactable);
    }

    [Fact]
    public void PauseStopsMovingAndTheTimerUntilResume()
    {
        StartLevel(0);
        Game.Ok();
        Hold(1);
        Game.pauseFunction();
        float left = Game.timeClass.totalTime;
        Assert.True(Game.pausePanel.activeInHierarchy);
        Assert.False(Game.GameplayScreenPanel.activeInHierarchy);
        Assert.Equal(0f, Walk(1));
        // The timer keeps the exact value it had when the pause began.
        Assert.Equal(left, Game.timeClass.totalTime);
        Game.resumeFunction();
        Assert.False(Game.pausePanel.activeInHierarchy);
        Assert.True(Walk(1) > 5);
        Assert.True(Game.timeClass.totalTime < left);
    }

    [Fact]
    public void RestartReloadsTheSameLevelFromItsStart()
    {
        StartLevel(3);
        Game.Ok();
        Hold(1);
        Walk(1);
        Game.restartFunction();
        // The scene loads asynchronously over a few frames, which 0.2 seconds covers.
        Wait(0.2f);
        Assert.True(Game.Levels[3].activeInHierarchy);
        // The reloaded level puts the player back at level 3's start.
        Assert.Equal(140.2f, Player.position.x, 0.01f);
        Assert.True(Game.InfoPanel.activeInHierarchy);
    }

    [Fact]
    public void TimeRunningOutShowsTheFailPanelThreeSecondsLaterAndAllButStopsTheGame()
    {
        StartLevel(0);
        Game.Ok();
        // The clock runs out within these 40 seconds; Timer stops at 0 and calls failFunction only
        // once, and the panel is still 3 seconds away.
        Wait(40);
        Assert.Equal("0", Game.timeClass.timerText.text);
        Assert.False(Game.failPanel.activeInHierarchy);
        Wait(3);
        Assert.True(Game.failPanel.activeInHierarchy);
        Assert.False(Game.GameplayScreenPanel.activeInHierarchy);
        Assert.False(Timer.timer);
        Assert.Equal(0.0001f, Time.timeScale);
        Hold(1);
        // Exactly 0 rather than a tiny step: at a time scale of 0.0001 a moving player would still
        // cover 6 × 0.0001 = 0.0006 in a second, so this also shows the input is off.
        Assert.Equal(0f, Walk(1));
    }

    [Fact]
    public void ClearStopsTheTimerAndThreeSecondsLaterPays199AndShowsTheClearPanel()
    {
        StartLevel(0);
        // Clearing works even before Ok ends the brief.
        Game.clearFunction();
        Assert.False(Timer.timer);
        Wait(3);
        // Each clear pays 199 dollars.
        Assert.Equal(199, PlayerPrefs.GetInt("Dollars"));
        Assert.True(Game.clearPanel.activeInHierarchy);
        Assert.False(Game.RateUsPanel.activeInHierarchy);
        Assert.False(Game.GameplayScreenPanel.activeInHierarchy);
    }

    [Fact]
    public void ClearAfterLevel1AsksForARatingFirst()
    {
        StartLevel(1);
        Game.clearFunction();
        Wait(3);
        Assert.Equal(199, PlayerPrefs.GetInt("Dollars"));
        Assert.True(Game.RateUsPanel.activeInHierarchy);
        Assert.False(Game.clearPanel.activeInHierarchy);
        // rateNow opens a web address; rateLater then goes on to the clear panel.
        Game.rateNow();
        Assert.Contains("open URL https://", output.ToString());
        Game.rateLater();
        Assert.False(Game.RateUsPanel.activeInHierarchy);
        Assert.True(Game.clearPanel.activeInHierarchy);
    }

    [Fact]
    public void NextUnlocksAndLoadsTheNextLevelAndHomeShowsItOpenWithThePay()
    {
        StartLevel(0);
        Game.clearFunction();
        Wait(3);
        Game.nextFunction();
        Wait(0.2f);
        // The key and the lock image are numbered one below the level they open: locked0 and
        // LockedImg[0] belong to the button of level 1.
        Assert.Equal(2, PlayerPrefs.GetInt("locked0"));
        Assert.True(Game.Levels[1].activeInHierarchy);
        // The enemy count is set for the newly loaded level.
        Assert.Equal(2, GameScript.EnemyCounter);
        Game.homeFunction();
        Wait(0.2f);
        Assert.True(Menu.MainMenuPanel.activeInHierarchy);
        Assert.True(Menu.LevelsBtns[1].GetComponent<Button>().interactable);
        Assert.False(Menu.LockedImg[0].activeInHierarchy);
        Assert.False(Menu.LevelsBtns[2].GetComponent<Button>().interactable);
        // Both the main menu's and the store's dollar texts show the pay.
        Assert.Equal("199", Menu.DollarsText.text);
        Assert.Equal("199", Menu.DollarsStoreText.text);
    }
}
