using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.VnoGeneration
{
    /// <summary>
    /// Hands out document numbers from the auto-number table (MAUTONUMBER), one series a
    /// transaction type; a type row belongs to one period, so each period's series starts anew.
    /// </summary>
    public class VnoGenerationDLL : IVnoGenerationDLL
    {
        public string GetNextVno(int BizTransactionTypeId, DateTime Date, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            IGenericLazyLoadingFrameDAL OwnDal = null;
            try
            {
                if (GenericDal == null)
                {
                    OwnDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }
                return NextVno(BizTransactionTypeId, LoginDTO, GenericDal ?? OwnDal, false);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (OwnDal != null)
                {
                    OwnDal.CloseConnection();
                }
            }
        }

        public string GetNextVnoWithSameSession(int BizTransactionTypeId, DateTime Date, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            return NextVno(BizTransactionTypeId, LoginDTO, GenericDal, true);
        }

        /// <summary>
        /// The type's code, a slash and the next number of its series (MAUTONUMBER key VNO and the type
        /// id), drawn in the DAL's own transaction when SameSession, else in a transaction of its own.
        /// </summary>
        string NextVno(int BizTransactionTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, bool SameSession)
        {
            try
            {
                List<BIZTransactionTypeDTO> Types = GenericDal.ExceuteSelectQueryParameter<BIZTransactionTypeDTO>(
                    "SELECT BIZTRANSACTIONTYPEID AS BIZTransactionTypeId, BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = @biztransactiontypeid",
                    new string[,] { { "biztransactiontypeid", "int", BizTransactionTypeId.ToString() } }, LoginDTO);
                if (Types.Count == 0)
                {
                    throw new NotFoundException("Transaction type " + BizTransactionTypeId + " not found: no document number can be given.");
                }
                int Number = SameSession
                    ? GenericDal.ExceuteSelectQueryParameter<int>("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES (@key, 1) ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = MAUTONUMBER.LASTNUMBER + 1 RETURNING LASTNUMBER",
                        new string[,] { { "key", "varchar", "VNO" + BizTransactionTypeId } }, LoginDTO)[0]
                    : GenericDal.GetNumber(1, "VNO" + BizTransactionTypeId, LoginDTO).StartNumber;
                return (Types[0].BIZTransactionTypeCode ?? "").Trim() + "/" + Number.ToString("00000");
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
