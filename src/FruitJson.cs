using System;
using System.Collections.Generic;

/// <summary>
/// The harvesting fruit save: one entry per level, by level index. Star is 0 for a level never
/// cleared, else the points it was cleared with (2 to 5, that is 0 to 3 stars).
/// </summary>
[Serializable]
public class FruitJson
{
    public List<FruitLevelJson> HarvestingFruitjson = new List<FruitLevelJson>();
}

[Serializable]
public class FruitLevelJson
{
    public int Star;
}
