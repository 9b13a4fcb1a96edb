using System;

/// <summary>
/// A row of TechConfig/#Endless: the comma list of map names for endless level id.
/// </summary>
[Serializable]
public class EndlessBean
{
    public int id;
    public string levelInfo;
}
