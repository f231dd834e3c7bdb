using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the rules the jobs rest on
public class ruleTests
{
    [Fact]
    public void successLandingChecksTheFootThenTheAngle()
    {
        // upright enough lands; a foot too steep or a body turned too far crashes
        (float tilt, bool lands)[] touchDowns = { (40, true), (47, false), (-40, false) };
        foreach ((float tilt, bool lands) in touchDowns)
        {
            game.launch();
            game.press("jump");
            game.release("jump");
            // Half a second in, the hero is in the air when the landing is forced.
            game.wait(0.5f);
            flipController hero = game.hero;
            hero.transformPart[1].rotation = Quaternion.AngleAxis(tilt, new Vector3(0, 0, 1)) * hero.basicQuaternion;
            // A fixed foot and ground height leave only the tilt to decide.
            hero.nameFoot = "rightFoot";
            hero.targetOnGroundY = 0;
            hero.successLanding();
            // A landing makes the body kinematic; a crash deactivates the hero.
            Assert.Equal(lands, hero.rigidbodyTaz.isKinematic);
            Assert.Equal(lands, hero.gameObject.activeSelf);
        }
    }

    [Fact]
    public void heroLandingZoneEdgesStanceChangesAndNarrowing()
    {
        game.launch();
        levelManager level = game.level;
        Vector3 zoneLeft = level.endLine0.position;

        // inside the zone, a double flip
        level.heroLanding(zoneLeft + new Vector3(0.5f, 0, 0), zoneLeft + new Vector3(0.6f, 0, 0), 2, 7, 0);
        Assert.Equal(1, game.get<int>(level, "currentLevelPosition"));
        Assert.Equal(1, game.pref("stats_doubleFlips"));
        Assert.Equal("<color=#FFC175>Double flip</color>", level.jumpInfoText[0].text);
        game.wait(2f);
        // Each success narrows the 2-wide zone: 1.9, then 1.8.
        Assert.Equal(2 * 0.95f, level.endLine1.position.x - level.endLine0.position.x, 3);

        // one foot off the zone, the other on it at the zone's height: a triple flip onto the bar's position
        zoneLeft = level.endLine0.position;
        // A foot 0.02 above the zone still counts as on it.
        level.heroLanding(zoneLeft + new Vector3(-0.5f, 0.02f, 0), zoneLeft + new Vector3(0.1f, 0, 0), 3, 7, 0);
        Assert.Equal(2, game.get<int>(level, "currentLevelPosition"));
        Assert.Equal(1, game.pref("stats_tripleFlips"));
        Assert.Equal("left", game.get<string>(level, "currentStartDirection"));
        game.wait(2f);
        Assert.Equal(2 * 0.9f, level.endLine1.position.x - level.endLine0.position.x, 3);

        // from the bar to a position of the same direction, then back to the first position of the other direction: the stance turns each time
        level.heroLanding(level.endLine0.position + new Vector3(0.4f, 0, 0), level.endLine0.position, 1, 7, 0);
        Assert.Equal("right", game.get<string>(level, "currentStartDirection"));
        game.wait(2f);
        Assert.Equal("right", game.hero.startDirection);
        Assert.Equal("stanceRight", level.swapStanceButton.swapSpriteGraphics.sprite.name);
        // A larger factor narrows the zone after this landing to 0.8.
        game.set(level, "strictRangeFactor", 0.3f);
        level.heroLanding(level.endLine0.position + new Vector3(0.4f, 0, 0), level.endLine0.position, 1, 7, 0);
        Assert.Equal(0, game.get<int>(level, "currentLevelPosition"));
        Assert.Equal("left", game.get<string>(level, "currentStartDirection"));
        game.wait(2f);
        Assert.Equal(0.8f, level.endLine1.position.x - level.endLine0.position.x, 3);

        // on the zone's edge with the other foot off it: a miss
        zoneLeft = level.endLine0.position;
        // Touching the edge alone, with the other foot off, is not enough.
        level.heroLanding(zoneLeft, zoneLeft - new Vector3(0.1f, 0, 0), 1, 7, 0);
        Assert.Equal(0, game.get<int>(level, "currentLevelPosition"));
        game.wait(2f);
        Assert.True(level.fallPage.activeSelf);
    }

    [Fact]
    public void recorderKeepsOnlyTheLastFramesWhileWaitingOnBarAndDontRotatePositions()
    {
        // position 0 is plain, 1 dontRotate, 2 the bar
        foreach (int position in new[] { 0, 1, 2 })
        {
            game.launch(free: true);
            for (int i = 0; i < position; i++) game.click("next");
            game.press("jump");
            game.wait(1.4f);
            int frames = game.get<int>(flipRecorder.instance, "frameCount");
            // After 1.4 s of waiting, position 0 keeps all its frames, while 1 and 2 trim theirs
            // below 60.
            Assert.Equal(position > 0, frames < 60);
            if (position == 0) continue;
            game.release("jump");
            game.wait(0.8f);
            // Once in the air, all frames are kept again.
            Assert.True(game.get<int>(flipRecorder.instance, "frameCount") > 60);
        }

        // a crash while waiting: its sounds and smoke move back with the kept frames, then drop out of them
        game.launch(free: true);
        game.click("next");
        game.press("jump");
        game.wait(1f);
        game.hero.ragdollOn();
        int crashFrame = game.get<int>(flipRecorder.instance, "frameCount");
        waitForResize();
        // A trim moves effect frames back by 30 with the kept frames.
        Assert.Equal(crashFrame - 30, game.get<int[]>(flipRecorder.instance, "audioEffectFrame")[0]);
        Assert.Equal(crashFrame - 30, game.get<int[]>(flipRecorder.instance, "smokeEffectFrame")[0]);
        waitForResize();
        // A second trim drops the crash's effects once their frames are gone.
        Assert.Equal(0, game.get<int>(flipRecorder.instance, "audioEffectRecorded"));
        Assert.Equal(0, game.get<int>(flipRecorder.instance, "smokeEffectRecorded"));
    }

    /// <summary>
    /// Steps until a step does not raise frameCount, which is when the recorder trims.
    /// </summary>
    static void waitForResize()
    {
        int frames;
        do
        {
            frames = game.get<int>(flipRecorder.instance, "frameCount");
            game.wait(0.01f);
        }
        while (game.get<int>(flipRecorder.instance, "frameCount") > frames);
    }
}
