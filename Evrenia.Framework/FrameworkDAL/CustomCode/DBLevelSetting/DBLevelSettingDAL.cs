/*
 * Reads the MDBLEVELSETTING table into DTOs, with each column aliased to the property it fills.
 * Every row comes back with its barcode flags, yarn calculation type and code-define ids, not the
 * yarn calculation type alone. The read is committed on success and rolled back on failure.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.DBLevelSetting
{
    /// <summary>
    /// The settings kept for the whole database.
    /// </summary>
    public class DBLevelSettingDAL : IDBLevelSettingDAL
    {
        public List<DBLevelSettingDTO> GetYarnCalculationType(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Each alias names the DTO property that the column is read into, such as
                // YARNCALCULATIONTYPE into DBLevelSettingYarnCalculationType.
                List<DBLevelSettingDTO> settings = GenericDAL.ExceuteSelectQuery<DBLevelSettingDTO>(
                    @"select BARCODEISLOT as DBLevelSettingBarCodeIsLot, BARCODEISSKU as DBLevelSettingBarCodeIsSKU,
                    BARCODEISPACK as DBLevelSettingBarCodeIsPack, BARCODEISPACKNUMBER as DBLevelSettingBarCodeIsPackNumber,
                    YARNCALCULATIONTYPE as DBLevelSettingYarnCalculationType, YARNCODEDEFINEID as YarnCodeDefineId,
                    LABELCODEDEFINEID as LabelCodeDefineId, FABRICCODEDEFINEID as FabricCodeDefineId
                    from MDBLEVELSETTING", LoginDTO);
                // The read is committed before the rows are returned; on any throw the catch rolls
                // back instead.
                GenericDAL.Commit();
                return settings;
            }
            catch (Exception)
            {
                // The constructor may throw before GenericDAL is assigned, so rollback is
                // attempted only once the object exists.
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }
    }
}
