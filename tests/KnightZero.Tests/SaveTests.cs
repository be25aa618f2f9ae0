/*
 * Checks that progress survives a simulated restart. Coin, character and starting weapon saved
 * through KZPlayerData come back after Boot. A save file overwritten with a serializable type the
 * game does not use makes Load throw, and the coin already in memory stays as it was. Sound
 * options and the country also persist, a muted effect plays nothing, and ZGVersion reports an
 * update only for a newer server version.
 */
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

        // Written through FileIOGameData under the file name Load reads, so the next Load meets a
        // foreign type.
        FileIOGameData<object>.Write("1h8a1e8r2y0e.hae", new Foreign());
        Assert.Throws<SerializationException>(() => pd.Load());
        // The refused load leaves the coin that was set before the restart.
        Assert.Equal(1234, pd.Coin);
    }

    [Fact]
    public void SoundOptionsAndCountryAreKeptAndAnUpdateIsANewerServerVersion()
    {
        BootToLobby("ZIG");
        Tap("UI Root/_lobbyUI/root/OPtion", "Clk_OPtion");
        Tap("UI Root/Popup/option", "Clk_BGM");
        Tap("UI Root/Popup/option", "Clk_Effect");
        Assert.Equal(("OFF", "OFF"), (KZPopup.Instance.bgmLabel.text, KZPopup.Instance.effectLabel.text));
        ZGOPTION.COUNTRY = "KR";
        ZGSoundMgr.PlaySound("Clear");
        Assert.Null(ZGSoundMgr.LastEffect);

        Restart();
        BootToLobby();
        Tap("UI Root/_lobbyUI/root/OPtion", "Clk_OPtion");
        Assert.Equal(("OFF", "OFF", "KR"), (KZPopup.Instance.bgmLabel.text, KZPopup.Instance.effectLabel.text, ZGOPTION.COUNTRY));
        ZGSoundMgr.PlaySound("Clear");
        Assert.Null(ZGSoundMgr.LastEffect);
        Tap("UI Root/Popup/option", "Clk_Effect");
        ZGSoundMgr.PlaySound("Clear");
        Assert.Equal("Clear", ZGSoundMgr.LastEffect.CODE);

        ZGVersion.SetData("1.1", 2);
        Assert.True(ZGVersion.IsUpdate);
        ZGVersion.SetData("1.0", 1);
        Assert.False(ZGVersion.IsUpdate);
    }
}
