namespace TalraVia.Enum
{
    /// <summary>
    /// Where a routing stage is carried out (MROUTINGVERSIONDETAIL.LOCATIONTYPE); 3 marks a stage
    /// that raises no order.
    /// </summary>
    public enum LocationType
    {
        InHouse = 0,
        SubconInHouse = 1,
        SubconOutSide = 2
    }
}
