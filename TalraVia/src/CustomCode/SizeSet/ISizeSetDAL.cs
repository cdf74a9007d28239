using TalraVia.DTO.SizeSet;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;

namespace TalraVia.CustomCode.SizeSet
{
    /// <summary>
    /// Interface class for SizeSetDAL
    /// </summary>
    public interface ISizeSetDAL
    {
        /// <summary>
        /// Get SizeSetDetailDTO List 
        /// </summary> 
        /// <returns>List<SizeSetDetailDTO></returns>
        List<SizeSetDetailDTO> GetSelectListSizeSetDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Takes only the set id and no LoginDTO; the outcome comes back as a string, not a bool.
        /// </summary>
        string DeleteSizeSetDetail(int SizeSetId);
    }
}
