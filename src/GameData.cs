// The rows of the tables in Resources/Data, loaded by GameCache.
public class SkinData
{
    /// <summary>
    /// Field names must match the table's header text exactly, since GameCache.LoadTable binds
    /// columns by name; id is the dictionary key.
    /// </summary>
    public int id;
    public int Type;
    public int UnlockType;
    public float Num;
    public int Rank;
    /// <summary>
    /// The id of the ModelData this skin belongs to; PlayerManage matches it when choosing a
    /// robot's skin.
    /// </summary>
    public int Model;
    public string Resource;
    public string ImageResource;
    /// <summary>
    /// An RRGGBBAA string read by ConstData.HexToColor.
    /// </summary>
    public string EffectColor;
    public string Desc;
    public string SkinTips;
}

public class ModelData
{
    public int id;
    public string Resouce;
}

public class GradeData
{
    public int id;
    public string Name;
    public string ExpColor;
    public int ValueMax;
    public string Resource;
}

public class TipsData
{
    public int id;
    public string Desc;
}

public class MapData
{
    public int id;
    public string Resource;
}

public class SpecialAwardsData
{
    public int id;
    public int Type;
    public int SkinID;
    public int Seconds;
}
