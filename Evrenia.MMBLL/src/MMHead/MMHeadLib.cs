/*
 * Builds a new material-movement head object (id 0) with its detail lines and delivery schedules
 * from a batch of MRP actions, reading transaction type, currency rates, party terms, item rates
 * and stores through the supplied data access object. FormMMHead takes the head fields from the
 * first action and the release transaction type. It then either groups actions by item, when the
 * type's IsDeliverySchedule is 0, giving one schedule entry per action through
 * FormingScheduleArrayInCaseOfMrp, or makes one detail per action with an empty schedule list.
 * Line totals are summed and charges applied before the net value is worked out.
 * FormingScheduleArray separately gives one default schedule to each detail that has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MRPRun;
using TalraVia.DTO.ItemParty;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AccountsDAL.DTO.PartyBranch;
using TalraVia.DTO.ItemOU;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.MMHead
{
    using Item = TalraVia.Poco.Item;
    using ItemStock = TalraVia.Poco.ItemStock;
    using MRPRun = TalraVia.Poco.MRPRun;
    //-----------------------------------------------------------------------------------------------------------
    //Begin Custom Implementation class MMHeadLib which bring some more custom methods to manage different events 
    //related to daily MM routine and process works for MMHeadLib
    //-----------------------------------------------------------------------------------------------------------
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Turns a list of MRP actions into one head with details and returns it without saving.
        /// The list must hold at least one action, because header fields are read from index 0; an
        /// empty list throws inside the try and goes through the rollback path. GenericDal must
        /// also be supplied despite its null default, since it is used for every lookup.
        /// </summary>
        public MMHeadDTO FormMMHead(List<MRPActionDTO> MRPActionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            // Helper used for named-parameter substitution in the query texts and for truncating
            // values; the finally block releases this reference.
            ICommonFunctionFrameDAL LCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                MMHeadDTO LMMHeadDTO = new MMHeadDTO();
                // Compares each action's planned start with today by date only. Both values go
                // through a "yyyy/MM/dd" string and back, which drops the time part. A start
                // before today is moved to the current time; either way the head date becomes
                // today at midnight.
                for (int i = 0; i < MRPActionDTO.Count; i++)
                {
                    string OrigRevDate = System.DateTime.Now.ToString("yyyy/MM/dd");
                    DateTime RevDate = Convert.ToDateTime(OrigRevDate);
                    string S_DeliveryDate = MRPActionDTO[i].MRPActionPlannedStartDate.ToString("yyyy/MM/dd");
                    DateTime S_DeliveryDateNewDate = Convert.ToDateTime(S_DeliveryDate);
                    if (S_DeliveryDateNewDate < RevDate)
                    {
                        // Changes the caller's action object, so the moved start date is what
                        // later feeds the reference date and the planned delivery dates.
                        MRPActionDTO[i].MRPActionPlannedStartDate = System.DateTime.Now;
                        LMMHeadDTO.MMHeadDate = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
                    }
                    else
                        LMMHeadDTO.MMHeadDate = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
                }

                TalraVia.Poco.MMHead LMMHead = new TalraVia.Poco.MMHead();
                LMMHeadDTO.MMHeadId = 0;
                // Header identity comes from the first action only; the code does not check that
                // the other actions share its transaction type, party, branch or allocation.
                LMMHeadDTO.BizTransactionTypeId = MRPActionDTO[0].ReleaseBizTransactionTypeId;
                // Set to the MRP name here, then replaced below by the name of the MRP reached
                // through the action's run.
                LMMHeadDTO.MMHeadReferenceNumber = MRPActionDTO[0].MRPName;

                double LD_TotalQuantity = 0;

                // The release transaction type supplies the class, the default store, the document
                // and line charge ids, and the switch between grouped and per-action details.
                BIZTransactionType LBIZTransactionType = GenericDal.Get<BIZTransactionType>(MRPActionDTO[0].ReleaseBizTransactionTypeId, LoginDTO);
                OrganizationUnit LOrganizationUnit = GenericDal.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);

                LMMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = LBIZTransactionType.BIZTransactionTypeClassId;
                LMMHeadDTO.OUId = LoginDTO.WorkOUId;
                LMMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                LMMHeadDTO.MMHeadNumber = "";
                LMMHeadDTO.PartyId = MRPActionDTO[0].PartyId;
                LMMHeadDTO.PartyBranchId = MRPActionDTO[0].PartyBranchId;

                LMMHeadDTO.StoreId = LBIZTransactionType.Store.Id;
                // Takes the highest employee id other than -1 as the default in-charge. The party
                // branch terms query below overwrites it when it finds a row. With no rows,
                // InchargeId keeps the DTO's default.
                System.Collections.IList ILstemployeeIndent = GenericDal.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO);
                if (ILstemployeeIndent.Count == 0)
                {
                }
                else
                {
                    LMMHeadDTO.InchargeId = Convert.ToInt32(ILstemployeeIndent[0]);
                }

                // Loads the first action to reach its MRP run, whose MRP name becomes the head
                // reference number.
                MRPAction LMRPAction = GenericDal.Get<MRPAction>(MRPActionDTO[0].MRPActionId, LoginDTO);
                MRPRun LMRPRun = GenericDal.Get<MRPRun>(LMRPAction.MRPRun.Id, LoginDTO);
                LMMHeadDTO.MMHeadReferenceNumber = LMRPRun.MRP.Name;
                LMMHeadDTO.MMHeadReferenceDate = MRPActionDTO[0].MRPActionPlannedStartDate;
                LMMHeadDTO.MMHeadPartyReferenceNumber = "";
                LMMHeadDTO.MMHeadPartyReferenceDate = LMMHeadDTO.MMHeadReferenceDate;
                double LD_MRPActionImplementedQuantity = 0;
                // Sums implemented quantity over all actions. Total quantity is later overwritten
                // with the detail-loop total, which adds the same quantities, while net weight
                // keeps this sum.
                for (int i = 0; i < MRPActionDTO.Count; i++)
                {
                    LD_MRPActionImplementedQuantity = LD_MRPActionImplementedQuantity + MRPActionDTO[i].MRPActionImplementedQuantity;
                }
                LMMHeadDTO.MMHeadTotalQuantity = LD_MRPActionImplementedQuantity;
                LMMHeadDTO.MMHeadTotalNetValue = 0;
                LMMHeadDTO.MMHeadTotalNetWeight = LD_MRPActionImplementedQuantity;
                LMMHeadDTO.MMHeadStatus = 1;
                LMMHeadDTO.AllocationId = MRPActionDTO[0].AllocationId;
                LMMHeadDTO.MMHeadDocumentChargesId = LBIZTransactionType.OtherCharge.Id;





                // Defaults when there is no party branch: currency -1 and a conversion factor of
                // 1, so base and foreign values come out equal.
                int LI_CurrencyId = -1;
                double LD_MMHeadCurrencyConversion = 1;

                int LI_OUCurrencyId = LOrganizationUnit.Currency.Id; ;
                // Every value truncation in this method uses two decimal places; the OU currency's
                // own setting is not read.
                int LI_OUDecimalDigitsInCurrency = 2;



                // A branch id of -1 means no party branch, so the currency and exchange lookup is
                // skipped.
                if (MRPActionDTO[0].PartyBranchId != -1)
                {
                    PartyBranch LPartyBranch = GenericDal.Get<PartyBranch>(MRPActionDTO[0].PartyBranchId, LoginDTO);
                    LI_CurrencyId = LPartyBranch.Currency.Id;
                    #region Headercurrency exchange conversion
                    // Finds exchange rates from the OU's base currency to the branch currency
                    // dated on or before the head date. Newest first, so the first row is the
                    // latest rate in force.
                    string LS_HeaderCurrencyExcQry = "select \r\n            exchange.ConversionRate as ConversionRate \r\n            from \r\n            Exchange exchange \r\n            where exchange.BaseCurrency.Id=:basecurrencyid\r\n            and exchange.Currency.Id=:currencyid\r\n" +
                                                  "            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc \r\n";

                    string[] LS_HeaderCurrencyExcQryParamName = new string[] { "basecurrencyid", "currencyid", "docdate" };
                    // The date is passed as text in dd-MMM-yyyy form and lands inside the quotes
                    // around :docdate in the query.
                    object[] LS_HeaderCurrencyExcQryParamValue = new object[] { LI_OUCurrencyId, LI_CurrencyId, string.Format("{0:dd-MMM-yyyy}", LMMHeadDTO.MMHeadDate) };


                    LS_HeaderCurrencyExcQry = LCommonFunctionFrameDAL.ChangedByNamedParam(LS_HeaderCurrencyExcQry, LS_HeaderCurrencyExcQryParamName, LS_HeaderCurrencyExcQryParamValue);
                    IList<Exchange> ExchangeDTO = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(LS_HeaderCurrencyExcQry, 1, LoginDTO);
                    // With no exchange row the factor stays 1, so foreign and base values match.
                    if (ExchangeDTO.Count > 0)
                    {
                        LD_MMHeadCurrencyConversion = (double)ExchangeDTO[0].ConversionRate;
                    }
                    #endregion
                }
                LMMHeadDTO.CurrencyId = LI_CurrencyId;
                LMMHeadDTO.MMHeadCurrencyConversion = LD_MMHeadCurrencyConversion;
                // Head date (today at midnight) is used as the effective date for the item rate
                // lookups below.
                DateTime LdocDate = LMMHeadDTO.MMHeadDate;


                // -1 means no party; otherwise every detail's account is the party's control
                // account.
                int LI_AccountId = -1;
                if (MRPActionDTO[0].PartyId != -1)
                {
                    Party LPayment = GenericDal.Get<Party>(MRPActionDTO[0].PartyId, LoginDTO);
                    LI_AccountId = LPayment.ControlAccount.Id;
                }

                #region Supplier Standing Instruction Form
                // Reads the branch's tax type, purchase payment term, terms set and in-charge for
                // the working OU and the transaction class. Only the first matching row is used.
                string S_TaxRateSql = "select C.DUTYTRANSACTIONTYPEID  as  TaxTypeId,b.PURCHASEPAYMENTTERMID as PurchasePaymentTermId,b.PURCHASETERMSSETID as PurchaseTermsSetId,a.INCHARGEID as InchargeId\r\n" +
    "            from\r\n                MPARTYBRANCH a, MPARTYACCOUNTOU b,MPARTYTAXTYPEDETAIL c\r\n" +
    "            where a.PARTYID=b.PARTYID\r\n                and b.OUID=:ouid\r\n" +
    "                and A.TAXTYPEID=C.PARTYTAXTYPEID\r\n                AND c.BIZTRANSACTIONCLASSID=:biztransactionclassid\r\n" +
    "                AND A.PARTYBRANCHID=:partybranchid\r\n                AND A.PARTYBRANCHID=B.PARTYBRANCHID\r\n";

                string[] S_TaxRateParamName = new string[] { "partybranchid", "biztransactionclassid", "ouid" };
                object[] S_TaxRateParamValue = new object[] { MRPActionDTO[0].PartyBranchId, LBIZTransactionType.BIZTransactionTypeClassId, LoginDTO.WorkOUId };


                S_TaxRateSql = LCommonFunctionFrameDAL.ChangedByNamedParam(S_TaxRateSql, S_TaxRateParamName, S_TaxRateParamValue);
                IList<PartyBranchDTO> IlstPartyBranch = GenericDal.ExceuteSelectQuery<PartyBranchDTO>(S_TaxRateSql, LoginDTO);
                if (IlstPartyBranch.Count > 0)
                {
                    LMMHeadDTO.TaxTransactionTypeId = IlstPartyBranch[0].TaxTypeId;
                    LMMHeadDTO.PaymentTermId = IlstPartyBranch[0].PurchasePaymentTermId;
                    // Duty transaction type is filled from the same tax type column as the tax
                    // transaction type.
                    LMMHeadDTO.DutyTransactionTypeId = IlstPartyBranch[0].TaxTypeId;
                    LMMHeadDTO.TermsSetId = IlstPartyBranch[0].PurchaseTermsSetId;
                    LMMHeadDTO.InchargeId = IlstPartyBranch[0].InchargeId;
                }
                else
                {
                    // On no match only tax type and payment term are set to -1; duty type and
                    // terms set keep the DTO's defaults, and in-charge keeps the value from the
                    // employee query.
                    LMMHeadDTO.TaxTransactionTypeId = -1;
                    LMMHeadDTO.PaymentTermId = -1;
                }
                #endregion

                double LD_TotalItemBasicValue = 0;
                double LD_TotalItemGrossValue = 0;
                double LD_CostValue = 0;
                // A value of 0 gives one detail per distinct item with a schedule entry per
                // action. Any other value gives one detail per action with an empty schedule list.
                if (LBIZTransactionType.IsDeliverySchedule == 0)
                {
                    // Keeps the first action seen for each PlanItemId, in first-seen order.
                    // Example: actions (item 5, qty 10), (item 5, qty 4), (item 7, qty 3) give two
                    // entries, item 5 then item 7.
                    List<MRPActionDTO> DistinctItems = MRPActionDTO.GroupBy(item => item.PlanItemId).Select(g => g.First()).ToList();
                    for (int k = 0; k < DistinctItems.Count; k++)
                    {
                        // FindAll runs the delegate at once, so reading the loop variable k inside
                        // it sees the current item. In the example, item 5 collects qty 10 and qty
                        // 4 for a line quantity of 14.
                        List<MRPActionDTO> MRPActionDTOWithFullQty = MRPActionDTO.FindAll(delegate (MRPActionDTO DTO) { return DTO.PlanItemId == DistinctItems[k].PlanItemId; });

                        double LD_MRPActionDTO = 0;
                        for (int i = 0; i < MRPActionDTOWithFullQty.Count; i++)
                        {
                            LD_MRPActionDTO = LD_MRPActionDTO + MRPActionDTOWithFullQty[i].MRPActionImplementedQuantity;
                        }

                        #region MITEMPARTYDETAIL
                        // Finds the party's item rate effective on the head date, plus the item's
                        // purchase unit. The rate from the first returned row is used.
                        string S_SQLItemParty = "select b.RATE as ItemPartyDetailRateTemp,c.PURCHASEUOMID as PurchaseUOMId\r\n" +
                                                "            from \r\n                MITEMPARTY a ,MITEMPARTYDETAIL b,MITEM c \r\n            " +
                                                "where a.ITEMPARTYID=b.ITEMPARTYID and a.ITEMID=c.ITEMID\r\n                and a.PARTYID=:partyid\r\n" +
                                                "                and a.ITEMID=:itemid\r\n                " +
                                                "and ':fromdate' between b.EFFECTIVEFROM and  b.EFFECTIVETO \r\n";

                        string[] S_SQLItemPartyParamName = new string[] { "partyid", "itemid", "fromdate" };
                        // The party id is taken from the first distinct item, which is the first
                        // action overall.
                        object[] S_SQLItemPartyParamValue = new object[] { DistinctItems[0].PartyId, DistinctItems[k].PlanItemId, string.Format("{0:dd-MMM-yyyy}", LdocDate) };

                        S_SQLItemParty = LCommonFunctionFrameDAL.ChangedByNamedParam(S_SQLItemParty, S_SQLItemPartyParamName, S_SQLItemPartyParamValue);
                        IList<ItemPartyDetailDTO> IlstItemParty = GenericDal.ExceuteSelectQuery<ItemPartyDetailDTO>(S_SQLItemParty, LoginDTO);
                        #endregion

                        MMDetailDTO LMMDetailDTO = new MMDetailDTO();
                        LD_TotalQuantity = LD_TotalQuantity + LD_MRPActionDTO;
                        // Serial numbers run from 1 in group order; Convert.ToInt16 throws past
                        // 32767 lines.
                        LMMDetailDTO.MMDetailSlNo = Convert.ToInt16(k + 1);
                        LMMDetailDTO.ItemId = DistinctItems[k].PlanItemId;
                        Item LItem = GenericDal.Get<Item>(DistinctItems[k].PlanItemId, LoginDTO);
                        LMMDetailDTO.MMDetailProductDescription = LItem.Name;

                        LMMDetailDTO.ItemCode = LItem.Code;
                        LMMDetailDTO.ItemName = LItem.Name;

                        LMMDetailDTO.SKUId = DistinctItems[k].PlanSKUId;
                        LMMDetailDTO.MMDetailTransactionQuantity = LD_MRPActionDTO;
                        LMMDetailDTO.MMDetailTransactionActualQuantity = LD_MRPActionDTO;
                        LMMDetailDTO.MMDetailGoodQuantity = LD_MRPActionDTO;
                        LMMDetailDTO.MMDetailActualQuantity = LD_MRPActionDTO;

                        // Lead time, due date and start date come from the first action of the
                        // group, not from the summed actions.
                        LMMDetailDTO.MMDetailGraceDays = DistinctItems[k].LeadTime;
                        LMMDetailDTO.MMDetailRequiredDeliveryDate = DistinctItems[k].MRPActionPlannedDueDate;
                        // Planned delivery is the planned start plus lead time in days; for
                        // example a start on the 10th with lead time 5 gives the 15th.
                        LMMDetailDTO.MMDetailPlanDeliveryDate = DistinctItems[k].MRPActionPlannedStartDate.AddDays(DistinctItems[k].LeadTime);


                        LMMDetailDTO.MMDetailRoutingId = DistinctItems[k].AlternateRoutingId;
                        LMMDetailDTO.AccountId = LI_AccountId;

                        LMMDetailDTO.TransactionCurrencyId = LI_CurrencyId;
                        LMMDetailDTO.MMDetailTransactionCurrencyConversion = LD_MMHeadCurrencyConversion;
                        LMMDetailDTO.MMDetailDetailChargesId = LBIZTransactionType.AdditionalCharge.Id;

                        // With a party rate, base, foreign and transaction rates all take it along
                        // with its purchase unit. Without one, rates default to 1 and the unit
                        // comes from the item master.
                        if (IlstItemParty.Count > 0)
                        {
                            LMMDetailDTO.MMDetailRate = Convert.ToDouble(IlstItemParty[0].ItemPartyDetailRateTemp);
                            LMMDetailDTO.MMDetailRateFC = Convert.ToDouble(IlstItemParty[0].ItemPartyDetailRateTemp);
                            LMMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(IlstItemParty[0].ItemPartyDetailRateTemp);
                            LMMDetailDTO.TransactionUOMId = IlstItemParty[0].PurchaseUOMId;
                        }
                        else
                        {
                            #region MITEMPARTYDETAIL
                            string S_UOMSQLItemParty = "select c.PURCHASEUOMID as PurchaseUOMId\r\n            from \r\n                MITEM c \r\n" +
                                                       "            where 1=1\r\n                and c.ITEMID=:itemid \r\n";

                            // Reuses the party-rate name and value arrays, though only the item id
                            // placeholder appears in this query.
                            S_UOMSQLItemParty = LCommonFunctionFrameDAL.ChangedByNamedParam(S_UOMSQLItemParty, S_SQLItemPartyParamName, S_SQLItemPartyParamValue);
                            IList<ItemPartyDetailDTO> UOMIlstItemParty = GenericDal.ExceuteSelectQuery<ItemPartyDetailDTO>(S_UOMSQLItemParty, LoginDTO);
                            if (UOMIlstItemParty.Count > 0)
                            {
                                LMMDetailDTO.TransactionUOMId = UOMIlstItemParty[0].PurchaseUOMId;
                            }
                            #endregion
                            LMMDetailDTO.MMDetailRate = 1;
                            LMMDetailDTO.MMDetailRateFC = 1;
                            LMMDetailDTO.MMDetailTransactionRate = 1;
                        }
                        // Base value is quantity times rate times conversion, and the foreign
                        // value leaves out the conversion; both go to TruncateDecimal with two
                        // digits. Example: qty 14, rate 12.5, conversion 1.5 gives 262.50 base and
                        // 175.00 foreign.
                        LMMDetailDTO.MMDetailItemBasicValue = LCommonFunctionFrameDAL.TruncateDecimal(LMMDetailDTO.MMDetailGoodQuantity * LMMDetailDTO.MMDetailRate * LD_MMHeadCurrencyConversion, LI_OUDecimalDigitsInCurrency);
                        LMMDetailDTO.MMDetailItemBasicValueFC = LCommonFunctionFrameDAL.TruncateDecimal(LMMDetailDTO.MMDetailGoodQuantity * LMMDetailDTO.MMDetailRate, LI_OUDecimalDigitsInCurrency);
                        // Basic cost is taken equal to the basic value, so the head cost value
                        // equals the head basic value.
                        LMMDetailDTO.MMDetailItemBasicCost = LMMDetailDTO.MMDetailItemBasicValue;
                        // Net cost is the cost per unit. For example, 2000 over 10 units gives
                        // 200. The line total, not this unit figure, is what adds into the head
                        // cost value.
                        LMMDetailDTO.MMDetailItemNetCost = LMMDetailDTO.MMDetailGoodQuantity != 0 ? LMMDetailDTO.MMDetailItemBasicCost / LMMDetailDTO.MMDetailGoodQuantity : 0;
                        // Running head totals. Gross value adds whatever the new detail holds,
                        // since no gross value is assigned to it in this method.
                        LD_TotalItemBasicValue = LD_TotalItemBasicValue + LMMDetailDTO.MMDetailItemBasicValue;
                        LD_CostValue = LD_CostValue + LMMDetailDTO.MMDetailItemBasicCost;
                        LD_TotalItemGrossValue = LD_TotalItemGrossValue + LMMDetailDTO.MMDetailItemGrossValue;

                        // Uses the store of the first stock row for the item, in any store. With
                        // no stock row the line falls back to the transaction type's store.
                        IList<ItemStock> IlistItemStock = GenericDal.GetCondition<ItemStock>("Item.Id", LMMDetailDTO.ItemId, CommonCriteria.OperationType.Equal, LoginDTO);
                        if (IlistItemStock.Count > 0)
                        {
                            LMMDetailDTO.StoreId = IlistItemStock[0].Store.Id;
                        }
                        else
                        {
                            LMMDetailDTO.StoreId = LMMHeadDTO.StoreId;
                        }
                        // Inside this branch IsDeliverySchedule is 0, so the helper always builds
                        // one schedule entry per action of this item.
                        LMMDetailDTO.MMScheduleArray = FormingScheduleArrayInCaseOfMrp(LMMHeadDTO, LMMDetailDTO.ItemId,MRPActionDTO, LBIZTransactionType.IsDeliverySchedule, LoginDTO, GenericDal);

                        LMMDetailDTO.AllocationId = MRPActionDTO[0].AllocationId;
                        LMMHeadDTO.MMDetailArray.Add(LMMDetailDTO);
                    }
                }
                else
                {
                    // Per-action branch: each action becomes its own detail with its own quantity
                    // and dates, even if items repeat.
                    for (int k = 0; k < MRPActionDTO.Count; k++)
                    {
                        #region MITEMPARTYDETAIL
                        string S_SQLItemParty = "select b.RATE as ItemPartyDetailRateTemp,c.PURCHASEUOMID as PurchaseUOMId\r\n            from \r\n                MITEMPARTY a ,MITEMPARTYDETAIL b,MITEM c \r\n            where a.ITEMPARTYID=b.ITEMPARTYID and a.ITEMID=c.ITEMID\r\n                and a.PARTYID=:partyid\r\n                and a.ITEMID=:itemid\r\n                and ':fromdate' between b.EFFECTIVEFROM and  b.EFFECTIVETO \r\n";

                        string[] S_SQLItemPartyParamName = new string[] { "partyid", "itemid", "fromdate" };
                        object[] S_SQLItemPartyParamValue = new object[] { MRPActionDTO[0].PartyId, MRPActionDTO[k].PlanItemId, string.Format("{0:dd-MMM-yyyy}", LdocDate) };

                        S_SQLItemParty = LCommonFunctionFrameDAL.ChangedByNamedParam(S_SQLItemParty, S_SQLItemPartyParamName, S_SQLItemPartyParamValue);
                        IList<ItemPartyDetailDTO> IlstItemParty = GenericDal.ExceuteSelectQuery<ItemPartyDetailDTO>(S_SQLItemParty, LoginDTO);
                        #endregion

                        MMDetailDTO LMMDetailDTO = new MMDetailDTO();
                        LD_TotalQuantity = LD_TotalQuantity + MRPActionDTO[k].MRPActionImplementedQuantity;
                        LMMDetailDTO.MMDetailSlNo = Convert.ToInt16(k + 1);
                        LMMDetailDTO.ItemId = MRPActionDTO[k].PlanItemId;
                        Item LItem = GenericDal.Get<Item>(MRPActionDTO[k].PlanItemId, LoginDTO);
                        LMMDetailDTO.MMDetailProductDescription = LItem.Name;

                        LMMDetailDTO.ItemCode = LItem.Code;
                        LMMDetailDTO.ItemName = LItem.Name;

                        LMMDetailDTO.SKUId = MRPActionDTO[k].PlanSKUId;
                        LMMDetailDTO.MMDetailTransactionQuantity = MRPActionDTO[k].MRPActionImplementedQuantity;
                        LMMDetailDTO.MMDetailTransactionActualQuantity = MRPActionDTO[k].MRPActionImplementedQuantity;
                        LMMDetailDTO.MMDetailGoodQuantity = MRPActionDTO[k].MRPActionImplementedQuantity;
                        LMMDetailDTO.MMDetailActualQuantity = MRPActionDTO[k].MRPActionImplementedQuantity;

                        LMMDetailDTO.MMDetailGraceDays = MRPActionDTO[k].LeadTime;
                        LMMDetailDTO.MMDetailRequiredDeliveryDate = MRPActionDTO[k].MRPActionPlannedDueDate;
                        LMMDetailDTO.MMDetailPlanDeliveryDate = MRPActionDTO[k].MRPActionPlannedStartDate.AddDays(MRPActionDTO[k].LeadTime);


                        LMMDetailDTO.MMDetailRoutingId = MRPActionDTO[k].AlternateRoutingId;
                        LMMDetailDTO.AccountId = LI_AccountId;

                        LMMDetailDTO.TransactionCurrencyId = LI_CurrencyId;
                        LMMDetailDTO.MMDetailTransactionCurrencyConversion = LD_MMHeadCurrencyConversion;
                        LMMDetailDTO.MMDetailDetailChargesId = LBIZTransactionType.AdditionalCharge.Id;

                        // No party rate here means the rates default to 1 and TransactionUOMId is
                        // left unset; no item master lookup is made.
                        if (IlstItemParty.Count > 0)
                        {
                            LMMDetailDTO.MMDetailRate = Convert.ToDouble(IlstItemParty[0].ItemPartyDetailRateTemp);
                            LMMDetailDTO.MMDetailRateFC = Convert.ToDouble(IlstItemParty[0].ItemPartyDetailRateTemp);
                            LMMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(IlstItemParty[0].ItemPartyDetailRateTemp);
                            LMMDetailDTO.TransactionUOMId = IlstItemParty[0].PurchaseUOMId;
                        }
                        else
                        {
                            LMMDetailDTO.MMDetailRate = 1;
                            LMMDetailDTO.MMDetailRateFC = 1;
                            LMMDetailDTO.MMDetailTransactionRate = 1;
                        }
                        LMMDetailDTO.MMDetailItemBasicValue = LCommonFunctionFrameDAL.TruncateDecimal(LMMDetailDTO.MMDetailGoodQuantity * LMMDetailDTO.MMDetailRate * LD_MMHeadCurrencyConversion, LI_OUDecimalDigitsInCurrency);
                        LMMDetailDTO.MMDetailItemBasicValueFC = LCommonFunctionFrameDAL.TruncateDecimal(LMMDetailDTO.MMDetailGoodQuantity * LMMDetailDTO.MMDetailRate, LI_OUDecimalDigitsInCurrency);
                        LMMDetailDTO.MMDetailItemBasicCost = LMMDetailDTO.MMDetailItemBasicValue;
                        LMMDetailDTO.MMDetailItemNetCost = LMMDetailDTO.MMDetailGoodQuantity != 0 ? LMMDetailDTO.MMDetailItemBasicCost / LMMDetailDTO.MMDetailGoodQuantity : 0;
                        LD_TotalItemBasicValue = LD_TotalItemBasicValue + LMMDetailDTO.MMDetailItemBasicValue;
                        LD_CostValue = LD_CostValue + LMMDetailDTO.MMDetailItemBasicCost;
                        LD_TotalItemGrossValue = LD_TotalItemGrossValue + LMMDetailDTO.MMDetailItemGrossValue;

                        IList<ItemStock> IlistItemStock = GenericDal.GetCondition<ItemStock>("Item.Id", LMMDetailDTO.ItemId, CommonCriteria.OperationType.Equal, LoginDTO);
                        if (IlistItemStock.Count > 0)
                        {
                            LMMDetailDTO.StoreId = IlistItemStock[0].Store.Id;
                        }
                        else
                        {
                            LMMDetailDTO.StoreId = LMMHeadDTO.StoreId;
                        }
                        // Details in this branch start with an empty schedule list;
                        // FormingScheduleArray fills such lists only when called with tracking 0.
                        LMMDetailDTO.MMScheduleArray = new List<MMScheduleDTO>();
                        LMMDetailDTO.AllocationId = MRPActionDTO[0].AllocationId;
                        LMMHeadDTO.MMDetailArray.Add(LMMDetailDTO);
                    }
                }
                // Head totals are set from the detail loops before the charge step runs.
                LMMHeadDTO.MMHeadTotalQuantity = LD_TotalQuantity;
                LMMHeadDTO.MMHeadTotalItemBasicValue = LD_TotalItemBasicValue;
                LMMHeadDTO.MMHeadCostValue = LD_CostValue;
                LMMHeadDTO.MMHeadTotalItemGrossValue = LD_TotalItemGrossValue;
                // Charge forming gets the document and line charge ids from the transaction type
                // and returns the head that is used from here on. Its plus and minus totals feed
                // the net value.
                LMMHeadDTO = FormingMMHeaderAndDetailCharge(LMMHeadDTO, LBIZTransactionType.OtherCharge.Id, LBIZTransactionType.AdditionalCharge.Id, LoginDTO, GenericDal);
                // Net value is basic value plus additions minus deductions. Example: 262.50 + 20 -
                // 5 gives 277.50.
                LMMHeadDTO.MMHeadTotalNetValue = (LD_TotalItemBasicValue + LMMHeadDTO.MMHeadTotalItemAmountPlus - LMMHeadDTO.MMHeadTotalItemAmountMinus);
                return LMMHeadDTO;
            }
            catch (Exception ex)
            {

                // Rolls back the data access object's transaction before rethrowing, so the caller
                // sees the original exception.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                LCommonFunctionFrameDAL = null;
            }
        }

        #region FormingScheduleArray
        /// <summary>
        /// Only when ScheduleTracking is 0, gives each detail whose schedule list is empty a single
        /// entry covering its full good quantity. Details that already have entries are left as
        /// they are. Each detail's schedule list must exist, because its Count is read.
        /// </summary>
        public MMHeadDTO FormingScheduleArray(MMHeadDTO MMHeadDTO, byte ScheduleTracking, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            try
            {
                if (ScheduleTracking == 0)
                {
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count == 0)
                        {
                            MMScheduleDTO LMMScheduleDTO = new MMScheduleDTO();
                            List<MMScheduleDTO> LListMMScheduleDTO = new List<MMScheduleDTO>();
                            LMMScheduleDTO.MMScheduleSlNo = 1;
                            LMMScheduleDTO.PartyId = MMHeadDTO.PartyId;
                            LMMScheduleDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                            // Loads the item's OU settings and keeps only rows for the working OU.
                            List<ItemOU> LListItemOUDTO = (List<ItemOU>)GenericDal.GetCondition<ItemOU>("Item.Id", MMHeadDTO.MMDetailArray[i].ItemId, CommonCriteria.OperationType.Equal, LoginDTO);
                            LListItemOUDTO = LListItemOUDTO.FindAll(delegate (ItemOU Poco) { return Poco.OU.Id == LoginDTO.WorkOUId; });
                            // With exactly one row, the schedule date is the required delivery
                            // date minus the post-processing lead time, for example the 20th minus
                            // 3 gives the 17th. With zero or several rows the required date is
                            // used unchanged.
                            if (LListItemOUDTO.Count == 1)
                            {
                                LMMScheduleDTO.MMScheduleScheduleDate = MMHeadDTO.MMDetailArray[i].MMDetailRequiredDeliveryDate.AddDays(-1 * Convert.ToDouble(LListItemOUDTO[0].PostProcessingLeadTime));
                            }
                            else
                            {
                                LMMScheduleDTO.MMScheduleScheduleDate = MMHeadDTO.MMDetailArray[i].MMDetailRequiredDeliveryDate;
                            }
                            // Schedule quantities copy the detail's good, rejected, rework and
                            // other quantities, so one entry accounts for the whole line.
                            LMMScheduleDTO.MMScheduleScheduleQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                            LMMScheduleDTO.MMScheduleGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                            LMMScheduleDTO.MMScheduleRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                            LMMScheduleDTO.MMScheduleReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                            LMMScheduleDTO.MMScheduleOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                            LMMScheduleDTO.MMScheduleRemarks = "NONE";
                            LListMMScheduleDTO.Add(LMMScheduleDTO);

                            MMHeadDTO.MMDetailArray[i].MMScheduleArray = LListMMScheduleDTO;
                        }
                    }
                }
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region FormingScheduleArrayInCaseOfMrp
        /// <summary>
        /// Builds the schedule for one item of a grouped detail, one entry per action of that item,
        /// numbered from 1. A ScheduleTracking other than 0 returns an empty list. The head's date,
        /// party and branch must already be set.
        /// </summary>
        public List<MMScheduleDTO> FormingScheduleArrayInCaseOfMrp(MMHeadDTO MMHeadDTO, int ItemId, List<MRPActionDTO> MRPActionDTOs, byte ScheduleTracking, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {

            try
            {
                List<MMScheduleDTO> LListMMScheduleDTO = new List<MMScheduleDTO>();
                if (ScheduleTracking == 0)
                {
                    List<MRPActionDTO> LListMRPAction = MRPActionDTOs.FindAll(delegate (MRPActionDTO DTO) { return DTO.PlanItemId == ItemId; });
                    for (int i = 0; i < LListMRPAction.Count; i++)
                    {
                        MMScheduleDTO LMMSchedule = new MMScheduleDTO();
                        LMMSchedule.MMScheduleSlNo = Convert.ToInt16(i + 1);
                        LMMSchedule.PartyId = MMHeadDTO.PartyId;
                        LMMSchedule.PartyBranchId = MMHeadDTO.PartyBranchId;
                        // Reads the item's lead time for the working OU. The item and OU ids are
                        // concatenated into the SQL text as integers.
                        IList<ItemOUDTO> IlstItemOUDTO = GenericDal.ExceuteSelectQuery<ItemOUDTO>("select cast(LeadTime as Numeric(18,2)) as TempItemOUPostProcessingLeadTime  from MITEMOU where itemid=" + LListMRPAction[i].PlanItemId.ToString() + " and ouid=" + LoginDTO.WorkOUId.ToString(), LoginDTO);
                        if (IlstItemOUDTO.Count == 1)
                        {
                            // Schedule date is the action's due date minus the lead time. If that
                            // falls before the head date, compared by date only, it moves up to
                            // the head date. Example: due the 20th, lead 3, head date the 18th
                            // gives the 18th.
                            LMMSchedule.MMScheduleScheduleDate = LListMRPAction[i].MRPActionPlannedDueDate.AddDays(-1 * Convert.ToDouble(IlstItemOUDTO[0].TempItemOUPostProcessingLeadTime));
                            string OrigRevDate = MMHeadDTO.MMHeadDate.ToString("yyyy/MM/dd");
                            DateTime RevDate = Convert.ToDateTime(OrigRevDate);
                            string S_DeliveryDate = LMMSchedule.MMScheduleScheduleDate.ToString("yyyy/MM/dd");
                            DateTime S_DeliveryDateNewDate = Convert.ToDateTime(S_DeliveryDate);
                            if (S_DeliveryDateNewDate < RevDate)
                            {
                                LMMSchedule.MMScheduleScheduleDate = RevDate;
                            }
                        }
                        else
                        {
                            // Without exactly one lead time row, the due date is used as is and no
                            // head-date check is made.
                            LMMSchedule.MMScheduleScheduleDate = LListMRPAction[i].MRPActionPlannedDueDate;
                        }
                        // Each entry schedules the action's implemented quantity as good quantity,
                        // with rejected, rework and other set to 0.
                        LMMSchedule.MMScheduleScheduleQuantity = LListMRPAction[i].MRPActionImplementedQuantity;
                        LMMSchedule.MMScheduleGoodQuantity = LListMRPAction[i].MRPActionImplementedQuantity;
                        LMMSchedule.MMScheduleRejectedQuantity = 0;
                        LMMSchedule.MMScheduleReworkQuantity = 0;
                        LMMSchedule.MMScheduleOtherQuantity = 0;
                        LMMSchedule.MMScheduleRemarks = "NONE";
                        LListMMScheduleDTO.Add(LMMSchedule);
                    }
                }
                return LListMMScheduleDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
    //-----------------------------------------------------------------------------------------------------------
    //End Custom Implementation class MMHeadLib which bring some more custom methods to manage different events 
    //related to daily MM routine and process works for MMHeadLib
    //-----------------------------------------------------------------------------------------------------------
}
