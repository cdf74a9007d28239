using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Shift;
using System.Collections.Generic;

namespace TalraVia.CustomCode.Shift
{
    /// <summary>
    /// Interface class for ShiftDAL
    /// </summary>
    public interface IShiftDAL
    {
        /// <summary>
        /// Get ShiftPicklist
        /// </summary>
        /// <returns>List<ShiftPicklistDTO></returns>
        List<ShiftPicklistDTO> ShiftPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
