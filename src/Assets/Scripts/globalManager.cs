/*
 * Loads saved progress and settings from PlayerPrefs into the static pkGameData once per run, then
 * records the screen size and lowers the rendering resolution. Awake is guarded by the static
 * isGlobalInit flag, so only the first globalManager to wake does the work and later instances
 * leave the shared data untouched. Arrays assigned in the inspector (levels, flips, audio clips,
 * skin materials and clothes) become the backing data, and PlayerPrefs flags then mark entries as
 * unlocked or purchased. getDeviceInfo must run before setResolution and firstTimeInTheGame,
 * because both read the native screen size it stores.
 */
using UnityEngine;
using pkflightdll;

// script for global game manager
// put this script on GLOBAL game object at the first loaded level

public class globalManager : MonoBehaviour
{
    /// <summary>
    /// Length of defaultFlipInfo, the array that becomes pkGameData.stats.flips.
    /// </summary>
    public const int flipCount = 6;
    public const int lbUserCountMax = 25;

    public enum gameModeInfo
    {
        arcade,
        free
    };

    //game data
    public static gameData pkGameData;

    //settings
    public levelInfo[] levels;
    public flipInfo[] defaultFlipInfo = new flipInfo[flipCount];
    public AudioClip[] defaultAudioEffectClips;
    [HideInInspector]
    public static levelPositions[] levelPositionsInfo;
    public static AudioClip[] audioEffectClips;
    public Material[] defaultSkinMaterials;
    public Material[] defaultHairMaterials;
    public cloth[] defaultClothes;
    /// <summary>
    /// Loaded from the "currentLevel" key; it is 0 when nothing is saved, since PlayerPrefs.GetInt
    /// returns 0 for a missing key.
    /// </summary>
    public static int currentLevel;
    public static int dayTimeNumber;
    /// <summary>
    /// Static so it survives scene loads; it is set before loading, so a globalManager in a later
    /// scene skips the body of Awake.
    /// </summary>
    public static bool isGlobalInit;
    //-------------------------------------------------------------------------

    public static gameModeInfo gameMode;

    //-------------------------------------------------------------------------
    void Awake()
    {
        if (!isGlobalInit)
        {
            isGlobalInit = true;

            //set game settings
            if (PlayerPrefs.GetInt("jumpHelpCompleted") == 1) pkGameData.gameSettings.jumpHelpCompleted = true;
            pkGameData.stats.coinCount = PlayerPrefs.GetInt("coinCount");

            //levels
            pkGameData.levels = levels;
            levels = null;
            // Level 0 is marked unlocked in the prefs on every start, so the loop below always
            // unlocks it. Missing keys read as 0, so other levels stay locked with score 0 until
            // saved.
            PlayerPrefs.SetInt("levelUnlocked0", 1);
            for (int i = 0; i < pkGameData.levels.Length; i++)
            {
                if (PlayerPrefs.GetInt("levelUnlocked" + i.ToString()) == 1) pkGameData.levels[i].unlocked = true;
                pkGameData.levels[i].score = PlayerPrefs.GetInt("levelScore" + i.ToString());
            }
            currentLevel = PlayerPrefs.GetInt("currentLevel");
            dayTimeNumber = PlayerPrefs.GetInt("dayTimeNumber");

            //flips
            pkGameData.stats.flips = defaultFlipInfo;
            // Same rule for flips: flip 0 is always unlocked.
            PlayerPrefs.SetInt("flipUnlocked0", 1);
            for (int i = 0; i < pkGameData.stats.flips.Length; i++) if (PlayerPrefs.GetInt("flipUnlocked" + i.ToString()) == 1) pkGameData.stats.flips[i].unlocked = true;

            //audio effects
            audioEffectClips = defaultAudioEffectClips;
            defaultAudioEffectClips = null;

            //get current game mode
            gameMode = gameModeInfo.arcade;

            //get upgrade settings
            pkGameData.stats.jumpPower = PlayerPrefs.GetInt("jumpPower", 1);
            pkGameData.stats.flipSpeed = PlayerPrefs.GetInt("flipSpeed", 1);
            pkGameData.stats.jumpPowerMax = PlayerPrefs.GetInt("jumpPowerMax", 1);
            pkGameData.stats.flipSpeedMax = PlayerPrefs.GetInt("flipSpeedMax", 1);

            //get skin
            pkGameData.stats.skinInf.clothes = defaultClothes;
            pkGameData.stats.skinInf.hairMaterials = defaultHairMaterials;
            pkGameData.stats.skinInf.skinMaterials = defaultSkinMaterials;
            pkGameData.stats.skinInf.currentSkin = PlayerPrefs.GetInt("currentSkin");
            pkGameData.stats.skinInf.currentHair = PlayerPrefs.GetInt("currentHair");
            pkGameData.stats.skinInf.currentCloth = PlayerPrefs.GetInt("currentCloth");
            // Only the purchased flags come from this loop; the selected skin, hair and cloth come
            // from the current* keys and default to index 0.
            for (int i = 0; i < pkGameData.stats.skinInf.clothes.Length; i++)
            {
                if (PlayerPrefs.GetInt("clothPurchased" + i.ToString()) == 1) pkGameData.stats.skinInf.clothes[i].purchased = true;
            }

            //get mute settings
            if (PlayerPrefs.GetInt("muteMusic") == 1) pkGameData.gameSettings.muteMusic = true;
            if (PlayerPrefs.GetInt("muteAudioEffects") == 1) pkGameData.gameSettings.muteAudioEffects = true;

            //get graphic quality settings
            switch (PlayerPrefs.GetInt("graphicQuality", 2))
            {
                case 0: pkGameData.gameSettings.glQuality = graphicQuality.low; break;
                case 1: pkGameData.gameSettings.glQuality = graphicQuality.normal; break;
                case 2: pkGameData.gameSettings.glQuality = graphicQuality.high; break;
            }

            //get player stats info
            pkGameData.stats.totalScore = PlayerPrefs.GetInt("stats_totalScore");
            pkGameData.stats.jumps = PlayerPrefs.GetInt("stats_jumps");
            pkGameData.stats.doubleFlips = PlayerPrefs.GetInt("stats_doubleFlips");
            pkGameData.stats.tripleFlips = PlayerPrefs.GetInt("stats_tripleFlips");
            // The key is spelled "stats_mathes" here; whatever saves this stat must use the same
            // string.
            pkGameData.stats.matches = PlayerPrefs.GetInt("stats_mathes");
            pkGameData.stats.totalCoinsReceived = PlayerPrefs.GetInt("stats_totalCoinsReceived");
            pkGameData.stats.falls = PlayerPrefs.GetInt("stats_falls");

            // setResolution and firstTimeInTheGame both read the native size that getDeviceInfo
            // records, so it has to run first.
            getDeviceInfo();
            setResolution();

            // On the first start this overrides the quality just read, replacing the missing key's
            // default of high.
            if (PlayerPrefs.GetInt("firstTimeInTheGame") != 1) firstTimeInTheGame(); // check for first time in the game
        }
    }

    //-------------------------------------------------------------------------

    /// <summary>
    /// Get information about user device
    /// </summary>

    private void getDeviceInfo()
    {
        // Captured before setResolution changes the resolution, so these hold the native size.
        pkGameData.gameSettings.defaultScreenWidth = Screen.width;
        pkGameData.gameSettings.defaultScreenHeight = Screen.height;

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        // Ratio is height over width, so a portrait size gives a value above 1 and matches no
        // band. The bands do not overlap: 1200x1920 gives 0.625 and "10/16", 768x1024 gives 0.75
        // and "3/4", while 1080x1920 gives 0.5625, which falls between bands and leaves
        // screenAspectRatio unchanged.
        if (screenHeight / screenWidth < 0.63f && screenHeight / screenWidth > 0.62f) pkGameData.gameSettings.screenAspectRatio = "10/16";
        if (screenHeight / screenWidth < 0.67f && screenHeight / screenWidth > 0.64f) pkGameData.gameSettings.screenAspectRatio = "2/3";
        if (screenHeight / screenWidth < 0.80f && screenHeight / screenWidth > 0.70f) pkGameData.gameSettings.screenAspectRatio = "3/4";
        if (screenHeight / screenWidth < 0.55f && screenHeight / screenWidth > 0.44f) pkGameData.gameSettings.screenAspectRatio = "9/18";
    }

    //-------------------------------------------------------------------------

    /// <summary>
    /// Set screen resolution
    /// </summary>
    private void setResolution()
    {
        //set screen resolution to 3/4 of default
        int width = (int)(pkGameData.gameSettings.defaultScreenWidth * 0.75f);
        int height = (int)(pkGameData.gameSettings.defaultScreenHeight * 0.75f);

        Screen.SetResolution(width, height, true);
    }

    //-------------------------------------------------------------------------

    /// <summary>
    /// Make the necessary settings on the first start of the game
    /// </summary>
    private void firstTimeInTheGame()
    {
        // Saved first so these settings are applied only once per install.
        PlayerPrefs.SetInt("firstTimeInTheGame", 1);

        // set the graphics quality depending on the screen width
        if (pkGameData.gameSettings.defaultScreenWidth < 1200)
        {
            PlayerPrefs.SetInt("graphicQuality", 0);
            pkGameData.gameSettings.glQuality = graphicQuality.low;
        }
        else
        {
            PlayerPrefs.SetInt("graphicQuality", 1);
            pkGameData.gameSettings.glQuality = graphicQuality.normal;
        }
    }
}
