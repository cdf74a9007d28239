/*
 * Turns a costing's quotation into a new order document, doing all writes through one data-access
 * session. GenerateOrderFromQuotation finds the single quotation header for the costing. It stops
 * if pending allocations already link that quotation to a document whose transaction type is in
 * class -1799999905. Otherwise it copies the quotation and either saves the copy as a new document
 * or, when a linked order exists for another document with the same number, applies it as an
 * amendment of that order. After the commit, GetAmendmentSlNo reads the revision in a separate
 * session to build the returned message. FindPreviousQuotation walks back along the
 * PreviousCostingId chain until it finds a costing that has a header of the given object type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using TalraVia.DTO.MMHead;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        /// <summary>
        /// Only the first element of CostingDTOs is read, so an empty list fails on the index and
        /// the exception is rethrown. A PreviousCostingId of -1 ends the search with an empty list.
        /// Otherwise each step either returns the header found for that previous costing or moves
        /// one costing further back and recurses.
        /// </summary>
        private IList<MMHeadDTO> FindPreviousQuotation(IList<CostingDAL.DTO.Costing.CostingDTO> CostingDTOs, int ObjectTypeId, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            IList<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();
            string Sql = "";
            try
            {
                if (CostingDTOs[0].PreviousCostingId == -1)
                {
                    return MMHeadDTOs;
                }
                // Selects the header columns under the MMHeadDTO property aliases, so the rows map
                // straight onto the DTO; the ids are concatenated into the text as integers.
                Sql = "SELECT DOCUMENTID as MMHeadId,DOCUMENTNUMBER as MMHeadNumber,Version as TempVersion,BIZTRANSACTIONTYPEID as BizTransactionTypeId"
                    + " ,OUID as OUId,PERIODID as MMHeadPeriodId, AMENDMENTSLNO MMHeadAmendmentSlNo"
                    + " FROM TMMHEAD WHERE OBJECTTYPEID=" + ObjectTypeId + " AND OBJECTID=" + CostingDTOs[0].PreviousCostingId + "";

                MMHeadDTOs = GenericDal.ExceuteSelectQuery<MMHeadDTO>(Sql, LoginDTO);
                // Finding two headers for one costing is treated as ambiguous and raises an error
                // rather than choosing one of them.
                if (MMHeadDTOs.Count > 1)
                {
                    throw new MethodNotAllowedException("More than one Doc present for previous CostingId>>" + CostingDTOs[0].PreviousCostingId);
                }
                else if (MMHeadDTOs.Count == 1)
                {
                    // Stamps the found header with the costing it belongs to, so the caller knows
                    // how far back along the chain the match was.
                    MMHeadDTOs[0].PreviousCostingId = CostingDTOs[0].PreviousCostingId;
                    return MMHeadDTOs;
                }

                // No header exists for this previous costing, so its own PreviousCostingId is
                // read. Example: costing 30 points to 20, 20 has no header, and TCOSTING says 20
                // points to 10. The recursive call then receives a one-item list whose
                // PreviousCostingId is 10 and checks for a header under 10.
                Sql = "select PREVIOUSCOSTINGID as PreviousCostingId from TCOSTING where COSTINGID=" + CostingDTOs[0].PreviousCostingId + "";
                IList<CostingDAL.DTO.Costing.CostingDTO> CostingDTOs1 = GenericDal.ExceuteSelectQuery<CostingDAL.DTO.Costing.CostingDTO>(Sql, LoginDTO);

                // A missing TCOSTING row ends the chain with an empty result; more than one row
                // with the same id is an error.
                if (CostingDTOs1.Count == 1)
                {
                    MMHeadDTOs = FindPreviousQuotation(CostingDTOs1, ObjectTypeId, GenericDal, LoginDTO);
                }
                else if (CostingDTOs1.Count == 0)
                {
                    return MMHeadDTOs;
                }
                else
                {
                    throw new MethodNotAllowedException("More than one Costing present for same costingId..");
                }

                return MMHeadDTOs;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Type 0 is the only supported value. The method returns a message containing the order
        /// number, with " and Revision R&lt;n&gt;" appended when the saved order carries a non-zero
        /// amendment number. Every failure rolls back the session and is rethrown.
        /// </summary>
        public string GenerateOrderFromQuotation(int CostingId, int Type, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            string Sql = "";
            IList<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();
            IList<MMHeadDTO> MMHeadDTOs1 = new List<MMHeadDTO>();
            IMMHeadBLL MMHeadBLL = new MMHeadBLL();
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            string str = "";
            string DocumentNumberId = "";
            int BizTransactionTypeId = -1;
            int MMHeadId = -1;
            int BizTransactionTypeId1 = -1;


            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Type selects which object type the quotation header is looked up under; any
                // other value is rejected before any query runs.
                if (Type == 0)
                {
                    Sql = "SELECT DOCUMENTID AS MMHeadId FROM TMMHEAD WHERE OBJECTTYPEID=-1390135001 AND OBJECTID=:objectid";

                }
                else
                {
                    throw new MethodNotAllowedException("Type not supported..");
                }
                // Parameters are filled by text replacement of the placeholder with the integer
                // id, not bound by the data layer.
                Sql = Sql.Replace(":objectid", CostingId.ToString());
                MMHeadDTOs = GenericDal.ExceuteSelectQuery<MMHeadDTO>(Sql, LoginDTO);
                // Exactly one quotation header must exist for the costing: none, or more than one
                // (the final else), raises an error.
                if (MMHeadDTOs.Count == 0)
                {
                    /********************************Process-1-Changes StaT.  ******************************************/
                    throw new MethodNotAllowedException("Quotation is not generated for this costing unable to generate Sale order..");
                    /********************************Process-1-Changes End.  ******************************************/
                }
                else if (MMHeadDTOs.Count == 1)
                {
                    int MMHeadId1 = MMHeadDTOs[0].MMHeadId;
                    MMHeadId = MMHeadId1;
                    // Counts the headers that share the quotation's document number and whose
                    // transaction types are in the same class. The count is non-zero only when
                    // that class is -1799999906. A count of 1 means the quotation is the only
                    // document with that number; 0 or several send the flow to the amendment-aware
                    // else branch.
                    Sql = @"select 
            count(b.DOCUMENTID)
            from 
            TMMHEAD a,TMMHEAD b, MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONTYPE d
            where 1=1
            and a.DOCUMENTID =:documentid
            and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
            and b.BIZTRANSACTIONTYPEID=d.BIZTRANSACTIONTYPEID
            and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
            and c.BIZTRANSACTIONCLASSID=-1799999906
            and a.DOCUMENTNUMBER=b.DOCUMENTNUMBER   ";
                    Sql = Sql.Replace(":documentid", MMHeadId1.ToString());
                    int TotalCount = GenericDal.TotalCountSqlSameSession(Sql, LoginDTO, true);
                    if (TotalCount == 1)
                    {

                        // Follows pending-allocation links from the quotation's header rows to
                        // allocations whose transaction type is in class -1799999905. Any row
                        // found means an order already exists for this quotation, and generation
                        // is refused.
                        Sql = @"select
         distinct b.DOCUMENTNUMBER as MMHeadNumber            
        from
        TPENDINGALLOCATION a, TPENDINGALLOCATION b,MBIZTRANSACTIONTYPE c
        where 1=1
        and a.OBJECTHEADERTYPEID=-1899997952
        and a.OBJECTHEADERID=:documentid
        and a.ALLOTEDALLOCATIONID= b.PREALLOTEDALLOCATIONID
        and b.BIZTRANSACTIONTYPEID= c.BIZTRANSACTIONTYPEID
        and c.BIZTRANSACTIONCLASSID= -1799999905";
                        Sql = Sql.Replace(":documentid", MMHeadId1.ToString());
                        MMHeadDTOs = GenericDal.ExceuteSelectQuery<MMHeadDTO>(Sql, LoginDTO);
                        if (MMHeadDTOs.Count == 0)
                        {

                            // Loads the full quotation, including its detail lines, through
                            // MMHeadBLL as JSON and uses the first deserialized header as the
                            // template for the new document.
                            string jsonString = MMHeadBLL.Get(MMHeadId1.ToString(), LoginDTO);
                            List<MMHeadDTO> MMHeadDTOs2 = commonFunctionDAL.JsonDeserializerString<List<MMHeadDTO>>(jsonString);
                            if (MMHeadDTOs2.Count == 0)
                            {
                                throw new MethodNotAllowedException("No data found for quotation..");
                            }

                            MMHeadDTO MMHeadDTO = MMHeadDTOs2[0];
                            int BIZTransactionTypeId2 = MMHeadDTO.BizTransactionTypeId;
                            // Picks the transaction type of class -1799999905 for the user's
                            // working OU and period. Only the first row is used, so when several
                            // match, the query order decides.
                            Sql = "select BIZTransactionTypeId,SELECTIONTYPE as BIZTransactionTypeSelectionType from MBIZTRANSACTIONTYPE "
                                 + " where BIZTRANSACTIONCLASSID=-1799999905 and OUID=:ouid and PERIODID=:periodid";
                            Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                            Sql = Sql.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                            IList<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = GenericDal.ExceuteSelectQuery<BIZTransactionTypeDTO>(Sql, LoginDTO);
                            if (BIZTransactionTypeDTOs.Count == 0)
                            {
                                throw new MethodNotAllowedException("No BizTypeFound for Sale Order..");
                            }
                            // Turning the copy into a new document: an id of 0 marks it as new,
                            // the quotation number moves into the reference number, and the number
                            // is blanked.
                            MMHeadDTO.MMHeadId = 0;//New order
                            MMHeadDTO.MMHeadReferenceNumber = MMHeadDTO.MMHeadNumber;
                            MMHeadDTO.MMHeadNumber = "";
                            MMHeadDTO.BizTransactionTypeId = BIZTransactionTypeDTOs[0].BIZTransactionTypeId;
                            // Each detail line is tied back to its source, meaning the quotation's
                            // original transaction type, its header id and the detail's own
                            // MMDetailId. These are the allocation links that the
                            // already-generated check follows on the next call.
                            for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                            {
                                MMHeadDTO.MMDetailArray[j].AllotedBizTransactionTypeId = BIZTransactionTypeId2;
                                MMHeadDTO.MMDetailArray[j].AllotedHeaderTypeId = -1899997952;
                                MMHeadDTO.MMDetailArray[j].AllotedHeaderObjectId = MMHeadId1;
                                MMHeadDTO.MMDetailArray[j].AllotedObjectTypeId = -1899997854;
                                MMHeadDTO.MMDetailArray[j].AllotedObjectId = MMHeadDTO.MMDetailArray[j].MMDetailId;
                                // The selection type of the chosen order transaction type decides
                                // the flag on every line: 0 sets 0 (commented as order) and any
                                // other value sets 1 (commented as despatch).
                                if (BIZTransactionTypeDTOs[0].BIZTransactionTypeSelectionType == 0)
                                {
                                    MMHeadDTO.MMDetailArray[j].AllotedForProcessOrDespatch = 0;//order

                                }
                                else
                                {
                                    MMHeadDTO.MMDetailArray[j].AllotedForProcessOrDespatch = 1;//despatch

                                }
                                // Lines with a zero rate get ItemIsFreeApplicable reset to 0;
                                // lines with any other rate keep the value copied from the
                                // quotation.
                                if (MMHeadDTO.MMDetailArray[j].MMDetailRate == 0)
                                {
                                    MMHeadDTO.MMDetailArray[j].ItemIsFreeApplicable = 0;//not applicable
                                }
                            }
                            // Saves through the same GenericDal session, so the insert stays
                            // uncommitted until the Commit after the branches.
                            str = Save(MMHeadDTO, LoginDTO, GenericDal, false, -1, 0);
                            // The number was blanked before Save, so the returned message carries
                            // a number only if Save writes one back into the DTO.
                            DocumentNumberId = MMHeadDTO.MMHeadNumber;
                            BizTransactionTypeId1 = MMHeadDTO.BizTransactionTypeId;

                            // Save reports validation problems in its returned string. Only a
                            // result that contains both "ValidationBody" and "@#$" is parsed as
                            // SuccessDTO and turned into an exception; other results pass through.
                            if (str.Contains("ValidationBody"))
                            {
                                if (str.Contains("@#$"))
                                {
                                    SuccessDTO Err = commonFunctionDAL.JsonDeserializerString<SuccessDTO>(str);
                                    throw new MethodNotAllowedException(Err.ValidationBody);
                                }
                            }
                        }
                        else
                        {
                            throw new MethodNotAllowedException("Sale order " + MMHeadDTOs[0].MMHeadNumber + " is already generated for this costing unable to generate again..");
                        }


                    }
                    else
                    {
                        // Same already-generated check as the first branch, applied here when the
                        // quotation's number is shared by other documents or its class is not
                        // -1799999906.
                        Sql = @"select
         distinct b.DOCUMENTNUMBER as MMHeadNumber            
        from
        TPENDINGALLOCATION a, TPENDINGALLOCATION b,MBIZTRANSACTIONTYPE c
        where 1=1
        and a.OBJECTHEADERTYPEID=-1899997952
        and a.OBJECTHEADERID=:documentid
        and a.ALLOTEDALLOCATIONID= b.PREALLOTEDALLOCATIONID
        and b.BIZTRANSACTIONTYPEID= c.BIZTRANSACTIONTYPEID
        and c.BIZTRANSACTIONCLASSID= -1799999905";
                        Sql = Sql.Replace(":documentid", MMHeadId1.ToString());
                        MMHeadDTOs = GenericDal.ExceuteSelectQuery<MMHeadDTO>(Sql, LoginDTO);
                        if (MMHeadDTOs.Count == 0)
                        {
                            /**
                            * Check if we have generated master against that document number revision or not get the top bizattachment sln
                            * 
                           */
                            Sql = @"select 
            distinct final.DOCUMENTNUMBER as MMHeadNumber ,
            final.DOCUMENTID  MMHeadId,
            final.VERSION  TempVersion,
            final.BIZTRANSACTIONTYPEID as  BizTransactionTypeId,
            final.OUID as OUId,
            final.PERIODID as MMHeadPeriodId,
            final.AmendmentSlno as MMHeadAmendmentSlNo
            from 
            TMMHEAD a,TMMHEAD b, MBIZTRANSACTIONTYPE c, MBIZTRANSACTIONTYPE d,
            TPENDINGALLOCATION e, TPENDINGALLOCATION f,MBIZTRANSACTIONTYPE g,TMMHEAD final
            where 1=1
            and a.DOCUMENTID=:documentid
            and a.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
            and b.BIZTRANSACTIONTYPEID=d.BIZTRANSACTIONTYPEID
            and c.BIZTRANSACTIONCLASSID=d.BIZTRANSACTIONCLASSID
            and a.DOCUMENTNUMBER=b.DOCUMENTNUMBER
             and e.OBJECTHEADERTYPEID=-1899997952
                    and e.OBJECTHEADERID=b.DOCUMENTID
                    and e.ALLOTEDALLOCATIONID= f.PREALLOTEDALLOCATIONID
                    and f.BIZTRANSACTIONTYPEID= g.BIZTRANSACTIONTYPEID
                    and g.BIZTRANSACTIONCLASSID= -1799999905
                    and f.OBJECTHEADERID=final.DOCUMENTID
                    and b.DOCUMENTID<>:documentid
            order by final.AmendmentSlno desc ";

                            Sql = Sql.Replace(":documentid", MMHeadId1.ToString());
                            // The query above looks, among the other documents sharing the
                            // quotation's number in the same transaction-type class, for
                            // allocations that lead to a final header whose type is in class
                            // -1799999905. It sorts by AmendmentSlno descending, so element 0 is
                            // the most amended order for that number.
                            MMHeadDTOs1 = GenericDal.ExceuteSelectQuery<MMHeadDTO>(Sql, LoginDTO);

                            string jsonString = MMHeadBLL.Get(MMHeadId1.ToString(), LoginDTO);
                            List<MMHeadDTO> MMHeadDTOs2 = commonFunctionDAL.JsonDeserializerString<List<MMHeadDTO>>(jsonString);
                            if (MMHeadDTOs2.Count == 0)
                            {
                                throw new MethodNotAllowedException("No data found for quotation..");
                            }

                            MMHeadDTO MMHeadDTO = MMHeadDTOs2[0];
                            int BIZTransactionTypeId2 = MMHeadDTO.BizTransactionTypeId;
                            Sql = "select BIZTransactionTypeId,SELECTIONTYPE as BIZTransactionTypeSelectionType from MBIZTRANSACTIONTYPE "
                                 + " where BIZTRANSACTIONCLASSID=-1799999905 and OUID=:ouid and PERIODID=:periodid";
                            Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                            Sql = Sql.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                            IList<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = GenericDal.ExceuteSelectQuery<BIZTransactionTypeDTO>(Sql, LoginDTO);
                            if (BIZTransactionTypeDTOs.Count == 0)
                            {
                                throw new MethodNotAllowedException("No BizTypeFound for Sale Order..");
                            }
                            // The same defaults as the first branch are set; they stay in force
                            // only when no earlier order was found.
                            MMHeadDTO.MMHeadId = 0;//New order
                            MMHeadDTO.MMHeadReferenceNumber = MMHeadDTO.MMHeadNumber;
                            MMHeadDTO.MMHeadNumber = "";
                            MMHeadDTO.BizTransactionTypeId = BIZTransactionTypeDTOs[0].BIZTransactionTypeId;

                            // When an earlier order exists, the copy takes over that order's id,
                            // number, version, type, OU, period and amendment number, so it is
                            // processed as a change to that order.
                            if (MMHeadDTOs1.Count > 0)
                            {
                                MMHeadDTO.MMHeadId = MMHeadDTOs1[0].MMHeadId;
                                MMHeadDTO.MMHeadNumber = MMHeadDTOs1[0].MMHeadNumber;
                                // Convert.ToInt16 throws OverflowException if the stored version
                                // is outside the short range, for example 40000.
                                MMHeadDTO.MMHeadVersion = Convert.ToInt16(MMHeadDTOs1[0].TempVersion);
                                MMHeadDTO.BizTransactionTypeId = MMHeadDTOs1[0].BizTransactionTypeId;
                                MMHeadDTO.OUId = MMHeadDTOs1[0].OUId;
                                MMHeadDTO.MMHeadPeriodId = MMHeadDTOs1[0].MMHeadPeriodId;
                                // IsNextDocumentAmendmentRequired is set to 0 only for the
                                // amendment case.
                                MMHeadDTO.IsNextDocumentAmendmentRequired = 0;
                                MMHeadDTO.MMHeadAmendmentSlNo = MMHeadDTOs1[0].MMHeadAmendmentSlNo;
                            }

                            for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                            {
                                MMHeadDTO.MMDetailArray[j].AllotedBizTransactionTypeId = BIZTransactionTypeId2;
                                MMHeadDTO.MMDetailArray[j].AllotedHeaderTypeId = -1899997952;
                                MMHeadDTO.MMDetailArray[j].AllotedHeaderObjectId = MMHeadId1;
                                MMHeadDTO.MMDetailArray[j].AllotedObjectTypeId = -1899997854;
                                MMHeadDTO.MMDetailArray[j].AllotedObjectId = MMHeadDTO.MMDetailArray[j].MMDetailId;
                                if (BIZTransactionTypeDTOs[0].BIZTransactionTypeSelectionType == 0)
                                {
                                    MMHeadDTO.MMDetailArray[j].AllotedForProcessOrDespatch = 0;//order

                                }
                                else
                                {
                                    MMHeadDTO.MMDetailArray[j].AllotedForProcessOrDespatch = 1;//despatch

                                }
                                if (MMHeadDTO.MMDetailArray[j].MMDetailRate == 0)
                                {
                                    MMHeadDTO.MMDetailArray[j].ItemIsFreeApplicable = 0;//not applicable
                                }
                            }
                            if (MMHeadDTOs1.Count > 0)
                            {
                                // The amendment goes through
                                // MMHeadBLL.AmendmentWithoutSwappingIds, which is not given this
                                // method's GenericDal, unlike the Save call in the other path.
                                MMHeadBLL.AmendmentWithoutSwappingIds(MMHeadDTO, LoginDTO);
                                DocumentNumberId = MMHeadDTO.MMHeadNumber;

                                // BizTransactionTypeId is set only in this else branch. After the
                                // first-order branch it stays -1 when passed to GetAmendmentSlNo.
                                BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                BizTransactionTypeId1 = MMHeadDTO.BizTransactionTypeId;

                            }
                            else
                            {
                                // With no earlier order, the copy starts at amendment number 0,
                                // which GetAmendmentSlNo reports as an empty revision.
                                MMHeadDTO.MMHeadAmendmentSlNo = 0;
                                str = Save(MMHeadDTO, LoginDTO, GenericDal, false, -1, 0);
                                DocumentNumberId = MMHeadDTO.MMHeadNumber;

                                BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                BizTransactionTypeId1 = MMHeadDTO.BizTransactionTypeId;



                                if (str.Contains("ValidationBody"))
                                {
                                    if (str.Contains("@#$"))
                                    {
                                        SuccessDTO Err = commonFunctionDAL.JsonDeserializerString<SuccessDTO>(str);
                                        throw new MethodNotAllowedException(Err.ValidationBody);
                                    }
                                }
                            }
                        }
                        else
                        {
                            throw new MethodNotAllowedException("Sale order " + MMHeadDTOs[0].MMHeadNumber + " is already generated for this costing unable to generate again..");
                        }

                    }


                }
                else
                {
                    throw new MethodNotAllowedException("Quotation is generated more than once for given costing..Unable to generate Sale order..");
                }
                // Commit comes before the revision lookup because GetAmendmentSlNo opens its own
                // session and reads TMMHEAD separately.
                GenericDal.Commit();
                string AmendmentSlNo = GetAmendmentSlNo(DocumentNumberId, BizTransactionTypeId, LoginDTO);
                // Passes the quotation header id, the order's transaction type and its number, so
                // attachments and comments follow the quotation onto the order.
                AttachmentAndCommentTransferFromMM(Type, MMHeadId, BizTransactionTypeId1, DocumentNumberId, LoginDTO);

                // An empty amendment number, whether from no match or from amendment number 0,
                // gives the message without a revision suffix.
                if (AmendmentSlNo == "")
                {
                    return "Order generated with Number:" + DocumentNumberId;
                }
                return "Order generated with Number:" + DocumentNumberId + " and Revision R" + AmendmentSlNo;

            }
            catch (Exception ex)
            {
                // GenericDal is null when its constructor failed, so Rollback runs only when the
                // session was created.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();

                }
                throw ex;
            }
            finally
            {
                // Only clears the local references; nothing is disposed here.
                GenericDal = null;
                Sql = null;
                MMHeadDTOs = null;
                MMHeadDTOs1 = null;
                MMHeadBLL = null;
                commonFunctionDAL = null;
                str = null;
                DocumentNumberId = null;
            }
        }

        /// <summary>
        /// Returns the AMENDMENTSLNO of the first TMMHEAD row with STATUS 0 or 1 for this number
        /// and transaction type as text, or "" when there is no row or the value is 0. Example: a
        /// stored value of 2 gives "2", which the caller shows as "R2".
        /// </summary>
        private string GetAmendmentSlNo(String DocumentNumber, int BiztransactionTypeId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            String AmendmentSlno = "";
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // A null document number is treated as empty, and single quotes are doubled so the
                // value stays inside the SQL string literal.
                IList LoginDTOs = GenericDal.ExceuteSelectQuery("select AMENDMENTSLNO from TMMHEAD where STATUS IN (0,1) and  DOCUMENTNUMBER='" + (DocumentNumber ?? "").Replace("'", "''") +
                  "' and BIZTRANSACTIONTYPEID=" + BiztransactionTypeId + "", LoginDTO);
                if (LoginDTOs.Count > 0)
                {
                    // Convert.ToInt32 on a database null throws, and the exception is rethrown
                    // after rollback.
                    if (Convert.ToInt32(LoginDTOs[0]) == 0)
                    {
                        AmendmentSlno = "";
                    }
                    else
                    {
                        AmendmentSlno = Convert.ToString(LoginDTOs[0]);
                    }
                }
                else
                {
                    AmendmentSlno = "";
                }

                // The session is committed before returning and rolled back on any exception,
                // matching the handling in GenerateOrderFromQuotation.
                GenericDal.Commit();
                return AmendmentSlno;
            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();

                }
                throw ex;
            }
        }
    }
}
