using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the game, played through the example's scene as a player would.
/// </summary>
public class GameTests : PlayerTest
{
    [Fact]
    public void FirstStartSetsUpTheSaveLoadsEverythingAndOpensTheMenu()
    {
        Game game = StartGame();

        Assert.Equal(1, PlayerPrefs.GetInt("FirstGame"));
        Assert.Equal(1, PlayerPrefs.GetInt("BrainItems_0") & PlayerPrefs.GetInt("ProtectorItems_0") & PlayerPrefs.GetInt("GameBgItems_0"));
        Assert.Equal(0, PlayerPrefs.GetInt("BrainItems_1") | PlayerPrefs.GetInt("ProtectorItems_1") | PlayerPrefs.GetInt("GameBgItems_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenMusic"));
        int offer = PlayerPrefs.GetInt("FirstGetSkin");
        Assert.InRange(offer, 5, 14);
        LocationManager location = game.Ctrl.LocationCtrl;
        Assert.Equal(new[] { "Taptoplay", "Best2", "Best1", "Logo", "Newitem", "Over", "shop_cancleads_btn", "Taptoreturn", "Time", "restart_btn" },
            new[] { location.TaptoPlay, location.MainUIBest, location.Best_02, location.Logo, location.NewItem, location.Over, location.ShopCancel, location.TapToReturn, location.Time, location.m_RestartSp }.Select(s => s.name));
        Assert.Equal(new[] { 15, 15, 15, 15 }, new[] { location.BrainList.Count, location.ProtectorList.Count, location.BackList.Count, location.BgIconList.Count });
        Assert.Equal("protector_03", location.ProtectorList[3].name);
        LoadResources loaded = game.Ctrl.ResouceCtrl;
        Assert.Equal(GameScene.LevelLengths.Length, loaded.AllLevels.Length);
        Assert.Equal(16, loaded.AllPlayers.Length);
        Assert.Equal(45, loaded.AllItemInfo.Count);
        Assert.Same(location.BrainList[0], game.Ctrl.BrainSp.sprite);
        Assert.Same(location.BackList[0], game.Ctrl.BackSp.sprite);
        string screen = game.Describe();
        Assert.Contains("[MainMenu]", screen);
        Assert.Contains("BestScore \"0.0s\" Brain=shop_00", screen);
        Assert.Contains("FreeSkin=shop_" + offer.ToString("00") + " ShowADTimes \"0/" + loaded.AllItemInfo[offer].AdTimes + "\"", screen);
    }

    [Fact]
    public void ASecondStartKeepsTheSaveAndWearsTheSavedSkins()
    {
        StartGame();
        int offer = PlayerPrefs.GetInt("FirstGetSkin");
        PlayerPrefs.SetInt("SelectBrain", 3);
        PlayerPrefs.SetInt("ProtectorSelect", 4);
        PlayerPrefs.SetInt("GameBgSelect", 2);
        PlayerPrefs.SetFloat("BestScore", 12.34f);
        Engine.Reset();

        Game game = StartGame();

        Assert.Equal(offer, PlayerPrefs.GetInt("FirstGetSkin"));
        Assert.Same(game.Ctrl.LocationCtrl.BrainList[3], game.Ctrl.BrainSp.sprite);
        Assert.Same(game.Ctrl.LocationCtrl.BackList[2], game.Ctrl.BackSp.sprite);
        Assert.Equal("Protector04(Clone)", game.Ctrl.PlayerSp.name);
        Assert.Contains("BestScore \"12.3s\" Brain=shop_03", game.Describe());
    }

    [Fact]
    public void AnotherLanguageLoadsItsOwnMenuSprites()
    {
        Application.systemLanguage = SystemLanguage.French;

        Game game = StartGame();

        Assert.Equal(2, game.Ctrl.LocationCtrl.Logo.texture.width);
        Assert.Equal(2, game.Ctrl.LocationCtrl.TaptoPlay.texture.width);
    }

    [Fact]
    public void TheAudioButtonsSwitchBothSourcesAndSaveTheChoice()
    {
        Game game = StartGame();
        NewAudioCtrl audio = game.Ctrl.AudioCtrl;

        game.Tap("CloseAudio");
        Assert.Equal(0, PlayerPrefs.GetInt("OpenMusic"));
        Assert.False(audio.BackAduio.enabled || audio.EffectAudio.enabled);
        Assert.DoesNotContain("sound:", Output.ToString());
        Assert.Contains("[OpenAudio]", game.Describe());

        game.Tap("OpenAudio");
        Assert.Equal(1, PlayerPrefs.GetInt("OpenMusic"));
        Assert.True(audio.BackAduio.enabled && audio.EffectAudio.enabled);
        Assert.Contains("sound: Button", Output.ToString());
        Assert.Contains("[CloseAudio]", game.Describe());
    }
}
