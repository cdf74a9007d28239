/*
 * Holds four query texts over the stock ledger that total issue quantities and values: a detail
 * form with its grand total, and a summary form with its grand total. All four join each ledger
 * row to its item, SKU, item classification, allocation, work center, department, unit and
 * consumption account. They keep only transaction classes whose IsConsumption flag is 0. They
 * negate quantities and values on rows with StockPostType 0 and add other rows as they are. The
 * detail pair also limits rows to post types 0 and 1 and to two fixed class ids, which the summary
 * pair does not. The row queries take :fields and :type placeholders, while the total queries take
 * neither.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds constants only. Each total text repeats the from and where clauses of its row query
    /// word for word, so a change to a clause must be copied to its partner to keep the total
    /// summing the same ledger rows as the lines.
    /// </summary>
    public class ConsumptionQueryBuilder
    {
        /// <summary>
        /// Rows with StockPostType 0 have their sign flipped: a type 0 row of quantity 5 and a type
        /// 1 row of quantity 2 give IssueQuantity -5 + 2 = -3. The same rule applies to
        /// GoodQuantity and PostedValue. PostedCost is the unweighted AVG of per-row PostedCost, so
        /// costs 10 and 20 give 15 whatever quantities they carry. PostedValue sums the raw values
        /// with no sign change. Text put in place of :fields lands directly before the ItemId
        /// column, so it must be empty or end with a comma. The item, SKU and UOM columns sit
        /// beside sums with no GROUP BY in the text, and any text appended follows the last where
        /// condition. :type comes back unchanged in every row as Type.
        /// </summary>
        public const string GET_CONSUMPTION_DETAIL = @"Select 
           :fields
           stockledger.Item.Id as ItemId,
           item.Code as ItemCode,
           item.Name as ItemName,
           stockledger.SKU.Id as SkuId,
           sku.Code as SkuCode,
           sku.Name as SkuName,
           uom.Code as UOM,
           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.TransactionQuantity*-1) else stockledger.TransactionQuantity  end ) as  IssueQuantity,
           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.GoodQuantity*-1) else stockledger.GoodQuantity end  ) as IssueGoodQuantity,
           sum( CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue  end) as IssueValue,
           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue end) as IssueGoodValue,
   
           AVG(stockledger.PostedCost) as PostedCost,  
           sum(stockledger.PostedValue) as PostedValue,
           
           :type as Type
         from
           StockLedger stockledger,BIZTransactionType biztransactiontype,
           BIZTransactionClass biztransactionclass,Item item,
           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,
           ItemBrand itembrand,Model model,
           MAllocation allocation,AllocationType allocationtype,
           WorkCenter workcenter,Department department,
           UOM uom,MaterialAccount materialaccount,Account account
         where 1=1
           and stockledger.BizTransactionType.Id = biztransactiontype.Id
           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id
           and biztransactionclass.IsConsumption IN (0)
           and stockledger.Item.Id = item.Id
           and stockledger.SKU.Id = sku.Id
           and item.Category.Id = itemcategory.Id
           and item.SubCategory.Id = itemsubcategory.Id
           and item.ItemGroup.Id = itemgroup.Id
           and item.ItemBrand.Id = itembrand.Id
           and item.Model.Id = model.Id
           and stockledger.Allocation.AllocationType.Id = allocationtype.Id
           and stockledger.Allocation.Id = allocation.Id
           and stockledger.WorkCenter.Id = workcenter.Id
           and stockledger.WorkCenter.Department.Id = department.Id
           and stockledger.UOM = uom.Id
           and item.MaterialAccount.Id = materialaccount.Id
           and stockledger.StockPostType in (0,1)  
           and biztransactiontype.BIZTransactionTypeClassId in (-1799999917,-1799999916 ) 
           and materialaccount.ConsumptionAccount.Id = account.Id 
";
        /// <summary>
        /// Grand total row for the detail report, with the same sign rule and column meanings. It
        /// filters on the same post types and transaction class ids as the detail query, so it sums
        /// the same ledger rows as the detail lines it totals.
        /// </summary>
        public const string GET_CONSUMPTION_DETAIL_TOTAL = @"Select 
           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.TransactionQuantity*-1) else stockledger.TransactionQuantity  end ) as  TotalIssueQuantity,
           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.GoodQuantity*-1) else stockledger.GoodQuantity end  ) as TotalIssueGoodQuantity,
           sum( CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue  end) as TotalIssueValue,
           sum(CASE WHEN stockledger.StockPostType in (0) then (stockledger.PostedValue*-1) else stockledger.PostedValue end) as TotalIssueGoodValue,       
           sum(stockledger.PostedValue) as TotalPostedValue      
        
         from
           StockLedger stockledger,BIZTransactionType biztransactiontype,
           BIZTransactionClass biztransactionclass,Item item,
           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,
           ItemBrand itembrand,Model model,
           MAllocation allocation,AllocationType allocationtype,
           WorkCenter workcenter,Department department,
           UOM uom,MaterialAccount materialaccount,Account account
         where 1=1
           and stockledger.BizTransactionType.Id = biztransactiontype.Id
           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id
           and biztransactionclass.IsConsumption IN (0)
           and stockledger.Item.Id = item.Id
           and stockledger.SKU.Id = sku.Id
           and item.Category.Id = itemcategory.Id
           and item.SubCategory.Id = itemsubcategory.Id
           and item.ItemGroup.Id = itemgroup.Id
           and item.ItemBrand.Id = itembrand.Id
           and item.Model.Id = model.Id
           and stockledger.Allocation.AllocationType.Id = allocationtype.Id
           and stockledger.Allocation.Id = allocation.Id
           and stockledger.WorkCenter.Id = workcenter.Id
           and stockledger.WorkCenter.Department.Id = department.Id
           and stockledger.UOM = uom.Id
           and item.MaterialAccount.Id = materialaccount.Id
           and stockledger.StockPostType in (0,1)  
           and biztransactiontype.BIZTransactionTypeClassId in (-1799999917,-1799999916 ) 
           and materialaccount.ConsumptionAccount.Id = account.Id 
";
        /// <summary>
        /// Uses the same sign rule as the detail query but has no item or SKU columns of its own.
        /// Any per-line columns therefore come from the :fields text, which again must be empty or
        /// end with a comma. PostedCost here is weighted: the sum of raw PostedValue divided by the
        /// sum of raw GoodQuantity. For example, rows worth 100 for 10 units and 50 for 5 units
        /// give 150 / 15 = 10. A set whose GoodQuantity sums to zero leaves that division with a
        /// zero divisor. Unlike the detail query, it does not restrict StockPostType or the class
        /// ids, so rows of any post type other than 0 are added with a positive sign.
        /// </summary>
        public const string GET_CONSUMPTION_SUMMARY =@"Select 
           :fields
           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.TransactionQuantity*-1 else stockledger.TransactionQuantity  end ) as  IssueQuantity,
           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.GoodQuantity*-1 else stockledger.GoodQuantity end  ) as IssueGoodQuantity,
           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue  end) as IssueValue,
           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue end) as IssueGoodValue,
           sum(stockledger.PostedValue)/sum(stockledger.GoodQuantity) as PostedCost,
           :type as Type
         from
           StockLedger stockledger,BIZTransactionType biztransactiontype,
           BIZTransactionClass biztransactionclass,Item item,
           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,
           ItemBrand itembrand,Model model,
           MAllocation allocation,AllocationType allocationtype,
           WorkCenter workcenter,Department department,
           UOM uom,MaterialAccount materialaccount,Account account
         where 1=1
           and stockledger.BizTransactionType.Id = biztransactiontype.Id
           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id
           and biztransactionclass.IsConsumption IN (0)
           and stockledger.Item.Id = item.Id
           and stockledger.SKU.Id = sku.Id
           and item.Category.Id = itemcategory.Id
           and item.SubCategory.Id = itemsubcategory.Id
           and item.ItemGroup.Id = itemgroup.Id
           and item.ItemBrand.Id = itembrand.Id
           and item.Model.Id = model.Id
           and stockledger.Allocation.AllocationType.Id = allocationtype.Id
           and stockledger.Allocation.Id = allocation.Id
           and stockledger.WorkCenter.Id = workcenter.Id
           and stockledger.WorkCenter.Department.Id = department.Id
           and stockledger.UOM = uom.Id 
           and item.MaterialAccount.Id = materialaccount.Id
           and materialaccount.ConsumptionAccount.Id = account.Id 
";
        /// <summary>
        /// Totals the same rows as the summary query, because its from and where clauses match it
        /// word for word. As written, it selects only aggregates with no grouping, so it returns
        /// one row. TotalPostedCost divides sums over the whole row set, so it is not an average of
        /// the summary lines' PostedCost values. For example, lines costing 10 for 10 units and 20
        /// for 30 units give 700 / 40 = 17.5, not 15. It meets the same zero divisor when
        /// GoodQuantity sums to zero.
        /// </summary>
        public const string GET_CONSUMPTION_SUMMARY_TOTAL = @"Select 

           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.TransactionQuantity*-1 else stockledger.TransactionQuantity  end ) as  TotalIssueQuantity,
           sum(CASE WHEN stockledger.StockPostType in (0) then stockledger.GoodQuantity*-1 else stockledger.GoodQuantity end  ) as TotalIssueGoodQuantity,
           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue  end) as TotalIssueValue,
           sum( CASE WHEN stockledger.StockPostType in (0) then stockledger.PostedValue*-1 else stockledger.PostedValue end) as TotalIssueGoodValue,
           sum(stockledger.PostedValue)/sum(stockledger.GoodQuantity) as TotalPostedCost
       
         from
           StockLedger stockledger,BIZTransactionType biztransactiontype,
           BIZTransactionClass biztransactionclass,Item item,
           SKU sku,ItemCategory itemcategory,ItemSubCategory itemsubcategory,ItemGroup itemgroup,
           ItemBrand itembrand,Model model,
           MAllocation allocation,AllocationType allocationtype,
           WorkCenter workcenter,Department department,
           UOM uom,MaterialAccount materialaccount,Account account
         where 1=1
           and stockledger.BizTransactionType.Id = biztransactiontype.Id
           and biztransactiontype.BIZTransactionTypeClassId = biztransactionclass.Id
           and biztransactionclass.IsConsumption IN (0)
           and stockledger.Item.Id = item.Id
           and stockledger.SKU.Id = sku.Id
           and item.Category.Id = itemcategory.Id
           and item.SubCategory.Id = itemsubcategory.Id
           and item.ItemGroup.Id = itemgroup.Id
           and item.ItemBrand.Id = itembrand.Id
           and item.Model.Id = model.Id
           and stockledger.Allocation.AllocationType.Id = allocationtype.Id
           and stockledger.Allocation.Id = allocation.Id
           and stockledger.WorkCenter.Id = workcenter.Id
           and stockledger.WorkCenter.Department.Id = department.Id
           and stockledger.UOM = uom.Id
           and item.MaterialAccount.Id = materialaccount.Id
           and materialaccount.ConsumptionAccount.Id = account.Id 
";
    }
}
