using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.DBLevelSetting
{
    /// <summary>
    /// The settings kept for the whole database.
    /// </summary>
    public interface IDBLevelSettingDAL
    {
        /// <summary>The settings rows (table MDBLEVELSETTING) of the database.</summary>
        List<DBLevelSettingDTO> GetYarnCalculationType(LoginDTO LoginDTO);
    }
}
