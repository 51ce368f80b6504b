using UnityEngine;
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
}
