/*
 * Turns the trips that a criteria set selects into one receivable or payable invoice per party and
 * saves each through Save. It first reads the business transaction type, billing date and lock
 * value from the criteria. From the transaction type it loads the store, accounts, default item
 * and two charge templates. Each trip becomes a one-quantity detail line priced at the trip total,
 * and the lines are grouped under a head per party. Duty add-on data feeds the detail charge
 * calculation, and the totals are then rolled up to the head. Each outcome, success or failure, is
 * written to the event log and mailed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.Charge;
using TalraVia.DTO.Item;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.TransactionType;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using System.Runtime.CompilerServices;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.LogisticsDAL.DTO.Booking;
using Evrenia.LogisticsDAL.DTO.BookingRegister;

namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
	/// <summary>
	/// Class implementing Business Logic Layer to maintain data operations related to MMHead
	/// </summary>
	public partial class MMHeadTunedBLL : IMMHeadTunedBLL
	{
		/// <summary>
		/// Returns true once every head is saved, the success event is logged and the mail is sent.
		/// Any failure rolls back the open session, logs and mails the error, and then rethrows it,
		/// so the method never returns false.
		/// </summary>
		private bool GenerateInvoiceForReceivablesPayablesAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
		{
			// These references are declared outside the try block so that the catch and finally
			// blocks can use them. The lazy-loading DAL starts as null and is only built once a
			// transaction type id is found.
			LoginDTO loginBackGroundDTO = new LoginDTO();
			IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameBackDAL = null;
			IMMHeadDAL iMMHeadDAL = new MMHeadDAL();
			ICommonFunctionFrameDAL iCommonFunctionFrameBackDAL = new CommonFunctionFrameDAL();
			IFillFrameDLLEventLogDTO iFillFrameDLLEventLogBackDTO = new FillFrameDLLEventLogDTO();
			try
			{
				Evrenia.LogisticsDAL.CustomCode.BookingRegister.IBookingRegisterDAL iBookingRegisterBackDAL = new Evrenia.LogisticsDAL.CustomCode.BookingRegister.BookingRegisterDAL();

				CriteriaDTO CriteriaBackDTO = new CriteriaDTO();
				LoginDTO LoginBackgroundDTO = new LoginDTO();



				CriteriaBackDTO = BillPassingAsyncDTO.CriteriaDTO;
				LoginBackgroundDTO = BillPassingAsyncDTO.LoginDTO;

				loginBackGroundDTO = BillPassingAsyncDTO.LoginDTO;

				// A value of -1 marks a criterion that was not supplied. If billingdate is absent,
				// billingDate stays at default(DateTime), and every head and reference date gets
				// that value.
				int biztransTypeId = -1;
				int recPaYableLock = -1;
				DateTime billingDate = new DateTime();


				if (CriteriaBackDTO != null)
				{
					// Field names are matched case-insensitively through ToLower. The first
					// biztransactiontypeid wins because of the -1 guard. For billingdate and
					// recpayablelock, a later match overwrites an earlier one.
					for (int i = 0; i < CriteriaBackDTO.SectionCriteriaList.Count; i++)
					{
						for (int j = 0; j < CriteriaBackDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
						{
							if (CriteriaBackDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
								"biztransactiontypeid")
							{
								if (biztransTypeId == -1)
								{
									biztransTypeId = Convert.ToInt32(CriteriaBackDTO.SectionCriteriaList[i].AttributesCriteriaList[j]
										.FieldValue);
								}
							}

							if (CriteriaBackDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
								"billingdate")
							{
								billingDate = Convert.ToDateTime(CriteriaBackDTO.SectionCriteriaList[i].AttributesCriteriaList[j]
									.FieldValue);
							}

							if (CriteriaBackDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
								"recpayablelock")
							{
								recPaYableLock = Convert.ToInt32(CriteriaBackDTO.SectionCriteriaList[i].AttributesCriteriaList[j]
									.FieldValue);
							}
						}
					}
				}

				// These defaults survive when no transaction type row is found. Every detail and
				// head then carries -1 ids, and DrCrFlag keeps 1.
				int storeId = -1;
				int AccountPostType = -1;
				int fixedAccountID = -1;
				int OtherChargeID = -1;
				int SelectionClassId = -1;
				int selectiontypeId = 0;
				int CurrencyId = -1;
				int DefaultItemID = -1;
				string ItemCode = "";
				string ItemName = "";
				int AdditionalChargeId = -1;
				int DrCrFlag = 1;
				int BizTransactionTypeClassId = -1;

				// mmCharges holds the document-level rows from the other-charge template.
				// mmCharges2 holds the per-detail rows from the additional-charge template.
				List<MMChargesDTO> mmCharges = new List<MMChargesDTO>();
				List<MMChargesDTO> mmCharges2 = new List<MMChargesDTO>();



				if (biztransTypeId != -1)
				{
					iGenericLazyLoadingFrameBackDAL = new GenericNhibernateLazyLoadingFrameDAL(loginBackGroundDTO, false, false);
					// The transaction type is fetched by id equality. Only the first row of the
					// result is read.
					var listofBizDTO = iGenericLazyLoadingFrameBackDAL.GetCondition<BIZTransactionType>("Id",
						biztransTypeId,
						OperationType.Equal, loginBackGroundDTO, 0, 0, null
						);
					if (listofBizDTO.Count != 0)
					{
						// Every navigation here, such as Store and DefaultItem, is dereferenced
						// without a null check. A missing reference throws, and the catch block
						// handles it.
						storeId = listofBizDTO[0].Store.Id;
						AccountPostType = listofBizDTO[0].AccountPostType;
						BizTransactionTypeClassId = listofBizDTO[0].BIZTransactionTypeClassId;
						SelectionClassId = listofBizDTO[0].SelectionClass.Id;
						selectiontypeId = listofBizDTO[0].SelectionType;
						CurrencyId = listofBizDTO[0].Currency.Id;
						fixedAccountID = listofBizDTO[0].FixedAccount.Id;
						OtherChargeID = listofBizDTO[0].OtherCharge.Id;
						DefaultItemID = listofBizDTO[0].DefaultItem.Id;
						ItemCode = listofBizDTO[0].DefaultItem.Code;
						ItemName = listofBizDTO[0].DefaultItem.Name;
						AdditionalChargeId = listofBizDTO[0].AdditionalCharge.Id;
						DrCrFlag = listofBizDTO[0].AccountPostType;
					}

					if (OtherChargeID != -1)
					{
						var chargedetails = iGenericLazyLoadingFrameBackDAL.Get<Charge>(OtherChargeID, loginBackGroundDTO, null);
						// Each charge-detail row is copied into an MMChargesDTO with all amounts
						// zeroed, ready for later calculation. The serial number comes from the
						// template row, not from detailSlNo.
						if (chargedetails.ChargeDetailArray.Count > 0)
						{
							int detailSlNo = 1;
							for (int i = 0; i < chargedetails.ChargeDetailArray.Count; i++)
							{
								MMChargesDTO mMChargesDTO = new MMChargesDTO();
								mMChargesDTO.ChargeDetailContraAccountId = chargedetails.ChargeDetailArray[i].ContraAccount.Id;
								mMChargesDTO.ChargeDetailFormulaId = chargedetails.ChargeDetailArray[i].Formula.Id;
								mMChargesDTO.ChargeDetailId = chargedetails.ChargeDetailArray[i].Id;
								mMChargesDTO.ChargeDetailPartyAccountId = chargedetails.ChargeDetailArray[i].PartyAccount.Id;
								mMChargesDTO.ContraAccountId = chargedetails.ChargeDetailArray[i].ContraAccount.Id;
								mMChargesDTO.CurrencyId = -1;
								mMChargesDTO.FormulaId = chargedetails.ChargeDetailArray[i].Formula.Id;
								mMChargesDTO.PersonId = -1;
								mMChargesDTO.ChargeDetailOperationType = chargedetails.ChargeDetailArray[i].OperationType;
								mMChargesDTO.ChargeDetailContraAccountType = chargedetails.ChargeDetailArray[i].ContraAccountType;
								mMChargesDTO.ChargeDetailContraAccountMerge = chargedetails.ChargeDetailArray[i].ContraAccountMerge;
								mMChargesDTO.ChargeDetailPartyAccountType = chargedetails.ChargeDetailArray[i].PartyAccountType;
								mMChargesDTO.ChargeDetailPartyAccountMerge = chargedetails.ChargeDetailArray[i].PartyAccountMerge;
								mMChargesDTO.MMChargesAmountPlus = 0;
								mMChargesDTO.MMChargesAmountMinus = 0;
								mMChargesDTO.MMChargesCalculatedOn = 0;
								mMChargesDTO.MMChargesCalculatedValue = 0;
								mMChargesDTO.MMChargesFCCalculatedValue = 0;
								mMChargesDTO.MMChargesSlNo = Convert.ToInt16(chargedetails.ChargeDetailArray[i].SlNo);
								detailSlNo = detailSlNo + 1;
								mmCharges.Add(mMChargesDTO);
							}
						}
					}

					if (AdditionalChargeId != -1)
					{
						// The additional-charge template is copied the same way, but it also
						// carries the formula name and expression and the input field type and id.
						// The detail charge posting needs these.
						var addchargedetails = iGenericLazyLoadingFrameBackDAL.Get<Charge>(AdditionalChargeId, loginBackGroundDTO,
							null);
						if (addchargedetails.ChargeDetailArray.Count > 0)
						{
							int detailSlNo1 = 1;
							for (int i = 0; i < addchargedetails.ChargeDetailArray.Count; i++)
							{
								MMChargesDTO mMChargesDTO = new MMChargesDTO();
								mMChargesDTO.ChargeDetailContraAccountId = addchargedetails.ChargeDetailArray[i].ContraAccount.Id;
								mMChargesDTO.ChargeDetailFormulaId = addchargedetails.ChargeDetailArray[i].Formula.Id;
								mMChargesDTO.ChargeDetailId = addchargedetails.ChargeDetailArray[i].Id;
								mMChargesDTO.ChargeDetailPartyAccountId = addchargedetails.ChargeDetailArray[i].PartyAccount.Id;
								mMChargesDTO.ContraAccountId = addchargedetails.ChargeDetailArray[i].ContraAccount.Id;
								mMChargesDTO.CurrencyId = -1;
								mMChargesDTO.FormulaId = addchargedetails.ChargeDetailArray[i].Formula.Id;
								mMChargesDTO.FormulaName = addchargedetails.ChargeDetailArray[i].Formula.Name;
								mMChargesDTO.FormulaExpression = addchargedetails.ChargeDetailArray[i].Formula.Expression;
								mMChargesDTO.PersonId = -1;
								mMChargesDTO.ChargeDetailOperationType = addchargedetails.ChargeDetailArray[i].OperationType;
								mMChargesDTO.ChargeDetailContraAccountType = addchargedetails.ChargeDetailArray[i].ContraAccountType;
								mMChargesDTO.ChargeDetailContraAccountMerge = addchargedetails.ChargeDetailArray[i].ContraAccountMerge;
								mMChargesDTO.ChargeDetailPartyAccountType = addchargedetails.ChargeDetailArray[i].PartyAccountType;
								mMChargesDTO.ChargeDetailPartyAccountMerge = addchargedetails.ChargeDetailArray[i].PartyAccountMerge;
								mMChargesDTO.MMChargesAmountPlus = 0;
								mMChargesDTO.MMChargesAmountMinus = 0;
								mMChargesDTO.MMChargesCalculatedOn = 0;
								mMChargesDTO.MMChargesCalculatedValue = 0;
								mMChargesDTO.MMChargesFCCalculatedValue = 0;
								mMChargesDTO.InputDataFieldType = addchargedetails.ChargeDetailArray[i].InputDataFieldType;
								mMChargesDTO.GenChargeDetailInputId = addchargedetails.ChargeDetailArray[i].InputDataFieldId;
								// When a row takes its input from the duty table, the add-on field
								// name is looked up by id in MADDONFIELDS. That name is stored as
								// ChargeDetailInputName, and it stays unset if no row comes back.
								if (addchargedetails.ChargeDetailArray[i].InputDataFieldType == "DutyTable" &&
									addchargedetails.ChargeDetailArray[i].InputDataFieldId != -1)
								{
									var query =
										"SELECT FIELDNAME AS AddOnFieldFieldName  FROM MADDONFIELDS WHERE ADDONFIELDID=" +
										addchargedetails.ChargeDetailArray[i].InputDataFieldId.ToString();
									var _List = iGenericLazyLoadingFrameBackDAL
										.ExceuteSelectQuery<AddOnFieldDTO>(query, loginBackGroundDTO)
										.ToList();
									if (_List.Count != 0)
									{
										mMChargesDTO.ChargeDetailInputName = _List[0].AddOnFieldFieldName;
									}
								}

								mMChargesDTO.MMChargesSlNo = Convert.ToInt16(addchargedetails.ChargeDetailArray[i].SlNo);
								detailSlNo1 = detailSlNo1 + 1;
								mmCharges2.Add(mMChargesDTO);
							}
						}
					}
				}

				List<MMHeadDTO> allRecords = new List<MMHeadDTO>();
				List<MMHeadDTO> allRecords1 = new List<MMHeadDTO>();
				List<MMHeadDTO> allRecords2 = new List<MMHeadDTO>();

				List<MMDetailDTO> allRecordsMmDetails = new List<MMDetailDTO>();

				var TripWorkSheetReportDTO = new List<TripWorkSheetReportDTO>();

				// The trip rows returned here drive both the detail lines and the party grouping
				// below.
				var data = iBookingRegisterBackDAL.GETTripForReceivablesPayablesForMMPosting(-1,
					-1, CriteriaBackDTO, LoginBackgroundDTO
				);

				if (data.Count == 0)
				{
					// An empty trip list is treated as a failure. The catch block logs it, mails
					// it and rethrows it.
					throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(
						"No Details Found..");
				}

				int MMDetailSlNo = 1;

				// Each trip row becomes one detail line with quantity 1, so the rate equals the
				// trip total. For example, TotalAmount 1234.567 gives a basic value of 1 ×
				// 1234.567 × 1, rounded to 1234.57. BasicValueFC stays 1234.567 because only the
				// local value is rounded.
				for (int i = 0; i < data.Count; i++)
				{
					MMDetailDTO mMDetail = new MMDetailDTO();
					mMDetail.MMDetailSlNo = Convert.ToInt16(MMDetailSlNo);
					mMDetail.ItemId = DefaultItemID;
					mMDetail.ItemCode = ItemCode;
					mMDetail.ItemName = ItemName;
					mMDetail.TransactionCurrencyId = -1;
					mMDetail.SKUId = -1;
					mMDetail.DocumentPartyId = data[i].PartyId;
					mMDetail.MMDetailProductDescription = ItemName;
					mMDetail.MMDetailGoodQuantity = 1;
					mMDetail.MMDetailActualQuantity = 1;
					mMDetail.MMDetailTransactionActualQuantity = 1;
					mMDetail.MMDetailTransactionQuantity = 1;
					mMDetail.TransactionRateUOMId = -1;
					mMDetail.TransactionUOMId = -1;
					mMDetail.MMDetailRate = Convert.ToDouble(data[i].TotalAmount);
					mMDetail.MMDetailRateFC = Convert.ToDouble(data[i].TotalAmount);
					mMDetail.MMDetailTransactionRate = Convert.ToDouble(data[i].TotalAmount);
					mMDetail.MMDetailTransactionCurrencyConversion = 1;
					mMDetail.MMDetailRateConversion = 1;
					mMDetail.MMDetailDetailChargesId = AdditionalChargeId;
					// The basic value is quantity × rate × conversion, and net and gross start
					// equal to it. Both are recomputed once the charges are known.
					mMDetail.MMDetailItemBasicValue = mMDetail.MMDetailGoodQuantity * mMDetail.MMDetailRate * mMDetail.MMDetailTransactionCurrencyConversion;
					mMDetail.MMDetailItemBasicValue = Math.Round(mMDetail.MMDetailItemBasicValue, 2);
					mMDetail.MMDetailItemBasicValueFC = mMDetail.MMDetailGoodQuantity * mMDetail.MMDetailRate;
					mMDetail.MMDetailItemNetValue = mMDetail.MMDetailItemBasicValue;
					mMDetail.MMDetailItemNetValueFC = mMDetail.MMDetailItemBasicValueFC;
					mMDetail.MMDetailItemGrossValue = mMDetail.MMDetailItemBasicValue;
					mMDetail.MMDetailItemGrossValueFC = mMDetail.MMDetailItemBasicValueFC;
					mMDetail.MMDetailRemarks = "";
					mMDetail.AccountId = fixedAccountID;
					mMDetail.MMDetailDetailChargesId = AdditionalChargeId;
					mMDetail.DocumentBillToAddressId = -1;
					mMDetail.DocumentShipToAddressId = -1;
					allRecordsMmDetails.Add(mMDetail);
					MMDetailSlNo = MMDetailSlNo + 1;
				}

                // Grouping by PartyId keeps only the first trip row of each party. That row's
                // TripIds and PartyBranchId represent the whole party's head.
                TripWorkSheetReportDTO = data.GroupBy(Current => new { Current.PartyId }).Select(PartyId => PartyId.First()).ToList();


				// One head is built per distinct party, and it is stamped with the billing date
				// and the receivable/payable lock value.
				for (int i = 0; i < TripWorkSheetReportDTO.Count; i++)
				{
					MMHeadDTO mmData = new MMHeadDTO();
					mmData.MMHeadDate = billingDate;
					mmData.MMHeadNumber = "";
					mmData.CurrencyId = -1;
					mmData.MMHeadCurrencyConversion = 1;
					mmData.ReceivablePayable = recPaYableLock;
					mmData.RecpayTripIds = TripWorkSheetReportDTO[i].TripIds;
					mmData.MMHeadReferenceNumber = "";
					mmData.MMHeadReferenceDate = billingDate;
					mmData.MMHeadPartyReferenceNumber = "";
					mmData.MMHeadPartyReferenceDate = billingDate;
					mmData.PartyId = TripWorkSheetReportDTO[i].PartyId;
					mmData.PartyBranchId = TripWorkSheetReportDTO[i].PartyBranchId;


					// The placeholders are replaced as plain text with integer values, so the
					// query runs with literals rather than bound parameters. It finds the duty
					// transaction type from the party's tax type for the working OU and
					// transaction class.
					var Query = @"SELECT 
              f.TRANSACTIONTYPEID as Id
        FROM   mpartyaccountou a,
               mparty b,
               MPARTYTAXTYPE c,
               MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f
        WHERE  A.partyid = b.partyid
               AND A.taxtypeid = c.PARTYTAXTYPEID
               AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID
               AND a.ouid =:ouid
               AND d.BIZTRANSACTIONCLASSID = :biztransactionclassid
               and b.PARTYID =:partyid
";

					Query = Query.Replace(":ouid", LoginBackgroundDTO.WorkOUId.ToString() ?? "");
					Query = Query.Replace(":biztransactionclassid", BizTransactionTypeClassId.ToString() ?? "");
					Query = Query.Replace(":partyid", mmData.PartyId.ToString() ?? "");
					var Selectquery = iGenericLazyLoadingFrameBackDAL
						.ExceuteSelectQueryNew<TransactionTypePicklistDTO>(Query, loginBackGroundDTO)
						.ToList();

					// Both duty and tax transaction type ids come from the same first result. If
					// there is no match, they are left unset.
					if (Selectquery.Count > 0)
					{
						mmData.DutyTransactionTypeId = Selectquery[0].Id;
						mmData.TaxTransactionTypeId = Selectquery[0].Id;
					}

					mmData.InchargeId = loginBackGroundDTO.UserId;
					mmData.BulkImport = true;
					allRecords.Add(mmData);
				}

				// The second pass builds each head's details, charges and totals. Heads are
				// collected into allRecords2 for saving.
				for (int i = 0; i < allRecords.Count; i++)
				{
					var generalChargesList = new List<GeneralChargesDTO>();
					MMHeadDTO mMHeadDTO = new MMHeadDTO();
					List<MMDetailDTO> mMDetailDTOsTedddd = new List<MMDetailDTO>();
					if (mmCharges.Count > 0)
					{
						// The same mmCharges list instance is assigned to every head, together
						// with the other-charge id.
						allRecords[i].MMChargesArray = mmCharges;
						allRecords[i].MMHeadDocumentChargesId = OtherChargeID;
					}
					decimal QtyTotal = 0;
					decimal BasicValueTotal = 0;
					decimal BasicValueFCTotal = 0;
					decimal NetValueTotal = 0;
					decimal NetValueFCTotal = 0;
					decimal GrossValueTotal = 0;
					decimal GrossValueFCTotal = 0;
					decimal PlusTotal = 0;
					decimal MinusTotal = 0;

					for (int j = 0; j < allRecordsMmDetails.Count; j++)
					{
						// Details are matched to the head by party id. mMHeadDTO becomes a
						// reference to allRecords[i], so later changes land on that element. If no
						// detail matches, mMHeadDTO stays the fresh object created above.
						if (allRecords[i].PartyId == allRecordsMmDetails[j].DocumentPartyId)
						{
							mMDetailDTOsTedddd.Add(allRecordsMmDetails[j]);
							mMHeadDTO = allRecords[i];
						}
					}

					mMHeadDTO.MMDetailArray = mMDetailDTOsTedddd;


					var objDuty = new DutyTableDetailAddOn();
					dynamic gAddOnObj = null;


					// The duty transaction type query runs again here for this head's party. Its
					// result selects the duty table detail.
					var dutyTableSelectionQuery = @"SELECT 
              f.TRANSACTIONTYPEID as Id
        FROM   mpartyaccountou a,
               mparty b,
               MPARTYTAXTYPE c,
               MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f
        WHERE  A.partyid = b.partyid
               AND A.taxtypeid = c.PARTYTAXTYPEID
               AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID
               AND a.ouid =:ouid
               AND d.BIZTRANSACTIONCLASSID = :biztransactionclassid
               and b.PARTYID =:partyid
";
					dutyTableSelectionQuery = dutyTableSelectionQuery.Replace(":ouid", LoginBackgroundDTO.WorkOUId.ToString() ?? "");
					dutyTableSelectionQuery = dutyTableSelectionQuery.Replace(":biztransactionclassid", BizTransactionTypeClassId.ToString() ?? "");
					dutyTableSelectionQuery = dutyTableSelectionQuery.Replace(":partyid", mMHeadDTO.PartyId.ToString() ?? "");
					var Result = iGenericLazyLoadingFrameBackDAL.ExceuteSelectQueryNew<TransactionTypePicklistDTO>(dutyTableSelectionQuery, loginBackGroundDTO).ToList();
					
					if (Result.Count > 0)
					{
						
						dutyTableSelectionQuery = @"Select
                distinct dtl
            from  
                DutyTableDetailAddOn dutytabledetailaddon,DutyTableDetail dtl
            where  
                1=1@  and dutytabledetailaddon.Id =:dutytabledetailid and dtl.Id=dutytabledetailaddon.Id 
";
						
						// The id filter in the query text is swapped for a filter on the duty
						// table detail's transaction type. This keys the lookup on the type found
						// above.
						dutyTableSelectionQuery = dutyTableSelectionQuery.Replace("and dutytabledetailaddon.Id =:dutytabledetailid"," and dtl.TransactionType.Id=" + Result[0].Id.ToString());

						var dutyTableSelection = iGenericLazyLoadingFrameBackDAL.GetGenericCriteriaLoadQuery<DutyTableDetail>(dutyTableSelectionQuery, loginBackGroundDTO).ToList();
                        if (dutyTableSelection.Count > 0)
                        {
                            // The first add-on of the first duty table detail is round-tripped
                            // through JSON into a DutyTableDetailAddOn. Its GetAddon text is
                            // copied into FeAddon and parsed into a dynamic object. If no duty
                            // table detail is found, gAddOnObj stays null.
                            var seria = iCommonFunctionFrameBackDAL.SerializeJosn(dutyTableSelection[0].DutyTableDetailAddOn[0]);

                            seria = iCommonFunctionFrameBackDAL.SerializeJosn((dutyTableSelection[0].DutyTableDetailAddOn[0]));
                          var dutyObj = iCommonFunctionFrameBackDAL.JsonDeserializerString<DutyTableDetailAddOn>(seria);
                          


                          dutyObj.FeAddon = dutyObj.GetAddon;
                          objDuty = dutyObj;
                          gAddOnObj = iCommonFunctionFrameBackDAL.JsonDeserializerString(objDuty.FeAddon, typeof(object));
                        }
                    }

                
                    IMMHeadLib backGroundIMmHeadLib = new MMHeadLib();



                    for (var j = 0; j < mMHeadDTO.MMDetailArray.Count; j++)
                    {
						if (AdditionalChargeId != -1)
						{
							// The library computes each detail's charge rows from the
							// additional-charge template and the duty add-on object. Without an
							// additional charge, the detail's charge array is not set here.
							mMHeadDTO.MMDetailArray[j].MMChargesArray = backGroundIMmHeadLib.DetailChargesPostingForAsynchMM(mMHeadDTO.MMDetailArray[j], mmCharges2
							, gAddOnObj,
							LoginBackgroundDTO, iGenericLazyLoadingFrameBackDAL);
						}
					}

                   


                    for (int j = 0; j < mMHeadDTO.MMDetailArray.Count; j++)
                    {
						// Quantity and basic totals add up each detail. Charge amounts are summed
						// per detail into plus and minus subtotals.
						QtyTotal = QtyTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity);
						BasicValueTotal = BasicValueTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemBasicValue);
						BasicValueFCTotal = BasicValueFCTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemBasicValueFC);

						// These per-detail values are overwritten on the head after the loop, by
						// CurrencyId and a conversion of 1.
						mMHeadDTO.MMHeadCurrencyConversion = mMHeadDTO.MMDetailArray[j].MMDetailTransactionCurrencyConversion;
						mMHeadDTO.CurrencyId = mMHeadDTO.MMDetailArray[j].TransactionCurrencyId;



						decimal PlusSubtotal = 0;
						decimal MinusSubtotal = 0;

						for (int x = 0; x < mMHeadDTO.MMDetailArray[j].MMChargesArray.Count; x++)
						{
							PlusSubtotal = PlusSubtotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMChargesArray[x].MMChargesAmountPlus);
							MinusSubtotal = MinusSubtotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMChargesArray[x].MMChargesAmountMinus);
						}

						mMHeadDTO.MMDetailArray[j].MMDetailItemPlus = Convert.ToDouble(PlusSubtotal);
						mMHeadDTO.MMDetailArray[j].MMDetailItemMinus = Convert.ToDouble(MinusSubtotal);

						// Gross is basic + plus − minus. For example, basic 1000, plus 180 and
						// minus 0 give 1180. Net then adds MotherPlus and subtracts MotherMinus.
						// Both FC values are set equal to their local values.
						mMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue = mMHeadDTO.MMDetailArray[j].MMDetailItemBasicValue +
							mMHeadDTO.MMDetailArray[j].MMDetailItemPlus -
							mMHeadDTO.MMDetailArray[j].MMDetailItemMinus;

						// GrossValueFC takes the gross value computed above, charges included.
						mMHeadDTO.MMDetailArray[j].MMDetailItemGrossValueFC = mMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue;

						mMHeadDTO.MMDetailArray[j].MMDetailItemNetValue = mMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue +
							mMHeadDTO.MMDetailArray[j].MMDetailItemMotherPlus -
							mMHeadDTO.MMDetailArray[j].MMDetailItemMotherMinus;

						mMHeadDTO.MMDetailArray[j].MMDetailItemNetValueFC = mMHeadDTO.MMDetailArray[j].MMDetailItemNetValue;

						// Head totals are summed in decimal to avoid accumulating double rounding
						// across lines. They are converted back to double on assignment.
						NetValueTotal = NetValueTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemNetValue);
						NetValueFCTotal = NetValueFCTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemNetValueFC);
						GrossValueTotal = GrossValueTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue);
						GrossValueFCTotal = GrossValueFCTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemGrossValueFC);
						PlusTotal = PlusTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemPlus);
						MinusTotal = MinusTotal + Convert.ToDecimal(mMHeadDTO.MMDetailArray[j].MMDetailItemMinus);

					}

					mMHeadDTO.MMHeadTotalItemAmountPlus = Convert.ToDouble(PlusTotal);
					mMHeadDTO.MMHeadTotalItemAmountMinus = Convert.ToDouble(MinusTotal);
					mMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(QtyTotal);
					mMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(BasicValueTotal);
					mMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(BasicValueFCTotal);
					mMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(GrossValueTotal);
					mMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(GrossValueFCTotal);
					mMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(NetValueTotal);
					mMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(NetValueFCTotal);
					mMHeadDTO.BizTransactionTypeId = biztransTypeId;
					mMHeadDTO.OUId = LoginBackgroundDTO.WorkOUId;
					mMHeadDTO.MMHeadPeriodId = LoginBackgroundDTO.WorkPeriodId;
					mMHeadDTO.MMHeadStatus = 1;
					mMHeadDTO.MMHeadVersion = 1;
					mMHeadDTO.StoreId = storeId;
					mMHeadDTO.ShipToPartyId = mMHeadDTO.PartyId;
					mMHeadDTO.ShipToPartyBranchId = mMHeadDTO.PartyBranchId;
					mMHeadDTO.FromStoreId = storeId;
					mMHeadDTO.CurrencyId = CurrencyId;
					// IsAccountPosting takes the transaction type's AccountPostType, narrowed to a
					// byte.
					mMHeadDTO.IsAccountPosting = Convert.ToByte(DrCrFlag);
					mMHeadDTO.MMHeadCurrencyConversion = 1;
					mMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = BizTransactionTypeClassId;

					// Only heads with a real party id are kept for saving.
					if (mMHeadDTO.PartyId != -1)
					{
						allRecords2.Add(mMHeadDTO);
					}
				}


				// The lookup session is committed before the saves. A new session is opened so
				// that the saves run in their own unit of work.
				iGenericLazyLoadingFrameBackDAL.Commit();

				iGenericLazyLoadingFrameBackDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginBackgroundDTO, false, false);

				if (allRecords2.Count != 0)
				{

					for (var i = 0; i < allRecords2.Count; i++)
					{

						// Each head is converted to a fresh MMHeadDTO before saving. Save also
						// receives the total count and the current index.
						var mmList =
								iCommonFunctionFrameBackDAL.GenericConversionPocoToDToFast<MMHeadDTO>(allRecords2[i]);

						Save(mmList, LoginBackgroundDTO, iGenericLazyLoadingFrameBackDAL, false, allRecords2.Count, i);

					}
				}

				// The saved invoices are committed. A new session then holds the success event
				// log.
				iGenericLazyLoadingFrameBackDAL.Commit();

				iGenericLazyLoadingFrameBackDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginBackgroundDTO, false, false);


				// The success event is logged with the same message type id as the failure path.
				// The mail uses that id as well.
				var eventLog = iFillFrameDLLEventLogBackDTO.FillEventLog("Invoice Generated Successfully..", "", -1,
					loginBackGroundDTO.UserId, "", "", "Invoice Generated Successfully",
					loginBackGroundDTO.MachineIP, -1399999705, -1, -1, -1, -1, loginBackGroundDTO.WorkOUId,
					loginBackGroundDTO
				);

				var eventLogPoco = iCommonFunctionFrameBackDAL.GenericConversionDToToPoco<EventLog>(eventLog);

				iGenericLazyLoadingFrameBackDAL.SaveWithoutEvent(eventLogPoco, LoginBackgroundDTO);


				iGenericLazyLoadingFrameBackDAL.Commit();




				iCommonFunctionFrameBackDAL.GenerateMail(LoginBackgroundDTO, "Invoice Generated>>",
					-1399999705);

				return true;
			}
			catch (Exception ex)
			{
				// Rollback runs only if a session was ever created. A failure before the
				// transaction type lookup leaves it null.
				if (iGenericLazyLoadingFrameBackDAL != null)
					iGenericLazyLoadingFrameBackDAL.Rollback();


				// A new session is needed to write the failure log, because the previous one was
				// rolled back.
				iGenericLazyLoadingFrameBackDAL = new GenericNhibernateLazyLoadingFrameDAL(loginBackGroundDTO, false, false);

				EventLogDTO eventLogBackDTO = new EventLogDTO();
				// The inner exception's message is preferred, because it usually carries the
				// underlying error text. Otherwise the outer message is used.
				if (ex.InnerException != null)
				{
					eventLogBackDTO = iFillFrameDLLEventLogBackDTO.FillEventLog(
						"Invoice Generation failed to complete  due to " + ex.InnerException.Message, "",
						-1, loginBackGroundDTO.UserId, "", "", "Invoice Generation failed to complete",
						loginBackGroundDTO.MachineIP, -1399999705, -1, -1, -1, -1, loginBackGroundDTO.WorkOUId,
						loginBackGroundDTO
					);
				}
				else
				{
					eventLogBackDTO = iFillFrameDLLEventLogBackDTO.FillEventLog("Invoice Generation failed to complete  due to " + ex.Message, "", -1,
						loginBackGroundDTO.UserId, "", "", "Invoice Generation failed to complete",
						loginBackGroundDTO.MachineIP, -1399999705, -1, -1, -1, -1, loginBackGroundDTO.WorkOUId,
						loginBackGroundDTO
					);
				}

				EventLog eventLogBackPoco = iCommonFunctionFrameBackDAL.GenericConversionDToToPoco<EventLog>(eventLogBackDTO);

				iGenericLazyLoadingFrameBackDAL.SaveWithoutEvent(eventLogBackPoco, loginBackGroundDTO);

				iGenericLazyLoadingFrameBackDAL.Commit();


				// The failure mail gets the exception itself. The exception is then rethrown so
				// the caller sees the original error.
				GenerateMailGenerateInvoiceForReceivablesPayables(loginBackGroundDTO,
					"Invoice Generation failed to complete failed to complete", -1399999705, ex);



				throw ex;
			}
			finally
			{
				// The local references are cleared whether the method succeeds or throws.
				loginBackGroundDTO = null;
				iGenericLazyLoadingFrameBackDAL = null;
				iMMHeadDAL = null;
				iCommonFunctionFrameBackDAL = null;
				iFillFrameDLLEventLogBackDTO = null;
			}
		}
	}
}
