using System;

namespace Evrenia.FrameworkDAL.DTO.DBLevelSetting
{
    /// <summary>
    /// The settings of the database: what a barcode holds (lot, SKU, pack, pack number; 1 yes, 0 no).
    /// </summary>
    [Serializable]
    public class DBLevelSettingDTO
    {
        public byte DBLevelSettingBarCodeIsLot { get; set; }
        public byte DBLevelSettingBarCodeIsSKU { get; set; }
        public byte DBLevelSettingBarCodeIsPack { get; set; }
        public byte DBLevelSettingBarCodeIsPackNumber { get; set; }
        /// <summary>The yarn wastage model: OVERALL or another the fabric calculation knows.</summary>
        public string DBLevelSettingYarnCalculationType { get; set; }
        /// <summary>The code categories (MCODEDEFINE) of new yarn, label and fabric items.</summary>
        public int YarnCodeDefineId { get; set; }
        public int LabelCodeDefineId { get; set; }
        public int FabricCodeDefineId { get; set; }
    }
}
