/*
 * Builds and runs HQL reports over stock-ledger rows, either one row per item and SKU under a
 * chosen grouping (detail) or one row per grouping value (summary). Each Get method picks its
 * grouping from the integer Type. It builds a row query and an ungrouped totals query over the
 * same joined entities. It runs both through its matching Apply method twice, first with the
 * caller's criteria and then with the login's user criteria. It then appends the group by clause
 * and passes the :fields and :type markers with their values to ChangedByNamedParam. In list mode
 * it fetches one page of rows and copies the single totals row onto each of them; in count mode it
 * returns a one-element list carrying only NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using TalraVia;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.MMReports
{
    /// <summary>
    /// Has no fields, so calls share no state; each method creates the framework DAL objects it
    /// needs and drops them in its finally block.
    /// </summary>
    public class ConsumptionDAL : IConsumptionDAL
    {
        /// <summary>
        /// Type picks the grouping (0 to 11 as noted on each branch), FirstNumber and MaxResult
        /// pick the page, and Count switches between returning rows and returning a row count;
        /// LoginDTO must not be null because its UserCriteriaDTO is read below.
        /// </summary>
        public List<ConsumptionDetailDTO> GetConsumptionDetail(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The generic DAL runs the paged query, the totals query and the count; the
            // common-function DAL handles named-marker substitution.
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region Declaration

                String DetailQuery = " ";
                String TotalQuery = " ";

                // Fields holds the grouping's Id, Code and Name columns, which go in front of
                // ItemId in the select list, so each value must end with a comma. A Type outside 0
                // to 11 leaves it empty, and no group by is appended later.
                string Fields = "";
                // The ifs are independent rather than else-if, but Type has one value, so at most
                // one branch assigns Fields.
                if (Type == 0) //Item Wise
                {
                    Fields = "stockledger.Item.Id as Id,item.Code as Code,item.Name as Name,\r\n";
                }
                if (Type == 1) //Sku Wise
                {
                    Fields = "stockledger.SKU.Id as Id,sku.Code as Code,sku.Name as Name,\r\n";
                }
                if (Type == 2) //Category Wise
                {
                    Fields = "item.Category.Id as Id,itemcategory.Code as Code,itemcategory.Name as Name,\r\n";
                }
                if (Type == 3)//Sub Category Wise
                {
                    Fields = "item.SubCategory.Id as Id,itemsubcategory.Code as Code,itemsubcategory.Name as Name,\r\n";
                }
                if (Type == 4)//Item Group Wise
                {
                    Fields = "item.ItemGroup.Id as Id,itemgroup.Code as Code,itemgroup.Name as Name,\r\n";
                }
                if (Type == 5)//Item Brand Wise
                {
                    Fields = "item.ItemBrand.Id as Id,itembrand.Code as Code,itembrand.Name as Name,\r\n";
                }
                if (Type == 6)//Item Model Wise
                {
                    Fields = "item.Model.Id as Id,model.Code as Code,model.Name as Name,\r\n";
                }
                if (Type == 7)//Allocation Type Wise
                {
                    Fields = "stockledger.Allocation.AllocationType.Id as Id,allocationtype.Code as Code,allocationtype.Name as Name,\r\n";
                }
                if (Type == 8)//Allocation Wise
                {
                    // Allocations expose ShortName rather than Code, so ShortName is aliased as
                    // Code to fill the same DTO property as the other groupings.
                    Fields = "stockledger.Allocation.Id as Id,allocation.ShortName as Code,allocation.Name as Name,\r\n";
                }
                if (Type == 9)//Work Center Wise
                {
                    Fields = "stockledger.WorkCenter.Id as Id,workcenter.Code as Code,workcenter.Name as Name,\r\n";
                }
                if (Type == 10)//Department Wise
                {
                    Fields = "stockledger.WorkCenter.Department.Id as Id,department.Code as Code,department.Name as Name,\r\n";
                }
                if (Type == 11)//Material Account Wise
                {
                    // This grouping comes from the item's material account rather than from a
                    // ledger column, so items that share one consumption account fall under the
                    // same Id.
                    Fields = "materialaccount.ConsumptionAccount.Id as Id,account.Code as Code,account.Name as Name,\r\n";
                }

                #endregion

                #region Hql
                // A StockPostType 0 row is negated and any other row is kept as is before summing.
                // For example, a type 0 row of quantity 10 and a type 1 row of quantity 4 give
                // IssueQuantity -6. PostedCost and PostedValue skip that sign change. Every entity
                // in the from list is joined by equality in the where clause, so a ledger row
                // drops out if any link fails to match, such as a missing brand or a work center
                // without a department. Only rows with StockPostType 0 or 1 and one of the two
                // listed transaction type classes are read.
                DetailQuery = "Select \r\n" +
                               "           :fields\r\n" +
                               "           stockledger.Item.Id as ItemId,\r\n" +
                               "           item.Code as ItemCode,\r\n" +
                               "           item.Name as ItemName,\r\n" +
                               "           stockledger.SKU.Id as SkuId,\r\n" +
                               "           sku.Code as SkuCode,\r\n" +
                               "           sku.Name as SkuName,\r\n" +
                               "           uom.Code as UOM,\r\n" +
                               "           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.TransactionQuantity*-1) else stockledger.TransactionQuantity  end ) as  IssueQuantity,\r\n" +
                               "           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.GoodQuantity*-1) else stockledger.GoodQuantity end  ) as IssueGoodQuantity,\r\n" +
                               "           sum( CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue  end) as IssueValue,\r\n" +
                               "           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue end) as IssueGoodValue,\r\n" +
                               "   \r\n" +
                               "           AVG(stockledger.PostedCost) as PostedCost,  \r\n" +
                               "           sum(stockledger.PostedValue) as PostedValue,\r\n" +
                               "           \r\n" +
                               "           :type as Type\r\n" +
                               "         from\r\n" +
                               "           StockLedger stockledger,BIZTransactionType biztransactiontype,\r\n" +
                               "           BIZTransactionClass biztransactionclass,Item item,\r\n" +
                               "           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,\r\n" +
                               "           ItemBrand itembrand,Model model,\r\n" +
                               "           MAllocation allocation,AllocationType allocationtype,\r\n" +
                               "           WorkCenter workcenter,Department department,\r\n" +
                               "           UOM uom,MaterialAccount materialaccount,Account account\r\n" +
                               "         where 1=1\r\n" +
                               "           and stockledger.BizTransactionType.Id = biztransactiontype.Id\r\n" +
                               "           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id\r\n" +
                               "           and biztransactionclass.IsConsumption IN (0)\r\n" +
                               "           and stockledger.Item.Id = item.Id\r\n" +
                               "           and stockledger.SKU.Id = sku.Id\r\n" +
                               "           and item.Category.Id = itemcategory.Id\r\n" +
                               "           and item.SubCategory.Id = itemsubcategory.Id\r\n" +
                               "           and item.ItemGroup.Id = itemgroup.Id\r\n" +
                               "           and item.ItemBrand.Id = itembrand.Id\r\n" +
                               "           and item.Model.Id = model.Id\r\n" +
                               "           and stockledger.Allocation.AllocationType.Id = allocationtype.Id\r\n" +
                               "           and stockledger.Allocation.Id = allocation.Id\r\n" +
                               "           and stockledger.WorkCenter.Id = workcenter.Id\r\n" +
                               "           and stockledger.WorkCenter.Department.Id = department.Id\r\n" +
                               "           and stockledger.UOM = uom.Id\r\n" +
                               "           and item.MaterialAccount.Id = materialaccount.Id\r\n" +
                               "           and stockledger.StockPostType in (0,1)  \r\n" +
                               "           and biztransactiontype.BIZTransactionTypeClassId in (-1799999917,-1799999916 ) \r\n" +
                               "           and materialaccount.ConsumptionAccount.Id = account.Id \r\n";
                
                // Repeats the row query's from and where text but has no :fields, :type or group
                // by, so it yields one row of grand totals over all rows the filters keep. Its
                // aliases start with Total so they fill the DTO's total properties. A change to
                // the joins or fixed filters must be made in both strings, or the totals will stop
                // matching the rows.
                TotalQuery = "Select \r\n" +
                               "           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.TransactionQuantity*-1) else stockledger.TransactionQuantity  end ) as  TotalIssueQuantity,\r\n" +
                               "           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.GoodQuantity*-1) else stockledger.GoodQuantity end  ) as TotalIssueGoodQuantity,\r\n" +
                               "           sum( CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue  end) as TotalIssueValue,\r\n" +
                               "           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue end) as TotalIssueGoodValue,       \r\n" +
                               "           sum(stockledger.PostedValue) as TotalPostedValue      \r\n" +

                               "        \r\n         from\r\n" +
                               "           StockLedger stockledger,BIZTransactionType biztransactiontype,\r\n" +
                               "           BIZTransactionClass biztransactionclass,Item item,\r\n" +
                               "           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,\r\n" +
                               "           ItemBrand itembrand,Model model,\r\n" +
                               "           MAllocation allocation,AllocationType allocationtype,\r\n" +
                               "           WorkCenter workcenter,Department department,\r\n" +
                               "           UOM uom,MaterialAccount materialaccount,Account account\r\n" +
                               "         where 1=1\r\n" +
                               "           and stockledger.BizTransactionType.Id = biztransactiontype.Id\r\n" +
                               "           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id\r\n" +
                               "           and biztransactionclass.IsConsumption IN (0)\r\n" +
                               "           and stockledger.Item.Id = item.Id\r\n" +
                               "           and stockledger.SKU.Id = sku.Id\r\n" +
                               "           and item.Category.Id = itemcategory.Id\r\n" +
                               "           and item.SubCategory.Id = itemsubcategory.Id\r\n" +
                               "           and item.ItemGroup.Id = itemgroup.Id\r\n" +
                               "           and item.ItemBrand.Id = itembrand.Id\r\n" +
                               "           and item.Model.Id = model.Id\r\n" +
                               "           and stockledger.Allocation.AllocationType.Id = allocationtype.Id\r\n" +
                               "           and stockledger.Allocation.Id = allocation.Id\r\n" +
                               "           and stockledger.WorkCenter.Id = workcenter.Id\r\n" +
                               "           and stockledger.WorkCenter.Department.Id = department.Id\r\n" +
                               "           and stockledger.UOM = uom.Id\r\n" +
                               "           and item.MaterialAccount.Id = materialaccount.Id\r\n" +
                               "           and stockledger.StockPostType in (0,1)  \r\n" +
                               "           and biztransactiontype.BIZTransactionTypeClassId in (-1799999917,-1799999916 ) \r\n" +
                               "           and materialaccount.ConsumptionAccount.Id = account.Id \r\n";


                // Criteria are applied while the text still ends in its where clause, before the
                // group by is added below. The caller's criteria go first, then the login's user
                // criteria. A null criteria object in either call returns the text unchanged.
                DetailQuery = ApplyConsumptionDetail(DetailQuery, CriteriaDTO, LoginDTO);
                DetailQuery = ApplyConsumptionDetail(DetailQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The totals query gets the same two passes, so its totals cover the same filtered
                // rows as the paged list.
                TotalQuery = ApplyConsumptionDetail(TotalQuery, CriteriaDTO, LoginDTO);
                TotalQuery = ApplyConsumptionDetail(TotalQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Types 0 and 1 group by item, SKU and unit code only. Their Fields columns are
                // item or SKU columns already in that key, so each row is one item and SKU pair.
                if (Type == 0) // Item Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 1) //SKU Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                // Types 2 to 11 put the grouping's Id, Code and Name first and then item, SKU and
                // unit code. For example, Type 2 gives one row per category, item, SKU and unit.
                // These lists must match Fields and the fixed select columns, because every column
                // that is not summed has to be grouped.
                if (Type == 2) //Category Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " item.Category.Id,itemcategory.Code,itemcategory.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 3)//Sub Category Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " item.SubCategory.Id,itemsubcategory.Code,itemsubcategory.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 4)//Item Group Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " item.ItemGroup.Id,itemgroup.Code,itemgroup.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 5)//Item Brand Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " item.ItemBrand.Id,itembrand.Code,itembrand.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 6)//Item Model Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " item.Model.Id,model.Code,model.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 7)//Allocation Type Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " stockledger.Allocation.AllocationType.Id,allocationtype.Code,allocationtype.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 8)//Allocation Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " stockledger.Allocation.Id,allocation.ShortName,allocation.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 9)//Work Center Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " stockledger.WorkCenter.Id,workcenter.Code,workcenter.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 10)//Department Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " stockledger.WorkCenter.Department.Id,department.Code,department.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }
                if (Type == 11)//Material Account Wise
                {
                    // Groups by the consumption account reached through the item's material
                    // account, the same path as the Type 11 Fields value.
                    DetailQuery += " group by\r\n";
                    DetailQuery += " materialaccount.ConsumptionAccount.Id,account.Code,account.Name\r\n";
                    DetailQuery += ",stockledger.Item.Id,item.Code,item.Name,stockledger.SKU.Id,sku.Code,sku.Name,\r\n";
                    DetailQuery += " uom.Code \r\n";
                }

                #endregion




                #region Result

                // The marker names are given without the colon that precedes them in the query
                // text. Fields stands in for select-list text, and Type fills the constant Type
                // column of every row.
                string[] TempNamedParam = new string[] { "fields", "type" };
                object[] TempNamedParamValue = new object[] { Fields, Type };

                DetailQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(DetailQuery, TempNamedParam, TempNamedParamValue);
                TotalQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(TotalQuery, TempNamedParam, TempNamedParamValue);

                // Count false returns one page of rows with totals. Count true skips both fetches
                // and returns how many grouped rows the row query yields, which a caller can use
                // for paging.
                if (Count == false)
                {
                    // FirstNumber and MaxResult pick the page of grouped rows, so the same filters
                    // with a different FirstNumber return the next slice.
                    List<ConsumptionDetailDTO> Results = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ConsumptionDetailDTO>(DetailQuery, LoginDTO, FirstNumber, MaxResult, null);
                    // The totals query always starts at its first row. Its
                    // single row is read from index 0 below.
                    List<ConsumptionDetailDTO> TotalResult = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ConsumptionDetailDTO>(TotalQuery, LoginDTO, 0, MaxResult, null);


                    // Every row on the page gets the same grand totals from the first totals row,
                    // so each row carries figures for the whole filtered set, not just the page.
                    // An empty page gets nothing copied, and if the totals query returns no row,
                    // the Total properties keep their defaults.
                    for (int index = 0; index < Results.Count; index++)
                    {
                        if (TotalResult.Count > 0)
                        {
                            Results[index].TotalIssueValue = TotalResult[0].TotalIssueValue;
                            Results[index].TotalIssueGoodValue = TotalResult[0].TotalIssueGoodValue;
                            Results[index].TotalPostedValue = TotalResult[0].TotalPostedValue;
                            Results[index].TotalIssueQuantity = TotalResult[0].TotalIssueQuantity;
                            Results[index].TotalIssueGoodQuantity = TotalResult[0].TotalIssueGoodQuantity;
                        }
                    }
                    return Results;
                }

                // Count mode wraps the number in a single DTO whose other properties stay at their
                // defaults.
                List<ConsumptionDetailDTO> lstResults = new List<ConsumptionDetailDTO>();

                ConsumptionDetailDTO ConsumptionDetailDTO = new ConsumptionDetailDTO();
                // The count is taken over the grouped row query, so it counts result rows, for
                // example item and SKU pairs for Type 0, not ledger rows.
                int Total = _IGenericFrameDAL.TotalCount(DetailQuery, LoginDTO, false);
                ConsumptionDetailDTO.NumberOfRecords = Total;
                lstResults.Add(ConsumptionDetailDTO);

                return lstResults;
                #endregion
            }
            catch (Exception Ex)
            {
                throw (Ex);
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Adds conditions for the criteria to Hql through ApplyCriteria, using the table below to
        /// map each criteria field name to the HQL path it filters. A null CriteriaDTO returns Hql
        /// unchanged, which lets the Get methods pass a login without user criteria.
        /// </summary>
        public String ApplyConsumptionDetail(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the HQL path it constrains.
                    // PeriodFromDate and PeriodToDate both point at StockLedgerDate, so a period
                    // becomes a range on the ledger date. The paths use the stockledger, item and
                    // materialaccount aliases, so the text passed in must declare those aliases,
                    // as both queries here do.
                    string[,] ApplyField = new string[,]{
                                                        {"OUId","stockledger.OU.Id"},
                                                        {"BizTransactionId","stockledger.BizTransactionType.BIZTransaction.Id"},
                                                        {"BizTransactionTypeId","stockledger.BizTransactionType.Id"},
                                                        {"ItemId","stockledger.Item.Id"},
                                                        {"SKUId","stockledger.SKU.Id"},
                                                        {"CodeCategoryId","stockledger.Item.CodeCategoryId"},
                                                        {"ItemCategoryId","item.Category.Id"},
                                                        {"ItemSubCategoryId","item.SubCategory.Id"},
                                                        {"ItemGroupId","item.ItemGroup.Id"},
                                                        {"ItemBrandId","item.ItemBrand.Id"},
                                                        {"ItemModelId","item.Model.Id"},

                                                        {"AllocationTypeId","stockledger.Allocation.AllocationType.Id"},
                                                        {"AllocationId","stockledger.Allocation.Id"},
                                                        {"WorkCenterId","stockledger.WorkCenter.Id"},
                                                        {"DepartmentId","stockledger.WorkCenter.Department.Id"},

                                                        {"StoreId","stockledger.Store.Id"},
                                                        {"MaterialAccountId","materialaccount.ConsumptionAccount.Id"},

                                                        {"PeriodFromDate","stockledger.StockLedgerDate"},
                                                        {"PeriodToDate","stockledger.StockLedgerDate"},

                                                        {"DocumentNumber","stockledger.StockLedgerNumber"}
                                                };

                    // The adjusted text is returned, so a caller must assign the result back, as
                    // the Get methods do.
                    Hql = _ICommonFunctionFrameDAL.ApplyCriteria(Hql, ApplyField, CriteriaDTO, LoginDTO);
                }


                return Hql;

            }
            catch (Exception Ex)
            {
                throw (Ex);
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same flow as GetConsumptionDetail, but each row is one value of the chosen grouping with
        /// no item or SKU breakdown. Its where clause lacks the StockPostType and transaction type
        /// class filters of the detail query, so any ledger row that passes the joins and the
        /// IsConsumption filter is summed.
        /// </summary>
        public List<ConsumptionSummaryDTO> GetConsumptionSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region Declaration

                String DetailQuery = " ";
                String TotalQuery = " ";

                // Same Id, Code and Name columns per Type as the detail report; they are also the
                // whole group by key below, so each result row is one grouping value.
                string Fields = "";
                if (Type == 0) //Item Wise
                {
                    Fields = "stockledger.Item.Id as Id,item.Code as Code,item.Name as Name,\r\n";
                }
                if (Type == 1) //Sku Wise
                {
                    Fields = "stockledger.SKU.Id as Id,sku.Code as Code,sku.Name as Name,\r\n";
                }
                if (Type == 2) //Category Wise
                {
                    Fields = "item.Category.Id as Id,itemcategory.Code as Code,itemcategory.Name as Name,\r\n";
                }
                if (Type == 3)//Sub Category Wise
                {
                    Fields = "item.SubCategory.Id as Id,itemsubcategory.Code as Code,itemsubcategory.Name as Name,\r\n";
                }
                if (Type == 4)//Item Group Wise
                {
                    Fields = "item.ItemGroup.Id as Id,itemgroup.Code as Code,itemgroup.Name as Name,\r\n";
                }
                if (Type == 5)//Item Brand Wise
                {
                    Fields = "item.ItemBrand.Id as Id,itembrand.Code as Code,itembrand.Name as Name,\r\n";
                }
                if (Type == 6)//Item Model Wise
                {
                    Fields = "item.Model.Id as Id,model.Code as Code,model.Name as Name,\r\n";
                }
                if (Type == 7)//Allocation Type Wise
                {
                    Fields = "stockledger.Allocation.AllocationType.Id as Id,allocationtype.Code as Code,allocationtype.Name as Name,\r\n";
                }
                if (Type == 8)//Allocation Wise
                {
                    Fields = "stockledger.Allocation.Id as Id,allocation.ShortName as Code,allocation.Name as Name,\r\n";
                }
                if (Type == 9)//Work Center Wise
                {
                    Fields = "stockledger.WorkCenter.Id as Id,workcenter.Code as Code,workcenter.Name as Name,\r\n";
                }
                if (Type == 10)//Department Wise
                {
                    Fields = "stockledger.WorkCenter.Department.Id as Id,department.Code as Code,department.Name as Name,\r\n";
                }
                if (Type == 11)//Material Account Wise
                {
                    Fields = "materialaccount.ConsumptionAccount.Id as Id,account.Code as Code,account.Name as Name,\r\n";
                }

                #endregion

                #region HqlConsumption

                // PostedCost here is summed PostedValue over summed GoodQuantity, a weighted cost
                // per good unit rather than the detail report's AVG. Values 100 and 50 on good
                // quantities 10 and 5 give 150 / 15 = 10. Both sums skip the StockPostType sign
                // change the Issue columns use. UOM is still joined though no unit column is
                // selected, so rows without a matching unit still drop out.
                DetailQuery = "Select \r\n" +
                                "           :fields\r\n" +
                                "           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.TransactionQuantity*-1 else stockledger.TransactionQuantity  end ) as  IssueQuantity,\r\n" +
                                "           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.GoodQuantity*-1 else stockledger.GoodQuantity end  ) as IssueGoodQuantity,\r\n" +
                                "           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue  end) as IssueValue,\r\n" +
                                "           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue end) as IssueGoodValue,\r\n" +
                                "           sum(stockledger.PostedValue)/sum(stockledger.GoodQuantity) as PostedCost,\r\n" +
                                "           :type as Type\r\n" +
                                "         from\r\n" +
                                "           StockLedger stockledger,BIZTransactionType biztransactiontype,\r\n" +
                                "           BIZTransactionClass biztransactionclass,Item item,\r\n" +
                                "           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,\r\n" +
                                "           ItemBrand itembrand,Model model,\r\n" +
                                "           MAllocation allocation,AllocationType allocationtype,\r\n" +
                                "           WorkCenter workcenter,Department department,\r\n" +
                                "           UOM uom,MaterialAccount materialaccount,Account account\r\n" +
                                "         where 1=1\r\n" +
                                "           and stockledger.BizTransactionType.Id = biztransactiontype.Id\r\n" +
                                "           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id\r\n" +
                                "           and biztransactionclass.IsConsumption IN (0)\r\n" +
                                "           and stockledger.Item.Id = item.Id\r\n" +
                                "           and stockledger.SKU.Id = sku.Id\r\n" +
                                "           and item.Category.Id = itemcategory.Id\r\n" +
                                "           and item.SubCategory.Id = itemsubcategory.Id\r\n" +
                                "           and item.ItemGroup.Id = itemgroup.Id\r\n" +
                                "           and item.ItemBrand.Id = itembrand.Id\r\n" +
                                "           and item.Model.Id = model.Id\r\n" +
                                "           and stockledger.Allocation.AllocationType.Id = allocationtype.Id\r\n" +
                                "           and stockledger.Allocation.Id = allocation.Id\r\n" +
                                "           and stockledger.WorkCenter.Id = workcenter.Id\r\n" +
                                "           and stockledger.WorkCenter.Department.Id = department.Id\r\n" +
                                "           and stockledger.UOM = uom.Id \r\n" +
                                "           and item.MaterialAccount.Id = materialaccount.Id\r\n" +
                                "           and materialaccount.ConsumptionAccount.Id = account.Id \r\n";
                
                // One row of grand totals. TotalPostedCost is the same ratio taken over all
                // filtered rows, not an average of the row values. Rows of 100 over 10 and 60 over
                // 2 have per-row costs 10 and 30, but the total is 160 / 12, about 13.33.
                TotalQuery = "Select \r\n\r\n" +
                             "           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.TransactionQuantity*-1 else stockledger.TransactionQuantity  end ) as  TotalIssueQuantity,\r\n" +
                             "           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.GoodQuantity*-1 else stockledger.GoodQuantity end  ) as TotalIssueGoodQuantity,\r\n" +
                             "           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue  end) as TotalIssueValue,\r\n" +
                             "           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue end) as TotalIssueGoodValue,\r\n" +
                             "           sum(stockledger.PostedValue)/sum(stockledger.GoodQuantity) as TotalPostedCost\r\n" +
                             "       \r\n         from\r\n" +
                             "           StockLedger stockledger,BIZTransactionType biztransactiontype,\r\n" +
                             "           BIZTransactionClass biztransactionclass,Item item,\r\n" +
                             "           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,\r\n" +
                             "           ItemBrand itembrand,Model model,\r\n" +
                             "           MAllocation allocation,AllocationType allocationtype,\r\n" +
                             "           WorkCenter workcenter,Department department,\r\n" +
                             "           UOM uom,MaterialAccount materialaccount,Account account\r\n" +
                             "         where 1=1\r\n" +
                             "           and stockledger.BizTransactionType.Id = biztransactiontype.Id\r\n" +
                             "           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id\r\n" +
                             "           and biztransactionclass.IsConsumption IN (0)\r\n" +
                             "           and stockledger.Item.Id = item.Id\r\n" +
                             "           and stockledger.SKU.Id = sku.Id\r\n" +
                             "           and item.Category.Id = itemcategory.Id\r\n" +
                             "           and item.SubCategory.Id = itemsubcategory.Id\r\n" +
                             "           and item.ItemGroup.Id = itemgroup.Id\r\n" +
                             "           and item.ItemBrand.Id = itembrand.Id\r\n" +
                             "           and item.Model.Id = model.Id\r\n" +
                             "           and stockledger.Allocation.AllocationType.Id = allocationtype.Id\r\n" +
                             "           and stockledger.Allocation.Id = allocation.Id\r\n" +
                             "           and stockledger.WorkCenter.Id = workcenter.Id\r\n" +
                             "           and stockledger.WorkCenter.Department.Id = department.Id\r\n" +
                             "           and stockledger.UOM = uom.Id\r\n" +
                             "           and item.MaterialAccount.Id = materialaccount.Id\r\n" +
                             "           and materialaccount.ConsumptionAccount.Id = account.Id \r\n";


                // Uses ApplyConsumptionSummary, whose map has no DocumentNumber entry, unlike the
                // detail map.
                DetailQuery = ApplyConsumptionSummary(DetailQuery, CriteriaDTO, LoginDTO);
                DetailQuery = ApplyConsumptionSummary(DetailQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                TotalQuery = ApplyConsumptionSummary(TotalQuery, CriteriaDTO, LoginDTO);
                TotalQuery = ApplyConsumptionSummary(TotalQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Each type groups only by the grouping's Id, Code and Name, exactly the columns
                // Fields adds. Type 0 therefore gives one row per item across all its SKUs.
                if (Type == 0) // Item Wise
                {
                    DetailQuery += " group by \r\n";
                    DetailQuery += " stockledger.Item.Id,item.Code,item.Name\r\n";
                }
                if (Type == 1) //SKU Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " stockledger.SKU.Id,sku.Code,sku.Name\r\n";

                }
                if (Type == 2) //Category Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " item.Category.Id,itemcategory.Code,itemcategory.Name\r\n";

                }
                if (Type == 3)//Sub Category Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " item.SubCategory.Id,itemsubcategory.Code,itemsubcategory.Name\r\n";
                }
                if (Type == 4)//Item Group Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " item.ItemGroup.Id,itemgroup.Code,itemgroup.Name\r\n";
                }
                if (Type == 5)//Item Brand Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " item.ItemBrand.Id,itembrand.Code,itembrand.Name\r\n";
                }
                if (Type == 6)//Item Model Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " item.Model.Id,model.Code,model.Name\r\n";

                }
                if (Type == 7)//Allocation Type Wise
                {
                    // Upper-case GROUP BY behaves the same as the lower-case form used elsewhere,
                    // since HQL keywords are not case sensitive.
                    DetailQuery += " GROUP BY \r\n";
                    DetailQuery += " stockledger.Allocation.AllocationType.Id,allocationtype.Code,allocationtype.Name\r\n";

                }
                if (Type == 8)//Allocation Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " stockledger.Allocation.Id,allocation.ShortName,allocation.Name\r\n";
                }
                if (Type == 9)//Work Center Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " stockledger.WorkCenter.Id,workcenter.Code,workcenter.Name\r\n";
                }
                if (Type == 10)//Department Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " stockledger.WorkCenter.Department.Id,department.Code,department.Name\r\n";
                }
                if (Type == 11)//Material Account Wise
                {
                    DetailQuery += "  group by \r\n";
                    DetailQuery += " materialaccount.ConsumptionAccount.Id,account.Code,account.Name\r\n";
                }

                #endregion

                #region Result

                // Same marker names and values as in the detail report: Fields becomes the leading
                // select columns and Type the constant Type column.
                string[] TempNamedParam = new string[] { "fields", "type" };
                object[] TempNamedParamValue = new object[] { Fields, Type };
                DetailQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(DetailQuery, TempNamedParam, TempNamedParamValue);

                TotalQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(TotalQuery, TempNamedParam, TempNamedParamValue);

                // Count false returns one page of grouped rows with totals; Count true returns
                // only the number of grouping values.
                if (Count == false)
                {
                    // FirstNumber and MaxResult page the grouping values, for example categories
                    // under Type 2.
                    List<ConsumptionSummaryDTO> Results = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ConsumptionSummaryDTO>(DetailQuery, LoginDTO, FirstNumber, MaxResult, null);
                    
                    List<ConsumptionSummaryDTO> TotalResult = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ConsumptionSummaryDTO>(TotalQuery, LoginDTO, 0, MaxResult, null);


                    // Copies the first totals row onto each page row. TotalPostedCost is copied
                    // where the detail report copies TotalPostedValue, because this totals query
                    // selects a cost ratio and no posted value total. If the totals query returns
                    // no row, the Total properties keep their defaults.
                    for (int index = 0; index < Results.Count; index++)
                    {
                        if (TotalResult.Count > 0)
                        {
                            Results[index].TotalIssueValue = TotalResult[0].TotalIssueValue;
                            Results[index].TotalIssueGoodValue = TotalResult[0].TotalIssueGoodValue;
                            Results[index].TotalPostedCost = TotalResult[0].TotalPostedCost;
                            Results[index].TotalIssueQuantity = TotalResult[0].TotalIssueQuantity;
                            Results[index].TotalIssueGoodQuantity = TotalResult[0].TotalIssueGoodQuantity;
                        }
                    }


                    return Results;
                }

                // Count mode returns one DTO whose only set property is NumberOfRecords.
                List<ConsumptionSummaryDTO> LstResults = new List<ConsumptionSummaryDTO>();
                ConsumptionSummaryDTO ConsumptionSummaryDTO = new ConsumptionSummaryDTO();
                // Counts grouped rows of the row query, so for Type 2 it is the number of
                // categories with matching ledger rows.
                int Total = _IGenericFrameDAL.TotalCount(DetailQuery, LoginDTO, false);
                ConsumptionSummaryDTO.NumberOfRecords = Total;
                LstResults.Add(ConsumptionSummaryDTO);

                return LstResults;
                #endregion
            }
            catch (Exception Ex)
            {
                throw (Ex);
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Summary counterpart of ApplyConsumptionDetail. It maps the same criteria names except
        /// DocumentNumber, and a null CriteriaDTO returns Hql unchanged.
        /// </summary>
        public String ApplyConsumptionSummary(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the HQL path it filters. Both
                    // period bounds target StockLedgerDate, and the paths rely on the stockledger,
                    // item and materialaccount aliases declared in the summary queries.
                    string[,] ApplyField = new string[,]{
                                                        {"OUId","stockledger.OU.Id"},
                                                        {"BizTransactionId","stockledger.BizTransactionType.BIZTransaction.Id"},
                                                        {"BizTransactionTypeId","stockledger.BizTransactionType.Id"},
                                                        {"ItemId","stockledger.Item.Id"},
                                                        {"SKUId","stockledger.SKU.Id"},
                                                        {"CodeCategoryId","stockledger.Item.CodeCategoryId"},
                                                        {"ItemCategoryId","item.Category.Id"},
                                                        {"ItemSubCategoryId","item.SubCategory.Id"},
                                                        {"ItemGroupId","item.ItemGroup.Id"},
                                                        {"ItemBrandId","item.ItemBrand.Id"},
                                                        {"MaterialAccountId","materialaccount.ConsumptionAccount.Id"},
                                                        {"ItemModelId","item.Model.Id"},

                                                        {"AllocationTypeId","stockledger.Allocation.AllocationType.Id"},
                                                        {"AllocationId","stockledger.Allocation.Id"},
                                                        {"WorkCenterId","stockledger.WorkCenter.Id"},
                                                        {"DepartmentId","stockledger.WorkCenter.Department.Id"},
                                                        {"StoreId","stockledger.Store.Id"},

                                                        {"PeriodFromDate","stockledger.StockLedgerDate"},
                                                        {"PeriodToDate","stockledger.StockLedgerDate"}

                                                };

                    // The adjusted text is returned, and the Get method assigns it back before
                    // adding the group by.
                    Hql = _ICommonFunctionFrameDAL.ApplyCriteria(Hql, ApplyField, CriteriaDTO, LoginDTO);

                }

                return Hql;

            }
            catch (Exception Ex)
            {
                throw (Ex);
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
    }
}
