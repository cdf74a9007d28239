/*
 * Amends a stored MM document in two database sessions. The first session reads the header as
 * stored, gives it and its child rows a fresh block of MMHEAD numbers, saves that copy and
 * commits. The second session rebuilds the header from the incoming DTO with its amendment serial
 * number raised by one, renumbers its child rows, and saves it along with allocation and
 * item-party postings before its own commit. Between the two, five table constraints are dropped
 * with failures ignored, and RestoreAmendmentConstraints re-adds them on both the success and the
 * failure path. The incoming DTO is changed in place as ids, rates and converted values are
 * written into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.GenericBusinessLayer;
using Evrenia.MMBLL.Allocation;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using TalraVia.CustomCode.MMHead;
using TalraVia.CustomCode.Allocation;
using AllocationTypes = TalraVia.DTO.Allocation.AllocationTypeEnum;
using AllocationNature = TalraVia.DTO.Allocation.AllocationNatureEnum;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {

        /// <summary>
        /// Returns the id of the saved copy, which is the first number of the first block, not the
        /// id of the amended document. It throws MethodNotAllowedException from the packing check.
        /// Any other exception is rethrown after both sessions are rolled back and the constraints
        /// are restored. A BIZTransactionType row must exist for MMHeadDTO.BizTransactionTypeId,
        /// because index zero of the lookup result is read with no count check.
        /// </summary>
        public int AmendmentSave(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            // Stays null until it is assigned inside the try block, so the catch block can tell
            // whether the first session was ever opened before calling Rollback on it.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessBLL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();

            // The second session is opened only after the first one commits. If this is still null
            // in the catch block, the failure happened before that point.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL1 = null;
            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            // This instance only supplies the query text from DeleteMMHeadDetails, which runs in
            // the second session.
            IMMHeadDAL MMIssueHeadDAL = new MMHeadDAL();
            // Used for the per-line allocation lookup and the quantity update query in the second
            // session.
            IAllocationDAL AllocationDAL=new AllocationDAL();
            try
            {
                //Session Transaction
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Issue BIZTransactionClass 
                IList<Evrenia.AdminDAL.Poco.BIZTransactionType> bIZType = GenericLazyLoadingFrameDAL.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", MMHeadDTO.BizTransactionTypeId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equals, LoginDTO);
                // The Module of this class row decides which value becomes BillValue further down.
                // Like bIZType, index zero is read without an empty check, so a missing row raises
                // an exception here.
                IList<BIZTransactionClass> bIZTransactionClass = GenericLazyLoadingFrameDAL.GetCondition<BIZTransactionClass>("Id", bIZType[0].BIZTransactionTypeClassId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equals, LoginDTO);

                //Validation Check
                ValidationCheck(MMHeadDTO, bIZType, bIZTransactionClass, GenericLazyLoadingFrameDAL, LoginDTO);


                // The packed-quantity guard runs only for this one transaction class, only on
                // MSSQL, and only when an existing header is amended (MMHeadId non-zero). In every
                // other case it is skipped.
                if (bIZType[0].BIZTransactionTypeClassId == -1799999905)
                {
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    {
                          if (MMHeadDTO.MMHeadId != 0)
                          {
                              // Each incoming detail line is compared with the packing already
                              // planned against it, so a line cannot be amended below the quantity
                              // already in packing.
                              for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                              {
                                  // Sums PLANNEDQUANTITY of the packing rows tied to this document
                                  // and detail line, limited to one transaction type. It filters
                                  // on the same header and object type ids that the allocation
                                  // step passes further down.
                                  string query = @"SELECT SUM(a.PLANNEDQUANTITY)
        FROM   Tpackdetail a,
               Tmmdetail b,
               Tmmhead c,
               Mbiztransactiontype d
        WHERE  a.DocumentdetailId = b.DocumentdetailId
               AND b.DOCUMENTID = c.DOCUMENTID
               AND c.biztransactiontypeid = d.biztransactiontypeid
               AND d.biztransactionTypeid = -1499999793
               AND b.documentid = :documentid and b.DocumentdetailId=:documentdetailid 
               and a.OBJECTHEADERTYPEID=-1899997952 and a.OBJECTTYPEID=-1899997854 
";
                                  // The placeholders are filled by plain text replacement with
                                  // numeric ids. Replacing :documentid first leaves
                                  // :documentdetailid unchanged, because the longer placeholder
                                  // does not contain the shorter one.
                                  query = query.Replace(":documentid", MMHeadDTO.MMHeadId.ToString());
                                  query = query.Replace(":documentdetailid", MMHeadDTO.MMDetailArray[j].MMDetailId.ToString());
                                  IList excutePacked = GenericLazyLoadingFrameDAL.ExceuteSelectQuery(query, LoginDTO);
                                  if (excutePacked.Count > 0)
                                  {
                                      decimal packedQuantity = Convert.ToDecimal(excutePacked[0]);
                                      // Example: with 50 units already planned for packing, a new
                                      // good quantity of 40 throws, while 50 or more passes.
                                      if (packedQuantity > Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity))
                                      {
                                          // The amendment stops here, before any numbers are drawn
                                          // or constraints dropped, so the catch block only has
                                          // the first session to roll back.
                                          throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Already " + packedQuantity.ToString() + " quantity packing is raised for given saleorder,less than that amendment is not possible..");
                                      }
                                  }
                              }
                          }
                    }
                }

                // Automatic Numbering
                int InserCount = 1;


                MMHeadDTO MMHeadDTOGet = new MMHeadDTO();
                
                // The copy is built from the header as currently stored, read back as a JSON
                // string, and not from the incoming DTO.
                string MMHeadPOCOString = GenericBusinessBLL.GetGenericId("MMHEAD", MMHeadDTO.MMHeadId, LoginDTO);
                MMHeadDTOGet = CommonFunctionFrameDAL.JsonDeserializerString<TalraVia.DTO.MMHead.MMHeadDTO>(MMHeadPOCOString);

                // mMHeadGet is this stored version. Its ids are replaced below and the whole graph
                // is saved as a separate record.
                TalraVia.Poco.MMHead mMHeadGet = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMHead>(MMHeadDTOGet);


                // Counts only the header charges whose DocumentDetail id is -1 or -2, the same
                // filter the assignment loop uses. Header charges with any other detail id are
                // neither counted nor given new ids.
                for (int i = 0; i < mMHeadGet.MMChargesArray.Count; i++)
                {
                    if (mMHeadGet.MMChargesArray[i].DocumentDetail.Id == -1 || mMHeadGet.MMChargesArray[i].DocumentDetail.Id == -2)
                    {
                        InserCount++;
                    }
                }
                // Schedules are counted per detail line below, since the loop at 240 assigns them
                // ids from the same block.
                InserCount += mMHeadGet.MMAddonArray.Count;


                // Each detail line needs one number for itself plus one for every process, charge,
                // add-on and schedule row under it. Example: two header charges marked -1, one
                // header add-on and one detail line with one process give 1+2+1+1+1 = 6 numbers.
                for (int i = 0; i < mMHeadGet.MMDetailArray.Count; i++)
                {
                    InserCount++;
                    InserCount += mMHeadGet.MMDetailArray[i].MMDetailProcessArray.Count;
                    InserCount += mMHeadGet.MMDetailArray[i].MMChargesArray.Count;
                    InserCount += mMHeadGet.MMDetailArray[i].MMAddonArray.Count;
                    InserCount += mMHeadGet.MMDetailArray[i].MMScheduleArray.Count;
                }

                // Reserves InserCount consecutive numbers from the MMHEAD series. StartNumber goes
                // to the header and the following numbers go to children in visit order.
                // Continuing the example with start S: header S, charges S+1 and S+2, add-on S+3,
                // detail S+4 and its process S+5, which uses all six.
                AutoNumberDTO number = GenericLazyLoadingFrameDAL.GetNumber(InserCount, "MMHEAD", LoginDTO);
                mMHeadGet.Id = number.StartNumber;
                // Dates read from the stored copy pass through the database-offset conversion
                // before they are saved again.
                mMHeadGet.Date = CommonFunctionFrameDAL.AddDataBaseOffSetActualDate(mMHeadGet.Date, LoginDTO);
                mMHeadGet.ReferenceDate = CommonFunctionFrameDAL.AddDataBaseOffSetActualDate(mMHeadGet.ReferenceDate, LoginDTO);
                mMHeadGet.PartyReferenceDate = CommonFunctionFrameDAL.AddDataBaseOffSetActualDate(mMHeadGet.PartyReferenceDate, LoginDTO);
                mMHeadGet.LRDate = CommonFunctionFrameDAL.AddDataBaseOffSetActualDate(mMHeadGet.LRDate, LoginDTO);


                // count1 is one running offset shared by every child loop below. The visit order
                // therefore fixes which number each row gets: header charges, header add-ons, then
                // each detail line followed by its processes, add-ons, charges and schedules.
                int count1 = 0;
                for (int i = 0; i < mMHeadGet.MMChargesArray.Count; i++)
                {
                    if (mMHeadGet.MMChargesArray[i].DocumentDetail.Id == -1 || mMHeadGet.MMChargesArray[i].DocumentDetail.Id == -2)
                    {
                        // count1 rises before it is used, so the first child takes StartNumber + 1
                        // and never the header's own number.
                        count1++;
                        mMHeadGet.MMChargesArray[i].Document = mMHeadGet;
                        // A -2 marker is folded into -1 on the copy, so every renumbered header
                        // charge of the copy carries -1.
                        mMHeadGet.MMChargesArray[i].DocumentDetail.Id = -1;
                        mMHeadGet.MMChargesArray[i].Id = number.StartNumber + count1;

                    }
                }

                for (int i = 0; i < mMHeadGet.MMAddonArray.Count; i++)
                {
                    count1++;
                    mMHeadGet.MMAddonArray[i].Document = mMHeadGet;
                    mMHeadGet.MMAddonArray[i].DocumentDetail.Id = -1;
                    mMHeadGet.MMAddonArray[i].Id = number.StartNumber + count1;
                }

                // Foreign-currency totals are the local totals divided by the header rate. A zero
                // rate leaves the FC fields as they were read. Example: TotalNetValue 1000 at a
                // rate of 80 gives TotalNetValueFC 12.5.
                if (mMHeadGet.CurrencyConversion != 0)
                {
                    mMHeadGet.TotalItemAmountPlusFC = mMHeadGet.TotalItemAmountPlus / mMHeadGet.CurrencyConversion;
                    mMHeadGet.TotalItemAmountMinusFC = mMHeadGet.TotalItemAmountMinus / mMHeadGet.CurrencyConversion;
                    mMHeadGet.TotalOtherAmountPlusFC = mMHeadGet.TotalOtherAmountPlus / mMHeadGet.CurrencyConversion;
                    mMHeadGet.TotalOtherAmountMinusFC = mMHeadGet.TotalOtherAmountMinus / mMHeadGet.CurrencyConversion;
                    mMHeadGet.TotalItemBasicValueFC = mMHeadGet.TotalItemBasicValue / mMHeadGet.CurrencyConversion;
                    mMHeadGet.TotalNetValueFC = mMHeadGet.TotalNetValue / mMHeadGet.CurrencyConversion;
                    mMHeadGet.ValueFC = mMHeadGet.Value / mMHeadGet.CurrencyConversion;
                    mMHeadGet.TotalItemGrossValueFC = mMHeadGet.TotalItemGrossValue / mMHeadGet.CurrencyConversion;

                    // The header FC realisation value comes from RealisationValue. BillValue takes
                    // it for the first module group below.
                    mMHeadGet.DocumentRealisationValueFC = mMHeadGet.RealisationValue / mMHeadGet.CurrencyConversion;
                }
                for (int i = 0; i < mMHeadGet.MMDetailArray.Count; i++)
                {
                    count1++;
                    double transactionCurrencyConversion = 1;
                    // A line with no rate of its own takes the header rate from the incoming DTO,
                    // not from the stored copy. That rate is written onto the line so the saved
                    // copy records the rate used.
                    if (mMHeadGet.MMDetailArray[i].TransactionCurrencyConversion == 0)
                    {
                        transactionCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].TransactionCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                    }
                    else
                    {
                        transactionCurrencyConversion = mMHeadGet.MMDetailArray[i].TransactionCurrencyConversion;
                    }

                    // When both the line rate and the header rate are zero, the line's FC values
                    // keep their read values instead of becoming infinite.
                    if (transactionCurrencyConversion != 0)
                    {
                        mMHeadGet.MMDetailArray[i].ItemBasicValueFC = mMHeadGet.MMDetailArray[i].ItemBasicValue / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemGrossValueFC = mMHeadGet.MMDetailArray[i].ItemGrossValue / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemNetValueFC = mMHeadGet.MMDetailArray[i].ItemNetValue / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemCostValueFC = mMHeadGet.MMDetailArray[i].ItemCostValue / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemRealisationValueFC = mMHeadGet.MMDetailArray[i].ItemRealisationValue / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemAmountPlusFC = mMHeadGet.MMDetailArray[i].ItemPlus / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemAmountMinusFC = mMHeadGet.MMDetailArray[i].ItemMinus / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemOtherAmountPlusFC = mMHeadGet.MMDetailArray[i].ItemMotherPlus / transactionCurrencyConversion;
                        mMHeadGet.MMDetailArray[i].ItemOtherAmountMinusFC = mMHeadGet.MMDetailArray[i].ItemMotherMinus / transactionCurrencyConversion;
                    }

                    // The module id picks the line bill value. The first group takes the
                    // realisation value in foreign currency and the second takes the net value in
                    // foreign currency. Any other module leaves BillValueDetail as read. The same
                    // split is applied to the header and again to the rebuilt document.
                    if (bIZTransactionClass[0].Module.Id == -1899999995 || bIZTransactionClass[0].Module.Id == -1899999989 || bIZTransactionClass[0].Module.Id == -1399999999)
                    {
                        mMHeadGet.MMDetailArray[i].BillValueDetail = mMHeadGet.MMDetailArray[i].ItemRealisationValueFC;
                    }
                    else if (bIZTransactionClass[0].Module.Id == -1899999994 || bIZTransactionClass[0].Module.Id == -1399999998)
                    {
                        mMHeadGet.MMDetailArray[i].BillValueDetail = mMHeadGet.MMDetailArray[i].ItemNetValueFC;
                    }

                    // The detail line takes its new number right after the children of the
                    // previous line, and its back-reference to the header is set so the save
                    // writes the relationship with the new ids.
                    mMHeadGet.MMDetailArray[i].Document = mMHeadGet;
                    mMHeadGet.MMDetailArray[i].Id = number.StartNumber + count1;

                    mMHeadGet.MMDetailArray[i].PlanDeliveryDate = CommonFunctionFrameDAL.AddDataBaseOffSetActualDate(mMHeadGet.MMDetailArray[i].PlanDeliveryDate, LoginDTO);
                    mMHeadGet.MMDetailArray[i].RequiredDeliveryDate = CommonFunctionFrameDAL.AddDataBaseOffSetActualDate(mMHeadGet.MMDetailArray[i].RequiredDeliveryDate, LoginDTO);

                    // Processes point only to their detail line. The add-ons, charges and
                    // schedules below point to both the detail line and the header.
                    for (int j = 0; j < mMHeadGet.MMDetailArray[i].MMDetailProcessArray.Count; j++)
                    {
                        count1++;

                        mMHeadGet.MMDetailArray[i].MMDetailProcessArray[j].Id = number.StartNumber + count1;
                        mMHeadGet.MMDetailArray[i].MMDetailProcessArray[j].DocumentDetail = mMHeadGet.MMDetailArray[i];
                    }

                    for (int k = 0; k < mMHeadGet.MMDetailArray[i].MMAddonArray.Count; k++)
                    {
                        count1++;
                        mMHeadGet.MMDetailArray[i].MMAddonArray[k].Id = number.StartNumber + count1;
                        mMHeadGet.MMDetailArray[i].MMAddonArray[k].DocumentDetail = mMHeadGet.MMDetailArray[i];
                        mMHeadGet.MMDetailArray[i].MMAddonArray[k].Document = mMHeadGet;
                    }
                    IList<TalraVia.Poco.MMCharges> mmChargesListtemp = new List<TalraVia.Poco.MMCharges>();
                    for (int l = 0; l < mMHeadGet.MMDetailArray[i].MMChargesArray.Count; l++)
                    {
                        count1++;
                        mMHeadGet.MMDetailArray[i].MMChargesArray[l].Id = number.StartNumber + count1;
                        mMHeadGet.MMDetailArray[i].MMChargesArray[l].DocumentDetail = mMHeadGet.MMDetailArray[i];
                        mMHeadGet.MMDetailArray[i].MMChargesArray[l].Document = mMHeadGet;
                    }

                    for (int l = 0; l < mMHeadGet.MMDetailArray[i].MMScheduleArray.Count; l++)
                    {
                        count1++;
                        mMHeadGet.MMDetailArray[i].MMScheduleArray[l].Id = number.StartNumber + count1;
                        mMHeadGet.MMDetailArray[i].MMScheduleArray[l].DocumentDetail = mMHeadGet.MMDetailArray[i];
                        mMHeadGet.MMDetailArray[i].MMScheduleArray[l].Document = mMHeadGet;
                    }

                }

                // The event log entry is tied to the copy's new id.
                EventLogDTO EventLogDTO = FillEventLog.FillEventLog("Save Amendment MMHead", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)EntityEventType.SAVE_AMENDMENT, -1, -1, mMHeadGet.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                //Session Transaction
                mMHeadGet.Status = (byte)StatusConstants.APPROVED;
                // The header BillValue is taken from the FC totals computed above, so this step
                // must come after them.
                if (bIZTransactionClass[0].Module.Id == -1899999995 || bIZTransactionClass[0].Module.Id == -1899999989 || bIZTransactionClass[0].Module.Id == -1399999999)
                {
                    mMHeadGet.BillValue = mMHeadGet.DocumentRealisationValueFC;
                }
                else if (bIZTransactionClass[0].Module.Id == -1899999994 || bIZTransactionClass[0].Module.Id == -1399999998)
                {
                    mMHeadGet.BillValue = mMHeadGet.TotalNetValueFC;
                }

                // Each constraint is dropped in its own try block with failures ignored, so a
                // constraint that is already absent does not stop the amendment. The restore list
                // shows that this unique key covers BIZTRANSACTIONTYPEID, DOCUMENTNUMBER, OUID,
                // PERIODID and AMENDMENTSLNO. The copy saved next keeps the document number and
                // amendment serial number of the row it was read from.
                try
                {
                    // These statements run through ApplicationConnection, not through the
                    // NHibernate session that is later committed or rolled back.
                    ApplicationConnection.Executequery("ALTER TABLE TMMHEAD DROP CONSTRAINT UKBIZTYPEDOCUMENTOUPERIODAMEND", LoginDTO);
                }
                catch (Exception)
                {
                }
                try
                {
                    // The remaining four are foreign keys from indent, packing, posting-position
                    // and item-party rows to TMMDETAIL(DOCUMENTDETAILID). They stay dropped while
                    // the detail rows of this header are rewritten.
                    ApplicationConnection.Executequery("ALTER TABLE TINDENTDETAIL DROP CONSTRAINT FKTINDENTDETAIL_MMDETAILDOCUMENTDETAILID", LoginDTO);
                }
                catch (Exception)
                {
                }
                try
                {
                    ApplicationConnection.Executequery("ALTER TABLE TPACKDETAIL DROP CONSTRAINT FKTPACKDETAIL_DOCUMENTDETAILID", LoginDTO);
                }
                catch (Exception)
                {
                }
                try
                {
                    ApplicationConnection.Executequery("ALTER TABLE TPOSTINGPOSITION DROP CONSTRAINT FK_TPOSTINGPOSITION_MMDETAILID", LoginDTO);
                }
                catch (Exception)
                {
                }
                try
                {
                    ApplicationConnection.Executequery("ALTER TABLE MITEMPARTYDETAIL DROP CONSTRAINT FKMITEMPARTYDETAIL_DOCUMENTDETAILID", LoginDTO);
                }
                catch (Exception)
                {
                }
                
                // Saves the renumbered copy with its children in the first session.
                GenericLazyLoadingFrameDAL.Save<TalraVia.Poco.MMHead>(mMHeadGet, LoginDTO, EventLogDTO);
                // The amended document takes the stored serial number plus one, written into the
                // caller's DTO. Convert.ToInt16 throws OverflowException if the result passes
                // 32767.
                MMHeadDTO.MMHeadAmendmentSlNo = Convert.ToInt16(mMHeadGet.AmendmentSlNo + 1);
                // The new version is converted from the DTO after its serial number was raised, so
                // it carries the new number.
                TalraVia.Poco.MMHead MMHeadNew = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMHead>(MMHeadDTO);
                
                    MMHeadNew = GenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.MMHead>("MMHEAD", MMHeadNew, LoginDTO, true);
              



                // UPDATE INACTIVE FOR NEXT ORDER DOCUMENT
                if (MMHeadDTO.IsNextDocumentAmendmentRequired == 0)
                {
                    string updateQuery = "";

                    // When the next document does not need amending, a prebuilt update with
                    // :documentid replaced by the header id marks the linked documents inactive.
                    // It runs in the first session before that session commits.
                    updateQuery = TalraVia.Query.MM.MMHeadQueryBuilder.UPDATE_NEXT_DOCUMENT_INACTIVE_IF_QUOTATION_IS_AMENDED;
                    updateQuery = updateQuery.Replace(":documentid", MMHeadDTO.MMHeadId.ToString());
                    GenericLazyLoadingFrameDAL.ExceuteQuery(updateQuery, LoginDTO);
                }
                // Nested Commmit 
                GenericLazyLoadingFrameDAL.Commit();
                // A fresh session is opened for the rebuilt document, so its work commits or rolls
                // back separately from the copy.
                GenericLazyLoadingFrameDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                InserCount = 1;
                // Child collections produced by the conversion are discarded and rebuilt below
                // from the DTO arrays, so each child gets its id and back-reference before it is
                // attached.
                MMHeadNew.MMDetailArray = new List<MMDetail>();
                MMHeadNew.MMChargesArray = new List<MMCharges>();
                MMHeadNew.MMAddonArray = new List<MMAddon>();
                //PUTTING VALUE IN FOREIGN CURRENCY
                if (MMHeadNew.CurrencyConversion != 0)
                {
                    MMHeadNew.TotalItemAmountPlusFC = MMHeadNew.TotalItemAmountPlus / MMHeadNew.CurrencyConversion;
                    MMHeadNew.TotalItemAmountMinusFC = MMHeadNew.TotalItemAmountMinus / MMHeadNew.CurrencyConversion;
                    MMHeadNew.TotalOtherAmountPlusFC = MMHeadNew.TotalOtherAmountPlus / MMHeadNew.CurrencyConversion;
                    MMHeadNew.TotalOtherAmountMinusFC = MMHeadNew.TotalOtherAmountMinus / MMHeadNew.CurrencyConversion;
                    MMHeadNew.TotalItemBasicValueFC = MMHeadNew.TotalItemBasicValue / MMHeadNew.CurrencyConversion;
                    MMHeadNew.TotalNetValueFC = MMHeadNew.TotalNetValue / MMHeadNew.CurrencyConversion;
                    MMHeadNew.ValueFC = MMHeadNew.Value / MMHeadNew.CurrencyConversion;
                    MMHeadNew.TotalItemGrossValueFC = MMHeadNew.TotalItemGrossValue / MMHeadNew.CurrencyConversion;

                    MMHeadNew.DocumentRealisationValueFC = MMHeadNew.RealisationValue / MMHeadNew.CurrencyConversion;
                }
                //Counting Array size for Number
                //To get the actual count in any situation
                InserCount += MMHeadDTO.MMChargesArray.Count;
                // Here header charges and add-ons count in full, whatever their detail marker. The
                // first block counted only charges marked -1 or -2.
                InserCount += MMHeadDTO.MMAddonArray.Count;
                if (bIZTransactionClass[0].Module.Id == -1899999995 || bIZTransactionClass[0].Module.Id == -1899999989 || bIZTransactionClass[0].Module.Id == -1399999999)
                {
                    MMHeadNew.BillValue = MMHeadNew.DocumentRealisationValueFC;
                }
                else if (bIZTransactionClass[0].Module.Id == -1899999994 || bIZTransactionClass[0].Module.Id == -1399999998)
                {
                    MMHeadNew.BillValue = MMHeadNew.TotalNetValueFC;
                }
               
                

                // Each detail line adds one for itself and one per process, charge, add-on and
                // schedule row. This is the same per-line rule as the first block, but it reads
                // the DTO instead of the stored copy.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    InserCount++;
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMDetailProcessArray.Count; j++)
                    {
                        InserCount++;
                    }
                    for (int k = 0; k < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; k++)
                    {
                        InserCount++;
                    }
                    for (int l = 0; l < MMHeadDTO.MMDetailArray[i].MMAddonArray.Count; l++)
                    {
                        InserCount++;
                    }

                    for (int m = 0; m < MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count; m++)
                    {
                        InserCount++;
                    }
                }

                number = new AutoNumberDTO();

                // A second MMHEAD block is drawn through the second session for the rebuilt rows.
                number = GenericLazyLoadingFrameDAL1.GetNumber(InserCount, "MMHEAD", LoginDTO);

                // After each child loop, ArrayCount holds that loop's item count (i + 1 from the
                // last pass, or zero for an empty array). CountTotal adds these counts up to
                // offset the ids of later rows.
                int ArrayCount, CountTotal;

                ArrayCount = 0;
                CountTotal = 0;

                for (int i = 0; i < MMHeadDTO.MMChargesArray.Count; i++)
                {
                    MMHeadDTO.MMChargesArray[i].DocumentId = MMHeadNew.Id;
                    // Header charges keep a -2 detail marker. Any other value, including a real
                    // detail id, becomes -1.
                    if (MMHeadDTO.MMChargesArray[i].DocumentDetailId != -2)
                    { MMHeadDTO.MMChargesArray[i].DocumentDetailId = -1; }
                    else if (MMHeadDTO.MMChargesArray[i].DocumentDetailId == -2)
                    { MMHeadDTO.MMChargesArray[i].DocumentDetailId = -2; }
                    // Example: with start S, three header charges take S+1, S+2 and S+3,
                    // CountTotal becomes 3, and two header add-ons then take S+4 and S+5.
                    MMHeadDTO.MMChargesArray[i].MMChargesId = number.StartNumber + CountTotal + i + 1;
                    MMCharges mmChargesTemp = CommonFunctionFrameDAL.GenericConversionDToToPoco<MMCharges>(MMHeadDTO.MMChargesArray[i]);
                    MMHeadNew.MMChargesArray.Add(mmChargesTemp);
                    ArrayCount = i + 1;
                }
                CountTotal += ArrayCount;
                ArrayCount = 0;

                //FOR HEADER BARCODE ADD ONS
                for (int i = 0; i < MMHeadDTO.MMAddonArray.Count; i++)
                {
                    // Header add-ons always carry -1 as their detail id and the unchanged header
                    // id as their document.
                    MMHeadDTO.MMAddonArray[i].DocumentId = MMHeadNew.Id;
                    MMHeadDTO.MMAddonArray[i].DocumentDetailId = -1;
                    MMHeadDTO.MMAddonArray[i].MMAddonId = number.StartNumber + CountTotal + i + 1;
                    MMAddon mmAddonGet = CommonFunctionFrameDAL.GenericConversionDToToPoco<MMAddon>(MMHeadDTO.MMAddonArray[i]);
                    MMHeadNew.MMAddonArray.Add(mmAddonGet);

                    ArrayCount = i + 1;
                }
                CountTotal = CountTotal + ArrayCount;

                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    double transactionCurrencyConversion = 1;
                    // Same rate fallback as in the copy: a zero line rate is replaced by the DTO
                    // header rate and stored on the line.
                    if (MMHeadDTO.MMDetailArray[i].MMDetailTransactionCurrencyConversion == 0)
                    {
                        transactionCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailTransactionCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                    }
                    else
                    {
                        transactionCurrencyConversion = MMHeadDTO.MMDetailArray[i].MMDetailTransactionCurrencyConversion;
                    }

                    //PUTTING VALUE IN FOREIGN CURRENCY
                    if (transactionCurrencyConversion != 0)
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemCostValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemCostValue / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemRealisationValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemRealisationValue / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC = MMHeadDTO.MMDetailArray[i].MMDetailItemPlus / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC = MMHeadDTO.MMDetailArray[i].MMDetailItemMinus / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountPlusFC = MMHeadDTO.MMDetailArray[i].MMDetailItemMotherPlus / transactionCurrencyConversion;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountMinusFC = MMHeadDTO.MMDetailArray[i].MMDetailItemMotherMinus / transactionCurrencyConversion;
                    }

                    if (bIZTransactionClass[0].Module.Id == -1899999995 || bIZTransactionClass[0].Module.Id == -1899999989 || bIZTransactionClass[0].Module.Id == -1399999999)
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailBillValueDetail = MMHeadDTO.MMDetailArray[i].MMDetailItemRealisationValueFC;
                    }
                    else if (bIZTransactionClass[0].Module.Id == -1899999994 || bIZTransactionClass[0].Module.Id == -1399999998)
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailBillValueDetail = MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC;
                    }

                    // When line-wise tracking is off, each line not marked as forecast-consume has
                    // NumberOfSamples raised by one on every amendment. Convert.ToByte throws
                    // OverflowException once the value would pass 255.
                    if (MMHeadDTO.LinewiseTracking == 0)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMDetailIsForecastConsume == 0)
                        {
                            MMHeadDTO.MMDetailArray[i].MMDetailNumberOfSamples = Convert.ToByte(MMHeadDTO.MMDetailArray[i].MMDetailNumberOfSamples + 1);
                        }
                    }

                    MMHeadDTO.MMDetailArray[i].DocumentId = MMHeadNew.Id;
                    // Existing lines keep their detail id, so the allocation lookup below, keyed
                    // on header and detail id, can find records made under those ids. Only lines
                    // with id 0 take a number from the block.
                    if (MMHeadDTO.MMDetailArray[i].MMDetailId == 0)
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailId = number.StartNumber + CountTotal + i + 1;
                    }
                    else
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                    }

                    // These dates go through GetActualDateForSavinginDatabase, a different helper
                    // from the offset conversion applied to the copy.
                    MMHeadDTO.MMDetailArray[i].MMDetailPlanDeliveryDate = CommonFunctionFrameDAL.GetActualDateForSavinginDatabase(MMHeadDTO.MMDetailArray[i].MMDetailPlanDeliveryDate, LoginDTO);
                    MMHeadDTO.MMDetailArray[i].MMDetailRequiredDeliveryDate = CommonFunctionFrameDAL.GetActualDateForSavinginDatabase(MMHeadDTO.MMDetailArray[i].MMDetailRequiredDeliveryDate, LoginDTO);

                    // Every line takes the header's FromStoreId, overwriting any store set on the
                    // line itself.
                    MMHeadDTO.MMDetailArray[i].StoreId = MMHeadDTO.FromStoreId;

                    // The detail line is converted once its ids are set. Its children are
                    // converted separately below and attached to this object, replacing whatever
                    // child lists the conversion produced.
                    MMDetail mmDetailTemp = CommonFunctionFrameDAL.GenericConversionDToToPoco<MMDetail>(MMHeadDTO.MMDetailArray[i]);
                    ArrayCount = 0;

                    IList<MMDetailProcess> mmDetailProcessListTemp = new List<MMDetailProcess>();
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMDetailProcessArray.Count; j++)
                    {
                        // Child ids add the detail index i and the child's own index to
                        // StartNumber and CountTotal. CountTotal grows by each loop's count after
                        // that loop ends.
                        MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[j].MMDetailProcessId = number.StartNumber + CountTotal + i + j + 1;
                        MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[j].DocumentDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;

                        MMDetailProcess mmDetailProcessTemp = CommonFunctionFrameDAL.GenericConversionDToToPoco<MMDetailProcess>(MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[j]);
                        mmDetailProcessTemp.DocumentDetail = mmDetailTemp;
                        mmDetailProcessListTemp.Add(mmDetailProcessTemp);
                        ArrayCount = j + 1;
                    }
                    CountTotal = CountTotal + ArrayCount;
                    mmDetailTemp.MMDetailProcessArray = mmDetailProcessListTemp;
                    ArrayCount = 0;

                    IList<MMAddon> mmAddonListTemp = new List<MMAddon>();
                    for (int k = 0; k < MMHeadDTO.MMDetailArray[i].MMAddonArray.Count; k++)
                    {
                        MMHeadDTO.MMDetailArray[i].MMAddonArray[k].MMAddonId = number.StartNumber + CountTotal + i + k + 1;
                        MMHeadDTO.MMDetailArray[i].MMAddonArray[k].DocumentDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                        MMHeadDTO.MMDetailArray[i].MMAddonArray[k].DocumentId = MMHeadNew.Id;
                        MMAddon mmAddonTemp = CommonFunctionFrameDAL.GenericConversionDToToPoco<MMAddon>(MMHeadDTO.MMDetailArray[i].MMAddonArray[k]);
                        mmAddonTemp.DocumentDetail = mmDetailTemp;
                        mmAddonListTemp.Add(mmAddonTemp);
                        ArrayCount = k + 1;
                    }
                    CountTotal = CountTotal + ArrayCount;
                    mmDetailTemp.MMAddonArray = mmAddonListTemp;
                    ArrayCount = 0;

                    IList<MMCharges> mmChargesListDetail = new List<MMCharges>();
                    for (int l = 0; l < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; l++)
                    {
                        MMHeadDTO.MMDetailArray[i].MMChargesArray[l].MMChargesId = number.StartNumber + CountTotal + i + l + 1;
                        MMHeadDTO.MMDetailArray[i].MMChargesArray[l].DocumentDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                        MMHeadDTO.MMDetailArray[i].MMChargesArray[l].DocumentId = MMHeadNew.Id;
                        MMCharges mmChargesTemp = CommonFunctionFrameDAL.GenericConversionDToToPoco<MMCharges>(MMHeadDTO.MMDetailArray[i].MMChargesArray[l]);
                        mmChargesTemp.DocumentDetail = mmDetailTemp;
                        mmChargesListDetail.Add(mmChargesTemp);
                        ArrayCount = l + 1;
                    }
                    CountTotal = CountTotal + ArrayCount;
                    mmDetailTemp.MMChargesArray = mmChargesListDetail;
                    ArrayCount = 0;

                    IList<MMSchedule> mmScheduleTemp = new List<MMSchedule>();
                    for (int l = 0; l < MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count; l++)
                    {
                        MMHeadDTO.MMDetailArray[i].MMScheduleArray[l].MMScheduleId = number.StartNumber + CountTotal + i + l + 1;
                        MMHeadDTO.MMDetailArray[i].MMScheduleArray[l].DocumentDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                        MMHeadDTO.MMDetailArray[i].MMScheduleArray[l].DocumentId = MMHeadNew.Id;
                        MMSchedule mmTemp = CommonFunctionFrameDAL.GenericConversionDToToPoco<MMSchedule>(MMHeadDTO.MMDetailArray[i].MMScheduleArray[l]);
                        mmTemp.DocumentDetail = mmDetailTemp;
                        mmScheduleTemp.Add(mmTemp);
                        ArrayCount = l + 1;
                    }
                    CountTotal = CountTotal + ArrayCount;
                    mmDetailTemp.MMScheduleArray = mmScheduleTemp;
                    MMHeadNew.MMDetailArray.Add(mmDetailTemp);
                }

                // The text comes from DeleteMMHeadDetails for the unchanged header id. It runs
                // through the second session before the rebuilt header is saved.
                string deletePreviousMMHEADString = MMIssueHeadDAL.DeleteMMHeadDetails(MMHeadNew.Id);
                GenericLazyLoadingFrameDAL1.ExceuteUpdateQuery(deletePreviousMMHEADString, LoginDTO);


                // The DTO, now holding every assigned id and converted value, is serialized and
                // GZip-compressed into the amendment event log entry.
                string jsonString = CommonFunctionFrameDAL.SerializeJson<MMHeadDTO>(MMHeadDTO);

                jsonString = CommonFunctionFrameDAL.GZipCompress(jsonString);

                // The message and the entity reference both come from the copy: its Number and its
                // new id.
                EventLogDTO = FillEventLog.FillEventLog("Amended MMHead with Number :" + mMHeadGet.Number, "", MMHeadDTO.BizTransactionTypeId, LoginDTO.UserId, "", "", jsonString, LoginDTO.MachineIP, (int)EntityEventType.AMEND_TRANSACTION, -1, -1, mMHeadGet.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                // Clears IsAmendmentRequired and copies the type's class and transaction ids onto
                // the header before the save.
                MMHeadNew.IsAmendmentRequired = 0;
                MMHeadNew.BizTransactionTypeBIZTransactionTypeClassId = bIZType[0].BIZTransactionTypeClassId;
                MMHeadNew.BIZTransactionId = bIZType[0].BIZTransaction.Id;

                // For this one client id the save writes no event log. Every other client gets the
                // amendment entry built above.
                if (LoginDTO.ClientId == -1399999876)
                {
                    GenericLazyLoadingFrameDAL1.SaveOrUpdate<TalraVia.Poco.MMHead>(MMHeadNew, LoginDTO);
                }
                else
                {
                    GenericLazyLoadingFrameDAL1.SaveOrUpdate<TalraVia.Poco.MMHead>(MMHeadNew, LoginDTO, EventLogDTO);
                }

                // Flushing sends the pending inserts and updates to the database inside the open
                // transaction before the allocation queries run.
                GenericLazyLoadingFrameDAL1.SessionFlush();

                // Collects new allocation records for lines that have none. Lines that already
                // have records are updated by a query instead.
                List<AllocationDTO> operAllocationQuantityObjList = new List<AllocationDTO>();
                for (int BB = 0; BB < MMHeadNew.MMDetailArray.Count; BB++)
                {
                    // Looks up allocations for this header and detail line under the same header
                    // and object type ids that the packing check filters on.
                    IList<TalraVia.Poco.Allocation> GetAmendmentAllocation = AllocationDAL.GetWorkOrderAmendmentAllocation
                        (MMHeadDTO.BizTransactionTypeId,
                        -1899997952,
                        MMHeadNew.Id,
                        -1899997854,
                        MMHeadNew.MMDetailArray[BB].Id, LoginDTO);

                    if (GetAmendmentAllocation.Count != 0)
                    {
                        // Existing allocation rows get the line's TransactionActualQuantity
                        // through a generated update that runs in the second session.
                        string allocationString = AllocationDAL.UpdateAllocationQuantity
                     (MMHeadDTO.BizTransactionTypeId,
                     -1899997952,
                     MMHeadNew.Id,
                     -1899997854,
                     MMHeadNew.MMDetailArray[BB].Id,
                     MMHeadNew.MMDetailArray[BB].TransactionActualQuantity);

                        GenericLazyLoadingFrameDAL1.ExceuteUpdateQuery(allocationString, LoginDTO);

                    }
                    else
                    {
                        int insertCount = 1;
                        AutoNumberDTO numberNextPrevious = new AutoNumberDTO();
                        numberNextPrevious = GenericLazyLoadingFrameDAL1.GetNumber(insertCount, "ALLOCATION", LoginDTO);
                        // A line with no allocation gets two records, one of Allocation nature and
                        // one of Availabilty nature. Both carry the line's good, rejected, rework
                        // and other quantities.
                        for (int InnerLoop = 0; InnerLoop < 2; InnerLoop++)
                        {
                            AllocationDTO operAllocationQuantityObj = new AllocationDTO();

                            operAllocationQuantityObj.BizTransactionTypeId = MMHeadNew.BizTransactionType.Id;
                            operAllocationQuantityObj.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                            operAllocationQuantityObj.AllocationObjectHeaderId = MMHeadNew.Id;
                            operAllocationQuantityObj.ObjectTypeId = EntityConstant.ObjectMMDetail;
                            operAllocationQuantityObj.AllocationObjectId = MMHeadNew.MMDetailArray[BB].Id;
                            operAllocationQuantityObj.AllocationType = (int)AllocationTypes.Material;
                            if (InnerLoop == 0) { operAllocationQuantityObj.AllocationNature = (int)AllocationNature.Allocation; }
                            else if (InnerLoop == 1) { operAllocationQuantityObj.AllocationNature = (int)AllocationNature.Availabilty; }

                            // No alloted document is given, so all five alloted fields are set to
                            // -1.
                            operAllocationQuantityObj.AllotedBizTransactionTypeId = -1;
                            operAllocationQuantityObj.AllotedHeaderTypeId = -1;
                            operAllocationQuantityObj.AllocationAllotedHeaderId = -1;
                            operAllocationQuantityObj.AllotedObjectTypeId = -1;
                            operAllocationQuantityObj.AllocationAllotedObjectId = -1;
                           
                            operAllocationQuantityObj.AllocationQuantity = MMHeadNew.MMDetailArray[BB].GoodQuantity;
                            operAllocationQuantityObj.AllocationRejectedQuantity = MMHeadNew.MMDetailArray[BB].RejectedQuantity;
                            operAllocationQuantityObj.AllocationReworkQuantity = MMHeadNew.MMDetailArray[BB].ReworkQuantity;
                            operAllocationQuantityObj.AllocationOtherQuantity = MMHeadNew.MMDetailArray[BB].OtherQuantity;
                            operAllocationQuantityObjList.Add(operAllocationQuantityObj);
                        }
                    }
                }
                // AllocationSave is called only when at least one line needed new records, and it
                // is handed the second session's DAL.
                if (operAllocationQuantityObjList.Count != 0)
                {
                    
                    IAllocationBLL IAllocationBLL = new AllocationBLL();
                    IAllocationBLL.AllocationSave(operAllocationQuantityObjList, LoginDTO, 0, GenericLazyLoadingFrameDAL1);

                }
                // Item-party posting with the ADD action runs through the second session unless
                // the DTO says no update is needed.
                if (MMHeadDTO.UpdateItemParty != (int)ItemPartyStatus.NOUPDATENEEDED)
                {
                    ItemPartyPosting(MMHeadDTO, (int)PostingPositionAction.ADD, LoginDTO, GenericLazyLoadingFrameDAL1);
                }


                // Nested transaction Commit
                GenericLazyLoadingFrameDAL1.Commit();
                // Reassigning the parameter changes only the local reference handed to
                // PostEventTrigger. The caller keeps its own DTO object, though that object was
                // changed in place above.
                MMHeadDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<MMHeadDTO>(MMHeadNew);
                // The after-save event fires only once the second commit has returned.
                CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, (int)EntityEventType.AFTER_SAVE_AMENDMENT, LoginDTO, -1, -1, -1);

                // Constraints are restored here on the success path, and in the catch block
                // when an exception is thrown earlier. Every failure here is swallowed.
                RestoreAmendmentConstraints(ApplicationConnection, LoginDTO);
                // Returns the copy's id from the first block, not the id of the rebuilt document.
                return mMHeadGet.Id;
            }
            catch (Exception Ex)
            {
                // Both sessions are rolled back. After the first session's commit at 317 this
                // still leaves the archived copy in place.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                if (GenericLazyLoadingFrameDAL1 != null)
                {
                    GenericLazyLoadingFrameDAL1.Rollback();
                }
                // The restore also runs when the failure happened before any constraint was
                // dropped. Re-adding a constraint that already exists fails and is ignored.
                if (ApplicationConnection != null)
                {
                    RestoreAmendmentConstraints(ApplicationConnection, LoginDTO);
                }

                throw Ex;
            }
            finally
            {
                // This only clears local references. Nothing in this block closes sessions or
                // connections.
                GenericLazyLoadingFrameDAL = null;
                GenericBusinessBLL = null;
                CommonFunctionFrameDAL = null;
                FillEventLog = null;
                ApplicationConnection = null;
                GenericLazyLoadingFrameDAL1 = null;
                MMHeadDAL = null;
                MMIssueHeadDAL = null;
                AllocationDAL=null;
            }
        }

        /// <summary>
        /// Re-adds the unique key on TMMHEAD and the four foreign keys to TMMDETAIL that an
        /// amendment drops. Each statement is run as its own connection call, and any failure is
        /// ignored.
        /// </summary>
        private static void RestoreAmendmentConstraints(ApplicationConnection applicationConnection, LoginDTO loginDTO)
        {
            // The first entry holds two statements joined by a semicolon, the unique key and the
            // indent-detail foreign key, and the second entry repeats that foreign key on its own.
            // A tab separates the constraint name from FOREIGN KEY in both.
            string[] statements =
            {
                "ALTER TABLE TMMHEAD ADD CONSTRAINT UKBIZTYPEDOCUMENTOUPERIODAMEND UNIQUE (BIZTRANSACTIONTYPEID,DOCUMENTNUMBER, OUID, PERIODID,AMENDMENTSLNO);ALTER TABLE TINDENTDETAIL ADD CONSTRAINT FKTINDENTDETAIL_MMDETAILDOCUMENTDETAILID\tFOREIGN KEY(MMDETAILDOCUMENTDETAILID) REFERENCES TMMDETAIL(DOCUMENTDETAILID)",
                "ALTER TABLE TINDENTDETAIL ADD CONSTRAINT FKTINDENTDETAIL_MMDETAILDOCUMENTDETAILID\tFOREIGN KEY(MMDETAILDOCUMENTDETAILID) REFERENCES TMMDETAIL(DOCUMENTDETAILID)",
                "ALTER TABLE TPACKDETAIL ADD CONSTRAINT FKTPACKDETAIL_DOCUMENTDETAILID FOREIGN KEY(DOCUMENTDETAILID) REFERENCES TMMDETAIL(DOCUMENTDETAILID)",
                "ALTER TABLE TPOSTINGPOSITION ADD CONSTRAINT FK_TPOSTINGPOSITION_MMDETAILID FOREIGN KEY (MMDETAILID) REFERENCES TMMDETAIL(DOCUMENTDETAILID)",
                "ALTER TABLE MITEMPARTYDETAIL ADD CONSTRAINT FKMITEMPARTYDETAIL_DOCUMENTDETAILID FOREIGN KEY (DOCUMENTDETAILID) REFERENCES TMMDETAIL(DOCUMENTDETAILID)"
            };
            foreach (string statement in statements)
            {
                // Each ALTER is tried on its own. A failure, such as a constraint that already
                // exists or rows that no longer satisfy it, leaves that constraint as it is while
                // the remaining statements still run, and no error is reported.
                try
                {
                    applicationConnection.Executequery(statement, loginDTO);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
