/*
 * Runs one gameplay scene: Start applies saved settings, skin, audio and canvas scaling, and
 * setLevel lays out the landing zone and coin for the current obstacle position before
 * instanceHero spawns a fresh copy of the hero template. Button handlers pass the chosen stance,
 * flip side and flip indices into the live flipController and keep copies here so the next respawn
 * reuses them. On landing, heroLanding scores the jump, moves to the next position and schedules
 * setLevel, or schedules showFallPage on a miss. Run score and coins live here until banked into
 * globalManager.pkGameData and PlayerPrefs; Update drives the load-image fade and the per-frame
 * trick points.
 */
using pkflightdll;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class levelManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake and cleared in OnDisable; the handlers here reach audio through
    /// it, so it is null once this component is disabled and callers elsewhere must check it.
    /// </summary>
    public static levelManager currentLevelManager;

    /// <summary>
    /// Template that is configured in place by Start (flip speeds) and setCloth (materials and
    /// mesh) and then cloned by instanceHero for every attempt.
    /// </summary>
    public GameObject flipHero;
    public GameObject gamePage;
    public GameObject fallPage;
    public GameObject pausePage;

    /// <summary>
    /// Controller of the live clone; null before the first instanceHero call and after the clone is
    /// destroyed, which is why the touch and jump handlers test it first.
    /// </summary>
    flipController currentFlipController;
    /// <summary>
    /// Child 0 of the live clone, kept so instanceHero can destroy it together with the old hero.
    /// </summary>
    [HideInInspector] public GameObject currentRagdollObject;

    /// <summary>
    /// Replaced in instanceHero by the live controller's rigidbodyPartRagdoll array, so this
    /// initial size only matters before the first spawn.
    /// </summary>
    public Rigidbody[] ragdollRBs = new Rigidbody[11];

    /// <summary>
    /// jumpButton is shown by setLevel for each attempt and hidden by jumpButtonOff and
    /// showRecordedFlip.
    /// </summary>
    public button backflipButton;
    public button jumpButton;

    public ParticleSystem coinParticle;

    public GameObject pauseButton;

    //Позиция текущего уровня
    int currentLevelPosition;
    /// <summary>
    /// Either "left" or "right"; Start and retryLevel set it opposite to the first position's
    /// direction, each stance toggle flips it, and instanceHero hands it to every new clone so the
    /// stance survives respawns.
    /// </summary>
    string currentStartDirection;
    /// <summary>
    /// Either -1 or 1; every stance toggle negates it together with currentStartDirection, while
    /// swapFlipDirection negates it alone.
    /// </summary>
    float currentFlipDirection;

    //Контроллер высоты препятствия и конечной позиции прыжка
    public Transform endLine0;
    /// <summary>
    /// endLine0 and endLine1 are the left and right edges of the landing zone; setLevel places them
    /// and heroLanding counts a landing only when its x lies strictly between their x values.
    /// </summary>
    public Transform endLine1;

    public Text scoreText;
    public Text coinCountText;
    /// <summary>
    /// Run total of landing points plus trick points; retryLevel zeroes it, and it replaces the
    /// stored level best only when larger.
    /// </summary>
    int score;
    /// <summary>
    /// Coins picked up this run; added to the saved total by showFallPage, or by retryLevel and
    /// home when the pause page is open, so the same run is not banked twice.
    /// </summary>
    int coinCount;
    /// <summary>
    /// One coin object that setLevel repositions for each new zone.
    /// </summary>
    public coin levelCoinObject;

  

    //Настройки звука
    public audioEffects[] audioSources;

    //Переменные для сцены перезаргузки и картинка загрузки
    public Image loadImage;
    /// <summary>
    /// hideLoadImage fades the load image to transparent and then deactivates it; showLoadImage
    /// fades it to opaque and then loads scene 0. Update reads both flags every frame.
    /// </summary>
    bool hideLoadImage;
    bool showLoadImage;

    /// <summary>
    /// The parent of this text is the speed button itself, toggled on and off with the free-mode
    /// controls.
    /// </summary>
    public Text gameSpeedButText;
    /// <summary>
    /// Multiplier applied on top of the base time scale of 1.25; changeGameSpeed cycles it through
    /// 1, 0.75 and 0.5.
    /// </summary>
    private float gameSpeedFactor = 1.0f;

    //Объект хэлпер для туториала
    public GameObject jumpHelperLocal;
    /// <summary>
    /// True while the tutorial helper runs: coins, scoring and most controls are suppressed, and
    /// landings and falls are routed to jumpHelper instead of the fall page.
    /// </summary>
    public bool inJumpHelp;

    /// <summary>
    /// Three info rows with row 0 the newest; heroLanding shifts older rows down and clearJumpInfo
    /// empties all three.
    /// </summary>
    public Text[] jumpInfoText = new Text[3];

    /// <summary>
    /// Marker effects at the zone edges; cleared on every setLevel and replayed on each successful
    /// landing.
    /// </summary>
    public ParticleSystem[] endPatricle = new ParticleSystem[2];

    //Главный канвас меню(нужен для скалирования на разных разрешениях экрана)
    public CanvasScaler mainCanvasScaler;


    /// <summary>
    /// Set by showRecordedFlipStop outside free mode so the following setLevel keeps the current
    /// zone and coin instead of rolling new ones; heroLanding and retryLevel clear it.
    /// </summary>
    bool dontUpdateEndPosition;
    /// <summary>
    /// Scales the zone width; each successful landing subtracts 0.05 down to a floor of 0.08, and
    /// retryLevel restores 1.
    /// </summary>
    float strictRangeFactor = 1.0f;

    private void Awake()
    {
        // Assigned in Awake so scripts whose Start runs in the same scene load already find it
        // set.
        currentLevelManager = this;
    }

    /// <summary>
    /// Order matters here: flip speeds and the clothing go onto the template before setLevel clones
    /// it, and the load image is activated before hideLoadImage starts its fade.
    /// </summary>
    void Start()
    {

        // Caps rendering at 60 frames per second.
        Application.targetFrameRate = 60;

        //Если хэлпер для туториала присутствует и его завершение в данный момент не отмечно в настройках, то отмечаем что процесс начался
        if (jumpHelperLocal != null && globalManager.pkGameData.gameSettings.jumpHelpCompleted == false)
        {
            // The completion flag is set as soon as the tutorial starts, so later scene loads skip
            // the helper even if this run is left early.
            inJumpHelp = true;
            globalManager.pkGameData.gameSettings.jumpHelpCompleted = true;
        }

        // Base speed is 1.25 times real time; at factor 0.5 the game runs at 0.625.
        Time.timeScale = 1.25f * gameSpeedFactor;


        //Определяем положения кнопок испольнения(касания) прыжка
        if (globalManager.levelPositionsInfo[0].direction == positionDirection.right)
        {
            // The hero starts on the side opposite the first position's direction: a right-facing
            // position gives "left" and flip direction -1, anything else gives "right" and 1.
            currentStartDirection = "left";
            currentFlipDirection = -1;
        }

        else
        {
            currentStartDirection = "right";
            currentFlipDirection = 1;
        }

        // The on-screen counters start at zero to match the fresh score and coinCount fields.
        scoreText.text = "0";
        coinCountText.text = "0";

        //Если текущий режим свободного просмотра, то вытаскиваем необходимые элементы управления
        if (globalManager.gameMode == globalManager.gameModeInfo.free)
        {
            // Free mode hides the counters and shows the position stepping buttons and the speed
            // button.
            scoreText.gameObject.SetActive(false);
            coinCountText.gameObject.SetActive(false);       
            backPosBut.SetActive(true);
            nextPosBut.SetActive(true);
            gameSpeedButText.GetComponent<RectTransform>().parent.gameObject.SetActive(true);
        }

        // Copies each flip's saved speed onto the template, so stats.flips needs at least
        // flipCount entries.
        flipHero.GetComponent<flipController>().speedFlip = new float[globalManager.flipCount];

        for (int i = 0; i < globalManager.flipCount; i++)
        {
            flipHero.GetComponent<flipController>().speedFlip[i] = globalManager.pkGameData.stats.flips[i].speed;
        }

        //Проверка на количество разблокированных флипов
        int unlockedFlipCount = 0;
        // 49 acts as a "none found yet" marker; the loop replaces it with the first unlocked index
        // above 0. Example: with flips 2 and 4 unlocked, unlockedFlipCount ends at 2 and twoFlip
        // at 2. Index 0 is skipped because firstFlip starts at 0.
        twoFlip = 49;

        for (int i = 1; i < globalManager.pkGameData.stats.flips.Length; i++)
        {
            if (globalManager.pkGameData.stats.flips[i].unlocked == true)
            {
                unlockedFlipCount++;

                if (twoFlip == 49)
                {
                    twoFlip = i;

                    // Flips 3 and 5 get a 150-pixel icon here; the same index test appears in
                    // setJump and both selector methods, which use 170 for the others.
                    if (twoFlip == 3 || twoFlip == 5)
                    {
                        swapTwoFlipButton.GetComponent<RectTransform>().GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
                    }
                }
            }
        }

        //Скрываем элементы для обмена выполнения и выхода флипа
        if (unlockedFlipCount == 1)
        {
            // With only one flip unlocked beyond index 0, the third child of both selector buttons
            // is hidden.
            swapTwoFlipButton.GetComponent<RectTransform>().GetChild(2).gameObject.SetActive(false);
            swapFirstFlipButton.GetComponent<RectTransform>().GetChild(2).gameObject.SetActive(false);
        }

        if (unlockedFlipCount == 0)
        {
            // With nothing unlocked beyond flip 0, twoFlip keeps its 49 marker, so the second
            // selector is made non-interactable and its icon is not looked up.
            swapTwoFlipButton.interactable = false;

            swapTwoFlipButton.GetComponent<RectTransform>().GetChild(2).gameObject.SetActive(false);
            swapFirstFlipButton.GetComponent<RectTransform>().GetChild(2).gameObject.SetActive(false);
        }

        else
        {
            // Only reached when twoFlip holds a real index, so the flips lookup stays in range.
            swapTwoFlipButton.swapSprite(globalManager.pkGameData.stats.flips[twoFlip].icon);
        }

        // Selectors start visible and execute buttons hidden; setJump swaps the two sets on the
        // first press of each attempt.
        swapStanceButton.gameObject.SetActive(true);
        swapFlipSideButton.gameObject.SetActive(true);
        swapFirstFlipButton.gameObject.SetActive(true);
        swapTwoFlipButton.gameObject.SetActive(true);
        firstFlipButton.gameObject.SetActive(false);
        twoFlipButton.gameObject.SetActive(false);

        //Записываем статистику
        globalManager.pkGameData.stats.matches++;
        // Each scene start counts as a match in the stored statistics; retryLevel counts again
        // under the same key.
        PlayerPrefs.SetInt("stats_mathes", globalManager.pkGameData.stats.matches);

        //Устанавливаем одежду
        setCloth();

        //Установка локации
        setLevel();

        // The load image starts visible and the hideLoadImage flag set below lets Update fade it
        // out over the first frames.
        loadImage.gameObject.SetActive(true);
        // Mute flags must be applied before any clip plays.
        muteAudioSources();

        setGraphicSettings();
        screenOptimize();

        hideLoadImage = true;

        //Скрыте ненужных элементов управления в случае запуска хэлпера
        if (inJumpHelp == true)
        {
            // Tutorial mode hides every control that Start and setLevel may have shown, leaving
            // only the helper object on screen.
            swapStanceButton.gameObject.SetActive(false);
            swapFlipSideButton.gameObject.SetActive(false);
            swapFirstFlipButton.gameObject.SetActive(false);
            swapTwoFlipButton.gameObject.SetActive(false);
            firstFlipButton.gameObject.SetActive(false);
            twoFlipButton.gameObject.SetActive(false);           
            scoreText.gameObject.SetActive(false);
            coinCountText.gameObject.SetActive(false);

            backPosBut.SetActive(false);
            nextPosBut.SetActive(false);
            gameSpeedButText.GetComponent<RectTransform>().parent.gameObject.SetActive(false);

            jumpHelperLocal.SetActive(true);
            pauseButton.SetActive(false);
            jumpButton.gameObject.SetActive(false);

            inJumpHelp = true;
        }
    }

    public void changeGameSpeed()
    {       
        // Index 0 of audioSources plays the interface click clips.
        currentLevelManager.audioSources[0].playClip(7);

        // The flag stops a single call from passing through several branches. Example: at 1.0 the
        // second test sets 0.75, which would then satisfy the third test and drop straight to 0.5
        // without it. The net cycle per press is 1 → 0.75 → 0.5 → 1.
        bool speedChanged = false;

        if (gameSpeedFactor < 0.6f && speedChanged == false)
        {
            gameSpeedButText.text = "x1";
            gameSpeedFactor = 1.0f;

            speedChanged = true;
        }

        if (gameSpeedFactor > 0.9f && speedChanged == false)
        {
            gameSpeedButText.text = "x0.75";
            gameSpeedFactor = 0.75f;

            speedChanged = true;
        }

        if (gameSpeedFactor > 0.6f && gameSpeedFactor < 0.9f && speedChanged == false)
        {
            gameSpeedButText.text = "x0.5";
            gameSpeedFactor = 0.5f;

            speedChanged = true;
        }

        // Applied immediately; setLevel reapplies the same product at the start of each attempt.
        Time.timeScale = 1.25f * gameSpeedFactor;
    }

    void screenOptimize()
    {
        // Only the "9/18" ratio changes the reference resolution; the other listed ratios and any
        // unlisted string leave the scaler as set up in the scene.
        switch (globalManager.pkGameData.gameSettings.screenAspectRatio)
        {           
            case "3/4":
                break;

            case "10/16":
                break;

            case "2/3":
                break;

            case "9/18":
                mainCanvasScaler.referenceResolution = new Vector2(2200, 1080);
                break;
        }
    }

    void muteAudioSources()
    {
        // Slots 0 and 1 follow the effects mute, slot 2 follows the music mute; retryLevel,
        // pauseOn and pauseOff treat slot 2 as the music track.
        audioSources[0].setMute(globalManager.pkGameData.gameSettings.muteAudioEffects);
        audioSources[1].setMute(globalManager.pkGameData.gameSettings.muteAudioEffects);
        audioSources[2].setMute(globalManager.pkGameData.gameSettings.muteMusic);
    }

    void setGraphicSettings()
    {
        //Управление качеством графики...
        switch (globalManager.pkGameData.gameSettings.glQuality)
        {
            case graphicQuality.low:
                RenderSettings.fog = false;
                break;

            case graphicQuality.normal:
                break;

            case graphicQuality.high:
                break;
        }
    }

    void setCloth()
    {
        // Child 1 of the template is the animated body mesh and child 0's first child is the
        // ragdoll mesh; instanceHero treats child 0 as the ragdoll object.
        SkinnedMeshRenderer meshRend = flipHero.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>();
        SkinnedMeshRenderer ragdollMeshRend = flipHero.transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>();

        // Unity maps materials to submeshes by index, so the skin, hair and cloth order must match
        // the cloth meshes' submesh order; both renderers get the same set so the ragdoll matches
        // the animated body.
        meshRend.materials = new Material[3] {
            globalManager.pkGameData.stats.skinInf.skinMaterials[globalManager.pkGameData.stats.skinInf.currentSkin],
            globalManager.pkGameData.stats.skinInf.hairMaterials[globalManager.pkGameData.stats.skinInf.currentHair],
            globalManager.pkGameData.stats.skinInf.clothes[globalManager.pkGameData.stats.skinInf.currentCloth].mat
        };

        meshRend.sharedMesh = globalManager.pkGameData.stats.skinInf.clothes[globalManager.pkGameData.stats.skinInf.currentCloth].mesh;
        
        ragdollMeshRend.materials = new Material[3] {
            globalManager.pkGameData.stats.skinInf.skinMaterials[globalManager.pkGameData.stats.skinInf.currentSkin],
            globalManager.pkGameData.stats.skinInf.hairMaterials[globalManager.pkGameData.stats.skinInf.currentHair],
            globalManager.pkGameData.stats.skinInf.clothes[globalManager.pkGameData.stats.skinInf.currentCloth].mat
        };

        ragdollMeshRend.sharedMesh = globalManager.pkGameData.stats.skinInf.clothes[globalManager.pkGameData.stats.skinInf.currentCloth].mesh;
    }

    //Установка игрового окружения
    void setLevel()
    {
        //Если идет запись кадров, то остановить запись
        if (flipRecorder.instance.isRecording == true)
        {
            // setJump starts a recording on each first jump, so a leftover one is stopped before
            // the new attempt is set up.
            flipRecorder.instance.stopRecording();
        }

        // Clears particles left from the previous landing so they don't carry over into the new
        // zone.
        endPatricle[0].Clear();
        endPatricle[1].Clear();

        //Если не активен режим прохождения хэлпера, то показываем элементы управления
        if (inJumpHelp == false)
        {
            // Outside the tutorial this restores the chosen speed, which also undoes the 0 that
            // pauseOn sets when retryLevel is pressed from the pause page.
            Time.timeScale = 1.25f * gameSpeedFactor;
            jumpButton.gameObject.SetActive(true);
            swapStanceButton.gameObject.SetActive(true);
            swapFlipSideButton.gameObject.SetActive(true);
            swapFirstFlipButton.gameObject.SetActive(true);
            swapTwoFlipButton.gameObject.SetActive(true);

            // Execute buttons stay hidden until setJump shows them for the jump in progress.
            firstFlipButton.gameObject.SetActive(false);
            twoFlipButton.gameObject.SetActive(false);

            if (globalManager.gameMode == globalManager.gameModeInfo.free)
            {
                backPosBut.SetActive(true);
                nextPosBut.SetActive(true);
                gameSpeedButText.GetComponent<RectTransform>().parent.gameObject.SetActive(true);
            }
            pauseButton.SetActive(true);

            //Если запись была произведена - показываем кнопку ее воспроизведения
            if (flipRecorded == true)
            {
                // After the first jump of the scene the replay button is offered on every later
                // respawn.
                recordedBut.gameObject.SetActive(true);
            }
        }

        //Иначе сбрасываем хэлпер
        else
        {
            if (jumpHelper.instance != null)
            {
                // jumpHelper.instance may be null, so the reset is skipped when no helper exists.
                jumpHelper.instance.resetHelper();
            }
        }

        //Скрываем блюр на камере, и необходимые игровые элементы
        Camera.main.GetComponent<Blur>().enabled = false;
        // gamePage is switched off here and back on at the end of this method, after the new hero
        // is in place.
        fallPage.SetActive(false);
        pausePage.SetActive(false);
        gamePage.SetActive(false);

        // When showRecordedFlipStop has set the flag, the whole zone and coin block is skipped and
        // the previous endLine positions and coin stay where they were.
        if (dontUpdateEndPosition == false)
        {
            //Расчитываем точки конечных позиций
            rangeEndPositions = Mathf.Abs(Mathf.Abs(globalManager.levelPositionsInfo[currentLevelPosition].endPositions.rightPosition.x) - Mathf.Abs(globalManager.levelPositionsInfo[currentLevelPosition].endPositions.leftPosition.x)) * strictRangeFactor;

            // Width is the difference of the absolute x values of the position's two ends times
            // strictRangeFactor. Example: ends at x 2 and 8 give 6; after ten successes the factor
            // is 0.5 and the width 3. Anything under 1 is replaced by 0.8, so 6 × 0.1 = 0.6
            // becomes 0.8.
            if (rangeEndPositions < 1.0f)
            {
                rangeEndPositions = 0.8f;
            }

            // The zone start is drawn between the left end and the right end minus the width, so
            // the zone fits inside the position's range. Example: ends 2 and 8 with width 3 give
            // xMin between 2 and 5.
            xMin = Random.Range(globalManager.levelPositionsInfo[currentLevelPosition].endPositions.leftPosition.x, globalManager.levelPositionsInfo[currentLevelPosition].endPositions.rightPosition.x - rangeEndPositions);

            // endLine0 takes the left end's y and z, endLine1 the right end's, so only x is
            // randomized.
            endLine0.position = new Vector3(xMin,
                          globalManager.levelPositionsInfo[currentLevelPosition].endPositions.leftPosition.y,
                          globalManager.levelPositionsInfo[currentLevelPosition].endPositions.leftPosition.z);

            endLine1.position = new Vector3(xMin + rangeEndPositions,
                globalManager.levelPositionsInfo[currentLevelPosition].endPositions.rightPosition.y,
                globalManager.levelPositionsInfo[currentLevelPosition].endPositions.rightPosition.z);

            // The position's point is also where instanceHero spawns the hero.
            Vector3 levelPointMid = globalManager.levelPositionsInfo[currentLevelPosition].point;
            // The coin is hidden first so it stays hidden in tutorial mode, where the placement
            // block below is skipped.
            levelCoinObject.gameObject.SetActive(false);

            //Устанавливаем монетку с соответствии с конечными позициями
            if (inJumpHelp == false)
            {
                // mod picks how far, from 0.3 to 0.8, the coin sits between the spawn point and
                // the chosen zone edge. Example for y: spawn y 5, edge y 1, mod 0.5 gives 3, plus
                // a lift of 1.5 to 4, so 4.5 to 7.
                float mod = Random.Range(0.3f, 0.8f);

                // endLine1 is the reference edge when the spawn point is left of the zone's right
                // edge, otherwise endLine0; positions with dontRotate use a higher minimum lift of
                // 3 instead of 1.5.
                if (levelPointMid.x < endLine1.position.x)
                {
                    if (globalManager.levelPositionsInfo[currentLevelPosition].dontRotate == false)
                    {
                        levelCoinObject.transform.position = new Vector3(levelPointMid.x - (Mathf.Abs(endLine1.position.x) - Mathf.Abs(levelPointMid.x)) * mod,
                                  levelPointMid.y - (levelPointMid.y - endLine1.position.y) * mod + Random.Range(1.5f, 4f),
                                  levelPointMid.z);
                    }
                    else
                    {
                        levelCoinObject.transform.position = new Vector3(levelPointMid.x - (Mathf.Abs(endLine1.position.x) - Mathf.Abs(levelPointMid.x)) * mod,
                                levelPointMid.y - (levelPointMid.y - endLine1.position.y) * mod + Random.Range(3f, 4f),
                                levelPointMid.z);
                    }

                }
                else
                {
                    if (globalManager.levelPositionsInfo[currentLevelPosition].dontRotate == false)
                    {
                        levelCoinObject.transform.position = new Vector3(levelPointMid.x - (Mathf.Abs(endLine0.position.x) - Mathf.Abs(levelPointMid.x)) * mod,
                                                 levelPointMid.y - (levelPointMid.y - endLine0.position.y) * mod + Random.Range(1.5f, 4f),
                                                 levelPointMid.z);
                    }

                    else
                    {
                        levelCoinObject.transform.position = new Vector3(levelPointMid.x - (Mathf.Abs(endLine0.position.x) - Mathf.Abs(levelPointMid.x)) * mod,
                                                    levelPointMid.y - (levelPointMid.y - endLine0.position.y) * mod + Random.Range(3f, 4f),
                                                    levelPointMid.z);
                    }
                 
                }

                // The coin is shown only after its new position has been set.
                levelCoinObject.gameObject.SetActive(true);

                //Если текужий режим свободный - скрываем маркеры конечных позиций и монетку
                if (globalManager.gameMode == globalManager.gameModeInfo.free)
                {
                    // Free mode hides the zone markers and the coin; heroLanding never tests the
                    // zone in free mode.
                    endPatricle[0].gameObject.SetActive(false);
                    endPatricle[1].gameObject.SetActive(false);
                    endLine0.gameObject.SetActive(false);
                    endLine1.gameObject.SetActive(false);
                    levelCoinObject.gameObject.SetActive(false);
                }
            }
        }

        //Инстанциируем главного героя в текущем препятствии в соответствии со стойкой
        instanceHero(globalManager.levelPositionsInfo[currentLevelPosition].point);

        //Включаем игровую страницу для запуска геймплея
        gamePage.gameObject.SetActive(true);
    }

    void gamePageOn()
    {
        gamePage.SetActive(true);
    }

    void OnDisable()
    {
        // Clears the static handle so it does not keep pointing at a disabled manager.
        currentLevelManager = null;
    }

    public void bloodDisable()
    {
        // Expects a live hero; it sets the flag on currentFlipController without a null test.
        currentFlipController.bloodEffectOff = true;
    }

    public void instanceHero(Vector3 startInstancePoint)
    {
        //Если герой не уничтожен - уничтажаем
        if (currentFlipController != null)
        {
            // The old hero and the stored ragdoll object are both destroyed before the references
            // are replaced by the new clone's.
            Destroy(currentFlipController.gameObject);

            if (currentRagdollObject != null)
            {
                Destroy(currentRagdollObject);
            }
        }

        //Инстанциируем объект героя в активном препятствии
        GameObject heroObject = Instantiate(flipHero);

        currentRagdollObject = heroObject.transform.GetChild(0).gameObject;//Для деактивации при сохранении записи
        // The clone gets the stance, flip direction and obstacle flags kept here, so choices made
        // on earlier attempts carry over.
        currentFlipController = heroObject.GetComponent<flipController>();

        currentFlipController.startDirection = currentStartDirection;
        currentFlipController.flipDirection = currentFlipDirection;

        currentFlipController.isHorizontalbar = globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar;
        currentFlipController.dontRotate = globalManager.levelPositionsInfo[currentLevelPosition].dontRotate;

        //Устанавливаем положение героя с учетом всех инициализированных ранее параметров
        if (globalManager.levelPositionsInfo[currentLevelPosition].direction == positionDirection.right)
        {
            // The side string follows the position's direction, while the stance comes from
            // startDirection set above; heroHandStay selects the hands-up variant.
            currentFlipController.setup(startInstancePoint, "rightSide", heroHandStay);
        }
        else
        {
            currentFlipController.setup(startInstancePoint, "leftSide", heroHandStay);
        }

        // From here on ragdollRBs refers to the live clone's parts rather than the template's.
        ragdollRBs = currentFlipController.rigidbodyPartRagdoll;
        // The clone is activated only after setup has positioned it.
        heroObject.SetActive(true);

        //Устанавливаем настройки камеры и ее параметры
        Camera.main.GetComponent<cameraController>().targetOffset.z = globalManager.levelPositionsInfo[currentLevelPosition].zOffset;
        // The camera aims at the zone's midpoint. Example: endLine0.x 4 and endLine1.x 7 give 4 +
        // 3/2 = 5.5, at endLine0's height and z 0.
        Camera.main.GetComponent<cameraController>().endPositionTarget = new Vector3(Mathf.Abs(endLine0.position.x + (Mathf.Abs(Mathf.Abs(endLine1.position.x) - Mathf.Abs(endLine0.position.x)) / 2)), endLine0.position.y, 0);
        // The camera follows part 1 of the hero, the same part that showRecordedFlip makes
        // kinematic.
        Camera.main.GetComponent<cameraController>().target = currentFlipController.transformPart[1];
    }

    /// <summary>
    /// touchUp is false on press and true on release; the other flip button is disabled while this
    /// one is held, so only one flip trigger is active at a time.
    /// </summary>
    public void touchFirstFlipButton(bool touchUp)
    {
        //Если текущий контроллер перса не уничтожен
        if (currentFlipController != null)
        {
            //Если кнопка нажата - отключаем вторую кнопку флипа
            if (touchUp == false)
            {
                twoFlipButton.setActive(false);
            }

            else
            {
                twoFlipButton.setActive(true);
            }

            if (jumpHelper.instance != null)
            {
                if (inJumpHelp == true)
                {
                    // In the tutorial a first-flip press moves the helper to step 2.
                    jumpHelper.instance.setHelpStep(2);
                }
            }

            // Passes the press state together with the flip index chosen by swapFlipBut.
            currentFlipController.setFlipState(touchUp, firstFlip);
        }
    }

    public void touchTwoFlipButton(bool touchUp)
    {
        //Если текущий контроллер перса не уничтожен
        if (currentFlipController != null)
        {
            //Если кнопка нажата - отключаем первую кнопку флипа
            if (touchUp == false)
            {
                // Mirror of touchFirstFlipButton for the second flip, without a tutorial step.
                firstFlipButton.setActive(false);
            }

            else
            {
                firstFlipButton.setActive(true);
            }

            // twoFlip is always a real index here because setJump only shows this button when
            // twoFlip < flipCount.
            currentFlipController.setFlipState(touchUp, twoFlip);
        }
    }

    public void setJump()
    {
        //Если текущий контроллер перса не уничтожен
        if (currentFlipController != null)
        {
            // The block runs only on the first press of an attempt: the stance selector is still
            // visible then, it is hidden inside the block, and setLevel shows it again for the
            // next attempt. The tutorial skips the block.
            if (swapStanceButton.gameObject.activeSelf == true && inJumpHelp == false)
            {
                //Если текущий уровень - свободный просмотр
                if (globalManager.gameMode == globalManager.gameModeInfo.free)
                {
                    backPosBut.SetActive(false);
                    nextPosBut.SetActive(false);
                    gameSpeedButText.GetComponent<RectTransform>().parent.gameObject.SetActive(false);
                }

                //Скрываем кнопки настройки флипа и показываем кнопки исполнения
                swapStanceButton.gameObject.SetActive(false);
                swapFlipSideButton.gameObject.SetActive(false);
                swapFirstFlipButton.gameObject.SetActive(false);
                swapTwoFlipButton.gameObject.SetActive(false);
                recordedBut.gameObject.SetActive(false);

                firstFlipButton.gameObject.SetActive(true);

                // Keeps the 49 marker out of the flips lookup; with nothing unlocked beyond flip 0
                // the second execute button stays hidden.
                if (twoFlip < globalManager.flipCount)
                {
                    twoFlipButton.gameObject.SetActive(true);
                    twoFlipButton.swapSprite(globalManager.pkGameData.stats.flips[twoFlip].icon);

                    if (twoFlip == 3 || twoFlip == 5)
                    {
                        twoFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
                    }
                    else
                    {
                        twoFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(170, 170);
                    }
                }

                // The execute buttons use child 1 for the icon, with the same 150/170 size rule as
                // the selectors.
                firstFlipButton.swapSprite(globalManager.pkGameData.stats.flips[firstFlip].icon);

                if (firstFlip == 3 || firstFlip == 5)
                {
                    firstFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
                }
                else
                {
                    firstFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(170, 170);
                }

                //Вычисляем положение камеры для корректной работы видеопроигрывателя
                prevCameraTargetOffset = Camera.main.GetComponent<cameraController>().targetOffset;
                prevEndPositionTarget = Camera.main.GetComponent<cameraController>().endPositionTarget;

                // From now on setLevel shows the replay button.
                flipRecorded = true;

                // Frame resizing is turned off only for ordinary positions that are neither a bar
                // nor dontRotate; every other position turns it on.
                if (globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == false && globalManager.levelPositionsInfo[currentLevelPosition].dontRotate == false)
                {
                    flipRecorder.instance.resizeFrames = false;
                }
                else
                {
                    flipRecorder.instance.resizeFrames = true;
                }

                globalManager.pkGameData.stats.jumps++;
                // The jump counter is stored on every first press, tutorial excluded.
                PlayerPrefs.SetInt("stats_jumps", globalManager.pkGameData.stats.jumps);

                // Records the hero's transformPart array; setLevel and showFallPage stop the
                // recording.
                flipRecorder.instance.record(currentFlipController.transformPart);
            }

            if (jumpHelper.instance != null)
            {
                if (inJumpHelp == true)
                {
                    // In the tutorial every jump press moves the helper to step 1, whether or not
                    // it is the first press.
                    jumpHelper.instance.setHelpStep(1);
                }
            }

            currentFlipController.setJump();
            // Ads stay blocked from the jump until showFallPage sets canShowAds back to true.
            adsManager.canShowAds = false;
        }

    }

    public void jumpButtonOff()
    {
        // Hides the jump button and re-enables both flip buttons through the button type's own
        // setActive, separate from GameObject activation.
        jumpButton.gameObject.SetActive(false);
        firstFlipButton.setActive(true);
        twoFlipButton.setActive(true);
    }

    public void flipButtonsOff()
    {
        // Hides both execute buttons; setJump shows them again on the next attempt.
        firstFlipButton.gameObject.SetActive(false);
        twoFlipButton.gameObject.SetActive(false);
    }

    //Вывод страницы падения
    public void fallOn()
    {
        // The pause button is hidden for the rest of the failed attempt; setLevel shows it again.
        pauseButton.SetActive(false);

        //Повышение статистики
        globalManager.pkGameData.stats.falls++;
        // Falls are counted in every mode, tutorial included.
        PlayerPrefs.SetInt("stats_falls", globalManager.pkGameData.stats.falls);

        //В режиме свободного просмотра или хэлпера
        if (globalManager.gameMode == globalManager.gameModeInfo.free || inJumpHelp == true)
        {
            // Free mode and the tutorial skip the fall page and respawn after 2 seconds; the
            // tutorial ends instead once the helper is past step 6 and its dontRight flag is
            // false.
            clearJumpInfo();

            if (inJumpHelp == false)
            {
                Invoke("setLevel", 2f);
            }
            else
            {
                if (jumpHelper.instance != null)
                {
                    if (jumpHelper.instance.helpStep > 6 && jumpHelper.instance.dontRight == false)
                    {
                        jumpHelper.instance.completeTutorial();
                    }
                    else
                    {
                        Invoke("setLevel", 2f);
                    }

                }
                else
                {
                    Invoke("setLevel", 2f);
                }
            }
        }

        else
        {
            clearJumpInfo();
            // Normal play shows the fall page after 2 seconds; retryLevel and home cancel this
            // pending call by name, so renaming showFallPage breaks both.
            Invoke("showFallPage", 2.0f);
        }
    }

    //Записываем статистику и выводим страницу падения с необходимой информацией
    void showFallPage()
    {
        if (flipRecorder.instance.isRecording == true)
        {
            // Stops the jump recording before the fall page appears.
            flipRecorder.instance.stopRecording();
        }

        currentLevelManager.audioSources[0].playClip(9);
        gamePage.SetActive(false);

        Camera.main.GetComponent<Blur>().enabled = true;

        // Shows the run score and stores it as the level best under "levelScore" plus the level
        // index when it beats the saved value.
        endPage_scoreText.text = "Score: " + (score).ToString();

        if (score > globalManager.pkGameData.levels[globalManager.currentLevel].score)
        {
            globalManager.pkGameData.levels[globalManager.currentLevel].score = score;
            PlayerPrefs.SetInt("levelScore" + globalManager.currentLevel, score);
        }

        endPage_bestScoreText.text = "Best score: " + globalManager.pkGameData.levels[globalManager.currentLevel].score;


        // Banks the run's coins into the saved total and the lifetime counter. Example: 3 run
        // coins and a total of 40 give 43. retryLevel and home only bank while the pause page is
        // open, so a retry from this page does not add them again.
        globalManager.pkGameData.stats.coinCount += coinCount;
        PlayerPrefs.SetInt("coinCount", globalManager.pkGameData.stats.coinCount);

        globalManager.pkGameData.stats.totalCoinsReceived += coinCount;
        PlayerPrefs.SetInt("stats_totalCoinsReceived", globalManager.pkGameData.stats.totalCoinsReceived);

        fallPage_coinText.text = globalManager.pkGameData.stats.coinCount.ToString();
        // Places the coin icon after the total's digits.
        alignCoinCountTxt(fallPage_coinText, fallPage_coinIcon);

        // Free mode keeps the scene's fall page layout; otherwise there are two layouts, with
        // child 5 (the one showRewardVideo hides) shown and the rest spread out when a reward is
        // ready, or child 5 hidden and the rest packed tighter.
        if (globalManager.gameMode != globalManager.gameModeInfo.free)
        {

            if (adsManager.rewardIsReady == true)
            {
                fallPage.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(0,308.14f);
                fallPage.GetComponent<RectTransform>().GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(0,191f);
                fallPage.GetComponent<RectTransform>().GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(0,107.8f);
                fallPage.GetComponent<RectTransform>().GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(-27.55f,16.39999f);

                fallPage.GetComponent<RectTransform>().GetChild(5).gameObject.SetActive(true);
                fallPage.GetComponent<RectTransform>().GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -83.11f);

                fallPage.GetComponent<RectTransform>().GetChild(6).GetComponent<RectTransform>().anchoredPosition = new Vector2(110, -256f);
                fallPage.GetComponent<RectTransform>().GetChild(7).GetComponent<RectTransform>().anchoredPosition = new Vector2(-110, -256f);
            }
            else
            {
                fallPage.GetComponent<RectTransform>().GetChild(5).gameObject.SetActive(false);

                fallPage.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 242.25f);
                fallPage.GetComponent<RectTransform>().GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 125.11f);
                fallPage.GetComponent<RectTransform>().GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 41.90997f);
                fallPage.GetComponent<RectTransform>().GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(-27.55f, -49.49002f);

                fallPage.GetComponent<RectTransform>().GetChild(6).GetComponent<RectTransform>().anchoredPosition = new Vector2(110, -204.41f);
                fallPage.GetComponent<RectTransform>().GetChild(7).GetComponent<RectTransform>().anchoredPosition = new Vector2(-110, -204.41f);
            }
        }

        fallPage.SetActive(true);
        // Re-allows ads that setJump blocked.
        adsManager.canShowAds = true;
    }

    //Событие для кнопки перезапуска препятствий на страницах паузы и fail
    public void retryLevel()
    {
        // Restarts the music, which pauseOn paused when retrying from the pause page.
        currentLevelManager.audioSources[2].play();
        currentLevelManager.audioSources[0].playClip(7);

        // Coins and best score are banked here only when leaving from the pause page, because
        // showFallPage already banked them on the fall page path.
        if (pausePage.activeSelf == true)
        {
            globalManager.pkGameData.stats.coinCount += coinCount;
            PlayerPrefs.SetInt("coinCount", globalManager.pkGameData.stats.coinCount);

            globalManager.pkGameData.stats.totalCoinsReceived += coinCount;
            PlayerPrefs.SetInt("stats_totalCoinsReceived", globalManager.pkGameData.stats.totalCoinsReceived);

            if (score > globalManager.pkGameData.levels[globalManager.currentLevel].score)
            {
                globalManager.pkGameData.levels[globalManager.currentLevel].score = score;
                PlayerPrefs.SetInt("levelScore" + globalManager.currentLevel, score);
            }
        }

        // Drops a pending fall page so it cannot appear over the restarted run.
        CancelInvoke("showFallPage");

        // Resets the run to position 0 with zero score and coins; setLevel below rolls a new zone
        // because dontUpdateEndPosition is cleared.
        currentLevelPosition = 0;
        score = 0;
        coinCount = 0;
        scoreText.text = "0";
        coinCountText.text = "0";
        clearJumpInfo();

        swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        // Stance reset uses the same rule as Start: side opposite to the first position's
        // direction, with the icon matching it.
        if (globalManager.levelPositionsInfo[0].direction == positionDirection.right)
        {
            swapStanceButton.swapSprite(0);
            currentStartDirection = "left";
            currentFlipDirection = -1;
        }

        else
        {
            swapStanceButton.swapSprite(1);
            currentStartDirection = "right";
            currentFlipDirection = 1;
        }
        swapFlipSideButton.swapSprite(0);

        // Back to the back-side flip icon and offset, matching swapFlipDirection's branch that
        // clears isFrontSide.
        isFrontSide = false;
        // Hands-down stance and no pending trick points.
        numberStance = 0;
        heroHandStay = false;
        flipScore = 0;

        swapFlipSideButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.7999878f, 0.7999878f);
        // Restores the full zone width for the new run.
        strictRangeFactor = 1.0f;

        dontUpdateEndPosition = false;

        //Записываем статистику
        globalManager.pkGameData.stats.matches++;
        // A retry counts as another match.
        PlayerPrefs.SetInt("stats_mathes", globalManager.pkGameData.stats.matches);

        setLevel();
    }

    //Событие для кнопки возвращения на главную страницу
    public void home()
    {
        // Same banking rule as retryLevel: coins and best score are saved only when leaving from
        // the pause page.
        currentLevelManager.audioSources[0].playClip(7);

        if (pausePage.activeSelf == true)
        {
            globalManager.pkGameData.stats.coinCount += coinCount;
            PlayerPrefs.SetInt("coinCount", globalManager.pkGameData.stats.coinCount);

            globalManager.pkGameData.stats.totalCoinsReceived += coinCount;
            PlayerPrefs.SetInt("stats_totalCoinsReceived", globalManager.pkGameData.stats.totalCoinsReceived);

            if (score > globalManager.pkGameData.levels[globalManager.currentLevel].score)
            {
                globalManager.pkGameData.levels[globalManager.currentLevel].score = score;
                PlayerPrefs.SetInt("levelScore" + globalManager.currentLevel, score);
            }
        }

        
        // Cancels a pending fall page before the scene is left.
        CancelInvoke("showFallPage");

        if (currentFlipController)
        {
            // Stops the hero's physics while the load image fades in.
            currentFlipController.stopRigidbodySimulation();
        }

        // Update raises the image's alpha by 2 per second and loads scene 0 once it is opaque.
        // Time.deltaTime scales with Time.timeScale, so the reset to 1 lets the fade run after a
        // pause had set 0.
        loadImage.gameObject.SetActive(true);
        showLoadImage = true;
        Time.timeScale = 1.00f;
    }

    //Событие для кнопки запуска страницы паузы
    public void pauseOn()
    {
        currentLevelManager.audioSources[0].playClip(7);
        // Music is paused, not stopped; pauseOff and retryLevel resume it.
        currentLevelManager.audioSources[2].pause();
        gamePage.SetActive(false);

        Camera.main.GetComponent<Blur>().enabled = true;
        // Saves the running time scale for pauseOff. At 0 the physics stop, and Update's trick
        // points, which grow with Time.deltaTime, stop too.
        startScaleTime = Time.timeScale;
        Time.timeScale = 0;

        // Free mode hides the score texts and moves children 0, 4, 5 and 6 into a compact layout;
        // otherwise the page shows the run's score, the stored best and the run's coins.
        if (globalManager.gameMode == globalManager.gameModeInfo.free)
        {
            pausePage_scoreText.gameObject.SetActive(false);
            pausePage_bestScoreText.gameObject.SetActive(false);
            pausePage_coinText.gameObject.SetActive(false);

            pausePage.GetComponent<RectTransform>().GetChild(0).GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(0, 147f);

            pausePage.GetComponent<RectTransform>().GetChild(4).GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(pausePage.GetComponent<RectTransform>().GetChild(4).GetComponent<RectTransform>().anchoredPosition.x, -96f);
            pausePage.GetComponent<RectTransform>().GetChild(5).GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(pausePage.GetComponent<RectTransform>().GetChild(5).GetComponent<RectTransform>().anchoredPosition.x, -96f);
            pausePage.GetComponent<RectTransform>().GetChild(6).GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(pausePage.GetComponent<RectTransform>().GetChild(6).GetComponent<RectTransform>().anchoredPosition.x, -96f);
        }
        else
        {
            pausePage_scoreText.text = "Score: " + score.ToString();
            pausePage_bestScoreText.text = "Best score: " + globalManager.pkGameData.levels[globalManager.currentLevel].score;
            pausePage_coinText.text = coinCount.ToString();

            alignCoinCountTxt(pausePage_coinText, pausePage_coinIcon);
        }


        pausePage.SetActive(true);
    }


    /// <summary>
    /// Moves the coin icon right by text length so it sits after the digits. Example: "43" has 2
    /// characters and puts the icon at x 65.7. An empty text or more than 6 characters leaves the
    /// icon where it is.
    /// </summary>
    private void alignCoinCountTxt(Text coinTextClass, RectTransform coinIconClass)
    {
        switch (coinTextClass.text.Length)
        {
            case 1:
                coinIconClass.anchoredPosition = new Vector2(51.7f, coinIconClass.anchoredPosition.y);
                break;

            case 2:
                coinIconClass.anchoredPosition = new Vector2(65.7f, coinIconClass.anchoredPosition.y);
                break;

            case 3:
                coinIconClass.anchoredPosition = new Vector2(77f, coinIconClass.anchoredPosition.y);
                break;

            case 4:
                coinIconClass.anchoredPosition = new Vector2(93.8f, coinIconClass.anchoredPosition.y);
                break;

            case 5:
                coinIconClass.anchoredPosition = new Vector2(107.8f, coinIconClass.anchoredPosition.y);
                break;

            case 6:
                coinIconClass.anchoredPosition = new Vector2(121.6f, coinIconClass.anchoredPosition.y);
                break;
        }
    }

    //Выключение страницы паузы
    public void pauseOff()
    {
        currentLevelManager.audioSources[0].playClip(7);
        // Resumes the music paused by pauseOn.
        currentLevelManager.audioSources[2].play();

        pausePage.SetActive(false);
        gamePage.SetActive(true);

        Camera.main.GetComponent<Blur>().enabled = false;
        // Restores the scale saved by pauseOn, normally 1.25 times the speed factor.
        Time.timeScale = startScaleTime;
    }

    /// <summary>
    /// Zone width and start computed by setLevel; they keep their values across attempts while
    /// dontUpdateEndPosition is set.
    /// </summary>
    float rangeEndPositions;
    float xMin;

    /// <summary>
    /// Set by setJump on the first jump; setLevel then shows the replay button.
    /// </summary>
    bool flipRecorded;

    /// <summary>
    /// Camera offset and target saved in setJump and restored by showRecordedFlip.
    /// </summary>
    Vector3 prevCameraTargetOffset;
    Vector3 prevEndPositionTarget;
    public Text fallPage_coinText;
    public Text endPage_scoreText;
    public Text endPage_bestScoreText;
    public RectTransform fallPage_coinIcon;
    public RectTransform fallPage_homeButton;
    public RectTransform fallPage_retryButton;

    /// <summary>
    /// Time scale saved by pauseOn and restored by pauseOff.
    /// </summary>
    float startScaleTime;
    public Text pausePage_coinText;
    public Text pausePage_scoreText;
    public Text pausePage_bestScoreText;
    public RectTransform pausePage_coinIcon;

    /// <summary>
    /// Stepping buttons that call changeLevelPosition; shown only in free mode.
    /// </summary>
    public GameObject backPosBut;
    public GameObject nextPosBut;

    /// <summary>
    /// Trick points accumulated by Update; added to score on a successful landing and zeroed on
    /// every landing result and on retry.
    /// </summary>
    float flipScore;
    /// <summary>
    /// Remembers whether the coin was visible before showRecordedFlip hid it.
    /// </summary>
    bool coinActiveOn;

    public GameObject comboPage_homeButton;
    public GameObject comboPage_retryButton;


    //Метод, вызывающийся при приземлении
    public void heroLanding(Vector3 landingPosition, Vector3 landingFootPosition, int flipCount, float distance, float height)
    {
        // The pause button is hidden until setLevel prepares the next attempt.
        pauseButton.SetActive(false);

        //Подсчет статистики
        switch (flipCount)
        {
            // Only exactly two and three flips are counted in the stats; other counts are scored
            // but not tallied.
            case 2:
                globalManager.pkGameData.stats.doubleFlips++;
                PlayerPrefs.SetInt("stats_doubleFlips", globalManager.pkGameData.stats.doubleFlips);
                break;

            case 3:
                globalManager.pkGameData.stats.tripleFlips++;
                PlayerPrefs.SetInt("stats_tripleFlips", globalManager.pkGameData.stats.tripleFlips);
                break;
        }

        //При режиме свободного просмотра и запуске хэлпера
        if (globalManager.gameMode == globalManager.gameModeInfo.free || inJumpHelp == true)
        {
            // Free mode and the tutorial only record the landing sound and never score or check
            // the zone.
            flipRecorder.instance.recordAudioEffect(0, 1, 0);

            clearJumpInfo();

            if (inJumpHelp == true && jumpHelper.instance != null)
            {
                // Any tutorial landing ends the tutorial; in free mode the same position respawns
                // after 2 seconds.
                currentLevelManager.audioSources[0].playClip(10);
                jumpHelper.instance.completeTutorial();
            }
            else
            {
                currentLevelManager.audioSources[0].playClip(0);
                Invoke("setLevel", 2.0f);
            }
        }

        //Если приземление в конечные позиции - меняем препятствие
        else if ((landingPosition.x > endLine0.position.x && landingPosition.x < endLine1.position.x) || (landingFootPosition.x > endLine0.position.x && landingFootPosition.x < endLine1.position.x && Mathf.Abs(landingPosition.y - endLine1.position.y) < 0.05f))
        {
            // Reached when the body's x lies strictly inside the zone, or the foot's x lies inside
            // and the body is within 0.05 of endLine1's height. Example: zone 4 to 7, body x 3.9,
            // foot x 4.2, height gap 0.03 counts as success.
            currentLevelManager.audioSources[0].playClip(10);
            flipRecorder.instance.recordAudioEffect(0, 1, 0);

            // Each success narrows the next zone. Example: after 18 successes the factor is 0.1;
            // the 19th gives 0.05, which is raised to 0.08.
            strictRangeFactor -= 0.05f;
            if (strictRangeFactor < 0.08f)
            {
                strictRangeFactor = 0.08f;
            }

            // Clearing first restarts the edge effects even if they are still playing.
            endPatricle[0].Clear();
            endPatricle[1].Clear();

            endPatricle[0].Play();
            endPatricle[1].Play();

            //Если текущее препятсвие не последнее
            if (currentLevelPosition < globalManager.levelPositionsInfo.Length - 1)
            {
                // Advances to the next position; the last one wraps to 0 in the else branch.
                currentLevelPosition++;

                //Если прошлое препятствие отличается по стойке от нового
                if (globalManager.levelPositionsInfo[currentLevelPosition].direction != globalManager.levelPositionsInfo[currentLevelPosition - 1].direction)
                {
                    // Net rule for the stance toggle below: it happens when the directions differ
                    // and neither position is a bar, or when they match and at least one is a bar.
                    // Different directions with a bar involved, and equal directions without one,
                    // keep the stance.
                    if (globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == false && globalManager.levelPositionsInfo[currentLevelPosition - 1].isHorizontalBar == false)
                    {
                        if (currentStartDirection == "right")
                        {
                            swapStanceButton.swapSprite(0);
                            currentStartDirection = "left";
                        }

                        else
                        {
                            swapStanceButton.swapSprite(1);
                            currentStartDirection = "right";
                        }

                        if (currentFlipDirection < 0)
                        {
                            currentFlipDirection = 1;
                        }

                        else
                        {
                            currentFlipDirection = -1;
                        }
                    }


                }
                //Или если одно из препятствий - пруток, изменяем сторону стойки и флипа
                else if (globalManager.levelPositionsInfo[currentLevelPosition - 1].isHorizontalBar == true || globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == true)
                {
                    if (currentStartDirection == "right")
                    {
                        swapStanceButton.swapSprite(0);
                        currentStartDirection = "left";
                    }

                    else
                    {
                        swapStanceButton.swapSprite(1);
                        currentStartDirection = "right";
                    }

                    if (currentFlipDirection < 0)
                    {
                        currentFlipDirection = 1;
                    }

                    else
                    {
                        currentFlipDirection = -1;
                    }


                }
            }

            //Иначе выбираем нулевой индекс в массиве препятствий
            else
            {
                // Wrapping compares position 0 with the last position under the same toggle rule.
                currentLevelPosition = 0;

                //Если прошлое препятствие отличается по стойке от нового
                if (globalManager.levelPositionsInfo[currentLevelPosition].direction != globalManager.levelPositionsInfo[globalManager.levelPositionsInfo.Length - 1].direction)
                {
                    if (globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == false && globalManager.levelPositionsInfo[globalManager.levelPositionsInfo.Length - 1].isHorizontalBar == false)
                    {
                        if (currentStartDirection == "right")
                        {
                            swapStanceButton.swapSprite(0);
                            currentStartDirection = "left";
                        }

                        else
                        {
                            swapStanceButton.swapSprite(1);
                            currentStartDirection = "right";
                        }

                        if (currentFlipDirection < 0)
                        {
                            currentFlipDirection = 1;
                        }

                        else
                        {
                            currentFlipDirection = -1;
                        }
                    }


                }
                //Или если одно из препятствий - пруток, изменяем сторону стойки и флипа
                else if (globalManager.levelPositionsInfo[globalManager.levelPositionsInfo.Length - 1].isHorizontalBar == true || globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == true)
                {
                    if (currentStartDirection == "right")
                    {
                        swapStanceButton.swapSprite(0);
                        currentStartDirection = "left";
                    }

                    else
                    {
                        swapStanceButton.swapSprite(1);
                        currentStartDirection = "right";
                    }

                    if (currentFlipDirection < 0)
                    {
                        currentFlipDirection = 1;
                    }

                    else
                    {
                        currentFlipDirection = -1;
                    }


                }
            }

            //Если текущее особое препятствие - сбрасываем до праведного угла на кнопке обмена исполнения флипа
            if (globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == true)
            {
                // Bar positions show the stance icon upright; elsewhere the hands-up stances
                // (numberStance 2 or 3) turn it 180 degrees.
                swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
            }

            //В противном случае, если стойка обыная, и ранее были установлены руки горе (переходим со стойки на стойку "по рукам")
            else if (numberStance > 1 && numberStance <= 3)
            {
                swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
            }

            else
            {
                swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
            }

            //Вычиляемая награда за приземление
            int score_p = 0;

            // Landing points are (int)distance plus (int)(height / 2), times the flip count (at
            // least 1), times 3. Example: distance 7.6 and height 5 give 7 + 2 = 9; a double flip
            // makes 18, times 3 is 54. Trick points are then added on top.
            score_p += (int)distance;
            score_p += (int)(height / 2);

            if (flipCount < 1)
            {
                flipCount = 1;
            }

            score_p *= flipCount;
            score_p *= 3;

            score += score_p;

            score += (int)flipScore;
            scoreText.text = score.ToString();
            // flipScore is zeroed so the next jump's tricks start from zero.
            flipScore = 0;

            // At landing row 0 still holds the trick line Update last wrote. With fewer than two
            // flips it moves to row 1 and row 0 gets the landing line, only if points are above
            // zero; with more flips it moves to row 2, row 0 names the flip and row 1 shows the
            // landing points.
            if (flipCount < 2)
            {
                if (score_p > 0)
                {
                    jumpInfoText[1].text = jumpInfoText[0].text;
                    jumpInfoText[0].text = "<color=#FF6B6B>Landing</color> + " + score_p + " points";
                }
            }

            else
            {
                jumpInfoText[2].text = jumpInfoText[0].text;

                jumpInfoText[0].text = "<color=#FFC175>";
                jumpInfoText[1].text = "<color=#FF6B6B>Landing</color> + " + score_p + " points";

                switch (flipCount)
                {
                    case 2:
                        jumpInfoText[0].text += "Double flip</color>";
                        break;

                    case 3:
                        jumpInfoText[0].text += "Triple flip</color>";
                        break;

                    default:
                        // Counts above three are shown with their number, for example "4x flip".
                        jumpInfoText[0].text += flipCount + "x flip </color>";
                        break;
                }

            }

            //Ждем 3 секунды и сбрасывем текст информации о прыжке
            dontUpdateEndPosition = false;
            // Info clears at 3 seconds, a second after setLevel runs at 2, so it stays visible
            // briefly into the next attempt. Both calls go by method name, so renaming either
            // method breaks them.
            Invoke("clearJumpInfo", 3.0f);
            Invoke("setLevel", 2.0f);
        }

        //В противном случае, если фейл - вывод страницы падения
        else
        {
            // A miss discards the trick points and opens the fall page after 2 seconds.
            currentLevelManager.audioSources[0].playClip(0);
            flipRecorder.instance.recordAudioEffect(0, 1, 0);

            flipScore = 0;
            clearJumpInfo();
            pauseButton.SetActive(false);
            Invoke("showFallPage", 2.0f);
        }
    }

    public GameObject recordedBut;
    /// <summary>
    /// Stance index from 0 to 3; values 2 and 3 are the hands-up variants that set heroHandStay.
    /// retryLevel resets it to 0.
    /// </summary>
    int numberStance;
    /// <summary>
    /// Hands-up choice passed to flipController.setup on every spawn and to swapStance on every
    /// change.
    /// </summary>
    bool heroHandStay;

    /// <summary>
    /// Custom button type offering swapSprite, setActive and swapSpriteGraphics; the four swap
    /// buttons select settings and the last two execute flips.
    /// </summary>
    public button swapStanceButton;
    public button swapFlipSideButton;
    public button swapFirstFlipButton;
    public button swapTwoFlipButton;
    public button firstFlipButton;
    public button twoFlipButton;

    //Событие для кнопки смены препятствия с переходом на следующее
    public void changeLevelPosition(bool next)
    {
        // The target index is worked out separately so both the old and new positions can be
        // compared before currentLevelPosition changes.
        currentLevelManager.audioSources[0].playClip(7);

        //Создаем новуюю переменную и следим краем в массиве препятствий
        int levelPosition = currentLevelPosition;

        // Steps wrap at both ends. Example: with 5 positions, going back from 0 gives 4 and going
        // forward from 4 gives 0.
        if (next == true)
        {
            if (currentLevelPosition < globalManager.levelPositionsInfo.Length - 1)
            {
                levelPosition++;
            }
            else
            {
                levelPosition = 0;
            }
        }

        else
        {
            if (currentLevelPosition > 0)
            {
                levelPosition--;
            }
            else
            {
                levelPosition = globalManager.levelPositionsInfo.Length - 1;
            }
        }

        //Если новое препятствие отличается по стойке - меняем сторону флипа
        if (globalManager.levelPositionsInfo[levelPosition].direction != globalManager.levelPositionsInfo[currentLevelPosition].direction)
        {
            // Uses the same toggle rule as heroLanding: different directions without a bar, or
            // equal directions with a bar.
            if (globalManager.levelPositionsInfo[levelPosition].isHorizontalBar == false && globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == false)
            {
                if (currentStartDirection == "right")
                {
                    swapStanceButton.swapSprite(0);
                    currentStartDirection = "left";
                }
                else
                {
                    swapStanceButton.swapSprite(1);
                    currentStartDirection = "right";
                }

                if (currentFlipDirection < 0)
                {
                    currentFlipDirection = 1;
                }
                else
                {
                    currentFlipDirection = -1;
                }
            }
        }
        else if (globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == true || globalManager.levelPositionsInfo[levelPosition].isHorizontalBar == true)
        {
            if (currentStartDirection == "right")
            {
                swapStanceButton.swapSprite(0);
                currentStartDirection = "left";
            }

            else
            {
                swapStanceButton.swapSprite(1);
                currentStartDirection = "right";
            }

            if (currentFlipDirection < 0)
            {
                currentFlipDirection = 1;
            }

            else
            {
                currentFlipDirection = -1;
            }
        }

        // Same icon rotation rule as heroLanding, applied for the target position.
        if (globalManager.levelPositionsInfo[levelPosition].isHorizontalBar == true)
        {
            swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        }
        else if (numberStance > 1 && numberStance <= 3)
        {
            swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
        }

        else
        {
            swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        }

        // Commits the new index only after the comparisons, then setLevel lays out the zone and
        // respawns the hero there.
        currentLevelPosition = levelPosition;
        setLevel();
    }

    void Update()
    {
        //Плавное скрытие и показ картинки загрузки
        if (hideLoadImage == true)
        {
            // Alpha falls by 2 per second, so a full fade takes about half a second of scaled
            // time; once it is nearly zero, alpha is pinned to 0 and the image deactivated.
            if (loadImage.color.a > 0.001f)
            {
                loadImage.color = new Color(loadImage.color.r, loadImage.color.g, loadImage.color.b, loadImage.color.a - 2f * Time.deltaTime);
            }

            else
            {
                loadImage.color = new Color(loadImage.color.r, loadImage.color.g, loadImage.color.b, 0);
                loadImage.gameObject.SetActive(false);
                hideLoadImage = false;
            }
        }

        if (showLoadImage == true)
        {
            // Alpha rises by 2 per second; once it is nearly full, it is pinned to 1 and scene 0
            // is loaded, which ends this scene.
            if (loadImage.color.a < 0.999f)
            {
                loadImage.color = new Color(loadImage.color.r, loadImage.color.g, loadImage.color.b, loadImage.color.a + 2f * Time.deltaTime);
            }

            else
            {
                loadImage.color = new Color(loadImage.color.r, loadImage.color.g, loadImage.color.b, 1);
                showLoadImage = false;
                SceneManager.LoadScene(0);
            }

        }

        //Если текущий контроллер героя не уничтожен, и это не свободный режим времени, рассчитываем баллы за флип
        if (currentFlipController != null)
        {
            // Outside free mode and the tutorial, trick points accrue while currentFlip is at most
            // 10, at (currentFlip + 1) × 10 per second. Example: currentFlip 2 for half a second
            // adds 15, and row 0 shows the running total.
            if (currentFlipController.currentFlip <= 10 && globalManager.gameMode != globalManager.gameModeInfo.free && inJumpHelp == false)
            {
                flipScore += Time.deltaTime * ((currentFlipController.currentFlip + 1) * 10);
                jumpInfoText[0].text = "<color=#ff1a66>Trick</color> + " + ((int)(flipScore)).ToString() + " points";
            }
        }
    }

    //Кнопка повтора флипа
    public void showRecordedFlip()
    {
        // The coin's visibility is stored so showRecordedFlipStop can restore it after the replay.
        if (levelCoinObject.gameObject.activeSelf == true)
        {
            coinActiveOn = true;
            levelCoinObject.gameObject.SetActive(false);
        }
        else
        {
            coinActiveOn = false;
        }

        // Every control and counter is hidden so the replay plays on a clear screen.
        scoreText.gameObject.SetActive(false);
        coinCountText.gameObject.SetActive(false);
        clearJumpInfo();

        recordedBut.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
        swapStanceButton.gameObject.SetActive(false);
        swapFlipSideButton.gameObject.SetActive(false);
        swapFirstFlipButton.gameObject.SetActive(false);
        swapTwoFlipButton.gameObject.SetActive(false);
        jumpButton.gameObject.SetActive(false);

        if (globalManager.gameMode == globalManager.gameModeInfo.free)
        {
            backPosBut.SetActive(false);
            nextPosBut.SetActive(false);
            gameSpeedButText.GetComponent<RectTransform>().parent.gameObject.SetActive(false);
        }

        //Отключаем анимацию, физику и коллайдеры героя на время воспроизведения записи
        currentFlipController.GetComponent<Animator>().enabled = false;
        // The live clone is frozen for playback: part 1 goes kinematic and loses its fallCollision
        // component, colliders are disabled and the controller is switched off. Because the
        // component is destroyed, showRecordedFlipStop respawns a fresh clone through setLevel.
        currentFlipController.transformPart[1].GetComponent<Rigidbody>().isKinematic = true;
        Destroy(currentFlipController.transformPart[1].GetComponent<fallCollision>());

        for (int i = 0; i < currentFlipController.transformPart.Length; i++)
        {
            if (currentFlipController.transformPart[i].GetComponent<Collider>())
            {
                currentFlipController.transformPart[i].GetComponent<Collider>().enabled = false;
            }
        }

        currentFlipController.enabled = false;

        // Restores the camera framing saved at jump time so the replay is shown as the jump was.
        cameraController.activeCamera.targetOffset = prevCameraTargetOffset;
        cameraController.activeCamera.endPositionTarget = prevEndPositionTarget;

        // The recorder drives the frozen parts, and the camera jumps to its target instead of
        // easing in.
        flipRecorder.instance.showRecordedFlip(currentFlipController.transformPart);
        cameraController.activeCamera.fastSwapToTarget();
    }

    //Кнопка остановки записи флипа
    public void showRecordedFlipStop()
    {
        // Shows the coin again only if showRecordedFlip found it visible.
        if (coinActiveOn == true)
        {
            levelCoinObject.gameObject.SetActive(true);
        }

        //Восстанавливаем оригинальные элемены управления
        if (globalManager.gameMode == globalManager.gameModeInfo.free)
        {
            scoreText.gameObject.SetActive(false);
            coinCountText.gameObject.SetActive(false);
            backPosBut.SetActive(true);
            nextPosBut.SetActive(true);
            gameSpeedButText.GetComponent<RectTransform>().parent.gameObject.SetActive(true);
        }

        else
        {
            scoreText.gameObject.SetActive(true);
            coinCountText.gameObject.SetActive(true);
            // Outside free mode the zone is kept, so the setLevel below respawns the hero without
            // moving the target or the coin.
            dontUpdateEndPosition = true;
        }

        pauseButton.gameObject.SetActive(true);

        recordedBut.gameObject.SetActive(true);
        swapStanceButton.gameObject.SetActive(true);
        swapFlipSideButton.gameObject.SetActive(true);
        swapFirstFlipButton.gameObject.SetActive(true);
        swapTwoFlipButton.gameObject.SetActive(true);
        jumpButton.gameObject.SetActive(true);

        // Replaces the frozen clone with a fresh hero and restores normal play.
        setLevel();
    }

    /// <summary>
    /// Also called by name through Invoke from heroLanding, so renaming it breaks that call.
    /// </summary>
    void clearJumpInfo()
    {
        jumpInfoText[0].text = string.Empty;
        jumpInfoText[1].text = string.Empty;
        jumpInfoText[2].text = string.Empty;
    }

    public void getCoin()
    {
        // Updates only the run count; the saved total changes when the run is banked.
        coinCount++;
        coinCountText.text = coinCount.ToString();
    }

    /// <summary>
    /// Tracks which flip-side icon is shown; it flips on each swapFlipDirection and is reset by
    /// retryLevel.
    /// </summary>
    bool isFrontSide;

    /// <summary>
    /// Indices into stats.flips for the two triggers; firstFlip starts at 0, twoFlip is chosen in
    /// Start, and both selectors keep the two different.
    /// </summary>
    int firstFlip;
    int twoFlip;

    public void swapStance()
    {
        // Expects a live hero, since it changes currentFlipController without a null test.
        currentLevelManager.audioSources[0].playClip(7);

        //Если текущее препятствие не пруток
        if (globalManager.levelPositionsInfo[currentLevelPosition].isHorizontalBar == false)
        {
            //Вычисление мода переменной (стойка руки, право/лево)
            if (numberStance < 3)
            {
                // On ordinary positions the stance cycles 0 → 1 → 2 → 3 → 0, and each press also
                // toggles side and flip direction. Example: from 1 a press gives 2, switches sides
                // and turns on hands-up.
                numberStance++;
            }

            else
            {
                numberStance = 0;
            }

            //Если стойка обычная - устанавливаем исходную позицию х герою попере право/лево
            if (numberStance <= 3)
            {
                if (currentFlipController.startDirection == "right")
                {
                    currentFlipController.startDirection = "left";
                    swapStanceButton.swapSprite(0);
                }

                else
                {
                    currentFlipController.startDirection = "right";
                    swapStanceButton.swapSprite(1);
                }

                if (currentFlipController.flipDirection < 0)
                {
                    currentFlipController.flipDirection = 1;
                }

                else
                {
                    currentFlipController.flipDirection = -1;
                }
            }


            //Устанавливаем положение рук
            if (numberStance > 1 && numberStance <= 3)
            {
                // Hands-up for stances 2 and 3, shown by turning the icon 180 degrees.
                heroHandStay = true;//Влияет на положение рук
                swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
            }

            else
            {
                heroHandStay = false;//Влияет на положение рук
                swapStanceButton.swapSpriteGraphics.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
            }
        }
        //То же самое для прутка
        else
        {
            // On a bar the side still toggles but the stance only swaps within its pair (0↔1,
            // 2↔3), so the hands-up choice and heroHandStay stay as they were.
            if (numberStance == 0)
            {
                numberStance = 1;
            }

            else if (numberStance == 1)
            {
                numberStance = 0;
            }

            else if (numberStance == 2)
            {
                numberStance = 3;
            }

            else if (numberStance == 3)
            {
                numberStance = 2;
            }

            if (currentFlipController.startDirection == "right")
            {
                currentFlipController.startDirection = "left";
                swapStanceButton.swapSprite(0);
            }

            else
            {
                currentFlipController.startDirection = "right";
                swapStanceButton.swapSprite(1);
            }

            if (currentFlipController.flipDirection < 0)
            {
                currentFlipController.flipDirection = 1;
            }

            else
            {
                currentFlipController.flipDirection = -1;
            }
        }

        // Copies the result back so the next instanceHero spawns the hero in the same stance.
        currentStartDirection = currentFlipController.startDirection;
        currentFlipDirection = currentFlipController.flipDirection;

        currentFlipController.swapStance(heroHandStay);
    }

    //Событие для кнопки обрата сальто
    public void swapFlipDirection()
    {
        currentLevelManager.audioSources[0].playClip(7);

        // Changes only the flip direction; stance and side stay as they are.
        if (currentFlipController.flipDirection < 0)
        {
            currentFlipController.flipDirection = 1;
        }

        else
        {
            currentFlipController.flipDirection = -1;
        }

        // The icon and its child's offset follow isFrontSide, not the sign of flipDirection.
        if (isFrontSide == true)
        {
            swapFlipSideButton.swapSprite(0);
            swapFlipSideButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.7999878f, 0.7999878f);
            isFrontSide = false;
        }
        else
        {
            swapFlipSideButton.swapSprite(1);
            swapFlipSideButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(8f, 0.7999878f);
            isFrontSide = true;
        }

        // Stored so respawns keep the chosen direction.
        currentFlipDirection = currentFlipController.flipDirection;
    }

    //Выбор флипа для первого триггера (first)
    public void swapFlipBut()
    {
        currentLevelManager.audioSources[0].playClip(7);

        // Steps forward through indices 0 to 5, wrapping after 5, for at most flipCount steps, and
        // stops at the first unlocked index that differs from twoFlip. Example: firstFlip 0,
        // twoFlip 2, flips 0, 2 and 3 unlocked: 1 is locked, 2 is taken, 3 is chosen and gets a
        // 150-pixel icon.
        for (int i = 0; i < globalManager.flipCount; i++)
        {
            if (firstFlip == 5)
            {
                firstFlip = 0;
            }

            else
            {
                firstFlip++;
            }

            if (globalManager.pkGameData.stats.flips[firstFlip].unlocked == true && firstFlip != twoFlip)
            {
                swapFirstFlipButton.swapSprite(globalManager.pkGameData.stats.flips[firstFlip].icon);

                if (firstFlip == 3 || firstFlip == 5)
                {
                    swapFirstFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
                }
                else
                {
                    swapFirstFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(170, 170);
                }
                break;
            }

        }

    }

    //Аналогичный метод, только для второго триггера (two)
    public void swapTwoFlipBut()
    {
        currentLevelManager.audioSources[0].playClip(7);

        // Same scan as swapFlipBut for the second trigger, skipping whatever firstFlip holds.
        for (int i = 0; i < globalManager.flipCount; i++)
        {
            if (twoFlip == 5)
            {
                twoFlip = 0;
            }

            else
            {
                twoFlip++;
            }

            if (globalManager.pkGameData.stats.flips[twoFlip].unlocked == true && firstFlip != twoFlip)
            {
                swapTwoFlipButton.swapSprite(globalManager.pkGameData.stats.flips[twoFlip].icon);

                if (twoFlip == 3 || twoFlip == 5)
                {
                    swapTwoFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
                }
                else
                {
                    swapTwoFlipButton.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(170, 170);
                }

                break;
            }
        }
    }

    //Вызов видео с наградой
    public void showRewardVideo()
    {
        // The flag is cleared and the page's child 5 hidden at once, so the offer cannot be taken
        // twice from this fall page.
        adsManager.rewardIsReady = false;

        fallPage.GetComponent<RectTransform>().GetChild(5).gameObject.SetActive(false);
        unityAds.showRewardedVideo();
    }

    //Соббыте при успепшем просмотре видео
    public void rewardUser()
    {
        // The 25-coin reward goes straight into the saved total and is stored; the run's coinCount
        // is left alone.
        globalManager.pkGameData.stats.coinCount += 25;
        PlayerPrefs.SetInt("coinCount", globalManager.pkGameData.stats.coinCount);
        fallPage_coinText.text = globalManager.pkGameData.stats.coinCount.ToString();

        alignCoinCountTxt(fallPage_coinText, fallPage_coinIcon);


        // Uses the same compact positions as the no-reward layout in showFallPage, now that child
        // 5 is hidden.
        fallPage.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 242.25f);
        fallPage.GetComponent<RectTransform>().GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 125.11f);
        fallPage.GetComponent<RectTransform>().GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 41.90997f);
        fallPage.GetComponent<RectTransform>().GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector2(-27.55f, -49.49002f);

        fallPage.GetComponent<RectTransform>().GetChild(6).GetComponent<RectTransform>().anchoredPosition = new Vector2(110, -204.41f);
        fallPage.GetComponent<RectTransform>().GetChild(7).GetComponent<RectTransform>().anchoredPosition = new Vector2(-110, -204.41f);

    }

}
