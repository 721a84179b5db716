/*
 * The rules, branches and error paths the jobs rest on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives one rule or edge case of the game through Play's helpers, or calls a helper
/// class directly without a run, and checks the shown message, the counted console lines and the
/// data left behind.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void buyingWithoutCoinsAndSellingWithoutOwningChangeNothing()
    {
        boot();

        // With 0 coins the buy is refused with a message and the locked sound.
        click(row(0, "Buy Sell/Buy"));

        Assert.Equal("Not enough money to buy it", text("CustomMessage/text"));
        Assert.Equal(1, heard("sound: locked"));

        click(row(0, "Buy Sell/Sell"));

        Assert.Equal("You don't own it", text("CustomMessage/text"));
        // Neither refusal touches the coins, the count owned or the price of 70.
        Assert.Equal(0, data.totalCoins);
        Assert.Equal(0, data.machineUnits[0].own);
        Assert.Equal(70, data.machineUnits[0].price);
    }

    [Fact]
    public void tutorialHintsComeAtTheirCoinCountsOnAFirstRunOnly()
    {
        bootPastTheCheck();
        (int coins, int machines, string hint)[] hints = { (10, 0, "Good"), (35, 0, "Keep going"), (70, 0, "Fantastic"), (81, 1, "Great"), (100, 1, "Keep earning"), (250, 1, "Superb") };

        foreach ((int coins, int machines, string hint) in hints)
        {
            // Setting the coins one below and tapping once makes the tap cross the threshold.
            data.totalCoins = coins - 1;
            data.totalMiners = machines;
            click("Canvas/Clicker");

            Assert.StartsWith(hint, text("CustomMessage/text"));
        }

        // Each hint came with a level-up sound, six in all.
        Assert.Equal(6, heard("sound: levelUp"));

        // 9 + 1 reaches 10 coins, but with one machine owned the first hint's condition fails, so
        // no sound plays.
        data.totalCoins = 9;
        data.totalMiners = 1;
        click("Canvas/Clicker");

        Assert.Equal(6, heard("sound: levelUp"));

        // With the tutorial preference at 0, even the matching state gives no hint.
        PlayerPrefs.SetInt("tutorial", 0);
        data.totalCoins = 9;
        data.totalMiners = 0;
        click("Canvas/Clicker");

        Assert.Equal(6, heard("sound: levelUp"));
    }

    [Fact]
    public void everyThirdLevelOffersTheRatePromptInsteadOfAnAd()
    {
        boot();
        data.currentLevel = 2;
        // Setting levelCoins to the level's target lets the next frame complete level 2.
        scene.levelCoins = data.levels[2];

        Host.frame();

        Assert.Equal(3, data.currentLevel);
        // Level 3 is a third level, so the rate prompt comes and no ad.
        Assert.True(shown("Rate"));
        Assert.Equal(0, heard("ad: interstitial"));
    }

    [Fact]
    public void theLastLevelResetsTheGame()
    {
        boot();
        data.currentLevel = 19;
        data.totalCoins = 5;
        // The target of level 19, the last of 20, is reached on the next frame.
        scene.levelCoins = data.levels[19];

        Host.frame();

        Assert.Equal(0, data.currentLevel);
        Assert.Equal(0, saved().totalCoins);
        // The reset seeds a full list of 20 levels again.
        Assert.Equal(20, data.levels.Count);
    }

    [Fact]
    public void aCompleteGameStartsAgainFromTheBootScreen()
    {
        boot();
        // 9.9e9 coins count as a finished game.
        data.totalCoins = 9.9e9;

        Host.frame();

        Assert.StartsWith("Congrats", text("CustomMessage/text"));
        // The boot screen's countdown is back, and after it the game starts at level 0.
        Assert.True(shown("Canvas/Status"));
        Assert.Equal(0, saved().totalCoins);

        Host.wait(10);

        Assert.Equal("0", text("Canvas/Level"));
    }

    [Fact]
    public void theResumeX2DoublesTheRewardAndASmallRewardHasAFloor()
    {
        double reward = resume(50, 1);

        // At 1/s the reward is raised to a floor between 50 and 99.
        Assert.InRange(reward, 50, 99);

        click("Canvas/X2");

        // X2 saves twice the reward on top of the 50 coins.
        Assert.Equal(50 + 2 * reward, saved().totalCoins);
        Host.frame();
        Assert.True(shown("Canvas/Level"));

        // With no income yet, the reward takes the floor too.
        Assert.InRange(resume(5000, 0), 50, 99);
    }

    [Fact]
    public void machinePricesStepBy16Point7PercentWithAFloorOf1()
    {
        MachineUnit unit = new MachineUnit("crop", 70, 1);

        unit.postBuy();

        // Worked: 70 × 1.167 ≈ 81.7, kept as 81; stepping back from 81 gives 67.
        Assert.Equal(81, unit.price);
        Assert.Equal(67, unit.previousPrice());

        unit.price = 1;
        unit.postSell();

        // Selling at a price of 1 leaves it at the floor of 1.
        Assert.Equal(1, unit.price);

        unit.price = 3e9;

        // At 3e9 the step is about 5e8 either way; the ranges absorb rounding.
        Assert.InRange(unit.nextPrice(), 3.49e9, 3.51e9);
        Assert.InRange(unit.previousPrice(), 2.49e9, 2.51e9);

        unit.own = 3;
        unit.reset();

        Assert.Equal("crop", unit.title);
        // reset keeps the title; the count owned, the price and the capacity add up to 0
        // afterwards.
        Assert.Equal(0, unit.own + unit.price + unit.capacity);
    }

    [Fact]
    public void largeNumbersGetTheirSuffixAtEachBound()
    {
        string[] shown = new double[] { 999.9, 1000, 1234, 999999, 1e6, 1e9, 1e12, 1e15 }.Select(MyUtils.toString).ToArray();

        // Worked bounds: 999.9 loses its fraction as "999", 999999 stays in thousands as "1000K"
        // while 1e6 becomes "1M", and 1e15 gets no suffix and prints in full.
        Assert.Equal(new[] { "999", "1K", "1.24K", "1000K", "1M", "1B", "1T", "1000000000000000" }, shown);
    }

    [Fact]
    public void helpersRoundUpShuffleMakeColoursAndScroll()
    {
        // RoundUp goes upward at the given decimals: 1.231 becomes 1.24.
        Assert.Equal(1.24, MyUtils.RoundUp(1.231, 2));

        List<int> list = Enumerable.Range(0, 20).ToList();
        list.Shuffle();
        // Shuffle keeps every element once; only the order may change.
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));

        Color c = MyUtils.getColor(0, 255, 51, 0);
        // Inputs on a 0 to 255 scale come out divided by 255, except that each 0 given comes out
        // as 1/255.
        Assert.Equal(new[] { 1f / 255, 1, 0.2f, 1f / 255 }, new[] { c.r, c.g, c.b, c.a });

        // A bare GameObject is enough for the scroll helpers; no run is started.
        ScrollRect scroll = new GameObject("list").AddComponent<ScrollRect>();
        scroll.ScrollToTop();
        // Top is a vertical normalized position of 1 and bottom is 0.
        Assert.Equal(1, scroll.normalizedPosition.y);
        scroll.ScrollToBottom();
        Assert.Equal(0, scroll.normalizedPosition.y);
    }

    [Fact]
    public void aWrappedTextIsEncryptedAnewEachTime()
    {
        boot();
        string key = new string('k', 32);

        byte[] wrapped = System.Convert.FromBase64String(XMLSaver.instance.HashLoad("farm", key));

        // The Base64 text decodes to whole 16-byte blocks, longer than 32 bytes plus the wrapped
        // text.
        Assert.Equal(0, wrapped.Length % 16);
        Assert.True(wrapped.Length > 32 + "farm".Length);
        // Two wraps of the same text with the same key differ.
        Assert.NotEqual(XMLSaver.instance.HashPost("farm", key), XMLSaver.instance.HashPost("farm", key));
    }
}
