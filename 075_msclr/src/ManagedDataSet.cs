/// <summary>
/// Plain data holders the frame and DTM exchange. CommInterface copies them field by field and
/// turns null data-set strings into empty ones.
/// </summary>
public class ManagedDataSet
{
    public string BlockTag;
    public string ParaName;
    public string ElemName;
    public string SymbolName;
    public string Label;
    public string Unit;
    public string DefaultParam;
    public string UserInputParam;
}

public class CommEnumListItem
{
    public string strEnum;
    public uint u32Val;
}

public class ManagedUserInfo
{
    public string Level;
    public string Name;
    public string ProjectName;
}
