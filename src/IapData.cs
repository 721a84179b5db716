/// <summary>
/// Serializable purchase state; the default constructor starts with ads not bought.
/// </summary>
[System.Serializable]
public class IapData
{
    public bool adsBought;

    public IapData()
    {
        adsBought = false;
    }

    public IapData(bool adsBought)
    {
        this.adsBought = adsBought;
    }
}
