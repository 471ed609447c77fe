/*
 * Checks the numeric rules behind the played features. Each test writes a state field directly,
 * such as a distance, a velocity, a rotation or a texture timer, waits 0.02 s and compares the
 * result with what the rule gives. The tests cover speed bands, records, the revive countdown, the
 * pipe chain's geometry, pillar spin, texture timers and contact filtering. Current and
 * DegreesPerUnit turn positions and arc lengths into the pipe in use and its degrees.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: bands, records, the pipe chain and the contacts' tests.
/// </summary>
public class RuleTests : Play
{
    // The bands run while the run is stopped too, so a crash holds the distance still.
    [Theory]
    [InlineData(30, 1.5f, 45)]
    [InlineData(100, 2.5f, 55)]
    [InlineData(200, 2.8f, 65)]
    [InlineData(350, 3f, 65)]
    [InlineData(450, 3.2f, 75)]
    [InlineData(550, 3.6f, 75)]
    public void StraightSpeedAndBarrierSpinFollowTheDistanceBand(float distance, float speed, float spin)
    {
        // The crash freezes the run, so the distance written between two frames is what the next
        // band check reads. For example, 450 must give speed 3.2 and spin 75.
        StartStraight();
        CameraMovement run = Get<CameraMovement>("GameManager");
        Do("wait 5");
        Hit("Barrier1");
        Do("wait 0.02");
        run.totalDistance = distance;
        Do("wait 0.02");
        Assert.Equal(speed, run.speed);
        Assert.Equal(spin, run.rotateBarrier);
    }

    [Fact]
    public void AStraightCrashKeepsTheBetterRecord()
    {
        // A saved 100 beats the short run, so the pref and the ' 100m' label keep it and NewRecord
        // stays hidden.
        PlayerPrefs.SetFloat("Distance", 100);
        StartStraight();
        Do("wait 5");
        Hit("Barrier1");
        Do("wait 0.1", "click NotNow");
        Assert.Equal(100, PlayerPrefs.GetFloat("Distance"));
        Assert.Equal(" 100m", Label("Record"));
        Assert.False(Shown("NewRecord"));
    }

    [Fact]
    public void AWatchedVideoSkipsTheReviveOffer()
    {
        StartStraight();
        PlayerPrefs.SetInt("VideoWatched", 1);
        Do("wait 5");
        Hit("Barrier1");
        Do("wait 0.02");
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("RevivePanel"));
    }

    [Fact]
    public void TheSpiralCountdownEndsInGameOverWithTheRecordAndTimeStopped()
    {
        StartSpiral();
        Player player = Get<Player>("Player");
        Do("wait 2", "enter Avatar " + Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<PipeItem>() != null).name);
        // No button is pressed: after 5.2 s the countdown alone brings Game Over and stops time.
        Do("wait 5.2");
        Assert.True(Shown("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(player.distanceTraveled, (float)Math.Round(PlayerPrefs.GetFloat("DistanceSpiral")));
    }

    /// <summary>
    /// Below a band's cap the velocity grows by acceleration × step: 200 at 3.2 gives 3.2 + 0.075 ×
    /// step. The rows 150 at 2.8 and 50 at 3.2 sit at or past their caps and stay put.
    /// </summary>
    [Theory]
    [InlineData(50, 2f, 0.0625f)]
    [InlineData(200, 3.2f, 0.075f)]
    [InlineData(400, 3.7f, 0.1f)]
    [InlineData(700, 4.2f, 0.2f)]
    [InlineData(150, 2.8f, 0)]
    [InlineData(50, 3.2f, 0)]
    public void SpiralSpeedRisesByBandUpToEachCap(float distance, float velocity, float acceleration)
    {
        StartSpiral();
        Player player = Get<Player>("Player");
        player.distanceTraveled = distance;
        player.velocity = velocity;
        Do("wait 0.02");
        Assert.Equal(velocity + acceleration * Engine.step, player.velocity, 5);
    }

    [Fact]
    public void TheOvershootPastAPipeIsCarriedIntoTheNextPipesDegrees()
    {
        StartSpiral();
        Player player = Get<Player>("Player");
        Pipe current = Current();
        float worldRotation = player.worldRotation;
        // Stopping 0.01 degrees short of the end leaves 0.01 / DegreesPerUnit units. A radius of
        // 10 gives about 5.73 degrees per unit, so about 0.0017 units remain. The rest of the
        // frame's travel must reappear as degrees on the next pipe, and world rotation gains that
        // pipe's RelativeRotation modulo 360.
        float shortOfTheEnd = 0.01f / DegreesPerUnit(current);
        player.systemRotation = current.CurveAngle - 0.01f;
        Do("wait 0.02");
        Pipe next = Current();
        Assert.NotSame(current, next);
        float overshoot = player.systemRotation / DegreesPerUnit(next);
        float travelled = player.velocity * Engine.step;
        Assert.Equal(travelled - shortOfTheEnd, overshoot, 4);
        Assert.Equal((worldRotation + next.RelativeRotation) % 360, player.worldRotation, 3);
        Assert.Equal(-next.CurveRadius, Any("PipeSystem").transform.localPosition.y);
    }

    [Fact]
    public void EachPipeStartsWhereTheLastEndsWithItsAngleFromRadiusAndSegments()
    {
        StartSpiral();
        Transform system = Any("PipeSystem").transform;
        Pipe[] pipes = Enumerable.Range(0, system.childCount).Select(i => system.GetChild(i).GetComponent<Pipe>()).ToArray();
        Pipe pipe = Current();
        for (int i = 0; i < pipes.Length; i++)
        {
            Assert.InRange(pipe.CurveRadius, 4, 20);
            Assert.InRange(pipe.CurveSegmentCount, 4, 12);
            // A pipe's angle makes its arc as long as its segment count: radius 4 with 4 segments
            // gives 4 × 360 / (8π) ≈ 57.3 degrees. Relative rotations come in whole steps of 22.5
            // degrees.
            Assert.Equal(pipe.CurveSegmentCount * 360f / (2f * Mathf.PI * pipe.CurveRadius), pipe.CurveAngle, 3);
            Assert.Equal(0, pipe.RelativeRotation % (360f / 16));
            // The end is the point at height CurveRadius turned back by CurveAngle. The following
            // pipe is the one whose unturned point lies within 0.001 of it, and only the last pipe
            // walked may lack one.
            Vector3 end = pipe.transform.localPosition + pipe.transform.localRotation * Quaternion.Euler(0, 0, -pipe.CurveAngle) * new Vector3(0, pipe.CurveRadius, 0);
            Pipe last = pipe;
            pipe = pipes.FirstOrDefault(p => p != last && Vector3.Distance(end, p.transform.localPosition + p.transform.localRotation * new Vector3(0, p.CurveRadius, 0)) < 0.001f);
            Assert.True(pipe != null || i == pipes.Length - 1);
        }
    }

    [Theory]
    [InlineData(200, 0, 0)]
    [InlineData(400, 35, -35)]
    [InlineData(800, 50, -50)]
    [InlineData(1200, 55, -55)]
    [InlineData(2000, 70, -70)]
    public void PillarsSpinFasterWithDistance(float distance, float single, float three)
    {
        StartSpiral();
        Get<Player>("Player").distanceTraveled = distance;
        Transform singlePillar = Any("Pillar(Clone)").transform.GetChild(0);
        Transform threePillars = Any("ThreePillars(Clone)").transform.GetChild(0);
        Do("wait 0.02");
        Assert.Equal((single * Engine.step + 360) % 360, singlePillar.localEulerAngles.x, 3);
        Assert.Equal((three * Engine.step + 360) % 360, threePillars.localEulerAngles.x, 3);
    }

    [Theory]
    [InlineData(45, 1, 45.02f)]
    [InlineData(460, 15, 460.02f)]
    [InlineData(509.99f, 15, 0)]
    public void SpiralTextureChangesEvery30SecondsAndWraps(float repeat, int texture, float after)
    {
        StartSpiral();
        Textures textures = Get<Textures>("Textures");
        textures.repeat = repeat;
        Do("wait 0.02");
        Assert.Same(textures.swirlyTextures[texture], textures.myMaterial.mainTexture);
        Assert.Equal(after, textures.repeat, 3);
    }

    [Theory]
    [InlineData(45, 1, 45.02f)]
    [InlineData(65, 2, 65.02f)]
    [InlineData(119.99f, 3, 0)]
    public void StraightTunnelMaterialChangesEvery30SecondsAndWraps(float repeat, int material, float after)
    {
        StartStraight();
        StraightTunnelTextures textures = Get<StraightTunnelTextures>("TunnelTextures");
        textures.repeat = repeat;
        Do("wait 0.02");
        foreach (GameObject tunnel in textures.myTunnels)
        {
            Assert.Same(textures.myMaterials[material], tunnel.transform.GetChild(0).GetChild(1).GetComponent<MeshRenderer>().material);
        }
        Assert.Equal(after, textures.repeat, 3);
    }

    [Fact]
    public void ContactsFromOtherObjectsAreIgnored()
    {
        StartStraight();
        CameraMovement run = Get<CameraMovement>("GameManager");
        float z = Any("Tunnel1").transform.position.z;
        // These contacts come from objects other than the ones the game reacts to. None of them
        // stops the run, moves Tunnel1 or breaks Barrier1.
        Do("wait 5", "enter Barrier1 BoxPlayer", "exit Tunnel1End BoxPlayer", "enter BoxPlayer Barrier1", "wait 0.1");
        Assert.True(run.start);
        Assert.False(Shown("RevivePanel"));
        Assert.Equal(z, Any("Tunnel1").transform.position.z);
        Assert.True(Shown("Barrier1"));
        Assert.False(Get<BarrierBlast>("BoxPlayer").barrier1);
    }

    /// <summary>
    /// The pipe in use is the child of PipeSystem sitting at its local origin.
    /// </summary>
    static Pipe Current()
    {
        return Engine.Objects.Select(o => o.GetComponent<Pipe>()).First(p => p != null && p.transform.parent != null && p.transform.parent.name == "PipeSystem" && p.transform.localPosition.magnitude == 0);
    }

    static float DegreesPerUnit(Pipe pipe)
    {
        return 360f / (Mathf.PI * 2f * pipe.CurveRadius);
    }
}
