/*
 * Builds and updates the list of machine rows. Start creates one prefab copy per unit under
 * machinePanel, then populate fills every row from the save data, binds its buy and sell buttons
 * to the machine controller and colours it by lock state. refresh redraws one row after a purchase
 * or sale. Rows are matched to units by child position, so child i of the panel must be unit i's
 * row.
 */
using UnityEngine;
using UnityEngine.UI;
public class MachineView : MvcBehaviour
{
	[SerializeField]
	private GameObject machinePrefab;
	[SerializeField]
	private GameObject machinePanel;
	void Start()
	{
		for (int i = 0; i < DataManager.instance.data.machineUnits.Count; i++)
		{
			GameObject go = Instantiate(machinePrefab, Vector3.zero, Quaternion.identity);
			go.gameObject.transform.SetParent(machinePanel.transform);
			// SetParent keeps the world scale by default, which can change the local scale under a
			// scaled canvas, so the scale is put back to 1.
			go.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			go.gameObject.SetActive(true);
		}
		populate();
	}
	public void populate()
	{
		for (int i = 0; i < DataManager.instance.data.machineUnits.Count; i++)
		{
			// Runs on first build and again whenever SceneController unlocks a machine, so every
			// row is rewritten each time.
			var child = this.machinePanel.gameObject.transform.GetChild(i).gameObject;
			var unit = DataManager.instance.data.machineUnits[i];
			// icon
			child.gameObject.transform.Find("Icon").gameObject.transform.Find("Own").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = unit.own.ToString();
			// name
			child.gameObject.transform.Find("Name").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = unit.title;
			// price	
			child.gameObject.transform.Find("Capacity").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = MyUtils.toString(unit.capacity) + "/s";
			child.gameObject.transform.Find("Price").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = MyUtils.toString(unit.price);
			// A fresh copy per pass gives each button closure its own index. Capturing i itself
			// would leave every button using the value i has when the loop ends.
			int index = i;
			// Listeners are cleared first because populate and refresh rebind the same buttons.
			// Without this, each call would add one more buy or sell per click.
			child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Buy").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
			child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Buy").gameObject.GetComponent<Button>().onClick.AddListener(delegate
			{
				App.controller.machine.buyMachineUnit(index);
			});
			child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Sell").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
			child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Sell").gameObject.GetComponent<Button>().onClick.AddListener(delegate
			{
				App.controller.machine.sellMachineUnit(index);
			});
			// Rows from lockedMachineIndex on are drawn with the grey sprite sheet and a grey
			// background, and earlier rows use the normal sheet and a green background. All other
			// colours are the same in both branches.
			if (i >= DataManager.instance.data.lockedMachineIndex)
			{
				// The sprite is looked up by the row index as text, e.g. "3" for the fourth unit.
				child.gameObject.transform.Find("Icon").gameObject.GetComponent<Image>().sprite = FMSpriteManager.instance.getSprite(SheetType.HARDWARE_GREY, i.ToString());
				child.gameObject.GetComponent<Image>().color = MyUtils.getColor(106f, 106f, 106f, 255f);
				child.gameObject.transform.Find("Icon").gameObject.GetComponent<Image>().color = MyUtils.getColor(255f, 255f, 255f, 255f); // white
				child.gameObject.transform.Find("Icon").gameObject.transform.Find("Own").gameObject.GetComponent<Image>().color = MyUtils.getColor(245f, 0f, 76f, 255f); // baby pink
				child.gameObject.transform.Find("Capacity").gameObject.GetComponent<Image>().color = MyUtils.getColor(38f, 153f, 90f, 255f); // capacity aka Earning green
				child.gameObject.transform.Find("Capacity").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().color = MyUtils.getColor(255f, 255f, 255f, 255f); // white
				child.gameObject.transform.Find("Price").gameObject.GetComponent<Image>().color = MyUtils.getColor(53f, 166f, 211f, 255f); // price blue
				child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Buy").gameObject.GetComponent<Image>().color = MyUtils.getColor(245f, 0f, 76f, 255f); // baby pink
				child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Sell").gameObject.GetComponent<Image>().color = MyUtils.getColor(5f, 22f, 66f, 255f);
			}
			else
			{
				// SceneController calls populate on each unlock, so a row switches to the normal
				// sheet and green background on that full redraw.
				child.gameObject.transform.Find("Icon").gameObject.GetComponent<Image>().sprite = FMSpriteManager.instance.getSprite(SheetType.HARDWARE, i.ToString());
				child.gameObject.GetComponent<Image>().color = MyUtils.getColor(42f, 181f, 108f, 255f);
				child.gameObject.transform.Find("Icon").gameObject.GetComponent<Image>().color = MyUtils.getColor(255f, 255f, 255f, 255f); // white
				child.gameObject.transform.Find("Icon").gameObject.transform.Find("Own").gameObject.GetComponent<Image>().color = MyUtils.getColor(245f, 0f, 76f, 255f); // baby pink
				child.gameObject.transform.Find("Capacity").gameObject.GetComponent<Image>().color = MyUtils.getColor(38f, 153f, 90f, 255f); // capacity aka Earning green
				child.gameObject.transform.Find("Capacity").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().color = MyUtils.getColor(255f, 255f, 255f, 255f); // white
				child.gameObject.transform.Find("Price").gameObject.GetComponent<Image>().color = MyUtils.getColor(53f, 166f, 211f, 255f); // price blue
				child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Buy").gameObject.GetComponent<Image>().color = MyUtils.getColor(245f, 0f, 76f, 255f); // baby pink
				child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Sell").gameObject.GetComponent<Image>().color = MyUtils.getColor(5f, 22f, 66f, 255f);
			}
		}
	}
	/// <summary>
	/// Redraws a single row after a buy or sell: owned count, income and price text, the normal
	/// sprite whatever the lock state, and fresh button listeners. Background and label colours are
	/// left as populate set them.
	/// </summary>
	public void refresh(int i)
	{
		var child = this.machinePanel.transform.GetChild(i).gameObject;
		var unit = DataManager.instance.data.machineUnits[i];
		// icon
		child.gameObject.transform.Find("Icon").gameObject.GetComponent<Image>().sprite = FMSpriteManager.instance.getSprite(SheetType.HARDWARE, i.ToString());
		child.gameObject.transform.Find("Icon").gameObject.transform.Find("Own").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = unit.own.ToString();
		// price
		child.gameObject.transform.Find("Capacity").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = MyUtils.toString(unit.capacity) + "/s";
		child.gameObject.transform.Find("Price").gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = MyUtils.toString(unit.price);
		// Same per-call copy as in populate, so the closures keep this row's index.
		int index = i;
		child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Buy").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Buy").gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			App.controller.machine.buyMachineUnit(index);
		});
		child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Sell").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		child.gameObject.transform.Find("Buy Sell").gameObject.transform.Find("Sell").gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			App.controller.machine.sellMachineUnit(index);
		});
	}
}
