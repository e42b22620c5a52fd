// Stand-in for the skin library's CCWin.SkinClass enums, with the values the program sets.
namespace CCWin.SkinClass
{
    /// <summary>Mouse state of a skinned control.</summary>
    public enum ControlState
    {
        Normal
    }

    /// <summary>Which corners of a skinned control are rounded.</summary>
    public enum RoundStyle
    {
        None,
        All
    }
}
