using System;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;
using TalraVia.Poco;

namespace TalraVia.CustomCode.Stock
{
    public partial class StockLedgerDAL : IStockLedgerDAL
    {
        /// <summary>
        /// +1 for an inward (StockPostType 0) ledger row, -1 for an outward one.
        /// </summary>
        internal const string Sign = "(case when sl.STOCKPOSTTYPE = 0 then 1 else -1 end)";

        /// <summary>
        /// Stock ledger rows (alias sl) with their item, SKU, store, OU, item classes, stock UOM,
        /// transaction type and party; only inward and outward postings. Criteria follow as "and ...".
        /// </summary>
        internal const string LedgerFrom = @"
 from TSTOCKLEDGER sl
 join MITEM item on item.ITEMID = sl.ITEMID
 left join MSKU sku on sku.SKUID = sl.SKUID
 left join MSTORE store on store.STOREID = sl.STOREID
 left join MORGANIZATIONUNIT ou on ou.OUID = sl.OUID
 left join MITEMCATEGORY category on category.ITEMCATEGORYID = item.CATEGORYID
 left join MITEMSUBCATEGORY subcategory on subcategory.ITEMSUBCATEGORYID = item.SUBCATEGORYID
 left join MITEMGROUP itemgroup on itemgroup.ITEMGROUPID = item.ITEMGROUPID
 left join MITEMBRAND itembrand on itembrand.ITEMBRANDID = item.ITEMBRANDID
 left join MMODEL model on model.MODELID = item.MODELID
 left join MUOM uom on uom.UOMID = item.STOCKUOMID
 left join MBIZTRANSACTIONTYPE bt on bt.BIZTRANSACTIONTYPEID = sl.BIZTRANSACTIONTYPEID
 left join MPARTYBRANCH pb on pb.PARTYBRANCHID = sl.PARTYBRANCHID
 left join MPARTY party on party.PARTYID = pb.PARTYID
 where sl.STOCKPOSTTYPE in (0, 1)";

        /// <summary>
        /// Criteria fields of the stock ledger reports and their columns in LedgerFrom.
        /// </summary>
        internal static readonly string[,] LedgerMap = {
            {"OUId", "sl.OUID"}, {"StoreId", "sl.STOREID"}, {"ItemId", "sl.ITEMID"}, {"SKUId", "sl.SKUID"},
            {"ItemCategoryId", "item.CATEGORYID"}, {"ItemSubCategoryId", "item.SUBCATEGORYID"},
            {"ItemGroupId", "item.ITEMGROUPID"}, {"ItemBrandId", "item.ITEMBRANDID"}, {"ItemModelId", "item.MODELID"},
            {"MaterialAccountId", "item.MATERIALACCOUNTID"}, {"MaterialOwnershipType", "sl.MATERIALOWNERSHIPTYPE"},
            {"LocationType", "sl.LOCATIONTYPE"}, {"IsStockValue", "store.ISSTOCKVALUE"},
            {"BizTransactionTypeId", "sl.BIZTRANSACTIONTYPEID"}, {"PartyBranchId", "sl.PARTYBRANCHID"},
            {"PartyId", "pb.PARTYID"}, {"AllocationId", "sl.ALLOCATIONID"}
        };

        /// <summary>
        /// LedgerMap plus the period, which then limits the ledger rows themselves.
        /// </summary>
        internal static readonly string[,] LedgerPeriodMap = WithPeriod(LedgerMap, "sl.STOCKLEDGERDATE");

        /// <summary>
        /// The map with PeriodFromDate and PeriodToDate on the given date column.
        /// </summary>
        internal static string[,] WithPeriod(string[,] Map, string DateColumn)
        {
            string[,] Result = new string[Map.GetLength(0) + 2, 2];
            Array.Copy(Map, Result, Map.Length);
            Result[Map.GetLength(0), 0] = "PeriodFromDate";
            Result[Map.GetLength(0), 1] = DateColumn;
            Result[Map.GetLength(0) + 1, 0] = "PeriodToDate";
            Result[Map.GetLength(0) + 1, 1] = DateColumn;
            return Result;
        }

        /// <summary>
        /// The value of the first criterion named FieldName (case ignored), or null.
        /// </summary>
        internal static object CriteriaValue(CriteriaDTO CriteriaDTO, string FieldName)
        {
            if (CriteriaDTO == null || CriteriaDTO.SectionCriteriaList == null)
            {
                return null;
            }
            foreach (SectionCriteriaDTO Section in CriteriaDTO.SectionCriteriaList)
            {
                foreach (AttributesCriteriaDTO Attribute in Section.AttributesCriteriaList ?? new List<AttributesCriteriaDTO>())
                {
                    if (string.Equals(Attribute.FieldName, FieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        return Attribute.FieldValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The criterion as an int, or Default when it is not given.
        /// </summary>
        internal static int CriteriaInt(CriteriaDTO CriteriaDTO, string FieldName, int Default)
        {
            object Value = CriteriaValue(CriteriaDTO, FieldName);
            return Value == null || Convert.ToString(Value).Trim() == "" ? Default : Convert.ToInt32(Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The epoch criterion (PeriodFromDate, PeriodToDate, ...) as a quoted SQL timestamp; a
        /// to-date is taken to the end of its day. Without the criterion the range stays open.
        /// </summary>
        internal static string PeriodDate(CriteriaDTO CriteriaDTO, string FieldName, bool EndOfDay)
        {
            object Value = CriteriaValue(CriteriaDTO, FieldName);
            DateTime Date = EndOfDay ? new DateTime(9999, 12, 31) : new DateTime(1900, 1, 1);
            if (Value != null && Convert.ToString(Value).Trim() != "")
            {
                Date = new CommonFunctionFrameDAL().FromEpoch(Convert.ToInt64(Value, CultureInfo.InvariantCulture)).Date;
            }
            return "'" + Date.ToString(EndOfDay ? "yyyy-MM-dd 23:59:59" : "yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// Opening (before From), inward and outward (from From on) and closing sums of one ledger
        /// column, named by Names (null skips one); the query must keep rows up to the to-date.
        /// </summary>
        internal static string Movement(string Column, string From, params string[] Names)
        {
            string[] Parts = {
                "sum(case when sl.STOCKLEDGERDATE < " + From + " then " + Sign + " * " + Column + " else 0 end)",
                "sum(case when sl.STOCKLEDGERDATE >= " + From + " and sl.STOCKPOSTTYPE = 0 then " + Column + " else 0 end)",
                "sum(case when sl.STOCKLEDGERDATE >= " + From + " and sl.STOCKPOSTTYPE = 1 then " + Column + " else 0 end)",
                "sum(" + Sign + " * " + Column + ")"
            };
            List<string> Columns = new List<string>();
            for (int i = 0; i < Parts.Length; i++)
            {
                if (Names[i] != null)
                {
                    Columns.Add(Parts[i] + " as " + Names[i]);
                }
            }
            return string.Join(",\n ", Columns);
        }

        /// <summary>
        /// Id, code and name columns of the grouping dimension Type, as in
        /// GetStockLedgerAbstractDetailNew: 0 item, 1 SKU, 2 category, 3 sub category, 4 group,
        /// 5 brand, 6 model, 7 store, 12 OU.
        /// </summary>
        internal static string[] Dimension(int Type)
        {
            switch (Type)
            {
                case 1: return new[] { "sl.SKUID", "sku.SKUCODE", "sku.SKUNAME" };
                case 2: return new[] { "item.CATEGORYID", "category.ITEMCATEGORYCODE", "category.ITEMCATEGORYNAME" };
                case 3: return new[] { "item.SUBCATEGORYID", "subcategory.ITEMSUBCATEGORYCODE", "subcategory.ITEMSUBCATEGORYNAME" };
                case 4: return new[] { "item.ITEMGROUPID", "itemgroup.ITEMGROUPCODE", "itemgroup.ITEMGROUPNAME" };
                case 5: return new[] { "item.ITEMBRANDID", "itembrand.ITEMBRANDCODE", "itembrand.ITEMBRANDNAME" };
                case 6: return new[] { "item.MODELID", "model.MODELCODE", "model.MODELNAME" };
                case 7: return new[] { "sl.STOREID", "store.STORECODE", "store.STORENAME" };
                case 12: return new[] { "sl.OUID", "ou.ORGANIZATIONUNITCODE", "ou.ORGANIZATIONUNITNAME" };
                default: return new[] { "sl.ITEMID", "item.ITEMCODE", "item.ITEMNAME" };
            }
        }

        /// <summary>
        /// Runs a report: the criteria of Map are added to Sql, then Tail (group by, order by,
        /// closing of a sub query). Count gives one row made by Counted from the number of rows;
        /// otherwise the page FirstNumber/MaxResult is returned.
        /// </summary>
        internal static List<T> RunReport<T>(string Sql, string Tail, string[,] Map, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count, Func<long, T> Counted)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Query = CommonFunctionDAL.ApplyCriteria(Sql, Map, CriteriaDTO, LoginDTO) + "\n" + Tail;
                List<T> Result = Count ? new List<T> { Counted(GenericDal.TotalCountSql(Query, LoginDTO, true)) }
                    : GenericDal.ExceuteSelectQuery<T>(Query, LoginDTO, FirstNumber, MaxResult);
                GenericDal.Commit();
                return Result;
            }
            catch (Exception)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw;
            }
            finally
            {
                GenericDal = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// The SQL that deletes the stock ledger rows of one document (transaction type, object
        /// type and object id together); the caller runs it in its own session.
        /// </summary>
        public string DeleteStockLedgerDetails(int BizTransactionTypeId, int ObjectTypeId, int ObjectId)
        {
            return "delete from TSTOCKLEDGER where BIZTRANSACTIONTYPEID = " + BizTransactionTypeId.ToString(CultureInfo.InvariantCulture)
                + " and OBJECTTYPEID = " + ObjectTypeId.ToString(CultureInfo.InvariantCulture)
                + " and OBJECTID = " + ObjectId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The stock ledger rows of the period, one a posting, with inward or outward quantity.
        /// </summary>
        public List<StockLedgerReportDTO> GetStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            string Sql = @"select sl.STOCKLEDGERDATE as StockLedgerDate, sl.STOCKLEDGERNUMBER as StockLedgerNumber,
 sl.REFERENCENUMBER as ReferenceNumber, sl.REFERENCEDATE as ReferenceDate,
 sl.BIZTRANSACTIONTYPEID as BizTransactionTypeId, bt.BIZTRANSACTIONTYPECODE as BizTransactionTypeCode,
 bt.BIZTRANSACTIONTYPENAME as BizTransactionTypeName, bt.BIZTRANSACTIONCLASSID as BizTransactionClassId,
 sl.PARTYBRANCHID as PartyBranchId, pb.PARTYBRANCHCODE as PartyBranchCode, pb.PARTYBRANCHNAME as PartyBranchName,
 pb.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName,
 sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName,
 uom.UOMID as UOMId, uom.UOMCODE as UOMCode, uom.UOMNAME as UOMName, sl.STOCKPOSTTYPE as StockPostType,
 case when sl.STOCKPOSTTYPE = 0 then sl.GOODQUANTITY else 0 end as InwardQuantity,
 case when sl.STOCKPOSTTYPE = 1 then sl.GOODQUANTITY else 0 end as OutwardQuantity,
 sl.OTHERQUANTITY as OtherQuantity, sl.RATE as Rate, sl.POSTEDCOST as PostedCost, sl.POSTEDVALUE as PostedValue" + LedgerFrom;
            return RunReport(Sql, "order by sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER", LedgerPeriodMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new StockLedgerReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Stock and value of each item of the OU before PeriodFromDate (epoch milliseconds, or
        /// a date text in the invariant culture).
        /// </summary>
        public List<StockLedgerReportDTO> GetStockLedgerOpeningStock(int OUId, string PeriodFromDate, LoginDTO LoginDTO)
        {
            long Epoch;
            DateTime FromDate = long.TryParse(PeriodFromDate, NumberStyles.Integer, CultureInfo.InvariantCulture, out Epoch)
                ? new CommonFunctionFrameDAL().FromEpoch(Epoch) : DateTime.Parse(PeriodFromDate, CultureInfo.InvariantCulture);
            string Sql = @"select sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName,
 uom.UOMID as UOMId, uom.UOMCODE as UOMCode, uom.UOMNAME as UOMName,
 sum(" + Sign + " * sl.GOODQUANTITY) as OpeningStock, sum(" + Sign + " * sl.POSTEDVALUE) as PostedValue" + LedgerFrom + @"
 and sl.OUID = " + OUId.ToString(CultureInfo.InvariantCulture) + " and sl.STOCKLEDGERDATE < '" + FromDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
            return RunReport(Sql, "group by sl.ITEMID, item.ITEMCODE, item.ITEMNAME, uom.UOMID, uom.UOMCODE, uom.UOMNAME order by item.ITEMCODE",
                null, -1, -1, null, LoginDTO, false, n => new StockLedgerReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Opening, inward, outward and closing stock and value of the period by the dimension
        /// Type (see Dimension); every row carries the report totals.
        /// </summary>
        public List<StockLedgerSummaryReportDTO> GetStockLedgerSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            string From = PeriodDate(CriteriaDTO, "PeriodFromDate", false);
            string[] Dim = Dimension(Type);
            string Sql = @"select s.*, sum(s.OpeningValue) over () as TotalOpeningValue, sum(s.InwardPostedValue) over () as TotalInwardPostedValue,
 sum(s.OutwardPostedValue) over () as TotalOutwardPostedValue, sum(s.ClosingValue) over () as TotalClosingValue,
 sum(s.OpeningStock) over () as TotalOpeningStock, sum(s.InwardQuantity) over () as TotalInwardQuantity,
 sum(s.OutwardQuantity) over () as TotalOutwardQuantity, sum(s.ClosingStock) over () as TotalClosingStock
 from (select " + Dim[0] + " as Id, " + Dim[1] + " as Code, " + Dim[2] + " as Name, "
                + (Type == 0 ? "max(uom.UOMCODE)" : "''") + " as UOM, " + Type.ToString(CultureInfo.InvariantCulture) + " as Type,\n "
                + Movement("sl.GOODQUANTITY", From, "OpeningStock", "InwardQuantity", "OutwardQuantity", "ClosingStock") + ",\n "
                + Movement("sl.POSTEDVALUE", From, "OpeningValue", "InwardPostedValue", "OutwardPostedValue", "ClosingValue") + LedgerFrom
                + "\n and sl.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            return RunReport(Sql, "group by " + string.Join(", ", Dim) + ") s order by s.Code", LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new StockLedgerSummaryReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Product cost rows matching the criteria (ItemId, SKUId, OUId, Type, ...), the latest
        /// first; callers take the first row's MaterialCost as the rate to post.
        /// </summary>
        public IList<ProductCost> GetPostedCost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string Sql = @"select pc.ITEMID as ItemId, pc.SKUID as SKUId, pc.TYPE as Type, pc.QUANTITY as Quantity,
 pc.FROMDATE as FromDate, pc.TODATE as ToDate, pc.MATERIALCOST as MaterialCost, pc.MATERIALPROCESSCOST as MaterialProcessCost,
 pc.MATERIALCHARGESCOST as MaterialChargesCost, pc.MATERIALTOTALCOST as MaterialTotalCost, pc.PROCESSCOST as ProcessCost,
 pc.CHARGESCOST as ChargesCost, pc.REVENUE as Revenue, pc.TOTALCOST as TotalCost
 from MPRODUCTCOST pc where 1 = 1";
            string[,] Map = { {"ItemId", "pc.ITEMID"}, {"SKUId", "pc.SKUID"}, {"OUId", "pc.OUID"}, {"Type", "pc.TYPE"} };
            return RunReport(Sql, "order by pc.FROMDATE desc", Map, -1, -1, CriteriaDTO, LoginDTO, false, n => new ProductCost());
        }

        /// <summary>
        /// The postings of the period with their quantity, cost and value, for valuing stock.
        /// </summary>
        public IList<StockValuationDTO> GetStockValuation(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            string Sql = @"select sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sl.STOCKLEDGERDATE as Period,
 sl.STOCKPOSTTYPE as InOut, bt.BIZTRANSACTIONTYPENAME as Type, sl.STOCKLEDGERNUMBER as Number,
 sl.GOODQUANTITY as GoodQuantity, sl.POSTEDCOST as PostedCost, sl.POSTEDVALUE as PostedValue" + LedgerFrom;
            return RunReport(Sql, "order by item.ITEMCODE, sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER", LedgerPeriodMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count,
                n => new StockValuationDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Item ledger: the postings of the period with good, rejected, rework and other quantities
        /// in and out, and the running closing stock of the item and SKU (counted from the first posting).
        /// </summary>
        public List<ItemStockLedgerReportDTO> GetItemStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            string Sql = @"select * from (select row_number() over (order by sl.ITEMID, sl.SKUID, sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER) as SLNO,
 sl.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sl.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 sl.STOREID as StoreId, store.STORECODE as StoreCode, store.STORENAME as StoreName,
 sl.PARTYBRANCHID as PartyBranchId, pb.PARTYBRANCHCODE as PartyBranchCode, pb.PARTYBRANCHNAME as PartyBranchName,
 pb.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName,
 sl.STOCKLEDGERDATE as StockLedgerDate, sl.STOCKLEDGERNUMBER as StockLedgerNumber, sl.REFERENCENUMBER as ReferenceNumber,
 sl.REFERENCEDATE as ReferenceDate, sl.BIZTRANSACTIONTYPEID as BIZtransactionTypeId, bt.BIZTRANSACTIONTYPECODE as BIZtransactionTypeCode,
 bt.BIZTRANSACTIONTYPENAME as BIZtransactionTypeName, bt.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
 sl.OBJECTTYPEID as ObjectTypeId, sl.OBJECTID as ObjectId, sl.STOCKPOSTTYPE as StockPostType,
 case when sl.STOCKPOSTTYPE = 0 then sl.ACTUALQUANTITY else 0 end as InwardQuantity,
 case when sl.STOCKPOSTTYPE = 1 then sl.ACTUALQUANTITY else 0 end as OutwardQuantity,
 case when sl.STOCKPOSTTYPE = 0 then sl.GOODQUANTITY else 0 end as InwardGoodQuantity,
 case when sl.STOCKPOSTTYPE = 1 then sl.GOODQUANTITY else 0 end as OutwardGoodQuantity,
 case when sl.STOCKPOSTTYPE = 0 then sl.REJECTEDQUANTITY else 0 end as InwardRejectedQuantity,
 case when sl.STOCKPOSTTYPE = 1 then sl.REJECTEDQUANTITY else 0 end as OutwardRejectedQuantity,
 case when sl.STOCKPOSTTYPE = 0 then sl.REWORKQUANTITY else 0 end as InwardReworkQuantity,
 case when sl.STOCKPOSTTYPE = 1 then sl.REWORKQUANTITY else 0 end as OutwardReworkQuantity,
 case when sl.STOCKPOSTTYPE = 0 then sl.OTHERQUANTITY else 0 end as InwardOtherQuantity,
 case when sl.STOCKPOSTTYPE = 1 then sl.OTHERQUANTITY else 0 end as OutwardOtherQuantity,
 sl.RATE as Rate, sl.POSTEDCOST as PostedCost, sl.POSTEDVALUE as PostedValue,
 sum(" + Sign + @" * sl.GOODQUANTITY) over (partition by sl.ITEMID, sl.SKUID order by sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER rows unbounded preceding) as RunningClosing,
 sum(" + Sign + @" * sl.POSTEDVALUE) over (partition by sl.ITEMID, sl.SKUID order by sl.STOCKLEDGERDATE, sl.STOCKLEDGERNUMBER rows unbounded preceding) as ClosingPostedValue" + LedgerFrom
                + "\n and sl.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            return RunReport(Sql, ") ledger where ledger.StockLedgerDate >= " + PeriodDate(CriteriaDTO, "PeriodFromDate", false) + " order by ledger.SLNO",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new ItemStockLedgerReportDTO { NumberOfRecords = n });
        }

        /// <summary>
        /// Marks the items of the OU without a stock posting in the last NoOfDays days as
        /// non-transacted (MITEMOU.ISNONTRANSACTED 1) and the others as transacted.
        /// </summary>
        public bool BatchPostingForNonTransactedItem(int OuId, int NoOfDays, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Ou = OuId.ToString(CultureInfo.InvariantCulture);
                GenericDal.ExceuteUpdateQuery("update MITEMOU set ISNONTRANSACTED = case when exists (select 1 from TSTOCKLEDGER sl where sl.ITEMID = MITEMOU.ITEMID and sl.OUID = "
                    + Ou + " and sl.STOCKLEDGERDATE >= current_date - " + NoOfDays.ToString(CultureInfo.InvariantCulture) + ") then 0 else 1 end where OUID = " + Ou, LoginDTO);
                GenericDal.Commit();
                return true;
            }
            catch (Exception)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw;
            }
            finally
            {
                GenericDal = null;
            }
        }

        /// <summary>
        /// Opening, inward, outward and closing value of the period by two levels: the OU (Id1)
        /// and the dimension Type (Id2, see Dimension).
        /// </summary>
        public List<StockLedgerSummaryLevel2DTO> GetStockLedgerLevel2(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            string[] Dim = Dimension(Type);
            string Sql = "select sl.OUID as Id1, ou.ORGANIZATIONUNITCODE as Code1, ou.ORGANIZATIONUNITNAME as Name1, "
                + Dim[0] + " as Id2, " + Dim[1] + " as Code2, " + Dim[2] + " as Name2, " + Type.ToString(CultureInfo.InvariantCulture) + " as Type,\n "
                + Movement("sl.POSTEDVALUE", PeriodDate(CriteriaDTO, "PeriodFromDate", false), "OpeningValue", "InwardValue", "OutwardValue", "ClosingValue")
                + LedgerFrom + "\n and sl.STOCKLEDGERDATE <= " + PeriodDate(CriteriaDTO, "PeriodToDate", true);
            return RunReport(Sql, "group by sl.OUID, ou.ORGANIZATIONUNITCODE, ou.ORGANIZATIONUNITNAME, " + string.Join(", ", Dim) + " order by 2, 5",
                LedgerMap, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, n => new StockLedgerSummaryLevel2DTO { NumberOfRecords = n });
        }
    }
}
