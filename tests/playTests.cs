using System;
using System.IO;
using pkflightdll;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// one test a job, played through the buttons as the example wires them
public class playTests
{
    [Fact]
    public void bootLoadsTheSavedGameAndFitsTheScreen()
    {
        // graphicQuality=0 is low.
        game.launch("firstTimeInTheGame=1 jumpHelpCompleted=1 coinCount=40 levelScore0=15 flipUnlocked3=1 jumpPower=3 flipSpeed=2 muteMusic=1 graphicQuality=0");
        gameData data = globalManager.pkGameData;
        Assert.Equal(40, data.stats.coinCount);
        Assert.Equal(15, data.levels[0].score);
        Assert.True(data.stats.flips[3].unlocked);
        Assert.False(data.stats.flips[4].unlocked);
        Assert.Equal(3, data.stats.jumpPower);
        Assert.Equal(2, data.stats.flipSpeed);
        // Index 2 is the music, the only source muteMusic silences.
        Assert.True(game.level.audioSources[2].GetComponent<AudioSource>().mute);
        Assert.False(game.level.audioSources[0].GetComponent<AudioSource>().mute);
        Assert.Equal(graphicQuality.low, data.gameSettings.glQuality);
        // Low quality turns the fog off.
        Assert.False(RenderSettings.fog);
        Assert.Equal("9/18", data.gameSettings.screenAspectRatio);
        Assert.Equal(2200, game.level.mainCanvasScaler.referenceResolution.x);
        // 1620 x 810 is the 2160 x 1080 screen at three quarters.
        Assert.Equal(1620, Screen.width);
        Assert.Equal(810, Screen.height);

        // a first launch picks the quality by the screen's width
        game.launch("", screenWidth: 1000);
        Assert.Equal(graphicQuality.low, globalManager.pkGameData.gameSettings.glQuality);
        game.launch("", screenWidth: 1400);
        Assert.Equal(graphicQuality.normal, globalManager.pkGameData.gameSettings.glQuality);
        // Normal is saved as 1.
        Assert.Equal(1, game.pref("graphicQuality"));
    }

    [Fact]
    public void hostAnswersAWaitWithNoNumberAndGoesOn()
    {
        game.launch();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // A wait with no number or a bad number must not stop the loop; quit ends Main.
        Console.SetIn(new StringReader("wait\nwait x\nscreen\nquit\n"));
        Console.SetOut(output);
        program.Main(new string[0]);
        // Restored before asserting, so a failure does not leave the console captured.
        Console.SetOut(console);
        Assert.Contains("commands: press NAME", output.ToString());
        Assert.Contains("gamePage:", output.ToString());
    }

    [Fact]
    public void matchStartsOnTheFirstPosition()
    {
        game.launch();
        Assert.Equal("left", game.hero.startDirection);
        Assert.Equal(-1f, game.hero.flipDirection);
        // setup's offsets from the start point (-30, 0) for a hero facing left on a right-hand position
        Assert.Equal(-30f - 0.1581f + 0.268f, game.hero.transform.position.x, 3);
        Assert.True(game.active("jump") && game.active("stance") && game.active("side") && game.active("first") && game.active("second") && game.active("pause"));
        // The flip buttons show only in the air.
        Assert.False(game.active("flip1") || game.active("flip2") || game.active("replay") || game.active("next"));
        // The launch counts one match.
        Assert.Equal(1, game.pref("stats_mathes"));

        // the camera frames the hero and the landing zone
        game.wait(1f);
        Vector3 pelvis = game.hero.transformPart[1].position;
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal(pelvis.x, camera.x, 1);
        Assert.Equal(pelvis.y + 1, camera.y, 1);
        // 29.9 - 23 is the gap from the start to the next position, so z = -12 - 6.9 = -18.9.
        Assert.Equal(-12 - (29.9f - 23), camera.z, 1);
    }

    [Fact]
    public void aFlipLandedInTheZoneScoresAndMovesOn()
    {
        game.launch();
        game.press("jump");
        game.wait(1f);
        game.release("jump");
        game.wait(0.4f);
        game.press("flip1");
        // The second flip is locked while the first is held and freed on release.
        Assert.False(game.level.twoFlipButton.interactable);
        game.wait(0.5f);
        game.release("flip1");
        Assert.True(game.level.twoFlipButton.interactable);
        game.wait(1f);
        Assert.Equal(1, game.get<int>(game.level, "currentLevelPosition"));
        int score = game.get<int>(game.level, "score");
        Assert.True(score > 0);
        Assert.Equal(score.ToString(), game.level.scoreText.text);
        Assert.StartsWith("<color=#FF6B6B>Landing</color> + ", game.level.jumpInfoText[0].text);
        Assert.Equal(1, game.pref("stats_jumps"));

        // the hero stands on the next position
        game.wait(1.5f);
        // Checked to the nearest unit.
        Assert.Equal(-23f, game.hero.transformPart[1].position.x, 0);
        Assert.True(game.active("replay"));

        // a flip held before the launch and let go just after it does not start
        game.launch();
        game.press("jump");
        game.wait(1f);
        game.press("flip1");
        game.release("jump");
        game.release("flip1");
        // Waits 0.3 s so a flip would have had time to begin.
        game.wait(0.3f);
        Assert.Equal(50, game.hero.currentFlip);
    }

    [Fact]
    public void aLandingOutsideTheZoneEndsTheRun()
    {
        game.launch();
        game.jump(0.6f, 0.05f, 0.3f);
        game.wait(3f);
        Assert.True(game.level.fallPage.activeSelf);
        Assert.Equal("Score: 0", game.level.endPage_scoreText.text);
        // A miss is not counted as a fall. Only a crash is, as in the next test.
        Assert.Equal(0, game.pref("stats_falls"));
    }

    [Fact]
    public void aCrashShowsTheFallPageAndSavesTheRun()
    {
        game.launch("jumpHelpCompleted=1 coinCount=5");
        game.landFirstJump();
        game.wait(3f);
        int score = game.get<int>(game.level, "score");
        // Adds a coin during the run, so the banked total differs from the saved 5.
        game.level.getCoin();

        // A short jump after a landing crashes.
        game.jump(0.3f, 0.05f, 0.2f);
        game.wait(3f);
        Assert.False(game.hero.gameObject.activeSelf);
        Assert.True(game.level.fallPage.activeSelf);
        Assert.Equal("Score: " + score, game.level.endPage_scoreText.text);
        // No best score was saved before, so this run's score becomes the best.
        Assert.Equal("Best score: " + score, game.level.endPage_bestScoreText.text);
        Assert.Equal(score, game.pref("levelScore0"));
        // 5 saved coins plus those taken in this run.
        int banked = 5 + game.get<int>(game.level, "coinCount");
        Assert.Equal(banked, game.pref("coinCount"));
        Assert.Equal(banked.ToString(), game.level.fallPage_coinText.text);
        Assert.Equal(1, game.pref("stats_falls"));
    }

    [Fact]
    public void aCoinTakenInFlightCounts()
    {
        game.launch();
        // Four units above the pelvis, in the path of the shortest jump.
        game.level.levelCoinObject.transform.position = game.hero.transformPart[1].position + new Vector3(0, 4, 0);
        game.press("jump");
        game.release("jump");
        game.wait(1f);
        Assert.Equal("1", game.level.coinCountText.text);
        Assert.False(game.level.levelCoinObject.gameObject.activeSelf);
        Assert.True(game.level.coinParticle.isPlaying);
    }

    [Fact]
    public void replayPlaysTheRecordedJumpThenGivesTheControlsBack()
    {
        game.launch();
        game.landFirstJump();
        game.wait(3f);
        game.click("replay");
        Transform pelvis = game.hero.transformPart[1];
        // The replay starts from the recorded jump's start point.
        Assert.Equal(-29.9f, pelvis.position.x, 1);
        Assert.False(game.active("jump") || game.active("pause"));
        float highest = 0;
        while (flipRecorder.instance.isShow)
        {
            game.wait(0.1f);
            if (pelvis != null && pelvis.position.y > highest) highest = pelvis.position.y;
        }
        // A height over 3 shows the jump was played rather than a standing hero.
        Assert.True(highest > 3);
        // One more step for the controls to come back.
        game.wait(0.1f);
        Assert.True(game.active("jump") && game.active("stance") && game.active("replay") && game.active("pause"));
        Assert.Equal(-23f, game.hero.transformPart[1].position.x, 0);
    }

    [Fact]
    public void stanceSideAndFlipChoiceButtons()
    {
        game.launch();
        game.click("stance");
        Assert.Equal("right", game.hero.startDirection);
        Assert.Equal(1f, game.hero.flipDirection);
        Assert.Equal("stanceRight", game.level.swapStanceButton.swapSpriteGraphics.sprite.name);
        game.click("stance");
        // A second click gives the hand stand, drawn as the stance sprite turned 180 degrees.
        Assert.True(game.hero.isHandStay);
        Assert.Equal(180f, game.level.swapStanceButton.swapSpriteGraphics.transform.localEulerAngles.z, 1);

        game.click("side");
        Assert.Equal(1f, game.hero.flipDirection);
        Assert.Equal("sideFront", game.level.swapFlipSideButton.swapSpriteGraphics.sprite.name);

        // flip 1 is the second button's, 3 to 5 are locked
        game.click("first");
        Assert.Equal("flip2", game.level.swapFirstFlipButton.swapSpriteGraphics.sprite.name);
        // flip2 wraps back to flip0.
        game.click("first");
        Assert.Equal("flip0", game.level.swapFirstFlipButton.swapSpriteGraphics.sprite.name);
        game.click("second");
        Assert.Equal("flip2", game.level.swapTwoFlipButton.swapSpriteGraphics.sprite.name);
        Assert.Equal(2, game.get<int>(game.level, "twoFlip"));

        // on the bar (free mode's third position) the stance toggles between 0 and 1
        game.launch(free: true);
        // Two steps reach position 2, the bar.
        game.click("next");
        game.click("next");
        game.click("stance");
        Assert.Equal(1, game.get<int>(game.level, "numberStance"));
        game.click("stance");
        Assert.Equal(0, game.get<int>(game.level, "numberStance"));
    }

    [Fact]
    public void pauseResumeRetryAndHome()
    {
        game.launch();
        AudioSource music = game.level.audioSources[2].GetComponent<AudioSource>();
        game.set(game.level, "coinCount", 12);
        game.click("pause");
        // Pause stops time. Resume gives back 1.25, the game's normal speed, not 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.True(game.level.pausePage.activeSelf);
        Assert.Equal("Score: 0", game.level.pausePage_scoreText.text);
        game.click("resume");
        Assert.Equal(1.25f, Time.timeScale);
        Assert.True(music.isPlaying);
        Assert.True(game.level.gamePage.activeSelf);

        game.landFirstJump();
        game.wait(3f);
        game.click("pause");
        game.click("retry");
        Assert.Equal("0", game.level.scoreText.text);
        Assert.Equal(0, game.get<int>(game.level, "currentLevelPosition"));
        Assert.Equal(-29.9f, game.hero.transformPart[1].position.x, 1);

        levelManager before = game.level;
        game.click("pause");
        // Retry cleared the 12 coins set above.
        Assert.Equal("0", game.level.pausePage_coinText.text);
        Assert.Equal(51.7f, game.level.pausePage_coinIcon.anchoredPosition.x, 1);
        game.click("home");
        game.wait(1f);
        Assert.NotNull(game.level);
        Assert.NotSame(before, game.level);
        // 1 at launch, 2 on retry, 3 on the scene loaded by home.
        Assert.Equal(3, game.pref("stats_mathes"));
    }

    [Fact]
    public void freeModeStepsThroughPositionsAndSpeedsWithoutScore()
    {
        game.launch(free: true);
        Assert.False(game.level.scoreText.gameObject.activeSelf);
        // Back from position 0 wraps to 3, and next from 3 wraps to 0: four positions.
        game.click("back");
        Assert.Equal(3, game.get<int>(game.level, "currentLevelPosition"));
        game.click("next");
        Assert.Equal(0, game.get<int>(game.level, "currentLevelPosition"));

        // Speed cycles x1, x0.75, x0.5, scaling 1.25 to 0.9375 and then 0.625.
        game.click("speed");
        Assert.Equal("x0.75", game.level.gameSpeedButText.text);
        Assert.Equal(1.25f * 0.75f, Time.timeScale);
        game.click("speed");
        Assert.Equal(1.25f * 0.5f, Time.timeScale);
        game.click("speed");
        Assert.Equal("x1", game.level.gameSpeedButText.text);
        Assert.Equal(1.25f, Time.timeScale);

        game.landFirstJump();
        game.wait(3f);
        // In free mode a landing neither scores nor moves on.
        Assert.Equal(0, game.get<int>(game.level, "score"));
        Assert.Equal(0, game.get<int>(game.level, "currentLevelPosition"));
    }

    [Fact]
    public void tutorialRunsToItsEndAndIsNotShownAgain()
    {
        // With no jumpHelpCompleted the tutorial runs.
        game.launch("");
        Text help = jumpHelper.instance.helpText;
        game.wait(1f);
        Assert.Equal("Press and hold", help.text);
        game.press("jump");
        game.wait(1.5f);
        Assert.Equal("Release to jump", help.text);
        // The tutorial stops time at each prompt until the next input.
        Assert.Equal(0f, Time.timeScale);
        game.release("jump");
        game.wait(0.6f);
        Assert.Equal(0f, Time.timeScale);
        game.press("flip1");
        game.wait(0.8f);
        Assert.Equal("Release to complete", help.text);
        game.release("flip1");
        game.wait(2f);
        Assert.Equal("Tutorial completed. Enjoy the game", help.text);
        Assert.Equal(1, game.pref("jumpHelpCompleted"));

        game.relaunch();
        Assert.False(game.level.inJumpHelp);
        Assert.True(jumpHelper.instance == null);
    }

    [Fact]
    public void tutorialMarksAJumpReleasedTooEarly()
    {
        game.launch("");
        game.wait(1f);
        game.press("jump");
        game.wait(0.3f);
        game.release("jump");
        // Released after 0.3 s, too early. The jump button is hidden and the text takes the fail
        // colour.
        Assert.True(jumpHelper.instance.dontRight);
        Assert.Equal(jumpHelper.instance.horizontalFailColor, jumpHelper.instance.helpText.color);
        Assert.False(game.active("jump"));
    }

    [Fact]
    public void rewardVideoGivesCoins()
    {
        game.launch("jumpHelpCompleted=1 coinCount=10");
        game.jump(0.6f, 0.05f, 0.3f);
        game.wait(3f);
        game.click("reward");
        // 10 saved coins plus 25 from the video = 35.
        Assert.Equal(35, game.pref("coinCount"));
        Assert.Equal("35", game.level.fallPage_coinText.text);
        Assert.False(game.active("reward"));
    }
}
