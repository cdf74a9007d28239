/*
 * Saves an activity header and its detail rows through a generic NHibernate data layer, inserting
 * a new header or overwriting a stored one whose version matches. With a caller-supplied data
 * layer the method joins that unit of work and leaves commit and rollback to the caller; otherwise
 * it opens its own, commits on success and rolls back on any exception before rethrowing. Detail
 * rows are written fresh with ids from a reserved number range.
 */
using System;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.CRMDAL.DTO.Action;
using Evrenia.CRMDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.CRMBLL.Action
{
    /// <summary>
    /// Activity entries (TACTION, TACTIONDETAIL).
    /// </summary>
    public class ActionBLL : IActionBLL
    {
        public int SaveAction(TActionDTO TActionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Generic = GenericDal;
            try
            {
                // A private data layer is created only here; GenericDal staying null later marks
                // that this method owns commit and rollback.
                Generic = Generic ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                TAction Action = CommonFunction.GenericConversionDToToPoco<TAction>(TActionDTO);
                if (TActionDTO.TActionId == 0)
                {
                    Action.Id = Generic.GetNumber(1, "TACTION", LoginDTO).StartNumber;
                    // A caller-supplied transaction number is kept; one is generated only when
                    // empty, passing Generic so the draw goes through the same data layer as the
                    // save.
                    if (string.IsNullOrEmpty(Action.TransactionNumber))
                    {
                        IVnoGenerationDLL Vno = new VnoGenerationDLL();
                        Action.TransactionNumber = Vno.GetNextVnoWithSameSession(TActionDTO.BIZTransactionTypeId, TActionDTO.TActionTransactionDate, LoginDTO, Generic);
                    }
                    Action.Version = 1;
                    Action = Generic.StandardFieldAssiging<TAction>("TACTION", Action, LoginDTO);
                    Generic.Save<TAction>(Action, LoginDTO);
                }
                else
                {
                    TAction Stored = Generic.Get<TAction>(TActionDTO.TActionId, LoginDTO);
                    if (Stored == null)
                    {
                        throw new NotFoundException("Action " + TActionDTO.TActionId + " not found.");
                    }
                    // Optimistic check: if the stored header's version differs from the one the
                    // caller loaded, someone saved in between, so the stale edit is refused
                    // instead of overwriting theirs.
                    if (Stored.Version != TActionDTO.TActionVersion)
                    {
                        throw new MethodNotAllowedException("Action " + Stored.TransactionNumber + " was changed by someone else; load it again.");
                    }
                    // Only these header fields come from the request; other stored fields, such as
                    // TransactionNumber, keep their values.
                    Stored.TransactionDate = Action.TransactionDate;
                    Stored.PeriodFrom = Action.PeriodFrom;
                    Stored.PeriodTo = Action.PeriodTo;
                    Stored.ReferenceNumber = Action.ReferenceNumber;
                    Stored.ReferenceDate = Action.ReferenceDate;
                    Stored.Remarks = Action.Remarks;
                    Stored.Tags = Action.Tags;
                    Stored.Status = Action.Status;
                    Stored.Version = Convert.ToInt16(Stored.Version + 1);
                    Stored.ModifiedById = LoginDTO.UserId;
                    Stored.ModifiedOn = DateTime.Now;
                    // Old detail rows are deleted and the collection cleared so the request's
                    // details replace them entirely, with new ids rather than the old ones.
                    foreach (TActionDetail Old in Stored.ActionDetailArray)
                    {
                        Generic.Delete<TActionDetail>(Old.Id, LoginDTO);
                    }
                    Stored.ActionDetailArray.Clear();
                    Generic.SaveOrUpdateGeneric<TAction>(Stored, LoginDTO);
                    Action = Stored;
                }
                // Reserves one consecutive id per detail, at least one even when there are none;
                // e.g. StartNumber 500 and three details give ids 500, 501, 502 with Slno 1, 2, 3.
                AutoNumberDTO Number = Generic.GetNumber(Math.Max(1, TActionDTO.ActionDetailArray.Count), "TACTIONDETAIL", LoginDTO);
                for (int i = 0; i < TActionDTO.ActionDetailArray.Count; i++)
                {
                    TActionDetail Detail = CommonFunction.GenericConversionDToToPoco<TActionDetail>(TActionDTO.ActionDetailArray[i]);
                    Detail.Id = Number.StartNumber + i;
                    Detail.Action = Action;
                    Detail.Slno = Convert.ToInt16(i + 1);
                    Generic.Save<TActionDetail>(Detail, LoginDTO);
                }
                if (GenericDal == null)
                {
                    Generic.Commit();
                }
                return Action.Id;
            }
            catch (Exception)
            {
                // Generic is null here only if creating the private data layer threw; a caller's
                // data layer is left for the caller to roll back.
                if (GenericDal == null && Generic != null)
                {
                    Generic.Rollback();
                }
                throw;
            }
        }
    }
}
