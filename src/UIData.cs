/// <summary>
/// Serializable sound and music on/off flags; the default constructor turns both on.
/// </summary>
[System.Serializable]
public class UIData
{
    public bool soundFlag;

    public bool musicFlag;

    public UIData()
    {
        soundFlag = musicFlag = true;
    }

    public UIData(bool sound, bool music)
    {
        this.soundFlag = sound;
        this.musicFlag = music;
    }
}
