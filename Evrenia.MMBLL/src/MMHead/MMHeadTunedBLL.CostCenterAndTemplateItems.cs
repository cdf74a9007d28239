/*
 * Validates and builds cost center data for an MM document before it is saved, and expands
 * template items into their bill-of-material component lines. Both private methods take the
 * caller's MMHeadDTO and change it in place, then return that same instance. The cost center step
 * checks each detail line's cost center against its account. It then rebuilds each voucher
 * detail's cost center allocations by grouping the detail lines by cost center and summing their
 * basic values and realisation charges. The expansion step reads the transaction type, loads BOM
 * components that are valid on the document date, gives each component an account and charge rows,
 * and appends them after the existing detail lines.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using TalraVia.DTO.Charge;
using TalraVia.DTO.BOM;

namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
    using Item = TalraVia.Poco.Item;
    /// <summary>
    /// Evrenia.MMBLL.MMHead - TYPE CODE - BLTUN001 FILE CODE - 099
    /// </summary>
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
       
        #region AddCostCenterDuringMMSave
        /// <summary>
        /// Returns the same MMHeadDTO it receives. Validation and allocation only run when
        /// IsCostCeter is 0. IsMultipleCostCategory decides between two outcomes when some lines
        /// carry a LocationId other than -1: rejecting the whole document, or checking each line's
        /// account against its cost center. Account and cost center lookups go through the
        /// GenericDal passed in, so this method neither commits nor rolls back.
        /// </summary>
        private MMHeadDTO AddCostCenterDuringMMSave(MMHeadDTO MMHeadDTO,byte IsCostCeter,byte IsMultipleCostCategory, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            #region  kit grid validation
             // This is a second reference to the caller's object, not a copy, so every assignment
             // below changes the caller's DTO.
             MMHeadDTO MMHeadDTODeserialization = MMHeadDTO;
             var CommonFunctionBLL = new CommonFunctionFrameDAL();
             string JsonSerializerString = "";
             List<MMDetailDTO> TempMMDetailDTO = null;
             List<MMDetailDTO> MMDetailDTOsForLocationPosting = null;
             List<MMChargesDTO> TempMMExpenseDTO = null;


             try
             {
                 // The detail list is serialised to JSON and read back, which gives a separate
                 // list of separate objects. Filtering and grouping then work on that copy, while
                 // writes go to MMHeadDTODeserialization.
                 JsonSerializerString = CommonFunctionBLL.SerializeJosn(MMHeadDTODeserialization.MMDetailArray);
                 TempMMDetailDTO = CommonFunctionBLL.JsonDeserializerString<List<MMDetailDTO>>(JsonSerializerString);

                 MMDetailDTOsForLocationPosting = TempMMDetailDTO.FindAll(o => o.LocationId == -1);

                 // A count mismatch means at least one line has a LocationId other than -1. For
                 // example, with 3 lines of which 2 have LocationId -1, the counts are 3 and 2, so
                 // this block runs. Unless IsMultipleCostCategory allows it, the whole document is
                 // rejected.
                 if ((TempMMDetailDTO.Count != MMDetailDTOsForLocationPosting.Count) && IsCostCeter == 0)
                 {
                     if(IsMultipleCostCategory==0)
                     {
                         throw new NotFoundException("CostCentrer is not selected for some Item grid pl check.." );
                     }
                     for (int Count = 0; Count < MMHeadDTODeserialization.MMDetailArray.Count; Count++)
                     {
                          // Lines with AccountId -1 have no account to check, so they are skipped
                          // before the Get call.
                          if (MMHeadDTODeserialization.MMDetailArray[Count].AccountId == -1) continue;
                         AccountsDAL.Poco.Account TempAccount = GenericDal.Get<AccountsDAL.Poco.Account>(MMHeadDTODeserialization.MMDetailArray[Count].AccountId, LoginDTO, null);
                         // The rule depends on the string "-1" in ApplicableCostCenterIds. An
                         // account with that value must have no cost center on the line
                         // (CostCenterId -1). An account with any other value must have a cost
                         // center. Either violation throws and names the account.
                         if(TempAccount.ApplicableCostCenterIds=="-1")
                         {
                             if (MMHeadDTODeserialization.MMDetailArray[Count].CostCenterId != -1)
                             {
                                 throw new MethodNotAllowedException("Account "+MMHeadDTODeserialization.MMDetailArray[Count].AccountName+"  has no ApplicableCostCenterIds but Costcenter is selected..");
                             }
                         }
                         else
                         {
                             if (MMHeadDTODeserialization.MMDetailArray[Count].CostCenterId == -1)
                             {
                                 throw new MethodNotAllowedException("Account " + MMHeadDTODeserialization.MMDetailArray[Count].AccountName + "  has ApplicableCostCenterId but Costcenter is not selected..");
                             }
                         }
                         
                     }

                 }

                 // For an existing head (nonzero MMHeadId), every voucher detail gets an empty
                 // cost center list, so the Count == 0 check below rebuilds all of them. For a new
                 // head, lists that already have entries are kept as they are.
                 if (MMHeadDTODeserialization.MMHeadId != 0)      //save dont clear detail cost centers
                 {
                     for (int dtls = 0; dtls < MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray.Count; dtls++)
                     {
                         MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[dtls].VoucherCostCenterArray = new List<VoucherCostCenterDTO>();
                     }
                 }


                 // Allocation needs a voucher, at least one line with LocationId -1, and
                 // IsCostCeter 0. If any of these is missing, the voucher cost center lists are
                 // left as they are after the reset above.
                 if (MMHeadDTODeserialization.VoucherDTO != null && MMDetailDTOsForLocationPosting.Count > 0 && IsCostCeter == 0)
                 {


                     #region Voucher Cost Center
                     for (int VQ = 0; VQ < MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray.Count; VQ++)
                     {
                         // A null list is turned into an empty list so that the Count check below
                         // treats it as needing allocation, instead of failing.
                         if (MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherCostCenterArray == null)
                         {
                             MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherCostCenterArray = new List<VoucherCostCenterDTO>();
                         }

                         // Only voucher details with no cost center entries are rebuilt. Entries
                         // that are already filled in are never recalculated.
                         if (MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherCostCenterArray.Count == 0)
                         {
                             // A fresh detached copy is taken for each voucher detail, so nothing
                             // done in an earlier iteration carries over into the grouping.
                             JsonSerializerString = CommonFunctionBLL.SerializeJosn(MMHeadDTODeserialization.MMDetailArray);
                             TempMMDetailDTO = CommonFunctionBLL.JsonDeserializerString<List<MMDetailDTO>>(JsonSerializerString);

                             // Keeps the lines that belong to this voucher detail by
                             // VoucherDetailSlNo, then keeps the first line for each distinct
                             // CostCenterId. For example, lines with cost centers 5, 5, 7 and -1
                             // give three representatives: 5, 7 and -1.
                             List<MMDetailDTO> UniqueMMDetailDTOs = TempMMDetailDTO.FindAll(o => o.VoucherDetailSlNo == MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherDetailSlNo).GroupBy(x => new { x.CostCenterId }).Select(grp => grp.First()).ToList();

                             List<VoucherCostCenterDTO> VoucherCostCenterArrayList = new List<VoucherCostCenterDTO>();
                             for (int UniCount = 0; UniCount < UniqueMMDetailDTOs.Count; UniCount++)
                             {
                                 // The -1 representative produces no entry. UniCount still counts
                                 // it, though, so if the representatives are -1 and then 5, the
                                 // entry for 5 gets serial number 2.
                                 if(UniqueMMDetailDTOs[UniCount].CostCenterId!=-1)
                                 {

                                 CostCenter Cc = GenericDal.Get<CostCenter>(UniqueMMDetailDTOs[UniCount].CostCenterId, LoginDTO, null);
                                 // The cost category is found through the cost center's type. The
                                 // first matching category is used, and -1 is used when none
                                 // matches.
                                 IList<CostCategory> CC = GenericDal.GetCondition<CostCategory>("CostCategoryCostCenterType.Id", Cc.CostCenterType.Id, OperationType.Equal, LoginDTO);
                                 #region Saving VoucherCostCenterDTO

                                 VoucherCostCenterDTO VoucherCostCenterDTO = new VoucherCostCenterDTO();

                                 // Both serial numbers come from the representative's position in
                                 // the grouped list, so they always hold the same value.
                                 VoucherCostCenterDTO.VoucherCostCenterSlno = (short)(UniCount + 1);

                                 VoucherCostCenterDTO.VoucherCostCenterCostCategorySlno = (short)(UniCount + 1);
                                 if (CC.Count > 0)
                                 {
                                     VoucherCostCenterDTO.CostCategoryId = CC[0].Id;
                                 }
                                 else
                                 {
                                     VoucherCostCenterDTO.CostCategoryId = -1;
                                 }
                                 VoucherCostCenterDTO.CostCenterId = UniqueMMDetailDTOs[UniCount].CostCenterId;

                                 // Lines are gathered by cost center and voucher detail, and also
                                 // by the LocationId of the representative. A line with the same
                                 // cost center but a different LocationId from that first line is
                                 // left out of this amount.
                                 List<MMDetailDTO> SelectedMMDetailDTOs = TempMMDetailDTO.FindAll(o => o.LocationId == UniqueMMDetailDTOs[UniCount].LocationId && o.CostCenterId == UniqueMMDetailDTOs[UniCount].CostCenterId && o.VoucherDetailSlNo == MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherDetailSlNo);

                                 List<MMChargesDTO> MMExpenseDTOsForBasicValue;                                
                              
                                 double MMDetailBasicValue = 0;
                                 double plus=0, minus=0;
                                 for (int i = 0; i < SelectedMMDetailDTOs.Count; i++)      //charges added
                                 {
                                     JsonSerializerString = CommonFunctionBLL.SerializeJosn(SelectedMMDetailDTOs[i].MMChargesArray);
                                     TempMMExpenseDTO = CommonFunctionBLL.JsonDeserializerString<List<MMChargesDTO>>(JsonSerializerString);
                                     // Only charges flagged ChargeDetailIncludeInRealisation == 1
                                     // count toward the allocation. Their plus and minus amounts
                                     // are added up separately across all selected lines.
                                     MMExpenseDTOsForBasicValue = TempMMExpenseDTO.FindAll(o => o.ChargeDetailIncludeInRealisation == 1);
                                     double plusCalculatedValue = MMExpenseDTOsForBasicValue.Sum(obj => obj.MMChargesAmountPlus);
                                     double minusCalculatedValue = MMExpenseDTOsForBasicValue.Sum(obj => obj.MMChargesAmountMinus);
                                     plus = plus + plusCalculatedValue;
                                     minus = minus + minusCalculatedValue;
                                 }
                                 for (int bill = 0; bill < SelectedMMDetailDTOs.Count; bill++)
                                 {
                                     MMDetailBasicValue = MMDetailBasicValue + SelectedMMDetailDTOs[bill].MMDetailItemBasicValue;                                    

                                 }
                                 // Allocated amount = total basic value + plus charges − minus
                                 // charges. For example, basic values of 1000 and 500 with 50 plus
                                 // and 20 minus give 1530.
                                 VoucherCostCenterDTO.VoucherCostCenterAllocatedAmount = MMDetailBasicValue + plus - minus;
                                 
                                        VoucherCostCenterArrayList.Add(VoucherCostCenterDTO);
                                      #endregion
                                 }
                             }
                             MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherCostCenterArray = VoucherCostCenterArrayList;

                             // The first allocation's cost center is copied onto the voucher
                             // detail only when the detail's own CostCenterId is -1. A value that
                             // is already set is kept.
                             if (MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherCostCenterArray.Count > 0)   //voucher detail costcenter should be first cost center
                             {
                                 if (MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].CostCenterId == -1)
                                 {
                                     MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].CostCenterId = MMHeadDTODeserialization.VoucherDTO.VoucherDetailArray[VQ].VoucherCostCenterArray[0].CostCenterId;
                                 }
                             }
                         }
                     }
                     #endregion
                 }
             }
             catch (Exception Ex)
             {
                 // The exception is rethrown to the caller. The finally block only clears local
                 // references and changes nothing in the DTO.
                 throw Ex;
             }
             finally
             {
                 CommonFunctionBLL = null;
                 JsonSerializerString = "";
                 TempMMDetailDTO = null;
                 MMDetailDTOsForLocationPosting = null;
                 TempMMExpenseDTO = null;
             }
            #endregion
            return MMHeadDTODeserialization;
        }
        #endregion

        #region  AddTemplateItemExpansion

        /// <summary>
        /// Expands detail lines whose item is a template into component lines taken from the bill
        /// of material. It works on its own DAL session, which is committed on success and rolled
        /// back on failure. Original lines are kept, and components are appended after them. For
        /// any KitExpansionType other than 0 or 2, the DTO is returned with its detail array
        /// unchanged.
        /// </summary>
        private MMHeadDTO AddTemplateItemExpansion(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {

             IGenericLazyLoadingFrameDAL GenericDAL = null;
             string query = "";//94.2
             IList<BOMDetailDTO> Temp = null;
             List<MMDetailDTO> MMHeadDTOForKIT = new List<MMDetailDTO>();
             IList<Charge> Temp1 = null;
             List<ChargeDTO> ChargeList = new List<ChargeDTO>();
             CommonFunctionFrameDAL CommonBLL = new CommonFunctionFrameDAL();
             IList<AccountDTO> Account = null;
             string HQL = "";
             List<MMDetailDTO> MMDetailDTONew = new List<MMDetailDTO>();

             try
             {
                 // A new NHibernate-backed DAL is created for this call, so the commit and
                 // rollback below only cover work done here.
                 GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                 AdminDAL.Poco.BIZTransactionType BIZTransactionTypeConstants = GenericDAL.Get<AdminDAL.Poco.BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);

                 if (BIZTransactionTypeConstants.KitExpansionType == 0 || BIZTransactionTypeConstants.KitExpansionType == 2)
                 {
                     // Loads the charge referenced by the transaction type's AdditionalCharge
                     // through HQL. If it is missing, the method throws before any line is
                     // expanded. Later only ChargeList[0] is used, as the template for component
                     // charge rows.
                     HQL = "Select charge  from Charge charge where 1=1  and charge.Id in(" + BIZTransactionTypeConstants.AdditionalCharge.Id.ToString() + ")";
                     Temp1 = GenericDAL.GetGenericCriteriaLoadQuery<Charge>(HQL, LoginDTO, -1, -1, null);
                     ChargeList = new List<ChargeDTO>();
                     for (int i = 0; i < Temp1.Count; i++)
                     {
                         var ChargeDTO = CommonBLL.GenericConversionPocoToDToFast<ChargeDTO>(Temp1[i]);
                         ChargeList.Add(ChargeDTO);
                     }
                     if (ChargeList.Count == 0)
                     {
                         throw new MethodNotAllowedException("Charge is not present for given charge id " + BIZTransactionTypeConstants.AdditionalCharge.Id.ToString());
                     }

                     for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                     {
                         // Each original line is copied into the new list in its original order.
                         // Components are collected separately and only appended after all
                         // originals have been processed.
                         MMDetailDTONew.Add(MMHeadDTO.MMDetailArray[i]);
                         Item Item = GenericDAL.Get<Item>(MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO, null);
                         // Only items with ItemorTemplate == 1 are expanded. Other lines pass
                         // through as they are.
                         if (Item.ItemorTemplate == 1)
                         {
                             // Selects the level-0 components of a BOM for this production item
                             // whose FROMDATE–TODATE range covers the document date. Each
                             // component quantity is scaled to the line's good quantity: for
                             // example, a BOM producing 10 with a component final quantity of 4,
                             // on a line of 25, gives 4 / 10 × 25 = 10.
                             query = "select  b.ItemId as BOMDetailItemId,c.itemcode as BOMDetailItemCode,c.ITEMName as BOMDetailItemName, (b.FINALQUANTITY/a.REQUIREDPRODUCTIONQUANTITY)*:dtlqty as FinalQtyToPost,c.isstockposting as ItemIsStockPosting,c.stockuomid as StockUomId \r\n            from\r\n            MBOM a, MBOMDetail B,MITEM C\r\n            where a.BOMID=B.BOMID\r\n            and a.FROMDATE<=':documentdate'\r\n            and a.TODATE>=':documentdate'\r\n            and b.BOmLevel= 0\r\n            and b.ITEMID=c.ITEMID\r\n            and a.productionitemid=:itemid\r\n";
                             // Placeholders are filled by text replacement. The date is written as
                             // dd-MMM-yyyy into the quotes that already surround :documentdate in
                             // the query.
                             query = query.Replace(":documentdate", MMHeadDTO.MMHeadDate.ToString("dd-MMM-yyyy"));//94.2
                             query = query.Replace(":dtlqty", MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity.ToString());
                             query = query.Replace(":itemid", MMHeadDTO.MMDetailArray[i].ItemId.ToString());
                             Temp = GenericDAL.ExceuteSelectQuery<BOMDetailDTO>(query, LoginDTO, -1, -1, null);

                             for (int j = 0; j < Temp.Count; j++)
                             {
                                 MMDetailDTO MMDetailDTONieww = new MMDetailDTO();
                                 MMDetailDTONieww.MMDetailProductDescription = Temp[j].BOMDetailItemName;
                                 MMDetailDTONieww.InterOUId = -1;
                                 MMDetailDTONieww.ReferenceEmployeeId = -1;
                                 MMDetailDTONieww.ReferenceDocumentDetailId = -1;
                                 MMDetailDTONieww.MMDetailRecoveryType = 1;
                                 MMDetailDTONieww.MMDetailMRPRate = 0;
                                 // This runs once for each component created, so the head bill
                                 // value becomes 0 whenever at least one template yields a
                                 // component.
                                 MMHeadDTO.MMHeadBillValue = 0;//Added 20-Jan-2015 - KIT Charge Issue fix
                                 // Serial numbers continue after the original lines and restart
                                 // for each template. For example, with 3 original lines, a
                                 // template with 2 components gives 4 and 5, and a second
                                 // template's components also get 4 and 5.
                                 MMDetailDTONieww.MMDetailSlNo = Convert.ToInt16(MMHeadDTO.MMDetailArray.Count + j + 1);
                                 // The component inherits the template line's
                                 // MMDetailDetailChargesId. That value decides below whether the
                                 // component gets charge rows.
                                 MMDetailDTONieww.MMDetailDetailChargesId = MMHeadDTO.MMDetailArray[i].MMDetailDetailChargesId;
                                 MMDetailDTONieww.MMDetailStockPostType = 1;
                                 MMDetailDTONieww.ItemId = Temp[j].BOMDetailItemId;
                                 MMDetailDTONieww.ItemIsStockPosting = Convert.ToByte(Temp[j].ItemIsStockPosting);
                                 MMDetailDTONieww.ItemCode = Temp[j].BOMDetailItemCode;
                                 // The CASE picks the sales, purchase or return account column of
                                 // the item's material account according to the transaction type's
                                 // TYPE value. It then joins to Maccount on that account to get
                                 // its code. The query is filtered by the head's
                                 // TaxTransactionTypeId and the component item.
                                 query = "select       \r\n            CASE d.TYPE\r\n            when 0 then -1     --Transfer\r\n            when 1 then a.SALESACCOUNTID     --Sales\r\n            when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n            when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n            when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n            when 5 then -1     --Others\r\n            when 6 then a.SALESACCOUNTID     --Jobwork\r\n            when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n            when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n            when 9 then a.SALESACCOUNTID    --subcontract Return\r\n            end as AccountId,      \r\n            e.AccountCode as AccountCode      \r\n             from \r\n              MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e\r\n              where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID\r\n              and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID\r\n              and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID\r\n              --and a.TRANSACTIONTYPEID in(:transactiontypeid)\r\n" +
                                         "             and CASE d.TYPE\r\n            when 0 then -1     --Transfer\r\n            when 1 then a.SALESACCOUNTID     --Sales\r\n            when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n            when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n            when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n            when 5 then -1     --Others\r\n            when 6 then a.SALESACCOUNTID     --Jobwork\r\n            when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n            when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n            when 9 then a.SALESACCOUNTID    --subcontract Return\r\n            end=e.accountid\r\n" +
                                         "            and a.TRANSACTIONTYPEID=:transactiontypeid and C.ITEMID=:itemid\r\n";
                                 query = query.Replace(":itemid", Temp[j].BOMDetailItemId.ToString());
                                 query = query.Replace(":transactiontypeid", MMHeadDTO.TaxTransactionTypeId.ToString());
                                 Account = GenericDAL.ExceuteSelectQuery<AccountDTO>(query, LoginDTO, -1, -1, null);

                                 // The first row is used when several are returned. With no rows,
                                 // AccountId and AccountCode keep the values a new MMDetailDTO
                                 // starts with.
                                 if (Account.Count > 0)
                                 {
                                     MMDetailDTONieww.AccountId = Account[0].AccountId;
                                     MMDetailDTONieww.AccountCode = Account[0].AccountCode;
                                 }
                                 MMDetailDTONieww.StoreId = MMHeadDTO.MMDetailArray[i].StoreId;
                                 MMDetailDTONieww.ItemName = Temp[j].BOMDetailItemName;
                                 MMDetailDTONieww.SKUId = -1;
                                 MMDetailDTONieww.TransactionUOMId = Temp[j].StockUomId;
                                 MMDetailDTONieww.PackId = -1;
                                 // The same scaled BOM quantity goes into all four quantity
                                 // fields. Net and gross weight are set equal to that quantity.
                                 MMDetailDTONieww.MMDetailGoodQuantity = Convert.ToDouble(Temp[j].FinalQtyToPost);
                                 MMDetailDTONieww.MMDetailTransactionActualQuantity = Convert.ToDouble(Temp[j].FinalQtyToPost);
                                 MMDetailDTONieww.MMDetailActualQuantity = Convert.ToDouble(Temp[j].FinalQtyToPost);
                                 MMDetailDTONieww.MMDetailTransactionQuantity = Convert.ToDouble(Temp[j].FinalQtyToPost);

                                 MMDetailDTONieww.MMDetailItemNetWeight = MMDetailDTONieww.MMDetailGoodQuantity * 1;
                                 MMDetailDTONieww.MMDetailItemGrossWeight = MMDetailDTONieww.MMDetailGoodQuantity * 1;
                                 MMDetailDTONieww.MMDetailRejectedQuantity = 0;
                                 MMDetailDTONieww.MMDetailReworkQuantity = 0;
                                 MMDetailDTONieww.MMDetailOtherQuantity = 0;
                                 MMDetailDTONieww.MMDetailRateFC = 0;

                                 // The component's own rate and basic values are zero. Only the
                                 // transaction rate is copied from the template line.
                                 MMDetailDTONieww.MMDetailRate = 0;
                                 MMDetailDTONieww.MMDetailTransactionRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                 MMDetailDTONieww.MMDetailTransactionCurrencyConversion = 1;
                                 MMDetailDTONieww.MMDetailRateConversion = 1;
                                 MMDetailDTONieww.MMDetailItemBasicValueFC = 0;
                                 MMDetailDTONieww.MMDetailItemBasicValue = 0;
                                 MMDetailDTONieww.DeliveryOuId = -1;
                                 // MMDetailKitId points back to the template line's item, and
                                 // MMDetailKitType 1 marks the line as a generated component.
                                 MMDetailDTONieww.MMDetailKitId = MMHeadDTO.MMDetailArray[i].ItemId;
                                 MMDetailDTONieww.MMDetailKitType = Convert.ToByte(1);
                                 List<MMChargesDTO> MMChargesListNew = new List<MMChargesDTO>();
                                 // When the inherited charges id is not -1, each ChargeDetail of
                                 // the additional charge becomes one charge row. Amounts are
                                 // zeroed, while the formula, input type, accounts and the
                                 // realisation and cost flags are copied from the charge detail.
                                 if (MMDetailDTONieww.MMDetailDetailChargesId != -1)
                                 {
                                     ChargeDTO ChargeDTO = ChargeList[0];
                                     for (int l = 0; l < ChargeDTO.ChargeDetailArray.Count; l++)
                                     {
                                         MMChargesDTO MMChargesDTONew = new MMChargesDTO();

                                         MMChargesDTONew.MMChargesId = 0;
                                         MMChargesDTONew.DocumentId = 0;
                                         MMChargesDTONew.DocumentDetailId = -1;
                                         MMChargesDTONew.MMChargesSlNo = (short)(ChargeDTO.ChargeDetailArray[l].ChargeDetailSlNo);
                                         MMChargesDTONew.FormulaId = ChargeDTO.ChargeDetailArray[l].FormulaId;
                                         MMChargesDTONew.MMChargesInputValue = 0;
                                         MMChargesDTONew.MMChargesInputType = ChargeDTO.ChargeDetailArray[l].ChargeDetailInputValueType;
                                         MMChargesDTONew.MMChargesCalculatedOn = 0;
                                         MMChargesDTONew.MMChargesCalculatedValue = 0;
                                         MMChargesDTONew.MMChargesAmountPlus = 0;
                                         MMChargesDTONew.MMChargesAmountMinus = 0;
                                         MMChargesDTONew.ChargeDetailId = ChargeDTO.ChargeDetailArray[l].ChargeDetailId;
                                         MMChargesDTONew.ChargeDetailOperationType = ChargeDTO.ChargeDetailArray[l].ChargeDetailOperationType;
                                         MMChargesDTONew.ChargeDetailFormulaId = ChargeDTO.ChargeDetailArray[l].FormulaId;
                                         MMChargesDTONew.FormulaName = ChargeDTO.ChargeDetailArray[l].FormulaName;
                                         MMChargesDTONew.FormulaExpression = ChargeDTO.ChargeDetailArray[l].FormulaExpression;
                                         MMChargesDTONew.MMChargesFCCalculatedValue = 0;
                                         MMChargesDTONew.CurrencyId = -1;
                                         MMChargesDTONew.MMChargesCurrencyConversion = 1;
                                         MMChargesDTONew.PartyAccountId = ChargeDTO.ChargeDetailArray[l].PartyAccountId;
                                         MMChargesDTONew.ContraAccountId = ChargeDTO.ChargeDetailArray[l].ContraAccountId;
                                         MMChargesDTONew.MMChargesReason = "";
                                         MMChargesDTONew.MMChargesRemarks = "1";
                                         MMChargesDTONew.PersonId = -1;
                                         MMChargesDTONew.ChargeDetailIncludeInRealisation = ChargeDTO.ChargeDetailArray[l].ChargeDetailIncludeInRealisation;
                                         MMChargesDTONew.ChargeDetailIncludeInCost = ChargeDTO.ChargeDetailArray[l].ChargeDetailIncludeInCost;
                                         MMChargesDTONew.ChargeDetailPartyAccountType = ChargeDTO.ChargeDetailArray[l].ChargeDetailPartyAccountType;
                                         MMChargesDTONew.ChargeDetailContraAccountType = ChargeDTO.ChargeDetailArray[l].ChargeDetailContraAccountType;
                                         MMChargesDTONew.InputDataFieldType = ChargeDTO.ChargeDetailArray[l].ChargeDetailInputDataFieldType;
                                         MMChargesDTONew.FormualBasedFormulaId = ChargeDTO.ChargeDetailArray[l].InputDataFieldId;


                                         MMChargesListNew.Add(MMChargesDTONew);
                                     }
                                 }
                                 MMDetailDTONieww.MMChargesArray = MMChargesListNew;
                                 // Charge rows are ordered by MMChargesSlNo, which comes from
                                 // ChargeDetailSlNo.
                                 MMDetailDTONieww.MMChargesArray = MMDetailDTONieww.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                                 MMHeadDTOForKIT.Add(MMDetailDTONieww);
                             }
                         }
                     }
                 }
                 else
                 {
                     return (MMHeadDTO);
                 }

                 // All components from all templates go after every original line, in the order
                 // the templates appeared.
                 for (int i = 0; i < MMHeadDTOForKIT.Count; i++)
                 {
                     MMDetailDTONew.Add(MMHeadDTOForKIT[i]);
                 }

                 // The DTO's detail array is replaced with the combined list: originals first,
                 // then components.
                 MMHeadDTO.MMDetailArray = MMDetailDTONew;

                 GenericDAL.Commit();

                 return (MMHeadDTO);
             }
             catch (Exception Ex)
             {
                 // Rollback is attempted only if the DAL was created. A failure in its constructor
                 // reaches here with GenericDAL still null.
                 if (GenericDAL != null)
                 {
                     GenericDAL.Rollback();
                 }
                 throw Ex;
             }
             finally
             {
                 // Only local references are cleared here. The returned MMHeadDTO keeps all the
                 // changes made above.
                 GenericDAL = null;
                 query = "";
                 Temp = null;
                 MMHeadDTOForKIT = null;
                 Temp1 = null;
                 ChargeList = null;
                 CommonBLL = new CommonFunctionFrameDAL();
                 Account = null;
                 HQL = "";
                 MMDetailDTONew = null;
             }
         }

        #endregion
    }
}
