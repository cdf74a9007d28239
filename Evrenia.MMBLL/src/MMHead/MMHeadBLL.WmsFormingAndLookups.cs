/*
 * Forms stock-transfer documents from warehouse rows and serves several document lookups.
 * FormStockTransferWMS reads the transaction type configured for a class in the login's work OU
 * and period. It resolves each incoming line's item and unit codes, attaches any configured header
 * and line charges, and totals the lines into a new MMHeadDTO. GetIrnNumberForDocument,
 * GetTdsCategoryDetailsLinkedWithParty and GetDocumentDetailsWithDeferalData each open their own
 * NHibernate-backed session, run one query, commit, and roll back if a step throws.
 * SendMultipleDocumentMail reloads each document through Get and posts an event chosen by its
 * transaction class. No state is shared between methods: every helper object is created per call.
 */
using System;
using System.Web;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

using Omu.ValueInjecter;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {

        /// <summary>
        /// form stock transfer wms
        /// </summary>
        /// <param name="BizTransactionClassId"></param>
        /// <param name="WMSStockTransferDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>
        /// MMHeadDTO
        /// </returns>
        #region private MMHeadDTO FormStockTransferWMS(int BizTransactionClassId, List<WMSStockTransferDTO> WMSStockTransferDTOs, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        private MMHeadDTO FormStockTransferWMS(int BizTransactionClassId, List<WMSStockTransferDTO> WMSStockTransferDTOs, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            #region Variables
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IMMHeadBLL MMHeadBLL = new MMHeadBLL();
            string StrQuery = "";
            string StrQuery1 = "";
            // Running totals over all detail lines, kept in decimal while summing and converted to
            // double only when written to the header.
            decimal decTotalActualQty = 0;
            decimal decTotalNetValue = 0;
            decimal decTotalValue = 0;
            decimal decTotalValueItemGross = 0;
            decimal decTotalValueNetFC = 0;
            decimal decTotalValueItemBasicFC = 0;
            decimal decTotalValueItemGrossFC = 0;
            // Supplies AssignHeaderCharges and AssignDetailCharges, which both return the DTO they
            // were given after filling in charges.
            MapMMHeadBLL MapMMHeadBLL = new MapMMHeadBLL();
            MMHeadDTO ReturnMMHeadDTO = new MMHeadDTO();
            #endregion

            try
            {
                // Every query and charge helper below shares this one session, which is committed
                // once after all lines are formed.
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Finds the transaction type set up for the requested class in the login's work OU
                // and period. Its store and charge ids drive the header and every line, and only
                // the first returned row is used if several match.
                StrQuery = "SELECT BIZTRANSACTIONTYPEID as BizTransactionTypeId,\r\n                BIZTRANSACTIONTYPECODE as BizTransactionTypeCode,\r\n                BIZTRANSACTIONTYPENAME as BizTransactionTypeName,\r\n                STOREID as StoreId,\r\n                ProcessId as ProcessId,\r\n                WorkCenterId as WorkCenterId,\r\n                PartyId as PartyId,\r\n                ADDITIONALCHARGEID as AdditionalChargesId,\r\n                OTHERCHARGEID as OtherChargesId,\r\n                SELECTIONTYPE as SelectionType\r\n                From \r\n                MBIZTRANSACTIONTYPE Where 1=1\r\n                and BIZTRANSACTIONCLASSID =:biztransactionclassid \r\n                and OUID =:ouid\r\n                and PERIODID =:periodid \r\n";
                // Names and values are matched by position, so both arrays must keep the same
                // order and length.
                string[] ParamMemebers = new string[3] { "ouid", "periodid", "biztransactionclassid" };
                object[] ParamMemeberValues = new object[3] { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId,BizTransactionClassId };
                StrQuery = CommonFunctionFrameDAL.ChangedByNamedParam(StrQuery, ParamMemebers, ParamMemeberValues);
                IList<MMHeadBizTransactionTypeDTO> ListBizTransactionTypeDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadBizTransactionTypeDTO>(StrQuery, LoginDTO, -1, -1);
                // Without a configured transaction type no document can be formed, so the method
                // stops before building anything.
                if (ListBizTransactionTypeDTO.Count == 0)
                {
                    throw new MethodNotAllowedException("BiztransactionType is not created for Physical Stock..");
                }

                ReturnMMHeadDTO.MMHeadId = 0;
                ReturnMMHeadDTO.MMHeadNumber = "";
                // Formatting to day-month-year and parsing back drops the time of day, so a call
                // made in the afternoon still yields today's date at midnight. The reference date
                // below is set the same way.
                ReturnMMHeadDTO.MMHeadDate = Convert.ToDateTime(System.DateTime.Now.ToString("dd-MMM-yyyy"));
                ReturnMMHeadDTO.MMHeadReferenceNumber = "";
                ReturnMMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(System.DateTime.Now.ToString("dd-MMM-yyyy"));
                ReturnMMHeadDTO.PartyCode = "";
                ReturnMMHeadDTO.MMHeadPartyReferenceNumber = "";
                ReturnMMHeadDTO.TransporterName = "";
                ReturnMMHeadDTO.MMHeadLRNumber = "";
                ReturnMMHeadDTO.OUId = LoginDTO.WorkOUId;
                ReturnMMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                ReturnMMHeadDTO.BizTransactionTypeId = ListBizTransactionTypeDTO[0].BizTransactionTypeId;
                ReturnMMHeadDTO.BizTransactionTypeCode = ListBizTransactionTypeDTO[0].BizTransactionTypeCode;
                ReturnMMHeadDTO.BizTransactionTypeName = ListBizTransactionTypeDTO[0].BizTransactionTypeName;
                // This class value is one of those SendMultipleDocumentMail branches on when
                // choosing an event trigger.
                ReturnMMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = -1499999974;
                // -1 is used throughout as the "none" value for ids. Party, transporter and the
                // from and to stores stay unset, while the store itself comes from the transaction
                // type.
                ReturnMMHeadDTO.PartyId = -1;
                ReturnMMHeadDTO.TransporterId = -1;
                ReturnMMHeadDTO.StoreId = ListBizTransactionTypeDTO[0].StoreId;
                ReturnMMHeadDTO.FromStoreId = -1;
                ReturnMMHeadDTO.ToStoreId = -1;
                
                // Takes the highest employee id other than -1 as the incharge. When the query
                // yields no row, InchargeId keeps its default.
                IList EmployeeList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO, -1, -1);
                if (EmployeeList.Count == 0)
                {
                }
                else
                {
                    ReturnMMHeadDTO.InchargeId = Convert.ToInt32(EmployeeList[0]);
                }
                // The document charges id is stored even when it is -1. AssignHeaderCharges is
                // called only for any other id, and the DTO it returns replaces ReturnMMHeadDTO.
                ReturnMMHeadDTO.MMHeadDocumentChargesId = ListBizTransactionTypeDTO[0].OtherChargesId;
                if (ListBizTransactionTypeDTO[0].OtherChargesId != -1)
                {
                    ReturnMMHeadDTO = MapMMHeadBLL.AssignHeaderCharges(ListBizTransactionTypeDTO[0].OtherChargesId, ReturnMMHeadDTO, -1, -1, GenericLazyLoadingFrameDAL, LoginDTO);
                }
                List<MMDetailDTO> ListMMDetailDTOs = new List<MMDetailDTO>();
                // One detail line is formed per incoming WMS row, in input order. An empty input
                // list gives a header with no lines and every total zero, since the sums start at
                // 0 and the loop body never runs.
                for (int I = 0; I < WMSStockTransferDTOs.Count; I++)
                {
                    // The placeholder sits inside quotes in the query text, and the code passed
                    // for it is run through EscapeSqlLiteral first. Only the first matching item
                    // is used.
                    StrQuery1 = "select ITEMID as ItemId,\r\n             ITEMCODE as ItemCode,\r\n             ITEMNAME as ItemName,\r\n             ITEMSHORTNAME as ItemShortName,\r\n             ITEMDESCRIPTION as ItemDescription\r\n             from MITEM where ItemCode =':itemcode' \r\n";
                    string[] ParamMemebers1 = new string[1] { "itemcode" };
                    object[] ParamMemeberValues1 = new object[1] { EscapeSqlLiteral(WMSStockTransferDTOs[I].ItemCode) };
                    StrQuery1 = CommonFunctionFrameDAL.ChangedByNamedParam(StrQuery1, ParamMemebers1, ParamMemeberValues1);
                    IList<MapMMDetailItemDTO> ListMapMMDetailItemDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MapMMDetailItemDTO>(StrQuery1, LoginDTO, -1, -1);
                    // An unknown item code aborts the whole form with that code in the message,
                    // and lines formed so far are discarded.
                    if (ListMapMMDetailItemDTO.Count == 0)
                    {
                        throw new MethodNotAllowedException("Item is not found with Code " + WMSStockTransferDTOs[I].ItemCode);
                    }

                    // Resolves the stock unit code in the same way; the found unit becomes the
                    // line's transaction unit.
                    StrQuery1 = "SELECT UOMID as UOMId\r\n               From \r\n             MUOM where 1=1 \r\n              and UOMCODE =':uomcode' \r\n";
                    string[] ParamMemebers2 = new string[1] { "uomcode" };
                    object[] ParamMemeberValues2 = new object[1] { EscapeSqlLiteral(WMSStockTransferDTOs[I].StockUOMCode) };
                    StrQuery1 = CommonFunctionFrameDAL.ChangedByNamedParam(StrQuery1, ParamMemebers2, ParamMemeberValues2);
                    IList<FrameworkDAL.DTO.UOM.UOMDTO> ListUOMDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<FrameworkDAL.DTO.UOM.UOMDTO>(StrQuery1, LoginDTO, -1, -1);
                    if (ListUOMDTO.Count == 0)
                    {
                        throw new MethodNotAllowedException("StockUOMCode is not found with Code " + WMSStockTransferDTOs[I].StockUOMCode);
                    }

                    MMDetailDTO MMDetailDTO = new MMDetailDTO();
                    MMDetailDTO.MMDetailId = 0;
                    // Serial numbers start at 1, so the third input row (I = 2) gets 3.
                    // Convert.ToInt16 throws OverflowException once I + 1 exceeds 32767.
                    MMDetailDTO.MMDetailSlNo = Convert.ToInt16(I + 1);
                    MMDetailDTO.ItemId = ListMapMMDetailItemDTO[0].ItemId;
                    // The item name also serves as the line's product description.
                    MMDetailDTO.ItemName = ListMapMMDetailItemDTO[0].ItemName;
                    MMDetailDTO.MMDetailProductDescription = ListMapMMDetailItemDTO[0].ItemName;
                    MMDetailDTO.SKUId = -1;
                    // Every line takes the transaction type's store, the same store as the header.
                    MMDetailDTO.StoreId = ListBizTransactionTypeDTO[0].StoreId;
                    MMDetailDTO.TransactionUOMId = ListUOMDTO[0].UOMId;
                    // The one StockQuantity value fills the good, actual and both transaction
                    // quantity fields, so all four start equal on a freshly formed line.
                    MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(WMSStockTransferDTOs[I].StockQuantity);
                    MMDetailDTO.MMDetailTransactionActualQuantity= Convert.ToDouble(WMSStockTransferDTOs[I].StockQuantity);
                    MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(WMSStockTransferDTOs[I].StockQuantity);
                    MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(WMSStockTransferDTOs[I].StockQuantity);
                    // Line charges come from the transaction type's additional-charge id. For any
                    // id other than -1, AssignDetailCharges receives both the header and the line
                    // and returns the line that is then added.
                    MMDetailDTO.MMDetailDetailChargesId = ListBizTransactionTypeDTO[0].AdditionalChargesId;
                    if (MMDetailDTO.MMDetailDetailChargesId != -1)
                    {
                        MMDetailDTO = MapMMHeadBLL.AssignDetailCharges(ListBizTransactionTypeDTO[0].AdditionalChargesId, ReturnMMHeadDTO, -1, -1, MMDetailDTO, GenericLazyLoadingFrameDAL, LoginDTO);
                    }
                    ListMMDetailDTOs.Add(MMDetailDTO);
                }

                ReturnMMHeadDTO.MMDetailArray = ListMMDetailDTOs;
                if (ReturnMMHeadDTO.MMDetailArray != null)
                {
                    // Sums every line's quantity and values. For example, lines with actual
                    // quantities 2.5 and 4 give a header total quantity of 6.5. Within this method
                    // the value fields are set only through AssignDetailCharges.
                    for (int I = 0; I < ReturnMMHeadDTO.MMDetailArray.Count; I++)
                    {
                        decTotalActualQty = decTotalActualQty + Convert.ToDecimal(ReturnMMHeadDTO.MMDetailArray[I].MMDetailActualQuantity);
                        decTotalValue = decTotalValue + Convert.ToDecimal(ReturnMMHeadDTO.MMDetailArray[I].MMDetailItemBasicValue);
                        decTotalValueItemGross = decTotalValueItemGross + Convert.ToDecimal(ReturnMMHeadDTO.MMDetailArray[I].MMDetailItemGrossValue);
                        decTotalNetValue = decTotalNetValue + Convert.ToDecimal(ReturnMMHeadDTO.MMDetailArray[I].MMDetailItemNetValue);
                        decTotalValueItemBasicFC = decTotalValueItemBasicFC + Convert.ToDecimal(ReturnMMHeadDTO.MMDetailArray[I].MMDetailItemBasicValueFC);
                        decTotalValueItemGrossFC = decTotalValueItemGrossFC + Convert.ToDecimal(ReturnMMHeadDTO.MMDetailArray[I].MMDetailItemGrossValueFC);
                        decTotalValueNetFC = decTotalValueNetFC + Convert.ToDecimal(ReturnMMHeadDTO.MMDetailArray[I].MMDetailItemNetValueFC);
                    }
                    ReturnMMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(decTotalActualQty);
                    ReturnMMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(decTotalValue);
                    ReturnMMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(decTotalValueItemGross);
                    ReturnMMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(decTotalNetValue);
                    // The header value is the total net value, and further down the FC header
                    // value is the FC net total.
                    ReturnMMHeadDTO.MMHeadValue = Convert.ToDouble(decTotalNetValue);
                    ReturnMMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(decTotalValueItemBasicFC);
                    ReturnMMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(decTotalValueItemGrossFC);
                    ReturnMMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(decTotalValueNetFC);
                    ReturnMMHeadDTO.MMHeadValueFC = Convert.ToDouble(decTotalValueNetFC);
                }
                // Ends the session opened above before the formed document is handed back to the
                // caller.
                GenericLazyLoadingFrameDAL.Commit();
                return ReturnMMHeadDTO;
            }
            catch (Exception Exception)
            {
                throw Exception;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                MMHeadBLL = new MMHeadBLL();
                StrQuery = "";
                StrQuery1 = "";
                decTotalActualQty = 0;
                decTotalNetValue = 0;
                decTotalValue = 0;
                decTotalValueItemGross = 0;
                decTotalValueNetFC = 0;
                decTotalValueItemBasicFC = 0;
                decTotalValueItemGrossFC = 0;
                MapMMHeadBLL = null;
                // Clearing this local does not change what the caller receives, because the return
                // value was already taken when the return statement ran.
                ReturnMMHeadDTO = null;
            }
        }

        private static string EscapeSqlLiteral(string Value)
        {
            // Doubles each apostrophe so the value stays inside a single-quoted literal in the
            // query text: ab'c becomes ab''c. A null value is returned as null.
            return Value == null ? null : Value.Replace("'", "''");
        }

        #endregion

        /// <summary>
        /// get machine advice for mapping
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>
        /// string
        /// </returns>
        #region public string GetMachineAdviceForMapping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        public string GetMachineAdviceForMapping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            #region Variables
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            List<MachineMappingSODTO> ListMachineMappingSODTO = new List<MachineMappingSODTO>();
            #endregion

            try
            {
                // Paging arguments and criteria go to MMHeadDAL unchanged. The rows come back as a
                // list that is serialized into the JSON string returned to the caller.
                ListMachineMappingSODTO = MMHeadDAL.GetMachineAdviceForMapping(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJosn(ListMachineMappingSODTO);
            }
            catch (Exception Exception)
            {
                throw Exception;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                ListMachineMappingSODTO = null;
                MMHeadDAL = null;
            }
        }
        #endregion

        /// <summary>
        /// generate mail asynch
        /// </summary>
        /// <param name="WMSMailSendingDTO"></param>
        /// <returns>
        /// string
        /// </returns>
        #region private string GenerateMailAsynch(WMSMailSendingDTO WMSMailSendingDTO)
        private string GenerateMailAsynch(WMSMailSendingDTO WMSMailSendingDTO)
        {
            #region Variables
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            #endregion

            try
            {
                // Passes the prepared message's fields in order, with empty strings for the last
                // two arguments. The fixed text is returned only if GenerateMail returns without
                // throwing.
                CommonFunctionFrameDAL.GenerateMail(WMSMailSendingDTO.LoginDTO
                                                     , WMSMailSendingDTO.Subject
                                                     , WMSMailSendingDTO.EventTypeId
                                                     , WMSMailSendingDTO.Error
                                                     , WMSMailSendingDTO.Message
                                                     , "", "");
                return "Mail Sent";
            }
            catch (Exception Exception)
            {
                throw Exception;
            }
        }

        #endregion

        /// <summary>
        /// get irn number for document
        /// </summary>
        /// <param name="DocumentId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>
        /// string
        /// </returns>
        #region public string GetIrnNumberForDocument(int DocumentId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        public string GetIrnNumberForDocument(int DocumentId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            #region Variables
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            string ReturnString = "";
            #endregion

            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The id is an int, so it is appended as plain digits: 1001 gives "... where
                // DOCUMENTID=1001".
                string StrQuery = "select IRN from TMMHEAD where DOCUMENTID=" + DocumentId;

                IList ListIRN = GenericLazyLoadingFrameDAL.ExceuteSelectQuery(StrQuery, LoginDTO, -1, -1);
                // Only the first row is read. With no row the result stays empty, and a null IRN
                // also becomes an empty string through Convert.ToString.
                if (ListIRN.Count > 0)
                {
                    ReturnString = Convert.ToString(ListIRN[0]);
                }

                GenericLazyLoadingFrameDAL.Commit();
                return ReturnString;
            }
            catch (Exception Exception)
            {
                // The reference is still null if the session constructor threw, so a rollback is
                // attempted only when a session was opened.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Exception;
            }
        }
        #endregion

        /// <summary>
        /// send multiple document mail
        /// </summary>
        /// <param name="MMHeadDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>
        /// string
        /// </returns>
        #region public string SendMultipleDocumentMail(List<MMHeadDTO> MMHeadDTOs, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        public string SendMultipleDocumentMail(List<MMHeadDTO> MMHeadDTOs, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            #region Variables
            MMHeadDTO MMHeadDTO = new MMHeadDTO();
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            int BizTransactionClassId = -1;
            #endregion

            try
            {
                // A single session serves all documents. Its commit after the loop runs only if
                // every document was reloaded and triggered without error; otherwise the catch
                // rolls back.
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                for (int I = 0; I < MMHeadDTOs.Count; I++)
                {
                    MMHeadDTO = new MMHeadDTO();
                    // Each element's ToString() text is handed to Get, and Get's JSON result is
                    // deserialized into a full MMHeadDTO. The event therefore sees the document as
                    // Get loads it, not as it was passed in.
                    string Serialize = this.Get(MMHeadDTOs[I].ToString(), LoginDTO);
                    MMHeadDTO = CommonFunctionFrameDAL.JsonDeserializerString<MMHeadDTO>(Serialize);

                    // The transaction type is loaded by the reloaded document's
                    // BizTransactionTypeId, and its class id selects the event below.
                    Evrenia.AdminDAL.Poco.BIZTransactionType BIZTransactionType = GenericLazyLoadingFrameDAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO);
                    BizTransactionClassId = BIZTransactionType.BIZTransactionTypeClassId;
                    // The party and agent mail field is cleared on each document before its event
                    // is posted.
                    MMHeadDTO.PartyAndAgentMail = "";
                    // Each listed class maps to its own event id. Any class not matched here falls
                    // through to the final else and posts the generic event.
                    if (BizTransactionClassId == -1499999975)
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999873, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1799999904)
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999804, LoginDTO);
                    }
                    else if(BizTransactionClassId==-1799999905)
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999486, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1799999918)
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999596, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1499999974)
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999595, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1399999817)
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999353, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1799999910) // SalesReturn
                    {
                        // Rejected quantities are totalled onto the header before the event is
                        // posted. For example, lines with 1 and 2.5 rejected give 3.5.
                        Double TotalQty = 0;
                        for (int J = 0; J < MMHeadDTO.MMDetailArray.Count; J++)
                        {
                            TotalQty = TotalQty + MMHeadDTO.MMDetailArray[J].MMDetailRejectedQuantity;
                        }
                        MMHeadDTO.MMHeadRejectedQuantity = TotalQty;

                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999495, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1399999941) // 3-MaterialReceipt1
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999494, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1399999942) // 4-MaterialReceipt 2
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999493, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1399999928) // EAM Document
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999490, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1399999927) // Project Document
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999489, LoginDTO);
                    }
                    else if (BizTransactionClassId == -1799999920) //PurchaseIndent
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1399999327, LoginDTO);
                    }

                    else
                    {
                        CommonFunctionFrameDAL.PostEventTrigger(MMHeadDTO, -1799999278, LoginDTO);        //Document Posted
                    }
                }
                GenericLazyLoadingFrameDAL.Commit();
                return "Mail Triggered.";
            }
            catch (Exception Exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Exception;
            }
            finally
            {
                MMHeadDTO = null;
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
                BizTransactionClassId = -1;
            }
        }
        #endregion

        /// <summary>
        /// get tds category details linked with party
        /// </summary>
        /// <param name="PartyId"></param>
        /// <param name="BizTransactionTypeId"></param>
        /// <param name="DocumentId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>
        /// string
        /// </returns>
        #region public string GetTdsCategoryDetailsLinkedWithParty(int PartyId, int BizTransactionTypeId, int DocumentId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        public string GetTdsCategoryDetailsLinkedWithParty(int PartyId, int BizTransactionTypeId, int DocumentId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            #region Variables
            string StrQuery = "";
            IList<TDSCategoryDetailsDTO> ListTDSCategoryDetailsDTO = new List<TDSCategoryDetailsDTO>();
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            string Serialize = "";
            #endregion

            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Links the party through its account to a TDS category. OUTER APPLY sums the
                // basic value of the party's documents of the given transaction type whose date
                // lies within the work period's from and to dates, leaving out DocumentId so the
                // current document is not counted in its own total. Because it is OUTER APPLY, the
                // party row still appears when no such document exists, with an empty total.
                StrQuery = @"     SELECT b.tdscategorycode as TDSCategoryCode,
       b.tdscategoryname as TDSCategoryName,
       b.transactionlimit AS PerTransactionLimit,
       b.amountlimit AS YearlyLimit,
       head.totalitembasicvalue as TotalItemBasiscValue
FROM   mparty a,
       mtdscategory b,
       maccount c
       OUTER apply(SELECT Sum(head.totalitembasicvalue) TOTALITEMBASICVALUE,head.PartyId
                   FROM tmmhead head,
                          mbiztransactiontype biztype,
                          mperiod period
                   WHERE
       HEAD.biztransactiontypeid = biztype.biztransactiontypeid
       AND period.periodid = :periodid
       AND head.documentdate >= period.fromdate
       AND head.documentdate <= period.todate
       and c.accountid=head.  PartyId
       AND biztype.biztransactiontypeid = :biztransactiontypeid and head.DocumentId<>:documentid group by head.PartyId ) head
WHERE  1 = 1
       AND a.partyid = c.accountid
       AND b.tdscategoryid = c.tdscategoryid
       --and a.PartyId=head.  PartyId
       AND A.partyid = :partyid";
                // Placeholders are replaced as plain text by the numbers, and Replace changes
                // every occurrence. For example, PartyId 25 turns "A.partyid = :partyid" into
                // "A.partyid = 25".
                StrQuery = StrQuery.Replace(":partyid", PartyId.ToString());
                StrQuery = StrQuery.Replace(":biztransactiontypeid", BizTransactionTypeId.ToString());
                StrQuery = StrQuery.Replace(":documentid", DocumentId.ToString());
                StrQuery = StrQuery.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                // This query passes 1 and 10 as the paging arguments, where the other queries here
                // pass -1, -1.
                ListTDSCategoryDetailsDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TDSCategoryDetailsDTO>(StrQuery, LoginDTO, 1, 10);
                Serialize = CommonFunctionFrameDAL.SerializeJosn(ListTDSCategoryDetailsDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return Serialize;
            }
            catch (Exception Exception)
            {
                // As in the other lookups, the rollback runs only when the session was created
                // before the failure.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Exception;
            }
            finally
            {
                StrQuery = "";
                ListTDSCategoryDetailsDTO = null;
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                Serialize = null;
            }
        }
        #endregion

        /// <summary>
        /// get document details with deferal data
        /// </summary>
        /// <param name="DocumentDetailId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>
        /// string
        /// </returns>
        #region public string GetDocumentDetailsWithDeferalData(int DocumentDetailId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        public string GetDocumentDetailsWithDeferalData(int DocumentDetailId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            #region Variables
            string StrQuery = "";
            IList<MMDetailWithDeferalDetailsDTO> ListMMDetailWithDeferalDetailsDTO = new List<MMDetailWithDeferalDetailsDTO>();
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            string Serialize = "";
            #endregion

            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Pairs each detail line with its prevoucher schedule entries. CROSS APPLY adds
                // per-prevoucher totals: all schedule amounts, the part with a posted voucher
                // (postedvoucherid other than -1), the part without one, and the first and last
                // post dates. Schedule entries appear only when their postedvoucherid matches a
                // tvoucher row. Dates use SQL Server style 106 with spaces turned into hyphens,
                // giving dd-mon-yyyy text.
                StrQuery = @"     SELECT H.biztransactiontypename AS BizTransactionTypeName,
               --C.PREVOUCHERID,
               M.deferalpercent AS DeferalPercentage,
               A.documentnumber AS DocumentNumber,
               Replace(convert(varchar(20),A.DocumentDate,106),' ','-')                  AS DocumentDate,
               A.referencenumber AS ReferenceNumber,
               Replace(convert(varchar(20),A.referencedate,106),' ','-')                  AS RefereceDate,
               I.partyname AS PartyName,
               J.partybranchname AS PartyBranchName,
               K.itemcode AS ItemCode,
               K.itemname AS ItemName,
               L.skucode AS SkuCode,
               L.skuname AS SkuName,
               B.itemnetvalue AS Amount,
               FF.deferalamount AS DeferalAmount,
               M.deferalplanname AS DeferalCode,
               K.noofperiods AS NoOfPeriod,
               FF.deferalpostedamount AS DeferalPostedAmount,
               ACC.accountname AS Account,
               FF.deferalbalanceamount AS DeferalBalacneAmount,
               DEFACC.accountname AS DeferalAccountName,
               CASE M.calculationmethod
                 WHEN 0 THEN 'Straight line'
                 WHEN 1 THEN 'Per period equal'
                 WHEN 2 THEN 'DaysPerperiod/Custom'
                 ELSE 'NONE'
               END AS CalcMethod,
               Replace(convert(varchar(20),FF.startdate,106),' ','-')                     AS StartDate,
               Replace(convert(varchar(20), FF.enddate, 106), ' ', '-')                        AS EndDate,
               CUR.currencyname AS CufrrencyName,
               A.partyreferencenumber AS PartyReferenceNumber,
               Replace(convert(varchar(20), A.partyreferenceDate, 106), ' ', '-')   AS PartyReferenceDate,
               B.documentdetailid AS DocumentDetailId,
               B.slno AS MMDetailSlno,
               Row_number()
                 OVER(
                   partition BY b.documentdetailid
                   ORDER BY B.documentdetailid )AS LineNumber,
               Replace(convert(varchar(20), E.postdate, 106), ' ', '-')                        AS PostDate,
               E.description AS Description,
               E.amount AS DefAmount,
               E.days AS DefDays,
               F.voucheramount AS VoucherAmount,
               F.vouchernumber AS VoucherNumber
        FROM   tmmhead A,
               tmmdetail B,
               tprevoucher C
               CROSS apply(SELECT Sum(FF.amount) AS DEFERALAMOUNT,
                                  Sum(CASE
                                        WHEN FF.postedvoucherid<>- 1 THEN FF.amount
                                        ELSE 0
                                      END)        DEFERALPOSTEDAMOUNT,
                                  Sum(CASE
                                        WHEN FF.postedvoucherid = -1 THEN FF.amount
                                        ELSE 0
                                      END)        DEFERALBALANCEAMOUNT,
                                  Min(FF.postdate)AS STARTDATE,
                                  Max(FF.postdate)AS ENDDATE
                           FROM tprevoucherschedule FF
                           WHERE  1 = 1
                                  AND C.prevoucherid = FF.prevoucherid)FF,
               -- TPREVOUCHERDETAIL D,
               tprevoucherschedule E,
               tvoucher F,
               morganizationunit G,
               mbiztransactiontype H,
               mparty I,
               mpartybranch J,
               mitem K,
               msku L,
               mdeferalplan M,
               mcurrency CUR,
               maccount ACC,
               maccount DEFACC
        WHERE  1 = 1
               AND A.documentid = B.documentid
               AND B.documentdetailid = C.objectid
               AND C.objecttypeid = -1899997854
               --AND C.PREVOUCHERID= D.PREVOUCHERID
               AND C.prevoucherid = E.prevoucherid
               AND E.postedvoucherid = F.voucherid
               AND A.ouid = G.ouid
               AND A.biztransactiontypeid = H.biztransactiontypeid
               AND A.partyid = I.partyid
               AND A.partybranchid = J.partybranchid
               AND B.itemid = K.itemid
               AND B.skuid = L.skuid
               AND K.deferalplanid = M.deferalplanid
               AND B.transactioncurrencyid = CUR.currencyid
               AND B.accountid = ACC.accountid
               AND M.deferalaccountid = DEFACC.accountid
              -- AND A.documentid = -1499179667
               AND (B.documentdetailid = :documentdetailid OR -1=:documentdetailid)
               ORDER BY e.postdate";
                // A DocumentDetailId of -1 turns the filter into "(B.documentdetailid = -1 OR
                // -1=-1)", which is true for every line, so all detail lines with deferral data
                // come back. Any other id returns only that line's rows.
                StrQuery = StrQuery.Replace(":documentdetailid", DocumentDetailId.ToString());
                // Runs without paging limits, and the rows keep the query's post-date order before
                // being serialized.
                ListMMDetailWithDeferalDetailsDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailWithDeferalDetailsDTO>(StrQuery, LoginDTO, -1, -1);
                Serialize = CommonFunctionFrameDAL.SerializeJosn(ListMMDetailWithDeferalDetailsDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return Serialize;
            }
            catch (Exception Exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Exception;
            }
            finally
            {
                StrQuery = "";
                ListMMDetailWithDeferalDetailsDTO = null;
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                Serialize = null;
            }
        }
        #endregion
    }
}
