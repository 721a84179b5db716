/*
 * Offers a returning player a coin reward on the resume screen. Take It adds the reward after an
 * interstitial ad, while x2 starts a rewarded video and x2Completed adds double. Both paths save
 * and then load the main scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class ResumeController : MvcBehaviour
{
    double rewardCoins;

    [SerializeField]
    Text coinsText;

    [SerializeField]
    Button takeItButton, x2Button;

    void Awake()
    {
        // For example, 5000 coins at 10 per second gives 500; with no income yet it gives 0. With
        // currentLevel 3, the integer Range(1, 5) picks a divisor from 1 to 4.
        double coinsOffline = DataManager.instance.data.coinsPerSecond > 0 ? DataManager.instance.data.totalCoins / DataManager.instance.data.coinsPerSecond : 0;

        double reward = coinsOffline / Random.Range(1, 2 + DataManager.instance.data.currentLevel);

        if (reward < 100)
        {
            // A reward below 100 is replaced by a random whole number from 50 to 99.
            reward = Random.Range(50, 100);
        }

        if(reward <= 0)
        {
            reward = 1;
        }

        rewardCoins = MyUtils.RoundUp(reward, 2);

        coinsText.text = MyUtils.toString(rewardCoins);
    }

    void Start()
    {
        takeItButton.onClick.AddListener(
        () =>
        {
            takeIt();
        }
        );

        x2Button.onClick.AddListener(
        () =>
        {
            x2();
        }
        );
    }

    void takeIt()
    {
        StubManager.instance.ads.showInterstitial();

        DataManager.instance.data.totalCoins += rewardCoins;

        DataManager.instance.Save();

        SoundManager.instance.buy();

        bl_SceneLoaderUtils.GetLoader.LoadLevel("Scene");
    }

    void x2()
    {
        // This only starts the video; the doubled coins are added in x2Completed.
        StubManager.instance.ads.showRewardedVideo();
    }

    public void x2Completed()
    {
        DataManager.instance.data.totalCoins += rewardCoins * 2;

        DataManager.instance.Save();

        bl_SceneLoaderUtils.GetLoader.LoadLevel("Scene");
    }
}
