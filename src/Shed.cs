/*
 * Plays a burst effect on each click: a copy of the big coin is spawned at the original coin's
 * position and pushed upward with a random sideways spread.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Shed : MvcBehaviour
{
	[SerializeField]
	private GameObject originalBigCoin;
	[SerializeField]
	private GameObject bigCoinPrefab;
	[SerializeField]
	private GameObject bigCoinPanel;
	void Start()
	{
		App.AddEventListener(EventsList.instance.dic[EVENT.CLICKED], clicked);
	}
	void clicked()
	{
		GameObject go = Instantiate(bigCoinPrefab, Vector3.zero, Quaternion.identity);
		// The force is scaled by deltaTime, so a short frame gives a weaker push. Before scaling,
		// x runs from -500 to 500 and y from 500 to 1500.
		float x = Time.deltaTime * UnityEngine.Random.Range(-500f, 500f);
		float y = Time.deltaTime * UnityEngine.Random.Range(500f, 1500f);
		go.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y));
		go.gameObject.transform.SetParent(bigCoinPanel.transform);
		go.gameObject.GetComponent<RectTransform>().localScale = new Vector3(UnityEngine.Random.Range(0, 2) * 2 - 1, 1, 1);
		go.gameObject.transform.position = originalBigCoin.transform.position;
		go.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, UnityEngine.Random.Range(20, 100) / 100f);
	}
}
