// The game's five scenes, as the engine would build them: the objects the scripts find by name or
// read in their fields, with the values an inspector would hold, and the buttons' listeners. Art
// (materials, textures, sprites) is blank placeholders.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Fills builder slots 0 to 4. This must happen before Program's first LoadScene, and the
    /// menu's Straight and Spiral buttons load scenes 1 and 2 through the same table.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders[0] = Menu;
        SceneManager.builders[1] = Straight;
        SceneManager.builders[2] = Spiral;
        SceneManager.builders[3] = Curve;
        SceneManager.builders[4] = Sample;
    }

    static void Menu()
    {
        // All ten menu scripts share one MenuManager object, and the fields below are set where an
        // inspector would set them.
        MenuSystem menuSystem = Add<MenuSystem>("MenuSystem");
        GameObject manager = new GameObject("MenuManager");
        MainMenuNew menu = manager.AddComponent<MainMenuNew>();
        LoadingScene loading = manager.AddComponent<LoadingScene>();
        LoadingSceneCurve loadingCurve = manager.AddComponent<LoadingSceneCurve>();
        SettingWindow settings = manager.AddComponent<SettingWindow>();
        Quit quit = manager.AddComponent<Quit>();
        AudioManager music = manager.AddComponent<AudioManager>();
        SFXAudio effects = manager.AddComponent<SFXAudio>();
        AudioMusic audioMusic = manager.AddComponent<AudioMusic>();
        SFXManager sfxManager = manager.AddComponent<SFXManager>();
        manager.AddComponent<CheckOptions>();

        Camera menuCamera = Add<Camera>("MenuCamera");
        menuCamera.transform.position = new Vector3(0, 0, -10);
        // The Animator added to the menu camera is the one MainMenuNew holds as CameraObject.
        menu.CameraObject = menuCamera.gameObject.AddComponent<Animator>();
        Camera loadingCamera = Add<Camera>("LoadingCamera");
        loadingCamera.gameObject.SetActive(false);

        // TunnelAnimation gets the menu camera and three tunnel objects placed far back along z.
        TunnelAnimation tunnels = Add<TunnelAnimation>("MenuTunnel");
        tunnels.camera = menuCamera;
        tunnels.tunnel1 = Make("MenuTunnel1", null, new Vector3(0, 0, -370));
        tunnels.tunnel2 = Make("MenuTunnel2", null, new Vector3(0, 0, -1385));
        tunnels.tunnel3 = Make("MenuTunnel3", null, new Vector3(0, 0, -1448));

        Canvas menuCanvas = Add<Canvas>("MenuCanvas");
        Transform ui = menuCanvas.transform;
        // One ClickSFX object serves as both menu.clickSFX and sfxManager.clickSFX.
        menu.clickSFX = Add<AudioSource>("ClickSFX", ui).gameObject;
        menu.clickSFX.AddComponent<CheckSFXVolume>();
        sfxManager.clickSFX = menu.clickSFX;
        menu.sliderSFX = Add<AudioSource>("SliderSFX", ui).gameObject;
        CheckMusicVolume musicSource = Add<CheckMusicVolume>("Music", ui);
        musicSource.gameObject.AddComponent<AudioSource>();

        // Button adds its listeners in order, so each of these buttons runs its menu action first
        // and the click sound after it.
        Button("Play", ui, menu.PlayCampaign, menu.PlayClick);
        Button straight = Button("Straight", ui, () => loading.LoadScene(1), menu.PlayClick);
        Button spiral = Button("Spiral", ui, () => loadingCurve.LoadSceneCurve(2), menu.PlayClick);
        menu.straightButton = straight.gameObject;
        menu.swirlyButton = spiral.gameObject;
        // Straight and Spiral start inactive, and GameObject.Find skips inactive objects, so
        // Program's click reaches them only after a script activates them.
        straight.gameObject.SetActive(false);
        spiral.gameObject.SetActive(false);
        Button("Quit", ui, menu.AreYouSure, menu.PlayClick);
        menu.areYouSure = Make("AreYouSure", ui);
        Label("AreYouSureText", menu.areYouSure.transform, "Are you sure?");
        // Yes is the only menu button without PlayClick.
        Button("Yes", menu.areYouSure.transform, menu.Yes);
        Button("No", menu.areYouSure.transform, menu.No, menu.PlayClick);
        // The panel's text and buttons are added before it is hidden; hiding the parent hides them
        // in the hierarchy too.
        menu.areYouSure.SetActive(false);
        Button("Settings", ui, menu.Position2, menu.PlayClick);
        Button("Back", ui, menu.Position1, menu.PlayClick);
        Button("Game", ui, menu.GamePanel, menu.PlayClick);
        Button("Controls", ui, menu.ControlsPanel, menu.PlayClick);
        menu.lineGame = Make("LineGame", ui);
        menu.lineControls = Make("LineControls", ui);
        // Only the Game line and panel start visible; the controls line and panel start hidden.
        menu.lineControls.SetActive(false);
        menu.PanelControls = Make("PanelControls", ui);
        Label("ControlsText", menu.PanelControls.transform, "Hold the left or right half of the screen to steer");
        menu.PanelControls.SetActive(false);
        menu.PanelGame = Make("PanelGame", ui);
        Transform game = menu.PanelGame.transform;

        AudioMixer gameMixer = new AudioMixer();
        // Music, audioMusic and sfxManager share one mixer, and the effects script gets a separate
        // one.
        music.audioMixer = audioMusic.audioMixer = sfxManager.audioMixer = gameMixer;
        effects.SFXMixer = new AudioMixer();
        music.volSlider = Add<Slider>("MusicSlider", game);
        // A music slider change runs three listeners in order: the mixer volume, the Music
        // source's UpdateVolume, then the slide sound. The SFX slider below does the same with its
        // own scripts.
        music.volSlider.onValueChanged.AddListener(music.MusicVolume);
        music.volSlider.onValueChanged.AddListener(v => musicSource.UpdateVolume());
        music.volSlider.onValueChanged.AddListener(v => menu.slideClick());
        effects.volSliderSFX = Add<Slider>("SFXSlider", game);
        effects.volSliderSFX.onValueChanged.AddListener(effects.MusicVolume);
        effects.volSliderSFX.onValueChanged.AddListener(v => menu.clickSFX.GetComponent<CheckSFXVolume>().UpdateVolume());
        effects.volSliderSFX.onValueChanged.AddListener(v => menu.slideClick());
        Button("ResetProgress", game, settings.resetProgress);
        // settings gets the RateUs button, which carries an Image, and a sprite named StarRated.
        settings.RateUs = Button("RateUs", game, settings.rateUsGooglePlay);
        settings.RateUs.gameObject.AddComponent<Image>();
        settings.starRated = new Sprite { name = "StarRated" };
        Button("Facebook", game, settings.likeUsFacebook);
        Button("Twitter", game, settings.followUsTwitter);
        Button("YouTube", game, settings.youtubeChannel);
        Button("CloseGame", game, quit.CloseApplication);

        Canvas loadingCanvas = Add<Canvas>("LoadingCanvas");
        GameObject loadingScreen = Make("LoadingScreen", loadingCanvas.transform);
        // LoadingScene and LoadingSceneCurve share one screen, text and slider, so either loader
        // shows the same objects; the canvas and the screen both start hidden.
        loading.loadingScene = loadingCurve.loadingScene = loadingScreen;
        loading.loadingText = loadingCurve.loadingText = Label("LoadingText", loadingScreen.transform);
        loading.loadingSlider = loadingCurve.loadingSlider = Add<Slider>("LoadingSlider", loadingScreen.transform);
        loadingScreen.SetActive(false);
        loadingCanvas.gameObject.SetActive(false);

        // MenuSystemAssignment is given the two run buttons and both the camera and canvas pairs.
        MenuSystemAssignment assignment = Add<MenuSystemAssignment>("MenuSystemAssignment");
        assignment.straight = straight;
        assignment.spiral = spiral;
        assignment.menuCamera = menuCamera;
        assignment.loadingCamera = loadingCamera;
        assignment.menuCanvas = menuCanvas;
        assignment.loadingCanvas = loadingCanvas;
    }

    static void Straight()
    {
        // The runner, Odometer and BoxPlayer are children of the camera, so they keep their local
        // offsets while it moves.
        CameraMovement run = Add<CameraMovement>("GameManager");
        Camera camera = Add<Camera>("Main Camera");
        run.camera = camera;
        camera.transform.position = new Vector3(-0.012f, -0.338f, -8.924f);
        run.player = Runner(camera.transform);
        run.Odometer = Make("Odometer", camera.transform);
        BarrierBlast blast = Blast(camera.transform);
        blast.transform.localPosition = new Vector3(0, 0, 1);

        // Each tunnel gets the same x and y and its own z from this table. Its end object sits 6
        // units ahead locally and carries a Collider and a Colliders script that points back to
        // run.
        float[] tunnelZ = { 0f, -0.89f, 11.52f, 24.17f, 36.68f };
        GameObject[] tunnels = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            tunnels[i] = Make("Tunnel" + (i + 1), null, new Vector3(-0.007108109f, 0.2146369f, tunnelZ[i]));
            Transform model = Make("Model", tunnels[i].transform).transform;
            Make("Frame", model);
            Make("Mesh", model).AddComponent<MeshRenderer>();
            GameObject end = Make("Tunnel" + (i + 1) + "End", tunnels[i].transform, new Vector3(0, 0, 6));
            end.AddComponent<Collider>();
            end.AddComponent<Colliders>().cameraMovement = run;
        }
        run.tunnel1 = tunnels[0];
        run.tunnel2 = tunnels[1];
        run.tunnel3 = tunnels[2];
        run.tunnel4 = tunnels[3];
        run.tunnel5 = tunnels[4];
        StraightTunnelTextures textures = Add<StraightTunnelTextures>("TunnelTextures");
        textures.camMovPlayer = run;
        // Only the first three tunnels go to the texture script, along with four materials,
        // TunnelMaterial0 to TunnelMaterial3.
        textures.myTunnels.AddRange(new[] { tunnels[0], tunnels[1], tunnels[2] });
        for (int i = 0; i < 4; i++)
        {
            textures.myMaterials.Add(new Material { name = "TunnelMaterial" + i });
        }

        // Straight puts the second barrier at y -0.33 and Curve puts it at y 0.338; both put the
        // fourth at z 16.61.
        GameObject[] barriers = Barriers(new Vector3(0, -0.33f, 4.030001f), new Vector3(0, 0, 16.61f));
        run.barrier1 = barriers[0];
        run.barrier2 = barriers[1];
        run.barrier3 = barriers[2];
        run.barrier4 = barriers[3];
        run.barrier5 = barriers[4];
        // Indices 1 and 3 are the objects named "Barrier 2" and "Barrier 4", so barrTouched1
        // watches Barrier 2, the one tagged TheCollider.
        run.barrTouched1 = barriers[1].GetComponent<BarrierTouched>();
        run.barrTouched3 = barriers[3].GetComponent<BarrierTouched>();

        Transform hud = Add<Canvas>("HUD").transform;
        Label("Distance", hud);
        run.velocityText = Label("Speed", hud);
        run.highScore = Label("HighScore", hud);
        run.newRecordBrokenGamePlay = Banner(hud);
        run.controlInformation = Make("ControlHint", hud);
        Label("ControlHintText", run.controlInformation.transform, "Hold the left or right half of the screen to steer");
        // The Pause button also gets the Animator that run holds as pausedButtonAnimator.
        run.pausedButton = Button("Pause", hud, run.Paused);
        Button("ResetBarriers", hud, run.ResetLowerTunnelBarriers);
        Button("PillarUp", hud, run.PillarUp);
        run.fadeImage = Add<RawImage>("FadeImage", hud);
        // The fade image starts hidden.
        run.fadeImage.gameObject.SetActive(false);

        GameObject pause = Make("PausePanel", hud);
        run.pausedPanelAnimator = pause.AddComponent<Animator>();
        run.pausedButtonAnimator = run.pausedButton.gameObject.AddComponent<Animator>();
        Button("Resume", pause.transform, run.Resume);
        Button("Restart", pause.transform, run.Restart);
        Button("Home", pause.transform, run.Home);
        Button("ResetProgress", pause.transform, run.resetProgress);

        // The revive panel holds an Animator, a number label, a ring image and the Continue and
        // NotNow buttons, and starts hidden.
        run.revivePanel = Make("RevivePanel", hud);
        run.revive = run.revivePanel.AddComponent<Animator>();
        run.reviveNumber = Label("ReviveNumber", run.revivePanel.transform);
        run.circularSlider = Add<Image>("ReviveRing", run.revivePanel.transform);
        Button("Continue", run.revivePanel.transform, run.Continue);
        Button("NotNow", run.revivePanel.transform, run.NotNow);
        run.revivePanel.SetActive(false);

        // gameOver and panel are the same object, so showing or hiding either affects both.
        run.gameOver = run.panel = Make("GameOver", hud);
        run.animGameOver = run.gameOver.AddComponent<Animator>();
        run.record = Label("Record", run.gameOver.transform);
        run.newRecord = Label("NewRecord", run.gameOver.transform, "New record!");
        run.DistanceTravelledText = Label("DistanceTravelled", run.gameOver.transform);
        Button("Menu", run.gameOver.transform, run.GameOverToMainMenuPanel);
        run.gameOver.SetActive(false);
        run.googleAd = Add<GoogleAds>("GoogleAds");
    }

    static void Spiral()
    {
        Player player = Add<Player>("Player");
        player.startVelocity = 2f;
        player.rotationVelocity = 180f;
        // The avatar and the camera both sit under Rotater, so turning Rotater turns the view with
        // the avatar while the camera keeps its local offset.
        Transform rotater = Make("Rotater", player.transform).transform;
        player.avatarGO = Add<Avatar>("Avatar", rotater);
        player.avatarGO.gameObject.AddComponent<Collider>();
        player.camera = Add<Camera>("Camera", rotater);
        player.camera.transform.localPosition = new Vector3(-0.75f, 0.25f, 0);
        player.camera.transform.localEulerAngles = new Vector3(10f, 90.00001f, 0);
        player.pipeSystem = Add<PipeSystem>("PipeSystem", Make("World").transform);
        player.pipeSystem.pipeCount = 4;

        Transform prefabs = Make("Prefabs").transform;
        Pipe pipe = Add<Pipe>("Pipe", prefabs);
        // Pipe.Generate sets curveAngle = ringDistance × segments × 360 / (2π × radius). 12
        // segments at radius 4 give about 171.9°, and 4 segments at radius 20 give about 11.5°.
        // With 16 segments around the tube, RelativeRotation is always a multiple of 22.5°.
        pipe.pipeSegmentCount = 16;
        pipe.ringDistance = 1f;
        pipe.minCurveRadius = 4f;
        pipe.maxCurveRadius = 20f;
        pipe.minCurveSegmentCount = 4;
        pipe.maxCurveSegmentCount = 12;
        PipeItem pillar = Item<SinglePillarRotation>("Pillar", prefabs);
        PipeItem threePillars = Item<ThreePillarRotation>("ThreePillars", prefabs);
        // Hiding Prefabs leaves the pipe and the two items under it inactive in the hierarchy.
        prefabs.gameObject.SetActive(false);
        RandomPlacer randomPlacer = Add<RandomPlacer>("RandomPlacer");
        randomPlacer.itemPrefabs = new[] { pillar, threePillars };
        randomPlacer.player = player;
        SpiralPlacer spiralPlacer = Add<SpiralPlacer>("SpiralPlacer");
        spiralPlacer.itemPrefabs = new[] { pillar, threePillars };
        // Both placers hold the same two items, and each Generate picks one of the two generators
        // at random.
        pipe.generators = new PipeItemGenerator[] { randomPlacer, spiralPlacer };
        player.pipeSystem.pipePrefab = pipe;

        Transform ui = Add<Canvas>("HUD").transform;
        player.hud = ui.gameObject.AddComponent<HUD>();
        // The HUD script and Player hold the same two Text objects, so writes from either one show
        // on the same labels.
        player.hud.distanceLabel = player.DistanceLabel = Label("DistanceLabel", ui);
        player.hud.velocityLabel = player.velocityLabel = Label("VelocityLabel", ui);
        player.highScoreLabel = Label("HighScoreLabel", ui);
        player.newRecordBrokenGamePlay = Banner(ui);
        player.controlInformation = Make("ControlHint", ui);
        Label("ControlHintText", player.controlInformation.transform, "Hold the left or right half of the screen to steer");
        // Pause gets no listeners here; Player only holds its object.
        player.paused = Button("Pause", ui).gameObject;

        player.revivePanel = Make("RevivePanel", ui);
        player.reviveAnim = player.revivePanel.AddComponent<Animator>();
        player.reviveNumber = Label("ReviveNumber", player.revivePanel.transform);
        player.circularSlider = Add<Image>("ReviveRing", player.revivePanel.transform);
        Button("Continue", player.revivePanel.transform, player.Continue);
        Button("NotNow", player.revivePanel.transform, player.NotNow);
        player.revivePanel.SetActive(false);

        player.gameOver = Make("GameOver", ui);
        player.gameOverAnim = player.gameOver.AddComponent<Animator>();
        player.record = Label("Record", player.gameOver.transform);
        player.newRecord = Label("NewRecord", player.gameOver.transform, "New record!");
        Button("Die", player.gameOver.transform, player.Die);
        player.gameOver.SetActive(false);

        // MainMenu lies under the HUD canvas; its Start reads MenuSystem's spiral flag to decide
        // whether to start the run at once.
        player.mainMenu = Add<MainMenu>("MainMenu", ui);
        player.mainMenu.player = player;
        player.mainMenu.distanceLabel = Label("MenuDistance", player.mainMenu.transform);

        Revive revive = Add<Revive>("Revive");
        // Revive shares the avatar, the revive panel and the game over panel with Player.
        revive.avatarGO = player.avatarGO;
        revive.revivePanel = player.revivePanel;
        revive.gameOver = player.gameOver;
        Textures textures = Add<Textures>("Textures");
        textures.player = player;
        textures.myMaterial = new Material { name = "PipeMaterial" };
        // Sixteen textures are added, PipeTexture0 to PipeTexture15.
        for (int i = 0; i < 16; i++)
        {
            textures.swirlyTextures.Add(new Texture { name = "PipeTexture" + i });
        }
        // The pipe template's renderer uses the same Material object that Textures holds.
        pipe.gameObject.AddComponent<MeshRenderer>().material = textures.myMaterial;
        player.googleAd = Add<GoogleAds>("GoogleAds");
    }

    static void Curve()
    {
        // The curve scene is built like Straight, but with no tunnels, no Odometer and no texture
        // script.
        CurveCameraMovement run = Add<CurveCameraMovement>("GameManager");
        run.camera = Add<Camera>("Main Camera");
        run.camera.transform.position = new Vector3(-0.012f, -0.338f, -8.924f);
        run.player = Runner(run.camera.transform);
        Blast(run.camera.transform);
        // The BarrierBlast returned by Blast is not kept.
        GameObject[] barriers = Barriers(new Vector3(0, 0.338f, 4.030001f), new Vector3(0, 0, 16.61f));
        run.barrier1 = barriers[0];
        run.barrier2 = barriers[1];
        run.barrier3 = barriers[2];
        run.barrier4 = barriers[3];
        run.barrier5 = barriers[4];
        run.barrTouched1 = barriers[1].GetComponent<BarrierTouched>();
        run.barrTouched3 = barriers[3].GetComponent<BarrierTouched>();

        Transform ui = Add<Canvas>("HUD").transform;
        // The curve HUD has an FPS label but no distance or speed labels.
        run.FPS = Label("FPS", ui);
        run.fadeImage = Add<RawImage>("FadeImage", ui);
        run.fadeImage.gameObject.SetActive(false);
        GameObject mainMenu = Make("MainMenu", ui);
        Button("Play", mainMenu.transform, run.Play);
        run.pausedButton = Button("Pause", ui, run.Paused);
        Controls(ui, mainMenu, run.Resume, run.Home, run.Quit, run.resetProgress);
        run.panel = Make("GameOver", ui);
        run.animGameOver = run.panel.AddComponent<Animator>();
        run.DistanceTravelledText = Label("DistanceTravelled", run.panel.transform);
        Button("Restart", run.panel.transform, run.Restart);
        Button("Continue", run.panel.transform, run.Continue);
        // Menu runs three listeners in order: run's handler, hiding the GameOver panel, then
        // showing MainMenu.
        Button("Menu", run.panel.transform, run.GameOverToMainMenuPanel, () => run.panel.SetActive(false), () => mainMenu.SetActive(true));
        run.panel.SetActive(false);
    }

    static void Sample()
    {
        // This scene has three barriers built one by one, so none is tagged TheCollider, and no
        // BoxPlayer is added.
        cameraMovementSample run = Add<cameraMovementSample>("GameManager");
        run.camera = Add<Camera>("Main Camera");
        run.camera.transform.position = new Vector3(0, -0.155f, -9.639f);
        Runner(run.camera.transform);
        run.Odometer = Make("Odometer", run.camera.transform);
        // CameraRotate sits on the camera's own object and holds that same camera.
        run.cameraRotate = run.camera.gameObject.AddComponent<CameraRotate>();
        run.cameraRotate.camera = run.camera;
        run.splittedRestrictRotLower = true;

        run.tunnel1 = Make("Tunnel1", null, new Vector3(0, 0, -4.199999f));
        run.tunnel2 = Make("Tunnel2", null, new Vector3(0, 0, 6.367444f));
        run.tunnelUpper1 = Make("TunnelUpper1", run.tunnel1.transform);
        run.tunnelLower1 = Make("TunnelLower1", run.tunnel1.transform);
        run.tunnelUpper2 = Make("TunnelUpper2", run.tunnel2.transform);
        run.tunnelLower2 = Make("TunnelLower2", run.tunnel2.transform);
        run.barrier1 = Barrier("Barrier1", new Vector3(0, 0, 0));
        run.barrier2 = Barrier("Barrier 2", new Vector3(0, 0.3f, 4.030001f));
        run.barrier3 = Barrier("Barrier 3", new Vector3(0, 0, 8.89f));

        Transform ui = Add<Canvas>("HUD").transform;
        Label("Distance", ui);
        run.velocityText = Label("Speed", ui);
        run.newRecordBrokenGamePlay = Banner(ui);
        // Unlike in the other runs, the banner starts hidden here.
        run.newRecordBrokenGamePlay.SetActive(false);
        GameObject mainMenu = Make("MainMenu", ui);
        Button("Play", mainMenu.transform, run.Play);
        run.pausedButton = Button("Pause", ui, run.Paused);
        Controls(ui, mainMenu, run.Resume, run.Home, run.Quit, run.resetProgress);
        run.panel = Make("GameOver", ui);
        run.animGameOver = run.panel.AddComponent<Animator>();
        run.record = Label("Record", run.panel.transform);
        run.newRecord = Label("NewRecord", run.panel.transform, "New record!");
        run.DistanceTravelledText = Label("DistanceTravelled", run.panel.transform);
        Button("Restart", run.panel.transform, run.Restart);
        Button("Continue", run.panel.transform, run.Continue);
        Button("Menu", run.panel.transform, run.GameOverToMainMenuPanel, () => run.panel.SetActive(false), () => mainMenu.SetActive(true));
        run.panel.SetActive(false);
    }

    // The runner that the barriers' triggers test for: tagged "Player", with a collider.
    static GameObject Runner(Transform camera)
    {
        GameObject runner = Make("Player", camera);
        // The runner is made at the default position, so it sits at the camera's own position and
        // moves with it; BarrierTouched checks this tag.
        runner.tag = "Player";
        runner.AddComponent<Collider>();
        return runner;
    }

    // The five barriers of the straight and curve runs; the second is the breakable one.
    static GameObject[] Barriers(Vector3 second, Vector3 fourth)
    {
        GameObject[] barriers =
        {
            Barrier("Barrier1", new Vector3(0, 0, 0)),
            Barrier("Barrier 2", second),
            Barrier("Barrier 3", new Vector3(0, 0, 8.89f)),
            Barrier("Barrier 4", fourth),
            Barrier("Barrier 5", new Vector3(0, 0.36f, 11.75f)),
        };
        // Only index 1, Barrier 2, gets the tag, and its position is the caller's second argument.
        barriers[1].tag = "TheCollider";
        return barriers;
    }

    static GameObject Barrier(string name, Vector3 position)
    {
        // Barriers have no parent, so their position is in world space.
        GameObject barrier = Make(name, null, position);
        // Every barrier is turned 180° about z.
        barrier.transform.eulerAngles = new Vector3(0, 0, -180);
        barrier.AddComponent<Collider>();
        barrier.AddComponent<BarrierTouched>();
        return barrier;
    }

    // BoxPlayer breaks the barrier tagged "TheCollider" into a copy of eight pieces.
    static BarrierBlast Blast(Transform camera)
    {
        BarrierBlast blast = Add<BarrierBlast>("BoxPlayer", camera);
        blast.gameObject.AddComponent<Collider>();
        // BlastPrefabs is a root object, not a child of the camera.
        GameObject prefabs = Make("BlastPrefabs");
        GameObject broken = Make("BrokenBarrier", prefabs.transform);
        for (int i = 0; i < 8; i++)
        {
            // The bits of i pick a corner: x from i % 2, y from i / 2 % 2 and z from i / 4, each
            // mapped to ±0.1. For i = 5 this gives x = 0.1, y = -0.1 and z = 0.1, so the eight
            // pieces, each with a Rigidbody, sit at the corners of a 0.2 cube.
            Make("Piece" + i, broken.transform, new Vector3((i % 2) * 0.2f - 0.1f, (i / 2 % 2) * 0.2f - 0.1f, (i / 4) * 0.2f - 0.1f)).AddComponent<Rigidbody>();
        }
        // Hiding BlastPrefabs keeps the broken-barrier template inactive in the hierarchy.
        prefabs.SetActive(false);
        blast.BarrierBrokenInstantiate.Add(broken);
        // BarrierBroken holds null at index 0 and BlastCentre, under the camera, at index 1.
        blast.BarrierBroken.Add(null);
        blast.BarrierBroken.Add(Make("BlastCentre", camera));
        return blast;
    }

    static PipeItem Item<T>(string name, Transform parent) where T : Component, new()
    {
        // An item is a PipeItem with the rotation script T, a Collider and a Rotater child.
        PipeItem item = Add<PipeItem>(name, parent);
        item.gameObject.AddComponent<T>();
        item.gameObject.AddComponent<Collider>();
        Make("Rotater", item.transform);
        return item;
    }

    static GameObject Banner(Transform parent)
    {
        // The banner is a panel holding a fixed "New record!" label; callers get the panel, not
        // the label.
        GameObject banner = Make("NewRecordBanner", parent);
        Label("NewRecordBannerText", banner.transform, "New record!");
        return banner;
    }

    // The pause controls of the curve and sample cameras; Home brings back the MainMenu panel.
    static void Controls(Transform parent, GameObject mainMenu, UnityAction resume, UnityAction home, UnityAction quit, UnityAction reset)
    {
        Button("Resume", parent, resume);
        // Home runs the run's handler first and then shows MainMenu.
        Button("Home", parent, home, () => mainMenu.SetActive(true));
        Button("Quit", parent, quit);
        Button("ResetProgress", parent, reset);
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = new Vector3())
    {
        GameObject go = new GameObject(name);
        // SetParent with false keeps local values, and the position is set as local, so with a
        // null parent it is the world position; the default is the origin.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        // Each call makes a fresh object, so every component added this way has its own object
        // with that name.
        return Make(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        // The text defaults to empty.
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, params UnityAction[] calls)
    {
        Button button = Add<Button>(name, parent);
        // Listeners are added in argument order, which is the order onClick.Invoke runs them; with
        // no calls the button has no listeners.
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }
}
