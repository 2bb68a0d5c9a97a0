namespace FDAsset
{
    /// <summary>
    /// Names for AManage_Box's refresh codes that the boxes compare theNum with.
    /// </summary>
    public enum EXRefreshName
    {
        Init = -5,
        Update = -4,
        Refresh = -1,
    }

    /// <summary>
    /// Names for the theState values of the part groups' SetActive.
    /// </summary>
    public enum EXActiveName
    {
        Active = 1,
        InActive = -1,
    }
}
