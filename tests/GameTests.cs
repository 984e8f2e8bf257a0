/*
 * Drives the game scene frame by frame through Frames and asserts on its objects, UI and logged
 * output. The constructor sends Console output to a StringWriter, clears PlayerPrefs, seeds Random
 * and loads the scene, so sounds, links, Java calls and leaderboard entries become text lines.
 * Helpers set input or place objects and then advance one frame, so the effect is in place before
 * the next assertion. Parallel runs are off because the console, PlayerPrefs and Frames are shared
 * static state.
 */
using System;
using System.IO;
using System.Linq;
using Drarofen.BraviNo;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the start's scene and drives it as the start does.
/// </summary>
public class GameTests
{
    readonly StringWriter Log = new StringWriter();
    /// <summary>
    /// Found once after loading; after a restart, tests use the PlayerView that Restart returns.
    /// </summary>
    readonly PlayerView View;

    public GameTests()
    {
        // Redirected before the scene loads, so lines logged while it is built are captured too.
        Console.SetOut(Log);
        // PlayerPrefs persists across tests in memory; clearing it lets GetInt fall back to 0, so
        // Coins reads 1 after one pickup and the first score is also the best.
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
        GameScene.Load();
        View = Object.FindObjectOfType<PlayerView>();
    }

    static void Key(bool down)
    {
        // Sets the input state and then advances one frame, so every Key call costs a frame.
        Frames.Key(down);
        Frames.Next();
    }

    static GameObject[] Spawned(string name)
    {
        // Instantiate names copies with a "(Clone)" suffix, so "Chopper" matches only spawned
        // "Chopper(Clone)" objects, never scene objects such as "Coin".
        return Frames.Objects.Where(g => g.name == name + "(Clone)").ToArray();
    }

    int Count(string line)
    {
        // Splitting on '\n' can leave a trailing '\r', which Trim drops before the exact
        // comparison.
        return Log.ToString().Split('\n').Count(l => l.Trim() == line);
    }

    /// <summary>
    /// A missile appears on the player.
    /// </summary>
    static void Hit()
    {
        // Looked up rather than taken from View, so it hits whichever player exists, including
        // after a restart.
        Object.Instantiate(Resources.Load("Missile"), Object.FindObjectOfType<PlayerView>().transform.position, Quaternion.identity);
        Frames.Next();
    }

    static PlayerView Restart()
    {
        Object.FindObjectOfType<PlayerView>().OnRestartClick();
        Frames.Next();
        return Object.FindObjectOfType<PlayerView>();
    }

    /// <summary>
    /// The object is put on the player, so that the camera stays where it is.
    /// </summary>
    void Touch(GameObject g)
    {
        g.transform.position = View.transform.position;
        Frames.Next();
    }

    [Fact]
    public void FirstPressStartsTheRun()
    {
        Key(true);
        Assert.False(View.MenuUI.activeSelf);
        Assert.True(View.GameplayUI.activeSelf);
        Assert.Single(Spawned("MissileWarning"));
    }

    [Fact]
    public void WebAnchorsOnTheRoofAndReleasePushes()
    {
        LineRenderer web = View.GetComponent<LineRenderer>();
        Key(true);
        GameObject anchor = Assert.Single(Spawned("Anchor"));
        Assert.Same(anchor.GetComponent<Rigidbody2D>(), View.DistanceJoint.connectedBody);
        // Compared through ToString, so only the digits it prints have to match.
        Assert.Equal("(7.0, 14.5, 0.0)", anchor.transform.position.ToString());
        Assert.Equal("(7.0, 14.5, 0.0)", web.GetPosition(1).ToString());
        Assert.True(View.DistanceJoint.enabled && web.enabled);
        Key(false);
        Assert.False(View.DistanceJoint.enabled || web.enabled);
        Vector2 velocity = View.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x > 0 && velocity.y > 0);
        Assert.Contains("Sound Jump", Log.ToString());
    }

    [Fact]
    public void ScoreIsTheDistanceSpeedTheSpeedAndBoostAbove25()
    {
        Key(true);
        Key(false);
        Frames.Run(0.5f);
        float distance = View.transform.position.magnitude;
        Assert.InRange(int.Parse(View.Score.text), distance - 1, distance + 1);
        Assert.InRange(float.Parse(View.Speed.text), 11.8f, 12.2f);
        // Each Key(false) plus Next costs two frames: Boost is still off after the first pair and
        // on after the second.
        Key(false);
        Frames.Next();
        Assert.False(View.Boost.activeSelf);
        Key(false);
        Frames.Next();
        Assert.True(View.Boost.activeSelf);
    }

    [Fact]
    public void ChoppersComeOnlyAboveSpeed10WithTheirLoopingSound()
    {
        Key(true);
        // Nothing spawns after 2.5 s of holding or 1.3 s after release; the next 0.3 s brings one
        // chopper, and its looping sound is logged exactly once.
        Frames.Run(2.5f);
        Assert.Empty(Spawned("Chopper"));
        Key(false);
        Frames.Run(1.3f);
        Assert.Empty(Spawned("Chopper"));
        Frames.Run(0.3f);
        Assert.Single(Spawned("Chopper"));
        Assert.Equal(1, Count("Sound Chopper (loop)"));
    }

    [Fact]
    public void MissileWarningFiresOneMissileThatEndsTheRunOfAStillPlayer()
    {
        Key(true);
        // The warning from the start fires between 2.9 s and 3.1 s and is then removed; the
        // missile moves toward lower x and ends the run within 3 s.
        Frames.Run(2.9f);
        Assert.Empty(Spawned("Missile"));
        Frames.Run(0.2f);
        GameObject missile = Assert.Single(Spawned("Missile"));
        Assert.Empty(Spawned("MissileWarning"));
        float x = missile.transform.position.x;
        Frames.Next();
        Assert.True(missile.transform.position.x < x);
        Frames.Run(3);
        Assert.True(View.GameOverUI.activeSelf);
    }

    [Fact]
    public void LaserComesAfter5sZapsIsRemovedAfter20sAndEndsTheRun()
    {
        Key(true);
        // A laser appears between 4.9 s and 5.1 s, and its zap sound comes 1.8 to 2.0 s later; 18
        // s after that, this laser is gone while another is present.
        View.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
        Frames.Run(4.9f);
        Assert.Empty(Spawned("Laser"));
        Frames.Run(0.2f);
        GameObject laser = Assert.Single(Spawned("Laser"));
        Frames.Run(1.8f);
        Assert.Equal(0, Count("Sound Zap"));
        Frames.Run(0.2f);
        Assert.Equal(1, Count("Sound Zap"));
        Frames.Run(18);
        // A destroyed engine object converts to false, which is how Assert.False checks for
        // removal here and below.
        Assert.False(laser);
        Assert.False(View.GameOverUI.activeSelf);
        Touch(Spawned("Laser")[0]);
        Assert.True(View.GameOverUI.activeSelf);
    }

    [Fact]
    public void BulletsTouchedFlyBackAndTheSecondHitDestroysTheGaintChopper()
    {
        Key(true);
        View.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 2);
        Frames.Run(14.9f);
        Assert.Empty(Spawned("GaintChopper"));
        Frames.Run(2.2f);
        GameObject gaint = Assert.Single(Spawned("GaintChopper"));
        GameObject bullet = Assert.Single(Spawned("PlayerBullet"));
        // The bullet is first placed on the chopper and then touched, and on the next frame it
        // must close the distance to it.
        bullet.transform.position = gaint.transform.position;
        Frames.Next();
        Touch(bullet);
        float distance = Vector3.Distance(bullet.transform.position, gaint.transform.position);
        Frames.Next();
        Assert.True(Vector3.Distance(bullet.transform.position, gaint.transform.position) < distance);
        Frames.Run(6);
        Assert.False(bullet);
        Assert.Equal(1, gaint.GetComponent<GaintChopper>().Health);
        Touch(Spawned("PlayerBullet")[0]);
        Frames.Run(3);
        Assert.False(gaint);
        GameObject left = Assert.Single(Spawned("PlayerBullet"));
        Frames.Run(3);
        Assert.Single(Spawned("PlayerBullet"));
        // The bullet left after the chopper dies stays put when touched, and the whole run must
        // log no "Error" line.
        Touch(left);
        Vector3 at = left.transform.position;
        Frames.Run(0.5f);
        Assert.Equal(at.ToString(), left.transform.position.ToString());
        Assert.DoesNotContain("Error", Log.ToString());
    }

    [Fact]
    public void CoinAndSkillZoneOnThePathAndTestSound()
    {
        Key(true);
        Key(false);
        Frames.Run(0.7f);
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.DoesNotContain(Frames.Objects, g => g.name == "Coin");
        Assert.True(View.PlayerAnimator.GetBool("BackFlip"));
        Object.FindObjectOfType<test>().PlaySound();
        Assert.Equal(1, Count("Sound One"));
    }

    [Fact]
    public void DeathShowsGameOverAndStopsTheObstaclesOnce()
    {
        Key(true);
        Key(false);
        Frames.Run(1);
        Hit();
        // PlayerPrefs was cleared, so this first score is also the best, and both texts show the
        // same number.
        int score = PlayerManager.Instance.GetScore();
        Assert.True(score > 0);
        Assert.True(View.GameOverUI.activeSelf);
        Assert.False(View.GameplayUI.activeSelf);
        Assert.Equal("Score " + score, View.GameOverUIScore.text);
        Assert.Equal("Best " + score, View.GameOverUIHighScore.text);
        // The 23 s span covers the laser and GaintChopper spawn times seen above, yet none of
        // these may appear once the run is over.
        Frames.Run(23);
        foreach (string name in new[] { "Chopper", "Laser", "MissileWarning", "GaintChopper" })
            Assert.Empty(Spawned(name));
        Hit();
        Assert.Equal(1, Count("Sound PlayerHit"));
        Assert.Equal("Score " + score, View.GameOverUIScore.text);
    }

    [Fact]
    public void SoundMutesWithItsIconAndHoldsAfterRestart()
    {
        // Muting must survive Restart; a muted source logs nothing, so no "Sound Web" line appears
        // until sound is turned back on.
        View.ToggleSound();
        Assert.True(View.BGMAudio.mute);
        Assert.Same(View.SoundOff, View.SoundIcon.sprite);
        Key(true);
        PlayerView view = Restart();
        Assert.True(view.BGMAudio.mute);
        Assert.Same(view.SoundOff, view.SoundIcon.sprite);
        Key(true);
        Assert.Equal(0, Count("Sound Web"));
        view.ToggleSound();
        Assert.False(view.BGMAudio.mute);
        Assert.Same(view.SoundOn, view.SoundIcon.sprite);
        Key(true);
        Assert.Equal(1, Count("Sound Web"));
    }

    [Fact]
    public void ShareAndRateSendThePlayStoreLink()
    {
        View.Share();
        Frames.Next();
        // The intent's calls appear inside the startActivity line because a Java object passed as
        // an argument prints as its class name followed by the calls made on it.
        string start = Assert.Single(Log.ToString().Split('\n'), l => l.Contains("startActivity"));
        foreach (string part in new[] { "ACTION_SEND", "text/plain", "EXTRA_SUBJECT, " + ActionsManager.Instance.ShareMessage, "EXTRA_TEXT, " + GameScene.PlayStoreLink })
            Assert.Contains(part, start);
        ActionsManager.Instance.RateUs();
        Assert.Equal(1, Count("OpenURL " + GameScene.PlayStoreLink));
    }

    [Fact]
    public void RestartKeepsTheBestAndTheThirdDeathShowsAnAd()
    {
        Key(true);
        Key(false);
        Frames.Run(1);
        Hit();
        int best = PlayerManager.Instance.GetHighScore();
        // The ad count is checked before each restart, so it is 0 after deaths 1 and 2 and 1 after
        // death 3; each later run is hit right after its press, and the best text keeps the first
        // run's value.
        for (int death = 2; death <= 3; death++)
        {
            Assert.Equal(0, Count("Advertisement shown"));
            PlayerView view = Restart();
            Assert.True(view.MenuUI.activeSelf);
            Assert.False(view.GameOverUI.activeSelf);
            Key(true);
            Hit();
            Assert.Equal("Best " + best, view.GameOverUIHighScore.text);
        }
        Assert.Equal(1, Count("Advertisement shown"));
        Assert.Single(Frames.Objects, g => g.GetComponent<ActionsManager>() != null);
    }

    [Fact]
    public void LeaderboardPostsAndShowsTheBestScore()
    {
        Key(true);
        Key(false);
        Frames.Run(1);
        Hit();
        // ReportScore stores only for an authenticated local user, and ShowLeaderboardUI logs one
        // line per board, so exactly one line must end with the high score.
        View.OnLeaderboardClick();
        string board = Assert.Single(Log.ToString().Split('\n'), l => l.StartsWith("Leaderboard "));
        Assert.EndsWith(": " + PlayerManager.Instance.GetHighScore(), board.Trim());
    }

    [Fact]
    public void CameraParallaxAndRoofFollowThePlayer()
    {
        CameraParallax parallax = Object.FindObjectOfType<CameraParallax>();
        Transform roof = Object.FindObjectOfType<RoofFollow>().transform;
        GameObject current = parallax.Current, next = parallax.Next;
        Key(true);
        Key(false);
        // After 1.5 s of flight, the camera stays at y 0 within 3 units of the player in x, and
        // the roof follows the player's x at y 15.
        Frames.Run(1.5f);
        Assert.Equal(0, Camera.main.transform.position.y);
        Assert.InRange(Camera.main.transform.position.x, View.transform.position.x - 3, View.transform.position.x + 3);
        Assert.Equal(15, roof.position.y);
        Assert.Equal(View.transform.position.x, roof.position.x);
        // Moving forward makes the old Next the Current, with the new Next 20 units ahead; flying
        // back at -30 for 1 s restores the first Current with Previous 20 units behind, each
        // compared to 3 decimals.
        Assert.Same(next, parallax.Current);
        Assert.Equal(parallax.Current.transform.position.x + 20, parallax.Next.transform.position.x, 3);
        View.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
        Frames.Run(1);
        Assert.Same(current, parallax.Current);
        Assert.Equal(parallax.Current.transform.position.x - 20, parallax.Previous.transform.position.x, 3);
    }

    [Fact]
    public void ObstacleDestroyerRemovesWhatTouchesIt()
    {
        Transform destroyer = Object.FindObjectOfType<ObstacleDestroyer>().transform;
        Object missile = Object.Instantiate(Resources.Load("Missile"), destroyer.position, Quaternion.identity);
        Frames.Next();
        Assert.False(missile);
    }

    [Fact]
    public void SumZeroAnswersWhetherAPairSumsToZero()
    {
        SumZero sumZero = Object.FindObjectOfType<SumZero>();
        // Expected output: {3, 1, -3} is True because 3 and -3 cancel, {1, 2} is False, {0} is
        // False because a lone zero has no partner, and {0, 0} is True.
        foreach (int[] a in new[] { new[] { 3, 1, -3 }, new[] { 1, 2 }, new[] { 0 }, new[] { 0, 0 } })
        {
            sumZero.a = a;
            sumZero.OnClick();
        }
        Assert.Equal("True False False True", string.Join(" ", Log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l == "True" || l == "False")));
    }
}
