/*
 * Saves a new expense claim and its lines as one unit of work, either in a session the caller
 * passes in or in one it opens, commits and, on failure, rolls back itself. The claim takes its id
 * from the CLAIM number series and, when its number is blank, a number from transaction-type
 * numbering in the same session. The lines take a block of ids from CLAIMDETAIL. Generated ids are
 * written back into the DTOs, and a source document line can be pointed at the new claim.
 */
using System;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MaintenanceDAL.DTO.Claim;
using Evrenia.MaintenanceDAL.Poco;

namespace Evrenia.MaintenanceBLL.Claim
{
    /// <summary>
    /// Expense claims (TCLAIM, TCLAIMDETAIL).
    /// </summary>
    public class ClaimBLL : IClaimBLL
    {
        public int SaveClaim(ClaimDTO ClaimDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // GenericDal is kept unchanged so that the end of the method can tell a session it
            // opened, which it must commit or roll back, from a borrowed one.
            IGenericLazyLoadingFrameDAL Generic = GenericDal;
            try
            {
                // This check runs before any session is opened. An empty or null list therefore
                // throws while Generic is still null when no session was passed, and the catch
                // block skips the rollback.
                if (ClaimDTO.ClaimDetailArray == null || ClaimDTO.ClaimDetailArray.Count == 0)
                {
                    throw new ValidationFaliedException("A claim needs at least one line.");
                }
                Generic = Generic ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ClaimDTO.ClaimId = Generic.GetNumber(1, "CLAIM", LoginDTO).StartNumber;
                if (string.IsNullOrEmpty(ClaimDTO.ClaimClaimNumber))
                {
                    IVnoGenerationDLL Vno = new VnoGenerationDLL();
                    ClaimDTO.ClaimClaimNumber = Vno.GetNextVnoWithSameSession(ClaimDTO.BizTransactionTypeId, ClaimDTO.ClaimClaimDate, LoginDTO, Generic);
                }
                MaintenanceDAL.Poco.Claim Claim = CommonFunction.GenericConversionDToToPoco<MaintenanceDAL.Poco.Claim>(ClaimDTO);
                Claim.Id = ClaimDTO.ClaimId;
                Claim.Version = 1;
                Claim = Generic.StandardFieldAssiging<MaintenanceDAL.Poco.Claim>("CLAIM", Claim, LoginDTO);
                Generic.Save<MaintenanceDAL.Poco.Claim>(Claim, LoginDTO);

                // Reserves one block of ids for all lines at once. With three lines and a start
                // number of 500, the lines get ids 500, 501 and 502 and serial numbers 1, 2 and 3.
                AutoNumberDTO Number = Generic.GetNumber(ClaimDTO.ClaimDetailArray.Count, "CLAIMDETAIL", LoginDTO);
                for (int i = 0; i < ClaimDTO.ClaimDetailArray.Count; i++)
                {
                    ClaimDetail Detail = CommonFunction.GenericConversionDToToPoco<ClaimDetail>(ClaimDTO.ClaimDetailArray[i]);
                    Detail.Id = Number.StartNumber + i;
                    Detail.ClaimId = Claim.Id;
                    // Above 32767 lines, this conversion throws an OverflowException, which
                    // reaches the catch block like any other failure.
                    Detail.SlNo = Convert.ToInt16(i + 1);
                    Generic.Save<ClaimDetail>(Detail, LoginDTO);
                    ClaimDTO.ClaimDetailArray[i].ClaimDetailId = Detail.Id;
                }
                if (ClaimDTO.MMDetailId > 0)
                {
                    // Flushes the pending claim and line inserts so that the raw UPDATE, run in
                    // the same session, sees the new claim row.
                    Generic.SessionFlush();
                    Generic.ExceuteSelectQueryParameter<ClaimDTO>("UPDATE TMMDETAIL SET CLAIMID = @claimid WHERE MMDETAILID = @mmdetailid RETURNING CLAIMID AS ClaimId",
                        new string[,] { { "claimid", "int", Claim.Id.ToString() }, { "mmdetailid", "int", ClaimDTO.MMDetailId.ToString() } }, LoginDTO);
                }
                if (GenericDal == null)
                {
                    Generic.Commit();
                }
                return Claim.Id;
            }
            catch (Exception)
            {
                if (GenericDal == null && Generic != null)
                {
                    Generic.Rollback();
                }
                throw;
            }
        }
    }
}
