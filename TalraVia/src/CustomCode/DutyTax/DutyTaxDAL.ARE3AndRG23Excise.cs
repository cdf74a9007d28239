/*
 * Builds and runs two excise reports as raw SQL through the framework's NHibernate data access
 * layer. The ARE3 path joins document header, detail, item, SKU, duty tax, party and
 * transaction-type tables in one statement. It narrows that statement through
 * ApplyARE3RegisterReport and returns either a page of rows or one row that carries a total count.
 * The RG23 path reads the period dates and OU ids from the criteria and copies the period's
 * excise-register rows into a session temp table. In the same session it then queries that table
 * for running duty balances and an opening position from the excise tables, filtered through
 * ApplyRG23ExciseReport. Both report methods apply criteria twice, first from the request and then
 * from LoginDTO.UserCriteriaDTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.DutyTariff;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// Get ARE3RegisterReport List
        /// </summary>
        public List<ARE3RegisterReportDTO> GetARE3RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // This query needs no temp table, so a plain DAL is enough and there is no shared
            // session to commit or roll back.
            IGenericFrameDAL GenericFrameworkDAL = new GenericNhibernateFrameDAL();
            try
            {
                string sql = "";
                // The seven tables are joined with comma syntax and equality conditions in the
                // WHERE clause. A detail line that lacks a matching vdutytax row, item, SKU, party
                // or transaction type is therefore dropped, not shown with blanks. CT3Number is
                // always an empty string, and RewareHousingDate repeats the header DocumentDate.
                // The text ends on a WHERE condition with no ORDER BY, which leaves the clause
                // open for the criteria steps that follow.
                sql = @"Select 
               a.ExciseRegisterlastno as ExciseRegisterLastNo,
               a.DocumentDate as DocumentDate,
               a.documentnumber as DocumentNumber,
               b.itemid as ItemId,
               b.skuid as SKUId,
               i.itemcode as ItemCode,
               i.itemname as ItemName,
               b.productdescription as ProductDescription ,
               s.skucode as SKUCode,s.skuname as SKUName,
               b.transactionquantity as TransactionQuantity,
               b.itembasicvalue as ItemBasicValue,
               vd.dutybedamount as BEDAmount,
               vd.dutycessamount as CessAmount,
               vd.dutyhedamount as HEDAmount,
               p.Partyname as PartyName,
               a.remarks as Remarks ,
               '' as CT3Number,
               a.DocumentDate  as RewareHousingDate
            from
                tmmhead a, 
                tmmdetail b, 
                mitem i,  
                msku s, 
                vdutytax vd, 
                Mparty P, 
                mbiztransactiontype bt 
            where  
                a.documentid=b.documentid 
                and a.biztransactiontypeid = bt.biztransactiontypeid 
                and b.itemid=i.itemid 
                and b.skuid=s.skuid 
                and b.documentid=vd.documentid 
                and b.documentdetailid=vd.documentdetailid  
                and a.partyid=p.partyid
";

                // The request's criteria are applied first, then those stored on the login. Both
                // go through the same field map, so a user-level OUId restriction works on the
                // same a.OUId column that the request may already filter.
                sql = ApplyARE3RegisterReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplyARE3RegisterReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    // FirstNumber and MaxResult page the filtered result; the same text without
                    // paging feeds the count branch.
                    return GenericFrameworkDAL.ExceuteSelectQuery<ARE3RegisterReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<ARE3RegisterReportDTO> TList = new List<ARE3RegisterReportDTO>();
                    ARE3RegisterReportDTO TEntity = new ARE3RegisterReportDTO();
                    // The count runs on the fully filtered text, so it matches the total that the
                    // paged call would return over all pages.
                    long TCount = GenericFrameworkDAL.TotalCountSql(sql, LoginDTO, false);
                    // Only NumberOfRecords is set on this single DTO; every other field keeps its
                    // default value.
                    TEntity.NumberOfRecords = TCount;
                    TList.Add(TEntity);
                    return TList;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameworkDAL = null;
            }
        }

        /// <summary>
        ///  Apply Criteria
        /// </summary>
        public string ApplyARE3RegisterReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object returns the SQL unchanged, so a login with no user
                // criteria passes through the second call without effect.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters. Both period
                    // bounds point at a.DocumentDate, and both document-id bounds point at
                    // a.DocumentId, so each from/to pair works on a single column. The bt entries
                    // are the reason mbiztransactiontype is joined in the main query.
                    // ExciseRegisterId filters the header table, while DetailExciseRegisterId
                    // filters the detail line.
                    string[,] FieldsName = 
                {
                    { "PeriodFromDate", "a.DocumentDate" }, 
                    { "PeriodToDate", "a.DocumentDate" }, 
                    { "FromDocumentId", "a.DocumentId" }, 
                    { "ToDocumentId", "a.DocumentId" }, 
                    { "BIZTransactionClassId","bt.BIZTransactionClassId" },
                    { "BIZTransactionSubClassId","bt.BIZTransactionSubClassId" },
                    { "BIZTransactionId","bt.BIZTransactionId" },
                    { "BIZTransactionTypeId", "a.BIZTRANSACTIONTYPEID" }, 
                    { "DutyTransactionTypeId", "a.DUTYTRANSACTIONTYPEID" },
                    { "PartyId", "a.PartyId" }, 
                    { "ItemId", "b.ItemId" }, { "SKUId", "b.SKUId" }, 
                    { "ExciseRegisterId", "a.exciseregisterid" }, 
                    { "DetailExciseRegisterId", "b.exciseregisterid" }, 
                    { "OUId", "a.OUId" }, 
                     };
                    // The caller must use the returned text, because the SQL string passed in is
                    // not modified in place.
                    sql = CommonFunction.ApplyCriteria(sql, FieldsName, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex) { throw ex; }
            finally { CommonFunction = null; }
        }

        /// <summary>
        /// Get RG23ExciseReport List
        /// </summary>
        public List<RG23ExciseReportDTO> GetRG23ExciseReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Used here for the epoch-to-date conversion and for filling the colon markers in both
            // SQL texts.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // This DAL is created only after both SQL texts are built. The catch block's null
            // check then tells whether a session exists that needs a rollback.
            IGenericLazyLoadingFrameDAL GenericFrameworkDAL = null;

            try
            {
                string sql = "";
                string sqlop = "";
                string ouid = "";
                string periodfromdate = "";
                string periodtodate = "";
                // Stays empty and is passed as the replacefilter value.
                string replace = "";
                // Collects one " and ia.ouid in(...)" clause for each OUId attribute met. The
                // clause ends up inside the opening-balance subquery over texcise.
                string excisereplace = "";

                if (CriteriaDTO != null)
                {
                    // Only the first section's attribute list is scanned. Field names are compared
                    // after lowercasing, so "periodfromdate" and "PERIODFROMDATE" match alike.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodFromDate".ToLower())
                        {
                            // Dates are rendered as yyyy/MM/dd text in the invariant culture and
                            // placed between quotes inside the SQL. If a date criterion is absent, the
                            // value stays empty and the comparison runs against an empty string.
                            periodfromdate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                        {
                            // The end date goes through the same epoch conversion and yyyy/MM/dd
                            // format, so both bounds compare in the same text form.
                            periodtodate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "OUId".ToLower())
                        {
                            ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            long parsedOUId;
                            // The OU value may hold several ids separated by commas. Each piece is
                            // trimmed and kept only if it parses as a long. For example, " 12, 7
                            // ,x" becomes "12,7", and the clause reads " and  ia.ouid in(12,7)".
                            // parsedOUId only receives the TryParse output.
                            ouid = string.Join(",", ouid.Split(',').Select(x => x.Trim()).Where(x => long.TryParse(x, out parsedOUId)));
                            // This clause limits only the texcise opening-balance subquery. The
                            // report rows themselves are filtered by OU later, through the r.OUId
                            // mapping in ApplyRG23ExciseReport.
                            excisereplace += " and  ia.ouid in(" + ouid + ")";
                        }
                    }
                }
                else
                {
                    // Unlike the ARE3 report, a null criteria object is an error here, because
                    // both queries are built around the period dates read from it.
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(ExceptionMessages.UNID0141);
                }

                if (!Count)
                {
                    // Copies the period's rows from vexciseregister into the local temp table
                    // #tempexciseregister. It keeps ids such as exciseregisterid, Registertypeid
                    // and dutytariffid, which the output query does not return but which its
                    // running totals and criteria filter on.
                    sql = @"Select 
                 r.row,
                 r.ouid,
                 r.documentid,
                 r.documentnumber,
                 r.documentdate,
                 r.Partycode,
                 r.Partyname,
                 r.EXCISEDIVISION,
                 r.EXCISERANGE,
                 r.EXCISECODENUMBER,
                 r.referencenumber,
                 r.referencedate,
                 r.dutypaidbillnumber,
                 r.dutypaidbilldate,
                 r.dutypaidpartybranchid,
                 r.biztransactiontypename,
                 r.Registertypeid,
                 r.registertypecode,
                 r.registertypename,
                 r.exciseregisterid,
                 r.exciseregistername,
                 r.exciseregisterlastno,
                 r.exciseregisterpageno,
                 --dutycategorycode,regtype,exallostatus

                 --part1slno,part2slno,
                 r.dutytariffid,
                 r.dutytariffcode, r.dutytariffname,
                 r.stockposttype,    -- >0--in 1 out
                 (r.dutybedamount) dutybedamount,
                 (r.dutyaedamount) dutyaedamount,
                 (r.dutysedamount) dutysedamount,
                 (r.dutycessamount) dutycessamount,
                 (r.dutyhedamount) dutyhedamount,
                 (r.dutysertaxamount) dutysertaxamount

                into
                  #tempexciseregister

                from
                 vexciseregister R
                where
                  1=1
               --Filters
               and r.documentdate between ':periodfromdate' and ':periodtodate'
";
                    // For each temp row, the cross apply sums the duties of every row in the same
                    // register whose row number is up to and including this one; stockposttype 0
                    // adds and any other value subtracts. The te subquery nets the texcise detail
                    // dated on or before the period start, counting types 0 and 3 as negative and
                    // all others as positive. Closing is te plus the running sum, and opening
                    // undoes this row's amount. Example: te BED 100; row 1, type 0, BED 30 gives
                    // closing 130, opening 100; row 2, type 1, BED 10 gives running 20, closing
                    // 120, opening 130.
                    sqlop = @"Select  
               r.row as Row,
               r.ouid as OUId,
               r.documentid as DocumentId,
               r.documentnumber as DocumentNumber,
               r.documentdate as DocumentDate,
               r.Partycode as PartyCode,
               r.Partyname as PartyName,
               r.EXCISEDIVISION as ExciseDivision,
               r.EXCISERANGE as ExciseRange,
               r.EXCISECODENUMBER as ExciseCodeNumber,
               r.referencenumber as ReferenceNumber,
               r.referencedate as ReferenceDate,
               r.dutypaidbillnumber as DutyPaidBillNumber,
               r.dutypaidbilldate as DutyPaidBillDate,
               r.dutypaidpartybranchid as DutyPaidPartyBranchId,
               r.biztransactiontypename as BIZTransactionTypeName,
               r.registertypecode as RegisterTypeCode,
               r.registertypename as RegisterTypeName,
               r.exciseregistername as ExciseRegisterName,
               r.exciseregisterlastno as ExciseRegisterLastNo,
               r.exciseregisterpageno as ExciseRegisterPageNo,
               --dutycategorycode,regtype,exallostatus
               --part1slno,part2slno,
               r.dutytariffcode as DutyTariffCode, r.dutytariffname as DutyTariffName,
               r.stockposttype as StockPostType,    -- >0--in 1 out 

              --Opening   --Opening
               case r.stockposttype   when 0 then (isnull((te.bedamount),0) + (cl.cumdutybedamount)) -  (r.dutybedamount)
                             when 1 then (isnull((te.bedamount),0) + (cl.cumdutybedamount)) +  (r.dutybedamount)  end OpeningBEDAmount ,
               case r.stockposttype   when 0 then (isnull((te.aedamount),0) + (cl.cumdutyaedamount)) -  (r.dutyaedamount)
                             when 1 then (isnull((te.aedamount),0) + (cl.cumdutyaedamount)) +  (r.dutyaedamount)  end OpeningAEDAmount ,
               case r.stockposttype   when 0 then (isnull((te.cessamount),0) + (cl.cumdutycessamount)) -  (r.dutycessamount)
                             when 1 then (isnull((te.cessamount),0) + (cl.cumdutycessamount)) +  (r.dutycessamount)  end OpeningCESSAmount ,
               case r.stockposttype   when 0 then (isnull((te.hecessamount),0) + (cl.cumdutyhecessamount)) -  (r.dutyhedamount)
                             when 1 then (isnull((te.hecessamount),0) + (cl.cumdutyhecessamount)) +  (r.dutyhedamount)  end OpeningHEDCESSAmount ,

              --Debit and Credit Value -- Debit and Credit
               (r.dutybedamount) DutyBEDAmount,
               (r.dutyaedamount) DutyAEDAmount,
               (r.dutysedamount) DutySEDAmount,
               (r.dutycessamount) DutyCESSAmount,
               (r.dutyhedamount) DutyHEDAmount,
               (r.dutysertaxamount) DutySerTaxamount,

               --Closing -- Closing

               isnull((te.bedamount),0) + (cl.cumdutybedamount) ClosingBEDAmount ,
               isnull((te.aedamount),0) + (cl.cumdutyaedamount) ClosingAEDAmount ,
               isnull((te.cessamount),0) + (cl.cumdutycessamount) ClosingCessAmount,
               isnull((te.hecessamount),0) + (cl.cumdutyhecessamount) ClosingHECESSAmount,
               isnull((te.stamount),0) + (cl.cumsertaxamount) ClosingSerTaxAmount

              from
               #tempexciseregister R
               cross apply (select 
                         sum(p.dutybedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutybedamount, 
                         sum(p.dutyaedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutyaedamount ,
                         sum(p.dutysedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutysedamount  ,
                         sum(p.dutycessamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutycessamount ,
                         sum(p.dutyhedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutyhecessamount  ,
                         sum(p.dutysertaxamount * case p.stockposttype  when 0 then  1  else   -1   end) cumsertaxamount 
                        from
                           #tempexciseregister p
                          where
                           p.row <=r.row and p.exciseregisterid=r.exciseregisterid
                    ) cl
               left outer join
                (select
                    ib.exciseregisterid,
                    --credit-debit-topay+adjusted
                    sum(case when ib.type in(0,3) then -1 else 1 end * ib.bedamount) bedamount ,   --debit and topay -ve and credit and adjust +ve
                    sum(case when ib.type in(0,3) then -1 else 1 end * ib.aedamount) aedamount ,   
                    sum(case when ib.type in(0,3) then -1 else 1 end * ib.cessamount) cessamount ,   
                    sum(case when ib.type in(0,3) then -1 else 1 end * ib.hecessamount) hecessamount ,   
                    sum(case when ib.type in(0,3) then -1 else 1 end * ib.miscamount) miscamount ,   
                    sum(case when ib.type in(0,3) then -1 else 1 end * ib.stamount) stamount  
                    from
                       texcise ia, texcisedetail ib
                    where
                      ia.exciseid=ib.exciseid
                     and ia.excisedate <=':periodfromdate'
                    :excisereplace
                    group by
                      ib.exciseregisterid ) te on (r.exciseregisterid=te.exciseregisterid) 
                  where
                    1=1
                   --filters
                   and r.documentdate between ':periodfromdate' and ':periodtodate'
";
                }
                else
                {
                    // The count path builds the same temp table, so the count covers exactly the
                    // rows that the list path would page through.
                    sql = @"Select 
                 r.row,
                 r.ouid,
                 r.documentid,
                 r.documentnumber,
                 r.documentdate,
                 r.Partycode,
                 r.Partyname,
                 r.EXCISEDIVISION,
                 r.EXCISERANGE,
                 r.EXCISECODENUMBER,
                 r.referencenumber,
                 r.referencedate,
                 r.dutypaidbillnumber,
                 r.dutypaidbilldate,
                 r.dutypaidpartybranchid,
                 r.biztransactiontypename,
                 r.Registertypeid,
                 r.registertypecode,
                 r.registertypename,
                 r.exciseregisterid,
                 r.exciseregistername,
                 r.exciseregisterlastno,
                 r.exciseregisterpageno,
                 --dutycategorycode,regtype,exallostatus

                 --part1slno,part2slno,
                 r.dutytariffid,
                 r.dutytariffcode, r.dutytariffname,
                 r.stockposttype,    -- >0--in 1 out
                 (r.dutybedamount) dutybedamount,
                 (r.dutyaedamount) dutyaedamount,
                 (r.dutysedamount) dutysedamount,
                 (r.dutycessamount) dutycessamount,
                 (r.dutyhedamount) dutyhedamount,
                 (r.dutysertaxamount) dutysertaxamount

                into
                  #tempexciseregister

                from
                 vexciseregister R
                where
                  1=1
               --Filters
               and r.documentdate between ':periodfromdate' and ':periodtodate'
";
                    // The cross apply aggregates without GROUP BY, so it yields one row for each
                    // r. The grouped te subquery matches at most one row per register. The count
                    // therefore equals the number of temp rows in range that pass the criteria.
                    sqlop = @"select
           count(*)
              from
                #tempexciseregister R
                cross apply (select 
                          sum(p.dutybedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutybedamount, 
                          sum(p.dutyaedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutyaedamount ,
                          sum(p.dutysedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutysedamount  ,
                          sum(p.dutycessamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutycessamount ,
                          sum(p.dutyhedamount * case p.stockposttype  when 0 then  1  else   -1   end) cumdutyhecessamount  ,
                          sum(p.dutysertaxamount * case p.stockposttype  when 0 then  1  else   -1   end) cumsertaxamount 
                         from
                            #tempexciseregister p
                           where
                            p.row <=r.row and p.exciseregisterid=r.exciseregisterid
                     ) cl
                left outer join
                 (select
                     ib.exciseregisterid,
                     --credit-debit-topay+adjusted
                     sum(case when ib.type in(0,3) then -1 else 1 end * ib.bedamount) bedamount ,   --debit and topay -ve and credit and adjust +ve
                     sum(case when ib.type in(0,3) then -1 else 1 end * ib.aedamount) aedamount ,   
                     sum(case when ib.type in(0,3) then -1 else 1 end * ib.cessamount) cessamount ,   
                     sum(case when ib.type in(0,3) then -1 else 1 end * ib.hecessamount) hecessamount ,   
                     sum(case when ib.type in(0,3) then -1 else 1 end * ib.miscamount) miscamount ,   
                     sum(case when ib.type in(0,3) then -1 else 1 end * ib.stamount) stamount  
                     from
                        texcise ia, texcisedetail ib
                     where
                       ia.exciseid=ib.exciseid
                      and ia.excisedate <=':periodfromdate'
                     :excisereplace
                     group by
                       ib.exciseregisterid ) te on (r.exciseregisterid=te.exciseregisterid) 
                   where
                     1=1
                    --filters
                    and r.documentdate between ':periodfromdate' and ':periodtodate'
";
                }

                // The names line up with the colon markers in both SQL texts; replacefilter
                // carries the empty replace value.
                string[] ParamNames = new string[] { "periodfromdate", "periodtodate", "replacefilter", "excisereplace" };
                object[] ParamValues = new object[] { periodfromdate, periodtodate, replace, excisereplace };
                // Only the temp-table text is filled here. sqlop is filled later with the same
                // arrays, so both texts share the same dates and OU clause.
                sql = CommonFunction.ChangedByNamedParam(sql, ParamNames, ParamValues);

                // A lazy-loading DAL keeps one session open across the calls that follow.
                // #tempexciseregister is a local temp table, visible only to the connection that
                // created it, so the output query must run through the SameSession methods on this
                // same object.
                GenericFrameworkDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Creates and fills the temp table; this must run before sqlop, which reads from
                // it.
                GenericFrameworkDAL.ExceuteQuery(sql, LoginDTO);

                sqlop = CommonFunction.ChangedByNamedParam(sqlop, ParamNames, ParamValues);
                // The criteria filter only the output rows. The running sums in the cross apply
                // still cover the whole temp table, so a row hidden by, say, a document-id range
                // still counts in the balances of later rows in its register.
                sqlop = ApplyRG23ExciseReport(sqlop, CriteriaDTO, LoginDTO);
                sqlop = ApplyRG23ExciseReport(sqlop, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (Count == false)
                {
                    // The ORDER BY is added after both criteria calls, so the ordering by
                    // temp-table row comes last in the query text. The count query gets no
                    // ordering.
                    sqlop += "order by ";
                    sqlop += "r.row\r\n";
                }
                if (Count == false)
                {
                    List<RG23ExciseReportDTO> TList_RG23ExciseReportDTO = GenericFrameworkDAL.ExceuteSelectQuerySameSession<RG23ExciseReportDTO>(sqlop, LoginDTO, FirstNumber, MaxResult);
                    // The commit comes only after the read has run in the session that holds the
                    // temp table.
                    GenericFrameworkDAL.Commit();
                    return TList_RG23ExciseReportDTO;
                }
                else
                {
                    List<RG23ExciseReportDTO> TList = new List<RG23ExciseReportDTO>();
                    RG23ExciseReportDTO TEntity = new RG23ExciseReportDTO();
                    // The count also has to run in the same session, since its text reads
                    // #tempexciseregister.
                    long TCount = GenericFrameworkDAL.TotalCountSqlSameSession(sqlop, LoginDTO, true);
                    TEntity.NumberOfRecords = TCount;
                    TList.Add(TEntity);
                    GenericFrameworkDAL.Commit();
                    return TList;
                }
            }
            catch (System.Exception ex)
            {
                // Failures before the DAL is created, such as null criteria or a bad epoch value,
                // leave it null and skip the rollback.
                if (GenericFrameworkDAL != null)
                    GenericFrameworkDAL.Rollback();
                throw ex;
            }
            finally
            {
                CommonFunction = null;
                GenericFrameworkDAL = null;
            }
        }

        /// <summary>
		/// Apply Criteria
		/// </summary>
		public string ApplyRG23ExciseReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Every column points at the temp-table alias r, so only fields copied into
                    // #tempexciseregister can be filtered. The period is not mapped here; it is
                    // already written into the text through the date markers.
                    string[,] FieldsName = 
                {
                     { "FromDocumentId", "r.documentid" }, 
                     { "ToDocumentId", "r.documentid" }, 
                     { "ExciseRegisterId", "r.exciseregisterid" },
                     { "DutyTariffId", "r.dutytariffid" }, 
                     { "OUId", "r.OUId" }, 
                     { "Registertypeid", "r.Registertypeid" }, 
                  };
                    // The caller must use the returned text; sqlop is reassigned from this value
                    // at each call.
                    sql = CommonFunction.ApplyCriteria(sql, FieldsName, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }
   }
}
