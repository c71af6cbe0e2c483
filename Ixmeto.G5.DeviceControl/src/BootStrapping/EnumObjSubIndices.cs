namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    /// <summary>
    /// Object indices of the controller board used by the flash-access mapping.
    /// </summary>
    public enum EnumObjCanList : ushort
    {
        EObj2210 = 0x2210,
    }

    /// <summary>
    /// Sub-indices of object 0x2001: SubIndexN is sub-index N.
    /// </summary>
    public enum EnumObj2001 : byte
    {
        SubIndex2 = 2, SubIndex3 = 3, SubIndex4 = 4, SubIndex5 = 5, SubIndex6 = 6,
    }

    /// <summary>
    /// Sub-indices of object 0x2005: SubIndexN is sub-index N.
    /// </summary>
    public enum EnumObj2005 : byte
    {
        SubIndex2 = 2, SubIndex3 = 3, SubIndex4 = 4, SubIndex5 = 5, SubIndex6 = 6, SubIndex7 = 7,
    }

    /// <summary>
    /// Sub-indices of object 0x2011: SubIndexN is sub-index N.
    /// </summary>
    public enum EnumObj2011 : byte
    {
        SubIndex2 = 2, SubIndex3 = 3, SubIndex4 = 4, SubIndex5 = 5, SubIndex6 = 6, SubIndex7 = 7, SubIndex8 = 8, SubIndex9 = 9,
    }

    /// <summary>
    /// Sub-indices of object 0x2030: SubIndexN is sub-index N.
    /// </summary>
    public enum EnumObj2030 : byte
    {
        SubIndex2 = 2, SubIndex3 = 3, SubIndex4 = 4, SubIndex5 = 5, SubIndex6 = 6, SubIndex7 = 7, SubIndex8 = 8, SubIndex9 = 9, SubIndex10 = 10, SubIndex11 = 11, SubIndex12 = 12, SubIndex13 = 13, SubIndex14 = 14, SubIndex15 = 15, SubIndex16 = 16, SubIndex17 = 17, SubIndex18 = 18, SubIndex19 = 19, SubIndex20 = 20, SubIndex21 = 21, SubIndex22 = 22, SubIndex23 = 23, SubIndex24 = 24,
    }

    /// <summary>
    /// Sub-indices of object 0x2101: SubIndexN is sub-index N.
    /// </summary>
    public enum EnumObj2101 : byte
    {
        SubIndex2 = 2, SubIndex3 = 3, SubIndex4 = 4, SubIndex5 = 5, SubIndex6 = 6, SubIndex7 = 7,
    }

    /// <summary>
    /// Sub-indices of object 0x2201: SubIndexN is sub-index N.
    /// </summary>
    public enum EnumObj2201 : byte
    {
        SubIndex2 = 2, SubIndex3 = 3, SubIndex4 = 4, SubIndex5 = 5, SubIndex6 = 6, SubIndex7 = 7, SubIndex8 = 8,
    }

    /// <summary>
    /// Sub-indices of object 0x2210: SubIndexN is sub-index N.
    /// </summary>
    public enum EnumObj2210 : byte
    {
        SubIndex2 = 2, SubIndex3 = 3, SubIndex4 = 4, SubIndex5 = 5, SubIndex6 = 6, SubIndex7 = 7, SubIndex8 = 8, SubIndex9 = 9, SubIndex10 = 10, SubIndex11 = 11, SubIndex12 = 12, SubIndex13 = 13, SubIndex14 = 14, SubIndex15 = 15, SubIndex16 = 16, SubIndex17 = 17, SubIndex18 = 18, SubIndex19 = 19, SubIndex20 = 20,
    }
}
