/*
 * Rejects a document date for a business transaction type when it lies outside the type's period
 * or further back than the type's back-date limit. It reads the type and its period in one query,
 * and throws NotFoundException when no row comes back. A broken rule throws
 * MethodNotAllowedException. Whatever happens, the connection it opened is closed.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminBLL.BIZTransactionType
{
    /// <summary>
    /// Checks made against the settings of a business transaction type (MBIZTRANSACTIONTYPE).
    /// </summary>
    public class BIZTransactionTypeBLL : IBIZTransactionTypeBLL
    {
        public void CheckBackDateSettings(DateTime Date, int BizTransactionTypeId, FrameworkEnumDTO.OperationType OperationType, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // This is an inner join with MPERIOD, so a type whose PERIODID has no period row
                // also yields no rows and ends as not found. A null BACKDATEDAYS becomes -1.
                List<BIZTransactionTypeDTO> Types = GenericDAL.ExceuteSelectQueryParameter<BIZTransactionTypeDTO>(
                    @"SELECT t.BIZTRANSACTIONTYPEID AS BIZTransactionTypeId, COALESCE(t.BACKDATEDAYS, -1) AS BackDateDays,
                    p.FROMDATE AS PeriodFromDate, p.TODATE AS PeriodToDate
                    FROM MBIZTRANSACTIONTYPE t JOIN MPERIOD p ON p.PERIODID = t.PERIODID WHERE t.BIZTRANSACTIONTYPEID = @biztransactiontypeid",
                    new string[,] { { "biztransactiontypeid", "int", BizTransactionTypeId.ToString() } }, LoginDTO);
                if (Types.Count == 0)
                {
                    throw new NotFoundException("Transaction type " + BizTransactionTypeId + " not found.");
                }
                BIZTransactionTypeDTO Type = Types[0];
                // Only the date parts are compared, so the time of day plays no part, and both
                // period bounds are inclusive.
                if (Date.Date < Type.PeriodFromDate.Date || Date.Date > Type.PeriodToDate.Date)
                {
                    throw new MethodNotAllowedException(OperationType + " not allowed: " + Date.ToString("dd-MM-yyyy") + " is outside the period of the transaction type.");
                }
                // A negative limit, including the -1 from COALESCE, turns this rule off. With 3
                // days and today the 10th, the cutoff is the 7th: the 7th passes and the 6th is
                // rejected. Today is the local date.
                if (Type.BackDateDays >= 0 && Date.Date < DateTime.Today.AddDays(-Type.BackDateDays))
                {
                    throw new MethodNotAllowedException(OperationType + " not allowed: the transaction type allows entries only " + Type.BackDateDays + " days back.");
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (GenericDAL != null)
                {
                    GenericDAL.CloseConnection();
                }
            }
        }
    }
}
