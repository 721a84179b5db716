/*
 * Spawns decorative coins that fall over the spawner panel at a rate tied to the player's income,
 * capped at five coins per second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class Rain : MonoBehaviour
{
	[SerializeField]
	private GameObject coinPrefab;
	[SerializeField]
	private GameObject coinPanel;
	[SerializeField]
	private GameObject spawnerPanel;
	private float nextTime;
	void Start()
	{
		nextTime = Time.time;
	}
	void Update()
	{
		if (DataManager.instance.data.coinsPerSecond > 0)
		{
			if (Time.time >= nextTime)
			{
				// Example: 2 coins per second gives a gap of 0.5 s, and 0.5 gives 2 s. Above 5 the
				// gap stays 0.2 s. nextTime is advanced, not reset, so after a long frame the
				// missed coins come one per frame.
				if (DataManager.instance.data.coinsPerSecond <= 5)
				{
					nextTime += (float)(1.0f / DataManager.instance.data.coinsPerSecond);
				}
				else
				{
					nextTime += 0.2f;
				}
				rain();
			}
		}
		else
		{
			// While there is no income the schedule follows the clock, so the first coin appears
			// as soon as income starts.
			nextTime = Time.time;
		}
	}
	private void rain()
	{
		GameObject go = Instantiate(coinPrefab, Vector3.zero, Quaternion.identity);
		go.gameObject.GetComponent<Rigidbody2D>().AddTorque(Time.deltaTime * UnityEngine.Random.Range(-5f, 5f));
		go.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.1f;
		go.gameObject.transform.SetParent(spawnerPanel.transform);
		// Range(0, 2) on ints yields 0 or 1, so the x scale is -1 or 1 and about half the coins
		// are mirrored. Alpha below runs from 0.20 to 0.99.
		go.gameObject.GetComponent<RectTransform>().localScale = new Vector3(UnityEngine.Random.Range(0, 2) * 2 - 1, 1, 1);
		go.gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-3, 3), 9.0f);
		go.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, UnityEngine.Random.Range(20, 100) / 100f);
	}
}
