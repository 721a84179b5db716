/*
 * One short test for each job of the game, run from the Loader scene as a player would.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void bootCountsDownCreatesEachManagerOnceAndOpensTheMainSceneWithTheTutorial()
    {
        // start runs only the first frame, so the countdown below is measured from time zero.
        start();

        // Counting lines that begin with this text checks that the music is played once, at full
        // volume.
        Assert.Equal(1, heard("sound: music at volume 1"));
        // The stub PlayerPrefs reads a missing key as 0, so 1 here shows the boot wrote a default
        // music volume.
        Assert.Equal(1, PlayerPrefs.GetFloat("LMusicVol"));

        // The order is the one in which the boot screen is expected to create the managers, one
        // each second.
        Func<object>[] managers = { () => DataManager.instance, () => SoundManager.instance, () => FMSpriteManager.instance, () => StubManager.instance, () => Settings.instance, () => XMLSaver.instance, () => CustomMessage.instance, () => Rate.instance };

        // The half second keeps each check midway between whole seconds, away from the moment a
        // manager appears.
        Host.wait(0.5f);

        for (int i = 0; i < 8; i++)
        {
            // Worked: i = 0 and i = 1 expect "8", then i = 2 expects "7", and so on down to "2" at
            // i = 7.
            Assert.Equal(System.Math.Min(8, 9 - i).ToString(), text("Canvas/Status"));
            Host.wait(1);
            Assert.NotNull(managers[i]());
            // The next manager must still be missing; i == 7 stops the check before managers[8]
            // would be read.
            Assert.True(i == 7 || managers[i + 1]() == null);
        }

        // At 9.5 seconds the main scene is open.
        Host.wait(1);

        Assert.True(shown("Canvas/Tutorial"));
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));

        // Coming back to the boot screen makes no second manager.
        SceneManager.LoadScene("Loader");
        // Ten seconds cover the whole countdown again.
        Host.wait(10);

        Assert.True(shown("Canvas/Level"));
        // Assert.Single fails on zero or on two matches, so the managers left from the first boot
        // are not made again.
        Assert.Single(Host.objects(), o => o.GetComponent<DataManager>() != null);
        Assert.Single(Host.objects(), o => o.GetComponent<Rate>() != null);
    }

    [Fact]
    public void aReturningPlayerHearsTheSavedVolumeAndGetsTheResumeScreenPastLevelZero()
    {
        // The first boot creates the save, so the second start finds a returning player.
        boot();
        PlayerPrefs.SetFloat("LMusicVol", 0.5f);

        // start clears the singletons but keeps this test's folder, so the saved volume is read
        // back.
        start();
        Host.wait(10);

        // The first run played at volume 1, so exactly one line at 0.5 comes from the second run.
        Assert.Equal(1, heard("sound: music at volume 0.5"));
        Assert.True(shown("Canvas/Level"));
        Assert.False(shown("Canvas/Tutorial"));

        // A saved level above 0 makes the next start show the resume screen.
        data.currentLevel = 1;
        DataManager.instance.Save();
        start();
        Host.wait(10);

        Assert.True(shown("Canvas/TakeIt"));
    }

    [Fact]
    public void aNewGameIsSeededAndSavedAndAChangeSurvivesARestart()
    {
        boot();

        // A new game has 20 level targets in ascending order and 16 machines.
        Assert.Equal(20, saved().levels.Count);
        Assert.Equal(16, saved().machineUnits.Count);
        Assert.Equal(saved().levels.OrderBy(l => l), saved().levels);
        Assert.Equal(0, data.coinsPerSecond);

        data.totalCoins = 42;
        DataManager.instance.Save();
        start();
        // Two seconds are enough for DataManager to exist and load the changed coins back.
        Host.wait(2);

        Assert.Equal(42, data.totalCoins);
        Assert.Equal(16, data.machineUnits.Count);
    }

    [Fact]
    public void theIdentityCheckStaysInForceSoATapEarnsNothing()
    {
        boot();

        // A normal boot leaves data.xml false, which blocks taps.
        Assert.False(data.xml);

        click("Canvas/Clicker");

        Assert.Equal(0, data.totalCoins);
    }

    [Fact]
    public void aTapEarnsACoinPlaysTheCoinSoundAndThrowsACoin()
    {
        // bootPastTheCheck sets data.xml after the check has run, so the tap counts.
        bootPastTheCheck();

        click("Canvas/Clicker");

        Assert.Equal(1, data.totalCoins);
        Assert.Equal(1, heard("sound: coins"));
        // Assert.Single requires exactly one thrown coin object.
        Assert.Single(Host.objects(), o => o.name == "BigCoin");
    }

    [Fact]
    public void incomeIsAddedEachFrameAndAtTheTargetTheLevelGoesUp()
    {
        boot();
        data.coinsPerSecond = 30;

        Host.wait(1);

        // Income is summed frame by frame, so the total is compared to three decimal places.
        Assert.Equal(30, data.totalCoins, 3);

        // The rate is large enough that the next frame alone passes level 0's target.
        data.coinsPerSecond = 150 * 30;
        Host.frame();

        Assert.Equal(1, data.currentLevel);
        Assert.Equal(1, heard("sound: levelUp"));
        Assert.Equal(1, heard("ad: interstitial"));
        // The level slider's maximum moves to the new target, 1800.
        Assert.Equal(1800, Host.find("Canvas/LevelSlider").GetComponent<Slider>().maxValue);
    }

    [Fact]
    public void theHudShowsCoinsLevelIncomeAndNetWorth()
    {
        boot();
        data.totalCoins = 1234;
        data.netWorth = 1000;
        data.currentLevel = 2;

        Host.frame();

        // Worked: 1234 is 1.234K, rounded up at two decimals to "1.24K"; net worth shows 1234 +
        // 1000 = 2234 as "2.24K".
        Assert.Equal("1.24K", text("Canvas/Coins"));
        // The level is shown as currentLevel stands, not plus one.
        Assert.Equal("2", text("Canvas/Level"));
        Assert.Equal("0/s", text("Canvas/Income"));
        Assert.Equal("2.24K", text("Canvas/NetWorth"));
    }

    [Fact]
    public void theMachineListHasARowForEachMachineAndLockedRowsAreGrey()
    {
        boot();

        // Rows are reached by index under the panel; row 0 is the first machine and row 15 the
        // last of 16.
        Assert.Equal("tomatto crop", text(row(0, "Name/Text")));
        Assert.Equal("0", text(row(0, "Icon/Own/Text")));
        Assert.Equal("1/s", text(row(0, "Capacity/Text")));
        Assert.Equal("70", text(row(0, "Price/Text")));
        Assert.Equal("market", text(row(15, "Name/Text")));
        Assert.Same(FMSpriteManager.instance.getSprite(SheetType.HARDWARE, "2"), Host.find(row(2, "Icon")).GetComponent<Image>().sprite);
        // Row 2 has the coloured sprite and row 3 the grey one, so machine 3 starts locked.
        Assert.Same(FMSpriteManager.instance.getSprite(SheetType.HARDWARE_GREY, "3"), Host.find(row(3, "Icon")).GetComponent<Image>().sprite);
        // Locked rows are also tinted, with red at 106 of 255.
        Assert.Equal(106f / 255, Host.find("Canvas/Machines/Panel/3").GetComponent<Image>().color.r);

        // The next machine unlocks once the coins pass its price.
        data.totalCoins = 7231;
        Host.frame();

        // lockedMachineIndex moves on from 3 to 4.
        Assert.Equal(4, data.lockedMachineIndex);
        Assert.Same(FMSpriteManager.instance.getSprite(SheetType.HARDWARE, "3"), Host.find(row(3, "Icon")).GetComponent<Image>().sprite);
    }

    [Fact]
    public void buyingAMachineChargesItsPriceRaisesItAndSaves()
    {
        boot();
        data.totalCoins = 100;

        click(row(0, "Buy Sell/Buy"));

        // Worked: 100 − 70 leaves 30, income rises by the machine's 1/s and net worth by the 70
        // paid.
        Assert.Equal(30, data.totalCoins);
        Assert.Equal(1, data.coinsPerSecond);
        Assert.Equal(70, data.netWorth);
        Assert.Equal(1, saved().machineUnits[0].own);
        // The new price of 81 is already in the save, not only in memory.
        Assert.Equal(81, saved().machineUnits[0].price);
        Assert.Equal("1", text(row(0, "Icon/Own/Text")));
        Assert.Equal("81", text(row(0, "Price/Text")));
        Assert.Equal(1, heard("sound: buy"));

        // An interstitial comes with every third machine.
        data.totalCoins = 1000;
        click(row(0, "Buy Sell/Buy"));
        // The second machine bought in this test brings no ad and the third does.
        Assert.Equal(0, heard("ad: interstitial"));
        click(row(0, "Buy Sell/Buy"));
        Assert.Equal(1, heard("ad: interstitial"));
    }

    [Fact]
    public void sellingAMachineRefundsThePreviousPriceAndSaves()
    {
        boot();
        data.totalCoins = 100;
        click(row(0, "Buy Sell/Buy"));

        click(row(0, "Buy Sell/Sell"));

        // Worked: the sell refunds the previous price of 81, which is 67, so 30 + 67 = 97, and net
        // worth drops to 70 − 67 = 3.
        Assert.Equal(97, data.totalCoins);
        Assert.Equal(0, data.coinsPerSecond);
        Assert.Equal(3, data.netWorth);
        Assert.Equal(0, saved().machineUnits[0].own);
        // The price falls to 67, not back to 70.
        Assert.Equal(67, saved().machineUnits[0].price);
        Assert.Equal("67", text(row(0, "Price/Text")));
    }

    [Fact]
    public void theX2VideoFillsTheSliderForAMinuteThenAddsDoubleWhatItEarned()
    {
        boot();
        data.coinsPerSecond = 2;
        // Ten seconds at 2/s bank 20 coins before the video.
        Host.wait(10);

        click("Canvas/X2");
        Host.wait(30);

        Assert.True(scene.x2Alive);
        // Halfway through the minute the slider stands at 150.
        Assert.Equal(150, Host.find("Canvas/X2Slider").GetComponent<Slider>().value);

        Host.wait(30.1f);

        Assert.False(scene.x2Alive);
        Assert.Equal(1, heard("sound: buy"));
        // Worked: 20 from before, 120 earned in the 60 seconds at 2/s, plus 240, twice those 120;
        // compared to the whole coin.
        Assert.Equal(20 + 120 + 240, data.totalCoins, 0);
    }

    [Fact]
    public void takingTheResumeRewardAddsItSavesAndOpensTheMainScene()
    {
        // resume saves 5000 coins at 10/s past level 0 and returns the reward the resume screen
        // offers.
        double reward = resume(5000, 10);

        click("Canvas/TakeIt");
        Host.frame();

        // The test accepts either of these two rewards.
        Assert.Contains(reward, new double[] { 250, 500 });
        Assert.Equal(5000 + reward, saved().totalCoins);
        Assert.Equal(1, heard("ad: interstitial"));
        Assert.True(shown("Canvas/Level"));
    }

    [Fact]
    public void anInterstitialComesEveryMinuteUnlessAdsAreBought()
    {
        boot();

        Host.wait(120);

        // Two minutes bring two interstitials.
        Assert.Equal(2, heard("ad: interstitial"));

        data.iapData.adsBought = true;
        SceneManager.LoadScene("Scene");
        Host.wait(120);

        Assert.Equal(2, heard("ad: interstitial"));
    }

    [Fact]
    public void ratingSavesTheFlagOpensTheStoreAndThePromptStaysHidden()
    {
        boot();
        Rate.instance.show();
        Host.frame();
        click("Rate/closeButton");

        Assert.False(shown("Rate"));

        Rate.instance.show();
        click("Rate/rateButton");

        Assert.True(saved().isRated);
        // The store link is built from Application.identifier, which start sets, and heard counts
        // the line Application.OpenURL prints.
        Assert.Equal(1, heard("open http://play.google.com/store/apps/details?id=local.test.farm"));
        Assert.False(shown("Rate"));

        // Once the game is rated, show brings the prompt up no more.
        Rate.instance.show();

        Assert.False(shown("Rate"));
    }

    [Fact]
    public void aMessageStaysUpAcrossScenesUntilItsCloseButton()
    {
        boot();

        CustomMessage.instance.show("Hello");
        SceneManager.LoadScene("Scene");
        Host.frame();

        // The message was shown before the scene change and is still up after it.
        Assert.Equal("Hello", text("CustomMessage/text"));

        click("CustomMessage/closeButton");

        Assert.False(shown("CustomMessage"));
    }

    [Fact]
    public void theTutorialIsShownOnAFirstRunUntilClosed()
    {
        boot();

        click("Canvas/Tutorial/closeButton");
        Host.frame();

        Assert.False(shown("Canvas/Tutorial"));
    }

    [Fact]
    public void theSettingsPanelShowsClosesOffersTheRatePromptAndResets()
    {
        boot();

        click("Canvas/Settings");

        // The Settings panel sits at the root, outside Canvas.
        Assert.Equal("Settings", text("Settings/title"));

        click("Settings/closeButton");

        Assert.False(shown("Settings"));
        // Closing Settings opens the rate prompt.
        Assert.True(shown("Rate"));

        data.totalCoins = 42;
        DataManager.instance.Save();
        Settings.instance.reset();

        // reset clears the save, so the saved coins go back to 0.
        Assert.Equal(0, saved().totalCoins);
    }

    [Fact]
    public void coinsRainAtTheIncomeRateUpToFiveASecondAndTheCollectorTakesThem()
    {
        boot();
        data.coinsPerSecond = 2;

        Host.wait(0.9f);

        // At 2/s, 0.9 seconds give two falling coins.
        Assert.Equal(2, Host.objects().Count(o => o.name == "Coin"));

        data.coinsPerSecond = 100;
        Host.wait(1);

        // Worked: the 2 already down plus at most 5 in the next second, though 100/s would allow
        // far more, make 7.
        Assert.Equal(7, Host.objects().Count(o => o.name == "Coin"));

        data.coinsPerSecond = 0;
        Host.wait(8);

        // With no income, eight seconds let the collector take every coin.
        Assert.DoesNotContain(Host.objects(), o => o.name == "Coin");
    }

    [Fact]
    public void spriteSheetsAreLoadedAndLookedUpByName()
    {
        boot();

        // The stub Resources makes one sprite per PNG file in a folder, so 16 files back the
        // HARDWARE sheet.
        Assert.Equal(16, FMSpriteManager.instance.HARDWARE.Length);
        Assert.Equal("5", FMSpriteManager.instance.getSprite(SheetType.HARDWARE_GREY, "5").name);
        // A name with no sprite throws rather than returning null.
        Assert.Throws<InvalidOperationException>(() => FMSpriteManager.instance.getSprite(SheetType.HARDWARE, "16"));
        // For the LOADING sheet the lookup gives null instead.
        Assert.Null(FMSpriteManager.instance.getSprite(SheetType.LOADING, "0"));
    }

    [Fact]
    public void canvasesGetTheMainCameraAndTheNotchOverlayHidesItself()
    {
        boot();
        CustomMessage.instance.show("Hello");
        Host.frame();

        // Both the main canvas and the message canvas hold Camera.main, the first camera found.
        Assert.Same(Camera.main, Host.find("Canvas").GetComponent<Canvas>().worldCamera);
        Assert.Same(Camera.main, Host.find("CustomMessage").GetComponent<Canvas>().worldCamera);
        Assert.Equal(RenderMode.ScreenSpaceCamera, Host.find("CustomMessage").GetComponent<Canvas>().renderMode);
        // The notch overlay removes itself, so it is not found.
        Assert.False(shown("Canvas/IPX"));
    }

    [Fact]
    public void eventsAreFiredByNameToTheirListenersOnlyWhileTheCheckPassed()
    {
        boot();
        MvcApplication app = UnityEngine.Object.FindObjectOfType<MvcApplication>();
        int calls = 0;
        UnityEngine.Events.UnityAction listener = () => calls++;

        app.AddEventListener("test", listener);
        app.TriggerEvent("test");

        // While data.xml is false, adding and firing do not reach the listener.
        Assert.Equal(0, calls);

        data.xml = true;
        app.AddEventListener("test", listener);
        app.TriggerEvent("test");
        app.TriggerEvent("other");

        // Only the "test" event reached the listener, and only once.
        Assert.Equal(1, calls);

        data.xml = false;
        // With data.xml false again the trigger is dropped; after RemoveEventListener nothing runs
        // even with the check passed.
        app.TriggerEvent("test");
        data.xml = true;
        app.RemoveEventListener("test", listener);
        app.TriggerEvent("test");

        Assert.Equal(1, calls);
    }
}
