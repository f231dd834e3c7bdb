/*
 * Builds the whole game scene from code under one root, "scene", which stays inactive until the
 * last step of build, so every component has its fields assigned before its Awake runs. build
 * first applies the time and physics settings. It then lays out the collider-only world boxes,
 * fills the GLOBAL manager with default flips, clips, materials, clothes and four level positions,
 * and adds the camera, effects, audio sources, recorder and ads. levelManager receives the hero
 * from hero(), the UI pages and the tutorial, and the buttons made by button() send their pointer
 * events straight to levelManager methods. make and ui create the objects and place parents them
 * and adds their components; box, text, sprites and button are built on those.
 */
using System;
using pkflightdll;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;

// the game's scene, built in code as the Unity scene holds it: the objects, the fields set on them and the buttons' events

public static class flipScene
{
    // the hero's rig, root-local offsets (x sideways, y up, z forward): the pose its clips would give
    static readonly string[] partNames = { "hero", "pelvis", "leftUpLeg", "leftLeg", "leftAnkle", "leftFoot", "rightUpLeg", "rightLeg", "rightAnkle", "rightFoot",
        "spine", "chest", "leftShoulder", "leftArm", "leftHand", "rightShoulder", "rightArm", "rightHand", "neck", "head", "headTop", "leftToe", "rightToe" };
    /// <summary>
    /// Parallel to partNames, so offset i belongs to part i; for example index 9, rightFoot, sits
    /// at (0.1, -2.2, 0.1), which is 0.1 to the right, 2.2 below and 0.1 ahead of the root.
    /// </summary>
    static readonly Vector3[] partOffsets = { new Vector3(0, 0, 0), new Vector3(0, -1.2f, 0),
        new Vector3(-0.1f, -1.3f, 0), new Vector3(-0.1f, -1.75f, 0), new Vector3(-0.1f, -2.15f, 0), new Vector3(-0.1f, -2.2f, 0.1f),
        new Vector3(0.1f, -1.3f, 0), new Vector3(0.1f, -1.75f, 0), new Vector3(0.1f, -2.15f, 0), new Vector3(0.1f, -2.2f, 0.1f),
        new Vector3(0, -0.9f, 0), new Vector3(0, -0.6f, 0), new Vector3(-0.2f, -0.4f, 0), new Vector3(-0.25f, 0.4f, 0), new Vector3(-0.25f, 1.1f, 0),
        new Vector3(0.2f, -0.4f, 0), new Vector3(0.25f, 0.4f, 0), new Vector3(0.25f, 1.1f, 0), new Vector3(0, -0.3f, 0), new Vector3(0, -0.15f, 0), new Vector3(0, 0.05f, 0),
        new Vector3(-0.1f, -2.2f, 0.2f), new Vector3(0.1f, -2.2f, 0.2f) };
    /// <summary>
    /// partNames indices of the ragdoll parts that get a Rigidbody, eleven in all; entry i fills
    /// slot i of rigidbodyPartRagdoll, so slot 5 is index 11, the chest, while the ankles, feet,
    /// toes, spine, shoulders, neck and headTop get none.
    /// </summary>
    static readonly int[] ragdollBodies = { 1, 2, 3, 6, 7, 11, 13, 14, 16, 17, 19 };

    /// <summary>
    /// Given to the Rigidbody of the animated pelvis in hero().
    /// </summary>
    public const float heroMass = 5f;

    // the project's time and physics settings
    public static void projectSettings()
    {
        // the tutorial's step counts (115 fixed steps of holding must end before the hero jumps by himself) need the 0.01 s step
        Time.fixedDeltaTime = 0.01f;
        Physics.gravity = new Vector3(0, -15f, 0);
    }
    //-------------------------------------------------------------------------

    public static void build()
    {
        // Runs first, before the scene activates, so any Awake or Start that reads the fixed step
        // or the gravity already sees these values.
        projectSettings();
        GameObject scene = new GameObject("scene");
        // Everything below is parented under this inactive root, so values set right after
        // AddComponent are in place before those components wake at the end of build.
        scene.SetActive(false);
        Transform root = scene.transform;

        //world: obstacles, the bar and the ground
        box("obstacleA", root, new Vector3(-30, -2, 0), new Vector3(4, 4, 4));
        // A box's centre is the middle of its collider, so a height of 4 at y -2 puts the obstacle
        // tops at y 0, where the level positions stand the hero; obstacleA spans x -32 to -28 and
        // obstacleB spans x -25 to -19.
        box("obstacleB", root, new Vector3(-22, -2, 0), new Vector3(6, 4, 4));
        box("obstacleC", root, new Vector3(-13, -2, 0), new Vector3(6, 4, 4));
        // A thin 0.1 collider at the same point as the third level position, the one marked as the
        // horizontal bar.
        box("bar", root, new Vector3(-13, 4.5f, 0), new Vector3(0.1f, 0.1f, 4));
        // The ground's top lies at y -4, below the obstacle tops; only the ground carries the tag,
        // so fallCollision sets groundLanding to true for it and to false for an obstacle.
        box("ground", root, new Vector3(-20, -5, 0), new Vector3(200, 2, 40)).tag = "ground";

        //global game manager and the level positions
        GameObject global = make("GLOBAL", root);
        globalManager manager = global.AddComponent<globalManager>();
        manager.levels = new levelInfo[1];
        for (int i = 0; i < globalManager.flipCount; i++)
        {
            // The first three flips, 0 to 2, start unlocked, and the speed grows by 0.5 per flip;
            // flip 3, for example, is locked, with speed 7 + 3 × 0.5 = 8.5 and icon 3.
            manager.defaultFlipInfo[i] = new flipInfo { unlocked = i <= 2, speed = 7 + i * 0.5f, icon = i };
        }
        manager.defaultAudioEffectClips = new AudioClip[11];
        // Eleven empty clips named effect0 to effect10, one for each effect number from 0 to 10.
        for (int i = 0; i < 11; i++) manager.defaultAudioEffectClips[i] = new AudioClip { name = "effect" + i };
        manager.defaultSkinMaterials = new[] { new Material { name = "skin" } };
        manager.defaultHairMaterials = new[] { new Material { name = "hair" } };
        // One cloth, already purchased, with its material and mesh, so the default clothes list
        // holds one owned item.
        manager.defaultClothes = new[] { new cloth { purchased = true, mat = new Material { name = "cloth" }, mesh = new Mesh { name = "heroMesh" } } };
        // The arguments after the point are the landing zone's left x, right x and height; the
        // first position stands the hero on obstacleA at x -30 facing right, with the zone from
        // -24 to -22 on top of obstacleB, and the fourth turns back from obstacleB to a zone from
        // -31 to -29 on obstacleA.
        global.AddComponent<levelPositionConfig>().levelPositionsInfo = new[]
        {
            position(positionDirection.right, new Vector3(-30, 0, 0), -24, -22, 0),
            position(positionDirection.right, new Vector3(-23, 0, 0), -24, -22, 0, dontRotate: true),
            position(positionDirection.left, new Vector3(-13, 4.5f, 0), -22, -20, 0, isHorizontalBar: true),
            position(positionDirection.left, new Vector3(-21, 0, 0), -31, -29, 0)
        };

        //camera
        GameObject cameraObject = make("Main Camera", root, typeof(Camera), typeof(cameraController), typeof(Blur));
        // The tag lets Camera.main find this camera.
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(-28, 1, -12);
        // cameraController adds this offset to the hero and steps further back in z by the hero's
        // x distance to the landing zone; with the hero at x -30 and an endPositionTarget.x of 23,
        // that distance is |30 - 23| = 7, which puts the camera at z 0 - 12 - 7 = -19.
        cameraObject.GetComponent<cameraController>().targetOffset = new Vector3(0, 1, -12);
        // Used as a Lerp factor of 5 × Time.deltaTime; with a 0.02 s frame, the camera closes a
        // tenth of the remaining gap on each LateUpdate.
        cameraObject.GetComponent<cameraController>().followSpeed = 5;

        //effects, audio, recorder, ads
        make("bloodEffect", root, typeof(ParticleSystem));
        make("landingEffect", root, typeof(ParticleSystem));
        AudioSource music = null;
        // Slots 0 and 1 are the effect sources and slot 2 is the music source, in the order that
        // levelManager receives them.
        audioEffects[] audioSources = new audioEffects[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject source = make(i < 2 ? "effects" + i : "music", root, typeof(AudioSource), typeof(audioEffects));
            audioSources[i] = source.GetComponent<audioEffects>();
            // Overwritten on each pass, so after the loop it holds the AudioSource of the third
            // object, the music one.
            music = source.GetComponent<AudioSource>();
        }
        music.Play();
        make("flipRecorder", root, typeof(flipRecorder));
        // unityAds.Start passes this id to Advertisement.Initialize once the scene activates.
        make("ads", root, typeof(adsManager), typeof(unityAds)).GetComponent<unityAds>().gameId = "flipGame";

        //level manager
        levelManager level = make("levelManager", root).AddComponent<levelManager>();
        level.audioSources = audioSources;
        // The hero template built in hero(), which stays inactive until something enables it.
        level.flipHero = hero(root);
        level.endLine0 = make("endLine0", root).transform;
        level.endLine1 = make("endLine1", root).transform;
        // Each end particle is a child of its end line and moves with it; index 0 belongs to
        // endLine0.
        level.endPatricle = new[] { make("endParticle0", level.endLine0, typeof(ParticleSystem)).GetComponent<ParticleSystem>(), make("endParticle1", level.endLine1, typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
        level.coinParticle = make("coinParticle", root, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        GameObject levelCoin = make("coin", root, typeof(BoxCollider), typeof(coin));
        // A trigger, so the hero passes through it while coin.OnTriggerEnter counts the coin,
        // plays coinParticle at the coin's spot and hides the coin.
        levelCoin.GetComponent<BoxCollider>().isTrigger = true;
        levelCoin.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        level.levelCoinObject = levelCoin.GetComponent<coin>();

        //user interface
        GameObject canvas = ui("canvas", root, typeof(CanvasScaler));
        level.mainCanvasScaler = canvas.GetComponent<CanvasScaler>();
        // The pages are the canvas's children in creation order: gamePage, fallPage, pausePage,
        // jumpHelperPage and loadImage; the host's screen command walks them in that order.
        Transform pages = canvas.transform;

        GameObject gamePage = ui("gamePage", pages);
        level.gamePage = gamePage;
        level.scoreText = text("score", gamePage.transform, "0");
        level.coinCountText = text("coins", gamePage.transform, "0");
        level.jumpInfoText = new[] { text("jumpInfo0", gamePage.transform, ""), text("jumpInfo1", gamePage.transform, ""), text("jumpInfo2", gamePage.transform, "") };
        Sprite[] flipIcons = sprites("flip0", "flip1", "flip2", "flip3", "flip4", "flip5");
        Sprite[] stanceIcons = sprites("stanceLeft", "stanceRight");
        // setJump is wired to both press and release, so one tap calls it twice; this button has
        // no icons.
        level.jumpButton = button("jump", gamePage.transform, null, level.setJump, level.setJump);
        // The flag tells which edge fired: false on press and true on release.
        level.firstFlipButton = button("flip1", gamePage.transform, flipIcons, () => level.touchFirstFlipButton(false), () => level.touchFirstFlipButton(true));
        level.twoFlipButton = button("flip2", gamePage.transform, flipIcons, () => level.touchTwoFlipButton(false), () => level.touchTwoFlipButton(true));
        // These buttons have only a release listener, so they act when the finger lifts; the
        // stance icon starts on stanceLeft, the first sprite.
        level.swapStanceButton = button("stance", gamePage.transform, stanceIcons, null, level.swapStance);
        level.swapFlipSideButton = button("side", gamePage.transform, sprites("sideBack", "sideFront"), null, level.swapFlipDirection);
        level.swapFirstFlipButton = button("first", gamePage.transform, flipIcons, null, level.swapFlipBut);
        level.swapTwoFlipButton = button("second", gamePage.transform, flipIcons, null, level.swapTwoFlipBut);
        // The mark becomes the third child of the button, after the background and icon that
        // button() adds.
        ui("swapMark", level.swapFirstFlipButton.transform, typeof(Image));
        ui("swapMark", level.swapTwoFlipButton.transform, typeof(Image));
        level.pauseButton = button("pause", gamePage.transform, null, null, level.pauseOn).gameObject;
        level.recordedBut = button("replay", gamePage.transform, null, null, level.showRecordedFlip).gameObject;
        level.backPosBut = button("back", gamePage.transform, null, null, () => level.changeLevelPosition(false)).gameObject;
        level.nextPosBut = button("next", gamePage.transform, null, null, () => level.changeLevelPosition(true)).gameObject;
        GameObject speed = button("speed", gamePage.transform, null, null, level.changeGameSpeed).gameObject;
        // The speed label is a child of the speed button and starts at x1.
        level.gameSpeedButText = text("speedText", speed.transform, "x1");
        // These four buttons begin hidden; GameObject.Find in the host returns only active
        // objects, so it cannot touch them until something shows them.
        foreach (GameObject hidden in new[] { level.recordedBut, level.backPosBut, level.nextPosBut, speed }) hidden.SetActive(false);

        GameObject fallPage = ui("fallPage", pages);
        level.fallPage = fallPage;
        ui("fallBackground", fallPage.transform, typeof(Image));
        text("fallTitle", fallPage.transform, "You fell");
        level.endPage_scoreText = text("fallScore", fallPage.transform, "");
        level.endPage_bestScoreText = text("fallBestScore", fallPage.transform, "");
        level.fallPage_coinText = text("fallCoins", fallPage.transform, "");
        // The coin icon is a child of the coin text, so it is placed relative to that text.
        level.fallPage_coinIcon = ui("fallCoinIcon", level.fallPage_coinText.transform, typeof(Image)).GetComponent<RectTransform>();
        // The reward button is not stored on levelManager; it calls showRewardVideo on release.
        button("reward", fallPage.transform, null, null, level.showRewardVideo);
        level.fallPage_retryButton = button("retry", fallPage.transform, null, null, level.retryLevel).GetComponent<RectTransform>();
        level.fallPage_homeButton = button("home", fallPage.transform, null, null, level.home).GetComponent<RectTransform>();
        // The fall page starts hidden, as the pause page below does.
        fallPage.SetActive(false);

        GameObject pausePage = ui("pausePage", pages);
        level.pausePage = pausePage;
        text("pauseTitle", pausePage.transform, "Pause");
        level.pausePage_scoreText = text("pauseScore", pausePage.transform, "");
        level.pausePage_bestScoreText = text("pauseBestScore", pausePage.transform, "");
        level.pausePage_coinText = text("pauseCoins", pausePage.transform, "");
        level.pausePage_coinIcon = ui("pauseCoinIcon", level.pausePage_coinText.transform, typeof(Image)).GetComponent<RectTransform>();
        button("resume", pausePage.transform, null, null, level.pauseOff);
        // The pause page's retry and home buttons share their names with the fall page's buttons;
        // because Find sees only active objects, a typed command reaches the one on whichever page
        // is showing, as long as just one of the two is.
        button("retry", pausePage.transform, null, null, level.retryLevel);
        button("home", pausePage.transform, null, null, level.home);
        pausePage.SetActive(false);

        //tutorial
        GameObject helperPage = ui("jumpHelperPage", pages, typeof(Animator));
        GameObject helpPanel = ui("helpPanel", helperPage.transform);
        helperPage.SetActive(false);
        GameObject helperLocal = make("jumpHelper", root);
        // The jumpHelper object stays inactive after the scene activates, so its Awake waits until
        // it is enabled; its page is hidden too.
        helperLocal.SetActive(false);
        jumpHelper helper = helperLocal.AddComponent<jumpHelper>();
        helper.jumpHelperPage = helperPage;
        helper.jumpHelperPageAnimator = helperPage.GetComponent<Animator>();
        helper.jumpButtonIcon = ui("jumpButtonIcon", helpPanel.transform, typeof(Image));
        helper.flipButtonIcon = ui("flipButtonIcon", helpPanel.transform, typeof(Image));
        ui("fillBackground", helpPanel.transform, typeof(Image));
        helper.helpText = text("helpText", helpPanel.transform, "");
        helper.horizontalFillImage = ui("fill", helpPanel.transform, typeof(Image)).GetComponent<Image>();
        // Skipping the tutorial goes home through the same levelManager.home that the fall and
        // pause pages use.
        helper.skipBut = button("skip", helpPanel.transform, null, null, level.home).gameObject;
        // As RGBA, (0.3, 0.9, 0.3) is mostly green and (1, 0.3, 0.3) is mostly red.
        helper.horizontalStartColor = new Color(0.3f, 0.9f, 0.3f, 1);
        helper.horizontalFailColor = new Color(1, 0.3f, 0.3f, 1);
        level.jumpHelperLocal = helperLocal;

        GameObject loadImage = ui("loadImage", pages, typeof(Image));
        // Opaque black with alpha 1; as the canvas's last child, it draws over every page.
        loadImage.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        level.loadImage = loadImage.GetComponent<Image>();

        //the scene is loaded: every Awake runs, then every Start at the first frame
        scene.SetActive(true);
    }
    //-------------------------------------------------------------------------

    // the inactive hero template: flipController and Animator on the root, child 0 the ragdoll, child 1 the mesh, then the rig
    static GameObject hero(Transform root)
    {
        GameObject heroObject = make("hero", root);
        // Set inactive before any component is added, so flipController and the Animator do not
        // wake with the scene.
        heroObject.SetActive(false);
        flipController controller = heroObject.AddComponent<flipController>();
        controller.heroAnimator = heroObject.AddComponent<Animator>();
        controller.flipSpeed = 1;

        // Children are added in the order ragdoll, heroMesh, then pelvis, which is what puts the
        // ragdoll at child 0 and the mesh at child 1.
        GameObject ragdoll = make("ragdoll", heroObject.transform);
        // The ragdoll copy also starts inactive, under a hero that is itself inactive.
        ragdoll.SetActive(false);
        make("ragdollMesh", ragdoll.transform, typeof(SkinnedMeshRenderer));
        make("heroMesh", heroObject.transform, typeof(SkinnedMeshRenderer));

        // the pelvis's world rotation is flipController.basicQuaternion once setup has turned the root
        Quaternion pelvisRotation = Quaternion.Euler(0, 90, 0) * new Quaternion(1, 0, 0, 0);
        // The feet get an extra quarter turn about z, applied in the part's own frame before
        // pelvisRotation.
        Quaternion footRotation = pelvisRotation * Quaternion.Euler(0, 0, 90);

        controller.transformPart[0] = heroObject.transform;
        controller.transformPartRagdoll[0] = ragdoll.transform;
        // Indices 1 to 20 get both an animated part and a ragdoll part, while 21 and 22, the toes,
        // get only a ragdoll part, so the animated rig has no toes.
        for (int i = 1; i < 23; i++)
        {
            // The ankles and feet, 4, 5, 8 and 9, take the foot rotation, and the toes keep the
            // pelvis rotation.
            bool foot = i == 4 || i == 5 || i == 8 || i == 9;
            if (i < 21)
            {
                // The pelvis hangs from the hero root and every other animated part hangs directly
                // from the pelvis, forming a flat list rather than a chain; this needs
                // transformPart[1], set at i = 1, to exist before i = 2 runs.
                Transform part = make(partNames[i], i == 1 ? heroObject.transform : controller.transformPart[1]).transform;
                // This sets a world position, which equals the root-local offset here because the
                // hero still sits at the origin.
                part.position = partOffsets[i];
                part.rotation = foot ? footRotation : pelvisRotation;
                controller.transformPart[i] = part;
            }
            // All ragdoll parts, the pelvis included, are direct children of the ragdoll object.
            Transform ragdollPart = make(partNames[i], ragdoll.transform).transform;
            ragdollPart.position = partOffsets[i];
            ragdollPart.rotation = foot ? footRotation : pelvisRotation;
            controller.transformPartRagdoll[i] = ragdollPart;
        }
        // the stand-up clip ends with the right thigh at 60 degrees
        controller.transformPart[6].localEulerAngles = new Vector3(60, 0, 0);

        for (int i = 0; i < ragdollBodies.Length; i++)
        {
            Rigidbody body = controller.transformPartRagdoll[ragdollBodies[i]].gameObject.AddComponent<Rigidbody>();
            // Kinematic, so forces and gravity leave these bodies alone until that is switched
            // off.
            body.isKinematic = true;
            controller.rigidbodyPartRagdoll[i] = body;
        }

        GameObject pelvis = controller.transformPart[1].gameObject;
        // The animated pelvis gets its own body, separate from the ragdoll's; since every other
        // animated part is its child, the colliders added below join this body, and fallCollision
        // on this object tells them apart by contact.thisCollider.
        controller.rigidbodyTaz = pelvis.AddComponent<Rigidbody>();
        controller.rigidbodyTaz.isKinematic = true;
        controller.rigidbodyTaz.mass = heroMass;
        pelvis.AddComponent<fallCollision>().heroController = controller;
        // Capsules go on the pelvis, the chest (11), the head (19) and both hands (14, 17); in
        // fallCollision, a contact on any of them switches to the ragdoll.
        pelvis.AddComponent<CapsuleCollider>();
        controller.transformPart[11].gameObject.AddComponent<CapsuleCollider>();
        controller.transformPart[19].gameObject.AddComponent<CapsuleCollider>();
        controller.transformPart[14].gameObject.AddComponent<CapsuleCollider>();
        controller.transformPart[17].gameObject.AddComponent<CapsuleCollider>();
        for (int i = 0; i < 2; i++)
        {
            // i = 0 takes index 9 (rightFoot) and i = 1 takes index 5 (leftFoot), so
            // successColliders[0] is the right foot; fallCollision copies the collider's name,
            // rightFoot or leftFoot, into nameFoot.
            BoxCollider foot = controller.transformPart[i == 0 ? 9 : 5].gameObject.AddComponent<BoxCollider>();
            foot.isTrigger = true;
            foot.size = new Vector3(0.2f, 0.2f, 0.2f);
            controller.successColliders[i] = foot;
        }
        return heroObject;
    }
    //-------------------------------------------------------------------------

    static levelPositions position(positionDirection direction, Vector3 point, float zoneLeft, float zoneRight, float zoneY, bool dontRotate = false, bool isHorizontalBar = false)
    {
        // zOffset is -12 for every position, the same depth as the camera's targetOffset; the zone
        // runs from zoneLeft to zoneRight at height zoneY and z 0, so -24, -22, 0 gives a
        // leftPosition of (-24, 0, 0) and a rightPosition of (-22, 0, 0).
        return new levelPositions
        {
            direction = direction,
            point = point,
            dontRotate = dontRotate,
            isHorizontalBar = isHorizontalBar,
            zOffset = -12,
            endPositions = new endPositionsInfo { leftPosition = new Vector3(zoneLeft, zoneY, 0), rightPosition = new Vector3(zoneRight, zoneY, 0) }
        };
    }
    //-------------------------------------------------------------------------

    static GameObject make(string name, Transform parent, params Type[] components)
    {
        return place(new GameObject(name), parent, components);
    }
    //-------------------------------------------------------------------------

    static GameObject ui(string name, Transform parent, params Type[] components)
    {
        // A RectTransform given in the constructor replaces the plain Transform, as UI objects
        // need.
        return place(new GameObject(name, typeof(RectTransform)), parent, components);
    }
    //-------------------------------------------------------------------------

    // into the (still inactive) scene first, so that Awake waits for the scene load
    static GameObject place(GameObject gameObject, Transform parent, Type[] components)
    {
        // Assigning the parent keeps the world position, so a new object stays at the origin until
        // a caller moves it, as box and hero do afterwards.
        gameObject.transform.parent = parent;
        foreach (Type type in components) gameObject.AddComponent(type);
        return gameObject;
    }
    //-------------------------------------------------------------------------

    static GameObject box(string name, Transform parent, Vector3 centre, Vector3 size)
    {
        GameObject gameObject = make(name, parent, typeof(BoxCollider));
        gameObject.transform.position = centre;
        // The collider takes the full size around the object's position; the box has no mesh, only
        // this collider.
        gameObject.GetComponent<BoxCollider>().size = size;
        return gameObject;
    }
    //-------------------------------------------------------------------------

    static Text text(string name, Transform parent, string value)
    {
        Text text = ui(name, parent, typeof(Text)).GetComponent<Text>();
        text.text = value;
        return text;
    }
    //-------------------------------------------------------------------------

    static Sprite[] sprites(params string[] names)
    {
        // These sprites have only a name and no texture; the host's screen command prints the
        // names to show each button's current icon.
        return Array.ConvertAll(names, n => new Sprite { name = n });
    }
    //-------------------------------------------------------------------------

    // child 0 its background, child 1 its icon; the events as the inspector wires them
    static button button(string name, Transform parent, Sprite[] icons, UnityAction down, UnityAction up)
    {
        button button = ui(name, parent, typeof(button)).GetComponent<button>();
        ui("background", button.transform, typeof(Image));
        // The background is child 0 and the icon is child 1; swapSprite changes the sprite on this
        // icon.
        button.swapSpriteGraphics = ui("icon", button.transform, typeof(Image)).GetComponent<Image>();
        button.sprites = icons;
        // When icons are given, the icon starts on the first one, for example flip0 on the flip
        // buttons.
        if (icons != null) button.swapSpriteGraphics.sprite = icons[0];
        // A null action adds no listener, so that edge of the touch does nothing.
        if (down != null) button.pointerDown.AddListener(down);
        if (up != null) button.pointerUp.AddListener(up);
        return button;
    }
}
