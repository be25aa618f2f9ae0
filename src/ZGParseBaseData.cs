/*
 * Plain data holders for achievement, rank, gamble and coin records, plus ZGOPTION, which stores
 * sound and country settings through EncryptedPlayerPrefs. ZGCoinData looks up a code in its list
 * and returns the matching platform string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;


#region ZGAchivementData

public class        ZGAchivementServerData
{
    public          string              KEY = string.Empty;
    public          int                 CNT = 0;
    public          int                 QUEST_COUNT = 0;
}

#endregion

#region ZGOPTION
public static class         ZGOPTION
{
    public static           bool           BGMSOUND
    {
        // A missing or empty stored value reads as "Y", so sound starts enabled. Any stored text
        // other than "Y" reads as off.
        get { String status   = EncryptedPlayerPrefs.GetString("BGMSOUND"); if (string.IsNullOrEmpty(status)) status = "Y"; return status.Equals("Y") ? true : false; }
        // The setter stops or resumes the BGM immediately and then stores "Y" or "N", so playback
        // and the saved flag change together.
        set { String status = "Y"; if (!value) status = "N"; if (status.Equals("N")) ZGSoundMgr.StopBgmSound(); else ZGSoundMgr.ResumeBgmSound(); EncryptedPlayerPrefs.SetString("BGMSOUND", status); }
    }

    public static           bool           EFFECTSOUND
    {
        get { String status   = EncryptedPlayerPrefs.GetString("EFFECTSOUND"); if (string.IsNullOrEmpty(status)) status = "Y"; return status.Equals("Y") ? true : false; }
        set { String status = "Y"; if (!value) status = "N"; if (status.Equals("N")) ZGSoundMgr.StopEffectSound(); else ZGSoundMgr.ResumeEffectSound(); EncryptedPlayerPrefs.SetString("EFFECTSOUND", status); }
    }


    public static           string          COUNTRY
    {
        // Returns whatever EncryptedPlayerPrefs gives for "COUNTRY"; no default is applied here.
        get { return EncryptedPlayerPrefs.GetString("COUNTRY"); }
        set { EncryptedPlayerPrefs.SetString("COUNTRY",value); }
    }
}

#endregion

public class   ZGRankInfo
{
    public string                       ID      = string.Empty;
    public string                       NAME    = string.Empty;
    
    public int                          RANK;
    public int                          SCORE;

    public string                       UPDATE_DAY      = string.Empty;

    public RANK_DEVICE_TYPE             DEVICE          = RANK_DEVICE_TYPE.NONE;

    public string                       COUNTRY_CODE    = string.Empty;
    public string                       KNIGHT          = string.Empty;

    public int                          _goldCnt   = 0;
    public int                          _silverCnt = 0;
    public int                          _bronzeCnt = 0;
}

public class        ZGGambleOpenData
{
    /// <summary>
    /// knight is created together with the object, so a new instance never holds a null knight.
    /// </summary>
    public          ZGExcelData_Knight         knight = new ZGExcelData_Knight();
}

[Serializable]
public class                ZGCoinData
{
    public                  List<ZGCoinInfo>    _coinInfo = new List<ZGCoinInfo>();

    /// <summary>
    /// Returns string.Empty when no entry has this code, so an empty result also covers an unknown
    /// code.
    /// </summary>
    public                  string              GetCodeAndroid(string code)
    {
        ZGCoinInfo coinInfo = GetCode(code);

        if (coinInfo != null)
        {
            return coinInfo.ANDROID;
        }

        return string.Empty;
    }

    public                  string              GetCodeiOS(string code)
    {
        ZGCoinInfo coinInfo = GetCode(code);

        if (coinInfo != null)
        {
            return coinInfo.IOS;
        }

        return string.Empty;
    }

    /// <summary>
    /// A linear search returning the first entry whose CODE equals the argument using ordinal
    /// comparison. Later duplicates are never reached, and the result is null when nothing matches.
    /// </summary>
    ZGCoinInfo              GetCode(string code)
    {
        for (int i = 0; i < _coinInfo.Count; i++)
        {
            if (_coinInfo[i].CODE.Equals(code))
            {
                return _coinInfo[i];
            }
        }

        return null;
    }
}

[Serializable]
public class                ZGCoinInfo
{
    public                  string              CODE = string.Empty;
    public                  string              IOS = string.Empty;
    public                  string              ANDROID = string.Empty;
}
