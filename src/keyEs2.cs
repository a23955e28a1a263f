/*
 * Holds the string keys under which game data is saved and loaded with ES2, so every reader and
 * writer uses the same spelling.
 */
using UnityEngine;

public class keyEs2
{
    public const string KeyAds = "KeyAds";
    public const string keyNemTieu = "keyNemTieu";
    public const string KeyDash = "KeyDash";
    public const string KeyInvi = "KeyInvi";

    public const string KeyCharacter = "KeyCharacter";
    /// <summary>
    /// Stored as an int; SelectScarf uses it as the index of the scarf to show.
    /// </summary>
    public const string KeyTrail = "KeyTrail";
    public const string KeyLive = "KeyLive";
    public const string KeyLastScreen = "KeyLastScreen";
    public const string KeyAudio = "KeyAudio";
    public const string KeyGold = "KeyGold";
    public const string KeyGem = "KeyGem";
    /// <summary>
    /// UIControl writes this key and the next two as literal strings of the same text. Renaming a
    /// value here would split those reads and writes from callers that use the constant.
    /// </summary>
    public const string KeyDeadMode = "KeyDeadMode";
    public const string KeyCurrentLevel = "KeyCurrentLevel";
    public const string KeyTutorial = "KeyTutorial";
    public const string KeyDeadModeLive = "KeyDeadModeLive";
    public const string KeyStartedPack = "KeyStartedPack";
    public const string KeyLastDay = "KeyLastDay";
    public const string KeyStartDay = "KeyStartDay";


    public const string KeyNumPlay = "KeyNumPlay";
    public const string KeyCollectGift = "KeyCollectGift";
    public const string KeyDayGift = "KeyDayGift";

    public const string KeyFirstGift = "KeyFirstGift";

    public const string KeyHackTime = "KeyHackTime";
    /// <summary>
    /// A bool set true once the rate reward has been granted; ShootRateBtn reads it to hide its
    /// text.
    /// </summary>
    public const string KeyRate = "KeyRate";
}
