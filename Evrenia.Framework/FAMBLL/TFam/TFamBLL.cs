/*
 * Turns a list of TFamDTO rows into TFam entities and saves them, numbering them from one block of
 * ids fetched for the whole list. A null or empty list returns true at once, before any session is
 * opened. With a caller's session it leaves commit and rollback to the caller; otherwise it opens
 * its own and commits or rolls back itself. New ids are written back to the DTOs.
 */
using System;
using System.Collections.Generic;
using Evrenia.FAMDAL.DTO.TFam;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FAMBLL.TFam
{
    /// <summary>
    /// Fixed-asset postings (TFAM) made from other modules' documents.
    /// </summary>
    public class TFamBLL : ITFamBLL
    {
        public bool SaveTFam(List<TFamDTO> TFamDTOList, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Generic = GenericDal;
            try
            {
                if (TFamDTOList == null || TFamDTOList.Count == 0)
                {
                    return true;
                }
                Generic = Generic ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Ids are StartNumber plus the list index: with StartNumber 500 and three rows,
                // the rows get 500, 501 and 502.
                AutoNumberDTO Number = Generic.GetNumber(TFamDTOList.Count, "TFAM", LoginDTO);
                for (int i = 0; i < TFamDTOList.Count; i++)
                {
                    FAMDAL.Poco.TFam Poco = CommonFunction.GenericConversionDToToPoco<FAMDAL.Poco.TFam>(TFamDTOList[i]);
                    Poco.Id = Number.StartNumber + i;
                    // Status 1 is Confirmed in EntityConstant.TransactionStatus, so each new
                    // posting starts confirmed at version 1.
                    Poco.Status = 1;
                    Poco.Version = 1;
                    Poco = Generic.StandardFieldAssiging<FAMDAL.Poco.TFam>("TFAM", Poco, LoginDTO);
                    Generic.Save<FAMDAL.Poco.TFam>(Poco, LoginDTO);
                    TFamDTOList[i].TFamId = Poco.Id;
                }
                if (GenericDal == null)
                {
                    Generic.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                // Generic is still null here if creating the session threw, hence the null check
                // before rolling back.
                if (GenericDal == null && Generic != null)
                {
                    Generic.Rollback();
                }
                throw;
            }
        }
    }
}
