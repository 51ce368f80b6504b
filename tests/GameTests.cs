using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine keeps static state, so the tests run one at a time (one class), each from a fresh load.
public class GameTests
{
    static void Load(string scene)
    {
        Engine.objects.Clear();
        Time.timeScale = 1;
        MenuPause.gameIsPaused = false;
        Application.hasQuit = false;
        Program.Start(scene);
    }

    [Fact]
    public void HeroMovesOnKeysAndOppositeKeysCancel()
    {
        Load("level 01");
        Program.Play("D 10");
        Assert.Equal(Program.hero.moveSpeed * 10 * Time.fixedDeltaTime, Program.hero.transform.position.x, 3);
        Assert.Equal(true, Program.hero.animator.parameters["Move Right"]);
        Assert.Equal(true, Program.hero.animator.parameters["isMoving"]);
        Assert.Equal(3, Program.hero.animator.parameters["Direction"]);
        Program.Play("Z S 10");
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
        Program.Play("D 10");
        Assert.Equal(hero, Program.hero.transform.position);
        Assert.Equal(enemy, Program.enemy.transform.position);
        Program.Play("Escape");
        Assert.False(Program.pause.pauseMenuUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Program.Play("Escape");
        Program.Play("resume");
        Assert.False(Program.pause.pauseMenuUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Program.Play("Escape");
        Program.Play("menu");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }
}
