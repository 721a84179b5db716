/*
 * Serializable game state saved as one Easy Save entry: coin totals and rates, level targets, unit
 * lists, purchase and sound settings, and the rated flag.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Data
{
    public double totalCoins;

    public double netWorth;

    public double coinsPerSecond;

    public List<double> levels;

    public int currentLevel;

    public int totalMiners;
    public int lockedMachineIndex;

    public List<MachineUnit> machineUnits;
    public List<MachineUnit> myUnits;

    [HideInInspector]
    public bool userPrefs;

    /// <summary>
    /// Set at startup by XMLSaver's identity check. MvcApplication ignores event adds and triggers
    /// while it is false.
    /// </summary>
    [HideInInspector]
    public bool xml;

    public IapData iapData;

    public UIData uiData;

    public bool isRated;

    public Data()
    {
        lockedMachineIndex = 3;

        machineUnits = new List<MachineUnit>();

        myUnits = new List<MachineUnit>();

        userPrefs = false;

        xml = false;

        totalCoins = 0;

        // StaticData sets this back to 0 for a new game.
        coinsPerSecond = 1;

        levels = new List<double>();

        currentLevel = 0;

        totalMiners = 0;

        iapData = new IapData();

        uiData = new UIData();

        isRated = false;
    }
}
