/*
 * Drives the main menu scene with xunit facts. Each test seeds PlayerPrefs, starts the scene
 * through Menu, presses named buttons with Do and advances time with Wait, then asserts on panels,
 * sprites, prefs and the current scene. Prefs must be written before Menu, because the start-up
 * state is expected to reflect them. Do returns text that some tests search for ad and URL
 * entries. Find hands back scene components so tests can read and set their fields directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Starts the default scene and returns its UIController, so any PlayerPrefs a test relies on
    /// must be set before this call.
    /// </summary>
    static UIController Menu()
    {
        Host.Start();
        return Find<UIController>();
    }

    [Fact]
    public void MenuStartsOnTheMainPanelWithFreshDefaults()
    {
        var ui = Menu();
        var shop = Find<TrainShop>();
        Assert.True(ui._MainMenuPanel.activeSelf);
        // Every panel other than the main one must start hidden, so start-up code that opens
        // another panel fails here.
        Assert.False(ui._infoPanel.activeSelf || ui._StorePanel.activeSelf || ui._exitPanel.activeSelf || ui._GaragePanel.activeSelf || ui._levelPanel.activeSelf);
        Assert.Equal("ON", PlayerPrefs.GetString("SOUND"));
        Assert.True(ui.GetComponent<AudioSource>().isPlaying);
        // An empty prefs store is expected to give level 1 completed and train 1 selected, which
        // is why train 1's buy button carries the selected sprite.
        Assert.Equal(1, Pref("COMPLETED_LEVEL"));
        Assert.Equal(1, Pref("SELECTED_TRAIN"));
        Assert.Same(shop._trainSELECTED, shop._train1BUY.sprite);
        // The label counts down with each watched video, as FiveVideosUnlockTrainTwo checks.
        Assert.Equal("Watch 5\nTo Unlock", ui._watchFiveVideoButton.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("0", ui._totalCoins.text);
        Assert.Equal("1.0", ui.VersionText.text);
    }

    [Fact]
    public void MenuStartShowsSavedProgress()
    {
        PlayerPrefs.SetInt("COMPLETED_LEVEL", 4);
        PlayerPrefs.SetInt("TRAIN2", 1);
        PlayerPrefs.SetInt("TOTAL_COIN", 300);
        PlayerPrefs.SetString("SOUND", "OFF");
        var ui = Menu();
        // With COMPLETED_LEVEL 4 the first three lock images are expected hidden and the fourth
        // shown.
        Assert.Equal(new[] { false, false, false, true }, ui._lockImage.Take(4).Select(l => l.activeSelf));
        // Owning TRAIN2 hides the five-video button, since watching five videos is what grants
        // that train.
        Assert.False(ui._watchFiveVideoButton.activeSelf);
        Assert.Equal("300", ui._totalCoins.text);
        Assert.Same(ui._soundOFF, ui._soundImage.sprite);
        Assert.False(ui.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MenuSoundButtonFlipsTheSound()
    {
        var ui = Menu();
        // Each press flips the stored SOUND string, the button sprite and the menu music together.
        Do("MenuSoundButton");
        Assert.Equal("OFF", PlayerPrefs.GetString("SOUND"));
        Assert.Same(ui._soundOFF, ui._soundImage.sprite);
        Assert.False(ui.GetComponent<AudioSource>().isPlaying);
        Do("MenuSoundButton");
        Assert.Equal("ON", PlayerPrefs.GetString("SOUND"));
        Assert.Same(ui._soundON, ui._soundImage.sprite);
        Assert.True(ui.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LevelPagesStepBetweenTheFirstAndTheTenth()
    {
        PlayerPrefs.SetInt("COMPLETED_LEVEL", 3);
        var ui = Menu();
        Do("MenuPlayButton");
        Assert.True(ui._levelPanel.activeSelf);
        // With three levels completed the level grid's target is -2000, while the grid itself
        // starts at -400 and should reach the target within two seconds.
        Assert.Equal(-2000f, ui._moveValueLevelGrid);
        Assert.Equal(-400f, ui._levelGrid.transform.localPosition.x, 1);
        Wait(2);
        Assert.Equal(-2000f, ui._levelGrid.transform.localPosition.x, 1);
        Assert.True(ui._levelLeftMoveButton.activeSelf && ui._levelRightMoveButton.activeSelf);
        // Each left press adds 1000 to the target: -2000 becomes -1000, then 0, and the third
        // press stays at 0 and hides the left button.
        Do("LevelLeftMoveButton");
        Do("LevelLeftMoveButton");
        Do("LevelLeftMoveButton");
        Assert.Equal(0f, ui._moveValueLevelGrid);
        Assert.False(ui._levelLeftMoveButton.activeSelf);
        // Jumping the target to -8000 lets two right presses show the other clamp: the first
        // reaches -9000, the tenth page, and the second stays there and hides the right button.
        ui._moveValueLevelGrid = -8000f;
        Do("LevelRightMoveButton");
        Do("LevelRightMoveButton");
        Assert.Equal(-9000f, ui._moveValueLevelGrid);
        Assert.False(ui._levelRightMoveButton.activeSelf);
    }

    [Fact]
    public void PlayTweenOffersFreeCoinsThenNothanksBoards()
    {
        var ui = Menu();
        var levels = Find<LevelLockUnlock>();
        Do("MenuPlayButton");
        // At -1000 PlayTween is expected to show no free-coin offer; at 0 it shows the black
        // background and starts the coin tween.
        ui._moveValueLevelGrid = -1000f;
        Do("PlayTween");
        Assert.False(levels.blackBg.activeSelf);
        Assert.Equal(0f, levels._Freecointween.tweenFactor);
        ui._moveValueLevelGrid = 0f;
        Do("PlayTween");
        Assert.True(levels.blackBg.activeSelf);
        Assert.True(levels._Freecointween.tweenFactor > 0f);
        // Declining hides the overlay and shows the loading screen, and one second later _Door is
        // loaded with loadlevel 1.
        Do("Nothanks");
        Assert.False(levels.blackBg.activeSelf);
        Assert.True(levels._loadingScreen.activeSelf);
        Wait(1);
        Assert.Equal("_Door", Scene);
        Assert.Equal(1, Pref("loadlevel"));
    }

    [Fact]
    public void PlayTweenLoadsStraightAwayWhenTheOfferWasBought()
    {
        PlayerPrefs.SetInt("COMPLETED_LEVEL", 2);
        // With OfferPromp set, PlayTween skips the offer tween and loads at once, storing
        // loadlevel 2 to match the seeded COMPLETED_LEVEL.
        PlayerPrefs.SetInt("OfferPromp", 1);
        Menu();
        Do("MenuPlayButton");
        Do("PlayTween");
        Assert.Equal(0f, Find<LevelLockUnlock>()._Freecointween.tweenFactor);
        Wait(1);
        Assert.Equal("_Door", Scene);
        Assert.Equal(2, Pref("loadlevel"));
    }

    [Fact]
    public void YesSurePlaysTheVideoAndBoards()
    {
        Menu();
        Do("MenuPlayButton");
        Do("PlayTween");
        // Accepting plays the rewarded video, which is expected to pay 200 coins before _Door
        // loads.
        Assert.Contains("Ad played: rewardedVideo", Do("YesSure"));
        Wait(1);
        Assert.Equal(200, Pref("TOTAL_COIN"));
        Assert.Equal("_Door", Scene);
    }

    [Fact]
    public void YesSureWithoutNetworkShowsTheNoticeForTwoSeconds()
    {
        Menu();
        var levels = Find<LevelLockUnlock>();
        Application.internetReachability = NetworkReachability.NotReachable;
        // The notice is hidden first so that its later activation can only come from YesSure.
        levels._NoNetconnection.SetActive(false);
        Do("MenuPlayButton");
        Do("PlayTween");
        Assert.DoesNotContain("Ad played", Do("YesSure"));
        Assert.True(levels._NoNetconnection.activeSelf);
        // The notice clears after two seconds, with no ad, no coins and no scene change.
        Wait(2);
        Assert.False(levels._NoNetconnection.activeSelf);
        Assert.Equal("Main Menu", Scene);
        Assert.Equal(0, Pref("TOTAL_COIN"));
    }

    [Fact]
    public void LoadSelectedLevelOpensOnlyUnlockedLevels()
    {
        PlayerPrefs.SetInt("COMPLETED_LEVEL", 3);
        Menu();
        // With COMPLETED_LEVEL 3, a request for level 4 leaves the menu in place, while level 3
        // loads _Level3 and stores SELECTED_LEVEL.
        Do("LoadSelectedLevel 4");
        Wait(1);
        Assert.Equal("Main Menu", Scene);
        Do("LoadSelectedLevel 3");
        Wait(1);
        Assert.Equal("_Level3", Scene);
        Assert.Equal(3, Pref("SELECTED_LEVEL"));
    }

    [Fact]
    public void GarageOpensOnTheSelectedTrainAndSteps()
    {
        PlayerPrefs.SetInt("TRAIN2", 1);
        PlayerPrefs.SetInt("SELECTED_TRAIN", 2);
        var ui = Menu();
        // Opening the garage plays a non-rewarded video, and the camera target is 30 per train
        // step, so selected train 2 gives 30.
        Assert.Contains("Ad played: video", Do("MenuGarageButton"));
        Assert.True(ui._GaragePanel.activeSelf);
        Assert.Equal(30f, ui._moveValueGarageCamera);
        Assert.True(ui._train2Details.activeSelf);
        // Viewing train 3 moves the target to 60 and swaps the details, but SELECTED_TRAIN stays 2
        // because TRAIN3 is not owned.
        Do("GarageRightMoveButton");
        Assert.Equal(60f, ui._moveValueGarageCamera);
        Assert.True(ui._train3Details.activeSelf);
        Assert.False(ui._train2Details.activeSelf);
        Assert.Equal(2, Pref("SELECTED_TRAIN"));
        Wait(3);
        Assert.Equal(15.63f, Camera.main.transform.localPosition.x, 1);
        // Three left presses clamp at 0, select the owned train 1 and hide the left button.
        Do("GarageLeftMoveButton");
        Do("GarageLeftMoveButton");
        Do("GarageLeftMoveButton");
        Assert.Equal(0f, ui._moveValueGarageCamera);
        Assert.Equal(1, Pref("SELECTED_TRAIN"));
        Assert.False(ui._garageLeftMoveButton.activeSelf);
        PlayerPrefs.SetInt("TRAIN4", 1);
        // With TRAIN4 owned, four right presses go 30, 60, 90 and then stay at 90, selecting train
        // 4 and hiding the right button.
        for (int i = 0; i < 4; i++) Do("GarageRightMoveButton");
        Assert.Equal(90f, ui._moveValueGarageCamera);
        Assert.Equal(4, Pref("SELECTED_TRAIN"));
        Assert.False(ui._garageRightMoveButton.activeSelf);
        // Reopening the garage shows the details of SELECTED_TRAIN, not the last train that was
        // viewed.
        PlayerPrefs.SetInt("SELECTED_TRAIN", 2);
        Do("GarageBackButton");
        Do("MenuGarageButton");
        Assert.True(ui._train2Details.activeSelf);
        Assert.False(ui._train4Details.activeSelf);
    }

    [Fact]
    public void TrainsAreBoughtThenSelected()
    {
        PlayerPrefs.SetInt("TOTAL_COIN", 1500);
        Menu();
        var shop = Find<TrainShop>();
        // The first press on an unowned train buys it, taking 1500 down to 500, without selecting
        // it; the second press selects it and moves the selected sprite over from train 1.
        Do("Train2");
        Assert.Equal(1, Pref("TRAIN2"));
        Assert.Equal(500, Pref("TOTAL_COIN"));
        Assert.False(shop._train2CashImg.activeSelf);
        Assert.Equal(1, Pref("SELECTED_TRAIN"));
        Do("Train2");
        Assert.Equal(2, Pref("SELECTED_TRAIN"));
        Assert.Same(shop._trainSELECTED, shop._train2BUY.sprite);
        Assert.Same(shop._trainSELECT, shop._train1BUY.sprite);
        Do("Train1");
        Assert.Equal(1, Pref("SELECTED_TRAIN"));
        Assert.Same(shop._trainSELECT, shop._train2BUY.sprite);
    }

    [Fact]
    public void TooFewCoinsOpenTheStoreAndTheLastTrainHidesUnlockAll()
    {
        PlayerPrefs.SetInt("TRAIN2", 1);
        PlayerPrefs.SetInt("TRAIN3", 1);
        // 2999 coins is one short of train 4's 3000 price, so the press is expected to open the
        // store in place of the garage and buy nothing.
        PlayerPrefs.SetInt("TOTAL_COIN", 2999);
        var ui = Menu();
        var shop = Find<TrainShop>();
        Do("MenuGarageButton");
        Do("Train4");
        Assert.Equal(0, Pref("TRAIN4"));
        Assert.True(ui._StorePanel.activeSelf);
        Assert.False(ui._GaragePanel.activeSelf);
        Assert.True(shop._unlockAlltrainButton.activeSelf);
        PlayerPrefs.SetInt("TOTAL_COIN", 3000);
        // Buying the last unowned train leaves 0 coins and hides the unlock-all button.
        Do("Train4");
        Assert.Equal(1, Pref("TRAIN4"));
        Assert.Equal(0, Pref("TOTAL_COIN"));
        Assert.False(shop._unlockAlltrainButton.activeSelf);
    }

    [Fact]
    public void StoreOpensClosesAndPaysForItsVideo()
    {
        var ui = Menu();
        Do("MenuStoreButton");
        Assert.True(ui._StorePanel.activeSelf);
        Assert.False(ui._MainMenuPanel.activeSelf);
        Do("StoreBackButton");
        Assert.False(ui._StorePanel.activeSelf);
        Assert.True(ui._MainMenuPanel.activeSelf);
        Do("MenuGarageButton");
        // The garage plus button opens the store and closes the garage.
        Do("GaragePlusButton");
        Assert.True(ui._StorePanel.activeSelf);
        Assert.False(ui._GaragePanel.activeSelf);
        Do("StoreRewardedVideo");
        // The payout is only checked after a zero-length wait step, so the reward is not counted
        // on the press itself.
        Do("wait 0");
        Assert.Equal(500, Pref("TOTAL_COIN"));
    }

    [Fact]
    public void FreeCashButtonsPayForAVideo()
    {
        Menu();
        Do("MenuFreeCashButton");
        Do("GarageFreeCashButton");
        // Each free-cash button plays a video, and together the two presses pay 400.
        Do("wait 0");
        Assert.Equal(400, Pref("TOTAL_COIN"));
    }

    [Fact]
    public void FiveVideosUnlockTrainTwo()
    {
        var ui = Menu();
        var label = ui._watchFiveVideoButton.transform.GetChild(0).GetComponent<Text>();
        Do("FiveVideoWatchButton");
        Do("wait 0");
        Assert.Equal("Watch 4\nTo Unlock", label.text);
        Assert.Equal(0, Pref("TRAIN2"));
        for (int i = 0; i < 4; i++)
        {
            Do("FiveVideoWatchButton");
            Do("wait 0");
        }
        Assert.Equal(5, Pref("FIVE_VIDEO"));
        Assert.Equal(1, Pref("TRAIN2"));
        Assert.False(ui._watchFiveVideoButton.activeSelf);
    }

    [Fact]
    public void ExitShowsOneBackgroundAndItsImage()
    {
        var ui = Menu();
        var images = Find<ExitImgChange>();
        // Exit plays a video and shows the background and ad image whose 1-based position equals
        // ui.rang, with every other one hidden.
        Assert.Contains("Ad played: video", Do("MenuExitButton"));
        Assert.True(ui._exitPanel.activeSelf);
        Assert.Equal(new[] { ui.rang }, new[] { ui.BgImg1, ui.BgImg2, ui.BgImg3, ui.BgImg4, ui.BgImg5 }
            .Select((o, i) => (o, i)).Where(b => b.o.activeSelf).Select(b => b.i + 1));
        Assert.Equal(new[] { ui.rang }, new[] { images.ExitAds1, images.ExitAds2, images.ExitAds3, images.ExitAds4, images.ExitAds5 }
            .Select((o, i) => (o, i)).Where(b => b.o.activeSelf).Select(b => b.i + 1));
        Do("ExitNoButton");
        Assert.False(ui._exitPanel.activeSelf);
        Assert.True(ui._MainMenuPanel.activeSelf);
        // With UnlockEveryThing set, the exit panel opens without an ad.
        PlayerPrefs.SetInt("UnlockEveryThing", 1);
        Assert.DoesNotContain("Ad played", Do("MenuExitButton"));
        foreach (var link in new[] { "ExitMoreAppsButton", "ExitGame1Link", "ExitGame2Link", "MenuMoreAppsButton" })
        {
            Assert.Contains("OpenURL https://play.google.com/store/apps/", Do(link));
        }
        // Confirming the exit is seen through Host.quit.
        Do("ExitYesButton");
        Assert.True(Host.quit);
    }

    [Fact]
    public void InfoPanelOpensAndCloses()
    {
        var ui = Menu();
        // Waiting one second lets the info tween finish at 1; closing returns it to 0 and shows
        // the main panel again.
        Do("MenuInfoButton");
        Wait(1);
        Assert.True(ui._infoPanel.activeSelf);
        Assert.Equal(1f, ui._infoPanelTween.tweenFactor);
        Do("InfoPanelTouchClose");
        Wait(1);
        Assert.Equal(0f, ui._infoPanelTween.tweenFactor);
        Assert.True(ui._MainMenuPanel.activeSelf);
        // The privacy button's result is checked through the OpenURL text that Do returns.
        Assert.Contains("OpenURL http://privacy-policy.example/", Do("InfoPrivacyPolicy"));
    }

    [Fact]
    public void UnlockPromptsFollowTheStoredFlags()
    {
        var ui = Menu();
        ui.BlackBg.SetActive(true);
        ui.LevelTapRewardPromp.SetActive(true);
        // The cross clears every overlay, while the four unlock and remove-ads buttons stay
        // visible by default.
        Do("CrossButton");
        Assert.False(ui.BlackBg.activeSelf || ui.CrossButtonTap.activeSelf || ui.UnlockEverthingPromp.activeSelf || ui.LevelTapRewardPromp.activeSelf);
        Assert.True(ui.HideRemoveadsButton.activeSelf && ui.WatchRemoveButton.activeSelf && ui.UnlockAllHideButton.activeSelf && ui.UnlockAlltrainicon.activeSelf);
        PlayerPrefs.SetInt("HideRemoveAdsButton", 1);
        PlayerPrefs.SetInt("watchremove", 1);
        PlayerPrefs.SetInt("COMPLETED_LEVEL", 10);
        // With these three flags stored, TestOpenAlltrain hides all four buttons and shows
        // HideEverythingStore.
        Do("TestOpenAlltrain");
        Assert.False(ui.HideRemoveadsButton.activeSelf || ui.WatchRemoveButton.activeSelf || ui.UnlockAllHideButton.activeSelf || ui.UnlockAlltrainicon.activeSelf);
        Assert.True(ui.HideEverythingStore.activeSelf);
        PlayerPrefs.SetInt("UnlockEveryThing", 1);
        ui.BlackBg.SetActive(true);
        // UnlockEveryThing takes effect on the next step, closing the store cover, the special
        // offer and the black background.
        Do("wait 0");
        Assert.False(ui.HideEverythingStore.activeSelf || ui.SpecialOfferPromp.activeSelf || ui.BlackBg.activeSelf);
        Do("OnlockLevelAll");
        Assert.All(ui._lockImage, l => Assert.False(l.activeSelf));
    }

    [Fact]
    public void TempClosesTheOverlayOnce()
    {
        var ui = Menu();
        // Temp acts as a one-shot request: the next step closes the overlay and resets the flag to
        // 0.
        ui.BlackBg.SetActive(true);
        PlayerPrefs.SetInt("Temp", 1);
        Do("wait 0");
        Assert.False(ui.BlackBg.activeSelf);
        Assert.Equal(0, Pref("Temp"));
    }

    [Fact]
    public void OfferSheetOpensClosesAndCongratulatesOnce()
    {
        Menu();
        var offer = Find<offer_sheet>();
        Do("OfferSheet");
        Assert.True(offer.OfferSheetBlackPage.activeSelf);
        Assert.True(offer.Offersheet.tweenFactor > 0f);
        Do("OfferSheetCross");
        Assert.False(offer.OfferSheetBlackPage.activeSelf);
        // The static OfferCongrats flag is consumed on the next step, opening the congratulations
        // tween.
        Purchaser.OfferCongrats = true;
        Do("wait 0");
        Assert.False(Purchaser.OfferCongrats);
        Assert.True(offer.OfferSheetBlackPage.activeSelf);
        Assert.True(offer.OffersheetCongts.tweenFactor > 0f);
        // Closing the congratulations also hides the special offer box and stores createdoffer 2.
        Do("OfferSheetCongratsCross");
        Assert.False(offer.OfferSheetBlackPage.activeSelf || offer.SpecialOfferBox.activeSelf);
        Assert.Equal(2, Pref("createdoffer"));
        Do("OfferSheetCongrats");
        Assert.True(offer.OfferSheetBlackPage.activeSelf);
        offer.SpecialOfferBox.SetActive(true);
        // Once OfferPromp is set, the next step hides the special offer box again.
        PlayerPrefs.SetInt("OfferPromp", 1);
        Do("wait 0");
        Assert.False(offer.SpecialOfferBox.activeSelf);
    }

    [Fact]
    public void GotPointsSheetOpensOnceAndCloses()
    {
        Menu();
        var sheet = Find<GotPoint_sheet>();
        // GetcoinsCongrats is consumed on the next step in the same way, opening the store's
        // points sheet.
        Purchaser.GetcoinsCongrats = true;
        Do("wait 0");
        Assert.False(Purchaser.GetcoinsCongrats);
        Assert.True(sheet.OfferSheetBlackPage_store.activeSelf);
        Do("GotPointsCross");
        Assert.False(sheet.OfferSheetBlackPage_store.activeSelf);
    }

    [Fact]
    public void SplashHidesWhenAVideoIsReadyElseAfterTenSeconds()
    {
        Menu();
        // Ads are ready by default, so the splash is already hidden after start-up.
        Assert.False(Find<StartPromp>().splashScreen.activeSelf);
        // The second Menu call restarts the scene after ads are marked not ready, so the splash
        // must wait out its ten-second limit.
        Advertisement.ready = false;
        Menu();
        var splash = Find<StartPromp>().splashScreen;
        Wait(9.5f);
        Assert.True(splash.activeSelf);
        Wait(0.5f);
        Assert.False(splash.activeSelf);
    }

    [Fact]
    public void LoadingBarFollowsTheLoadOfABuildIndex()
    {
        Menu();
        var bar = Find<LoadingBarScript>();
        bar._loadingScreen.SetActive(false);
        // LoadLevel takes a build index: 11 shows the loading screen, moves the slider after one
        // step and reaches _Door within a second.
        Do("LoadLevel 11");
        Assert.True(bar._loadingScreen.activeSelf);
        Do("wait 0");
        Assert.True(bar._slider.value > 0f);
        Wait(1);
        Assert.Equal("_Door", Scene);
    }
}
