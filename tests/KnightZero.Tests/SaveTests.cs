using System;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Serializable]
    public class Foreign { public int COIN = 99999; }

    [Fact]
    public void ProgressSurvivesARestartAndASaveHoldingAForeignTypeIsRefused()
    {
        Boot();
        KZPlayerData pd = KZPlayerData.GetInstance();
        pd.SelectCharacter(enumKZCHARACTER.ZAG);
        pd.Coin = 1234;
        pd.Save();

        Restart();
        Boot();
        pd = KZPlayerData.GetInstance();
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.Equal((1234, enumKZCHARACTER.ZAG), (pd.Coin, pd.PlayerCharacterType));
        Assert.Equal("SP1", pd.PlayerCharacter.GetItem(enumKZItemType.WEAPON).Code);

        FileIOGameData<object>.Write("1h8a1e8r2y0e.hae", new Foreign());
        Assert.Throws<SerializationException>(() => pd.Load());
        Assert.Equal(1234, pd.Coin);
    }

    [Fact]
    public void SoundSwitchesAndCountryAreKeptEncryptedAndHelpersWork()
    {
        Boot();
        ZGSoundMgr.ChangeBGMSound("bgm_main");
        Assert.True(ZGSoundMgr.IsBGMPlaying);
        ZGOPTION.BGMSOUND = false;
        ZGOPTION.EFFECTSOUND = false;
        ZGOPTION.COUNTRY = "KR";
        ZGSoundMgr.PlaySound("Clear");
        Assert.Equal((false, null), (ZGSoundMgr.IsBGMPlaying, ZGSoundMgr.LastEffect));
        Assert.NotEqual("N", PlayerPrefs.GetString("BGMSOUND"));
        Assert.NotEqual("KR", PlayerPrefs.GetString("COUNTRY"));

        Restart();
        Assert.Equal((false, false, "KR"), (ZGOPTION.BGMSOUND, ZGOPTION.EFFECTSOUND, ZGOPTION.COUNTRY));
        Assert.False(ZGSoundMgr.IsEffectOn);
        ZGOPTION.EFFECTSOUND = true;
        ZGSoundMgr.PlaySound("Clear");
        Assert.Equal("Clear", ZGSoundMgr.LastEffect.CODE);

        string secret = KZEncrypt.SetStr("1234");
        Assert.NotEqual("1234", secret);
        Assert.Equal(1234, KZEncrypt.GetInt(secret));
        ZGVersion.SetData("1.1", 2);
        Assert.True(ZGVersion.IsUpdate);
        ZGVersion.SetData("1.0", 1);
        Assert.False(ZGVersion.IsUpdate);
        Assert.Equal(System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName.Replace("IV", "US"), ZGAndroidCountryCode._CODE);
    }
}
