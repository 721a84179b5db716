/// <summary>
/// Seeds a new game. It appends twenty level targets to data.levels, sets coinsPerSecond to 0, and
/// adds sixteen machine units in a fixed order, each with a name and two numbers. It writes through
/// DataManager.instance.data, and DataManager.Load calls it right after assigning a fresh Data, so
/// the lists start empty. Calling it on data that already has entries would append duplicate levels
/// and units after the existing ones.
/// </summary>
public static class StaticData
{
    public static string hardwareName = "Crop";

    public static void AddStaticData()
    {
        double[] levels ={
             150, 1800, 30000, 85000,
             2.07e+5, 6e+5, 9e+5, 2.07e+6,
             6e+6, 9e+6, 4e+7, 8.3e+7,

             1.5e+8, 7.2e+8, 4e+9, 7.9e+9,
             2.5e+10, 7.7e+10, 3.6e+11, 9.9e+12,
        };

        DataManager.instance.data.levels.AddRange(levels);

        DataManager.instance.data.coinsPerSecond = 0;

        DataManager.instance.data.machineUnits.Add(new MachineUnit("tomatto crop", 70, 1));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("onion crop", 140, 2));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("cabbage crop", 3.11e+3, 2.1e+1));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("capsicum crop", 7.23e+3, 4.5e+1));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("cattle", 1.932e+4, 1.92e+2));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("transport van", 4.211e+4, 4.15e+2));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("transport truck", 9.932e+4, 9.8e+2));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("tractor", 1.8766e+5, 2.1e+3));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("hay", 5.9e+5, 4.6e+3));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("small windmill", 1.17e+6, 9.7e+3));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("large windmill", 3.7e+6, 3.732e+3));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("processing plant", 7.2e+6, 7.631e+3));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("coop", 9.9e+6, 8.2771e+4));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("small barn", 1.72e+7, 1.65111e+5));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("large barn", 5.1e+8, 1.981556e+6));

        DataManager.instance.data.machineUnits.Add(new MachineUnit("market", 8.2e+8, 3.311667e+6));
    }
}
