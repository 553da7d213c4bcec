/*
 * Plays the game through the stub engine: each new test object loads scene 0 and runs one empty
 * frame, then each test holds keys for some 0.1-second frames with Play and checks position,
 * animator flags, sounds, coin text, portal and game-over panel. Scene objects, held keys,
 * Time.timeScale and Application.quit are static, and LoadScene rebuilds only the objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static UIManager ui => Object.FindObjectOfType<UIManager>();
    static GameManager gm => Object.FindObjectOfType<GameManager>();
    static GameObject[] coins => GameObject.FindGameObjectsWithTag("Coin");
    Player p = Load(0);

    static Player Load(int level)
    {
        SceneManager.LoadScene(level);
        // The empty frame also clears keys still held from an earlier test, so a first press in
        // the test counts as a key-down.
        return Play(1);
    }

    static Player Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
        return Object.FindObjectOfType<Player>(true);
    }

    bool Is(string state) => p.GetComponent<Animator>().GetBool(state);

    [Fact]
    public void Running()
    {
        // Speed 5 over 0.1-second frames moves 0.5 per D frame, so two frames give exactly x = 1.
        Play(2, KeyCode.D);
        Assert.True(p.transform.position.x == 1 && Is("Run"));
        Play(1, KeyCode.A);
        Play(1);
        Assert.False(p.transform.localScale.x > 0 || Is("Run"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void StepSoundFitsTheLevel(int level)
    {
        p = Load(level);
        Play(1, KeyCode.D);
        Assert.Equal((level == 0, level == 1), (p.leavesSound.isPlaying, p.snowSound.isPlaying));
    }

    [Fact]
    public void JumpingOnlyFromTheGround()
    {
        Play(1, KeyCode.Space);
        Play(1);
        Assert.True(p.jumpSound.isPlaying && p.transform.position.y > 1 && Is("Jump"));
        // This Space is a fresh press in mid-air and must not lift the player again; ten frames
        // later it must rest at y = 0.5 on the ground's top.
        Play(1, KeyCode.Space);
        Play(10);
        Assert.False(p.transform.position.y > 0.5f || Is("Jump"));
    }

    [Fact]
    public void CoinIsCountedOnceAndRemovedLater()
    {
        var coin = coins[0];
        // The coin at x = 2 is entered on the third frame, at x = 1.5; at x = 1 the boxes only
        // meet edge to edge, which Overlaps does not count.
        Play(3, KeyCode.D);
        Play(6);
        Assert.True(p.coinSound.isPlaying && coin.transform.localScale.x == 0 && gm.coinText.text == "Осталось монет: 1");
        Assert.Equal(coin, coins[0]);
        Play(1);
        Assert.NotEqual(coin, Assert.Single(coins));
    }

    [Fact]
    public void PortalOpensWithTheLastCoin()
    {
        Play(6, KeyCode.A);
        Assert.False(gm.portal.activeSelf || p.openPortalButton.activeSelf);
        // Twenty D frames go from -3 to 7, past both coins and short of the saw at 9; twenty A
        // frames return onto the portal and four more reach -5, off it.
        Play(20, KeyCode.D);
        Assert.True(gm.portal.activeSelf && gm.coinText.text == "Портал открыт");
        Play(20, KeyCode.A);
        Assert.True(p.openPortalButton.activeSelf);
        Play(4, KeyCode.A);
        Assert.False(p.openPortalButton.activeSelf);
    }

    [Fact]
    public void OpenPortalPassesTheLevelThenTheGame()
    {
        ui.OpenPortal();
        Play(2, KeyCode.D);
        Assert.Equal(("Вы прошли уровень", true, true, 0f), (ui.gameOverText.text, ui.nextLevelButton.interactable, ui.gameOverPanel.activeSelf, p.transform.position.x));
        ui.NextLevel();
        Play(1);
        ui.OpenPortal();
        Assert.Equal((1, "Вы прошли игру!", false), (ui.currentLevel, ui.gameOverText.text, ui.nextLevelButton.interactable));
    }

    [Fact]
    public void SawKillsThePlayer()
    {
        // The saw at x = 9 is first overlapped on the 17th D frame, at x = 8.5.
        Play(19, KeyCode.D);
        var saw = Object.FindObjectOfType<Saw>().transform;
        Assert.Equal(("Вы проиграли", false, false, 0f, 18f), (ui.gameOverText.text, ui.nextLevelButton.interactable, p.gameObject.activeSelf, Time.timeScale, saw.eulerAngles.z));
    }

    [Fact]
    public void RestartReloadsTheLevel()
    {
        Load(1);
        Play(19, KeyCode.D);
        ui.Restart();
        Play(1);
        Assert.Equal((1, 2, 1f), (ui.currentLevel, coins.Length, Time.timeScale));
    }

    [Fact]
    public void ExitQuits()
    {
        ui.Exit();
        Assert.True(Application.quit);
    }
}
