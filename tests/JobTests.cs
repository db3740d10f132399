/*
 * Each test starts from a fresh MainMenu and drives the game only through Game.Command strings,
 * then checks the returned screen text or the state of the engine and the scripts. Engine, Time,
 * PlayerPrefs and Game keep static state, so tests run one at a time, and values such as saved
 * prefs and Time.time carry from one test to the next. Helpers wait frame by frame for waste and
 * press K until the wanted bin shows, so a catch lands in a right or wrong bin by choice.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job in shared/JOBS.md, then the rules they rest on; each drives the example's scenes.</summary>
public class JobTests
{
    /// <summary>
    /// timeScale and quit are static and would otherwise carry over from the previous test; Start
    /// reloads MainMenu, dropping every object not kept by DontDestroyOnLoad.
    /// </summary>
    public JobTests()
    {
        Time.timeScale = 1f;
        Engine.quit = false;
        Game.Start();
    }

    /// <summary>
    /// Runs the commands in order and returns the screen after the last one.
    /// </summary>
    static string Run(params string[] commands) => commands.Select(Game.Command).ToList().Last();

    static int Count(string name) => Engine.objects.Count(o => o.name == name);

    static PlayerController Player() => Object.FindObjectOfType<PlayerController>();

    /// <summary>
    /// Single demands exactly one line with that label; for "high score: 10" and label "high score:
    /// " it gives "10".
    /// </summary>
    static string Line(string screen, string label) => screen.Split('\n').Single(l => l.StartsWith(label)).Substring(label.Length);

    static GameObject WaitForWaste()
    {
        while (Game.Oldest<EnemyBullet>() == null) Run("wait 0.1");
        return Game.Oldest<EnemyBullet>();
    }

    /// <summary>Turns the bins with K until the one shown is right or wrong for the oldest waste item, then catches it.</summary>
    static GameObject Catch(bool right)
    {
        GameObject waste = WaitForWaste();
        while ((Game.Shown().tag == waste.name) != right) Run("key K");
        Run("catch");
        return waste;
    }

    [Fact]
    public void MenuPanelsToggleWithTheButtonSound()
    {
        // Each button is clicked twice, showing then hiding its panel; both buton sounds must
        // still be present, as the two clicks take only 0.2 s.
        foreach (var (button, panel) in new[] { ("ChangeOptionState", "options panel"), ("ChangeCreditState", "credits panel"), ("ChangeHowToState", "how-to panel") })
        {
            int sounds = Count("buton");
            Assert.Contains(panel + ": shown", Run("click " + button));
            Assert.Contains(panel + ": hidden", Run("click " + button));
            Assert.Equal(sounds + 2, Count("buton"));
        }
    }

    [Fact]
    public void PlayLoadsInGame() => Assert.StartsWith("[InGame]", Run("click Play"));

    [Fact]
    public void QuitSaysChaoAndEnds()
    {
        // Debug.Log writes to standard error here, so capturing it shows the goodbye message.
        var log = new StringWriter();
        System.Console.SetError(log);
        Run("click QuitGame");
        Assert.Contains("Chao", log.ToString());
        Assert.True(Engine.quit);
    }

    [Fact]
    public void VolumeIsAppliedSavedAndRestored()
    {
        Run("slide 0.4");
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("VolumenAudio", 1f));
        // Resetting the volume shows that returning to MainMenu restores 0.4 from the saved pref.
        AudioListener.volume = 1f;
        Assert.Contains("volume slider: 0.4, AudioListener.volume: 0.4", Run("click Play", "click GameOver", "click MainMenu"));
    }

    [Fact]
    public void CollectorTurnsBothWays()
    {
        Run("click Play");
        // Ten frames right give 330 and twenty left give 30, thirty degrees either side of zero;
        // once Escape and one frame have paused the game, turning left changes nothing.
        Assert.Contains("angle: 330,", Run("right 10"));
        Assert.Contains("angle: 30,", Run("left 20"));
        Run("key Escape", "wait 0.1");
        Assert.Contains("angle: 30,", Run("left 10"));
    }

    [Fact]
    public void KCyclesTheBinsOneAtATime()
    {
        Run("click Play");
        foreach (string bin in new[] { "Usable", "NotUsable", "Organic" })
        {
            Assert.Contains("bin: " + bin + ",", Run("key K"));
            // Exactly one of the three bins is active after each press.
            Assert.Single(new[] { "Organic", "Usable", "NotUsable" }, tag => GameObject.FindGameObjectWithTag(tag) != null);
        }
    }

    [Fact]
    public void RightBinScoresAndWrongBinCostsHealth()
    {
        Run("click Play");
        GameObject waste = Catch(true);
        Assert.Equal("Score: 10", Player().scoreText.text);
        Assert.Equal(10, PlayerPrefs.GetInt("Score", 0));
        Assert.DoesNotContain(waste, Engine.objects);
        // A wrong catch leaves the score at 10 and costs one health point.
        Catch(false);
        Assert.Equal(10, Player().score);
        Assert.Equal(4, Player().currentHealth);
    }

    [Fact]
    public void MissedWasteCostsHealth()
    {
        Run("click Play");
        WaitForWaste();
        Run("miss");
        Assert.Equal(4, Player().currentHealth);
    }

    [Fact]
    public void FifthRightCatchChargesOneShot()
    {
        Run("click Play", "key Space");
        // Space with no charge fires nothing and plays shootNotReady.
        Assert.Equal(0, Count("Bullet"));
        Assert.Equal(1, Count("shootNotReady"));
        for (int i = 0; i < 5; i++) Catch(true);
        Assert.Equal("DISPARO DISPONIBLE", Player().shootText.text);
        Run("key Space");
        Assert.Equal(1, Count("Bullet"));
        // The charge is spent by one shot.
        Run("key Space");
        Assert.Equal(1, Count("Bullet"));
        Assert.Equal("Disparo no disponible", Player().shootText.text);
    }

    [Fact]
    public void EnemySweepsDropsWasteAndFallsAtTheThirdHit()
    {
        Run("click Play", "wait 0.1");
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        float start = enemy.transform.position.x;
        Assert.Single(Engine.objects, o => o.GetComponent<EnemyBullet>() != null);
        // One waste item after the first frame, still one after 2.8 s more, two after another 1.3
        // s, while the enemy moves right at a fixed height and later turns back.
        Run("wait 2.8");
        Assert.Single(Engine.objects, o => o.GetComponent<EnemyBullet>() != null);
        Run("wait 1.3");
        Assert.Equal(2, Engine.objects.Count(o => o.GetComponent<EnemyBullet>() != null));
        float far = enemy.transform.position.x;
        Assert.True(far > start);
        Assert.Equal(4f, enemy.transform.position.y);
        Run("wait 3");
        Assert.True(enemy.transform.position.x < far);
        // Three shots are made directly; each hit uses the oldest, and the third loads GameOver.
        for (int i = 0; i < 3; i++) Object.Instantiate(Player().bulletPrefab);
        Run("hit", "hit");
        Assert.Contains(enemy, Engine.objects);
        Assert.StartsWith("[GameOver]", Run("hit"));
    }

    [Fact]
    public void ShotsWasteAndSoundsExpire()
    {
        Run("click Play", "key Space");
        GameObject sound = Engine.objects.Single(o => o.name == "shootNotReady"), waste = Game.Oldest<EnemyBullet>();
        GameObject shot = Object.Instantiate(Player().bulletPrefab);
        // The waits add up, so each item is checked after all earlier waits as well as its own.
        foreach (var (item, alive) in new[] { (sound, "wait 0.5"), (shot, "wait 3"), (waste, "wait 4") })
        {
            Run(alive);
            Assert.Contains(item, Engine.objects);
            Run("wait 1");
            Assert.DoesNotContain(item, Engine.objects);
        }
    }

    [Fact]
    public void ThirdChargedShotWins()
    {
        Run("click Play");
        for (int shot = 1; shot <= 3; shot++)
        {
            // Five right catches charge one shot; the third shot ends the round.
            for (int i = 0; i < 5; i++) Catch(true);
            Assert.Equal(shot == 3 ? "[GameOver]" : "[InGame]", Run("key Space").Split('\n')[0]);
        }
    }

    [Fact]
    public void HealthDownToZeroLoses()
    {
        Run("click Play");
        for (int i = 0; i < 5; i++)
        {
            WaitForWaste();
            // The 2.1 s wait outlasts the two seconds in which damage is ignored, so each of the
            // five misses counts.
            Run("miss", "wait 2.1");
        }
        Assert.Equal("GameOver", Engine.scene);
    }

    [Fact]
    public void EscapeStopsTimeUntilPressedAgain()
    {
        Run("click Play", "wait 1");
        // The extra frame after Escape lets the pause show; then five seconds of waits move
        // neither Time.time nor the set of objects.
        Assert.Contains("pause panel: shown", Run("key Escape", "wait 0.1"));
        float time = Time.time;
        string[] items = Engine.objects.Select(o => o.name).ToArray();
        Run("wait 5");
        Assert.Equal(time, Time.time);
        Assert.Equal(items, Engine.objects.Select(o => o.name));
        Assert.Contains("pause panel: hidden", Run("key Escape"));
        Run("wait 1");
        Assert.True(Time.time > time);
    }

    [Fact]
    public void LeaderboardHoldsStillAndGoesBackToTheMenu()
    {
        // Saved prefs outlive a test, so the high score is cleared first.
        PlayerPrefs.SetInt("HighScore", 0);
        Run("click Play");
        Catch(true);
        string board = Run("click GameOver");
        Assert.Equal("10", Line(board, "last score: "));
        Assert.Equal("10", Line(board, "high score: "));
        Assert.Equal("10", Line(Run("wait 1"), "high score: "));
        Assert.StartsWith("[MainMenu]", Run("click MainMenu"));
        // A new round without a catch scores 0 while the high score stays.
        board = Run("click Play", "click GameOver");
        Assert.Equal("0", Line(board, "last score: "));
        Assert.Equal("10", Line(board, "high score: "));
    }

    [Fact]
    public void DamageIsIgnoredForTwoSecondsAfterAHit()
    {
        Run("click Play", "wait 4.5");
        Catch(false);
        // The miss comes within two seconds of the wrong catch, so health drops only once.
        Run("miss");
        Assert.Equal(4, Player().currentHealth);
        Run("wait 2.1");
        WaitForWaste();
        Run("miss");
        Assert.Equal(3, Player().currentHealth);
    }
}
