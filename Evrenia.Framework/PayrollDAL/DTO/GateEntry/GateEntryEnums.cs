namespace Evrenia.PayrollDAL.DTO.GateEntry
{
    /// <summary>
    /// What comes through the gate (GateEntryNature).
    /// </summary>
    public enum EnumGateEntryType : byte
    {
        Rawmaterial = 0,
        Finshedgoods = 1,
        Others = 2
    }

    /// <summary>
    /// Why the material moves (GateEntryMaterialType).
    /// </summary>
    public enum EnumGateEntryMaterialType : byte
    {
        Purchase = 0,
        Sales = 1,
        Internalmovement = 2,
        Returnable = 3
    }
}
