/*
 * Drives the game through the same text lines a player would type into Program.Play, then checks
 * the components that Program keeps in its static fields. Each test begins with Load, which resets
 * the engine's static state and builds the chosen scene during its first frame. Positions and
 * frame counts are picked against the stub's square colliders and its fixed 0.02 s step, so a
 * test's key line decides on which frame an overlap first happens. Triggers fire only when a pair
 * starts touching, which is why a helper steps the hero away before touching the enemy again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine keeps static state, so the tests run one at a time (one class), each from a fresh load.
public class GameTests
{
    /// <summary>
    /// Clears every object and the static flags a previous test may have changed (time scale,
    /// pause, quit), so that each test starts from a freshly built scene.
    /// </summary>
    static void Load(string scene)
    {
        Engine.objects.Clear();
        Time.timeScale = 1;
        MenuPause.gameIsPaused = false;
        Application.hasQuit = false;
        Program.Start(scene);
    }

    static string Scene() => SceneManager.GetActiveScene().name;

    static string Gems() => Program.counter.nbrRubisText.text;

    /// <summary>
    /// Zero hp only takes effect once a frame has run, because the game's scripts react to it
    /// during their Update.
    /// </summary>
    static void Kill()
    {
        Program.hero.hp = 0;
        Program.Play("wait 1");
    }

    /// <summary>
    /// The first frame moves the hero off the enemy so that the pair stops touching; otherwise the
    /// second overlap would not count as a new trigger enter, and no damage would follow.
    /// </summary>
    static void TouchEnemy()
    {
        Program.hero.transform.position = new Vector3();
        Program.Play("wait 1");
        Program.hero.transform.position = Program.enemy.transform.position;
        Program.Play("wait 1");
    }

    [Fact]
    public void HeroMovesOnKeysAndOppositeKeysCancel()
    {
        Load("level 01");
        Program.Play("D 10");
        // 5 units a second times 10 frames of 0.02 s puts the hero at x = 1.0.
        Assert.Equal(Program.hero.moveSpeed * 10 * Time.fixedDeltaTime, Program.hero.transform.position.x, 3);
        Assert.Equal(true, Program.hero.animator.parameters["Move Right"]);
        Assert.Equal(true, Program.hero.animator.parameters["isMoving"]);
        Assert.Equal(3, Program.hero.animator.parameters["Direction"]);
        Program.Play("Z S 10");
        // Z and S held together cancel each other out, so y stays at 0.
        Assert.Equal(0, Program.hero.transform.position.y, 3);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuButtonsWork()
    {
        Load("level 01");
        Program.Play("Escape");
        Assert.True(Program.pause.pauseMenuUI.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Vector3 hero = Program.hero.transform.position, enemy = Program.enemy.transform.position;
        // While paused, timeScale 0 makes deltaTime 0 and skips FixedUpdate, so neither the hero
        // nor the enemy moves.
        Program.Play("D 10");
        Assert.Equal(hero, Program.hero.transform.position);
        Assert.Equal(enemy, Program.enemy.transform.position);
        Program.Play("Escape");
        Assert.False(Program.pause.pauseMenuUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Each button is tested from a freshly shown pause menu, because Click refuses a button
        // whose panel is hidden.
        Program.Play("Escape");
        Program.Play("resume");
        Assert.False(Program.pause.pauseMenuUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Program.Play("Escape");
        Program.Play("menu");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MainMenuPlaysAndQuits()
    {
        Load("Main Menu");
        Program.Play("play");
        Assert.Equal("level 01", Scene());
        Load("Main Menu");
        Program.Play("quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void CameraFollowsTheHero()
    {
        Load("level 01");
        Program.Play("Z D 10");
        Program.Play("wait 1");
        Vector3 h = Program.hero.transform.position;
        // The camera keeps the hero's x and y, with z at -1.
        Assert.Equal(new Vector3(h.x, h.y, -1), Program.cam.transform.position);
    }

    [Fact]
    public void EnemyPatrolsItsWaypointsInTurn()
    {
        Load("level 01");
        goombaMove e = Program.enemy;
        List<int> reached = new();
        // Up to 400 frames, recording each waypoint the enemy comes within 0.3 of, and skipping
        // repeats in a row, until four visits are seen. The expected order 0, 1, 2, 0 shows that
        // the patrol wraps around to the start.
        for (int f = 0; f < 400 && reached.Count < 4; f++)
        {
            Program.Play("wait 1");
            int i = Array.FindIndex(e.wayPoints, w => Vector3.Distance(w.position, e.transform.position) < 0.3f);
            if (i >= 0 && (reached.Count == 0 || reached[^1] != i))
            {
                reached.Add(i);
            }
        }
        Assert.Equal(new[] { 0, 1, 2, 0 }, reached);
    }

    [Fact]
    public void EnemyHurtsOncePerInvulnerableWindowAndTheSpriteBlinks()
    {
        Load("level 01");
        Link h = Program.hero;
        TouchEnemy();
        // One hit takes 20 off the starting 100 and makes the sprite transparent at once; eight
        // frames later it is opaque again.
        Assert.Equal(80, h.hp);
        Assert.True(h.isInvulnerable);
        Assert.Equal(0, h.sprite.color.a);
        Program.Play("wait 8");
        Assert.Equal(1, h.sprite.color.a);
        // A touch during the invulnerable window leaves hp unchanged; 150 more frames (3 s at 0.02
        // s each) end the window.
        TouchEnemy();
        Assert.Equal(80, h.hp);
        Program.Play("wait 150");
        Assert.False(h.isInvulnerable);
        Assert.Equal(1, h.sprite.color.a);
        TouchEnemy();
        Assert.Equal(60, h.hp);
    }

    [Fact]
    public void HealthBarFollowsHpInTheGradientsColour()
    {
        Load("level 01");
        Program.hero.hp = 40;
        Program.Play("wait 1");
        Assert.Equal(40, Program.bar.slider.value);
        // 40 of a maximum of 100 is 0.4 along the gradient, so red goes from 1 to 0.6 and green
        // from 0 to 0.4.
        Assert.Equal(new Color(0.6f, 0.4f, 0, 1), Program.bar.barre.color);
    }

    [Fact]
    public void GemsAreCountedOnceWhenTheHeroWalksOverThem()
    {
        Load("level 01");
        // The enemy sits on a gem for a frame without picking it up, so only the hero collects
        // gems.
        Program.enemy.transform.position = Program.gems[0].transform.position;
        Program.Play("wait 1");
        Assert.Equal("0", Gems());
        // After 15 frames the hero is at x = 1.5, and the gem at 2 overlaps because 0.5 is under
        // (1 + 0.5) / 2 = 0.75. After 20 more frames x = 3.5, which reaches the gem at 4.
        Program.Play("D 15");
        Assert.Equal("1", Gems());
        Assert.DoesNotContain(Program.gems[0].gameObject, Engine.objects);
        Program.Play("D 20");
        Assert.Equal("2", Gems());
    }

    [Fact]
    public void DeathZoneSendsOnlyTheHeroToTheRespawnTarget()
    {
        Load("level 01");
        // At y = -2.8 the hero is 1.2 from the zone at -4, which is under (1 + 1.5) / 2 = 1.25.
        // That happens on frame 28, and the hero is then sent to (-2, 0).
        Program.Play("S 28");
        Assert.Equal(new Vector3(-2, 0, 0), Program.hero.transform.position);
        Program.enemy.transform.position = Program.deathZone.transform.position;
        Program.Play("wait 1");
        Assert.True(Vector3.Distance(Program.deathZone.transform.position, Program.enemy.transform.position) < 0.1f);
    }

    [Fact]
    public void DeathHidesAndFreezesTheHeroAndShowsGameOver()
    {
        Load("level 01");
        Link h = Program.hero;
        Kill();
        Program.Play("D 10");
        Assert.False(h.sprite.enabled);
        // While dead, the hero neither moves nor shows; raising hp above zero brings back both.
        Assert.Equal(0, h.transform.position.x);
        Assert.True(Program.over.GameOver.activeSelf);
        Assert.All(Program.over.objects, g => Assert.False(g.activeSelf));
        h.hp = 10;
        Program.Play("D 10");
        Assert.True(h.sprite.enabled);
        Assert.True(h.transform.position.x > 0);
    }

    [Fact]
    public void GameOverRetriesTheLevelAndQuits()
    {
        Load("level 01");
        Program.Play("D 15");
        Kill();
        Program.Play("retry");
        Assert.Equal("level 01", Scene());
        // Retry rebuilds the level, so the hero and the HUD are made anew with full hp and no
        // gems.
        Assert.Equal(100, Program.hero.hp);
        Assert.Equal("0", Gems());
        Kill();
        Program.Play("quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void EndZoneCarriesTheHeroCameraAndHudToTheNextLevel()
    {
        Load("level 01");
        // The enemy on the end zone does not change the level, so only the hero triggers it.
        Program.enemy.transform.position = Program.end.transform.position;
        Program.Play("wait 2");
        Assert.Equal("level 01", Scene());
        Load("level 01");
        Link h = Program.hero;
        h.hp = 60;
        // 70 frames take the hero to x = 7.0, within 1.25 of the end zone at 8, after passing both
        // gems. The carried-over hero keeps its hp and its count of 2.
        Program.Play("D 70");
        Assert.Equal("level 02", Scene());
        Assert.Same(h, Program.hero);
        Assert.Equal(60, h.hp);
        Assert.Equal("2", Gems());
        // After the move, the carried objects belong to the new active scene.
        Assert.All(Program.cam.GetComponent<DontDestroyOnLoad>().objects, g => Assert.Same(SceneManager.GetActiveScene(), g.scene));
    }

    [Fact]
    public void FadeStartsBlackAndClearsByAThousandthAFrame()
    {
        Load("level 01");
        Image i = Program.fade.GetComponent<Image>();
        // The fade image starts opaque black. Ten frames later its alpha is 0.99, so it drops by
        // 0.001 a frame.
        Assert.Equal(new Color(0, 0, 0, 1), i.color);
        Program.Play("wait 10");
        Assert.Equal(0.99f, i.color.a, 3);
    }
}
