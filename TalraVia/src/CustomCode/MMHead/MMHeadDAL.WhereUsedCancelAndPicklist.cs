/*
 * Reads and changes MMHead documents and their lines. The where-used query joins each document
 * line of an item to its header, transaction type, party and pending allocation, then appends that
 * item's master schedule lines. The loader returns one document cut down to the lines of one item.
 * The other methods build a cancel batch, list document lines for a picklist, and run two SQL
 * updates. Queries are built as text, named parameters are filled by
 * CommonFunctionFrameDAL.ChangedByNamedParam, and the text is run on a framework DAL. CancelMMHead
 * only returns its batch, and the two update methods run on a lazy DAL that the caller passes in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;//while adding it for table generic poco object
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MMHead;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL, TalraVia.IMMHeadDAL
    {
        /// <summary>
        /// Returns one MMItemWhereUsedDTO per matching row, with document lines first and master
        /// schedule lines after, in one UNION ALL. It opens its own lazy DAL and commits it after
        /// the read. On failure it rolls that DAL back and rethrows.
        /// </summary>
        public List<MMItemWhereUsedDTO> GetMMWhereUsedBasedItem(int ItemId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericMMHeadLazy = null;
            try
            {
                GenericMMHeadLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                String HQlS125 = " ";




                // The left outer join keeps lines that have no pending-allocation row, and
                // PendingQuantity is then null. The ALLOCATIONNATURE test accepts those null rows
                // as well as any nature other than 1. In the second half, schedule id, code and
                // name fill the transaction-type and document columns, and the type name is the
                // fixed text 'Master Schedule', so both halves share one column list.
                HQlS125 = @"select mmhead.BIZTRANSACTIONTYPEID as BizTransactionTypeid, 
            biztransactiontype.BIZTRANSACTIONTYPECODE as BizTransactionTypeCode, 
            biztransactiontype.BIZTRANSACTIONTYPENAME as BizTransactionTypeName, 
            mmhead.DOCUMENTNUMBER as DocumentNumber, 
            mmhead.DOCUMENTDATE as DocumentDate, party11_.PARTYNAME as Particulars, 
            mmdetail.GOODQUANTITY as OriginalQuantity,
            pendingallocation.PENDINGQUANTITY as PendingQuantity 
            from TMMHEAD mmhead, MBIZTRANSACTIONTYPE biztransactiontype, MPARTY party11_, TMMDETAIL mmdetail 
   --  TALLOCATION allocation left outer join VPENDINGALLOCATION pendingview on(allocation.ALLOCATIONID=pendingview.ALLOTEDALLOCATIONID)
   left outer join tpendingallocation pendingallocation on( 
mmdetail.documentdetailid= pendingallocation.objectid  
and pendingallocation.objectheaderid= mmdetail.documentid  
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 and OBJECTTYPEID=-1899997854) 
            where mmdetail.DOCUMENTID=mmhead.DOCUMENTID 
            and mmhead.BIZTRANSACTIONTYPEID=biztransactiontype.BIZTRANSACTIONTYPEID 
            and mmhead.PARTYID=party11_.PARTYID 
            and (pendingallocation.ALLOCATIONNATURE<>1 or pendingallocation.ALLOCATIONNATURE is null)            
            and mmdetail.ITEMID=:itemid 
             UNION ALL 
            select masterschedule.MASTERSCHEDULEID as BizTransactionTypeId, 
            masterschedule.MASTERSCHEDULECODE as BizTransactionTypeCode, 
            'Master Schedule' as BizTransactionTypeName, 
            masterschedule.MASTERSCHEDULENAME as DocumentNumber, 
            masterschedule.CREATEDON as DocumentDate, masterschedule.MASTERSCHEDULENAME as Particulars, 
            masterscheduledetail.TOTALQUANTITY as OriginalQuantity,
            masterscheduledetail.BALANCEQUANTITY as PendingQuantity 
            from MMASTERSCHEDULEDETAIL masterscheduledetail, MMASTERSCHEDULE masterschedule 
            where masterschedule.MASTERSCHEDULEID=masterscheduledetail.MASTERSCHEDULEID 
            and masterscheduledetail.ITEMID=:itemid
";

                string[] ParameterArray125 = new string[] { "itemid" };
                object[] ItemIdArray125 = new object[] { ItemId };

                // The single itemid name appears in both halves of the union, so one name and one
                // value are passed.
                HQlS125 = CommonFunctionFrameDAL.ChangedByNamedParam(HQlS125, ParameterArray125, ItemIdArray125);

                var MMItemWhereUsedDTOObj = GenericMMHeadLazy.ExceuteSelectQuery<MMItemWhereUsedDTO>(HQlS125, LoginDTO, -1, -1, null);

                GenericMMHeadLazy.Commit();

                return MMItemWhereUsedDTOObj;
            }
            catch (Exception ex)
            {
                // The DAL is null here if its constructor was what threw, so there is nothing to
                // roll back.
                if (GenericMMHeadLazy != null)
                {
                    GenericMMHeadLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericMMHeadLazy = null;
            }
        }

        /// <summary>
        /// Loads document DocumentId if it has a line for ItemId. It returns that head with its
        /// lines reduced to the lines of that item and its charges reduced to those whose
        /// DocumentDetail id is -1. A DAL passed as GenericLazy is used as given, so the read joins
        /// the caller's transaction. On failure the method rolls back GenericLazy, including one
        /// the caller passed in.
        /// </summary>
        public IList<Poco.MMHead> GetMMHeadForItem(int DocumentId, int ItemId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string HQL = "";
                if (GenericLazy == null)
                {
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                }
                HQL = @"select
            mmhead 
            from
             MMHead mmhead,MMDetail mmdetail 
            where 1=1 and mmdetail.Document.Id=mmhead.Id and mmhead.Id=:documentid and mmdetail.Item.Id=:itemid  
";
                string[] ParameterArray = { "documentid", "itemid" };
                object[] ParameterVaue = { DocumentId, ItemId };
                HQL = CommonFunctionFrameDAL.ChangedByNamedParam(HQL, ParameterArray, ParameterVaue);
                // The join to MMDetail only decides which heads match. The head's own
                // MMDetailArray still holds all of its lines, so they are filtered below. Only the
                // first result is used.
                IList<Poco.MMHead> MMHeadPoco = GenericLazy.GetGenericCriteriaLoadQuery<Poco.MMHead>(HQL, LoginDTO, 0, 0,null);
                IList<Poco.MMHead> MMHeadNewPoco = new List<Poco.MMHead>();

                // Example: a document with lines for items 5, 7 and 5, asked for item 5, keeps the
                // two item-5 lines in their order.
                var MMDetail = MMHeadPoco[0].MMDetailArray.Where(p => (p.Item.Id == ItemId));
                IList<MMDetail> MMDetailArray = new List<MMDetail>();
                foreach (var i in MMDetail)
                {
                    MMDetailArray.Add(i);
                }
                if (MMDetailArray.Count > 0)
                {
                    Poco.MMHead MMHeadObj = new Poco.MMHead();
                    // MMHeadObj ends up referring to the loaded head, so the object returned is
                    // that entity with its collections reassigned.
                    MMHeadObj = MMHeadPoco[0];
                    MMHeadObj.MMDetailArray = MMDetailArray;
                    MMHeadNewPoco.Add(MMHeadObj);
                }
                // Charges whose DocumentDetail id is anything other than -1 are left out of the
                // returned head.
                var Charge = MMHeadPoco[0].MMChargesArray.Where(p => (p.DocumentDetail.Id == -1));
                IList<MMCharges> MMChargesArray = new List<MMCharges>();
                foreach (var dm in Charge)
                {
                    MMChargesArray.Add(dm);
                }
                MMHeadNewPoco[0].MMChargesArray = MMChargesArray;
                return MMHeadNewPoco;
            }
            catch (Exception ex)
            {
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds one SQL text and returns it without running it. The text sets the header's STATUS
        /// to 2, stamps the modifier, and sets VOUCHERID to -1. It then deletes the document's
        /// child rows and last its TMMDETAIL lines. Each statement ends with CRLF. For DocumentId
        /// 42 the first statement ends with WHERE DOCUMENTID=42.
        /// </summary>
        public string CancelMMHead(int DocumentId, LoginDTO LoginDTO)
        {
            try
            {
                string HQLQuery = @"UPDATE TMMHEAD SET STATUS=2,MODIFIEDON=GETDATE(),MODIFIEDBYID=" + LoginDTO.UserId + ",VOUCHERID=-1 WHERE DOCUMENTID=" + DocumentId + "\r\n";
                // These deletes find rows through the document's DOCUMENTDETAILID values in
                // TMMDETAIL, so they must come before TMMDETAIL itself is cleared.
                HQLQuery = HQLQuery + "DELETE FROM TMMPARAMETER WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId + "') \r\n";
                HQLQuery = HQLQuery + "DELETE FROM TMMDETAILPROCESS WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId + "') \r\n";
                HQLQuery = HQLQuery + "DELETE FROM TMMCHARGES WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId + "')\r\n";
                HQLQuery = HQLQuery + "DELETE FROM TMMADDON WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId + "') \r\n";
                HQLQuery = HQLQuery + "DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId + "') \r\n";
                // These deletes remove rows that are keyed directly by DOCUMENTID rather than
                // reached through a line.
                HQLQuery = HQLQuery + "DELETE FROM TMMSCHEDULE WHERE DOCUMENTID='" + DocumentId + "' \r\n";
                HQLQuery = HQLQuery + "DELETE FROM TMMCHARGES WHERE DOCUMENTID='" + DocumentId + "' \r\n";
                HQLQuery = HQLQuery + "DELETE FROM TMMADDON WHERE DOCUMENTID='" + DocumentId + "' \r\n";
                HQLQuery = HQLQuery + "DELETE FROM TWARRANTY WHERE DOCUMENTID='" + DocumentId + "' \r\n";
                HQLQuery = HQLQuery + "DELETE FROM TMMCHARGESPIVOT WHERE  DOCUMENTID = '" + DocumentId + "'\r\n";
                // This comes last because the subselects above read this table.
                HQLQuery = HQLQuery + "DELETE FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId + "' \r\n";
                return HQLQuery;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// Returns distinct document lines with head, party and item fields as MMHeadPicklistDTO
        /// rows, ordered by document number. Criteria fields named procurementcondition or
        /// weavindcondition, in any letter case, switch on the extra subqueries below. The caller's
        /// criteria and then the user's own criteria are added as filters.
        /// </summary>
        public IList<MMHeadPicklistDTO> OrderBookingMultiPickList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string HQL = " ";
                #region Query
                // The item alias is what the FabricId criterion maps to when filters are applied.
                HQL = @"Select distinct
             mmhead.Id as MMHeadPicklistId,
			 mmhead.Number as MMHeadPicklistNumber,
             mmhead.Date as MMHeadPicklistDate,
             mmdetail.Item.Name as MMHeadItemName,
             mmdetail.Item.Id as MMHeadItemId,
             mmdetail.TransactionActualQuantity as MMHeadTransactionActualQuantity,
             mmhead.ReferenceNumber as MMHeadPicklistReferenceNumber,
			 mmhead.ReferenceDate as MMHeadPicklistReferenceDate,
             mmhead.Party.Id as MMHeadPartyId,
			 mmhead.Party.Code as MMHeadPartyCode,
			 mmhead.Party.Name as MMHeadPartyName,
			 mmhead.TotalQuantity as MMHeadTotalQuantity
             from 
             Item item, 
			 MMDetail mmdetail,
			 MMHead mmhead
			  where  1=1   and 
          item.Id = mmdetail.Item.Id
          and mmhead.Id = mmdetail.Document.Id  
";
                #endregion
                #region Query For Indent Linking
                int procurement = 0;
                int weavind = 0;
                // With a null CriteriaDTO no subquery is added, and the first criteria pass leaves
                // the query unchanged.
                if (CriteriaDTO != null)
                {
                    for (int SectionCriteriaLoop = 0; SectionCriteriaLoop < CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaLoop++)
                    {
                        for (int CriteriaLoop = 0; CriteriaLoop < CriteriaDTO.SectionCriteriaList[SectionCriteriaLoop].AttributesCriteriaList.Count; CriteriaLoop++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[SectionCriteriaLoop].AttributesCriteriaList[CriteriaLoop].FieldName.ToLower() == "procurementcondition")
                            {
                                procurement = 1;
                            }
                            if (CriteriaDTO.SectionCriteriaList[SectionCriteriaLoop].AttributesCriteriaList[CriteriaLoop].FieldName.ToLower() == "weavindcondition")
                            {
                                weavind = 1;
                            }
                        }
                    }
                }
                #endregion
                #region Query For Procurement
                // Both flags can be set. The two subqueries are then joined by AND, so a line must
                // pass both.
                if (procurement == 1)
                {
                    // Keeps the lines that have quantity left after subtracting planned indent
                    // quantities. The right join keeps lines with no indent, so they count
                    // as fully open: a line of 100 with 60 planned stays, and one with 100 planned
                    // drops.
                    HQL = HQL + @"  and mmdetail.Id in  
 (select distinct 
      mmdetail.Id 
  from 
      IndentDetail indentdetail right join indentdetail.MMDetail mmdetail, 
      MMHead mmhead   
  where  1=1   
      and mmdetail.Document.Id= mmhead.Id  
      and mmhead.BizTransactionType.BIZTransactionTypeClassId =-1799999905  
      and (indentdetail.IndentDetailDocument.Id = -1 or indentdetail.IndentDetailDocument.Id is null) 
      and (indentdetail.LinkType.Id = -1899997952 or indentdetail.LinkType.Id is null) 
  group by 
      mmdetail.Id, mmdetail.Document.Id, mmdetail.TransactionActualQuantity 
  having 
      (mmdetail.TransactionActualQuantity-sum(case when indentdetail.PlannedQuantity is null then 0 else indentdetail.PlannedQuantity end)) > 0) 
";
                }
                #endregion

                #region Query For Weavind
                if (weavind == 1)
                {
                    // This uses the same remaining-quantity test as the procurement subquery, but
                    // with a different link type. It also requires the indent's transaction type
                    // id to be -1499999984, and it has no test on the header's transaction class.
                    HQL = HQL + @"  and mmdetail.Id in  
 (select distinct 
  mmdetail.Id 
  from 
  IndentDetail indentdetail right join indentdetail.MMDetail mmdetail 
  where  1=1   
  and (indentdetail.IndentDetailDocument.Id = -1 or indentdetail.IndentDetailDocument.Id is null) 
  and (indentdetail.LinkType.Id = -1899997569 or indentdetail.LinkType.Id is null) and indentdetail.Indent.BizTransactionType.Id= -1499999984 
  group by 
  mmdetail.Id, mmdetail.Document.Id, mmdetail.TransactionActualQuantity 
  having 
  (mmdetail.TransactionActualQuantity-sum(case when indentdetail.PlannedQuantity is null then 0 else indentdetail.PlannedQuantity end)) > 0) 
";
                }
                #endregion

                // Each pass adds its own filters to the same text: first the caller's criteria,
                // then the criteria held on LoginDTO.
                HQL = GetMMHeadMultiPicklistFunctionlist(HQL, CriteriaDTO, LoginDTO);
                HQL = GetMMHeadMultiPicklistFunctionlist(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The ordering goes last, after every filter, because the criteria passes add to
                // the where clause.
                HQL = HQL + " order by \r\n";
                HQL = HQL + "   mmhead.Number\r\n";
                return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MMHeadPicklistDTO>(HQL, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria field names to HQL paths on the mmhead, mmdetail and item aliases and
        /// passes them to ApplyCriteria. A null CriteriaDTO returns Hql unchanged. Hql must already
        /// define these aliases. BizTransactionTypeId and BizTransactionType.Id map to the same
        /// path, so either name filters the type.
        /// </summary>
        public string GetMMHeadMultiPicklistFunctionlist(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] StringArray = new string[,] {  
                   {"Number","mmhead.Number"},{"Id","mmhead.Id"},{"FabricId","item.Id"},
                   {"Name","mmdetail.Item.Name"},{"PartyName","mmhead.Party.Name"},
                   {"MerchandiserName","mmhead.Merchandiser.Name"},{"BizTransactionId","mmhead.BizTransactionType.BIZTransaction.Id"},
                   {"BizTransactionTypeId","mmhead.BizTransactionType.Id"},{"BizTransactionType.Id","mmhead.BizTransactionType.Id"},
                   {"BizTransactionClassId","mmhead.BizTransactionType.BIZTransactionTypeClassId"},{"Status","mmhead.Status"},{"PartyId","mmhead.Party.Id"},{"OUId","mmhead.OU.Id"}
                   ,{"ReferenceNumber","mmhead.ReferenceNumber"},{"PartyContactId","mmhead.PartyContact.Id"},{"PartyAgentId","mmhead.PartyAgent.Id"},{"SubLedgerLinkId","mmhead.SubLedgerLink.Id"},
                   {"StoreId","mmhead.Store.Id"},{"FromStoreId","mmhead.FromStore.Id"},{"ToStoreId","mmhead.ToStore.Id"}
                   ,{"DepartmentId","mmhead.Department.Id"},{"CurrencyId","mmhead.Currency.Id"},
                   {"InchargeId","mmhead.Incharge.Id"},{"CountryId","mmhead.Country.Id"},{"MerchandiserId","mmhead.Merchandiser.Id"},
                   {"ParameterSetId","mmhead.ParameterSet.Id"},
                   {"PartyBranchName","mmhead.PartyBranch.Name"},{"PartyBranch","mmhead.PartyBranch.Id"}

                   };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, StringArray, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Writes Rate as LASTPURCHASERATE on the item's MITEM row and on its MITEMOU row for the
        /// login's WorkOUId. Both statements run in one call on SameTransaction, which the caller
        /// must pass. The method neither commits nor rolls back, so the caller's transaction
        /// decides.
        /// </summary>
        public bool UpdateItemRateFromInventory(int ItemId, double Rate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            try
            {
                string HQL = "UPDATE MITEM SET LASTPURCHASERATE='" + Rate.ToString() + "'";

                HQL = HQL + " where   ITEMID=" + ItemId + "";

                HQL = HQL + "UPDATE MITEMOU SET LASTPURCHASERATE='" + Rate.ToString() + "' WHERE ITEMID=" + ItemId + " AND OUID=" + LoginDTO.WorkOUId;
                SameTransaction.ExceuteUpdateQuery(HQL, LoginDTO, null);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Copies BALANCEQUANTITY onto TMMDETAIL rows from #TMPITEMDETAILS, matching on DOCUMENTID
        /// and DOCUMENTDETAILID. Lines with no match keep their value. A # temporary table exists
        /// only in the database session that created it, so the caller must fill it earlier on the
        /// connection behind the SameTransaction it passes.
        /// </summary>
        public bool UpdateBalanceQuantityForDocument(LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            try
            {
                string HQL = @"update TMMDETAIL " +
                             "set BALANCEQUANTITY = b.BALANCEQUANTITY " +
                             "from TMMDETAIL a,#TMPITEMDETAILS b " +
                             "where a.DOCUMENTID = b.DOCUMENTID " +
                             "and a.DOCUMENTDETAILID=b.DOCUMENTDETAILID ";

                SameTransaction.ExceuteUpdateQuery(HQL, LoginDTO, null);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
