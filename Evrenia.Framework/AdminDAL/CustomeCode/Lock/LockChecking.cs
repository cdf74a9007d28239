/*
 * Rejects a document date that falls on or before its transaction type's lock date. It reads
 * LOCKUPTODATE for the type, skipping a NULL one, so a type with no lock date or no row lets every
 * date through. Its session is closed in finally whether the check passes or throws.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.Lock
{
    /// <summary>
    /// Checks the lock date of a transaction type (MBIZTRANSACTIONTYPE.LOCKUPTODATE): its documents
    /// dated up to that day may no longer be changed.
    /// </summary>
    public class LockChecking : ILockChecking
    {
        public void LockCheckingValidation(int BizTransactionTypeId, DateTime Date, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                List<BIZTransactionTypeDTO> Locks = GenericDAL.ExceuteSelectQueryParameter<BIZTransactionTypeDTO>(
                    "SELECT BIZTRANSACTIONTYPEID AS BizTransactionTypeId, LOCKUPTODATE AS LockUpToDate FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = @biztransactiontypeid AND LOCKUPTODATE IS NOT NULL",
                    new string[,] { { "biztransactiontypeid", "int", BizTransactionTypeId.ToString() } }, LoginDTO);
                // Both sides drop the time: with a lock date of 31-03, a date of 31-03 at 15:00 is
                // refused and 01-04 passes. Only the first row returned is checked.
                if (Locks.Count > 0 && Date.Date <= Locks[0].LockUpToDate.Date)
                {
                    throw new MethodNotAllowedException("Documents of this transaction type are locked up to " + Locks[0].LockUpToDate.ToString("dd-MM-yyyy") + ".");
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
