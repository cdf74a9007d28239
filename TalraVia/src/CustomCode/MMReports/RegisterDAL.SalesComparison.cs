/*
 * Builds and runs a report that sums item sales, purchase and stock measures for two date windows
 * side by side, grouped by the ITEMCATEGORY, ITEMsubCATEGORY, itemgroup, itembrand or model
 * columns. GetSalesComparisonReport reads the window dates from the criteria and picks SQL
 * templates by SubType and Count. It passes them through ApplySalesComparisonReport for search and
 * user filters, appends group by and order by, and fills the named markers. It then either runs a
 * paged detail query plus an ungrouped totals query and copies the totals onto each row, or
 * returns a single row holding a record count. ApplyGetBatchHistoryRegister is a separate criteria
 * mapper of the same shape, for a query that uses other aliases.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Margin;
using Icf = Evrenia.FrameworkDAL.GenericClassDAL;
using Ue = Evrenia.FrameworkDAL.DTO.Event;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL        
    {
        /// <summary>
        /// Type chooses the grouping column set (0 to 4) and SubType chooses the row detail: 0 adds
        /// item and SKU columns, any other value gives one row per group. With Count true, the
        /// result is a one-element list whose NumberOfRecords holds the number of grouped rows.
        /// Otherwise it is the requested page of rows, each carrying the report-wide totals.
        /// FirstNumber and MaxResult are used only for the detail query.
        /// </summary>
        public List<SalesComparisonReportDTO> GetSalesComparisonReport(int Type, int SubType, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count=false)
        {
            Icf.IGenericFrameDAL GenericGenericFrameDAL = new GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                

                // Each date string keeps this initial value when its criterion is absent, and is
                // substituted into the SQL as is.
                string Query = "";
                string finalQuery = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string FromDate = "";
                string ToDate = "";
                string select = "";
                



                // Checked before anything else, because the loop below reads
                // CriteriaDTO.SectionCriteriaList directly.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }


                

                //This Loop check parameters 
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    // Only the first section's attributes are scanned. Names are matched
                    // case-insensitively, and if a name appears twice the later entry wins because
                    // it overwrites the earlier one.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue is an epoch number converted to a date by FromEpoch. It is
                        // then written as two-digit day, abbreviated month name and four-digit
                        // year. The month name follows the current culture, because no format
                        // provider is passed.
                        PeriodFromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdate")
                    {
                        FromDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todate")
                    {
                        ToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                }


                 
               // The :fields marker is replaced with this column list. Each list ends in a comma
               // and line break so that ":type as Type" follows it as the next column. For a Type
               // other than 0 to 4, select keeps its initial value and no group by or order by is
               // added further down.
               if (Type== 0)
                {
                    select = "b.ITEMCATEGORYID as Id,b.ITEMCATEGORYCODE as Code,b.ITEMCATEGORYNAME  as Name,\r\n";

                }
                if (Type == 1)
                {
                    select = "b.ITEMsubCATEGORYID as Id,b.ITEMsubCATEGORYCODE as Code,b.ITEMsubCATEGORYNAME  as Name,\r\n";

                }
                if (Type == 2)
                {
                    select = "b.itemgroupid as Id,b.itemgroupcode as Code,b.itemgroupname  as Name,\r\n";

                }
                if (Type == 3)
                {
                    select = "b.itembrandid as Id,b.itembrandcode as Code,b.itembrandname  as Name,\r\n";

                }
                if (Type == 4)
                {
                    select = "b.modelid as Id,b.modelcode as Code,b.modelname  as Name,\r\n";

                }


                //Main Query 
                if (!Count)
                {
                    // The period columns sum rows whose date lies between periodfromdate and
                    // periodtodate, and the Comp columns do the same for fromdate to todate. One
                    // scan of the fact rows therefore yields both windows. The outer isnull turns
                    // a window with no matching rows into 0.
                    if (SubType== 0)
                    {
                        // The detail query for SubType 0 adds item and SKU identity columns next
                        // to the group columns, so each output row is one item/SKU within its
                        // group. Its text stops inside the where clause so that criteria and group
                        // by can be appended later.
                        Query = "select\r\n               :fields\r\n            :type as Type, \r\n            ':periodfromdate' as PeriodFromDate, \r\n            ':periodtodate' as PeriodToDate, \r\n            ':fromdate' as FromDate, \r\n            ':todate' as ToDate, \r\n                a.ITEMID as ItemId,\r\n                a.ITEMCODE as ItemCode,\r\n                a.ITEMNAME  as ItemName,\r\n                a.skuid as SKUId,\r\n                a.skucode as SKUCode,\r\n                a.skuname as SKUName,\r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then  isnull(fc.salesqty,0) end ),0) SalesQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.salesvalue,0) end ),0) SalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.SALESREALISATION,0) end ),0) SalesRealisation,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netsalesvalue,0) end ),0) NetSalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netpurchasevalue,0) end ),0) NetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.PURCHASEQTY,0) end ),0)PurchaseQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.purchasevalue,0) end ),0) PurchaseValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockQty,0) end ),0) StockQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockLedgerValue,0) end ),0) StockLedgerValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then  isnull(fc.salesqty,0) end ),0) CompSalesQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.salesvalue,0) end ),0) CompSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.SALESREALISATION,0) end ),0) CompSalesRealisation,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netsalesvalue,0) end ),0) CompNetSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netpurchasevalue,0) end ),0) CompNetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then isnull(fc.PURCHASEQTY,0) end ),0)CompPurchaseQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.purchasevalue,0) end ),0) CompPurchaseValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockQty,0) end ),0) CompStockQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockLedgerValue,0) end ),0) CompStockLedgerValue\r\n            from DIMITEM a,DIMITEMCLASS b,DimDate dd,FITEMCLASS fc\r\n            where 1=1\r\n                and a.ItemClassid =b.ITEMCLASSID \r\n                and b.ITEMCLASSID =fc.ITEMCLASSID\r\n            and dd.DateKey =fc.DATEID  \r\n";
                        // The totals query has no :fields marker and never gets a group by. It
                        // returns a single aggregate row over every row that passes the same joins
                        // and filters. Its Final columns supply the grand totals copied onto each
                        // detail row later.
                        finalQuery = "select\r\n            :type as Type, \r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then  isnull(fc.salesqty,0) end ),0) FinalSalesQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.salesvalue,0) end ),0) FinalSalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.SALESREALISATION,0) end ),0) FinalSalesRealisation,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netsalesvalue,0) end ),0) FinalNetSalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netpurchasevalue,0) end ),0) FinalNetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.PURCHASEQTY,0) end ),0)FinalPurchaseQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.purchasevalue,0) end ),0) FinalPurchaseValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockQty,0) end ),0) FinalStockQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockLedgerValue,0) end ),0) FinalStockLedgerValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then  isnull(fc.salesqty,0) end ),0) FinalCompSalesQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.salesvalue,0) end ),0) FinalCompSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.SALESREALISATION,0) end ),0) FinalCompSalesRealisation,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netsalesvalue,0) end ),0) FinalCompNetSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netpurchasevalue,0) end ),0) FinalCompNetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then isnull(fc.PURCHASEQTY,0) end ),0)FinalCompPurchaseQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.purchasevalue,0) end ),0) FinalCompPurchaseValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockQty,0) end ),0) FinalCompStockQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockLedgerValue,0) end ),0) FinalCompStockLedgerValue\r\n            from DIMITEM a,DIMITEMCLASS b,DimDate dd,FITEMCLASS fc\r\n            where 1=1\r\n                and a.ItemClassid =b.ITEMCLASSID \r\n                and b.ITEMCLASSID =fc.ITEMCLASSID \r\n            and dd.DateKey =fc.DATEID  \r\n";

                    }
                    else
                    {
                        // For any SubType other than 0 the detail query omits item and SKU
                        // columns, so grouping by the b columns alone yields one row per category,
                        // sub-category, group, brand or model.
                        Query = "select\r\n               :fields\r\n            :type as Type, \r\n            ':periodfromdate' as PeriodFromDate, \r\n            ':periodtodate' as PeriodToDate, \r\n            ':fromdate' as FromDate, \r\n            ':todate' as ToDate, \r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then  isnull(fc.salesqty,0) end ),0) SalesQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.salesvalue,0) end ),0) SalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.SALESREALISATION,0) end ),0) SalesRealisation,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netsalesvalue,0) end ),0) NetSalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netpurchasevalue,0) end ),0) NetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.PURCHASEQTY,0) end ),0)PurchaseQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.purchasevalue,0) end ),0) PurchaseValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockQty,0) end ),0) StockQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockLedgerValue,0) end ),0) StockLedgerValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then  isnull(fc.salesqty,0) end ),0) CompSalesQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.salesvalue,0) end ),0) CompSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.SALESREALISATION,0) end ),0) CompSalesRealisation,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netsalesvalue,0) end ),0) CompNetSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netpurchasevalue,0) end ),0) CompNetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then isnull(fc.PURCHASEQTY,0) end ),0)CompPurchaseQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.purchasevalue,0) end ),0) CompPurchaseValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockQty,0) end ),0) CompStockQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockLedgerValue,0) end ),0) CompStockLedgerValue\r\n            from DIMITEM a,DIMITEMCLASS b,DimDate dd,FITEMCLASS fc\r\n            where 1=1\r\n                and a.ItemClassid =b.ITEMCLASSID \r\n                and b.ITEMCLASSID =fc.ITEMCLASSID \r\n            and dd.DateKey =fc.DATEID  \r\n";
                        finalQuery = "select\r\n            :type as Type, \r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then  isnull(fc.salesqty,0) end ),0) FinalSalesQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.salesvalue,0) end ),0) FinalSalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.SALESREALISATION,0) end ),0) FinalSalesRealisation,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netsalesvalue,0) end ),0) FinalNetSalesValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.netpurchasevalue,0) end ),0) FinalNetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.PURCHASEQTY,0) end ),0)FinalPurchaseQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.purchasevalue,0) end ),0) FinalPurchaseValue,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockQty,0) end ),0) FinalStockQty,\r\n                isnull (SUM(case when dd.date between ':periodfromdate' and ':periodtodate' then isnull(fc.StockLedgerValue,0) end ),0) FinalStockLedgerValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then  isnull(fc.salesqty,0) end ),0) FinalCompSalesQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.salesvalue,0) end ),0) FinalCompSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.SALESREALISATION,0) end ),0) FinalCompSalesRealisation,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netsalesvalue,0) end ),0) FinalCompNetSalesValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.netpurchasevalue,0) end ),0) FinalCompNetPurchaseValue,\r\n                isnull(SUM (case when dd.date between ':fromdate' and ':todate' then isnull(fc.PURCHASEQTY,0) end ),0)FinalCompPurchaseQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.purchasevalue,0) end ),0) FinalCompPurchaseValue,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockQty,0) end ),0) FinalCompStockQty,\r\n                isnull (SUM(case when dd.date between ':fromdate' and ':todate' then isnull(fc.StockLedgerValue,0) end ),0) FinalCompStockLedgerValue\r\n            from DIMITEM a,DIMITEMCLASS b,DimDate dd,FITEMCLASS fc\r\n            where 1=1\r\n                and a.ItemClassid =b.ITEMCLASSID \r\n                and b.ITEMCLASSID =fc.ITEMCLASSID \r\n            and dd.DateKey =fc.DATEID  \r\n";

                    }
                }
                else
                {
                    if (SubType == 0)
                    {
                        // In count mode the grouped query becomes a derived table. Only a.ItemId
                        // is selected from it, and the closing ")a" is added after group by. Only
                        // SalesQty is kept inside, because the count needs just the grouped rows,
                        // not the measures. finalQuery is not set in this branch.
                        Query = "select\r\n            a.ItemId as ItemId\r\n            from\r\n            (\r\n                        select\r\n               :fields\r\n            :type as Type, \r\n            ':periodfromdate' as PeriodFromDate, \r\n            ':periodtodate' as PeriodToDate, \r\n            ':fromdate' as FromDate, \r\n            ':todate' as ToDate, \r\n                a.ITEMID as ItemId,\r\n                a.ITEMCODE as ItemCode,\r\n                a.ITEMNAME  as ItemName,\r\n                a.skuid as SKUId,\r\n                a.skucode as SKUCode,\r\n                a.skuname as SKUName,\r\n                isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then  isnull(fc.salesqty,0) end ),0) SalesQty\r\n            \r\n            from DIMITEM a,DIMITEMCLASS b,DimDate dd,FITEMCLASS fc\r\n            where 1=1\r\n                and a.ItemClassid =b.ITEMCLASSID \r\n                and b.ITEMCLASSID =fc.ITEMCLASSID \r\n            and dd.DateKey =fc.DATEID  \r\n";
                    }
                    else
                    {
                        // Same count wrapper for grouped-only rows, where the outer select reads
                        // the Id column that the :fields list supplies.
                        Query = "select\r\n           a.Id as Id\r\n           from\r\n           (\r\n                       select\r\n              :fields\r\n           :type as Type, \r\n           ':periodfromdate' as PeriodFromDate, \r\n           ':periodtodate' as PeriodToDate, \r\n           ':fromdate' as FromDate, \r\n           ':todate' as ToDate, \r\n               isnull(SUM (case when dd.date between ':periodfromdate' and ':periodtodate' then  isnull(fc.salesqty,0) end ),0) SalesQty\r\n           from DIMITEM a,DIMITEMCLASS b,DimDate dd,FITEMCLASS fc\r\n           where 1=1\r\n               and a.ItemClassid =b.ITEMCLASSID \r\n               and b.ITEMCLASSID =fc.ITEMCLASSID \r\n           and dd.DateKey =fc.DATEID  \r\n";
                    }
                }
                //Method for apply Search criteria
                Query = ApplySalesComparisonReport(Query, CriteriaDTO, LoginDTO);
                //Method for apply Security criteria
                Query = ApplySalesComparisonReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The totals query gets the same search and user criteria as the detail query, so
                // the grand totals cover the same filtered rows the page is drawn from. Both pass
                // happen before group by is appended, while the text still ends in its where
                // clause.
                finalQuery = ApplySalesComparisonReport(finalQuery, CriteriaDTO, LoginDTO);
                //Method for apply Security criteria
                finalQuery = ApplySalesComparisonReport(finalQuery, LoginDTO.UserCriteriaDTO, LoginDTO);


                //Add Group By And Order By
                if (SubType == 0)
                {
                    // Group by must list every non-aggregated column in the select: the three b
                    // columns from :fields plus the item and SKU columns. The constant columns
                    // filled from markers need no grouping.
                    if (Type == 0)
                    {
                        // Grouping by item and SKU under the category columns gives one row per
                        // item/SKU per category. Ordering by category code and then item code
                        // keeps a category's items together across pages.
                        Query += "group by  b.ITEMCATEGORYID,b.ITEMCATEGORYCODE,b.ITEMCATEGORYNAME ,a.ITEMID,a.ITEMCODE ,a.ITEMNAME ,a.skuid ,a.skucode ,a.skuname \r\n";
                        // Order by is left out in count mode. The grouped query becomes a derived
                        // table there, and SQL Server rejects order by in a derived table without
                        // TOP.
                        if (!Count)
                            Query += "order by b.ITEMCATEGORYCODE,a.ITEMCODE\r\n";
                    }
                    if (Type == 1)
                    {
                        Query += "group by  b.ITEMsubCATEGORYID,b.ITEMsubCATEGORYCODE,b.ITEMsubCATEGORYNAME ,a.ITEMID,a.ITEMCODE ,a.ITEMNAME ,a.skuid ,a.skucode ,a.skuname \r\n";
                        if (!Count)
                            Query += "order by b.ITEMsubCATEGORYCODE,a.ITEMCODE\r\n";
                    }
                    if (Type == 2)
                    {
                        Query += "group by  b.itemgroupid,b.itemgroupcode,b.itemgroupname ,a.ITEMID,a.ITEMCODE ,a.ITEMNAME ,a.skuid ,a.skucode ,a.skuname \r\n";
                        if (!Count)
                            Query += "order by b.itemgroupcode,a.ITEMCODE\r\n";
                    }
                    if (Type == 3)
                    {
                        Query += "group by  b.itembrandid,b.itembrandcode,b.itembrandname ,a.ITEMID,a.ITEMCODE ,a.ITEMNAME ,a.skuid ,a.skucode ,a.skuname \r\n";
                        if (!Count)
                            Query += "order by b.itembrandcode,a.ITEMCODE\r\n";
                    }
                    if (Type == 4)
                    {
                        Query += "group by  b.modelid,b.modelcode,b.modelname ,a.ITEMID,a.ITEMCODE ,a.ITEMNAME ,a.skuid ,a.skucode ,a.skuname \r\n";
                        if (!Count)
                            Query += "order by b.modelcode,a.ITEMCODE\r\n";
                    }
                }
                else
                {

                    // With SubType not 0, only the three b columns are grouped, matching the
                    // :fields list for the same Type.
                    if (Type == 0)
                    {
                        Query += "group by b.ITEMCATEGORYID,b.ITEMCATEGORYCODE,b.ITEMCATEGORYNAME \r\n";
                        if (!Count)
                            Query += "order by b.ITEMCATEGORYCODE\r\n";
                    }
                    if (Type == 1)
                    {
                        Query += "group by  b.ITEMsubCATEGORYID,b.ITEMsubCATEGORYCODE,b.ITEMsubCATEGORYNAME \r\n";
                        if (!Count)
                            Query += "order by b.ITEMsubCATEGORYCODE\r\n";
                    }
                    if (Type == 2)
                    {
                        Query += "group by  b.itemgroupid,b.itemgroupcode,b.itemgroupname  \r\n";
                        if (!Count)
                            Query += "order by b.itemgroupcode\r\n";
                    }
                    if (Type == 3)
                    {
                        Query += "group by  b.itembrandid,b.itembrandcode,b.itembrandname \r\n";
                        if (!Count)
                            Query += "order by b.itembrandcode\r\n";
                    }
                    if (Type == 4)
                    {
                        Query += "group by  b.modelid,b.modelcode,b.modelname \r\n";
                        if (!Count)
                            Query += "order by b.modelcode\r\n";
                    }

                }

                //Count Query Applying     
                if (Count)
                {
                    // Closes the derived table opened by the count template and names it a, which
                    // the outer "select a.ItemId" or "select a.Id" refers to.
                    Query += ")a\r\n";
                }

                //Replace Position With Values 
                string[] paramNames = { "periodfromdate", "periodtodate", "fromdate", "todate", "fields", "type" };
                // Names and values are paired by index, so the two arrays must keep the same order
                // and length. "fields" receives the chosen column list and "type" receives the
                // numeric Type, which each row echoes back as its Type column.
                object[] paramValues = { PeriodFromDate, PeriodToDate, FromDate, ToDate, select, Type };

                

                // Replacement is done after group by, order by and the count wrapper are appended.
                // In count mode finalQuery is still the empty text set at the start, and it is not
                // run.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, paramNames, paramValues);
                finalQuery = CommonFunctionFrameDAL.ChangedByNamedParam(finalQuery, paramNames, paramValues);


                if (!Count)
                {
                    // The detail query is the only one paged with FirstNumber and MaxResult, so
                    // its row count is at most a page.
                    List<SalesComparisonReportDTO> FinalList = GenericGenericFrameDAL.ExceuteSelectQuery<SalesComparisonReportDTO>(Query, LoginDTO, FirstNumber, MaxResult);
                    // The totals query passes -1 for both paging arguments instead of the caller's
                    // values. It has no group by, so it yields one aggregate row.
                    List<SalesComparisonReportDTO> FinalList1 = GenericGenericFrameDAL.ExceuteSelectQuery<SalesComparisonReportDTO>(finalQuery, LoginDTO, -1, -1);

                    for (int i = 0; i < FinalList.Count; i++)
                    {
                        // If the totals query returned no row, every Final field on the page keeps
                        // the value the DTO already had.
                        if (FinalList1.Count > 0)
                        {
                   
                                // Every row on the page receives the same 18 Final values from the
                                // single totals row. For example, a page of 20 category rows shows
                                // the same FinalSalesQty on all 20, which lets each row be read
                                // against the report-wide total.
                                FinalList[i].FinalSalesQty= FinalList1[0].FinalSalesQty;
                                FinalList[i].FinalSalesRealisation= FinalList1[0].FinalSalesRealisation;
                                FinalList[i].FinalNetSalesValue= FinalList1[0].FinalNetSalesValue;
                                FinalList[i].FinalSalesValue= FinalList1[0].FinalSalesValue;
                                FinalList[i].FinalCompSalesQty = FinalList1[0].FinalCompSalesQty;
                                FinalList[i].FinalCompSalesRealisation = FinalList1[0].FinalCompSalesRealisation;
                                FinalList[i].FinalCompNetSalesValue = FinalList1[0].FinalCompNetSalesValue;
                                FinalList[i].FinalCompSalesValue = FinalList1[0].FinalCompSalesValue;
                                FinalList[i].FinalPurchaseQty = FinalList1[0].FinalPurchaseQty;
                                FinalList[i].FinalNetPurchaseValue = FinalList1[0].FinalNetPurchaseValue;
                                FinalList[i].FinalPurchaseValue = FinalList1[0].FinalPurchaseValue;
                                FinalList[i].FinalCompPurchaseQty = FinalList1[0].FinalCompPurchaseQty;
                                FinalList[i].FinalCompNetPurchaseValue = FinalList1[0].FinalCompNetPurchaseValue;
                                FinalList[i].FinalCompPurchaseValue = FinalList1[0].FinalCompPurchaseValue;
                                FinalList[i].FinalStockQty = FinalList1[0].FinalStockQty;
                                FinalList[i].FinalStockLedgerValue= FinalList1[0].FinalStockLedgerValue;
                                FinalList[i].FinalCompStockQty = FinalList1[0].FinalCompStockQty;
                                FinalList[i].FinalCompStockLedgerValue = FinalList1[0].FinalCompStockLedgerValue;

                        }
                    }
                    return FinalList;
                }
                // The count path wraps the number in a list so that both modes return the same
                // type. Callers read NumberOfRecords from the first element.
                List<SalesComparisonReportDTO> CountList = new List<SalesComparisonReportDTO>();
                SalesComparisonReportDTO CountDTO = new SalesComparisonReportDTO();
                // The query passed here is the wrapped derived-table form, so the value counts
                // grouped rows (items or groups) rather than fact rows.
                int number = GenericGenericFrameDAL.TotalCountSql(Query, LoginDTO, true);
                CountDTO.NumberOfRecords = number;
                CountList.Add(CountDTO);
                return CountList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericGenericFrameDAL = null;
                CommonFunctionFrameDAL = null;



            }
        }



        #region Apply Criteria
        /// <summary>
        /// Maps criteria field names to columns under the aliases a, e and f. The SQL passed in
        /// must define those aliases. With a null CriteriaDTO the SQL is returned unchanged.
        /// </summary>
        public string ApplyGetBatchHistoryRegister(string sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters.
                    // PeriodFromDate and PeriodToDate both map to a.stockledgerdate, so the two
                    // bounds apply to the same column.
                    string[,] criex = {
                                            {"OUId", "a.ouid"},
                                            {"PeriodFromDate", "a.stockledgerdate"},
                                            {"PeriodToDate", "a.stockledgerdate"},
                                        {"LotId", "a.lotid"},
                                         {"ItemId", "f.itemid"},
                                        {"SkuId", "f.skuid"},
                                    {"BiztransactionTypeId", "a.biztransactiontypeid"},
                                        {"PartyId", "e.partyid"},
                                    {"StoreId","a.storeid"},

                };

                    // ApplyCriteria receives the whole mapping table together with the criteria
                    // and login, and returns the modified SQL that replaces sql.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, criex, CriteriaDTO, LoginDTO);
                }

                return sql;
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
        /// Maps report filter names to columns under the aliases fc, a and b used in the report's
        /// FROM clause. It is called twice per query: once with the search criteria and once with
        /// LoginDTO.UserCriteriaDTO.
        /// </summary>
        public string ApplySalesComparisonReport(string sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // A null criteria object, such as a login without user criteria, leaves the SQL
                // unchanged, so that filter pass adds nothing.
                if (CriteriaDTO != null)
                {
                    // OUId filters on the fact table fc, item and SKU filters on the item table a,
                    // and the five class-level ids on b. The Type and SubType grouping can
                    // therefore be narrowed by any of these columns.
                    string[,] criex = {
                        {"OUId", "fc.ouid"},
                        {"ItemId", "a.itemid"},
                        {"SkuId", "a.skuid"},
                        {"ItemCategoryId", "b.ITEMCATEGORYID"},                       
                        {"ItemSubCategoryId", "b.ITEMSUBCATEGORYID"},
                        {"ItemGroupId", "b.ItemGroupId"},
                        {"ItemBrandId", "b.ItemBrandId"},
                       {"ModelId", "b.ModelId"},
                                           };

                    // Applies the mapped filters to the given SQL. The result replaces sql and is
                    // returned to the caller.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, criex, CriteriaDTO, LoginDTO);
                }

                return sql;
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

       


        #endregion








    }


}
