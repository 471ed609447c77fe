/*
 * Plays each feature through its scenes as a player would. Open loads a build index and runs one
 * frame. Do hands text commands such as click, slide, hold, wait, enter and exit to Program.Run,
 * and fails unless each returns an empty string. Until runs frames until a condition holds or its
 * time runs out. Each test starts from a cleared engine and its own PlayerPrefs file, which
 * RestartGame alone keeps, so saved values can be checked across a new start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, played through the scenes as a player would.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void MenuNavigation()
    {
        // Quit's confirmation hides the mode buttons that Play showed, and No must close it before
        // the other buttons are tried.
        Open(0);
        Do("click Play");
        Assert.True(Shown("Straight") && Shown("Spiral"));
        Do("click Quit");
        Assert.Equal("Are you sure?", Label("AreYouSureText"));
        Assert.False(Shown("Straight"));
        Do("click No");
        Assert.False(Shown("AreYouSure"));
        Do("click Settings");
        // Settings is checked through the menu camera's Animate float, which is 1 after Settings
        // and 0 after Back.
        Assert.Equal(1, Get<Animator>("MenuCamera").GetFloat("Animate"));
        Do("click Back");
        Assert.Equal(0, Get<Animator>("MenuCamera").GetFloat("Animate"));
        Do("click Controls");
        Assert.True(Shown("PanelControls") && Shown("LineControls"));
        Assert.False(Shown("PanelGame") || Shown("LineGame"));
        Do("click Game");
        Assert.True(Shown("PanelGame") && Shown("LineGame"));
        Assert.False(Shown("PanelControls") || Shown("LineControls"));
        Assert.True(Get<AudioSource>("ClickSFX").isPlaying);
        Do("click Quit", "click Yes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ChoosingAModeLoadsItAndStartsIt()
    {
        Open(0);
        Do("click Play", "click Straight");
        Assert.True(Shown("LoadingCamera") && Shown("LoadingText"));
        Assert.False(Shown("MenuCamera") || Shown("MenuCanvas"));
        List<string> shown = new List<string>();
        // One frame runs per pass while scene 0 is active. SceneManager raises progress by 0.3 a
        // frame up to 0.9, then loads. So the labels match progress 0, 0.3, 0.6 and 0.9 taken as
        // parts of 0.9: 0.3 / 0.9 shows 33 % and 0.6 / 0.9 shows 67 %.
        while (SceneManager.GetActiveScene().buildIndex == 0)
        {
            shown.Add(Label("LoadingText"));
            Engine.Frame();
        }
        Assert.Equal(new[] { "0 %", "33 %", "67 %", "100 %" }, shown);
        Assert.True(Get<CameraMovement>("GameManager").start);

        Do("click Home", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Single(Engine.Objects, o => o.name == "MenuSystem");
        Do("click Play", "click Spiral", "wait 0.2");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Shown("MainMenu"));
        Assert.True(Get<Player>("Player").distanceTraveled > 0);
    }

    [Fact]
    public void VolumesAreSetSavedAndBackOnTheNextStart()
    {
        Open(0);
        Do("slide MusicSlider 0.4", "slide SFXSlider 0.7");
        Assert.True(Get<AudioManager>("MenuManager").audioMixer.GetFloat("GameVolume", out float music) && music == 0.4f);
        Assert.True(Get<SFXAudio>("MenuManager").SFXMixer.GetFloat("SFXEffect", out float effects) && effects == 0.7f);

        RestartGame();
        Open(0);
        Assert.Equal(0.4f, Get<Slider>("MusicSlider").value);
        Assert.Equal(0.7f, Get<Slider>("SFXSlider").value);
        Assert.Equal(0.4f, Get<AudioSource>("Music").volume);
        Assert.Equal(0.7f, Get<AudioSource>("ClickSFX").volume);
        Assert.True(Get<AudioMusic>("MenuManager").audioMixer.GetFloat("GameVolume", out music) && music == 0.4f);
        Assert.True(Get<SFXAudio>("MenuManager").SFXMixer.GetFloat("SFXEffect", out effects) && effects == 0.7f);
    }

    /// <summary>
    /// Shadow level 0 gives 0 cascades and distance 0, level 1 gives 2 and 75, and level 2 gives 4
    /// and 500. Texture level 0 gives a master texture limit of 2, level 1 gives 1 and level 2
    /// gives 0.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, 0, 2)]
    [InlineData(1, 2, 75, 1, 1)]
    [InlineData(2, 4, 500, 2, 0)]
    public void SavedGraphicsOptionsAreAppliedAtStart(int shadows, int cascades, float distance, int textures, int limit)
    {
        PlayerPrefs.SetInt("Shadows", shadows);
        PlayerPrefs.SetInt("Textures", textures);
        Open(0);
        Assert.Equal(cascades, QualitySettings.shadowCascades);
        Assert.Equal(distance, QualitySettings.shadowDistance);
        Assert.Equal(limit, QualitySettings.masterTextureLimit);
    }

    [Fact]
    public void SettingsWindowResetsRatesOpensPagesAndQuits()
    {
        Open(0);
        PlayerPrefs.SetFloat("Distance", 50);
        Do("click ResetProgress");
        Assert.Equal(0, PlayerPrefs.GetFloat("Distance"));
        Do("click RateUs", "wait 0.02");
        Assert.Contains("play.google.com", Application.openedURL);
        Assert.Equal("StarRated", Get<Image>("RateUs").sprite.name);
        // Application.openedURL keeps only the latest address, so each social button is checked
        // right after its own click.
        foreach ((string button, string site) in new[] { ("Facebook", "facebook.com"), ("Twitter", "twitter.com"), ("YouTube", "youtube.com") })
        {
            Do("click " + button);
            Assert.Contains(site, Application.openedURL);
        }
        Do("click CloseGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuTunnelPiecesSlideAndJumpAheadInTurn()
    {
        // The menu tunnel slides 1.5 units a second, so the first piece is at z − 1.5 after 1 s.
        // By 7 s it has also been sent 2930 ahead, to z − 10.5 + 2930, and by 11 s the second
        // piece is beyond 1000.
        Open(0);
        Transform first = Any("MenuTunnel1").transform;
        float z = first.position.z;
        Do("wait 1");
        Assert.Equal(z - 1.5f, first.position.z, 2);
        Do("wait 6");
        Assert.Equal(z - 1.5f * 7 + 2930, first.position.z, 1);
        Do("wait 4");
        Assert.True(Any("MenuTunnel2").transform.position.z > 1000);
        // After a far longer wait the first piece must still end between −380 and 0, so the
        // sending ahead keeps repeating.
        Do("wait 1935");
        Assert.InRange(first.position.z, -380, 0);
    }

    [Fact]
    public void StraightRunMovesSteersRecyclesAndFlips()
    {
        PlayerPrefs.SetFloat("Distance", 5);
        StartStraight();
        CameraMovement run = Get<CameraMovement>("GameManager");
        float z = Camera.position.z;
        Do("wait 1");
        Assert.True(Camera.position.z > z);
        Assert.Matches(@"^Score \d+ m$", Label("Distance"));
        Assert.Matches(@"^\d+ m/s$", Label("Speed"));
        // A hold at x 100 for 0.5 s rolls the camera to a z angle between 300 and 359, a small
        // negative roll. A longer hold at x 1000 rolls it past zero to between 1 and 60.
        Do("hold 100 500 0.5");
        Assert.InRange(Camera.eulerAngles.z, 300, 359);
        Do("hold 1000 500 1");
        Assert.InRange(Camera.eulerAngles.z, 1, 60);

        Do("wait 2");
        Assert.True(Shown("NewRecordBanner"));
        z = Any("Tunnel1").transform.position.z;
        Do("exit Tunnel1End Player");
        Do("wait 0.02");
        Assert.Equal(z + 62.5f, Any("Tunnel1").transform.position.z);
        Do("wait 1");
        Assert.False(Shown("ControlHint"));
        Assert.True(Until(() => Any("Barrier1").transform.position.z > 10, 10));
        // Just past 50 units the speed is already 2.5, the value RuleTests expects for a distance
        // of 100.
        Assert.True(Until(() => run.totalDistance > 50, 30));
        Do("wait 0.02");
        Assert.Equal(2.5f, run.speed);

        // The tunnel's inner mesh is child 1 of child 0, and within 30 s it must take the second
        // material.
        MeshRenderer mesh = Any("Tunnel1").transform.GetChild(0).GetChild(1).GetComponent<MeshRenderer>();
        Assert.True(Until(() => mesh.material == Get<StraightTunnelTextures>("TunnelTextures").myMaterials[1], 30));
        // Rising above y 0.5 means the run has flipped with revertControls set. The hold at x 100
        // that gave 300 to 359 before now gives 1 to 60. Dropping below y 0 clears the flag.
        Assert.True(Until(() => Camera.position.y > 0.5f, 60));
        Assert.True(run.revertControls);
        Do("wait 1.5", "hold 100 500 0.2");
        Assert.InRange(Camera.eulerAngles.z, 1, 60);
        Assert.True(Until(() => Camera.position.y < 0, 60));
        Assert.False(run.revertControls);
    }

    [Fact]
    public void StraightCrashOffersARevivePlaysAdsInTurnAndEndsInGameOver()
    {
        StartStraight();
        CameraMovement run = Get<CameraMovement>("GameManager");
        Do("wait 5");
        // Hit waits until the fade shows Player again. The crash stops the run, shakes the camera
        // and saves a record above 5.
        Hit("Barrier1");
        Do("wait 0.1");
        Assert.True(Shown("RevivePanel") && run.cameraShake);
        Assert.False(run.start);
        float record = PlayerPrefs.GetFloat("Distance");
        Assert.True(record > 5);
        Do("wait 1");
        Assert.Equal("3 s", Label("ReviveNumber"));
        float z = Camera.position.z;
        // Continue prints which ad it showed and puts the camera 3 ahead of where it stopped. The
        // second Continue shows the other ad network, so the two take turns.
        Assert.Contains("Unity ad shown", Printed(() => Do("click Continue")));
        Assert.False(Shown("RevivePanel"));
        Assert.Equal(z + 3, Camera.position.z, 3);
        Do("wait 5");
        Hit("Barrier1");
        Do("wait 0.1");
        Assert.Contains("Google ad shown", Printed(() => Do("click Continue")));
        Do("wait 5");
        Hit("Barrier1");
        Do("wait 0.1", "click NotNow");
        Assert.True(Shown("GameOver"));
        Assert.Equal(1, Time.timeScale);

        // After Restart the countdown is left to run out. Game Over then stops time at 0, whereas
        // NotNow left it at 1.
        Do("click Restart", "wait 5");
        Hit("Barrier1");
        Do("wait 5.2");
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("RevivePanel"));
        Assert.Equal(0, Time.timeScale);
        record = PlayerPrefs.GetFloat("Distance");

        // The record survives a new start, and the HighScore label shows it in whole metres.
        RestartGame();
        Assert.Equal(record, PlayerPrefs.GetFloat("Distance"));
        StartStraight();
        Assert.Equal("high Score:" + (int)record + " m", Label("HighScore"));
    }

    [Fact]
    public void StraightPauseRestartHomeMenuAndTheirButtons()
    {
        StartStraight();
        CameraMovement run = Get<CameraMovement>("GameManager");
        Do("wait 1", "click Pause");
        float z = Camera.position.z;
        Do("wait 1");
        Assert.Equal(z, Camera.position.z);
        Do("click Resume", "wait 1");
        Assert.True(Camera.position.z > z);

        float speed = run.speed;
        // PillarUp adds 101 to speed. ResetBarriers turns Barrier1 a further 10 degrees about z
        // and hides the separate object named Barrier 2.
        Do("click PillarUp");
        Assert.Equal(speed + 101, run.speed);
        Transform barrier = Any("Barrier1").transform;
        Vector3 turned = (barrier.rotation * Quaternion.Euler(0, 0, 10)).eulerAngles;
        Do("click ResetBarriers");
        Assert.Equal(turned.z, barrier.eulerAngles.z, 3);
        Assert.False(Shown("Barrier 2"));

        // Restart puts the camera back at z −8.924, and a second later it has moved on.
        Do("wait 2", "click Restart");
        Assert.Equal(-8.924f, Camera.position.z, 3);
        Do("wait 1");
        Assert.True(run.restart && Camera.position.z > -8.9f);
        PlayerPrefs.SetFloat("Distance", 10);
        Do("click ResetProgress");
        Assert.Equal(0, PlayerPrefs.GetFloat("Distance"));
        Do("click Home", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Do("click Play", "click Straight", "wait 5");
        Hit("Barrier1");
        Do("wait 0.1", "click NotNow", "click Menu", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BreakingABarrierLeavesEightFlyingPiecesAndKeepsItOff()
    {
        StartStraight();
        // The contact hides Barrier 2 and puts a BrokenBarrier clone at its z, with exactly eight
        // pieces already moving. The barrier1 flag on BoxPlayer stays set, and the barrier is
        // still hidden a second later.
        Assert.True(Until(() => Shown("Barrier 2"), 40));
        Vector3 at = Any("Barrier 2").transform.position;
        Do("enter BoxPlayer Barrier 2", "wait 0.02");
        Assert.False(Shown("Barrier 2"));
        Transform broken = Any("BrokenBarrier(Clone)").transform;
        Assert.Equal(at.z, broken.position.z);
        Assert.Equal(8, Enumerable.Range(0, broken.childCount).Count(i => broken.GetChild(i).GetComponent<Rigidbody>().velocity.magnitude > 0));
        Assert.True(Get<BarrierBlast>("BoxPlayer").barrier1);
        Do("wait 1");
        Assert.False(Shown("Barrier 2"));
    }

    [Fact]
    public void SpiralRunGoesThroughPipesWithItsLabels()
    {
        // With a record of 3 the banner appears within 5 s, while the high score label keeps the 3
        // read at the start.
        PlayerPrefs.SetFloat("DistanceSpiral", 3);
        StartSpiral();
        Player player = Get<Player>("Player");
        Assert.False(Shown("MainMenu"));
        Do("wait 5");
        Assert.Matches(@"^\d+ m$", Label("DistanceLabel"));
        Assert.Matches(@"^[\d.]+ m/s$", Label("VelocityLabel"));
        Assert.True(player.velocity > 2);
        Assert.True(Shown("NewRecordBanner"));
        Assert.Equal("High Score: 3 m", Label("HighScoreLabel"));

        // Four pipes make up the system. The one in use sits at the system's local origin, and
        // within 10 s another takes its place.
        Transform system = Any("PipeSystem").transform;
        Assert.Equal(4, system.childCount);
        Pipe current = Enumerable.Range(0, 4).Select(i => system.GetChild(i).GetComponent<Pipe>()).First(p => p.transform.localPosition.magnitude == 0);
        Assert.True(Until(() => current.transform.localPosition.magnitude > 0, 10));
        for (int i = 0; i < 4; i++)
        {
            Assert.NotNull(system.GetChild(i).GetChild(0).GetComponent<PipeItem>());
        }

        float rotation = player.avatarRotation;
        // A 0.5 s hold at x 900 turns the avatar exactly 90 degrees, wrapped into 0 to 360.
        Do("hold 900 500 0.5");
        Assert.Equal((rotation + 90) % 360, player.avatarRotation, 2);
        Do("wait 26");
        Textures textures = Get<Textures>("Textures");
        Assert.Same(textures.swirlyTextures[1], textures.myMaterial.mainTexture);
    }

    [Fact]
    public void SpiralCrashOffersAReviveThenGameOverAndTheMenu()
    {
        StartSpiral();
        Player player = Get<Player>("Player");
        Do("wait 2", "enter Avatar " + Obstacle(), "wait 0.1");
        Assert.True(Shown("RevivePanel"));
        Assert.Equal(0, player.velocity);
        Assert.Contains("Unity ad shown", Printed(() => Do("click Continue")));
        float distance = player.distanceTraveled;
        Do("wait 1");
        Assert.True(player.distanceTraveled > distance);
        // A second after Continue, the velocity is more than 0.05 above the VelocityHistory pref.
        Assert.True(player.velocity > PlayerPrefs.GetFloat("VelocityHistory") + 0.05f);

        Do("enter Avatar " + Obstacle(), "wait 0.1", "click NotNow", "wait 0.1");
        Assert.True(Shown("GameOver"));
        // DistanceSpiral must round to distanceTraveled, and after Die the spiral menu shows that
        // distance in whole metres.
        Assert.Equal(player.distanceTraveled, (float)System.Math.Round(PlayerPrefs.GetFloat("DistanceSpiral")));
        Do("click Die");
        Assert.True(Shown("MainMenu"));
        Assert.Equal((int)player.distanceTraveled + " m", Label("MenuDistance"));
    }

    [Fact]
    public void CurveCameraPlaysCrashesAndAnswersItsButtons()
    {
        Open(3);
        CurveCameraMovement run = Get<CurveCameraMovement>("GameManager");
        Do("click Play", "wait 0.02");
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("FadeImage"));
        Assert.EndsWith(" Frame Per Seconds (FPS)", Label("FPS"));
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        // In scene 3 a crash goes straight to Game Over with camera shake, and Continue sets
        // continues.
        Do("wait 2", "enter Barrier1 Player", "wait 0.02");
        Assert.True(Shown("GameOver") && run.cameraShake);
        Do("click Continue");
        Assert.True(run.continues && !Shown("GameOver"));
        Do("wait 2", "enter Barrier1 Player", "wait 1", "click Restart");
        Assert.Equal(-8.924f, Camera.position.z, 3);
        Assert.True(run.restart);
        Hit("Barrier1");
        Do("wait 1", "click Menu", "click Play", "wait 0.02");
        // Menu then Play restarts from −8.924 and has moved 0.1 after 0.02 s, with no Game Over
        // left over.
        Assert.Equal(-8.924f + 0.1f, Camera.position.z, 3);
        Assert.False(run.gameOverToMainMenu || Shown("GameOver"));
        Assert.True(Until(() => Camera.position.y > 0.5f, 60));
        Assert.True(run.revertControls);
        Assert.True(Until(() => Camera.position.y < 0, 20));
        Do("click Home");
        // Home clears start, restart and continues, and ResetProgress here also clears the Rated
        // pref.
        Assert.False(run.start || run.restart || run.continues);
        Assert.True(Shown("Play"));
        PlayerPrefs.SetInt("Rated", 1);
        Do("click ResetProgress");
        Assert.Equal(0, PlayerPrefs.GetInt("Rated"));
        Do("click Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SampleCameraRunsLeapfrogsHoldsSteeringBackAndEnds()
    {
        // A record of 1000 can't be beaten here: there is no banner at the start, and Game Over
        // keeps both the ' 1000m' label and the pref.
        PlayerPrefs.SetFloat("Distance", 1000);
        Open(4);
        Assert.False(Shown("NewRecordBanner"));
        cameraMovementSample run = Get<cameraMovementSample>("GameManager");
        Do("click Play", "wait 3");
        Assert.Matches(@"^[\d.]+ m$", Label("Distance"));
        Assert.Matches(@"^[\d.]+ m/s$", Label("Speed"));
        // After 3 s the camera is 15 past the −9.639 that Restart returns to. A 3 s hold at x 100
        // then leaves its roll between 261 and 264.
        Assert.Equal(-9.639f + 15, Camera.position.z, 1);
        Assert.Equal(-4.199999f + 20, Any("Tunnel1").transform.position.z, 3);
        Assert.True(Any("Barrier1").transform.position.z > 0);
        Do("hold 100 500 3");
        Assert.InRange(Camera.eulerAngles.z, 261, 264);

        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Do("click Resume", "enter Barrier1 Player", "wait 0.02");
        Assert.True(Shown("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(" 1000m", Label("Record"));
        Assert.Equal(1000, PlayerPrefs.GetFloat("Distance"));
        Do("click Continue");
        Assert.True(run.continues && Time.timeScale == 1 && !Shown("GameOver"));
        Do("enter Barrier1 Player", "wait 0.02", "click Restart");
        Assert.True(run.restart);
        Assert.Equal(-9.639f, Camera.position.z, 3);
        Do("click Home", "wait 1");
        Assert.Equal(-9.639f, Camera.position.z, 3);
        Do("click Play", "enter Barrier1 Player", "wait 0.02", "click Menu", "click Play", "wait 0.02");
        Assert.Equal(-9.639f + 0.1f, Camera.position.z, 3);
        Assert.False(run.gameOverToMainMenu || Shown("GameOver"));
        Do("click Home");
        Assert.True(!run.start && Shown("Play"));
        Do("click Play");
        Assert.True(Until(() => run.totalDistance >= 150, 40));
        float z = Camera.position.z;
        Do("wait 1");
        Assert.True(Camera.position.z > z + 10);
        Do("click ResetProgress");
        Assert.Equal(0, PlayerPrefs.GetFloat("Distance"));
        Do("click Quit");
        Assert.True(Application.quitRequested);
    }

    /// <summary>
    /// Returns the name of the first active object with a PipeItem, used as the obstacle in enter
    /// commands.
    /// </summary>
    static string Obstacle()
    {
        return Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<PipeItem>() != null).name;
    }
}
