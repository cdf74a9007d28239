/*
 * Builds and runs a SQL report that sets each party and item's sold quantity and value against
 * adjustment quantities reached through linked pending-allocation rows. GetSalesVSActualReport
 * reads the period dates and OU id from the first criteria section and picks either a detail query
 * or a count query. It narrows that query through ApplySalesVsActualReport, first with the request
 * criteria and then with the user's own criteria, and fills in the named parameters. It then runs
 * the query through an NHibernate-backed data object, which it commits on success and rolls back
 * on failure. Count mode returns a single DTO whose NumberOfRecords holds the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using NHibernate;
using System.Linq.Expressions;
using System.Transactions;

using TalraVia;
using TalraVia.DTO.MMReports;


namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL: IRegisterDAL

    {

        #region  Sales Vs Actual Report

        /// <summary>
        /// Returns one page of report rows, using FirstNumber as the offset and MaxResult as the
        /// page size. When Iscount is true it returns a one-element list whose only meaningful
        /// field is NumberOfRecords.
        /// </summary>
        public List<SalesVsActualReportDTO> GetSalesVSActualReport( int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            ICommonFunctionFrameDAL commonfunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL FDALObject = null;
            try
            {
                string sql = " ";
                string pFromDate = "";
                string pToDate = "";


                string strOUID = "-1";
                // Only a null CriteriaDTO is rejected here. The loop below also needs
                // SectionCriteriaList to hold at least one section.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Field names are compared in lower case, so "PeriodFromDate" and "periodfromdate"
                // both match. If a name appears twice, the later value overwrites the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The criteria value is an epoch number. It is turned into a date and
                        // rendered as text: two-digit day, abbreviated month name, four-digit
                        // year.
                        pFromDate = commonfunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        pToDate = commonfunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");

                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // strOUID keeps its default of "-1" when no ouid field is supplied.
                        strOUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                }

                // The data object is created only after the criteria are parsed. A parse failure
                // therefore reaches the catch with FDALObject still null, and no rollback is
                // attempted.
                FDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // A missing end date is replaced by the far-future value 9999-12-31, written as
                // yyyy/MM/dd. A missing start date stays an empty string.
                if (pToDate == "")
                {
                    pToDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");
                }

                if (!Iscount)
                {
                    // Quantity takes the schedule quantity when it is non-zero and otherwise the
                    // actual quantity; SaleValue is that sum times the highest rate. ADJQuantity
                    // comes from detail rows d, reached through p then adj. SalePercent divides
                    // ADJValue by SaleValue, and NULLIF yields NULL rather than a divide error
                    // when SaleValue is zero. Example: quantity 10 at rate 5 gives SaleValue 50;
                    // an adjustment of 4 at rate 5 gives ADJValue 20, SalePercent 40 and Pending
                    // 6. The text ends inside the WHERE clause so later text can extend it.
                    sql = @"
Select 
'Party' as Type,
                  party.partyId  as Id,
                  party.partyCode  as Code,
                  party.partyName  as Name,
                  item.itemId  as ItemId,
                  item.itemCode  as ItemCode,
                  item.itemName  as ItemName,
                  uom.uomCode  as UomCode,
                  0 as BIZTClassIsRequired ,
                   bizclass.BIZTRANSACTIONCLASSCODE as BIZTransactionClassCode,
bizclass.BIZTRANSACTIONCLASSNAME as BIZTransactionClassName,
sum(case when  ISNULL(tms.SCHEDULEQUANTITY,0) =0 then   detail.TRANSACTIONACTUALQUANTITY else  ISNULL(tms.SCHEDULEQUANTITY,0) end)   as Quantity,
MAX(detail.rate) as Rate,
sum(case when  isnull(tms.SCHEDULEQUANTITY,0) =0 then detail.TRANSACTIONACTUALQUANTITY else ISNULL(tms.SCHEDULEQUANTITY,0)  end) * MAX(detail.rate) as SaleValue,
SUM(d.TRANSACTIONACTUALQUANTITY) as ADJQuantity,
SUM(d.TRANSACTIONACTUALQUANTITY) *MAX(d.rate) as ADJValue,
max(d.REMARKS) as Remarks,
(SUM(d.TRANSACTIONACTUALQUANTITY) *MAX(d.rate))/NULLIF(sum(case when  isnull(tms.SCHEDULEQUANTITY,0) =0 then detail.TRANSACTIONACTUALQUANTITY else ISNULL(tms.SCHEDULEQUANTITY,0)  end) * MAX(detail.rate), 0) *100 as SalePercent,
sum(case when  ISNULL(tms.SCHEDULEQUANTITY,0) =0 then   detail.TRANSACTIONACTUALQUANTITY else  ISNULL(tms.SCHEDULEQUANTITY,0) end) - (SUM(d.TRANSACTIONACTUALQUANTITY)) as Pending,
MAX(adj.DOCUMENTNUMBER ) as ADJDocumentNumber,
MAX(adj.documentdate) as ADJDocumentDate,
MAX(p.DOCUMENTNUMBER ) as DocumentNumber,
MAX(p.documentdate) as DocumentDate
from
              TMMHead head,TMMDetail detail
              left outer join TMMSCHEDULE tms on (tms.DOCUMENTDETAILID =detail.DOCUMENTDETAILID )
              left outer join TPENDINGALLOCATION p on (p.OBJECTHEADERID =detail .DOCUMENTID and p.OBJECTID =detail.DOCUMENTDETAILID )
              left outer join TPENDINGALLOCATION adj on(adj.PREALLOTEDALLOCATIONID = p.ALLOTEDALLOCATIONID )
              left outer join TMMDETAIL d on (d.DOCUMENTDETAILID =adj.OBJECTID and d.DOCUMENTID =adj.OBJECTHEADERID ),
              MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MParty party,MUOM uom
        where 1=1
        and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
        and  biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
        and  head.DocumentId=detail.DocumentId
        and  detail.ItemId=item.ItemId
        and head.PartyId=party.PartyId
        and head.status in (0,1)
        and   detail.TransactionUOMId =uom.uomId 


";

                }
                else
                {

                    // Uses the same FROM and WHERE as the detail query, so the same filters apply.
                    // It counts non-null item ids over the joined rows; no grouping is added in
                    // this mode.
                    sql = @"
Select
count(item.itemId) as ItemId
from
              TMMHead head,TMMDetail detail
              left outer join TMMSCHEDULE tms on (tms.DOCUMENTDETAILID =detail.DOCUMENTDETAILID )
              left outer join TPENDINGALLOCATION p on (p.OBJECTHEADERID =detail .DOCUMENTID and p.OBJECTID =detail.DOCUMENTDETAILID )
              left outer join TPENDINGALLOCATION adj on(adj.PREALLOTEDALLOCATIONID = p.ALLOTEDALLOCATIONID )
              left outer join TMMDETAIL d on (d.DOCUMENTDETAILID =adj.OBJECTID and d.DOCUMENTID =adj.OBJECTHEADERID ),
              MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MParty party,MUOM uom
        where 1=1
        and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
        and  biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
        and  head.DocumentId=detail.DocumentId
        and  detail.ItemId=item.ItemId
        and head.PartyId=party.PartyId
        and head.status in (0,1)
        and   detail.TransactionUOMId =uom.uomId 

";

                }

                // Criteria are applied twice, first from the request and then from the logged-in
                // user's criteria. Both sets are added before GROUP BY so they stay inside the
                // WHERE clause.
                sql = ApplySalesVsActualReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplySalesVsActualReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (!Iscount)
                {
                    // Grouping and ordering are appended only in detail mode. They must come after
                    // every criteria clause, since nothing can be added to the WHERE once GROUP BY
                    // follows.
                    sql = sql + @"group by party.partyId, party.partyCode, party.partyName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME
";
                    sql = sql + @"order by bizclass.BIZTRANSACTIONCLASSCODE,party.partyCode,item.itemCode
";

                }


                // The names are paired with Params by position. The order here must match the
                // order of pFromDate, pToDate and strOUID in the next line.
                string[] SqlParams = new string[] { "periodfromdate", "periodtodate", "ouid" };
                object[] Params = new object[] { pFromDate, pToDate, strOUID};

                sql = commonfunction.ChangedByNamedParam(sql, SqlParams, Params);




                if (!Iscount)
                {
                    // The data object receives the offset and page size for paging, and is
                    // committed before the rows are returned.
                    var dataList = FDALObject.ExceuteSelectQuery<SalesVsActualReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                    FDALObject.Commit();
                    return dataList;
                }
                else
                {
                    List<SalesVsActualReportDTO> DummyList = new List<SalesVsActualReportDTO>();
                    SalesVsActualReportDTO DummyDTO = new SalesVsActualReportDTO();
                    // The count is wrapped in a placeholder DTO so both modes share the same
                    // return type.
                    int iCount = FDALObject.TotalCountSql(sql, LoginDTO, true);
                    DummyDTO.NumberOfRecords = iCount;
                    DummyList.Add(DummyDTO);
                    FDALObject.Commit();
                    return DummyList;
                }
            }
            catch (Exception ex)
            {
                // Rollback runs only if the data object was created before the failure.
                if (FDALObject != null)
                    FDALObject.Rollback();
                throw ex;
            }
            finally
            {
                commonfunction = null; FDALObject = null;
            }
        }

        /// <summary>
        /// Maps criteria field names onto the report's column expressions and returns the SQL with
        /// the matching conditions applied. A null CriteriaDTO returns the SQL unchanged, which
        /// covers users who have no UserCriteriaDTO.
        /// </summary>
        public string ApplySalesVsActualReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunction = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {



                    // Each row pairs a criteria field name with the SQL expression it filters.
                    // PeriodFromDate and PeriodToDate both map to head.DocumentDate, so the two
                    // bounds constrain the same column.
                    string[,] SqlFeilds = {
                                              {    "OUId",          "head.OUId"},
                                              { "PartyBranchId",         "head.partybranchid"},
                                              { "PartyId",               "head.PartyId"},
                                              { "PeriodFromDate",        "head.DocumentDate"},
                                              { "PeriodToDate",          "head.DocumentDate"},
                                              { "BIZTransactionClassId", "biztype.BIZTransactionClassId"},
                                              { "BIZTransactionSubClassId", "biztype.BIZTransactionSubClassId"},
                                              { "BIZTransactionId", "biztype.BIZTransactionId"},
                                              { "BIZTransactionTypeId", "biztype.BIZTRANSACTIONTYPEID"},
                                              { "ItemId",          "detail.ItemId"}

                                          };
                    // The aliases on the right (head, biztype, detail) must exist in the query
                    // passed in; both the detail and count queries define them.
                    sql = commonfunction.ApplyCriteria(sql, SqlFeilds, CriteriaDTO, LoginDTO);

                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonfunction = null;
            }
        }
        #endregion
    }
}
