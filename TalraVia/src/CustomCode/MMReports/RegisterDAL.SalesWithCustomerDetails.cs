/*
 * Builds and runs a raw SQL report of posted sales documents with their customer, in a per-line
 * "detailed" form (Type 0) or a per-document "summary" form, or counts the matching rows instead.
 * GETSalesWithCustomerDetailsReport reads period, unit and sort values from the first criteria
 * section, then picks one of four query texts. It passes that text through
 * ApplySalesWithCustomerDetailsReport twice, first with the request's criteria and then with the
 * user's own criteria. Only after that does it append ORDER BY, substitute the named values and
 * execute. Paging by FirstNumber and MaxResult applies only to the list mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.CustomCode.MMReports;
using TalraVia.DTO.MMReports;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        #region Sales With Customer Details Register
        /// <summary>
        /// In count mode (Iscount true) it returns a one-element list whose single DTO carries only
        /// NumberOfRecords, and FirstNumber and MaxResult are ignored.
        /// </summary>
        public List<SalesWithCustomerDetailsReportDTO> GETSalesWithCustomerDetailsReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // Stays null until after criteria parsing, so the catch block can tell whether there
            // is a session to roll back.
            IGenericLazyLoadingFrameDAL IGenericLazyLoading = null;
            try
            {
                string sql = " ";
                string FromDate = "";
                string ToDate = "";
                // Defaults used when the matching criterion is absent: OUId "-1" and OrderBy "0",
                // which selects ascending sort.
                string OUId = "-1";
                string OrderBy = "0";

                // A null criteria object is rejected up front, because the loop below dereferences
                // SectionCriteriaList[0] without further checks.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section is scanned and field names are compared
                // case-insensitively. If a name occurs twice, the later value wins because each
                // match overwrites the variable.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // Date criteria arrive as epoch numbers and are converted through
                        // FromEpoch into dd/MMM/yyyy text for later substitution.
                        FromDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        ToDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "orderby".ToLower())
                    {
                        OrderBy = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                IGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);

                // When no to-date criterion was given, a far-future date is supplied so the period
                // bound still has a value.
                if (ToDate == "")
                    ToDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");

                if (Iscount == false)
                {
                    if (Type == 0)//detailed
                    {
                        // In each line amount, the two transaction class ids set the sign: rows of
                        // the first class keep their sign, rows of the second are negated. Any
                        // other class yields null. BillValue is emitted only on slno 1, so a
                        // three-line bill of 500 shows 500, 0, 0 and summing the column counts the
                        // bill once.
                        sql = @"select
            g.ORGANIZATIONUNITNAME as OUName ,
            A.DOCUMENTid as DocumentId,
            A.DOCUMENTDATE as DocumentDate,
            A.DOCUMENTNUMBER as DocumentNumber,
            case when a.CONTACTID = -1 then  case when  A.OPENNAME='' then e.partycode else '' end else d.name end   Code,
            case when a.CONTACTID = -1 then  case when  A.OPENNAME='' then e.partyname else a.OPENNAME end else 
            d.salutation +' ' + d.firstname end   Name,
            b.slno as SlNo,  
             f.itemid as ItemId, 
            f.itemcode as ItemCode, 
            f.itemname as ItemName,
            case BIZTRANSACTIONCLASSID when -1799999904 then  b.TRANSACTIONACTUALQUANTITY 
            when -1799999903 then b.TRANSACTIONACTUALQUANTITY  *-1 end   Qty,
            case BIZTRANSACTIONCLASSID when -1799999904 then (b.ITEMBASICVALUE-b.ITEMMINUS) 
            when -1799999903 then (b.ITEMBASICVALUE-b.ITEMMINUS)*-1 end ItemValue ,
            case BIZTRANSACTIONCLASSID when -1799999904 then  b.BILLVALUEDETAIL 
            when -1799999903 then b.BILLVALUEDETAIL  *-1 end   ItemValuewithTax,
           case when b.slno=1 then 
             case BIZTRANSACTIONCLASSID when -1799999904 then  a.BILLVALUE 
            when -1799999903 then a.BILLVALUE   *-1 end  else 0 end   BillValue  ,
u.uomcode as UOMCode
        from
           TMMHEAD A,
           TMMDETAIL B,
           MBIZTRANSACTIONTYPE C,
           MCONTACT D,
           MPARTY E,
           MITEM F,
           MORGANIZATIONUNIT g,muom u
       where
                a.documentid= b.documentid
           and  a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
           and  b.itemid= f.itemid
           and  a.CONTACTID = d.CONTACTID
           and  a.PARTYID = e.PARTYID
           and  a.ouid= g.OUID 
and b.transactionuomid=u.uomid
           and a.STATUS  in (0,1)
";

                    }
                    else//summary
                    {
                        // Works from head totals (TOTALITEMBASICVALUE, BILLVALUE, totalquantity)
                        // instead of detail lines, so each document gives one row, with the same
                        // sign rule by class id.
                        sql = @"select 
             g.ORGANIZATIONUNITNAME as OUName, 
             A.DOCUMENTDATE as DocumentDate, 
             A.DOCUMENTNUMBER as DocumentNumber, 
             case when a.CONTACTID = -1 then  case when  A.OPENNAME='' then e.partycode else '' end else d.name end   Code, 
             case when a.CONTACTID = -1 then  case when  A.OPENNAME='' then e.partyname else a.OPENNAME end else  
             d.salutation +' ' + d.firstname end   Name, 
             case BIZTRANSACTIONCLASSID when -1799999904 then (a.TOTALITEMBASICVALUE)  
             when -1799999903 then (a.TotalitemBASICVALUE)*-1 end ItemValue ,  
              case BIZTRANSACTIONCLASSID when -1799999904 then  a.BILLVALUE  
             when -1799999903 then a.BILLVALUE   *-1 end  BillValue ,
case BIZTRANSACTIONCLASSID when -1799999904 then  a.totalquantity  
             when -1799999903 then a.totalquantity   *-1 end  Qty
         from 
            TMMHEAD A,  
            MBIZTRANSACTIONTYPE C, 
            MCONTACT D, 
            MPARTY E, 
            MORGANIZATIONUNIT g 
         where 
                  a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID 
            and  a.CONTACTID = d.CONTACTID 
            and  a.PARTYID = e.PARTYID 
            and  a.ouid= g.OUID  
            and a.STATUS  in (0,1) 
";
                    }
                }
                else
                {
                    if (Type == 0)//detailed
                    {

                        // Mirrors the detailed query's joins and status filter without selecting
                        // columns, so criteria appended later narrow both in the same way.
                        sql = @"select
            count(a.documentid) as DocumentId
             from
           TMMHEAD A,
           TMMDETAIL B,
           MBIZTRANSACTIONTYPE C,
           MCONTACT D,
           MPARTY E,
           MITEM F,
           MORGANIZATIONUNIT g
       where
                a.documentid= b.documentid
           and  a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
           and  b.itemid= f.itemid
           and  a.CONTACTID = d.CONTACTID
           and  a.PARTYID = e.PARTYID
           and  a.ouid= g.OUID 
           and a.STATUS  in (0,1)
";
                    }
                    else //summary
                    {

                        sql = @"select 
        count(a.documentid) as DocumentId
          from 
            TMMHEAD A,  
            MBIZTRANSACTIONTYPE C, 
            MCONTACT D, 
            MPARTY E, 
            MORGANIZATIONUNIT g 
         where 
                  a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID 
            and  a.CONTACTID = d.CONTACTID 
            and  a.PARTYID = e.PARTYID 
            and  a.ouid= g.OUID  
            and a.STATUS  in (0,1) 
";
                    }


                }
                // Request criteria are applied first and the logged-in user's own criteria second.
                // Both append to the WHERE text, which is why ORDER BY is only added afterwards.
                sql = ApplySalesWithCustomerDetailsReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplySalesWithCustomerDetailsReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Count queries get no ORDER BY, since sorting has no effect on a count.
                if (Iscount == false)
                {
                    // OrderBy "0" sorts ascending by unit, date and number, with the detailed form
                    // also sorting by slno. Any other value, for example "1", sorts by
                    // DOCUMENTNUMBER descending in both forms.
                    if (OrderBy == "0")
                    {
                        if (Type == 0)
                        {
                            sql = sql + @"order by a.ouid, a.documentdate ,a.DOCUMENTNUMBER ,b.slno
";

                        }
                        else
                        {
                            sql = sql + @"order by a.ouid, a.documentdate ,a.DOCUMENTNUMBER
";

                        }
                    }
                    else
                    {
                        if (Type == 0)
                        {
                            sql = sql + @"order by  a.DOCUMENTNUMBER desc
";

                        }
                        else
                        {
                            sql = sql + @"order by  a.DOCUMENTNUMBER desc
";

                        }
                    }
                }

                // These three arrays are index-aligned: names[i] is paired with values[i].
                string[] names = { "periodfromdate", "periodtodate", "ouid" };
                object[] values = { FromDate, ToDate, OUId };

                // Hands the names and their values to ChangedByNamedParam to be resolved in the
                // final text. Placeholders for them may come from the criteria applied above.
                sql = CommonFunction.ChangedByNamedParam(sql, names, values);

                if (Iscount == false)
                {
                    // Runs the query through the lazy-loading session with paging, then commits
                    // before returning the list.
                    List<SalesWithCustomerDetailsReportDTO> objectDTOList = IGenericLazyLoading.ExceuteSelectQuery<SalesWithCustomerDetailsReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                    IGenericLazyLoading.Commit();
                    return objectDTOList;
                }
                else
                {
                    List<SalesWithCustomerDetailsReportDTO> objectDTOList = new List<SalesWithCustomerDetailsReportDTO>();
                    var costSheetDTO = new SalesWithCustomerDetailsReportDTO();
                    // TotalCountSql evaluates the count query, and its result is wrapped in an
                    // otherwise empty DTO so both modes share one return type.
                    int NumberOfRecords = IGenericLazyLoading.TotalCountSql(sql, LoginDTO, true);
                    costSheetDTO.NumberOfRecords = NumberOfRecords;
                    objectDTOList.Add(costSheetDTO);
                    IGenericLazyLoading.Commit();
                    return objectDTOList;
                }

            }
            catch (Exception Ex)
            {
                // Rolls back only when the session was created. Failures during criteria parsing
                // happen before that, so there is nothing to undo.
                if (IGenericLazyLoading != null)
                    IGenericLazyLoading.Rollback();
                throw Ex;
            }
            finally
            {
                // Drops both references on every exit path, including after a rethrow.
                CommonFunction = null;
                IGenericLazyLoading = null;
            }
        }
        /// <summary>
        /// Appends filters for a criteria object to the given SQL text and returns the new text. A
        /// null criteria object returns the text unchanged.
        /// </summary>
        public string ApplySalesWithCustomerDetailsReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criterion field name with the column it filters. The
                    // aliases a, b and c must exist in the query. b.itemid refers to the detail
                    // table alias, which only the detailed queries declare.
                    string[,] Attribute = {{"OUId","a.ouid"},
    {"PeriodFromDate","a.DOCUMENTDATE"},
    {"PeriodToDate","a.DOCUMENTDATE"},
    {"DocumentId","a.documentid"},
{"BIZTransactionTypeId","a.BIZTRANSACTIONTYPEID"},
{"BIZTransactionClassId","c.BIZTransactionClassId"},
{"BIZTransactionSubClassId","c.BIZTransactionSubClassId"},
{"BIZTransactionId","c.BIZTransactionId"},
    {"ItemId","b.itemid"},
    {"PartyId","a.PARTYID"},
    {"ContactId","a.ContactId"}
};

                    // ApplyCriteria receives the text, this mapping, the criteria and the login,
                    // and its returned text replaces sql.
                    sql = CommonFunction.ApplyCriteria(sql, Attribute, CriteriaDTO, LoginDTO);
                }

                return sql;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {

                CommonFunction = null;
            }
        }
        #endregion
    }
}
