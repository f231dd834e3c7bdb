/*
 * The game's data types: two enums, gameData grouping the settings, stats and per-level results,
 * and the per-item structs for flips, clothes and level positions. Every type here is a struct, so
 * assigning one copies its fields, but the arrays inside are still shared by reference. Five of
 * them carry System.Serializable, so Unity can show and store them in component fields; gameData,
 * settingsInfo, statsInfo and skinInf do not.
 */
using UnityEngine;

// game data types
// structs, so that the static globalManager.pkGameData needs no instance

namespace pkflightdll
{
    /// <summary>
    /// In flipScene's level data, a position faces the side where its landing zone lies: right at x
    /// -30 with the zone at -24 to -22, and left at x -13 with the zone at -22 to -20.
    /// </summary>
    public enum positionDirection
    {
        left,
        right
    };

    public enum graphicQuality
    {
        low,
        normal,
        high
    };

    //-------------------------------------------------------------------------

    public struct gameData
    {
        public settingsInfo gameSettings;
        public statsInfo stats;
        public levelInfo[] levels;
    }

    //-------------------------------------------------------------------------

    public struct settingsInfo
    {
        public bool jumpHelpCompleted;
        public bool muteMusic;
        public bool muteAudioEffects;
        public graphicQuality glQuality;
        public int defaultScreenWidth;
        public int defaultScreenHeight;
        public string screenAspectRatio;
    }

    //-------------------------------------------------------------------------

    public struct statsInfo
    {
        //coins and upgrades
        public int coinCount;
        /// <summary>
        /// The same flipInfo type as the defaults flipScene builds, holding unlocked, speed and
        /// icon for each flip.
        /// </summary>
        public flipInfo[] flips;
        public int jumpPower;
        public int flipSpeed;
        public int jumpPowerMax;
        public int flipSpeedMax;
        public skinInf skinInf;

        //player stats
        public int totalScore;
        public int jumps;
        public int doubleFlips;
        public int tripleFlips;
        public int matches;
        public int totalCoinsReceived;
        public int falls;
    }

    //-------------------------------------------------------------------------

    public struct skinInf
    {
        public cloth[] clothes;
        public Material[] hairMaterials;
        public Material[] skinMaterials;
        public int currentSkin;
        public int currentHair;
        public int currentCloth;
    }

    //-------------------------------------------------------------------------

    [System.Serializable]
    public struct levelInfo
    {
        public bool unlocked;
        public int score;
    }

    //-------------------------------------------------------------------------

    [System.Serializable]
    public struct flipInfo
    {
        public bool unlocked;
        public float speed;
        public int icon;
    }

    //-------------------------------------------------------------------------

    [System.Serializable]
    public struct cloth
    {
        public bool purchased;
        public Material mat;
        public Mesh mesh;
    }

    //-------------------------------------------------------------------------

    // an obstacle position: where the hero stands and where he must land
    [System.Serializable]
    public struct levelPositions
    {
        public positionDirection direction;
        public bool isHorizontalBar;
        public bool dontRotate;
        public Vector3 point;
        /// <summary>
        /// flipScene sets -12 for every position, matching the camera's z offset.
        /// </summary>
        public float zOffset;
        public endPositionsInfo endPositions;
    }

    //-------------------------------------------------------------------------

    [System.Serializable]
    public struct endPositionsInfo
    {
        /// <summary>
        /// In flipScene's data the left x is always the smaller one, for example -24 on the left
        /// and -22 on the right.
        /// </summary>
        public Vector3 leftPosition;
        public Vector3 rightPosition;
    }
}
