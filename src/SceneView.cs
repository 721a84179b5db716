/*
 * Draws the main game screen and forwards its buttons: the clicker raises the shared clicked
 * event, settings opens the settings panel and the x2 button asks for a rewarded video. Update
 * rewrites the labels and the level slider from save data every frame. The x2 coroutine fills a
 * slider over the boost and then hands back to SceneController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SceneView : MvcBehaviour
{
	[SerializeField]
	private Text currentLevelText;
	private float sliderUnit;
	[SerializeField]
	private Slider currentLevelSlider;
	[SerializeField]
	private Text totalCoinsText;
	[SerializeField]
	private Text coinsPerSecondText;
	[SerializeField]
	private Button clickerButton;
	[SerializeField]
	private Text netWorthText;

	[SerializeField]
	private Button settingsButton;
	// x2
	[SerializeField]
	private Slider x2Slider;
	[SerializeField]
	private Button x2RewardedVideoButton;
	void Start()
	{
		currentLevelText.text = DataManager.instance.data.currentLevel.ToString();
		this.resetSlider();
		this.resetX2Slider();
		totalCoinsText.text = DataManager.instance.data.totalCoins.ToString();
		clickerButton.gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			this.clicked();
		});
		settingsButton.gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			Settings.instance.show();
		});
		x2RewardedVideoButton.gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			StubManager.instance.ads.showRewardedVideo();
		});
	}
	void clicked()
	{
		App.TriggerEvent(EventsList.instance.dic[EVENT.CLICKED]);
	}

	public void Update()
	{
		// The level slider follows SceneController.levelCoins, and its maximum is set in
		// resetSlider.
		this.currentLevelSlider.value = (float)App.controller.sceneController.levelCoins;
		this.totalCoinsText.text = MyUtils.toString(DataManager.instance.data.totalCoins);
		this.currentLevelText.text = DataManager.instance.data.currentLevel.ToString();
		this.coinsPerSecondText.text = MyUtils.toString(DataManager.instance.data.coinsPerSecond) + "/s";
		// The net worth shown is the tracked netWorth plus the coins in hand.
		netWorthText.text = MyUtils.toString(DataManager.instance.data.netWorth + DataManager.instance.data.totalCoins);
	}
	public IEnumerator x2Start()
	{
		if (App.controller.sceneController.x2Alive == true)
		{
			// 300 steps of 0.2 s make the boost last about 60 s, and the slider's maximum of 300
			// makes it full at the end.
			for (int i = 0; i < 300; i++)
			{
				yield return new WaitForSeconds(0.2f);
				x2Slider.value++;
			}
			this.x2End();
		}
	}
	public void x2End()
	{
		this.x2Slider.value = 0;
		x2Slider.minValue = 0;
		x2Slider.maxValue = 300;

		App.controller.sceneController.x2End();
	}
	public void resetSlider()
	{
		currentLevelSlider.value = 0;
		currentLevelSlider.minValue = 0;
		// Set from the current level's threshold, the same value SceneController compares
		// levelCoins against.
		currentLevelSlider.maxValue = (float)DataManager.instance.data.levels[DataManager.instance.data.currentLevel];
	}
	public void resetX2Slider()
	{
		x2Slider.value = 0;
		x2Slider.minValue = 0;
		x2Slider.maxValue = 300;
	}
}
