/*
 * Builds and saves one allocation record (MAllocation) from a source document and returns its id.
 * The source can be a material-movement header as an object or as a DTO, a single detail line of
 * that DTO, a call, an indent or an NCR. Each method takes the same path: reserve an id from the
 * "MALLOCATION" number series when the source has no allocation yet, and fill a MAllocationDTO
 * with values copied or derived from the source plus fixed defaults. It then converts the DTO to
 * the MAllocation class, stamps standard fields through the DAL, and either inserts under the
 * reserved id or updates under the existing one. All persistence goes through the
 * IGenericLazyLoadingFrameDAL the caller passes in, and only the two DTO-based methods flush its
 * session before returning.
 */
using Evrenia.AdminDAL.DTO.MAllocation;
using Evrenia.AdminDAL.Poco;
using Evrenia.CRMDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using System;

namespace Evrenia.MMBLL.Allocation
{
    using Indent = TalraVia.Poco.Indent;
    using MMHead = TalraVia.Poco.MMHead;
    using NCR = TalraVia.Poco.NCR;
    /// <summary>
    /// Has no fields, so methods share no state between calls. Each call creates its own converter
    /// and works only through the DAL argument, and the caller owns that DAL's session.
    /// </summary>
    public class MAllocationLibBLL : IMAllocationLibBLL
    {
        #region STorMethods
        /// <summary>
        /// Save MAllocation DTO for MMHead
        /// </summary>
        /// <param name="MMHead"></param>
        /// <param name="BIZTransactionType"></param>
        /// <param name="ObjectTypeId"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="GenericDal"></param>
        /// <returns></returns>
        public int MAllocationSave(MMHead MMHead, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // A fresh converter is created for every call and released in the finally block,
            // whether the save succeeds or throws.
            ICommonFunctionFrameDAL CommonFunctionDTODAL = new CommonFunctionFrameDAL();
            try
            {
                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                // An Allocation.Id of 0 marks a source that has no allocation yet, so a number is
                // reserved only then. On the update path AutoNumberDTO stays as constructed and
                // its StartNumber is never read. MMHead.Allocation must be non-null, or reading Id
                // throws NullReferenceException.
                if (MMHead.Allocation.Id == 0)
                {
                    // Requests one number from the "MALLOCATION" series. Its StartNumber becomes
                    // the new record's id in the insert branch below.
                    AutoNumberDTO = GenericDal.GetNumber(1, "MALLOCATION", LoginDTO);
                }
                MAllocationDTO MAllocationDTO = new MAllocationDTO();

                //Narration
                string NarrationStr = "";
                // The suffix "- DT :" plus a "dd-MM-yyyy" date adds a fixed 16 characters, so a
                // document number of up to 34 characters fits in 50 without trimming.
                NarrationStr = MMHead.Number + "- DT :" + MMHead.Date.ToString("dd-MM-yyyy");


                // Trimming keeps the last 50 characters, so the date suffix always survives and
                // the front of the number is cut. For example, a 40-character number gives 56
                // characters, and Substring(6) drops the number's first six characters.
                if (NarrationStr.Length > 50)
                {
                    NarrationStr = NarrationStr.Substring(NarrationStr.Length - 50);
                }


                MAllocationDTO.MAllocationName = NarrationStr;

                //Short Name
                if (MMHead.Number.Length > 10)
                {
                    // Keeps the last 10 characters of the number. For example, "PO-0001234567" (13
                    // characters) becomes "0001234567". A null Number would throw here on Length.
                    MAllocationDTO.MAllocationShortName = MMHead.Number.Substring(MMHead.Number.Length - 10);
                }
                else
                {
                    MAllocationDTO.MAllocationShortName = MMHead.Number;
                }

                // BIZTransactionType.AllocationType must be non-null, because its Id is read
                // directly.
                MAllocationDTO.AllocationTypeId = BIZTransactionType.AllocationType.Id;
                //Remarks
                if (MMHead.MMDetailArray.Count != 0)
                {
                    // Only the first detail line's item name is used, however many lines there
                    // are. The header remarks are used only when the detail list is empty.
                    MAllocationDTO.MAllocationDescription = MMHead.MMDetailArray[0].Item.Name;
                }
                else
                {
                    MAllocationDTO.MAllocationDescription = MMHead.Remarks;
                }
                // The fixed values -1 for incharge, parent, cost centre and currency, and 0 for
                // the capital flag, rate, expected-per-hour and number-of-data fields, are written
                // the same way by every method in this class.
                MAllocationDTO.InchargeId = -1;
                MAllocationDTO.MAllocationIsCapital = 0;
                MAllocationDTO.MAllocationFromDate = MMHead.Date;
                MAllocationDTO.MAllocationToDate = MMHead.Date;
                MAllocationDTO.ParentAllocationId = -1;
                MAllocationDTO.MAllocationCostCenterId = -1;
                MAllocationDTO.ObjectTypeId = ObjectTypeId;
                // MAllocationObjectId points back at the source header's id. Together with the
                // caller-supplied ObjectTypeId, it ties the allocation to the document it was made
                // for.
                MAllocationDTO.MAllocationObjectId = MMHead.Id;
                MAllocationDTO.OrganizationUnitId = MMHead.OU.Id;
                MAllocationDTO.MAllocationPartyId = MMHead.Party.Id;
                // Every allocation created here gets the same sort order, 9999.
                MAllocationDTO.MAllocationSortOrder = 9999;
                // The version is copied from the source document, not kept from any existing
                // allocation row.
                MAllocationDTO.MAllocationVersion = MMHead.Version;
                MAllocationDTO.MAllocationRate = 0.0;
                MAllocationDTO.CurrencyId = -1;
                MAllocationDTO.MAllocationExpectedPerHour = 0;
                MAllocationDTO.MAllocationNumberOfData = 0;
                // Status is fixed at 1 for material-movement sources. The call and NCR variants
                // copy the source's own status instead.
                MAllocationDTO.MAllocationStatus = 1;

                MAllocation MAllocationT = new MAllocation();
                // Replaces the empty instance created just above with the converted object.
                // Standard fields are then stamped on that result by the DAL before the id is set.
                MAllocationT = CommonFunctionDTODAL.GenericConversionDToToPoco<MAllocation>(MAllocationDTO);

                //Standard Fields
                MAllocationT = GenericDal.StandardFieldAssiging<MAllocation>("MALLOCATION", MAllocationT, LoginDTO, true);

                //Transaction Fields


                if (MMHead.Allocation.Id == 0)
                {
                    // The id is assigned after conversion and stamping, so the reserved number
                    // overrides whatever Id those steps left on the object. Save then inserts it
                    // as a new row.
                    MAllocationT.Id = AutoNumberDTO.StartNumber;
                    GenericDal.Save<MAllocation>(MAllocationT, LoginDTO, null);
                }
                else
                {
                    // Reuses the source's existing allocation id, so SaveOrUpdateGeneric rewrites
                    // that record with the freshly built values.
                    MAllocationT.Id = MMHead.Allocation.Id;
                    GenericDal.SaveOrUpdateGeneric(MAllocationT, LoginDTO, null);
                }

                // Returns the id that was saved: the reserved number on insert, or the source's
                // existing allocation id on update.
                return MAllocationT.Id;
            }
            catch (Exception ex)
            {

                // Any failure in numbering, conversion or saving is passed on to the caller. This
                // method neither retries nor returns a fallback id.
                throw ex;
            }
            finally
            {
                // Runs on both success and failure. It only clears the local reference and does
                // not touch the DAL.
                CommonFunctionDTODAL = null;
            }
        }


        /// <summary>
        /// Does the same work as MAllocationSave but reads the flat fields of MMHeadDTO
        /// (AllocationId, MMHeadNumber, OUId, PartyId and so on) instead of navigating related
        /// objects. It also flushes the DAL session before returning.
        /// </summary>
        public int MAllocationSaveDTONew(MMHeadDTO MMHeadDTO, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunctionDTODAL = new CommonFunctionFrameDAL();
            try
            {
                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                // AllocationId on the DTO plays the same role as Allocation.Id on the object: 0
                // means insert with a newly reserved number, and anything else means update.
                if (MMHeadDTO.AllocationId == 0)
                {
                    AutoNumberDTO = GenericDal.GetNumber(1, "MALLOCATION", LoginDTO);
                }
                MAllocationDTO MAllocationDTO = new MAllocationDTO();

                //Narration
                string NarrationStr = "";
                // Same narration shape as the object variant: the header number, "- DT :" and the
                // header date, capped to the last 50 characters below.
                NarrationStr = MMHeadDTO.MMHeadNumber + "- DT :" + MMHeadDTO.MMHeadDate.ToString("dd-MM-yyyy");


                if (NarrationStr.Length > 50)
                {
                    NarrationStr = NarrationStr.Substring(NarrationStr.Length - 50);
                }


                MAllocationDTO.MAllocationName = NarrationStr;

                //Short Name
                if (MMHeadDTO.MMHeadNumber.Length > 10)
                {
                    MAllocationDTO.MAllocationShortName = MMHeadDTO.MMHeadNumber.Substring(MMHeadDTO.MMHeadNumber.Length - 10);
                }
                else
                {
                    MAllocationDTO.MAllocationShortName = MMHeadDTO.MMHeadNumber;
                }

                MAllocationDTO.AllocationTypeId = BIZTransactionType.AllocationType.Id;
                //Remarks
                if (MMHeadDTO.MMDetailArray.Count != 0)
                {
                    // Takes ItemName from the first detail DTO. MMDetailArray must be non-null for
                    // Count to be read.
                    MAllocationDTO.MAllocationDescription = MMHeadDTO.MMDetailArray[0].ItemName;
                }
                else
                {
                    MAllocationDTO.MAllocationDescription = MMHeadDTO.MMHeadRemarks;
                }
                MAllocationDTO.InchargeId = -1;
                MAllocationDTO.MAllocationIsCapital = 0;
                MAllocationDTO.MAllocationFromDate = MMHeadDTO.MMHeadDate;
                MAllocationDTO.MAllocationToDate = MMHeadDTO.MMHeadDate;
                MAllocationDTO.ParentAllocationId = -1;
                MAllocationDTO.MAllocationCostCenterId = -1;
                MAllocationDTO.ObjectTypeId = ObjectTypeId;
                MAllocationDTO.MAllocationObjectId = MMHeadDTO.MMHeadId;
                MAllocationDTO.OrganizationUnitId = MMHeadDTO.OUId;
                MAllocationDTO.MAllocationPartyId = MMHeadDTO.PartyId;
                MAllocationDTO.MAllocationSortOrder = 9999;
                MAllocationDTO.MAllocationVersion = MMHeadDTO.MMHeadVersion;
                MAllocationDTO.MAllocationRate = 0.0;
                MAllocationDTO.CurrencyId = -1;
                MAllocationDTO.MAllocationExpectedPerHour = 0;
                MAllocationDTO.MAllocationNumberOfData = 0;
                MAllocationDTO.MAllocationStatus = 1;

                MAllocation MAllocationT = new MAllocation();
                MAllocationT = CommonFunctionDTODAL.GenericConversionDToToPoco<MAllocation>(MAllocationDTO);

                //Standard Fields
                MAllocationT = GenericDal.StandardFieldAssiging<MAllocation>("MALLOCATION", MAllocationT, LoginDTO, true);

                //Transaction Fields


                if (MMHeadDTO.AllocationId == 0)
                {
                    MAllocationT.Id = AutoNumberDTO.StartNumber;
                    GenericDal.Save<MAllocation>(MAllocationT, LoginDTO, null);
                }
                else
                {
                    MAllocationT.Id = MMHeadDTO.AllocationId;
                    GenericDal.SaveOrUpdateGeneric(MAllocationT, LoginDTO, null);
                }
                // The flush runs after either the insert or the update, so pending changes in the
                // caller's session are sent before the id is returned. The object-based methods
                // leave flushing to their callers.
                GenericDal.SessionFlush();
                return MAllocationT.Id;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDTODAL = null;
            }
        }

        /// <summary>
        /// Creates an allocation for one detail line of a DTO header. The line's ItemCode and
        /// serial number are added to the name, and the line's DocumentDetailId is stored as the
        /// object id. Whether to insert or update is still decided by the header's AllocationId,
        /// not by anything on the detail line.
        /// </summary>
        public int MAllocationSaveDTOTailNew(MMHeadDTO MMHeadDTO, string ItemCode, short SlNo, int DocumentDetailId, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunctionDTODAL = new CommonFunctionFrameDAL();
            try
            {
                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                if (MMHeadDTO.AllocationId == 0)
                {
                    AutoNumberDTO = GenericDal.GetNumber(1, "MALLOCATION", LoginDTO);
                }
                MAllocationDTO MAllocationDTO = new MAllocationDTO();

                //Narration
                string NarrationStr = "";
                // Adds "-ItemCode-SlNo" between the number and the date. For example, ItemCode
                // "ITM01" with SlNo 3 adds 8 characters, leaving 26 for the number before the
                // 50-character trim starts cutting it. ItemCode must be non-null, because ToString
                // is called on it.
                NarrationStr = MMHeadDTO.MMHeadNumber + "-" + ItemCode.ToString() + "-" + SlNo.ToString() + "- DT :" + MMHeadDTO.MMHeadDate.ToString("dd-MM-yyyy");


                if (NarrationStr.Length > 50)
                {
                    NarrationStr = NarrationStr.Substring(NarrationStr.Length - 50);
                }


                MAllocationDTO.MAllocationName = NarrationStr;

                //Short Name
                if (MMHeadDTO.MMHeadNumber.Length > 10)
                {
                    MAllocationDTO.MAllocationShortName = MMHeadDTO.MMHeadNumber.Substring(MMHeadDTO.MMHeadNumber.Length - 10);
                }
                else
                {
                    MAllocationDTO.MAllocationShortName = MMHeadDTO.MMHeadNumber;
                }

                MAllocationDTO.AllocationTypeId = BIZTransactionType.AllocationType.Id;
                //Remarks
                if (MMHeadDTO.MMDetailArray.Count != 0)
                {
                    // The description still comes from the header's first detail item, not from
                    // the line identified by ItemCode and SlNo.
                    MAllocationDTO.MAllocationDescription = MMHeadDTO.MMDetailArray[0].ItemName;
                }
                else
                {
                    MAllocationDTO.MAllocationDescription = MMHeadDTO.MMHeadRemarks;
                }
                MAllocationDTO.InchargeId = -1;
                MAllocationDTO.MAllocationIsCapital = 0;
                MAllocationDTO.MAllocationFromDate = MMHeadDTO.MMHeadDate;
                MAllocationDTO.MAllocationToDate = MMHeadDTO.MMHeadDate;
                MAllocationDTO.ParentAllocationId = -1;
                MAllocationDTO.MAllocationCostCenterId = -1;
                MAllocationDTO.ObjectTypeId = ObjectTypeId;
                // Links the allocation to the detail line through DocumentDetailId, where the
                // other material-movement variants store the header id.
                MAllocationDTO.MAllocationObjectId = DocumentDetailId;
                MAllocationDTO.OrganizationUnitId = MMHeadDTO.OUId;
                MAllocationDTO.MAllocationPartyId = MMHeadDTO.PartyId;
                MAllocationDTO.MAllocationSortOrder = 9999;
                MAllocationDTO.MAllocationVersion = MMHeadDTO.MMHeadVersion;
                MAllocationDTO.MAllocationRate = 0.0;
                MAllocationDTO.CurrencyId = -1;
                MAllocationDTO.MAllocationExpectedPerHour = 0;
                MAllocationDTO.MAllocationNumberOfData = 0;
                MAllocationDTO.MAllocationStatus = 1;

                MAllocation MAllocationT = new MAllocation();
                MAllocationT = CommonFunctionDTODAL.GenericConversionDToToPoco<MAllocation>(MAllocationDTO);

                //Standard Fields
                MAllocationT = GenericDal.StandardFieldAssiging<MAllocation>("MALLOCATION", MAllocationT, LoginDTO, true);

                //Transaction Fields


                if (MMHeadDTO.AllocationId == 0)
                {
                    MAllocationT.Id = AutoNumberDTO.StartNumber;
                    GenericDal.Save<MAllocation>(MAllocationT, LoginDTO, null);
                }
                else
                {
                    MAllocationT.Id = MMHeadDTO.AllocationId;
                    GenericDal.SaveOrUpdateGeneric(MAllocationT, LoginDTO, null);
                }
                // Flushes the session after saving, as the other DTO-based method does.
                GenericDal.SessionFlush();
                return MAllocationT.Id;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDTODAL = null;
            }
        }

        /// <summary>
        /// Save MAllocation DTO for Call 
        /// </summary>
        /// <param name="Call"></param>
        /// <param name="BIZTransactionType"></param>
        /// <param name="ObjectTypeId"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="GenericDal"></param>
        /// <returns></returns>
        public int MAllocationSaveCall(Call Call, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunctionDTODAL = new CommonFunctionFrameDAL();
            try
            {
                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                if (Call.Allocation.Id == 0)
                {
                    AutoNumberDTO = GenericDal.GetNumber(1, "MALLOCATION", LoginDTO);
                }
                MAllocationDTO MAllocationDTO = new MAllocationDTO();
                // This value is replaced further down by the number-plus-date string, so the
                // reported problem text never reaches the saved record.
                MAllocationDTO.MAllocationName = Call.ReportedProblem;

                //Short Name
                if (Call.Number.Length > 10)
                {
                    MAllocationDTO.MAllocationShortName = Call.Number.Substring(Call.Number.Length - 10);
                }
                else
                {
                    MAllocationDTO.MAllocationShortName = Call.Number;
                }

                // DateTime Now 

                string Stdate = Call.Number + DateTime.Now.ToString("dd-MMM-yyyy");
                // The Stdate built just above joins the call number directly to today's date in
                // "dd-MMM-yyyy", with no separator and no 50-character cap. The month part is the
                // culture's abbreviated month name.
                MAllocationDTO.AllocationTypeId = BIZTransactionType.AllocationType.Id;
                //Remarks
                MAllocationDTO.MAllocationDescription = Call.CallOnName;
                // The name uses DateTime.Now rather than the call's own date, so saving the same
                // call on another day changes its allocation name.
                MAllocationDTO.MAllocationName = Stdate;
                MAllocationDTO.InchargeId = -1;
                MAllocationDTO.MAllocationIsCapital = 0;
                MAllocationDTO.MAllocationFromDate = Call.Date;
                MAllocationDTO.MAllocationToDate = Call.Date;
                MAllocationDTO.ParentAllocationId = -1;
                MAllocationDTO.MAllocationCostCenterId = -1;
                MAllocationDTO.ObjectTypeId = ObjectTypeId;
                MAllocationDTO.MAllocationObjectId = Call.Id;
                MAllocationDTO.OrganizationUnitId = Call.OU.Id;
                MAllocationDTO.MAllocationPartyId = Call.Party.Id;
                MAllocationDTO.MAllocationSortOrder = 9999;
                // Status is copied from the call rather than fixed at 1.
                MAllocationDTO.MAllocationStatus = Call.Status;
                MAllocationDTO.MAllocationVersion = Call.Version;
                MAllocationDTO.MAllocationRate = 0.0;
                MAllocationDTO.CurrencyId = -1;
                MAllocationDTO.MAllocationExpectedPerHour = 0;
                MAllocationDTO.MAllocationNumberOfData = 0;

                MAllocation MAllocationT = new MAllocation();
                MAllocationT = CommonFunctionDTODAL.GenericConversionDToToPoco<MAllocation>(MAllocationDTO);

                //Standard Fields
                MAllocationT = GenericDal.StandardFieldAssiging<MAllocation>("MALLOCATION", MAllocationT, LoginDTO, true);

                //Transaction Fields


                if (Call.Allocation.Id == 0)
                {
                    MAllocationT.Id = AutoNumberDTO.StartNumber;
                    GenericDal.Save<MAllocation>(MAllocationT, LoginDTO, null);
                }
                else
                {
                    MAllocationT.Id = Call.Allocation.Id;
                    GenericDal.SaveOrUpdateGeneric(MAllocationT, LoginDTO, null);
                }

                // Returns the reserved number on insert or the call's existing allocation id on
                // update. This method does not flush the session.
                return MAllocationT.Id;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDTODAL = null;
            }
        }

        /// <summary>
        /// Save MAllocation DTO for Indent 
        /// </summary>
        /// <param name="Indent"></param>
        /// <param name="BIZTransactionType"></param>
        /// <param name="ObjectTypeId"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="GenericDal"></param>
        /// <returns></returns>
        public int MAllocationSaveIndent(Indent Indent, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunctionDTODAL = new CommonFunctionFrameDAL();
            try
            {
                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                // Reserves a number unconditionally, because the indent is never checked for an
                // existing allocation.
                AutoNumberDTO = GenericDal.GetNumber(1, "MALLOCATION", LoginDTO);
                MAllocationDTO MAllocationDTO = new MAllocationDTO();
                // The indent number is used untrimmed for the name and, below, for the description
                // too. Only the short name is cut to its last 10 characters.
                MAllocationDTO.MAllocationName = Indent.IndentNumber;

                //Short Name
                if (Indent.IndentNumber.Length > 10)
                {
                    MAllocationDTO.MAllocationShortName = Indent.IndentNumber.Substring(Indent.IndentNumber.Length - 10);
                }
                else
                {
                    MAllocationDTO.MAllocationShortName = Indent.IndentNumber;
                }

                MAllocationDTO.AllocationTypeId = BIZTransactionType.AllocationType.Id;
                //Remarks
                MAllocationDTO.MAllocationDescription = Indent.IndentNumber;
                MAllocationDTO.MAllocationName = Indent.IndentNumber;
                MAllocationDTO.InchargeId = -1;
                MAllocationDTO.MAllocationIsCapital = 0;
                MAllocationDTO.MAllocationFromDate = Indent.IndentDate;
                MAllocationDTO.MAllocationToDate = Indent.IndentDate;
                MAllocationDTO.ParentAllocationId = -1;
                MAllocationDTO.MAllocationCostCenterId = -1;
                MAllocationDTO.ObjectTypeId = ObjectTypeId;
                // The object id is the first indent detail's id rather than the indent's own id,
                // or -1 when the indent has no detail lines.
                if (Indent.IndentDetailArray.Count != 0)
                {
                    MAllocationDTO.MAllocationObjectId = Indent.IndentDetailArray[0].Id;
                }
                else
                {
                    MAllocationDTO.MAllocationObjectId = -1;
                }
                MAllocationDTO.OrganizationUnitId = Indent.OU.Id;
                // The party is reached through PartyBranch.PartyBranchParty, so both objects must
                // be non-null.
                MAllocationDTO.MAllocationPartyId = Indent.PartyBranch.PartyBranchParty.Id;
                MAllocationDTO.MAllocationSortOrder = 9999;
                MAllocationDTO.MAllocationStatus = 1;
                MAllocationDTO.MAllocationVersion = Indent.Version;
                MAllocationDTO.MAllocationRate = 0.0;
                MAllocationDTO.CurrencyId = -1;
                MAllocationDTO.MAllocationExpectedPerHour = 0;
                MAllocationDTO.MAllocationNumberOfData = 0;

                MAllocation MAllocationT = new MAllocation();
                MAllocationT = CommonFunctionDTODAL.GenericConversionDToToPoco<MAllocation>(MAllocationDTO);

                //Standard Fields
                MAllocationT = GenericDal.StandardFieldAssiging<MAllocation>("MALLOCATION", MAllocationT, LoginDTO, true);

                //Transaction Fields

                MAllocationT.Id = AutoNumberDTO.StartNumber;
                // Always an insert under the reserved number. A repeated call for the same indent
                // yields a second allocation with a different id.
                GenericDal.Save<MAllocation>(MAllocationT, LoginDTO, null);
                return MAllocationT.Id;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDTODAL = null;
            }
        }

        /// <summary>
        /// Builds the allocation for an NCR. The name comes from the NCR number and the current
        /// clock time, the description from QAComments, and the status from the NCR. No party is
        /// recorded.
        /// </summary>
        public int MAllocationSaveNCR(NCR NCR, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunctionDTODAL = new CommonFunctionFrameDAL();
            try
            {

                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

                // As in the other update-capable methods, an NCR.Allocation.Id of 0 selects a new
                // number and an insert.
                if (NCR.Allocation.Id == 0)
                {
                    AutoNumberDTO = GenericDal.GetNumber(1, "MALLOCATION", LoginDTO);
                }
                MAllocationDTO MAllocationDTO = new MAllocationDTO();
                //Narration
                string NarrationStr = "";
                // The timestamp comes from DateTime.Now rather than NCR.Date, so each save gives a
                // different name. The result is then capped to its last 50 characters, which keeps
                // the time and drops the front of the number first.
                NarrationStr = NCR.Number + "- DT :" + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ssss");


                if (NarrationStr.Length > 50)
                {
                    NarrationStr = NarrationStr.Substring(NarrationStr.Length - 50);
                }


                MAllocationDTO.MAllocationName = NarrationStr;

                //Short Name
                if (NCR.Number.Length > 10)
                {
                    MAllocationDTO.MAllocationShortName = NCR.Number.Substring(NCR.Number.Length - 10);
                }
                else
                {
                    MAllocationDTO.MAllocationShortName = NCR.Number;
                }

                MAllocationDTO.AllocationTypeId = BIZTransactionType.AllocationType.Id;
                //Remarks
                MAllocationDTO.MAllocationDescription = NCR.QAComments;
                MAllocationDTO.InchargeId = -1;
                MAllocationDTO.MAllocationIsCapital = 0;
                MAllocationDTO.MAllocationFromDate = NCR.Date;
                MAllocationDTO.MAllocationToDate = NCR.Date;
                MAllocationDTO.ParentAllocationId = -1;
                MAllocationDTO.MAllocationCostCenterId = -1;
                MAllocationDTO.ObjectTypeId = ObjectTypeId;
                MAllocationDTO.MAllocationObjectId = NCR.Id;
                MAllocationDTO.OrganizationUnitId = NCR.OU.Id;
                // Party is fixed at -1, because no party is read from the NCR.
                MAllocationDTO.MAllocationPartyId = -1;
                MAllocationDTO.MAllocationSortOrder = 9999;
                // Status comes from the NCR rather than being fixed at 1.
                MAllocationDTO.MAllocationStatus = NCR.Status;
                MAllocationDTO.MAllocationVersion = NCR.Version;
                MAllocationDTO.MAllocationRate = 0.0;
                MAllocationDTO.CurrencyId = -1;
                MAllocationDTO.MAllocationExpectedPerHour = 0;
                MAllocationDTO.MAllocationNumberOfData = 0;

                MAllocation MAllocationT = new MAllocation();
                MAllocationT = CommonFunctionDTODAL.GenericConversionDToToPoco<MAllocation>(MAllocationDTO);

                //Standard Fields
                MAllocationT = GenericDal.StandardFieldAssiging<MAllocation>("MALLOCATION", MAllocationT, LoginDTO, true);

                //Transaction Fields


                if (NCR.Allocation.Id == 0)
                {
                    MAllocationT.Id = AutoNumberDTO.StartNumber;
                    GenericDal.Save<MAllocation>(MAllocationT, LoginDTO, null);
                }
                else
                {
                    MAllocationT.Id = NCR.Allocation.Id;
                    GenericDal.SaveOrUpdateGeneric(MAllocationT, LoginDTO, null);
                }

                // Returns the reserved or existing id. As with the call and object variants, no
                // flush happens here.
                return MAllocationT.Id;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDTODAL = null;
            }
        }
        #endregion STorMethods

    }
}
