/*
 * Plays the example's scene through the same typed lines a player would, then checks what the
 * scene shows, what it plays and where its creatures stand. Every test gets a new Scene and one
 * first frame, so each script's Start has run before the test changes any timings. Play fails the
 * test on any line Do rejects. The small helpers read state by object name, Step forces one
 * creature forward frame by frame, and AssertKilledOnceBy checks a defeat and that nothing moves
 * on after it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene; step times drawn at random are set after Start where a test needs them.
public class GameTests
{
    Scene s = new Scene();
    DIMAS dimas => s.Get<DIMAS>("Dimas");
    Mokich mokich => s.Get<Mokich>("Mokich");
    door door => s.Get<door>("Door");

    /// <summary>
    /// Every test starts after one 0.02-second frame, which counts in the timings below: five
    /// seconds of waiting is then 5.02 seconds of play.
    /// </summary>
    public GameTests() => Play("wait 0.02");

    void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            // The line is the failure message, so a line Do cannot read names itself.
            Assert.True(s.Do(line), line);
        }
    }

    bool Shown(string name) => s.Find(name).activeSelf;
    bool Playing(string name) => s.Get<AudioSource>(name).isPlaying;
    bool Animator(string name, string parameter) => s.Get<Animator>(name).GetBool(parameter);
    string Text(string name) => s.Get<Text>(name).text;
    string Where(string name) => s.Find(name).transform.position.ToString();

    // Steps the creature on at once, the other one held back.
    void Step(dynamic creature, dynamic other, int steps)
    {
        // 1000 keeps the other creature still for the whole of this helper.
        other.MoveTime = 1000;
        for (int i = 0; i < steps; i++)
        {
            // Both timers are zeroed before every frame, so the creature is due to move on each
            // one.
            creature.MoveTime = creature.DoorTime = 0;
            Play("wait 0.02");
        }
    }

    void AssertKilledOnceBy(string creature, string killer)
    {
        Assert.Equal(killer, Text("DefeatPanel"));
        Assert.True(Shown("DefeatPanel") && Playing(creature) && !Playing("Ambient"));
        var clock = Text("Clock");
        // The tablet canvas must stay hidden over two frames after the death, not only the first.
        for (int i = 0; i < 2; i++)
        {
            Play("wait 0.02");
            Assert.False(Shown("TabletCanvas2"));
        }
        // The clock text must not change over two more seconds: after the death the clock stands
        // still.
        Play("wait 2");
        Assert.Equal(clock, Text("Clock"));
    }

    [Fact]
    public void TheClockRunsUntilTheNightIsWonAndThenNothingMoves()
    {
        dimas.MoveTime = mokich.MoveTime = 1000;
        Play("wait 5");
        Assert.Equal("5", Text("Clock"));
        // 5.02 plus 176 seconds passes the 180 seconds set on the clock.
        Play("wait 176");
        Assert.True(Shown("WinPanel") && Playing("WinSound") && s.Get<TimeCounter>("Clock").isTimeEnd);
        Assert.False(Playing("Ambient") || Playing("Fan"));
        // Even a short MoveTime after the win leaves both creatures at their first point.
        dimas.MoveTime = mokich.MoveTime = 20;
        Play("wait 40");
        Assert.Equal(0, dimas.currentPoint + mokich.currentPoint);
    }

    [Fact]
    public void DimasStepsFacingThePlayerAndADoorHeldShutSendsHimBack()
    {
        mokich.MoveTime = 1000;
        dimas.MoveTime = 20;
        Play("wait 19");
        Assert.Equal(0, dimas.currentPoint);
        // At 20 seconds, the MoveTime set above, Dimas has stepped to his second point.
        Play("wait 1");
        Assert.Equal("(6.00, 0.00, 14.00)", Where("Dimas"));
        // He faces the camera at (0, 1.5, 0). From (6, 0, 14) that direction is (-6, 1.5, -14),
        // about 15.3 long, which normalizes to (-0.39, 0.10, -0.91).
        Assert.Equal("(-0.39, 0.10, -0.91)", dimas.transform.forward.ToString());
        Step(dimas, mokich, 2);
        // Holding the door for the three seconds of TimeToDefend set in the scene sends Dimas back
        // to his first point.
        Play("press Door", "wait 3");
        Assert.Equal("(0.00, 0.00, 20.00)", Where("Dimas"));
    }

    [Fact]
    public void DimasKillsOnceFromTheOpenDoorAndAShortHoldDoesNotSendHimBack()
    {
        Step(dimas, mokich, 3);
        // Two seconds is short of TimeToDefend 3, so he stays at the door point, index 3.
        Play("press Door", "wait 2", "release", "wait 1");
        Assert.Equal(3, dimas.currentPoint);
        dimas.DoorTime = 19;
        Play("wait 20");
        AssertKilledOnceBy("Dimas", "тебя убил Жорик");
    }

    [Fact]
    public void TheLightHeldOnMokichSendsHimBack()
    {
        Step(mokich, dimas, 1);
        Play("press Mokich");
        Assert.True(Shown("Spotlight"));
        // Three seconds matches the ttd of 3 set on Mokich in the scene.
        Play("wait 3");
        Assert.Equal("(-14.00, 0.00, 10.00)", Where("Mokich"));
        Play("release");
        Assert.False(Shown("Spotlight"));
    }

    [Fact]
    public void MokichStepsOnInTheDarkAndKillsOnce()
    {
        Step(mokich, dimas, 1);
        mokich.DoorTime = 15;
        Play("wait 15");
        Assert.Equal(2, mokich.currentPoint);
        mokich.MoveTime = 14;
        Play("wait 15");
        AssertKilledOnceBy("Mokich", "тебя убил суперниндзя");
    }

    [Fact]
    public void SemaCheOpensTheDoorAndIsSentBackByHiding()
    {
        // SemaChe's MoveTime is 25, so 26 seconds is past his first move.
        Play("wait 26");
        Assert.True(Playing("Door"));
        Assert.Equal("(5.00, 0.00, 6.00)", Where("SemaChe"));
        // He faces the Player at (0, 1.5, 0). From (5, 0, 6) that direction is (-5, 1.5, -6),
        // about 7.95 long, which normalizes to (-0.63, 0.19, -0.75).
        Assert.Equal("(-0.63, 0.19, -0.75)", s.Find("SemaChe").transform.forward.ToString());
        Play("button Hide", "wait 25");
        Assert.Equal("(14.00, 0.00, 10.00)", Where("SemaChe"));
        Assert.False(door.IsOpen);
    }

    [Fact]
    public void SemaCheWalksOnWhenThePlayerIsNotHiding()
    {
        Play("wait 51");
        Assert.Equal(2, s.Get<SemaChe>("SemaChe").currentPoint);
        Assert.False(Playing("SemaChe"));
        Play("wait 25");
        Assert.True(Playing("SemaChe"));
    }

    [Fact]
    public void TheDoorIsShutWhileHeld()
    {
        Play("press Door");
        Assert.False(door.IsOpen || Animator("Door", "IsOpen"));
        Play("release");
        Assert.True(door.IsOpen && Animator("Door", "IsOpen"));
    }

    [Fact]
    public void WithoutPowerTheDoorStaysOpenAndWindingAddsNothing()
    {
        // 61 seconds is past the generator's 60, so the door has no power by the time it is
        // pressed.
        Play("wait 61", "press Door", "button Wind");
        Assert.True(door.IsOpen);
        Assert.True(s.Get<generator>("Generator").timetoloose < 0);
    }

    [Fact]
    public void TheGeneratorCountsDownAndWindingAddsASecond()
    {
        // Ten seconds takes the slider from 60 to 50, and one wind then adds 1.
        Play("wait 10");
        Assert.Equal(50, s.Get<Slider>("Generator").value);
        Play("button Wind");
        Assert.Equal(51, s.Get<Slider>("Generator").value);
        // 51 more seconds runs the remaining power out.
        Play("wait 51");
        Assert.False(door.IsPower);
    }

    [Fact]
    public void TheCameraButtonsMoveTheView()
    {
        var camera = s.Find("Camera").transform;
        foreach (var spot in new[] { "Cum1", "Cum2", "Cum3", "ExitCum" })
        {
            Play("button " + spot);
            var at = s.Find(spot == "ExitCum" ? "Office" : spot).transform;
            // Position and rotation are copied exactly from the spot, or from the office for
            // ExitCum.
            Assert.Equal((at.position, at.rotation), (camera.position, camera.rotation));
        }
        Play("button Look");
        Assert.True(Animator("Camera", "IsUp"));
    }

    [Fact]
    public void ThePlayerTurnsAndHides()
    {
        Play("button Turn", "button Hide");
        Assert.True(Animator("Player", "IsTurned") && Animator("Player", "IsHide2"));
        Play("button Turn", "button Hide");
        Assert.False(Animator("Player", "IsTurned") || Animator("Player", "IsHide2"));
    }

    [Fact]
    public void TheLaptopShowsCameraOne()
    {
        Assert.True(Shown("OfficeCanvas") && !Shown("CamerasCanvas"));
        Play("press Laptop", "release");
        Assert.Equal(Where("Cum1"), Where("Camera"));
        Assert.True(!Shown("OfficeCanvas") && Shown("CamerasCanvas"));
        Play("button CnvSwitch", "button CnvSwitch2");
        Assert.True(Shown("OfficeCanvas") && !Shown("CamerasCanvas"));
    }

    [Fact]
    public void TheTabletFlipsUpAndDown()
    {
        Play("press Tablet", "release");
        Assert.True(Animator("Tablet", "isUp") && Shown("Tablet2D1") && Shown("Tablet2D3"));
        Assert.False(Shown("TabletCanvas2") || Shown("TabletCanvas3") || s.Get<BoxCollider>("Tablet").enabled);
        Play("press Tablet", "release");
        Assert.False(Animator("Tablet", "isUp") || Shown("Tablet2D2"));
        Assert.True(Shown("TabletCanvas3") && s.Get<BoxCollider>("Tablet").enabled);
    }

    [Fact]
    public void RestartBringsBackTheNightAfterADeathWithoutPower()
    {
        dimas.MoveTime = mokich.MoveTime = 1000;
        // Past 60 seconds the power is already out before the deaths.
        Play("wait 61");
        Step(mokich, dimas, 1);
        Step(dimas, mokich, 4);
        Play("button Restart");
        Assert.Equal(0, dimas.currentPoint + mokich.currentPoint);
        Assert.Equal(60, s.Get<Slider>("Generator").value);
        Assert.False(Shown("DefeatPanel") || Playing("Dimas") || Playing("Mokich"));
        Assert.True(Playing("Ambient") && Shown("TabletCanvas2"));
        // After restart the clock counts from zero again and the door shuts once more.
        Play("wait 2", "press Door");
        Assert.Equal("2", Text("Clock"));
        Assert.False(door.IsOpen);
    }

    [Fact]
    public void TheEasterEggPlaysItsSound()
    {
        Play("press EasterEgg");
        Assert.True(Playing("EasterEgg"));
    }

    [Fact]
    public void MuteSilencesTheRadioForGood()
    {
        Play("press Radio");
        s.Get<AudioSource>("Radio").Play();
        Assert.False(Playing("Radio"));
    }

    [Fact]
    public void ThePotFollowsTheMouseWhileHeld()
    {
        Play("press Pot", "mouse 1 0");
        Assert.Equal("(1.00, 0.00, 2.90)", Where("Pot"));
        // After release no drag is sent, so moving the mouse leaves the pot where it was.
        Play("release", "mouse -1 0");
        Assert.Equal("(1.00, 0.00, 2.90)", Where("Pot"));
    }

    [Fact]
    public void EscapeAloneQuits()
    {
        Play("wait 1");
        Assert.False(s.quit);
        // A shorter frame step, so key Escape runs a single 0.01-second frame.
        s.Step = 0.01f;
        Play("key Escape");
        Assert.True(s.quit);
    }
}
