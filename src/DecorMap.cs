using System;
using System.Collections.Generic;

/// <summary>
/// A layout of decor pieces (or of road-block pieces), tiled along a section.
/// </summary>
[Serializable]
public class DecorMap
{
    public List<DecorInfo> list = new List<DecorInfo>();
}
