using System.Collections.Generic;
using Evrenia.FAMDAL.DTO.TFam;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FAMBLL.TFam
{
    /// <summary>
    /// Fixed-asset postings (TFAM) made from other modules' documents.
    /// </summary>
    public interface ITFamBLL
    {
        /// <summary>
        /// Saves each posting under a new TFAM number, in the caller's session where one is given
        /// (the caller commits), else in its own.
        /// </summary>
        bool SaveTFam(List<TFamDTO> TFamDTOList, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
    }
}
