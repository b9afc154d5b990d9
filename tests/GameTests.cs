/*
 * Drives the game without a device through xunit facts. Each fact resets the saved settings,
 * builds a fresh GameScene, and feeds it text commands such as wait, click, hit, tap, net, part
 * and message. It then checks printed lines, the Status string, and the state of components looked
 * up by object name. Console output goes into one StringWriter per test instance, and Run returns
 * only what was written during its own commands. Start must run before Run, Status or any lookup
 * that depends on the scene. Facts run one at a time because PlayerPrefs, Console.Out and
 * Engine.Objects are all static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job is run through the example's scene and commands, as a player on a device would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects every console write made while this instance is alive, including what the scene
    /// prints while it is being constructed.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Set only by Start, so Run and Status throw a NullReferenceException if a fact calls them
    /// first.
    /// </summary>
    GameScene game;

    public GameTests()
    {
        // xunit builds a new instance for each fact, so each fact points Console at its own
        // writer. Because Console.Out is global, parallel facts would write into each other's
        // writers, which is why parallel runs are disabled above.
        Console.SetOut(output);
    }

    /// <summary>A fresh start of the game with only these saved settings.</summary>
    void Start(params (string key, int value)[] saved)
    {
        // Clearing first stops keys from an earlier fact, or from an earlier Start in the same
        // fact, from leaking in.
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        // The scene is built after the prefs are written, so it sees them at construction. For
        // example, Start(("AudioStatus", 1)) leaves Manager muted before any command runs.
        game = new GameScene();
    }

    /// <summary>Runs the commands and returns all they printed, status lines included.</summary>
    string Run(params string[] commands)
    {
        // Records the buffer length before the commands run. The writer only grows, so
        // Substring(from) below yields exactly the new text, with each game.Run result on its own
        // line.
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) output.WriteLine(game.Run(command));
        return output.ToString().Substring(from);
    }

    /// <summary>
    /// Read again on every use, so it always reflects the state after the latest Run.
    /// </summary>
    string Status => game.Status();

    /// <summary>The active object of that name, else the first of that name.</summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? Engine.Objects.First(o => o.name == name);

    /// <summary>
    /// GetComponent may return null. A member access on a missing component then fails with a
    /// NullReferenceException rather than a clean assertion failure.
    /// </summary>
    static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

    /// <summary>
    /// Allows 3 seconds for the intro, then 1.2 after Play. The panel switch is shown below to land
    /// between 0.9 and 1.1 seconds after Play.
    /// </summary>
    void OpenLevelSelect() => Run("wait 3", "click Play", "wait 1.2");

    /// <summary>
    /// Compares trimmed whole lines, so a trailing carriage return does not matter, and a line that
    /// only contains the text does not count.
    /// </summary>
    static int Count(string text, string line) => text.Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void MainMenuIntroThundersThenShowsTitleAndPlay()
    {
        Start();
        // Pins the thunder to a window: nothing by 0.9 seconds, present by 1.35 seconds.
        Assert.DoesNotContain("[sound] Thunder", Run("wait 0.9"));
        string thunder = Run("wait 0.45");
        Assert.Contains("[sound] Thunder", thunder);
        Assert.Contains("[particles] Thunder1", thunder);
        Assert.Equal(0f, Get<Image>("Light").color.a);
        Assert.False(Find("Title").activeSelf);
        Run("wait 1.3");
        Assert.True(Find("Title").activeSelf);
        Assert.True(Find("Play").activeInHierarchy);
        // Only checks that the title has moved away from that spot, not where it ends up.
        Assert.NotEqual(new Vector3(0, 3, 0), Find("Title").transform.position);
        Run("wait 3");
        Assert.True(Get<Image>("Light").color.a <= 0);
    }

    [Fact]
    public void SoundOnOffIsSavedAndShownEverywhere()
    {
        Start();
        Run("click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("AudioStatus"));
        Assert.True(Get<AudioSource>("Manager").mute);
        Assert.True(Find("SoundOff").activeSelf);
        // The object name is used exactly as the scene spells it.
        Assert.False(Find("SoundOnParrent").activeSelf);
        Run("click Sound", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("AudioStatus"));
        Assert.False(Get<AudioSource>("Manager").mute);
        Assert.True(Find("SoundOnParrent").activeSelf);
        Assert.False(Find("SoundOff").activeSelf);
        Assert.True(Get<Image>("SoundOn").color.a < 1);

        // A second fresh start in the same fact, this time with sound saved as off.
        Start(("AudioStatus", 1));
        Assert.True(Get<AudioSource>("Manager").mute);
        Assert.True(Find("SoundOff").activeSelf);
        OpenLevelSelect();
        Assert.True(Find("SelectSoundOff").activeSelf);
        Assert.False(Find("SelectSoundOn").activeSelf);
        Run("click Level1", "wait 1");
        Assert.Equal("soundOff", Get<Image>("LevelSound").sprite.name);
        Run("click LevelSound");
        Assert.Equal(0, PlayerPrefs.GetInt("AudioStatus"));
        Assert.Equal("soundOn", Get<Image>("LevelSound").sprite.name);
        Assert.False(Get<AudioSource>("Manager").mute);
    }

    [Fact]
    public void PlayLightsTheButtonThenOpensLevelSelectAndQuickPlayOpensScene1()
    {
        Start();
        Run("wait 3", "click Play");
        Assert.Equal(1f, Get<Image>("PlayLight").color.a);
        Run("wait 0.9");
        Assert.StartsWith("panel 0 MainMenu", Status);
        Run("wait 0.2");
        // Together with the check at 0.9 seconds, this places the change to LevelSelect between
        // 0.9 and 1.1 seconds after Play.
        Assert.StartsWith("panel 1 LevelSelect", Status);

        Start();
        Run("click QuickPlay", "wait 1");
        Assert.StartsWith("panel 5 Scene1", Status);
        // Across these facts, the panel number and CurrentLevel agree: Scene1 is 5, Scene2 is 6,
        // Scene4 is 8, and level 15 gives CurrentLevel 19.
        Assert.Contains("CurrentLevel 5 ", Status);
    }

    [Fact]
    public void LevelSelectGridFollowsProgressAndPagesSwap()
    {
        Start(("cLevel", 3));
        OpenLevelSelect();
        // A saved cLevel of 3 marks levels 1 to 3 as played, level 4 as current and level 5 as
        // locked.
        Assert.Equal(new[] { "played", "played", "played", "current", "locked" },
            Enumerable.Range(1, 5).Select(i => Get<Image>("Level" + i).sprite.name));
        Assert.True(Find("Played3").activeSelf);
        Assert.True(Find("Current4").activeSelf);
        Assert.False(Find("Played4").activeSelf || Find("Played5").activeSelf || Find("Current5").activeSelf);
        // A locked level ignores the tap and the panel stays the same.
        Assert.Contains("Level5 does not take the tap", Run("click Level5"));
        Assert.StartsWith("panel 1 LevelSelect", Status);
        Assert.True(Find("Page1").activeSelf);
        Assert.True(Get<Button>("Next").interactable);
        Assert.False(Get<Button>("Prev").interactable);

        Run("click Next", "wait 3");
        Assert.True(Find("Page2").activeSelf);
        Assert.False(Find("Page1").activeSelf);
        Assert.False(Get<Button>("Next").interactable);
        // The disabled Next label is dimmed to half alpha.
        Assert.Equal(0.5f, Get<Text>("Next").color.a);
        Assert.True(Get<Button>("Prev").interactable);
        Run("click Prev", "wait 3");
        Assert.True(Find("Page1").activeSelf);
        Assert.False(Find("Page2").activeSelf);
        Assert.True(Get<Button>("Next").interactable);
    }

    [Fact]
    public void LevelSelectOpensOnThePageOfProgressAndCurrentLevel()
    {
        // Cases are (cLevel, CurrentLevel, expect page 2). With cLevel 12, a CurrentLevel of 1 or
        // 17 opens page 2 while 16 opens page 1. With cLevel 11, a CurrentLevel of 17 opens page
        // 1.
        foreach (var (cLevel, current, secondPage) in new[] { (12, 1, true), (12, 16, false), (12, 17, true), (11, 17, false) })
        {
            Start(("cLevel", cLevel), ("CurrentLevel", current));
            OpenLevelSelect();
            Assert.Equal(secondPage, Find("Page2").activeSelf);
            Assert.Equal(!secondPage, Find("Page1").activeSelf);
            Assert.Equal(!secondPage, Get<Button>("Next").interactable);
            Assert.Equal(secondPage, Get<Button>("Prev").interactable);
        }
    }

    [Fact]
    public void FirstThreeLevelsOpenOfflineOthersNeedTheNetwork()
    {
        Start(("cLevel", 5));
        OpenLevelSelect();
        // Level 3 opens with the network off, inside the 2-second wait.
        Run("net off", "click Level3", "wait 2");
        Assert.StartsWith("panel 7 Scene3", Status);
        Run("click Back", "wait 1.5");
        Assert.StartsWith("panel 1 LevelSelect", Status);
        Run("click Level4", "click Level4", "wait 1");
        // Offline, level 4 leads to the NoInternet panel instead of its scene.
        Assert.StartsWith("panel 21 NoInternet", Status);

        Start(("cLevel", 5));
        OpenLevelSelect();
        Run("net on", "click Level4", "wait 1");
        Assert.StartsWith("panel 8 Scene4", Status);
    }

    [Fact]
    public void CountdownEndsInGameOverAndRetryBringsTheLevelBack()
    {
        Start(("cLevel", 1));
        Run("click QuickPlay", "wait 1.4");
        // After 1.4 seconds the timer reads 30, and 1.1 seconds later it reads 29.
        Assert.Equal("30", Get<Text>("Timer").text);
        Run("wait 1.1");
        Assert.Equal("29", Get<Text>("Timer").text);
        // The skull is moved away from its start so the Retry check can show it being put back.
        Find("skull").transform.position = new Vector3(3, -2, 0);
        // The remaining 29 seconds run the countdown out, giving the scream, the interstitial ad
        // and GameOver.
        string end = Run("wait 29");
        Assert.Contains("[sound] HelpMe", end);
        Assert.Contains("[admob] interstitial shown", end);
        Assert.StartsWith("panel 2 GameOver", Status);

        Run("click Retry", "wait 1");
        Assert.StartsWith("panel 5 Scene1", Status);
        Assert.Equal(Find("skullStart").transform.position, Find("skull").transform.position);
        Assert.True(int.Parse(Get<Text>("Timer").text) >= 30);
    }

    [Fact]
    public void WinStopsTheCountdownBlocksResetAndBackAndNextLevelOpensTheNext()
    {
        Start(("cLevel", 1));
        Run("click QuickPlay", "wait 3", "hit skull Body");
        Assert.Contains("cLevel 1 ", Status);
        string timer = Get<Text>("Timer").text;
        // After a win, Reset and Back are ignored: the timer text is unchanged and the panel stays
        // on Scene1.
        Run("click Reset", "click Back", "wait 1");
        Assert.Equal(timer, Get<Text>("Timer").text);
        Assert.StartsWith("panel 5 Scene1", Status);
        Assert.Equal(RigidbodyConstraints2D.None, Get<Rigidbody2D>("skull").constraints);

        Run("click NextLevel", "wait 3", "hit skull Body");
        Assert.StartsWith("panel 6 Scene2", Status);
        // Winning level 2 raises cLevel from 1 to 2.
        Assert.Contains("cLevel 2 CurrentLevel 6 ", Status);
    }

    [Fact]
    public void NextLevelFromTheLastLevelOpensReviewAndOfflineOpensNoInternet()
    {
        Start(("cLevel", 14));
        OpenLevelSelect();
        Run("net on", "click Level15", "wait 3", "hit skull Body");
        Assert.Contains("cLevel 14 CurrentLevel 19 ", Status);
        Run("click NextLevel", "wait 1.5");
        // The pattern accepts either review panel, so which of the two opens is not fixed.
        Assert.Matches("^panel (20 Review1|22 Review2) ", Status);

        Start(("cLevel", 14));
        OpenLevelSelect();
        Run("net on", "click Level15", "wait 2", "click Review", "wait 1.5");
        Assert.Matches("^panel (20 Review1|22 Review2) ", Status);

        Start(("cLevel", 5));
        OpenLevelSelect();
        // Level 3 opened offline, but NextLevel from it still needs the network.
        Run("net off", "click Level3", "wait 2", "click NextLevel", "wait 1.5");
        Assert.StartsWith("panel 21 NoInternet", Status);
    }

    [Fact]
    public void ResetPutsPropsBackUnlessAHintTypes()
    {
        Start(("cLevel", 4));
        OpenLevelSelect();
        Run("net on", "click Level5", "wait 3");
        GameObject skull = Find("skull");
        skull.transform.position = new Vector3(3, -2, 0);
        skull.transform.rotation = Quaternion.Euler(0, 0, 40);
        Run("hit Boom Dummyscene5");
        Assert.False(Find("Dummyscene5").activeSelf);
        Run("click Reset");
        // Right after Reset the skull is frozen, and the 1-second wait that follows brings it back
        // and frees it again.
        Assert.NotEqual(RigidbodyConstraints2D.None, skull.GetComponent<Rigidbody2D>().constraints);
        string reset = Run("wait 1");
        Assert.Equal(Find("skullStart").transform.position, skull.transform.position);
        Assert.Equal(0f, skull.transform.rotation.z, 4);
        Assert.True(Find("Dummyscene5").activeSelf);
        Assert.Equal(RigidbodyConstraints2D.None, skull.GetComponent<Rigidbody2D>().constraints);
        // Resetting also sends the Hand animator its return trigger.
        Assert.Contains("[animator] Hand isReturn", reset);

        Start();
        Run("click QuickPlay", "wait 2.5");
        Find("skull").transform.position = new Vector3(3, -2, 0);
        Run("click Reset", "wait 1");
        // On the first level, Reset leaves the skull where it was placed.
        Assert.Equal(new Vector3(3, -2, 0), Find("skull").transform.position);
    }

    [Fact]
    public void BackAndMenuReturnToLevelSelect()
    {
        Start(("cLevel", 1));
        Run("click QuickPlay", "wait 2", "click Back", "wait 1.5");
        Assert.StartsWith("panel 1 LevelSelect", Status);
        Assert.Contains("CurrentLevel 1 ", Status);
        // 32 seconds is longer than the 30-second countdown, so the level ends in GameOver.
        Run("click Level1", "wait 32");
        Assert.StartsWith("panel 2 GameOver", Status);
        Run("click Menu", "wait 1.5");
        Assert.StartsWith("panel 1 LevelSelect", Status);
        Assert.Contains("CurrentLevel 1 ", Status);
    }

    [Fact]
    public void TutorialsTypeTheirHints()
    {
        Start();
        Run("click QuickPlay", "wait 3.9");
        // The hint strings begin with a space, and a cleared hint is a single space rather than
        // empty.
        Assert.Equal(" Please help me to \nfix my skull!", Get<Text>("SkullText").text);
        Run("wait 2.3");
        Assert.Equal(" Tap On It!", Get<Text>("Text1").text);
        Assert.Equal(" ", Get<Text>("SkullText").text);
        // The tutorial arrow is flipped through a negative scale on one axis: x for the first
        // arrow and y for the second.
        Assert.Equal(-0.57f, Find("Arrow1").transform.localScale.x, 3);
        Run("click TapTarget");
        Assert.Equal(RigidbodyConstraints2D.None, Get<Rigidbody2D>("Stone").constraints);
        Assert.Equal(" ", Get<Text>("Text1").text);
        Run("wait 3.5", "click TapTarget", "wait 3.5");
        Assert.Equal(" Tap On It!", Get<Text>("Text2").text);
        Assert.Equal(-0.57f, Find("Arrow2").transform.localScale.y, 3);

        Run("click Reset", "wait 4");
        Assert.Equal(" Please help me to \nfix my skull!", Get<Text>("SkullText").text);
        Assert.Equal(" ", Get<Text>("Text2").text);
        Run("wait 2", "click Back");
        Assert.Equal(" ", Get<Text>("Text1").text);
        // Leaving the level with Back clears the first hint and collapses its arrow to zero width.
        Assert.Equal(0f, Find("Arrow1").transform.localScale.x);

        foreach (int cLevel in new[] { 1, 2 })
        {
            Start(("cLevel", cLevel));
            OpenLevelSelect();
            Run("click Level2", "wait 3.5");
            // The level 2 hint is typed only while cLevel is 1. With cLevel 2 it stays blank.
            Assert.Equal(cLevel == 1 ? " Drop me on the body!" : " ", Get<Text>("HintText").text);
        }
    }

    [Fact]
    public void BannerShowsOnLevelsAndGameOverUnlessAdsAreOff()
    {
        Start(("cLevel", 1));
        Assert.Contains("[admob] banner defaultBanner shown", Run("click QuickPlay", "wait 1"));
        string over = Run("wait 31");
        Assert.StartsWith("panel 2 GameOver", Status);
        // Takes the last banner line in the output, which must report the banner as shown with its
        // unit.
        Assert.EndsWith("shown (banner-unit)", over.Split('\n').Last(l => l.Contains("banner defaultBanner")));
        Assert.Contains("[admob] banner defaultBanner removed", Run("click Menu", "wait 1.5"));

        // With isAdsHaunted set to 1, neither the banner nor the interstitial appears, even
        // through GameOver.
        Start(("cLevel", 1), ("isAdsHaunted", 1));
        string quiet = Run("click QuickPlay", "wait 32");
        Assert.StartsWith("panel 2 GameOver", Status);
        Assert.DoesNotContain("banner defaultBanner shown", quiet);
        Assert.DoesNotContain("interstitial shown", quiet);
    }

    [Fact]
    public void TransitionFlagsClearASecondAfterALevelShows()
    {
        Start(("cLevel", 1));
        // Two NextLevel clicks a second apart advance only to Scene2, but a third click a second
        // later reaches Scene3.
        Run("click QuickPlay", "wait 2", "click NextLevel", "wait 1", "click NextLevel", "wait 1");
        Assert.StartsWith("panel 6 Scene2", Status);
        Run("click NextLevel", "wait 1");
        Assert.StartsWith("panel 7 Scene3", Status);
    }

    [Fact]
    public void AnalyticsAreLoggedAtStartAndPushMessagesReported()
    {
        Start();
        // Reads the whole buffer rather than using Run, because these events are logged while
        // GameScene is being constructed.
        string start = output.ToString();
        foreach (string e in new[] { "login", "progress percent=0.4", "post_score score=42", "join_group group_id=spoon_welders",
            "level_up level=5 character=mrspoon hit_accuracy=3.14" })
        {
            // Appending NewLine makes each event's text end the line, so a longer event cannot
            // match by prefix.
            Assert.Contains("[firebase] event " + e + Environment.NewLine, start);
        }
        Assert.Contains("Logging a post-score event.", start);
        Assert.Contains("Received Registration Token: ", start);
        // A push message is passed in as key=value pairs and is expected to be echoed field by
        // field, along with its topic.
        string message = Run("message title=Hello body=World level=3");
        Assert.Contains("title: Hello", message);
        Assert.Contains("body: World", message);
        Assert.Contains("from: /topics/TestTopic", message);
        Assert.Contains("level: 3", message);
    }

    [Fact]
    public void PropsReactToTheirCollisionsAndTaps()
    {
        Start(("cLevel", 5));
        OpenLevelSelect();
        Run("net on", "click Level5", "wait 2");
        // Each repeated pair of hits must give exactly one animation and one sound.
        string hand = Run("hit Hand Dummyscene5", "hit Hand Dummyscene5", "hit Hand skull", "hit Hand skull");
        Assert.Equal(1, Count(hand, "[animator] Hand isDummy"));
        Assert.Equal(1, Count(hand, "[sound] EvilLaugh"));
        Assert.Equal(1, Count(hand, "[animator] Hand isSkull"));
        Assert.Equal(1, Count(hand, "[sound] Scream"));
        GameObject skull = Find("skull");
        Run("hit Boom Dummyscene5", "hit Boom skull");
        Assert.False(Find("Dummyscene5").activeSelf);
        Assert.False(skull.activeSelf);

        Run("click Back", "wait 1.5", "click Level6", "wait 2", "part ball CharactrScene6");
        // Setting a part on CharactrScene6 resizes its collider to this exact height.
        Assert.Equal(8.154341f, Get<BoxCollider2D>("CharactrScene6").size.y);

        Start();
        // The sound played is one of three character sounds, so the check allows any of them.
        Assert.Matches(@"\[sound\] Character[123]", Run("click QuickPlay", "wait 1", "tap Character"));

        // These two checks pin the boundary: points 3 apart fail the check at 9 and pass it at 10.
        Assert.False(GetDistance.CheckDistance(new Vector3(0, 0, 0), new Vector3(3, 0, 0), 9));
        Assert.True(GetDistance.CheckDistance(new Vector3(0, 0, 0), new Vector3(3, 0, 0), 10));
    }

    [Fact]
    public void BirdsShowTheFrameGameTimeSelects()
    {
        Start();
        Run("wait 0.5");
        // Ten frames a second cycling through 4 sprites. For example, at Time.time 0.5: (int)5 % 4
        // + 1 gives frame 2.
        int frame = (int)(Time.time * 10) % 4 + 1;
        Assert.Equal("bird1_" + frame, Get<Image>("Bird1").sprite.name);
        Assert.Equal("bird2_" + frame, Get<Image>("Bird2").sprite.name);
    }
}
