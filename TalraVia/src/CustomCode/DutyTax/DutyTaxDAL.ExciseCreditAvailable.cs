/*
 * Builds and runs report queries that list excise duty credit from document heads, detail lines
 * and their charge rows, with each charge nature's percentage and amount pivoted into its own
 * column. Each getter builds a base SELECT and lets an Apply helper add WHERE conditions, first
 * from the caller's criteria and then from the login's user criteria. It then appends GROUP BY, a
 * HAVING for one mode, and ORDER BY, and runs the query through the generic frame DAL. When paging
 * is given, a second run of the same SQL with grand-total expressions yields a totals row that is
 * appended to the page. With Count set, only the record count comes back.
 */
namespace TalraVia.CustomCode.DutyTax { 
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

public partial  class DutyTaxDAL:IDutyTaxDAL
{


    /// <summary>
    /// Returns one row per document line for either mode of the type argument. With Count set, it
    /// returns a single DTO holding only NumberOfRecords. LoginDTO must not be null, since its
    /// UserCriteriaDTO is read whenever type is 0 or 1.
    /// </summary>
    public   List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO> GetExciseDutyCreditAvailable(int type , int  FirstNumber , int  MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO  CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO  LoginDTO,bool Count = false )	  
    {
        IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
        Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
        try
        {
            string Sql = " ";     
                 // Each line appears once per charge row in the join, so MAX collapses those rows
                 // to one. Head, detail and tariff values repeat on every charge row, and each
                 // CASE keeps the value only for its own charge nature and yields 0 on the rest.
                 // Example: a line with charge rows AVAL calculated 1000 and DUTYBED input 12 and
                 // calculated 120 gives AssesableValue 1000, DutyPercentage 12 and
                 // AssesableDutyAmount 120. The detail subquery sums BalanceQuantity over the
                 // lines allotted against this line, so two such lines with 3 and 2 give
                 // BalanceQuantity 5. With no such lines it gives null.
                 Sql = @"Select 
       tmmhead.DocumentId as DocumentId,
       tmmhead.DocumentNumber as DocumentNumber,
       tmmhead.DocumentDate as DocumentDate,
       tmmhead.ReferenceNumber as ReferenceNumber,
       tmmhead.ReferenceDate as ReferenceDate,
       tmmhead.PartyId as PartyId,
       maccount.AccountCode as AccountCode,
       maccount.AccountName as AccountName,
       tmmhead.DutyPaidPartyBranchId as DutyPaidPartyBranchId,
       mpartybranch.PartyBranchCode as PartyBranchCode,
       mpartybranch.PartyBranchName as PartyBranchName,
       tmmhead.DutyPaidBillNumber as DutyPaidBillNumber,
       tmmhead.DutyPaidBillDate as DutyPaidBillDate,
       tmmdetail.SlNo as SlNo,
       tmmdetail.ItemId as ItemId,
       mitem.ItemCode as ItemCode,
       mitem.ItemName as ItemName,
       mitem.DutyTariffId as DutyTariffId,
       mdutytariff.DutyTariffCode as DutyTariffCode,
       MAX(tmmdetail.TransactionActualQuantity)  Quantity,
       MAX(detail.BalanceQty)  as BalanceQuantity,
       MAX(tmmdetail.DutyAmount)  as DutyAmount,
       MAX(tmmdetail.BalanceDuty) as BalanceDutyAmount,
       MAX(case when mchargedetail.chargenature IN ('AVAL') THEN tmmcharges.CalculatedValue ELSE 0 END ) as AssesableValue,
       MAX(case when mchargedetail.chargenature IN ('DUTYBED','CAD') THEN tmmcharges.InputValue ELSE 0 END ) as DutyPercentage,
       MAX(case when mchargedetail.chargenature IN ('DUTYBED','CAD') THEN tmmcharges.CalculatedValue ELSE 0 END ) as AssesableDutyAmount,
       MAX(case when mchargedetail.chargenature IN ('DUTYAED','ADDDuty') THEN tmmcharges.InputValue ELSE 0 END ) as AddlDutyPercentage,
       MAX(case when mchargedetail.chargenature IN ('DUTYAED','ADDDuty') THEN tmmcharges.CalculatedValue ELSE 0 END ) as AddlDutyAmount,
       MAX(case when mchargedetail.chargenature IN ('SERTAX') THEN tmmcharges.InputValue ELSE 0 END ) as ServiceTaxPercentage,
       MAX(case when mchargedetail.chargenature IN ('SERTAX') THEN tmmcharges.CalculatedValue ELSE 0 END ) as ServiceTaxAmount,
       MAX(case when mchargedetail.chargenature IN ('DUTYCESS') THEN tmmcharges.InputValue ELSE 0 END ) as CESSPercentage,
       MAX(case when mchargedetail.chargenature IN ('DUTYCESS') THEN tmmcharges.CalculatedValue ELSE 0 END ) as  CESSAmount,
       MAX(case when mchargedetail.chargenature IN ('HECESS') THEN tmmcharges.InputValue ELSE 0 END ) as HECESSPercentage,
       MAX(case when mchargedetail.chargenature IN ('HECESS') THEN tmmcharges.CalculatedValue ELSE 0 END ) as HECESSDutyAmount,
       :type as Type
     from 
       TMMHEAD tmmhead,MACCOUNT maccount,MBIZTRANSACTIONTYPE mbiztransactiontype,
       TMMDETAIL tmmdetail left outer join (select AllotedDocumentDetailId, sum(BalanceQuantity) Balanceqty from TMMDETAIL group by  AllotedDocumentDetailId ) detail
       on (detail.AllotedDocumentDetailId = tmmdetail.DocumentDetailId),
       MITEM mitem,MDUTYTARIFF mdutytariff,VSPARSETMMCHARGES tmmcharges,MCHARGEDETAIL mchargedetail,MPARTYBRANCH mpartybranch
     where 
       tmmhead.BizTransactionTypeId= mbiztransactiontype.BizTransactionTypeId
       and tmmhead.PartyId = maccount.AccountId
       and tmmhead.DocumentId = tmmdetail.DocumentId
       and tmmdetail.ItemId = mitem.ItemId
       and mitem.DutyTariffId = mdutytariff.DutyTariffId
       and tmmcharges.DocumentDetailId = tmmdetail.DocumentDetailId
       and tmmcharges.ChargeDetailId = mchargedetail.ChargeDetailId
       and tmmhead.DutyPaidPartyBranchId=mpartybranch.PartyBranchId
";
                // Type 0 and type 1 differ only in the criteria map and in the HAVING added below.
                // Any other value adds no criteria and no HAVING.
                if (type == 0)
                {
                    // Criteria must be added here, before the GROUP BY text is appended, because
                    // SQL needs WHERE conditions to come ahead of GROUP BY.
                    Sql = ApplyGetExciseDutyCreditAvailableForDocument(Sql, CriteriaDTO, LoginDTO);
                    // The login's user criteria go on after the caller's own, so both sets
                    // restrict the same WHERE clause. A null criteria object leaves the SQL
                    // unchanged.
                    Sql = ApplyGetExciseDutyCreditAvailableForDocument(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else if (type == 1)
                {
                    // This map has no PeriodFromDate entry, so in this mode a period only bounds
                    // documents from above by PeriodToDate.
                    Sql = ApplyGetExciseDutyCreditAvailableForAsSuch(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetExciseDutyCreditAvailableForAsSuch(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // The group key holds the document id and the line's SlNo, so each document line
                // stays a separate row. Every non-aggregated column in the SELECT list is repeated
                // here.
                Sql = Sql + @" group by 
";
Sql = Sql + @" tmmhead.DocumentId,tmmhead.DocumentNumber,tmmhead.DocumentDate,
";
Sql = Sql + @" tmmhead.PartyId,maccount.AccountCode,maccount.AccountName,
";
Sql = Sql + @" tmmdetail.SlNo,tmmdetail.ItemId,mitem.ItemCode,mitem.ItemName,
";
Sql = Sql + @" mitem.DutyTariffId,mdutytariff.DutyTariffCode,
";
Sql = Sql + @" tmmhead.ReferenceNumber,tmmhead.ReferenceDate,tmmhead.DutyPaidPartyBranchId,
";
Sql = Sql + @" mpartybranch.PartyBranchCode,mpartybranch.PartyBranchName,
";
Sql = Sql + @" tmmhead.DutyPaidBillNumber,tmmhead.DutyPaidBillDate
";
                // HAVING must sit between GROUP BY and ORDER BY, which is why it is appended at
                // this point. Lines with no allotted rows have a null summed balance, and null is
                // not greater than 0, so this mode drops them.
                if (type == 1)
                {
                    Sql = Sql + @" having   MAX(detail.BalanceQty) > 0 
";
                }
                // Rows come out in date order, with the document number as tie-breaker within a
                // day.
                Sql = Sql + @" order by 
";
Sql = Sql + @" tmmhead.DocumentDate,tmmhead.DocumentNumber 
";
                // The SELECT list projects :type as the Type column. The label and value arrays
                // line up by index, so any new placeholder needs an entry in both at the same
                // position.
                string[] Labels = new string[] { "type"   };      
                object[] Values = new object[] { type    };
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, Labels, Values);

          // The count path and the list path share the same finished SQL, so a count matches the
          // rows the list path would return unpaged.
          if(Count==false)
          {
    
               // FirstNumber and MaxResult are handed to the frame DAL for paging. The totals
               // query below passes -1 for both to fetch its result without a page limit.
               List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO> rows = GenericFrameDAL.ExceuteSelectQuery<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO>(Sql,LoginDTO,FirstNumber,MaxResult);
               // A totals row is added only for a paged call. If either bound is -1, the rows come
               // back as fetched, with nothing appended.
               if (!(FirstNumber==-1 ||MaxResult==-1))
               {
                    // Each pair maps a grand-total expression to the alias it feeds. QueryReplace
                    // swaps the select list for them but keeps the grouping, so each line counts
                    // its quantity, balance and duty once (not once per charge row) and every row
                    // of the same SQL with the same filters carries the totals over all lines.
                    string[,] Lables_values ={{"sum(max(tmmdetail.TransactionActualQuantity)) over ()","Quantity"},{"sum(max(detail.BalanceQty)) over ()","BalanceQuantity"},{"sum(max(tmmdetail.DutyAmount)) over ()","DutyAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('DUTYBED','CAD') THEN tmmcharges.CalculatedValue ELSE 0 END )) over ()","AssesableDutyAmount"},{"sum(sum( case when mchargedetail.chargenature IN ('DUTYAED','ADDDuty') THEN tmmcharges.CalculatedValue ELSE 0 END )) over ()","AddlDutyAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('SERTAX') THEN tmmcharges.CalculatedValue ELSE 0 END)) over ()","ServiceTaxAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('DUTYCESS') THEN tmmcharges.CalculatedValue ELSE 0 END )) over ()","CESSAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('HECESS') THEN tmmcharges.CalculatedValue ELSE 0 END )) over ()","HECESSDutyAmount"}};
                    // QueryReplace is given the already bound SQL, so the replaced query keeps the
                    // same criteria and HAVING as the page just read.
                    Sql = CommonFunctionFrameDAL.QueryReplace(Sql, Lables_values);
                    // Because every row of this result carries the same grand totals, reading
                    // values[0] further down is enough.
                    List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO> values = GenericFrameDAL.ExceuteSelectQuery<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO>(Sql, LoginDTO, -1, -1);
                    // The totals row is built separately and appended after the page's rows, so it
                    // is the last element of the returned list.
                    TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO row = new TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO();
                    // The totals row belongs to no document, so its date fields are set to the
                    // current time instead of being left at their defaults.
                    row.DocumentDate = System.DateTime.Now;
                    row.ReferenceDate = System.DateTime.Now;
                     row.DutyPaidBillDate = System.DateTime.Now;
                    // When the filtered query matches nothing, the row is still appended. It then
                    // carries only the three dates and no Label.
                    if (values.Count > 0)
                    {
                        // Label names, comma separated, the properties of this row that hold
                        // totals. BalanceDutyAmount, AssesableValue and the percentages have no
                        // total here and keep their defaults.
                        row.Label = "Quantity,BalanceQuantity,DutyAmount,AssesableDutyAmount,AddlDutyAmount,ServiceTaxAmount,CESSAmount,HECESSDutyAmount";

                        row.Quantity = values[0].Quantity;
                        row.BalanceQuantity = values[0].BalanceQuantity;
                        row.DutyAmount = values[0].DutyAmount;
                        row.AssesableDutyAmount = values[0].AssesableDutyAmount;
                        row.AddlDutyAmount = values[0].AddlDutyAmount;
                        row.ServiceTaxAmount = values[0].ServiceTaxAmount;
                        row.CESSAmount = values[0].CESSAmount;
                        row.HECESSDutyAmount = values[0].HECESSDutyAmount;
                    }
                    // This appends to the list that came back from the paged query.
                    rows.Add(row);
               }
               return rows;
          }
          else
          {
               // The count is returned as a one-element list so that this path has the same return
               // type as the data path.
               List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO> rows = new List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO>();
               TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO dr = new TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableDTO();
               // TotalCountSql runs over the full SQL, HAVING included, so for type 1 the count
               // covers only lines with a positive balance. FirstNumber and MaxResult play no part
               // here.
               int NumberOfRecords = GenericFrameDAL.TotalCountSql(Sql, LoginDTO);
               dr.NumberOfRecords = NumberOfRecords;
               rows.Add(dr);
               return rows;
          }

        }

        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            GenericFrameDAL = null;
       CommonFunctionFrameDAL  =null;   
        }

    }

    /// <summary>
    /// Maps criteria keys onto the columns of the type 0 query and returns the SQL with those
    /// conditions applied. A null CriteriaDTO returns the SQL unchanged.
    /// </summary>
    public string  ApplyGetExciseDutyCreditAvailableForDocument(string Sql,Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO  LoginDTO)
    {
         Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
         try
         {
            if(CriteriaDTO!=null)
            {
                  // From and To document numbers both point at tmmhead.DocumentNumber, as do
                  // PeriodFromDate and PeriodToDate at tmmhead.DocumentDate, so each pair filters
                  // one column. The two transaction-type keys reach different tables:
                  // BIZTransactionTypeId uses the head's column, while the class, subclass and
                  // BizTransactionId keys use mbiztransactiontype.
                  string[,] Criteria = {{"BizTransactionId", "mbiztransactiontype.BIZTransactionId" },{"BIZTransactionTypeId", "tmmhead.BizTransactionTypeId" },{"BIZTransactionClassId", "mbiztransactiontype.BIZTransactionClassId" },{"BIZTransactionSubClassId", "mbiztransactiontype.BIZTransactionSubClassId" },{"OUId", "tmmhead.OUId" },{"PartyId", "tmmhead.PartyId" },{"FromDocumentNumber", "tmmhead.DocumentNumber" },{"ToDocumentNumber", "tmmhead.DocumentNumber" },{"PeriodId", "tmmhead.PeriodId" },{"PeriodFromDate", "tmmhead.DocumentDate" },{"PeriodToDate", "tmmhead.DocumentDate" },{"ItemId", "tmmdetail.ItemId" }};
                  Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
            }

            return Sql;
         }

         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            CommonFunctionFrameDAL  =null;
         }

    }

    /// <summary>
    /// Does the same for the type 1 query, but the map leaves out PeriodFromDate, so that key in
    /// the criteria has no column here.
    /// </summary>
    public string  ApplyGetExciseDutyCreditAvailableForAsSuch(string Sql,Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO  LoginDTO)
    {
         Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
         try
         {
            if(CriteriaDTO!=null)
            {
                  // A criteria key with no entry in this map has no column to filter on here, so
                  // adding a key means adding a pair to the array.
                  string[,] Criteria = {{"BizTransactionId", "mbiztransactiontype.BIZTransactionId" },{"BIZTransactionTypeId", "tmmhead.BizTransactionTypeId" },{"BIZTransactionClassId", "mbiztransactiontype.BIZTransactionClassId" },{"BIZTransactionSubClassId", "mbiztransactiontype.BIZTransactionSubClassId" },{"OUId", "tmmhead.OUId" },{"PartyId", "tmmhead.PartyId" },{"FromDocumentNumber", "tmmhead.DocumentNumber" },{"ToDocumentNumber", "tmmhead.DocumentNumber" },{"PeriodToDate", "tmmhead.DocumentDate" },{"PeriodId", "tmmhead.PeriodId" },{"ItemId", "tmmdetail.ItemId" }};
                  Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
            }

            return Sql;
         }

         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            CommonFunctionFrameDAL  =null;
         }

    }

    /// <summary>
    /// Item-level version of the report. It has no type argument, no HAVING and no named parameter,
    /// and it adds the stock unit of measure through MUOM. It takes the same Count and paging
    /// arguments as the line-level getter.
    /// </summary>
    public   List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO> GetExciseDutyCreditAvailableItemLevel( int  FirstNumber , int  MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO  CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO  LoginDTO,bool Count = false )	  
    {
        IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
        Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
        try
        {
            string Sql = " ";     
                 // The line-level MAX pivot applies here as well. The added join on
                 // mitem.StockUomId means an item with no matching unit row drops out of the
                 // result. The grouping below omits the document id and SlNo, so two lines of the
                 // same item in one document, with the other grouped fields equal, fall into one
                 // row, and MAX keeps the larger value of each column.
                 Sql = @"Select 
       tmmhead.DocumentDate as DocumentDate,
       tmmhead.DocumentNumber as DocumentNumber,
       tmmhead.ReferenceDate as ReferenceDate,
       tmmhead.ReferenceNumber as ReferenceNumber,
       maccount.AccountCode as AccountCode,
       maccount.AccountName as AccountName,
       maccount.AccountShortName as AccountShortName,
       tmmdetail.ItemId as ItemId,
       mitem.ItemCode as ItemCode,
       mitem.ItemName as ItemName,
       muom.UomCode as Uom,
       mitem.DutyTariffId as DutyTariffId,
       mdutytariff.DutyTariffCode as DutyTariffCode,
       tmmhead.DutyPaidPartyBranchId as DutyPaidPartyBranchId,
       mpartybranch.PartyBranchCode as PartyBranchCode,
       mpartybranch.PartyBranchName as PartyBranchName,
       tmmhead.DutyPaidBillNumber as DutyPaidBillNumber,
       tmmhead.DutyPaidBillDate as DutyPaidBillDate,
       MAX(tmmdetail.TransactionActualQuantity)  Quantity,
       MAX(detail.BalanceQty)  as BalanceQuantity,
       MAX(tmmdetail.DutyAmount)  as DutyAmount,
       MAX(tmmdetail.BalanceDuty) as BalanceDutyAmount,
       MAX(case when mchargedetail.chargenature IN ('AVAL') THEN tmmcharges.CalculatedValue ELSE 0 END ) as AssesableValue,
       MAX(case when mchargedetail.chargenature IN ('DUTYBED','CAD') THEN tmmcharges.InputValue ELSE 0 END ) as DutyPercentage,
       MAX(case when mchargedetail.chargenature IN ('DUTYBED','CAD') THEN tmmcharges.CalculatedValue ELSE 0 END ) as AssesableDutyAmount,
       MAX(case when mchargedetail.chargenature IN ('DUTYAED','ADDDuty') THEN tmmcharges.InputValue ELSE 0 END ) as AddlDutyPercentage,
       MAX(case when mchargedetail.chargenature IN ('DUTYAED','ADDDuty') THEN tmmcharges.CalculatedValue ELSE 0 END ) as AddlDutyAmount,
       MAX(case when mchargedetail.chargenature IN ('SERTAX') THEN tmmcharges.InputValue ELSE 0 END ) as ServiceTaxPercentage,
       MAX(case when mchargedetail.chargenature IN ('SERTAX') THEN tmmcharges.CalculatedValue ELSE 0 END ) as ServiceTaxAmount,
       MAX(case when mchargedetail.chargenature IN ('DUTYCESS') THEN tmmcharges.InputValue ELSE 0 END ) as CESSPercentage,
       MAX(case when mchargedetail.chargenature IN ('DUTYCESS') THEN tmmcharges.CalculatedValue ELSE 0 END ) as  CESSAmount,
       MAX(case when mchargedetail.chargenature IN ('HECESS') THEN tmmcharges.InputValue ELSE 0 END ) as HECESSPercentage,
       MAX(case when mchargedetail.chargenature IN ('HECESS') THEN tmmcharges.CalculatedValue ELSE 0 END ) as HECESSDutyAmount
     from 
       TMMHEAD tmmhead,MACCOUNT maccount,MBIZTRANSACTIONTYPE mbiztransactiontype,
       TMMDETAIL tmmdetail left outer join (select AllotedDocumentDetailId, sum(BalanceQuantity) Balanceqty from TMMDETAIL group by  AllotedDocumentDetailId ) detail
       on (detail.AllotedDocumentDetailId = tmmdetail.DocumentDetailId),
       MITEM mitem,MUOM muom,MDUTYTARIFF mdutytariff,VSPARSETMMCHARGES tmmcharges,MCHARGEDETAIL mchargedetail,MPARTYBRANCH mpartybranch
     where 
       tmmhead.BizTransactionTypeId= mbiztransactiontype.BizTransactionTypeId
       and tmmhead.PartyId = maccount.AccountId
       and tmmhead.DocumentId = tmmdetail.DocumentId
       and tmmdetail.ItemId = mitem.ItemId
       and mitem.DutyTariffId = mdutytariff.DutyTariffId
       and tmmcharges.DocumentDetailId = tmmdetail.DocumentDetailId
       and tmmcharges.ChargeDetailId = mchargedetail.ChargeDetailId
       and tmmhead.DutyPaidPartyBranchId=mpartybranch.PartyBranchId
       and mitem.StockUomId = muom.UomId
";
                // The same criteria map is used for both the caller's and the login's user
                // criteria, and both are applied before GROUP BY is appended.
                Sql = ApplyGetExciseDutyCreditAvailableItemLevel(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyGetExciseDutyCreditAvailableItemLevel(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The group key is the document date and number plus account, item, unit, tariff,
                // duty-paid branch and bill, matching the non-aggregated columns of the SELECT
                // list.
                Sql = Sql + @" group by 
";
Sql = Sql + @" tmmhead.DocumentDate,tmmhead.DocumentNumber,tmmhead.ReferenceDate,tmmhead.ReferenceNumber,
";
Sql = Sql + @" maccount.AccountCode,maccount.AccountName,maccount.AccountShortName,
";
Sql = Sql + @" tmmdetail.ItemId,mitem.ItemCode,mitem.ItemName,muom.UomCode,
";
Sql = Sql + @" mitem.DutyTariffId,mdutytariff.DutyTariffCode,
";
Sql = Sql + @" tmmhead.DutyPaidPartyBranchId,mpartybranch.PartyBranchCode,mpartybranch.PartyBranchName,
";
Sql = Sql + @" tmmhead.DutyPaidBillNumber,tmmhead.DutyPaidBillDate
";
                // Rows are ordered by item, so all documents for one item sit together.
                Sql = Sql + @" order by 
";
Sql = Sql + @" tmmdetail.ItemId,mitem.ItemCode,mitem.ItemName 
";

          // With Count set, the SQL here contains no placeholder to bind and goes straight to
          // TotalCountSql.
          if(Count==false)
          {
    
               List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO> rows = GenericFrameDAL.ExceuteSelectQuery<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO>(Sql,LoginDTO,FirstNumber,MaxResult);
               // As in the line-level getter, a totals row is appended only when both paging
               // bounds are other than -1.
               if (!(FirstNumber==-1 ||MaxResult==-1))
               {
                    // Unlike the line-level map, this one also totals AssesableValue by summing
                    // the AVAL charge amounts.
                    string[,] Lables_values ={{"sum(max(tmmdetail.TransactionActualQuantity)) over ()","Quantity"},{"sum(max(detail.BalanceQty)) over ()","BalanceQuantity"},{"sum(max(tmmdetail.DutyAmount)) over ()","DutyAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('AVAL') THEN tmmcharges.CalculatedValue ELSE 0 END)) over ()","AssesableValue"},{"sum(sum(case when mchargedetail.chargenature IN ('DUTYBED','CAD') THEN tmmcharges.CalculatedValue ELSE 0 END )) over ()","AssesableDutyAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('DUTYAED','ADDDuty') THEN tmmcharges.CalculatedValue ELSE 0 END )) over ()","AddlDutyAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('SERTAX') THEN tmmcharges.CalculatedValue ELSE 0 END  )) over ()","ServiceTaxAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('DUTYCESS') THEN tmmcharges.CalculatedValue ELSE 0 END )) over ()","CESSAmount"},{"sum(sum(case when mchargedetail.chargenature IN ('HECESS') THEN tmmcharges.CalculatedValue ELSE 0 END  )) over ()","HECESSDutyAmount"}};
                    Sql = CommonFunctionFrameDAL.QueryReplace(Sql, Lables_values);
                    // Totals are read from values[0], with no paging bounds applied to this query.
                    List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO> values = GenericFrameDAL.ExceuteSelectQuery<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO>(Sql, LoginDTO, -1, -1);
                    TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO row = new TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO();
                     // Only DutyPaidBillDate is set on this totals row. The other date fields keep
                     // their defaults.
                     row.DutyPaidBillDate = System.DateTime.Now;
                    if (values.Count > 0)
                    {
                        // The Label here includes AssesableValue, in step with the extra pair in
                        // the replacement map.
                        row.Label = "Quantity,BalanceQuantity,DutyAmount,AssesableValue,AssesableDutyAmount,AddlDutyAmount,ServiceTaxAmount,CESSAmount,HECESSDutyAmount";

                        row.Quantity = values[0].Quantity;
                        row.BalanceQuantity = values[0].BalanceQuantity;
                        row.DutyAmount = values[0].DutyAmount;
                        row.AssesableValue = values[0].AssesableValue;
                        row.AssesableDutyAmount = values[0].AssesableDutyAmount;
                        row.AddlDutyAmount = values[0].AddlDutyAmount;
                        row.ServiceTaxAmount = values[0].ServiceTaxAmount;
                        row.CESSAmount = values[0].CESSAmount;
                        row.HECESSDutyAmount = values[0].HECESSDutyAmount;
                    }
                    rows.Add(row);
               }
               return rows;
          }
          else
          {
               // The count comes back as a single DTO whose NumberOfRecords holds the count of
               // grouped rows.
               List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO> rows = new List<TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO>();
               TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO dr = new TalraVia.DTO.DutyTariff.ExciseDutyCreditAvailableItemDTO();
               int NumberOfRecords = GenericFrameDAL.TotalCountSql(Sql, LoginDTO);
               dr.NumberOfRecords = NumberOfRecords;
               rows.Add(dr);
               return rows;
          }

        }

        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            GenericFrameDAL = null;
       CommonFunctionFrameDAL  =null;   
        }

    }

    /// <summary>
    /// Applies the item-level criteria map to the SQL and returns it. A null CriteriaDTO returns
    /// the SQL unchanged.
    /// </summary>
    public string  ApplyGetExciseDutyCreditAvailableItemLevel(string Sql,Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO  LoginDTO)
    {
         Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
         try
         {
            if(CriteriaDTO!=null)
            {
                  // These keys and columns are the same as in the type 0 map, including both the
                  // lower and upper date bounds, so the item level and type 0 filter documents
                  // alike.
                  string[,] Criteria = {{"BizTransactionId", "mbiztransactiontype.BIZTransactionId" },{"BIZTransactionTypeId", "tmmhead.BizTransactionTypeId" },{"BIZTransactionClassId", "mbiztransactiontype.BIZTransactionClassId" },{"BIZTransactionSubClassId", "mbiztransactiontype.BIZTransactionSubClassId" },{"OUId", "tmmhead.OUId" },{"PartyId", "tmmhead.PartyId" },{"FromDocumentNumber", "tmmhead.DocumentNumber" },{"ToDocumentNumber", "tmmhead.DocumentNumber" },{"PeriodId", "tmmhead.PeriodId" },{"PeriodFromDate", "tmmhead.DocumentDate" },{"PeriodToDate", "tmmhead.DocumentDate" },{"ItemId", "tmmdetail.ItemId" }};
                  Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criteria, CriteriaDTO, LoginDTO);
            }

            return Sql;
         }

         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            CommonFunctionFrameDAL  =null;
         }

    }
}
}
