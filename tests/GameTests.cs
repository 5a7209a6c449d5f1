/*
 * Drives the game through its scene as a player would, then reads back PlayerPrefs, scene objects,
 * printed Output, the Log and the text from game.Describe() to check each feature end to end.
 * Every test begins with StartGame from PlayerTest. Tests that need a second launch call
 * Engine.Reset between two StartGame calls, and their asserts show that prefs written before the
 * reset are still read after it. The helpers PlayUntilALevel, CurrentLevel and Panel let tests
 * reach a running round, find the newest dealt level, or find the first panel of a type even while
 * it is inactive.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;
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
        // The bitwise & is 1 only when all three item-0 flags are 1, and the | below is 0 only
        // when all three item-1 flags are 0, so each line checks three prefs at once.
        Assert.Equal(1, PlayerPrefs.GetInt("BrainItems_0") & PlayerPrefs.GetInt("ProtectorItems_0") & PlayerPrefs.GetInt("GameBgItems_0"));
        Assert.Equal(0, PlayerPrefs.GetInt("BrainItems_1") | PlayerPrefs.GetInt("ProtectorItems_1") | PlayerPrefs.GetInt("GameBgItems_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenMusic"));
        int offer = PlayerPrefs.GetInt("FirstGetSkin");
        // The free skin offered on the menu is drawn at first start. The test accepts any index
        // from 5 to 14 inclusive and later uses the same index to look up its AdTimes in
        // AllItemInfo.
        Assert.InRange(offer, 5, 14);
        LocationManager location = game.Ctrl.LocationCtrl;
        // The expected names must stay in the same order as the sprite fields that Select maps to
        // their names.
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
        // Describe gives the screen as text: a panel's name in brackets, then its labels as Name
        // "text" and its images as Name=sprite.
        string screen = game.Describe();
        Assert.Contains("[MainMenu]", screen);
        Assert.Contains("BestScore \"0.0s\" Brain=shop_00", screen);
        // ToString("00") pads the index to two digits, so an offer of 7 must show as shop_07.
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
        // The prefs set above must survive this reset, so the second start reads them as a saved
        // game and does not set up a new one.
        Engine.Reset();

        Game game = StartGame();

        Assert.Equal(offer, PlayerPrefs.GetInt("FirstGetSkin"));
        Assert.Same(game.Ctrl.LocationCtrl.BrainList[3], game.Ctrl.BrainSp.sprite);
        Assert.Same(game.Ctrl.LocationCtrl.BackList[2], game.Ctrl.BackSp.sprite);
        Assert.Equal("Protector04(Clone)", game.Ctrl.PlayerSp.name);
        // The saved 12.34 is shown with one decimal, as "12.3s".
        Assert.Contains("BestScore \"12.3s\" Brain=shop_03", game.Describe());
    }

    [Fact]
    public void AnotherLanguageLoadsItsOwnMenuSprites()
    {
        // The language is set before StartGame so that the start sees it. The asserts expect both
        // French menu sprites to have a texture width of 2.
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
        // No "sound:" line may appear, so the tap on CloseAudio itself plays nothing once both
        // sources are off.
        Assert.DoesNotContain("sound:", Output.ToString());
        Assert.Contains("[OpenAudio]", game.Describe());

        game.Tap("OpenAudio");
        Assert.Equal(1, PlayerPrefs.GetInt("OpenMusic"));
        Assert.True(audio.BackAduio.enabled && audio.EffectAudio.enabled);
        // After OpenAudio, the click of that same button must be heard.
        Assert.Contains("sound: Button", Output.ToString());
        Assert.Contains("[CloseAudio]", game.Describe());
    }

    /// <summary>
    /// Starts, lets the menu's intro play, taps Start and runs until the first level is dealt.
    /// </summary>
    Game PlayUntilALevel()
    {
        Game game = StartGame();
        // The wait of 0.6 s lets the menu's intro finish first. The menu test below shows that a
        // tap made during the intro starts nothing.
        game.Wait(0.6f);
        game.Tap("TapToStart");
        // The loop stops at the first child of BlockRoot. The Time.time bound of 10 s ends it even
        // if no level is ever dealt.
        while (game.Ctrl.BlockRoot.childCount == 0 && Time.time < 10)
            game.Frames(1);
        return game;
    }

    static Transform CurrentLevel(Game game)
    {
        // The newest level is the last child of BlockRoot. This throws if BlockRoot has no
        // children.
        return game.Ctrl.BlockRoot.GetChild(game.Ctrl.BlockRoot.childCount - 1);
    }

    static T Panel<T>(Game game) where T : Component
    {
        // Passing true includes inactive panels. Indexing [0] throws when no component of type T
        // exists under the canvas.
        return game.Canvas.GetComponentsInChildren<T>(true)[0];
    }

    [Fact]
    public void ARoundCountsDownThenDealsTiltedLevelsInTurnWhileTheScoreRises()
    {
        Game game = StartGame();
        game.Wait(0.6f);
        game.Tap("TapToStart");
        float tapped = Time.time;
        // Frames are stepped one at a time, so Time.time marks the first frame in which the HUD
        // shows 0/50.
        while (!game.Describe().Contains("[InGameUI] LevelText \"0/50\""))
            game.Frames(1);
        float entered = Time.time;
        // The countdown from the tap to the HUD must last between 1 and 1.1 s. The extra 0.1 s
        // allows for frame steps.
        Assert.InRange(entered - tapped, 1f, 1.1f);

        List<Transform> levels = new List<Transform>();
        List<float> dealt = new List<float>();
        // Each new last child of BlockRoot is recorded once, with the time it appeared, until four
        // distinct levels have been dealt.
        while (levels.Count < 4)
        {
            game.Frames(1);
            Transform level = game.Ctrl.BlockRoot.childCount > 0 ? CurrentLevel(game) : null;
            if (level != null && !levels.Contains(level))
            {
                levels.Add(level);
                dealt.Add(Time.time);
                float tilt = level.eulerAngles.z;
                // The z tilt must lie within 15° of 0 (at most 15, or at least 345 once wrapped)
                // or within 15° of 180. The extra 0.01 absorbs float error; for example, a tilt of
                // -10° reads as 350.
                Assert.True(tilt <= 15.01f || tilt >= 344.99f || (tilt >= 164.99f && tilt <= 195.01f), "tilt " + tilt);
                // LevelText counts the levels dealt so far, so the n-th new level must show n/50.
                Assert.Contains("LevelText \"" + levels.Count + "/50\"", game.Describe());
            }
        }
        // The first level must appear 2 s after the HUD, within ±0.07 s.
        Assert.InRange(dealt[0] - entered, 1.93f, 2.07f);
        for (int i = 1; i < dealt.Count; i++)
        {
            // The sixth character of the previous level's name is read as its index into
            // GameScene.LevelLengths.
            int index = int.Parse(levels[i - 1].name.Substring(5, 1));
            // Each gap must be the previous level's length less about 0.5 s. For example, if that
            // length were 4, the gap would have to fall between 3.43 and 3.57.
            Assert.InRange(dealt[i] - dealt[i - 1], GameScene.LevelLengths[index] - 0.57f, GameScene.LevelLengths[index] - 0.43f);
        }
        // The first three levels must all have different names.
        Assert.Equal(3, levels.Take(3).Select(l => l.name).Distinct().Count());

        InGamePanel hud = Panel<InGamePanel>(game);
        float score = hud.Score;
        game.Frames(144);
        // 144 more frames must add exactly 1 to the HUD score, to two decimals.
        Assert.Equal(score + 1f, hud.Score, 2);
    }

    [Fact]
    public void ADragMovesTheProtectorByTheFingersMovementWithinItsBounds()
    {
        Game game = PlayUntilALevel();
        Vector3 start = game.Ctrl.PlayerSp.transform.position;

        game.Drag(360, 640, 460, 640);
        Vector3 moved = game.Ctrl.PlayerSp.transform.position;
        // A drag of 100 px on the 720-wide screen must move x by 100/720·2·7·720/1280 = 1.09375
        // units, and y must not change.
        Assert.Equal(start.x + 100f / 720 * 2 * 7 * 720 / 1280, moved.x, 2);
        Assert.Equal(start.y, moved.y, 2);

        // A corner-to-corner drag goes past the bounds, so the protector must stop at x 3.8 and y
        // 7.
        game.Drag(0, 0, 720, 1280);
        Assert.Equal(3.8f, game.Ctrl.PlayerSp.transform.position.x, 2);
        Assert.Equal(7f, game.Ctrl.PlayerSp.transform.position.y, 2);
        Assert.Contains("protector at (3.8, 7.0, 10.0)", game.Describe());
    }

    [Fact]
    public void ABlockStrikingTheBrainEndsTheRoundAndTheOverPanelShowsTheTimeAndTheBest()
    {
        // With GameCountSSA at 2, this game over must show an interstitial. The next test leaves
        // it unset and expects none.
        PlayerPrefs.SetInt("GameCountSSA", 2);
        Game game = PlayUntilALevel();
        game.Wait(1f);

        game.Hit();
        Assert.False(game.Ctrl.PlayerSp.gameObject.activeSelf);
        Assert.True(game.Ctrl.BrainSp.GetComponent<Animator>().GetBool("Death"));
        game.Wait(1.9f);
        // The Over panel must still be hidden 1.9 s after the hit but shown by 2.1 s.
        Assert.DoesNotContain("[Over]", game.Describe());
        game.Wait(0.2f);
        // The best score starts at 0, so this time must become the new best. It is shown with
        // BestTitle=Best1 and saved to BestScore.
        string time = Panel<InGamePanel>(game).Score.ToString("0.0");
        Assert.Contains("Time \"" + time + "s\" BestTitle=Best1 Score \"" + time + "s\"", game.Describe());
        Assert.Equal(time, PlayerPrefs.GetFloat("BestScore").ToString("0.0"));
        Assert.Contains("sound: Game over", Output.ToString());
        Assert.Contains("ad: interstitial 31", Output.ToString());
    }

    [Fact]
    public void ALowerTimeKeepsTheBestAndNoInterstitialShowsOnOtherGameOvers()
    {
        // A saved best of 99 s is above any time this short round can reach, so the best must stay
        // 99.
        PlayerPrefs.SetFloat("BestScore", 99f);
        Game game = PlayUntilALevel();

        game.Hit();
        game.Wait(2.1f);

        Assert.Contains("Score \"99.0\"", game.Describe());
        Assert.Equal(99f, PlayerPrefs.GetFloat("BestScore"));
        Assert.DoesNotContain("interstitial", Output.ToString());
    }

    [Fact]
    public void RestartPlaysTheLevelThePlayerDiedOnFirst()
    {
        Game game = PlayUntilALevel();
        // The name of the level dealt when the block hit is kept, so the test can check that
        // Restart deals it first.
        string died = CurrentLevel(game).name;
        game.Hit();
        game.Wait(2.5f);

        game.Tap("RestartBtn");
        Assert.Contains("[InGameUI] LevelText \"0/50\" TextScore \"0\"", game.Describe());
        Assert.True(game.Ctrl.PlayerSp.gameObject.activeSelf);
        game.Wait(2.1f);
        // About 2.1 s after Restart, the first level dealt must be the one the player died on, and
        // it counts as 1/50.
        Assert.Equal(died, CurrentLevel(game).name);
        Assert.Contains("LevelText \"1/50\"", game.Describe());
    }

    [Fact]
    public void CloseAfterARoundReturnsToTheMenuWhoseIntroPlaysAgain()
    {
        Game game = PlayUntilALevel();
        game.Hit();
        game.Wait(2.5f);

        game.Tap("CloseBtn");
        Assert.Contains("[MainMenu]", game.Describe());
        Assert.Equal(GameState.Idle, game.Ctrl.GameState);
        // This first tap comes before the replayed intro has run, and the assert after it shows
        // that it starts nothing. A tap after a further 0.6 s does start a round.
        game.Tap("TapToStart");
        game.Wait(1.2f);
        Assert.DoesNotContain("[InGameUI]", game.Describe());
        game.Wait(0.6f);
        game.Tap("TapToStart");
        game.Wait(1.1f);
        Assert.Contains("[InGameUI]", game.Describe());
    }

    [Fact]
    public void TheHudsBackButtonReturnsToTheMenu()
    {
        Game game = PlayUntilALevel();

        game.Tap("BackToMain");
        // 0.3 s is allowed for the return. After it, the game root must be hidden, the levels
        // cleared and the state Idle.
        game.Wait(0.3f);

        Assert.Contains("[MainMenu]", game.Describe());
        Assert.DoesNotContain("[InGameUI]", game.Describe());
        Assert.False(game.Ctrl.GameRoot.activeSelf);
        Assert.Equal(0, game.Ctrl.BlockRoot.childCount);
        Assert.Equal(GameState.Idle, game.Ctrl.GameState);
    }

    [Fact]
    public void EnteringTheMenuUnlocksItemsTheBestScoreReachedOnePopupAtATime()
    {
        StartGame();
        PlayerPrefs.SetFloat("BestScore", 20.9f);
        Engine.Reset();
        Game game = StartGame();

        List<string> shown = new List<string>();
        // Each pass reads one unlock popup, closes it and waits 0.6 s. The loop ends when Describe
        // shows no GetItemUIPanel.
        for (string screen = game.Describe(); screen.Contains("[GetItemUIPanel]"); screen = game.Describe())
        {
            // Only one popup may be open at a time.
            Assert.Single(Regex.Matches(screen, "GetItemUIPanel"));
            shown.Add(Regex.Match(screen, "Item=(\\w+)").Groups[1].Value);
            game.Tap("ClosePanel");
            game.Wait(0.6f);
        }

        // A best of 20.9 s must unlock items 1 and 2 of the brain, protector and background lists,
        // in that order, but not item 3 or 5.
        Assert.Equal(new[] { "shop_01", "shop_02", "protector_01", "protector_02", "BB_01", "BB_02" }, shown);
        Assert.Equal(1, PlayerPrefs.GetInt("BrainItems_2") & PlayerPrefs.GetInt("ProtectorItems_2") & PlayerPrefs.GetInt("GameBgItems_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("BrainItems_3") | PlayerPrefs.GetInt("ProtectorItems_3") | PlayerPrefs.GetInt("BrainItems_5"));
    }

    [Fact]
    public void TheShopsTabsShowTheirItemsAndAnOwnedItemIsWornWhileAnotherIsOnlyShown()
    {
        Game game = StartGame();
        // Protector 3 is marked owned only after start, so the shop must read ownership when it
        // opens.
        PlayerPrefs.SetInt("ProtectorItems_3", 1);
        game.Tap("ShopBtn");
        ShopUIPanel shop = Panel<ShopUIPanel>(game);
        // In the shop's text, * marks the item being worn.
        Assert.Contains(" Brain0* Brain1# ", game.Describe());

        game.Tap("ProtectorBtn");
        Assert.True(shop.ItemGroup[1].activeSelf && !shop.ItemGroup[0].activeSelf && !shop.ItemGroup[2].activeSelf);
        Assert.Equal("TabChosen", shop.ProtectorBtn.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("Tab", shop.BrainBtn.GetComponent<UnityEngine.UI.Image>().sprite.name);

        game.Tap("Protector3/itembtn");
        Assert.Equal(3, PlayerPrefs.GetInt("ProtectorSelect"));
        Assert.Equal("Protector03(Clone)", game.Ctrl.PlayerSp.name);
        Assert.Contains(" Protector0 Protector1# Protector2# Protector3* ", game.Describe());
        Assert.Contains("ShowImg=protector_03", game.Describe());

        // Protector 5 is not owned, so tapping it must only preview it with its price of 45s. The
        // worn protector and the ProtectorSelect pref stay at 3.
        game.Tap("Protector5/itembtn");
        Assert.Equal(3, PlayerPrefs.GetInt("ProtectorSelect"));
        Assert.Equal("Protector03(Clone)", game.Ctrl.PlayerSp.name);
        Assert.Contains("ShowImg=protector_05 PricesText \"45s\" [CloseBtn]", game.Describe());

        game.Tap("Protector10/itembtn");
        // Protector 10 must be unlocked by videos, three of them.
        Assert.Contains("[MovieBtn] WatchAdTimes \"0/3\"", game.Describe());

        game.Tap("GameBgBtn");
        game.Tap("Bg0/itembtn");
        Assert.Same(game.Ctrl.LocationCtrl.BackList[0], game.Ctrl.BackSp.sprite);

        // SetUnlockItem is called directly. Tapping the tab again must redraw the list, so
        // Protector 6 shows as owned and unworn.
        shop.SetUnlockItem(ItemType.Protector, 6);
        game.Tap("ProtectorBtn");
        Assert.Contains(" Protector6 ", game.Describe());
    }

    [Fact]
    public void ShopVideosUnlockAnItemAtItsCountThenCloseReturnsToTheMenu()
    {
        Game game = StartGame();
        game.Tap("ShopBtn");
        game.Tap("Brain5/itembtn");
        Assert.Contains("[MovieBtn] WatchAdTimes \"0/2\"", game.Describe());

        // One tap must show reward video 12 and raise the count to 1/2.
        game.Tap("MovieBtn");
        Assert.Contains("ad: reward video 12", Output.ToString());
        Assert.Contains("WatchAdTimes \"1/2\"", game.Describe());
        // The asserts after Game.Key(KeyCode.T) expect Brain 5 at its full count. It must be
        // owned, worn and shown in its unlock popup.
        Game.Key(KeyCode.T);

        Assert.Equal(1, PlayerPrefs.GetInt("BrainItems_5"));
        Assert.Equal(5, PlayerPrefs.GetInt("SelectBrain"));
        Assert.Same(game.Ctrl.LocationCtrl.BrainList[5], game.Ctrl.BrainSp.sprite);
        Assert.Contains(" Brain5* ", game.Describe());
        Assert.Contains("[GetItemUIPanel] Item=shop_05 [ClosePanel]", game.Describe());

        game.Tap("ClosePanel");
        game.Tap("Shop/CloseBtn");
        Assert.DoesNotContain("[Shop]", game.Describe());
        Assert.Contains("Brain=shop_05", game.Describe());
    }

    [Fact]
    public void TheMenusVideosUnlockTheOfferedSkinAtItsCountAndANewOneIsOffered()
    {
        Game game = StartGame();
        int offer = PlayerPrefs.GetInt("FirstGetSkin");
        int needed = game.Ctrl.ResouceCtrl.AllItemInfo[offer].AdTimes;
        // rewardGiven is false for the first tap, so the count must stay at 0 while both audio
        // sources are back on. It is then set true for the rest.
        Polymer.PolyBaseApi.rewardGiven = false;
        game.Tap("MainUIAdBtn");
        Assert.Contains("ShowADTimes \"0/" + needed + "\"", game.Describe());
        Assert.True(game.Ctrl.AudioCtrl.BackAduio.enabled && game.Ctrl.AudioCtrl.EffectAudio.enabled);
        Polymer.PolyBaseApi.rewardGiven = true;

        // Taps 1 to needed−1 must each raise the count by one. The final tap below unlocks the
        // skin.
        for (int i = 1; i < needed; i++)
        {
            game.Tap("MainUIAdBtn");
            Assert.Contains("ShowADTimes \"" + i + "/" + needed + "\"", game.Describe());
        }
        Assert.Contains("ad: reward video 11", Output.ToString());
        game.Tap("MainUIAdBtn");

        Assert.Equal(1, PlayerPrefs.GetInt("BrainItems_" + offer));
        Assert.Contains("[GetItemUIPanel] Item=shop_" + offer.ToString("00"), game.Describe());
        int next = PlayerPrefs.GetInt("FirstGetSkin");
        Assert.NotEqual(offer, next);
        Assert.Contains("FreeSkin=shop_" + next.ToString("00") + " ShowADTimes \"0/", game.Describe());
    }

    [Fact]
    public void TheOfferIsDrawnAgainAfterAnHourOrOnceOwnedAndHidesWhenAllAreOwned()
    {
        Game game = StartGame();
        // A click time 4000 s ago is more than an hour old.
        float hourAgo = Tools.GetFloatTimeStamp() - 4000;
        PlayerPrefs.SetFloat("LastMainAdClick", hourAgo);
        // Brains 5 to 13 are made owned, so 14 is the only unowned skin left in the offer's range.
        for (int i = 5; i < 14; i++)
            PlayerPrefs.SetInt("BrainItems_" + i, 1);
        PlayerPrefs.SetInt("FirstGetSkin", 7);

        game.Tap("ShopBtn");
        // Closing the shop must draw the offer again. It must land on 14 and move LastMainAdClick
        // to about the current time.
        game.Tap("Shop/CloseBtn");
        Assert.True(PlayerPrefs.GetFloat("LastMainAdClick") > hourAgo + 3000);
        Assert.Equal(14, PlayerPrefs.GetInt("FirstGetSkin"));
        Assert.Contains("FreeSkin=shop_14", game.Describe());

        // Once 14 is owned as well, nothing is left to offer and the menu's ad button must
        // disappear.
        PlayerPrefs.SetInt("BrainItems_14", 1);
        game.Tap("ShopBtn");
        game.Tap("Shop/CloseBtn");
        Assert.DoesNotContain("MainUIAdBtn", game.Describe());
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void TheTesterButtonWearsSkin15AndStartsARoundAfterAVideoUnlessAdsWereRemoved(int removed, bool video)
    {
        Game game = StartGame();
        // With RemoveAD at 0, the tester button must play reward video 13 first. At 1 it must play
        // none. In both cases it wears protector 15 and starts a round.
        PlayerPrefs.SetInt("RemoveAD", removed);
        game.Wait(0.6f);

        game.Tap("TesterBtn");
        Assert.Equal(video, Output.ToString().Contains("ad: reward video 13"));
        Assert.Equal("Protector15(Clone)", game.Ctrl.PlayerSp.name);
        game.Wait(1.1f);
        Assert.Contains("[InGameUI]", game.Describe());
    }

    [Fact]
    public void WithNoAdReadyTheNoticeShowsForASecondAndTheSdkIsSetUpAgain()
    {
        Game game = StartGame();
        // adsReady is false, so the tap must show the notice and set up the SDK a second time,
        // after the setup at start. No reward video may play.
        Polymer.PolyBaseApi.adsReady = false;

        game.Tap("MainUIAdBtn");
        Assert.Contains("[NoAdNotice] Message \"No video is ready\"", game.Describe());
        // A count of 2 means one setup at start and one after the failed tap.
        Assert.Equal(2, Regex.Matches(Output.ToString(), "ads: SDK set up").Count);
        Assert.DoesNotContain("ad: reward", Output.ToString());
        game.Wait(1f);
        Assert.DoesNotContain("[NoAdNotice]", game.Describe());
        Assert.True(Polymer.PolyBaseApi.adsReady);
    }

    [Fact]
    public void RemoveAdsAsksTheStoreAndOnlyItsYesRemovesThem()
    {
        Game game = StartGame();
        // Messages are sent to the ReceiveCallBack object as the store would send them.
        GameObject store = Object.FindObjectOfType<ReceiveCallBack>().gameObject;

        game.Tap("RemoveAd");
        // A store answer of "no" must leave RemoveAD at 0 and the RemoveAd button on.
        store.SendMessage("BuyADSuccessCallBack", "no");
        Assert.Contains("activity: RemoveAD", Output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAD"));
        Assert.Contains("[RemoveAd]", game.Describe());

        store.SendMessage("BuyADSuccessCallBack", "yes");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAD"));
        Assert.Contains("[RemoveAd (off)]", game.Describe());
        // Even with GameCountSSA at 2, a game over after ads are removed must show no
        // interstitial.
        PlayerPrefs.SetInt("GameCountSSA", 2);
        game.Wait(0.6f);
        game.Tap("TapToStart");
        game.Wait(3.5f);
        game.Hit();
        game.Wait(2.1f);
        Assert.Contains("[Over]", game.Describe());
        Assert.DoesNotContain("interstitial", Output.ToString());
    }

    [Theory]
    [InlineData("CheckIsBuyVip")]
    [InlineData("RecoverVipAccess")]
    public void TheStoresRestoresRemoveAdsToo(string message)
    {
        Game game = StartGame();

        Object.FindObjectOfType<ReceiveCallBack>().gameObject.SendMessage(message);

        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAD"));
        Assert.Contains("[RemoveAd (off)]", game.Describe());
    }

    [Fact]
    public void TheAdTestButtonsReachTheSdkWithTheirPlacements()
    {
        StartGame();
        UpSdkMgr sdk = UpSdkMgr.Instance();
        // The read-assets button needs a file to read, so one is written under
        // streamingAssetsPath, and its text must come back in the Log.
        Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "avidly_android"));
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "avidly_android", "js_ad_sdk_native.js"), "var ads;");

        sdk.onBtnBanner_Top_Click();
        sdk.onBtnBanner_Bottom_Click();
        sdk.onBtnBanner_Bottom_Del_Click();
        sdk.onBtn_ClickForIntsLoadCallback();
        sdk.onBtnExitAd_Click();
        sdk.onBtnInitABConfig_Click();
        sdk.onBtnGetABConfig_Click();
        sdk.onBtnShowRewardView_Click();
        sdk.onBtnShowInterstitialView_Click();
        sdk.onBtnReadAssets_Click();

        // Ad calls are checked in the printed Output, and SDK callbacks in the Log.
        string printed = Output.ToString();
        Assert.Contains("ad: banner at the top sample_banner", printed);
        Assert.Contains("ad: banner at the bottom sample_banner", printed);
        Assert.Contains("ad: banner removed sample_banner", printed);
        Assert.Contains("===> actionForSdkBannerDidShow Callback at: sample_banner, msg: ", Log);
        Assert.Contains("===> actionForIntsLoadSuccess Callback at: 4, msg: loaded", Log);
        Assert.Contains("===> actionForSdkExitAdDidShow Callback", Log);
        Assert.Contains("==> onBtnGetABConfig_Click:gameAccountId, True, 1234, 324000, gender, 33, This is first elements., Then is the second one., The last one.", Log);
        Assert.Contains("ad: reward debug view", printed);
        Assert.Contains("ad: interstitial debug view", printed);
        Assert.Contains("==> onBtnReadAssets_Click:var ads;", Log);
    }
}
