/*
 * Handles the buy and sell buttons of the machine list. Each call checks the player's coins or
 * holdings and updates the shared save data in DataManager: coins, income rate, net worth, miner
 * count, and the unit's owned count and price. It then saves, asks the machine view to redraw that
 * one row and plays a sound. Prices move through MachineUnit.postBuy and postSell, so a unit gets
 * dearer after each purchase and cheaper after each sale.
 */
using UnityEngine;
using UnityEngine.UI;
public class MachineController : MvcBehaviour
{
	public void buyMachineUnit(int index)
	{
		Debug.Log("buy?" + index);
		if (DataManager.instance.data.totalCoins >= DataManager.instance.data.machineUnits[index].price)
		{
			Debug.Log("buyMachineUnit" + index);
			DataManager.instance.data.coinsPerSecond = DataManager.instance.data.coinsPerSecond + DataManager.instance.data.machineUnits[index].capacity;
			DataManager.instance.data.totalCoins = DataManager.instance.data.totalCoins - DataManager.instance.data.machineUnits[index].price;
			DataManager.instance.data.netWorth = DataManager.instance.data.netWorth + DataManager.instance.data.machineUnits[index].price;
			DataManager.instance.data.totalMiners = DataManager.instance.data.totalMiners + 1;
			DataManager.instance.data.machineUnits[index].own = DataManager.instance.data.machineUnits[index].own + 1;
			DataManager.instance.data.machineUnits[index].postBuy();
			DataManager.instance.Save();
			App.view.machine.refresh(index);
			SoundManager.instance.buy();
			// ads
			if (DataManager.instance.data.totalMiners >= 3 && (DataManager.instance.data.totalMiners % 3 == 0))
			{
				// Runs when the total miner count after a purchase is a multiple of three, e.g. 3,
				// 6 or 9. Selling lowers the count, so buying again can land on the same multiple.
				StubManager.instance.ads.showInterstitial();
			}
		}
		else
		{
			CustomMessage.instance.show("Not enough money to buy it");
			SoundManager.instance.locked();
		}
	}
	public void sellMachineUnit(int index)
	{
		Debug.Log("sell?" + index);
		if (DataManager.instance.data.machineUnits[index].own > 0)
		{
			Debug.Log("sellMachineUnit" + index);
			DataManager.instance.data.coinsPerSecond = DataManager.instance.data.coinsPerSecond - DataManager.instance.data.machineUnits[index].capacity;
			// The refund is previousPrice of the current price, read before postSell lowers it.
			// netWorth is then cut by the already lowered price.
			DataManager.instance.data.totalCoins = DataManager.instance.data.totalCoins + DataManager.instance.data.machineUnits[index].previousPrice();
			DataManager.instance.data.totalMiners = DataManager.instance.data.totalMiners - 1;
			DataManager.instance.data.machineUnits[index].own = DataManager.instance.data.machineUnits[index].own - 1;
			DataManager.instance.data.machineUnits[index].postSell();
			DataManager.instance.data.netWorth = DataManager.instance.data.netWorth - DataManager.instance.data.machineUnits[index].price;
			DataManager.instance.Save();
			App.view.machine.refresh(index);
			SoundManager.instance.buy();
		}
		else
		{
			CustomMessage.instance.show("You don't own it");
			SoundManager.instance.locked();
		}
	}
}
