/*
 * Runs a physical-stock reconciliation as a background job. The public entry point packs the
 * criteria and login into an async DTO, starts the worker and returns a fixed message at once. The
 * worker reads the store and adjustment date from the criteria, builds three session temp tables
 * (latest physical count per item/SKU, ledger movement after that count, and the total ledger
 * balance), and selects the rows where book stock differs from the physical count plus later
 * movement. Positive good-quantity differences become a plus adjustment document and negative ones
 * a minus document; each is saved in the same session and then gets its lot detail rows adjusted.
 * Finally the counted documents are set to status 4, the session is committed and a mail alert
 * goes out; any failure rolls back the session and raises a failure mail.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Enum;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead
{
	public partial class MMHeadBLL : IMMHeadBLL
	{
		/// <summary>
		/// The returned text is a constant and does not depend on how the background run ends; the
		/// outcome reaches the user through the mail sent by the worker and through
		/// getresultGenerateMMSTOCK_Completed.
		/// </summary>
		public string GetMismatchFromPhysicalStock(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO lineLoggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();
			try
			{
				AsyncFunc<TalraVia.DTO.MMHead.BillPassingAsyncDTO, bool> bpasynDTO = new AsyncFunc<TalraVia.DTO.MMHead.BillPassingAsyncDTO, bool>(GetMismatchFromPhysicalStockForAsync);
				// The handler is attached before InvokeAsync so it is already in place whenever
				// the worker finishes.
				bpasynDTO.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultGenerateMMSTOCK_Completed);
				lineLoggingDTO.Write("Calling MMHead Save Event Asynchronously", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Debug, null);
				// The worker takes a single argument, so the criteria and login travel together in
				// this DTO.
				TalraVia.DTO.MMHead.BillPassingAsyncDTO asyncDTO = new TalraVia.DTO.MMHead.BillPassingAsyncDTO();
				asyncDTO.CriteriaDTO = CriteriaDTO;
				asyncDTO.LoginDTO = LoginDTO;
				bpasynDTO.InvokeAsync(asyncDTO);
				lineLoggingDTO.Write("Called MMhead Save Asynchronously", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Debug, null);

				return "Stock Adjustment for physical stock difference will posted shortly.Please check mail for confirmation.";

			}
			catch (System.Exception exp)
			{
				throw exp;
			}
			finally
			{
				lineLoggingDTO = null;
			}
		}
		/// <summary>
		/// Returns true only after every step has run and the session is committed; on any
		/// exception the session is rolled back, a failure mail is sent and the exception is
		/// rethrown.
		/// </summary>
		public bool GetMismatchFromPhysicalStockForAsync(TalraVia.DTO.MMHead.BillPassingAsyncDTO BillPassingAsyncDTO)
		{
			Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
			Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL objGeneric = null;
			Evrenia.FrameworkDAL.DTO.Login.LoginDTO oLoginDTO = new Evrenia.FrameworkDAL.DTO.Login.LoginDTO();
			try
			{
				// If the criteria carry no storeid or adjdate attribute, these stay at -1 and
				// DateTime.MinValue and are still used in the queries and document headers below.
				int _storeid = -1;
				DateTime _dateAson = new DateTime();
				Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO oCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();
				Evrenia.FrameworkDAL.DTO.Login.LoginDTO oUserLoginDTO = new Evrenia.FrameworkDAL.DTO.Login.LoginDTO();
				oUserLoginDTO = BillPassingAsyncDTO.LoginDTO;
				oCriteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
				oLoginDTO = BillPassingAsyncDTO.LoginDTO;
				if (oCriteriaDTO != null)
				{


					// Every section and attribute is scanned and field names are compared in lower
					// case, so a field that appears more than once takes its last value; a value
					// that does not convert to int or DateTime throws and lands in the catch
					// block.
					for (int i = 0; i <= oCriteriaDTO.SectionCriteriaList.Count - 1; i++)
					{

						for (int j = 0; j <= oCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count - 1; j++)
						{
							if (oCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
							{
								_storeid = System.Convert.ToInt32(oCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
							}
							if (oCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "adjdate")
							{
								_dateAson = System.Convert.ToDateTime(oCriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
							}
						}
					}

				}

				// All later SQL goes through this one object, so the # temp tables created below
				// stay visible to the later queries of the same session.
				objGeneric = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(oUserLoginDTO, false, false);


				// #PhysicalStock keeps, for each item/SKU, the line from the most recent status-1
				// document of the count class in the given store and period (seq = 1 after
				// ordering by document date descending). Example: an item counted on two documents
				// keeps the later document's quantities, and that document's date becomes ason.
				string _physicalStkQry = @"SELECT
               a.storeid,a.itemid,a.skuid,a.goodquantity Physicalstock,a.rejectedquantity PhysicalRejectedstock,a.reworkquantity PhysicalReworkstock,a.otherquantity PhysicalOtherstock,a.documentdate ason
                into
                   #PhysicalStock
                from
                (
                select
                   a.storeid,b.itemid,b.skuid,b.goodquantity,b.rejectedquantity,b.reworkquantity,b.otherquantity,a.documentdate,
                   row_number() over(partition by b.itemid,b.skuid
                                        order by a.documentdate  desc) seq
                from
                   tmmhead a,
                   tmmdetail b,
                   mbiztransactiontype c
                where
                    a.documentid = b.documentid
                and a.biztransactiontypeid = c.biztransactiontypeid
                and a.STATUS in (1)--added by Alex Doe on 09 Feb 2026 after discussion with Sam Roe
                and c.biztransactionclassid in  (-1399999824)
                and a.storeid in (:storeid)    
                and a.periodid = :periodid
               ) a
                where seq=1 
";
				// Names and values are paired by position; the same pair is used again for the
				// status update at the end.
				string[] _paramN = { "storeid", "periodid" };
				object[] _paramV = { _storeid, oUserLoginDTO.WorkPeriodId };
				_physicalStkQry = commonFunctionFrameDAL.ChangedByNamedParam(_physicalStkQry, _paramN, _paramV);
				objGeneric.ExceuteQuery(_physicalStkQry, oUserLoginDTO);


				// #PostDatephysicalStock nets the ledger movement strictly after each count date:
				// post type 0 adds and post type 1 subtracts. Example: a count on one day, then a
				// receipt of 4 (type 0) and an issue of 1 (type 1) later, gives AfterPhyStock 3.
				_physicalStkQry = @"SELECT
            a.storeid, a.itemid, a.skuid, max(a.stockledgerdate) ason,
             sum(case when a.stockposttype in (0) then a.goodquantity when a.stockposttype in (1) then a.goodquantity*-1 end)  AfterPhyStock,
             sum(case when a.stockposttype in (0) then a.rejectedquantity when a.stockposttype in (1) then a.rejectedquantity*-1 end)  AfterPhyRejStock,
             sum(case when a.stockposttype in (0) then a.reworkquantity when a.stockposttype in (1) then a.reworkquantity*-1 end)  AfterPhyReworkStock,
             sum(case when a.stockposttype in (0) then a.otherquantity when a.stockposttype in (1) then a.otherquantity*-1 end)  AfterPhyOtherStock
             into
             #PostDatephysicalStock
             from
             tstockledger a,
             #PhysicalStock b 
             where
                a.storeid=b.storeid
                and a.itemid= b.itemid
                and a.skuid= b.skuid
                and a.stockledgerdate > b.ason
                group by
             a.storeid, a.itemid, a.skuid";
				objGeneric.ExceuteQuery(_physicalStkQry, oUserLoginDTO);


				// #BookStock nets the whole ledger for each counted item/SKU in the store with the
				// same sign rule, with no date limit, giving the current book balance.
				_physicalStkQry = @"SELECT
            a.storeid,a.itemid,a.skuid,max(a.stockledgerdate) ason,   
             sum(case when a.stockposttype in (0) then a.goodquantity when a.stockposttype in (1) then a.goodquantity*-1 end)  BookStock,
             sum(case when a.stockposttype in (0) then a.rejectedquantity when a.stockposttype in (1) then a.rejectedquantity*-1 end)  BookRejectedStock,
             sum(case when a.stockposttype in (0) then a.reworkquantity when a.stockposttype in (1) then a.reworkquantity*-1 end)  BookReworkStock,
             sum(case when a.stockposttype in (0) then a.otherquantity when a.stockposttype in (1) then a.otherquantity*-1 end)  BookOtherStock
             into
             #BookStock
             from 
             tstockledger a,
             #PhysicalStock b 
             where
                a.storeid=b.storeid
                and a.itemid=b.itemid
                and a.skuid=b.skuid
               -- and a.stockledgerdate <= b.ason
                group by
             a.storeid,a.itemid,a.skuid
";



				objGeneric.ExceuteQuery(_physicalStkQry, oUserLoginDTO);
				string strSQL = " ";
				string strNewDoc = "";


				// The plus and minus documents are built separately; each header is filled only
				// when a matching transaction type is found for the user's OU and period.
				TalraVia.DTO.MMHead.MMHeadDTO oMMheadPlusDTO = new TalraVia.DTO.MMHead.MMHeadDTO();
				List<TalraVia.DTO.MMHead.MMDetailDTO> oMMDetailPlusDTO = new List<TalraVia.DTO.MMHead.MMDetailDTO>();

				TalraVia.DTO.MMHead.MMHeadDTO oMMheadMinusDTO = new TalraVia.DTO.MMHead.MMHeadDTO();
				List<TalraVia.DTO.MMHead.MMDetailDTO> oMMDetailMinusDTO = new List<TalraVia.DTO.MMHead.MMDetailDTO>();

				// Only the first transaction type row returned for this class, OU and period is
				// used.
				string BIZTypeplusSQL = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId,FIXEDACCOUNTID as FixedAccountId,STOREID as StoreId from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID=-1399999838  and OUID=" + oUserLoginDTO.WorkOUId.ToString() + " and PERIODID=" + oUserLoginDTO.WorkPeriodId.ToString();
				List<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypeDTO> oBiztypeplusDTO = objGeneric.ExceuteSelectQuery<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypeDTO>(BIZTypeplusSQL, oUserLoginDTO);

				if (oBiztypeplusDTO.Count > 0)
				{
					oMMheadPlusDTO.StoreId = _storeid;
					oMMheadPlusDTO.OUId = oUserLoginDTO.WorkOUId;
					oMMheadPlusDTO.MMHeadPeriodId = oUserLoginDTO.WorkPeriodId;
					oMMheadPlusDTO.FromStoreId = _storeid;
					oMMheadPlusDTO.BizTransactionTypeId = oBiztypeplusDTO[0].BIZTransactionTypeId;
					oMMheadPlusDTO.MMHeadNumber = "";
					oMMheadPlusDTO.InchargeId = oUserLoginDTO.UserId;
					oMMheadPlusDTO.BizTransactionTypeBIZTransactionTypeClassId = -1399999838;
					oMMheadPlusDTO.MMHeadDate = _dateAson;
					oMMheadPlusDTO.MMHeadReferenceDate = _dateAson;
					oMMheadPlusDTO.MMHeadPartyReferenceDate = _dateAson;
					oMMheadPlusDTO.MMHeadPartyReferenceNumber = "";
					oMMheadPlusDTO.MMHeadReferenceNumber = "";
				}


				// Same lookup as for the plus side, for the minus class.
				string BIZTypeMinusSQL = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId,FIXEDACCOUNTID as FixedAccountId,STOREID as StoreId from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID=-1399999839  and OUID=" + oUserLoginDTO.WorkOUId.ToString() + " and PERIODID=" + oUserLoginDTO.WorkPeriodId.ToString();
				List<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypeDTO> oBiztypemMinusDTO = objGeneric.ExceuteSelectQuery<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypeDTO>(BIZTypeMinusSQL, oUserLoginDTO);

				if (oBiztypemMinusDTO.Count > 0)
				{
					oMMheadMinusDTO.StoreId = _storeid;
					oMMheadMinusDTO.OUId = oUserLoginDTO.WorkOUId;
					oMMheadMinusDTO.MMHeadPeriodId = oUserLoginDTO.WorkPeriodId;
					oMMheadMinusDTO.FromStoreId = _storeid;
					oMMheadMinusDTO.BizTransactionTypeId = oBiztypemMinusDTO[0].BIZTransactionTypeId;
					oMMheadMinusDTO.MMHeadNumber = "";
					oMMheadMinusDTO.InchargeId = oUserLoginDTO.UserId;
					oMMheadMinusDTO.BizTransactionTypeBIZTransactionTypeClassId = -1399999839;
					oMMheadMinusDTO.MMHeadDate = _dateAson;
					oMMheadMinusDTO.MMHeadReferenceDate = _dateAson;
					oMMheadMinusDTO.MMHeadPartyReferenceDate = _dateAson;
					oMMheadMinusDTO.MMHeadPartyReferenceNumber = "";
					oMMheadMinusDTO.MMHeadReferenceNumber = "";
				}

				//New Query For Getting Mismatched Qty From Physical Stock
				strSQL = @"SELECT
               c.itemid as ItemId,c.skuid as SKUId, c.ason as MMDetailRequiredDeliveryDate , cast(c.physicalstock AS DOUBLE PRECISION) as PhysicalStock, cast(isnull(d.Bookstock,0) AS DOUBLE PRECISION) as BookStock
              ,a.itemcode as ItemCode,a.itemname as ItemName
              ,b.skucode as SKUCode,b.skuname as SKUName  ,
              cast(c.physicalstock+isnull(aftstk.AfterPhyStock,0) -  isnull(d.bookstock,0) AS DOUBLE PRECISION) as MMDetailGoodQuantity,
              cast(c.PhysicalRejectedstock+isnull(aftstk.AfterPhyRejStock,0) -  isnull(d.BookRejectedStock,0) AS DOUBLE PRECISION) as MMDetailRejectedQuantity,
              cast(c.PhysicalReworkstock+isnull(aftstk.AfterPhyReworkStock,0) -  isnull(d.BookReworkStock,0) AS DOUBLE PRECISION) as MMDetailReworkQuantity,
              cast(c.PhysicalOtherstock+isnull(aftstk.AfterPhyOtherStock,0) -  isnull(d.BookOtherStock,0) AS DOUBLE PRECISION) as MMDetailOtherQuantity
            from  
              #PhysicalStock c
              left outer join #BookStock d on (c.itemid=d.itemid and c.skuid=d.skuid and c.storeid=d.storeid)
              left outer join #PostDatephysicalStock aftstk on (c.itemid=aftstk.itemid and c.skuid=aftstk.skuid and c.storeid=aftstk.storeid),
              mitem a,
              msku  b
            where
              a.itemid=c.itemid
              and c.skuid=b.skuid
              and isnull(d.bookstock,0) <> c.physicalStock+isnull(aftstk.AfterPhyStock,0)
";

				// The query is passed through ApplyGetMismatchFromPhysicalStock twice, first with
				// the request criteria and then with the login's UserCriteriaDTO, each output
				// feeding the next call.
				strSQL = ApplyGetMismatchFromPhysicalStock(strSQL, oCriteriaDTO, oUserLoginDTO);

				strSQL = ApplyGetMismatchFromPhysicalStock(strSQL, oUserLoginDTO.UserCriteriaDTO, oUserLoginDTO);


				// The same-session select is needed here because the query reads the # temp tables
				// built above.
				List<TalraVia.DTO.MMHead.MMDetailDTO> mmdetailenum = objGeneric.ExceuteSelectQuerySameSession<TalraVia.DTO.MMHead.MMDetailDTO>(strSQL, oUserLoginDTO);
				if (mmdetailenum.Count > 0)
				{
					for (int ind = 0; ind < mmdetailenum.Count; ind++)
					{
						// The query's filter makes the good-quantity difference nonzero, so its
						// sign alone decides whether a row goes to the plus or the minus list.
						if (mmdetailenum[ind].MMDetailGoodQuantity > 0)
						{
							oMMDetailPlusDTO.Add(mmdetailenum[ind]);
						}
						else if (mmdetailenum[ind].MMDetailGoodQuantity < 0)
						{
							oMMDetailMinusDTO.Add(mmdetailenum[ind]);

						}
					}



					decimal totalplus = 0;
					//For Plus Entry
					for (int index = 0; index < oMMDetailPlusDTO.Count; index++)
					{
						// On the plus side the four components are added as they are. Example:
						// good 3 and rejected 1 give a transaction quantity of 4.
						double transactionQty = oMMDetailPlusDTO[index].MMDetailGoodQuantity + oMMDetailPlusDTO[index].MMDetailRejectedQuantity + oMMDetailPlusDTO[index].MMDetailReworkQuantity + oMMDetailPlusDTO[index].MMDetailOtherQuantity;
						oMMDetailPlusDTO[index].MMDetailTransactionActualQuantity = transactionQty;
						oMMDetailPlusDTO[index].MMDetailActualQuantity = transactionQty;
						oMMDetailPlusDTO[index].ItemDescription = oMMDetailPlusDTO[index].ItemName;
						oMMDetailPlusDTO[index].MMDetailProductDescription = oMMDetailPlusDTO[index].ItemName;
						oMMDetailPlusDTO[index].MMDetailTransactionQuantity = transactionQty;
						oMMDetailPlusDTO[index].MMDetailRemarks = "Physical stock>>" + oMMDetailPlusDTO[index].PhysicalStock.ToString() + " Book Stock>>" + oMMDetailPlusDTO[index].BookStock.ToString();
						// The header total is summed in decimal and converted back to double once
						// at the end.
						totalplus = totalplus + System.Convert.ToDecimal(oMMDetailPlusDTO[index].MMDetailTransactionActualQuantity);
					}
					oMMheadPlusDTO.MMHeadTotalQuantity = System.Convert.ToDouble(totalplus);
					oMMheadPlusDTO.MMDetailArray = oMMDetailPlusDTO;
					//For Minus Entry
					decimal totalMinus = 0;
					for (int index = 0; index < oMMDetailMinusDTO.Count; index++)
					{
						// On the minus side each component is turned into its absolute value
						// before adding and is also stored back as a positive number, so the minus
						// document carries positive quantities. Example: good -2 and rework -1
						// give 3.
						double transactionQty = System.Math.Abs(oMMDetailMinusDTO[index].MMDetailGoodQuantity) + System.Math.Abs(oMMDetailMinusDTO[index].MMDetailRejectedQuantity) + System.Math.Abs(oMMDetailMinusDTO[index].MMDetailReworkQuantity) + System.Math.Abs(oMMDetailMinusDTO[index].MMDetailOtherQuantity);
						oMMDetailMinusDTO[index].MMDetailTransactionActualQuantity = transactionQty;
						oMMDetailMinusDTO[index].MMDetailGoodQuantity = System.Math.Abs(oMMDetailMinusDTO[index].MMDetailGoodQuantity);
						oMMDetailMinusDTO[index].MMDetailRejectedQuantity = System.Math.Abs(oMMDetailMinusDTO[index].MMDetailRejectedQuantity);
						oMMDetailMinusDTO[index].MMDetailReworkQuantity = System.Math.Abs(oMMDetailMinusDTO[index].MMDetailReworkQuantity);
						oMMDetailMinusDTO[index].MMDetailOtherQuantity = System.Math.Abs(oMMDetailMinusDTO[index].MMDetailOtherQuantity);
						oMMDetailMinusDTO[index].MMDetailActualQuantity = transactionQty;
						oMMDetailMinusDTO[index].ItemDescription = oMMDetailMinusDTO[index].ItemName;
						oMMDetailMinusDTO[index].MMDetailProductDescription = oMMDetailMinusDTO[index].ItemName;
						oMMDetailMinusDTO[index].MMDetailTransactionQuantity = transactionQty;
						oMMDetailMinusDTO[index].MMDetailRemarks = "Physical stock>>" + oMMDetailMinusDTO[index].PhysicalStock.ToString() + " Book Stock>>" + oMMDetailMinusDTO[index].BookStock.ToString();
						totalMinus = totalMinus + System.Convert.ToDecimal(oMMDetailMinusDTO[index].MMDetailTransactionActualQuantity);
					}
					oMMheadMinusDTO.MMHeadTotalQuantity = System.Convert.ToDouble(totalMinus);
					oMMheadMinusDTO.MMDetailArray = oMMDetailMinusDTO;
					// The plus document is saved first, so strNewDoc starts with its number; its
					// lot rows are then handled with Type 0.
					if (oMMheadPlusDTO.MMDetailArray.Count > 0)
					{
						oMMheadPlusDTO.BulkImport = true;
						string strDoc = this.Save(oMMheadPlusDTO, oUserLoginDTO, objGeneric, false, 1, 1);
						strNewDoc = "Stock Adjustment plus is :" + strDoc;
						LotEntryPostForPhysicalStockMinus(0, strDoc, oMMheadPlusDTO.BizTransactionTypeId, oUserLoginDTO, objGeneric);
					}
					if (oMMheadMinusDTO.MMDetailArray.Count > 0)
					{
						oMMheadMinusDTO.BulkImport = true;
						// The minus document is saved only if validation returns an empty string;
						// otherwise the exception aborts the run, and the rollback in the catch
						// block also undoes the plus document already saved in this session.
						string strvalidation = this.ValidationBeforePhysicalStockAdjustment(oMMheadMinusDTO, oUserLoginDTO, objGeneric);
						if (strvalidation == "")
						{
							string strDoc = this.Save(oMMheadMinusDTO, oUserLoginDTO, objGeneric, false, 1, 1);
							strNewDoc = strNewDoc + " And Stock Adjustment Minus is :" + strDoc;
							LotEntryPostForPhysicalStockMinus(1, strDoc, oMMheadMinusDTO.BizTransactionTypeId, oUserLoginDTO, objGeneric);
						}
						else
						{
							throw new MethodNotAllowedException(strvalidation);
						}

					}
				}
				// The status-1 count documents of this store and period are set to status 4.
				// #PhysicalStock only reads status-1 documents, so a later run no longer picks
				// them up. This update runs even when no mismatch was found.
				strSQL = @"update
            TMMHEAD set
            STATUS = 4
             from
             (

             select
                a.storeid, b.itemid, b.skuid, b.goodquantity, b.rejectedquantity, b.reworkquantity, b.otherquantity, a.documentdate,
                row_number() over(partition by b.itemid, b.skuid
                                     order by a.documentdate desc) seq
             from
                tmmhead a,
                tmmdetail b,
                mbiztransactiontype c
             where
                 a.documentid = b.documentid
             and a.biztransactiontypeid = c.biztransactiontypeid
             and a.STATUS in (1)
             and c.biztransactionclassid in (-1399999824)
             and a.storeid in (:storeid)
             and a.periodid = :periodid

             ) sub ,TMMDETAIL b, mbiztransactiontype biztype
             where 1=1
             and TMMHEAD.DOCUMENTID=b.DOCUMENTID
             and sub.ITEMID= b.ITEMID
             and sub.SKUID= b.SKUID
             and TMMHEAD.STOREID= sub.STOREID
             and TMMHEAD.BIZTRANSACTIONTYPEID= biztype.BIZTRANSACTIONTYPEID
             and biztype.biztransactionclassid in (-1399999824)
             and TMMHEAD.STATUS in (1)
             and TMMHEAD.storeid in (:storeid)    
             and biztype.periodid = :periodid
";
				strSQL = commonFunctionFrameDAL.ChangedByNamedParam(strSQL, _paramN, _paramV);
				objGeneric.ExceuteQuery(strSQL, oUserLoginDTO);

				// The commit comes only after both documents, the lot rows and the status update
				// have run, and the mail follows it so that it reports committed document numbers.
				objGeneric.Commit();
				//R-106657 Email alert for completions 
				commonFunctionFrameDAL.GenerateMail(oUserLoginDTO, "Document Generated.Document Numbers is >>" + strNewDoc, MessageLog.MessageType.Alert_Type_Text, null, "", "", "");

				return true;
			}
			catch (Exception ex)
			{
				// objGeneric is still null when the failure happens before the session is created,
				// for example on a bad criteria value.
				if (objGeneric != null)
				{
					objGeneric.Rollback();
				}
				// The failure mail is addressed through oLoginDTO, which was taken from the async
				// DTO at the start.
				GenerateMail(oLoginDTO, "MMhead Generation failed to complete failed to complete", MessageLog.MessageType.Alert_Type_Email, ex);
				throw ex;
			}
			finally
			{
				commonFunctionFrameDAL = null;
				objGeneric = null;
				oLoginDTO = null;
			}
		}
		/// <summary>
		/// Called for both directions: Type 0 after the plus document and Type 1 after the minus
		/// document; any other value throws. StockLedgerNumber is the document number returned by
		/// Save.
		/// </summary>
		private void LotEntryPostForPhysicalStockMinus(int Type, string StockLedgerNumber, int BizTypeId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO,
			Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL Generic)
		{
			Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO oAutoNumberDTO = new AutoNumberDTO();
			try
			{
				// Pending session changes are flushed first, so the ledger rows written by Save
				// can be read by the raw SQL below.
				Generic.SessionFlush();
				string strbiz = "select count(*) from MbiztransactionType where BIZTRANSACTIONTYPEID=:biztypeid and isbatchcreationPossible=0";
				strbiz = strbiz.Replace(":biztypeid", BizTypeId.ToString());
				// The method does nothing unless the transaction type has isbatchcreationPossible
				// = 0 and the database is SQL Server; the SQL below uses SQL Server-only syntax
				// (OBJECT_ID, CROSS APPLY, TOP).
				int Count = Generic.TotalCountSqlSameSession(strbiz, LoginDTO, true);
				if (Count == 0 || LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DTO.Enum.DatabaseTypeEnum.DatabaseTypes.MSSql)
				{
					return;
				}

				if (Type == 0)
				{
					// #temp links each lot of the item/SKU on the new document's ledger lines
					// (post type 0) to the latest count document detail found through CROSS APPLY
					// TOP(1). #temp2 then nets each lot's good quantity over its lot detail rows
					// other than that count detail and keeps only nonzero balances. Both tables
					// are dropped first so a repeat call in the same session does not fail.
					string _lotsql = @"
                 IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL   DROP TABLE #temp 
                     select
                 phystk.documentdetailId,
                stk.stockledgerid,
                b.LotId
                into #temp
                 from
                 TSTOCKLEDger stk
                 cross apply
                 (select
                                  top(1)b.documentdetailId
                                from
                                   tmmhead a,
                                   tmmdetail b,
                                   mbiztransactiontype c
                                where
                                    a.documentid = b.documentid
                                and a.biztransactiontypeid = c.biztransactiontypeid
                                and c.biztransactionclassid in (-1399999824)
                                and a.storeid in (stk.storeid)
                                and a.periodid = :periodid
                                and b.Itemid= stk.itemid
                                and b.skuid= stk.skuid
                                order by a.DOCUMENTDATE desc, b.documentdetailid
                                ) phystk
 
                 , TLOT b
                 where 1=1
 
                and stk.iTemid=b.Itemid
                and stk.skuid= b.skuid
                and stk.stockledgernumber= ':stockledgernumber'
                and stk.STOCKPOSTTYPE= ':stockposttype'
                and stk.BiztransactionTypeid=:biztypeid

                 IF OBJECT_ID('tempdb.dbo.#temp2', 'U') IS NOT NULL   DROP TABLE #temp2 

                 select
                 a.Lotid, sum(case when stockposttype = 0 then goodquantity else -1*goodquantity end) goodquantity,a.stockledgerid
                 into #temp2
                 from
                #temp a, Tlotdetail b 
                 where 1=1
                 and a.LotId=b.Lotid
                 and b.stockposttype in (0,1)
                 and b.objectid<>a.documentdetailId
                 group by a.Lotid, a.stockledgerid
                 having sum(case when stockposttype = 0 then goodquantity else -1*goodquantity end) <>0";

					// The document number goes inside a quoted SQL literal, so any single quotes
					// in it are doubled.
					_lotsql = _lotsql.Replace(":stockledgernumber", (StockLedgerNumber ?? "").Replace("'", "''"));
					_lotsql = _lotsql.Replace(":stockposttype", "0");
					_lotsql = _lotsql.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
					_lotsql = _lotsql.Replace(":biztypeid", BizTypeId.ToString());
					Generic.ExceuteQuery(_lotsql, LoginDTO);

					// The lot detail rows of the count document details found in #temp are set to
					// post type 0.
					_lotsql = "UPDATE TLOTDETAIL SET STOCKPOSTTYPE=0 FROM #temp where  TLOTDETAIL.objectiD=#temp.documentdetailid";
					Generic.ExceuteQuery(_lotsql, LoginDTO);

				}
				else if (Type == 1)
				{
					// Same statement as the Type 0 branch, but it reads the new document's ledger
					// lines with post type 1.
					string _lotsql = @"
                 IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL   DROP TABLE #temp 
                     select
                 phystk.documentdetailId,
                stk.stockledgerid,
                b.LotId
                into #temp
                 from
                 TSTOCKLEDger stk
                 cross apply
                 (select
                                  top(1)b.documentdetailId
                                from
                                   tmmhead a,
                                   tmmdetail b,
                                   mbiztransactiontype c
                                where
                                    a.documentid = b.documentid
                                and a.biztransactiontypeid = c.biztransactiontypeid
                                and c.biztransactionclassid in (-1399999824)
                                and a.storeid in (stk.storeid)
                                and a.periodid = :periodid
                                and b.Itemid= stk.itemid
                                and b.skuid= stk.skuid
                                order by a.DOCUMENTDATE desc, b.documentdetailid
                                ) phystk
 
                 , TLOT b
                 where 1=1
 
                and stk.iTemid=b.Itemid
                and stk.skuid= b.skuid
                and stk.stockledgernumber= ':stockledgernumber'
                and stk.STOCKPOSTTYPE= ':stockposttype'
                and stk.BiztransactionTypeid=:biztypeid

                 IF OBJECT_ID('tempdb.dbo.#temp2', 'U') IS NOT NULL   DROP TABLE #temp2 

                 select
                 a.Lotid, sum(case when stockposttype = 0 then goodquantity else -1*goodquantity end) goodquantity,a.stockledgerid
                 into #temp2
                 from
                #temp a, Tlotdetail b 
                 where 1=1
                 and a.LotId=b.Lotid
                 and b.stockposttype in (0,1)
                 and b.objectid<>a.documentdetailId
                 group by a.Lotid, a.stockledgerid
                 having sum(case when stockposttype = 0 then goodquantity else -1*goodquantity end) <>0";

					_lotsql = _lotsql.Replace(":stockledgernumber", (StockLedgerNumber ?? "").Replace("'", "''"));
					_lotsql = _lotsql.Replace(":stockposttype", "1");
					_lotsql = _lotsql.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
					_lotsql = _lotsql.Replace(":biztypeid", BizTypeId.ToString());
					Generic.ExceuteQuery(_lotsql, LoginDTO);


					_lotsql = "Select count(*) from #temp2";
					// The block requested from the LOTDETAIL counter is sized LotCount + 20, and
					// its StartNumber is the base for the new ids. Example: StartNumber 1000 and
					// three #temp2 rows give LOTDETAILIDs 1001, 1002 and 1003.
					int LotCount = Generic.TotalCountSqlSameSession(_lotsql, LoginDTO, true);
					oAutoNumberDTO = Generic.GetNumber(LotCount + 20, "LOTDETAIL", LoginDTO);

					// One outward row (post type 1) is inserted for each nonzero #temp2 balance.
					// Its quantity equals that lot's net good balance, and the document fields are
					// copied from the ledger row; SLNO restarts at 1 for each ledger line.
					_lotsql = @"insert into TLOTDETAIL(LOTDETAILID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID,
        OBJECTTYPEID, OBJECTID, SLNO, LOTID, QUANTITY, GOODQUANTITY, REJECTEDQUANTITY, REWORKQUANTITY,
        OTHERQUANTITY, PACKID, PACKQUANTITY, OUID, STOREID, STOCKLEDGERNUMBER, STOCKLEDGERDATE, REFERENCENUMBER,
        REFERENCEDATE, LOCATIONTYPE, PARTYBRANCHID, STOCKPOSTTYPE, MATERIALOWNERSHIPTYPE, USEDINLOTID, REASONID,
        REMARKS, MARKEDGOODQUANTITY, D3, D4, ITEMPOSTEDCOST, PLANNEDQUANTITY, BINID, D1, D2, D5)
          select
         :lotid + row_number() over(order by b.BIZTRANSACTIONTYPEID)  LOTDETAILID,
         b.BIZTRANSACTIONTYPEID,
        b.objecttypeid OBJECTHEADERTYPEID,
        b.objectId OBJECTHEADERID,
        b.ObjectDetailTypeId OBJECTTYPEID,
        b.ObjectDetailId OBJECTID,
        row_number() over(partition by a.stockledgerid order by b.BIZTRANSACTIONTYPEID) SLNO,
        a.LOTID,
        a.goodquantity QUANTITY,
        a.GOODQUANTITY,
        0 REJECTEDQUANTITY,
        0 REWORKQUANTITY,
        0 OTHERQUANTITY,
        -1 PACKID,
        0 PACKQUANTITY,
        b.OUID,
        b.STOREID,
        b.STOCKLEDGERNUMBER,
        b.STOCKLEDGERDATE,
        b.REFERENCENUMBER,
        b.REFERENCEDATE,
        0 LOCATIONTYPE,
        -1 PARTYBRANCHID,
        1 STOCKPOSTTYPE,
        0 MATERIALOWNERSHIPTYPE,
        -1 USEDINLOTID,
        -1 REASONID,
        '' REMARKS,
        0 MARKEDGOODQUANTITY,
        0 D3,
        0 D4,
        0 ITEMPOSTEDCOST,
        0 PLANNEDQUANTITY,
        -1 BINID,
        0 D1,
        0 D2,
        0 D5
         from

         #temp2 a, Tstockledger b 
         where 1=1
         and b.STOCKLEDGERID=a.stockledgerid";

					_lotsql = _lotsql.Replace(":lotid", oAutoNumberDTO.StartNumber.ToString());
					Generic.ExceuteQuery(_lotsql, LoginDTO);



					// After the outward rows are inserted, the count detail lot rows are set to
					// post type 0, as in the Type 0 branch.
					_lotsql = "UPDATE TLOTDETAIL SET STOCKPOSTTYPE=0 FROM #temp where  TLOTDETAIL.objectiD=#temp.documentdetailid";
					Generic.ExceuteQuery(_lotsql, LoginDTO);
				}
				else
				{
					// Only 0 (plus) and 1 (minus) are accepted.
					throw new MethodNotAllowedException("Wrong Type given..");
				}

			}
			catch (Exception ex)
			{
				// Errors go back to the worker, whose catch block rolls back the whole run.
				throw ex;
			}
		}

	}
}
