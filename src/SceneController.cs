/*
 * Runs the money loop of the game scene. Each frame it turns the saved income rate into a
 * per-frame amount and adds it to total coins, the current level's progress and the x2 tally. It
 * then advances the level and unlocks the next machine when their thresholds are passed, and each
 * click adds one coin plus the same step. It also schedules interstitial ads every minute while
 * ads are not bought, tracks the x2 boost, and resets the game once total coins reach 9.9E+9.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneController : MvcBehaviour
{
	public bool x2Alive;
	/// <summary>
	/// Income added on each frame, set from coinsPerSecond divided by targetFrameRate, so it drifts
	/// if the real frame rate differs.
	/// </summary>
	public double coinsPerFrame;
	public double levelCoins;
	/// <summary>
	/// Coins earned since the x2 boost last started.
	/// </summary>
	public double x2Coins;
	void Awake()
	{
		Application.targetFrameRate = 30;
		QualitySettings.vSyncCount = 2;
	}
	void Start()
	{
		this.x2Alive = false;
		this.levelCoins = 0;
		this.coinsPerFrame = 0;
		// SceneView raises this event from the clicker button, and Shed listens to the same event
		// for its coin effect.
		App.AddEventListener(EventsList.instance.dic[EVENT.CLICKED], clicked);
	}
	// ads
	void OnEnable()
	{
		if (!DataManager.instance.data.iapData.adsBought)
		{
			// Cleared first so that enabling the object again does not stack a second repeating
			// call.
			CancelInvoke();
			InvokeRepeating("showAd", 60f, 60f);
		}
	}
	void showAd()
	{
		// Checked again at each call, since ads may be bought after the timer starts.
		if (!DataManager.instance.data.iapData.adsBought)
		{
			StubManager.instance.ads.showInterstitial();
		}
	}
	private void clicked()
	{
		DataManager.instance.data.totalCoins = DataManager.instance.data.totalCoins + 1;
		levelCoins = levelCoins + 1;
		x2Coins = x2Coins + 1;
		// Also adds one frame of passive income, so a click gives 1 plus coinsPerFrame and can
		// trigger the level-up or unlock checks.
		this.SubUpdate();
		SoundManager.instance.coins();
		if (PlayerPrefs.GetInt("tutorial")==1)
		{


			// Milestones compare the truncated coin count exactly. A message shows only when a
			// click lands on that whole number, e.g. going from 9 to 10, and is skipped if the
			// count jumps past it.
			if ((int)DataManager.instance.data.totalCoins == 10 && DataManager.instance.data.totalMiners == 0)
			{
				CustomMessage.instance.show("Good\nEarn 70 to buy your first " + StaticData.hardwareName);
				SoundManager.instance.levelUp();
			}
			if ((int)DataManager.instance.data.totalCoins == 35 && DataManager.instance.data.totalMiners == 0)
			{
				CustomMessage.instance.show("Keep going\nYou are half way there");
				SoundManager.instance.levelUp();
			}
			if ((int)DataManager.instance.data.totalCoins == 70 && DataManager.instance.data.totalMiners == 0)
			{
				CustomMessage.instance.show("Fantastic\nNow you can buy your first " + StaticData.hardwareName);
				SoundManager.instance.levelUp();
			}
			if ((int)DataManager.instance.data.totalCoins == 81 && DataManager.instance.data.totalMiners == 1)
			{
				CustomMessage.instance.show("Great\nTime to buy another " + StaticData.hardwareName);
				SoundManager.instance.levelUp();
			}
			if ((int)DataManager.instance.data.totalCoins == 100 && DataManager.instance.data.totalMiners == 1)
			{
				CustomMessage.instance.show("Keep earning\n keep buying new " + StaticData.hardwareName + ". \n Expand your empire");
				SoundManager.instance.levelUp();
			}
			if ((int)DataManager.instance.data.totalCoins == 250 && DataManager.instance.data.totalMiners == 1)
			{
				CustomMessage.instance.show("Superb\nBuy new " + StaticData.hardwareName + ", sell older ones to maximize profit");
				SoundManager.instance.levelUp();
			}
		}
	}
	void Update()
	{
		// start completed
		if (DataManager.instance.data.totalCoins >= 9.9E+9)
		{
			Settings.instance.reset();
			CustomMessage.instance.show("Congrats on becoming a Trillionaire. Game is complete. Resetting...");
			SceneManager.LoadScene("Loader");
			return;
		}
		// Example: 6 coins per second at a target of 30 frames gives 0.2 per frame.
		this.coinsPerFrame = (float)(DataManager.instance.data.coinsPerSecond / Application.targetFrameRate);
		this.SubUpdate();
	}
	void SubUpdate()
	{
		if (DataManager.instance.data.totalCoins < 9.9E+9)
		{
			DataManager.instance.data.totalCoins = DataManager.instance.data.totalCoins + this.coinsPerFrame;
			levelCoins = levelCoins + this.coinsPerFrame;
			x2Coins = x2Coins + this.coinsPerFrame;

			if (levelCoins >= DataManager.instance.data.levels[DataManager.instance.data.currentLevel])
			{
				// Any excess over the threshold is dropped rather than carried into the next
				// level.
				levelCoins = 0;
				if (DataManager.instance.data.currentLevel + 1 >= DataManager.instance.data.levels.Count)
				{
					DataManager.instance.reset();
					// completed
					return;
				}
				else
				{
					DataManager.instance.data.currentLevel = DataManager.instance.data.currentLevel + 1;
					SoundManager.instance.levelUp();
					App.view.sceneView.resetSlider();
					// ads
					if (DataManager.instance.data.currentLevel >= 3 && (DataManager.instance.data.currentLevel % 3 == 0))
					{
						// Levels 3, 6, 9 and so on show the rating prompt instead of an
						// interstitial.
						Rate.instance.show();
					}
					else
					{
						StubManager.instance.ads.showInterstitial();
					}
				}
			}
			// At most one machine unlocks per call, once coins exceed the next locked unit's
			// price. Further unlocks follow on later frames.
			if (DataManager.instance.data.lockedMachineIndex < DataManager.instance.data.machineUnits.Count && DataManager.instance.data.totalCoins > DataManager.instance.data.machineUnits[DataManager.instance.data.lockedMachineIndex].price)
			{
				DataManager.instance.data.machineUnits[DataManager.instance.data.lockedMachineIndex].locked = false;
				DataManager.instance.data.lockedMachineIndex = DataManager.instance.data.lockedMachineIndex + 1;
				DataManager.instance.Save();
				App.view.machine.populate();
				SoundManager.instance.tap();
			}
		}
	}
	public void x2Start()
	{
		if (this.x2Alive == false)
		{
			this.x2Alive = true;
			this.x2Coins = 0;
			StartCoroutine(App.view.sceneView.x2Start());
		}
	}
	public void x2End()
	{
		this.x2Alive = false;
		// Doubles the coins earned during the boost and adds them. Level progress is left as it is.
		x2Coins = x2Coins * 2;
		DataManager.instance.data.totalCoins = DataManager.instance.data.totalCoins + x2Coins;
		DataManager.instance.Save();
		SoundManager.instance.buy();
	}
	// ads
	void OnDisable()
	{
		if (!DataManager.instance.data.iapData.adsBought)
		{
			CancelInvoke();
		}
		DataManager.instance.Save();
	}
}
