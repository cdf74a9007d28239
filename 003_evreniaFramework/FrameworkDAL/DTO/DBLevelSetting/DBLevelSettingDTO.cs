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
    }
}
