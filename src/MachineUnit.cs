/*
 * Holds one machine type's display data, owned count, current price and income per second, and
 * steps the price up or down by a fixed factor as units are bought and sold.
 */
using System;
using UnityEngine;
[System.Serializable]
public class MachineUnit
{
	public string icon;
	public string title;
	public int own;
	public double price;
	public double capacity;
	/// <summary>
	/// The price step factor of nextPrice and previousPrice.
	/// </summary>
	public const float multiplier = 0.167f;
	public bool locked;
	public MachineUnit()
	{
		this.icon = string.Empty;
		this.title = "-";
		this.own = 0;
		this.price = 0;
		this.capacity = 0;
		this.locked = false;
	}
	public MachineUnit(string title, double price, double earning)
	{
		this.icon = string.Empty;
		this.title = title;
		this.own = 0;
		this.price = price;
		this.capacity = earning;
		this.locked = false;
	}
	public void reset()
	{
		this.icon = string.Empty;
		this.own = 0;
		this.price = 0;
		this.capacity = 0;
		this.locked = false;
	}
	public void postBuy()
	{
		price = nextPrice();
	}
	public double nextPrice()
	{
		// Example: 70 becomes floor(70 + 11.69) = 81. The sum is narrowed to float before
		// flooring, so very large prices lose precision.
		return Math.Floor((float)(this.price + this.price * multiplier));
	}
	public void postSell()
	{
		this.price = previousPrice();
	}
	public double previousPrice()
	{
		// This does not undo nextPrice: 81 gives floor(81 - 13.53) = 67, not 70. Results of 0 or
		// below are raised to 1.
		double previousPrice = Math.Floor((float)(this.price - this.price * multiplier));
		if (previousPrice <= 0)
		{
			previousPrice = 1;
		}
		return previousPrice;
	}
}
