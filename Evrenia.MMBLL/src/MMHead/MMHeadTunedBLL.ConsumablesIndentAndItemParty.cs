/*
 * Builds material indents from a consumable BOM report and turns document lines into item-party
 * (quotation) rows. GenerateMaterialIndentForConsumablesBOMAsync reads criteria, fetches the BOM
 * rows, maps each row to a CustomMMFormationDTO and hands them to MMHeadLib, then writes a success
 * or failure event log and sends mail. MMHeadAsyncSaveForMaterialIndentForConsumablesBOM starts a
 * background save of a list of heads and returns before it finishes; the Completed handlers only
 * log the outcome. ProcessItemPartyPosting walks each non-stock line and each of its processes,
 * and either amends the single matching quotation or creates a new one from
 * ProcessFormingItemPartyDtos.
 */
using System;
using AsyncFunc;
namespace Evrenia.MMBLL.MMHead
{
	public partial class MMHeadTunedBLL:IMMHeadTunedBLL
	{
		/// <summary>
		/// Returns true on success; on any failure it logs a failure event, mails the exception and
		/// rethrows, so callers never see false.
		/// </summary>
		private bool GenerateMaterialIndentForConsumablesBOMAsync(TalraVia.DTO.MMHead.BillPassingAsyncDTO BillPassingAsyncDTO)
		{
			// Created before the try so the catch can build its event-log DAL even if reading
			// BillPassingAsyncDTO throws; in that case the catch logs with this empty LoginDTO.
			Evrenia.FrameworkDAL.DTO.Login.LoginDTO lLoginDTO = new Evrenia.FrameworkDAL.DTO.Login.LoginDTO();
			// Left null until the indent has been generated, so a failure before that point skips
			// the Rollback in the catch.
			Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL=null;
			Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
			Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.FillFrameDLLEventLogDTO();
			TalraVia.CustomCode.BOM.IBOMDAL iBOMDAL = new TalraVia.CustomCode.BOM.BOMDAL();
			Evrenia.MMBLL.MMHead.IMMHeadLib iMMHeadLib = new Evrenia.MMBLL.MMHead.MMHeadLib();
			try
			{
				Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO lCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();
				Evrenia.FrameworkDAL.DTO.Login.LoginDTO lLoginDTO2 = new Evrenia.FrameworkDAL.DTO.Login.LoginDTO();
				// lLoginDTO2 and lLoginDTO end up holding the same LoginDTO reference; the success
				// path mixes both.
				lCriteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
				lLoginDTO2 = BillPassingAsyncDTO.LoginDTO;
				lLoginDTO = BillPassingAsyncDTO.LoginDTO;
				int lBizTransactionTypeId = -1;
				DateTime lBillingDate = default(global::System.DateTime);
				if (lCriteriaDTO != null)
				{
					// Field names are compared in lower case, so "BizTransactionTypeId" and
					// "BIZTRANSACTIONTYPEID" both match; the first transaction type found is kept
					// because of the -1 guard, while a later billing date overwrites an earlier
					// one.
					for (int i = 0; i < lCriteriaDTO.SectionCriteriaList.Count; i++)
					{
						for (int j = 0; j < lCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
						{
							if (lCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
							{
								if (lBizTransactionTypeId == -1)
								{
									lBizTransactionTypeId = Convert.ToInt32(lCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
								}
							}
							else if (lCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "billingdate")
							{
								lBillingDate = Convert.ToDateTime(lCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
							}
						}
					}
				}
				// The full criteria and login are passed on, so the BOM report is filtered by the
				// same criteria the caller supplied.
				System.Collections.Generic.List<TalraVia.DTO.BOM.ConsumableBOMReportDTO> lConsumableBOMDTOs = iBOMDAL.GetConsumbaleBOMReport(3, -1, -1, lCriteriaDTO, lLoginDTO2, false);
				if (lConsumableBOMDTOs.Count == 0)
				{
					// An empty report is treated as a validation failure; the catch below still
					// records it as a failed indent in the event log and in mail before
					// rethrowing.
					throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("No Records found.Please check criteria");
				}
				System.Collections.Generic.List<TalraVia.DTO.MMHead.CustomMMFormationDTO> lCustomMMFormationDTOs = new System.Collections.Generic.List<TalraVia.DTO.MMHead.CustomMMFormationDTO>();
				// One formation row per BOM row, in report order; RequiredQty becomes the indent
				// quantity.
				for (int i = 0; i < lConsumableBOMDTOs.Count; i++)
				{
					TalraVia.DTO.MMHead.CustomMMFormationDTO lCustomMMFormationDTO = new TalraVia.DTO.MMHead.CustomMMFormationDTO();
					lCustomMMFormationDTO.ItemId = lConsumableBOMDTOs[i].ItemId;
					lCustomMMFormationDTO.ItemCode = lConsumableBOMDTOs[i].ItemCode;
					lCustomMMFormationDTO.ItemName = lConsumableBOMDTOs[i].ItemName;
					lCustomMMFormationDTO.SKUId = lConsumableBOMDTOs[i].SKUId;
					lCustomMMFormationDTO.Quantity = lConsumableBOMDTOs[i].RequiredQty;
					// Party, branch and currency are fixed to -1 and Rate to 1 for every row; only
					// item, SKU, quantity and department come from the report.
					lCustomMMFormationDTO.PartyId = -1;
					lCustomMMFormationDTO.PartyBranchId = -1;
					lCustomMMFormationDTO.DepartmentId = lConsumableBOMDTOs[i].DepartmentId;
					lCustomMMFormationDTO.Rate = 1;
					lCustomMMFormationDTO.CurrencyId = -1;
					lCustomMMFormationDTOs.Add(lCustomMMFormationDTO);
				}
				// Passes the formation rows together with the literal "DEPARTMENT" and an empty
				// string; any exception from here goes to the catch with
				// iGenericLazyLoadingFrameDAL still null.
				iMMHeadLib.GenerateMMHeadDTO(lCriteriaDTO, lCustomMMFormationDTOs, lLoginDTO2,"DEPARTMENT","");
				// This DAL is used only to persist the success event log, committed right after
				// the save.
				iGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(lLoginDTO2, false, false);
				// The numeric id -1399999705 is passed to both FillEventLog and GenerateMail here
				// and in the catch, so success and failure logs carry the same id.
				Evrenia.FrameworkDAL.DTO.Event.EventLogDTO EventLogSuccess = iFillFrameDLLEventLogDTO.FillEventLog("Material Indent Generated Successfully..", "", -1, lLoginDTO2.UserId,
				"", "", "Material Indent Generated Successfully", lLoginDTO2.MachineIP, -1399999705, -1, -1, -1, -1, lLoginDTO.WorkOUId, lLoginDTO);
				Evrenia.FrameworkDAL.Poco.Event.EventLog lEventLog = iCommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogSuccess);
				iGenericLazyLoadingFrameDAL.SaveWithoutEvent<Evrenia.FrameworkDAL.Poco.Event.EventLog>(lEventLog, lLoginDTO);
				iGenericLazyLoadingFrameDAL.Commit();
				iCommonFunctionFrameDAL.GenerateMail(lLoginDTO, "Material Indent Generated>>", -1399999705, null);
				return true;
			}
			catch (System.Exception EX)
			{
				// Rollback only when the DAL exists, that is when the failure happened while
				// writing the success log.
				if (iGenericLazyLoadingFrameDAL != null)
				{
					iGenericLazyLoadingFrameDAL.Rollback();
				}
				// A fresh DAL is opened for the failure log so it is not tied to the rolled-back
				// one.
				iGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(lLoginDTO, false, false);
				Evrenia.FrameworkDAL.DTO.Event.EventLogDTO EventLogSuccess = new Evrenia.FrameworkDAL.DTO.Event.EventLogDTO();
				// The inner exception's message is preferred when present, since that is usually
				// the underlying database or validation error.
				if (EX.InnerException != null)
				{
					EventLogSuccess = iFillFrameDLLEventLogDTO.FillEventLog("Material Indent failed to complete  due to " + EX.InnerException.Message, "", -1, lLoginDTO.UserId,
					 "", "", "Invoice Generation failed to complete", lLoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, lLoginDTO.WorkOUId, lLoginDTO);
				}
				else
				{
					EventLogSuccess = iFillFrameDLLEventLogDTO.FillEventLog("Material Indent failed to complete  due to " + EX.Message, "", -1, lLoginDTO.UserId,
					"", "", "Invoice Generation failed to complete", lLoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, lLoginDTO.WorkOUId, lLoginDTO);
				}
				
				Evrenia.FrameworkDAL.Poco.Event.EventLog lEventLog = iCommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogSuccess);
				iGenericLazyLoadingFrameDAL.SaveWithoutEvent<Evrenia.FrameworkDAL.Poco.Event.EventLog>(lEventLog, lLoginDTO);
				iGenericLazyLoadingFrameDAL.Commit();
				// Uses this class's GenerateMail with the exception attached, unlike the success
				// path, which calls the common-function DAL's GenerateMail with null.
				GenerateMail(lLoginDTO, "Material Indent failed to complete failed to complete", -1399999705, EX);
				throw EX;
			}
			finally 
			{
				// Runs after both return and rethrow; it only clears local references and does not
				// close or dispose anything.
				lLoginDTO = null;
				iGenericLazyLoadingFrameDAL = null;
				iCommonFunctionFrameDAL = null;
				iFillFrameDLLEventLogDTO = null;
			}
		}
		/// <summary>
		/// Completion handler for a background run: errors are written at level L1, cancellation
		/// and normal completion at L3.
		/// </summary>
		private void getresultMaterialIndentForConsumablesBOM_Completed(System.Object sender,AsyncFuncCompletedEventArgs<System.Boolean> e)
		{
			Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO lLoggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
			try
			{
				if(e.Error != null) 
				{
					lLoggingDTO.Write(e.Error.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L1);
				}
				else if (e.Cancelled)
				{
					lLoggingDTO.Write("Process Cancelled", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L3);
				}
				else
				{
					lLoggingDTO.Write("Multi MMhead  Finsihed>>", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L3);
				}
			}
			catch (System.Exception exc)
			{
				// If logging itself throws, the message is logged again at L3 and the exception
				// rethrown to the async infrastructure.
				lLoggingDTO.Write(exc.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L3);
				throw exc;
			}
			finally 
			{
				lLoggingDTO=null;
			}
		}
		/// <summary>
		/// Fire-and-forget save: returns true as soon as the background call is queued, so true
		/// does not mean the heads were saved.
		/// </summary>
		private bool MMHeadAsyncSaveForMaterialIndentForConsumablesBOM(System.Collections.Generic.List<TalraVia.DTO.MMHead.MMHeadDTO> MMHeadDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO lLoggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
			try
			{
				TalraVia.DTO.MMHead.MMHeadAsyncDTO lMMHeadAsyncDTO=new TalraVia.DTO.MMHead.MMHeadAsyncDTO();
				lMMHeadAsyncDTO.MMHeadDTOs=MMHeadDTOs;
				lMMHeadAsyncDTO.LoginDTO=LoginDTO;
				// The delegate and Completed handler wired here are
				// MMheadAsynchProcessForGenerateProformaInvoice and
				// getresultMMheadAsyncSaveForGenerateProformaInvoice_Completed, not the
				// MaterialIndentForConsumablesBOM methods in this class.
				AsyncFunc<TalraVia.DTO.MMHead.MMHeadAsyncDTO,System.Boolean> lMMHeadAsyncDTOAsync=new AsyncFunc<TalraVia.DTO.MMHead.MMHeadAsyncDTO, System.Boolean>(MMheadAsynchProcessForGenerateProformaInvoice);
				lMMHeadAsyncDTOAsync.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultMMheadAsyncSaveForGenerateProformaInvoice_Completed);
				lLoggingDTO.Write("Calling List MMHead Posting Event Asynchronously", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L3);
				// The heads list and login travel together in one MMHeadAsyncDTO because AsyncFunc
				// takes a single argument.
				lMMHeadAsyncDTOAsync.InvokeAsync(lMMHeadAsyncDTO);
				return true;
			}
			catch (System.Exception exc)
			{
				throw exc;
			}
			finally 
			{
				lLoggingDTO=null;
			}
		}
		/// <summary>
		/// Saves the heads one by one in list order and returns true only if every Save returns
		/// without throwing.
		/// </summary>
		private bool MMheadAsynchProcessForMaterialIndentForConsumablesBOM(TalraVia.DTO.MMHead.MMHeadAsyncDTO MMHeadAsyncDTO)
		{
			try
			{
				// The first Save that throws stops the loop, so later heads in the list are not
				// attempted.
				for(int i=0;i<MMHeadAsyncDTO.MMHeadDTOs.Count;i++)
				{
					Save(MMHeadAsyncDTO.MMHeadDTOs[i], MMHeadAsyncDTO.LoginDTO, null, false);
				}
				return true;
			}
			catch (System.Exception exc)
			{
				throw exc;
			}
		}
		/// <summary>
		/// Same outcome logging as the other Completed handler, with a different success message.
		/// </summary>
		private void getresultMMheadAsyncSaveForMaterialIndentForConsumablesBOM_Completed(System.Object sender,AsyncFuncCompletedEventArgs<System.Boolean> e)
		{
			Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO lLoggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
			try
			{
				if(e.Error != null) 
				{
					lLoggingDTO.Write(e.Error.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L1);
				}
				else if (e.Cancelled)
				{
					lLoggingDTO.Write("Process Cancelled", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L3);
				}
				else
				{
					lLoggingDTO.Write("List MMHead Post Finsihed>>", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L3);
				}
			}
			catch (System.Exception exc)
			{
				lLoggingDTO.Write(exc.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.L3);
				throw exc;
			}
			finally 
			{
				lLoggingDTO=null;
			}
		}
		/// <summary>
		/// Returns one page of work-order transfer rows, selected by FirstNumber and MaxResult, as
		/// a JSON string.
		/// </summary>
		public string TransferMaterialAgainstWorkOrder(int FirstNumber,int MaxResult,Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			TalraVia.CustomCode.MMHead.IMMHeadDAL iMMHeadDAL = new TalraVia.CustomCode.MMHead.MMHeadDAL();
			System.Collections.Generic.IList<TalraVia.DTO.Stock.TransferMaterialAgainstWorkOrderDTO> lTransferMaterialAgainstWorkOrderDTOs=null;
			string MultiMMHeadTransferMaterialAgainstWorkOrder = "";
			Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
			try
			{
				lTransferMaterialAgainstWorkOrderDTOs = iMMHeadDAL.TransferMaterialAgainstWorkOrder(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
				// Serialization happens before the finally block runs, so clearing the local
				// string there does not affect the returned value.
				MultiMMHeadTransferMaterialAgainstWorkOrder = iCommonFunctionFrameDAL.SerializeJosn(lTransferMaterialAgainstWorkOrderDTOs);
				return MultiMMHeadTransferMaterialAgainstWorkOrder;
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				iMMHeadDAL = null; lTransferMaterialAgainstWorkOrderDTOs = null;
				MultiMMHeadTransferMaterialAgainstWorkOrder = null; iCommonFunctionFrameDAL = null;
			}
		}
		/// <summary>
		/// GenericParty is the caller's DAL: quotation counts, updates and saves go through it, and
		/// this method never commits or rolls it back.
		/// </summary>
		private void ProcessItemPartyPosting(TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO, int saveupdate,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO,Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericParty)
		{
			Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
			try
			{
				TalraVia.CustomCode.ItemParty.IItemPartyDAL iItemPartyDAL = new TalraVia.CustomCode.ItemParty.ItemPartyDAL();
				string quotationQry;
				// When UpdateItemParty is 4 the whole posting is skipped and no quotation rows are
				// touched.
				if (MMHeadDTO.UpdateItemParty != 4)
				{
					TalraVia.DTO.ItemParty.ItemPartyDTO ItemPartyDTO = new TalraVia.DTO.ItemParty.ItemPartyDTO();
					System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDetailDTO> ItemPartyDetailDTOs = new System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDetailDTO>();
					for (int MMHeadDTOCnt = 0; MMHeadDTOCnt < MMHeadDTO.MMDetailArray.Count; MMHeadDTOCnt++)
					{
						// Only lines with ItemIsStockPosting equal to 0 produce quotations; each
						// such line gets its own short-lived DAL for reads and numbering.
						if (MMHeadDTO.MMDetailArray[MMHeadDTOCnt].ItemIsStockPosting == 0)
						{
							Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL lGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
							if (saveupdate == 1)
							{
								// On update (saveupdate 1) the query counts non-charge documents
								// for the same party, item and SKU dated on or after this head,
								// excluding this head itself; any hit blocks the update.
								string lSelfSql = "SELECT MMH.DOCUMENTID FROM TMMHEAD MMH,TMMDETAIL MMD,MBIZTRANSACTIONTYPE bizt,MBIZTRANSACTIONCLASS bizc WHERE MMH.biztransactiontypeid=bizt.biztransactiontypeid and MMD.DOCUMENTID=MMH.DOCUMENTID and bizt.biztransactionclassid=bizc.biztransactionclassid and bizc.ISCHARGES=0 AND MMH.PARTYID=" + MMHeadDTO.PartyId + " AND MMD.ITEMID=" + MMHeadDTO.MMDetailArray[MMHeadDTOCnt].ItemId + " AND MMD.SKUID=" + MMHeadDTO.MMDetailArray[MMHeadDTOCnt].SKUId + " AND MMH.DOCUMENTDATE>='" + MMHeadDTO.MMHeadDate.ToString("yyyy-MM-dd") + "' AND MMH.DOCUMENTID<>" + MMHeadDTO.MMHeadId;
								int lCont=lGenericLazyLoadingFrameDAL.TotalCountSql(lSelfSql, LoginDTO, true);
								if (lCont != 0)
								{
									throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("Document is used for current quotation.You cant update.Create new quotation..");
								}
							}
							int lItemPartyType;
							// Maps the head's transaction class to an item-party type: the ids
							// -1399999933 and -1799999906 give 1, every other class gives 0.
							if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999925 || MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999946)
							{
								lItemPartyType = 0;
							}
							else if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999933 || MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999906)
							{
								lItemPartyType=1;
							}
							else
							{
								lItemPartyType = 0;
							}
								// Counts existing quotations for the same party, item, SKU and
								// computed type whose effective-from equals the head's party
								// reference date, formatted as dd-MMM-yyyy.
								quotationQry = "SELECT COUNT(IP.ITEMPARTYID) FROM MITEMPARTY IP,MITEMPARTYDETAIL IPD WHERE 1=1 AND IP.ITEMPARTYID=IPD.ITEMPARTYID AND IP.PARTYID=" + MMHeadDTO.PartyId + " AND IP.ITEMID=" + MMHeadDTO.MMDetailArray[MMHeadDTOCnt].ItemId + " AND IP.SKUID=" + MMHeadDTO.MMDetailArray[MMHeadDTOCnt].SKUId + " AND IP.ITEMPARTYTYPE="+lItemPartyType+" AND IPD.EFFECTIVEFROM='" + MMHeadDTO.MMHeadPartyReferenceDate.ToString("dd-MMM-yyyy") + "'";
							int IsCount = GenericParty.TotalCountSql(quotationQry, LoginDTO, true);

							// A quotation already starting on that exact date is rejected rather
							// than amended.
							if (IsCount > 0)
							{
								throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Already a Quotation is available for selected Party,Item And Date.Please check the Date.");
							}
							// Loads every item-party row for the item, across all parties and
							// SKUs; the per-process filter below narrows it in memory.
							System.Collections.Generic.IList<TalraVia.Poco.ItemParty> MGetItemPartyPocoDTO = lGenericLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.ItemParty>("Item.Id", MMHeadDTO.MMDetailArray[MMHeadDTOCnt].ItemId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
							// The StartNumber of this result supplies the ids for a new detail row
							// and its charges in the amend branch.
							Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO lNumber=lGenericLazyLoadingFrameDAL.GetNumber(500, "ITEMPARTY", LoginDTO);
							System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDTO> lAllItemPartyDTOs=ICommonFunctionDAL.GenericConversionPocoListToDToList<TalraVia.DTO.ItemParty.ItemPartyDTO>(MGetItemPartyPocoDTO);
								// Commits the per-line DAL right after the read and numbering;
								// later writes go through GenericParty only.
								lGenericLazyLoadingFrameDAL.Commit();
								for (int cnt = 0; cnt < MMHeadDTO.MMDetailArray[MMHeadDTOCnt].MMDetailProcessArray.Count; cnt++)
								{
									// Each process pass filters the full set loaded for the item,
									// so every process finds its own existing quotation.
									System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDTO> ItemPartyDTOs = lAllItemPartyDTOs.FindAll(pocoItemparty =>
									{
										return pocoItemparty.SkuId == MMHeadDTO.MMDetailArray[MMHeadDTOCnt].SKUId && pocoItemparty.PartyId == MMHeadDTO.PartyId && pocoItemparty.ItemPartyType == MMHeadDTO.UpdateItemParty && pocoItemparty.ProcessId == MMHeadDTO.MMDetailArray[MMHeadDTOCnt].MMDetailProcessArray[cnt].ProcessId;
									}
									);
									// Exactly one match means amend, none means create, and two or
									// more throw MethodNotAllowedException with an empty message.
									if (ItemPartyDTOs.Count == 1)
									{
										#region Update the Existing Quotations Only if the Existing Quotation is Amended
										ItemPartyDTO = ICommonFunctionDAL.GenericConversionPocoToDToFast<TalraVia.DTO.ItemParty.ItemPartyDTO>(ItemPartyDTOs[0]);
										// Ordered by EFFECTIVETO descending so the first row
										// returned is the latest detail of this quotation.
										System.Collections.Generic.IList<TalraVia.DTO.ItemParty.ItemPartyDetailDTO> PreviousItemPartyDetailDTOs=GenericParty.ExceuteSelectQuery<TalraVia.DTO.ItemParty.ItemPartyDetailDTO>("select ITEMPARTYDETAILID  as ItemPartyDetailId,EFFECTIVEFROM as ItemPartyDetailEffectiveFrom from mitempartydetail where ITEMPARTYID="+ItemPartyDTO.ItemPartyId+" order by EFFECTIVETO desc",LoginDTO,1,1);
										if(PreviousItemPartyDetailDTOs.Count !=0)
										{
											// The closing date is the day before the head date,
											// shifted by AddDataBaseOffSetActualDate and formatted
											// yyyy/M/d for the UPDATE text.
											string lStrTemp = string.Format("{0:yyyy/M/d}", ICommonFunctionDAL.AddDataBaseOffSetActualDate(MMHeadDTO.MMHeadDate.AddDays(-1), LoginDTO));
											quotationQry = "UPDATE MITEMPARTYDETAIL SET EFFECTIVETO='" + lStrTemp + "' where itempartydetailId="+PreviousItemPartyDetailDTOs[0].ItemPartyDetailId;
											// A different effective-from closes the old detail and
											// adds a new one; the same effective-from just
											// overwrites the rate in place.
											if (PreviousItemPartyDetailDTOs[0].ItemPartyDetailEffectiveFrom != MMHeadDTO.MMHeadPartyReferenceDate)
											{
												GenericParty.ExceuteQuery(quotationQry, LoginDTO);
												System.Collections.Generic.IList<TalraVia.DTO.ItemParty.ItemPartyDTO> ItemPartyDTOS = ProcessFormingItemPartyDtos(MMHeadDTO, MMHeadDTO.MMDetailArray[MMHeadDTOCnt], LoginDTO,-1);
												// Always takes the detail built for the first
												// process (index 0) of this line, whichever process
												// cnt points to.
												TalraVia.DTO.ItemParty.ItemPartyDetailDTO LGetItemPartyDetailDTO = ItemPartyDTOS[0].ItemPartyDetailArray[0];
												LGetItemPartyDetailDTO.ItemPartyDetailId = lNumber.StartNumber;
												LGetItemPartyDetailDTO.ItemPartyId = ItemPartyDTO.ItemPartyId;
												for (int i = 0; i < LGetItemPartyDetailDTO.ItemPartyChargesArray.Count; i++)
												{
													// Charges get ids following the detail id: with
													// StartNumber 1000 and two charges, the detail is
													// 1000 and the charges are 1001 and 1002.
													LGetItemPartyDetailDTO.ItemPartyChargesArray[i].ItemPartyChargesId = lNumber.StartNumber + i + 1;
													LGetItemPartyDetailDTO.ItemPartyChargesArray[i].ItemPartyDetailId = lNumber.StartNumber;
												}
												ItemPartyDTO.ItemPartyDetailArray.Add(LGetItemPartyDetailDTO);
												Evrenia.MMBLL.ItemParty.IItemPartyBLL iItemPartyBLL = new Evrenia.MMBLL.ItemParty.ItemPartyBLL();
												iItemPartyBLL.SaveItemPartyFromMMHead(ItemPartyDTO, LoginDTO, GenericParty);
											}
											else
											{
												// RATE, COST and NETCOST are all set to the line's
												// foreign-currency rate, so any separate cost or net
												// cost on the line is not carried over.
												double UpdateItemRate = MMHeadDTO.MMDetailArray[MMHeadDTOCnt].MMDetailRateFC;
												quotationQry = "UPDATE MITEMPARTYDETAIL SET RATE=" + UpdateItemRate + ",COST=" + UpdateItemRate + ",NETCOST=" + UpdateItemRate + " WHERE ITEMPARTYDETAILID=" + PreviousItemPartyDetailDTOs[0].ItemPartyDetailId;
												GenericParty.ExceuteQuery(quotationQry, LoginDTO);
											}
										}
										
										#endregion
									}
									else if (ItemPartyDTOs.Count == 0)
									{
										// saveupdate is passed as quotationamend, so when it is 2
										// the new rows start from the line's required delivery
										// date.
										System.Collections.Generic.IList<TalraVia.DTO.ItemParty.ItemPartyDTO> ItemPartyDTOS = ProcessFormingItemPartyDtos(MMHeadDTO, MMHeadDTO.MMDetailArray[MMHeadDTOCnt], LoginDTO,saveupdate);
										// Runs at most once and saves only the DTO for the current
										// process: with three processes and cnt 1, only
										// ItemPartyDTOS[1] is saved; if the list has fewer than
										// cnt+1 entries nothing is saved.
										for (int i = cnt; i < cnt + 1 && i < ItemPartyDTOS.Count; i++)
										{
											Evrenia.MMBLL.ItemParty.IItemPartyBLL iItemPartyBLL = new Evrenia.MMBLL.ItemParty.ItemPartyBLL();
											iItemPartyBLL.SaveItemPartyFromMMHead(ItemPartyDTOS[i], LoginDTO, GenericParty);
										}
									}
									else
									{
										throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("");
									}
								}
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				throw exc;
			}
			finally
			{
				ICommonFunctionDAL=null;
			}
		}
		/// <summary>
		/// Builds one ItemPartyDTO per process of the line, in process order, each with a single
		/// new detail; an item with no processes gives an empty list.
		/// </summary>
		private System.Collections.Generic.IList<TalraVia.DTO.ItemParty.ItemPartyDTO> ProcessFormingItemPartyDtos(TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO, TalraVia.DTO.MMHead.MMDetailDTO MMDetailDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, int quotationamend = -1)
		{
			try
			{
				System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDTO> ItemPartyDTOs = new System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDTO>();
				for(int MMDetailProcessCnt=0;MMDetailProcessCnt < MMDetailDTO.MMDetailProcessArray.Count;MMDetailProcessCnt++)
				{
					TalraVia.DTO.ItemParty.ItemPartyDTO ItemPartyDTO = new TalraVia.DTO.ItemParty.ItemPartyDTO();
					ItemPartyDTO.PartyId = MMHeadDTO.PartyId;
					ItemPartyDTO.ItemPartyId = 0;
					ItemPartyDTO.ItemPartyCode = MMDetailDTO.ItemCode;
					ItemPartyDTO.ItemPartyName = MMDetailDTO.ItemName;
					ItemPartyDTO.ItemId = MMDetailDTO.ItemId;
					ItemPartyDTO.SkuId = MMDetailDTO.SKUId;
					ItemPartyDTO.ItemPartyType = MMHeadDTO.UpdateItemParty;
					ItemPartyDTO.ProcessId = MMDetailDTO.MMDetailProcessArray[MMDetailProcessCnt].ProcessId;
					ItemPartyDTO.ItemPartyModeOfDespatch = MMHeadDTO.MMHeadModeOfDelivery;
					ItemPartyDTO.ItemPartyVersion = 1;
					System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDetailDTO> ItemPartyDetailDTOs = new System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyDetailDTO>();
					TalraVia.DTO.ItemParty.ItemPartyDetailDTO ItemPartyDetailDTO = new TalraVia.DTO.ItemParty.ItemPartyDetailDTO();
					ItemPartyDetailDTO.ItemPartyDetailRate = MMDetailDTO.MMDetailRateFC;
					ItemPartyDetailDTO.CurrencyId = MMDetailDTO.TransactionCurrencyId;
					ItemPartyDetailDTO.ItemPartyDetailEffectiveFrom = MMHeadDTO.MMHeadPartyReferenceDate;
					// The effective-to is a fixed far-future literal, leaving the new detail
					// open-ended until a later amendment closes it.
					ItemPartyDetailDTO.ItemPartyDetailEffectiveTo = Convert.ToDateTime("9999-12-31 00:00:00.000");
					ItemPartyDetailDTO.RatePerUOMId = MMDetailDTO.TransactionRateUOMId;
					ItemPartyDetailDTO.ChargeId = MMDetailDTO.MMDetailDetailChargesId;
					ItemPartyDetailDTO.ItemPartyDetailAmountPlus = MMDetailDTO.MMDetailItemPlus;
					ItemPartyDetailDTO.ItemPartyDetailAmountMinus = MMDetailDTO.MMDetailItemMinus;
					ItemPartyDetailDTO.ItemPartyDetailCost = MMDetailDTO.MMDetailItemBasicCost;
					ItemPartyDetailDTO.ItemPartyDetailNetCost = MMDetailDTO.MMDetailItemNetCost;
					ItemPartyDetailDTO.ItemPartyDetailCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
					ItemPartyDetailDTO.DocumentDetailId = MMDetailDTO.MMDetailId;
					// Only the value 2 changes behaviour; -1 and every other value keep the party
					// reference date as effective-from.
					if (quotationamend == 2)
					{
						ItemPartyDetailDTO.ItemPartyDetailEffectiveFrom = MMDetailDTO.MMDetailRequiredDeliveryDate;
					}
					System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyChargesDTO> ItemPartyChargesDTOS = new System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyChargesDTO>();
					// Every process's DTO gets its own copy of all the line's charges, one charge
					// row per entry in MMChargesArray.
					for (int MMChargesArrayCnt = 0; MMChargesArrayCnt < MMDetailDTO.MMChargesArray.Count; MMChargesArrayCnt++)
					{
						TalraVia.DTO.ItemParty.ItemPartyChargesDTO ItemPartyChargesDTO = new TalraVia.DTO.ItemParty.ItemPartyChargesDTO();
						ItemPartyChargesDTO.ItemPartyChargesSlNo = MMDetailDTO.MMChargesArray[MMChargesArrayCnt].MMChargesSlNo;
						ItemPartyChargesDTO.ChargeDetailOperationType = MMDetailDTO.MMChargesArray[MMChargesArrayCnt].ChargeDetailOperationType;
						ItemPartyChargesDTO.FormulaId = MMDetailDTO.MMChargesArray[MMChargesArrayCnt].ChargeDetailFormulaId;
						ItemPartyChargesDTO.ItemPartyChargesInputValue = MMDetailDTO.MMChargesArray[MMChargesArrayCnt].MMChargesInputValue;
						ItemPartyChargesDTO.ItemPartyChargesCalculatedValue = MMDetailDTO.MMChargesArray[MMChargesArrayCnt].MMChargesCalculatedValue;
						ItemPartyChargesDTO.ItemPartyChargesAmountPlus = MMDetailDTO.MMChargesArray[MMChargesArrayCnt].MMChargesAmountPlus;
						ItemPartyChargesDTO.ItemPartyChargesAmountMinus = MMDetailDTO.MMChargesArray[MMChargesArrayCnt].MMChargesAmountMinus;
						ItemPartyChargesDTOS.Add(ItemPartyChargesDTO);
					}
					ItemPartyDetailDTO.ItemPartyChargesArray = ItemPartyChargesDTOS;
					ItemPartyDetailDTOs.Add(ItemPartyDetailDTO);
					ItemPartyDTO.ItemPartyDetailArray = ItemPartyDetailDTOs;
					ItemPartyDTOs.Add(ItemPartyDTO);
				}
				return ItemPartyDTOs;
			}
			catch (System.Exception exc)
			{
				throw exc;
			}
		}
	}
}
