/*
 * Builds a new material-movement document from a short inbound request by copying a document that
 * was saved earlier, then saves it. PostToMM and DOPostToMM check the request, pick one of two
 * transaction class ids and pass control to MapSimpleToMM. MapSimpleToMM loads the earlier
 * document by its number, looks up the transaction type, party and items with text queries, and
 * rebuilds the header and lines from the earlier lines' rates. AssignHeaderCharges and
 * AssignDetailCharges turn a charge definition into zero-amount charge rows for the header or for
 * one line. The mapped DTO goes to MMHeadBLL.Save, and the string it returns is returned.
 */
namespace Evrenia.MMBLL.MMHead
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Charge;
    using TalraVia.DTO.MMHead;
    using TalraVia.Poco;

    /// <summary>
    /// The class has no fields. Every method creates its own helpers, so an instance carries no
    /// state from one call to the next.
    /// </summary>
    public class MapMMHeadBLL : IMapMMHeadBLL
    {
        /// <summary>
        /// Returns the loaded earlier document rewritten as the new one. Header fields are
        /// overwritten, MMHeadId is reset to 0 and the detail lines are rebuilt. Fields that are
        /// not overwritten keep the earlier document's values; OUId is one of them, and it also
        /// feeds the transaction-type lookup. Only classes -1499999974 and -1799999902 get a party
        /// code, so any other id fails with "Invalid Party Code " once the type lookup succeeds. A
        /// null request returns an empty new MMHeadDTO.
        /// </summary>
        public MMHeadDTO MapSimpleToMM(int BizTransactionClassId, PostToMMFromSimpleDTO PostToMMFromSimpleDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IMMHeadBLL ObjMM = new MMHeadBLL();
            string HQLItem = "";
            string HQLDocNumber = "";
            string HQLBiztype = "";
            string HQLParty = "";
            string PartyCode = "";
            string PartyCode1 = "";
            decimal MMDetailGoodQuantity;
            decimal MMDetailItemBasicValueTotal;
            decimal MMDetailItemNetCostTotal;
            decimal MMDetailItemGrossValueTotal;
            decimal MMDetailItemNetValueTotal;
            // These four start at -1. The header, type and class values come from the earlier
            // header, and the detail id is set for each matched earlier line. All of them end up
            // in the Allotted fields that link each new line back to the earlier document.
            int previousheaderid = -1;
            int previousbiztransactiontypeid = -1;
            int previousmmdetailid = -1;
            int previousbiztransactionclassid = -1;
            MMHeadDTO mmHeadDTO;
            try
            {

                // This first session runs only the document-number query. It is committed and
                // replaced before the other lookups run.
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                MMHeadDTO tempMMHeadDTO = new MMHeadDTO();
                MMHeadDTO MMHeadDTO = new MMHeadDTO();
                if (PostToMMFromSimpleDTO != null)
                {
                    // The placeholder sits inside a quoted literal, so the number is placed into
                    // the query text. EscapeQuotes first doubles any single quote in it, so A'1
                    // becomes A''1 and the value stays a single literal.
                    HQLDocNumber = @"SELECT DOCUMENTID as DocumentId
                From 
                TMMHEAD where 1=1 
                and DOCUMENTNUMBER ='" + ":predocumentnumber' \r\n";

                    string[] contextKeyDocNo = { "predocumentnumber" };
                    object[] contextValueDocNo = { EscapeQuotes(PostToMMFromSimpleDTO.PreviousDocumentNumber) };

                    HQLDocNumber = CommonFunction.ChangedByNamedParam(HQLDocNumber, contextKeyDocNo, contextValueDocNo);

                    IList<MMHeadPreviousDTO> MMHeadPreviousDTO = GenericLazy.ExceuteSelectQuery<MMHeadPreviousDTO>(HQLDocNumber, LoginDTO);

                    // If no row has that number, mapping stops with a not-found error. If several
                    // rows match, only the first row's DocumentId is used.
                    if (MMHeadPreviousDTO.Count == 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(ExceptionMessages.UNID0211);
                    }
                    if (MMHeadPreviousDTO != null)
                    {
                        // Reads the whole earlier document as JSON through MMHeadBLL.Get and
                        // deserializes it into a list. The first entry becomes the working DTO
                        // that the rest of the method overwrites.
                        string Result = ObjMM.Get(Convert.ToString(MMHeadPreviousDTO[0].DocumentId), LoginDTO);
                        List<MMHeadDTO> MMHeadDTOInteList = new List<MMHeadDTO>();

                        MMHeadDTOInteList = CommonFunction.JsonDeserializerString<List<MMHeadDTO>>(Result);

                        if (MMHeadDTOInteList.Count == 0)
                        {
                            throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("No data found to check previous mm data.");
                        }
                        if (MMHeadDTOInteList.Count > 0)
                        {
                            MMHeadDTO = MMHeadDTOInteList[0];
                        }
                        // These values are captured before any field is overwritten. The header
                        // id, type and class are replaced further down, but the new lines must
                        // still point at the earlier header.
                        previousheaderid = MMHeadDTO.MMHeadId;
                        previousbiztransactiontypeid = MMHeadDTO.BizTransactionTypeId;
                        previousbiztransactionclassid = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                    }
                    // Commits the first session and opens a new one for the type, party, item and
                    // charge lookups. This second session is the one committed at the end of the
                    // method.
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    // The two queries are identical except that class -1799999902 adds a
                    // sortorder=2 filter. Only the first returned type row is used afterwards.
                    if (BizTransactionClassId == -1799999902)
                    {
                        HQLBiztype = @"SELECT BIZTRANSACTIONTYPEID as BizTransactionTypeId,
                BIZTRANSACTIONTYPECODE as BizTransactionTypeCode,
                BIZTRANSACTIONTYPENAME as BizTransactionTypeName,
                STOREID as StoreId,
                ProcessId as ProcessId,
                WorkCenterId as WorkCenterId,
                PartyId as PartyId,
                ADDITIONALCHARGEID as AdditionalChargesId,
                OTHERCHARGEID as OtherChargesId,
                SELECTIONTYPE as SelectionType
                From 
                MBIZTRANSACTIONTYPE Where 1=1
                and BIZTRANSACTIONCLASSID =:biztransactionclassid 
                and OUID =:ouid
                and PERIODID =:periodid and sortorder=2 " + "\r\n";
                    }
                    else
                    {
                        HQLBiztype = @"SELECT BIZTRANSACTIONTYPEID as BizTransactionTypeId,
                BIZTRANSACTIONTYPECODE as BizTransactionTypeCode,
                BIZTRANSACTIONTYPENAME as BizTransactionTypeName,
                STOREID as StoreId,
                ProcessId as ProcessId,
                WorkCenterId as WorkCenterId,
                PartyId as PartyId,
                ADDITIONALCHARGEID as AdditionalChargesId,
                OTHERCHARGEID as OtherChargesId,
                SELECTIONTYPE as SelectionType
                From 
                MBIZTRANSACTIONTYPE Where 1=1
                and BIZTRANSACTIONCLASSID =:biztransactionclassid 
                and OUID =:ouid
                and PERIODID =:periodid " + "\r\n";
                    }



                    // OUId comes from the earlier document, not from the request. The period is
                    // the logged-in user's work period.
                    string[] contextKey = { "ouid", "periodid", "biztransactionclassid" };
                    object[] contextValue = { MMHeadDTO.OUId, LoginDTO.WorkPeriodId, BizTransactionClassId };


                    HQLBiztype = CommonFunction.ChangedByNamedParam(HQLBiztype, contextKey, contextValue);

                    IList<MMHeadBizTransactionTypeDTO> MMHeadBizTransactionTypeDTOs = GenericLazy.ExceuteSelectQuery<MMHeadBizTransactionTypeDTO>(HQLBiztype, LoginDTO);

                    if (MMHeadBizTransactionTypeDTOs.Count == 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(ExceptionMessages.UNID0214);
                    }
                    // Class -1499999974 uses the party code as given. Class -1799999902 uses the
                    // part before the first underscore: P100_B2 gives P100, P100 with no
                    // underscore fails the length check, and _B2 gives an empty code that fails
                    // the blank check below.
                    if (BizTransactionClassId == -1499999974)
                    {
                        PartyCode = PostToMMFromSimpleDTO.PartyCode;
                    }
                    else if (BizTransactionClassId == -1799999902)
                    {
                        PartyCode1 = PostToMMFromSimpleDTO.PartyCode;
                        string[] split = PartyCode1.Split('_');
                        if (split.Length < 2)
                        {
                            throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Invalid Party Code Format");
                        }
                        PartyCode = split[0];
                    }
                    // This check also catches any class id other than the two above, because
                    // PartyCode then stays empty.
                    if (PartyCode.Trim() == "")
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Invalid Party Code ");
                    }

                    // Uses the same quoted-placeholder pattern as the document-number query, so
                    // the trimmed party code is escaped before it is substituted.
                    HQLParty = @"SELECT PARTYID as PartyId
               From 
             MPARTY where 1=1 
              and PARTYCODE =':partycode' " + "\r\n";

                    string[] contextKeyParty = { "partycode" };
                    object[] contextValueParty = { EscapeQuotes(PartyCode) };

                    HQLParty = CommonFunction.ChangedByNamedParam(HQLParty, contextKeyParty, contextValueParty);

                    IList<MMHeadPartyDTO> MMHeadPartyDTO = GenericLazy.ExceuteSelectQuery<MMHeadPartyDTO>(HQLParty, LoginDTO);
                    // An unknown party code raises not found. When several parties match, only the
                    // first PARTYID is used.
                    if (MMHeadPartyDTO.Count == 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(ExceptionMessages.UNID0212);
                    }
                    // The id is reset to 0 so the result no longer carries the earlier document's
                    // id. The head number takes the request's reference number.
                    MMHeadDTO.MMHeadId = 0;
                    MMHeadDTO.MMHeadNumber = PostToMMFromSimpleDTO.MMHeadReferenceNumber;
                    if (BizTransactionClassId == -1499999974)
                    {
                        // Date strings from the request are parsed with the hi-IN culture's date
                        // format rather than the server's current culture.
                        MMHeadDTO.MMHeadDate = Convert.ToDateTime(PostToMMFromSimpleDTO.MMHeadPartyReferenceDate,System.Globalization.CultureInfo.GetCultureInfo("hi-IN").DateTimeFormat);
                    }
                    else if (BizTransactionClassId == -1799999902)
                    {
                        // For class -1799999902 the head date ignores the request. It is the
                        // earlier document's party reference date plus 330 minutes, cut to the day
                        // through a dd-MMM-yyyy string, so 20:00 becomes 01:30 the next day and is
                        // stored as midnight of that day. This reads the party reference date
                        // before it is reassigned below; moving that assignment above this line
                        // would shift the date twice.
                        MMHeadDTO.MMHeadDate = Convert.ToDateTime(MMHeadDTO.MMHeadPartyReferenceDate.AddMinutes(330).ToString("dd-MMM-yyyy"));
                    }

                    MMHeadDTO.MMHeadReferenceNumber = PostToMMFromSimpleDTO.MMHeadReferenceNumber;
                    MMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(PostToMMFromSimpleDTO.MMHeadReferenceDate,System.Globalization.CultureInfo.GetCultureInfo("hi-IN").DateTimeFormat);
                    // The header keeps the full party code, including any suffix after the
                    // underscore. Only the lookup uses the shortened part.
                    MMHeadDTO.PartyCode = PostToMMFromSimpleDTO.PartyCode;
                    if (BizTransactionClassId == -1499999974)
                    {
                        // Only class -1499999974 takes OUCode from the request. Class -1799999902
                        // keeps the earlier document's OUCode.
                        MMHeadDTO.OUCode = PostToMMFromSimpleDTO.OUCode;
                    }
                    MMHeadDTO.MMHeadPartyReferenceNumber = PostToMMFromSimpleDTO.MMHeadPartyReferenceNumber;
                    if (BizTransactionClassId == -1499999974)
                    {
                        MMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(PostToMMFromSimpleDTO.MMHeadPartyReferenceDate,System.Globalization.CultureInfo.GetCultureInfo("hi-IN").DateTimeFormat);
                    }
                    else if (BizTransactionClassId == -1799999902)
                    {
                        // Applies the same shift as the head date and starts from the same
                        // original value, so for this class the head date and the party reference
                        // date are equal.
                        MMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(MMHeadDTO.MMHeadPartyReferenceDate.AddMinutes(330).ToString("dd-MMM-yyyy"));
                    }

                    MMHeadDTO.TransporterName = PostToMMFromSimpleDTO.TransporterName;
                    MMHeadDTO.MMHeadLRNumber = PostToMMFromSimpleDTO.MMHeadLRNumber;
                    // Uses the same work period that filtered the transaction-type query.
                    MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                    MMHeadDTO.BizTransactionTypeId = MMHeadBizTransactionTypeDTOs[0].BizTransactionTypeId;
                    MMHeadDTO.BizTransactionTypeCode = MMHeadBizTransactionTypeDTOs[0].BizTransactionTypeCode;
                    MMHeadDTO.BizTransactionTypeName = MMHeadBizTransactionTypeDTOs[0].BizTransactionTypeName;
                    MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = BizTransactionClassId;
                    MMHeadDTO.PartyId = MMHeadPartyDTO[0].PartyId;
                    // Payment terms remarks are filled with the transporter name. Both callers
                    // replace a blank transporter name with NONE first.
                    MMHeadDTO.MMHeadPaymentTermsRemarks = PostToMMFromSimpleDTO.TransporterName;
                    // Setting both store ids to -1 drops whatever stores the earlier document
                    // held.
                    MMHeadDTO.FromStoreId = -1;
                    MMHeadDTO.ToStoreId = -1;

                    //ChargesInitialAssigning For Header
                    MMHeadDTO.MMHeadDocumentChargesId = MMHeadBizTransactionTypeDTOs[0].OtherChargesId;
                    // Header charges come from the type's OtherChargesId. With -1 the method
                    // returns the DTO untouched, so the earlier document's header charge rows stay
                    // in place.
                    MMHeadDTO = AssignHeaderCharges(MMHeadBizTransactionTypeDTOs[0].OtherChargesId, MMHeadDTO, -1, -1, GenericLazy, LoginDTO);



                    // New lines are collected in a separate list and swapped in only after the
                    // loop. Each pass still searches MMHeadDTO.MMDetailArray, which holds the
                    // earlier document's lines until then.
                    List<MMDetailDTO> Array = new List<MMDetailDTO>();
                    // When the request has no lines, the earlier document's lines stay on the
                    // header and are totalled below. Both callers reject a null array before this
                    // method is reached.
                    if (PostToMMFromSimpleDTO.MMDetailArray != null)
                    {
                        for (int y = 0; y < PostToMMFromSimpleDTO.MMDetailArray.Count; y++)
                        {
                            // Item lookup by code, using the same quoted, escaped placeholder as
                            // the other lookups.
                            HQLItem = @"select ITEMID as ItemId,
             ITEMCODE as ItemCode,
             ITEMNAME as ItemName,
             ITEMSHORTNAME as ItemShortName,
             ITEMDESCRIPTION as ItemDescription
             from MITEM where ItemCode =':itemcode' " + "\r\n";

                            string[] contextKeyItem = { "itemcode" };
                            object[] contextValueItem = { EscapeQuotes(PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode) };

                            HQLItem = CommonFunction.ChangedByNamedParam(HQLItem, contextKeyItem, contextValueItem);

                            IList<MapMMDetailItemDTO> MapMMDetailItemDTO = GenericLazy.ExceuteSelectQuery<MapMMDetailItemDTO>(HQLItem, LoginDTO);
                            // An item code unknown to MITEM fails with not found. Only the first
                            // match is used.
                            if (MapMMDetailItemDTO.Count == 0)
                            {
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(ExceptionMessages.UNID0213);
                            }
                            MMDetailDTO tempMMDetailDTO = new MMDetailDTO();
                            // The cast requires the deserialized earlier lines to be a
                            // List<MMDetailDTO>.
                            List<MMDetailDTO> HQlMMDTOList = (List<MMDetailDTO>)MMHeadDTO.MMDetailArray;
                            // The item must appear on the earlier document. If it appears on
                            // several lines, the first of them supplies the line id, account,
                            // store, SKU and rates.
                            List<MMDetailDTO> previousLst = HQlMMDTOList.FindAll(delegate (MMDetailDTO tempItemDTO)
                            {
                                return tempItemDTO.ItemId == MapMMDetailItemDTO[0].ItemId;
                            });
                            if (previousLst.Count == 0)
                            {
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Item Code " + PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode + " not found in previous document..");
                            }
                            previousmmdetailid = previousLst[0].MMDetailId;

                            // Account, currency, store, item, description and SKU come from the
                            // earlier line. Serial number, item code, UOM and quantities come from
                            // the request.
                            tempMMDetailDTO.AccountId = previousLst[0].AccountId;
                            tempMMDetailDTO.TransactionCurrencyId = previousLst[0].TransactionCurrencyId;
                            tempMMDetailDTO.StoreId = previousLst[0].StoreId;
                            tempMMDetailDTO.ItemId = previousLst[0].ItemId;
                            tempMMDetailDTO.ItemDescription = previousLst[0].ItemDescription;
                            tempMMDetailDTO.SKUId = previousLst[0].SKUId;
                            tempMMDetailDTO.MMDetailId = 0;
                            tempMMDetailDTO.MMDetailSlNo = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailSlNo;
                            tempMMDetailDTO.ItemCode = PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode;
                            tempMMDetailDTO.TransactionUOMCode = PostToMMFromSimpleDTO.MMDetailArray[y].TransactionUOMCode;
                            tempMMDetailDTO.MMDetailTransactionActualQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity;
                            // Class -1499999974 uses MMDetailActualQuantity for the good, actual
                            // and transaction quantities. Class -1799999902 uses
                            // MMDetailTransactionActualQuantity for all three.
                            if (BizTransactionClassId == -1499999974)
                            {
                                tempMMDetailDTO.MMDetailGoodQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity;
                                tempMMDetailDTO.MMDetailActualQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity;
                                tempMMDetailDTO.MMDetailTransactionQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity;
                            }
                            else if (BizTransactionClassId == -1799999902)
                            {
                                tempMMDetailDTO.MMDetailGoodQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity;
                                tempMMDetailDTO.MMDetailActualQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity;
                                tempMMDetailDTO.MMDetailTransactionQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity;
                            }
                            // The match is exact and case-sensitive. Only "OK" gives status 0; any
                            // other text, including "ok" or null, gives 1.
                            if (PostToMMFromSimpleDTO.MMDetailArray[y].MaterialQualityStatus == "OK")
                            {
                                tempMMDetailDTO.MMDetailQualityStatus = 0;
                            }
                            else
                            {
                                tempMMDetailDTO.MMDetailQualityStatus = 1;
                            }
                            tempMMDetailDTO.OldQuantity = PostToMMFromSimpleDTO.MMDetailArray[y].OldQuantity;
                            // Each value is the chosen quantity times the earlier line's rate, and
                            // basic, gross and net are all equal. Quantity 10 at rate 12.5 gives
                            // 125 for each. The FC values use MMDetailRateFC the same way.
                            if (BizTransactionClassId == -1499999974)
                            {
                                tempMMDetailDTO.MMDetailItemBasicValueFC = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity * previousLst[0].MMDetailRateFC;
                                tempMMDetailDTO.MMDetailItemGrossValueFC = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity * previousLst[0].MMDetailRateFC;
                                tempMMDetailDTO.MMDetailItemNetValueFC = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity * previousLst[0].MMDetailRateFC;
                                tempMMDetailDTO.MMDetailItemBasicValue = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity * previousLst[0].MMDetailRate;
                                tempMMDetailDTO.MMDetailItemGrossValue = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity * previousLst[0].MMDetailRate;
                                tempMMDetailDTO.MMDetailItemNetValue = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailActualQuantity * previousLst[0].MMDetailRate;
                            }
                            else if (BizTransactionClassId == -1799999902)
                            {
                                tempMMDetailDTO.MMDetailItemBasicValueFC = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity * previousLst[0].MMDetailRateFC;
                                tempMMDetailDTO.MMDetailItemGrossValueFC = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity * previousLst[0].MMDetailRateFC;
                                tempMMDetailDTO.MMDetailItemNetValueFC = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity * previousLst[0].MMDetailRateFC;
                                tempMMDetailDTO.MMDetailItemBasicValue = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity * previousLst[0].MMDetailRate;
                                tempMMDetailDTO.MMDetailItemGrossValue = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity * previousLst[0].MMDetailRate;
                                tempMMDetailDTO.MMDetailItemNetValue = PostToMMFromSimpleDTO.MMDetailArray[y].MMDetailTransactionActualQuantity * previousLst[0].MMDetailRate;
                            }

                            //ChargesInitialAssigning For Detailes
                            tempMMDetailDTO.MMDetailDetailChargesId = MMHeadBizTransactionTypeDTOs[0].AdditionalChargesId;
                            // Builds this line's charge rows from the type's AdditionalChargesId;
                            // -1 assigns no rows here. The header argument is tempMMHeadDTO, a
                            // blank DTO created at the start of the method.
                            tempMMDetailDTO = AssignDetailCharges(MMHeadBizTransactionTypeDTOs[0].AdditionalChargesId, tempMMHeadDTO, -1, -1, tempMMDetailDTO, GenericLazy, LoginDTO);

                            // These fields tie the new line to the earlier header and the matched
                            // earlier line. The two constant type ids are the same on every line.
                            tempMMDetailDTO.AllotedHeaderTypeId = -1899997952;
                            tempMMDetailDTO.AllotedObjectTypeId = -1899997854;
                            tempMMDetailDTO.AllotedBizTransactionTypeId = previousbiztransactiontypeid;
                            tempMMDetailDTO.AllotedHeaderObjectId = previousheaderid;
                            tempMMDetailDTO.AllotedObjectId = previousmmdetailid;
                            tempMMDetailDTO.AllotedDocumentDetailId = previousmmdetailid;
                            tempMMDetailDTO.AllotedBizTransactionClassId = previousbiztransactionclassid;
                            // SelectionType from the first transaction-type row is copied onto
                            // every line.
                            tempMMDetailDTO.AllotedForProcessOrDespatch = MMHeadBizTransactionTypeDTOs[0].SelectionType;
                            Array.Add(tempMMDetailDTO);
                        }
                        MMHeadDTO.MMDetailArray = Array;
                    }

                    // The totals restart at zero and are summed over the lines now on the header.
                    MMDetailGoodQuantity = 0;
                    MMDetailItemBasicValueTotal = 0;
                    MMDetailItemNetCostTotal = 0;
                    MMDetailItemGrossValueTotal = 0;
                    MMDetailItemNetValueTotal = 0;

                    for (int m = 0; m < MMHeadDTO.MMDetailArray.Count; m++)
                    {
                        decimal total = 0;
                        decimal cost = 0;
                        for (int i = 0; i < MMHeadDTO.MMDetailArray[m].MMChargesArray.Count; i++)
                        {
                            total = Convert.ToDecimal(MMHeadDTO.MMDetailArray[m].MMChargesArray[i].MMChargesAmountPlus);
                            cost = Convert.ToDecimal(MMHeadDTO.MMDetailArray[m].MMChargesArray[i].MMChargesAmountMinus);
                        }
                        MMHeadDTO.MMDetailArray[m].MMDetailItemPlus = Convert.ToDouble(total);
                        MMHeadDTO.MMDetailArray[m].MMDetailItemMinus = Convert.ToDouble(cost);
                    }
                    // Each header total is a plain sum over the lines. Two lines with good
                    // quantities 10 and 5 give MMHeadTotalQuantity 15. The sums are kept as
                    // decimal and converted to double when they are stored.
                    for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                    {
                        MMDetailGoodQuantity += Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity);
                        MMDetailItemBasicValueTotal += Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemBasicValue);
                        MMDetailItemNetCostTotal += Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemNetCost);
                        MMDetailItemGrossValueTotal += Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue);
                        MMDetailItemNetValueTotal += Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemNetValue);

                    }
                    MMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(MMDetailGoodQuantity);
                    MMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(MMDetailItemBasicValueTotal);
                    MMHeadDTO.MMHeadCostValue = Convert.ToDouble(MMDetailItemNetCostTotal);
                    MMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(MMDetailItemGrossValueTotal);
                    MMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(MMDetailItemNetValueTotal);
                    MMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(MMHeadDTO.MMHeadTotalNetValue);
                }
                // Commits the second session. When the request was null, no second session was
                // opened, so this commits the first one.
                GenericLazy.Commit();
                mmHeadDTO = MMHeadDTO;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
            return mmHeadDTO;
        }

        /// <summary>
        /// Replaces MMHeadDTO.MMChargesArray with one zero-amount row for each detail of the charge
        /// whose id is HeaderChargeId, and returns the same DTO. With HeaderChargeId -1 nothing is
        /// queried and the DTO comes back unchanged. The query runs on the session the caller
        /// passes in, so the caller's commit covers it.
        /// </summary>
        public MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, IGenericLazyLoadingFrameDAL GenericLazy, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                int CurrencyId;
                double CurrencyConversion;

                CurrencyId = -1;
                CurrencyConversion = 1;

                //HeaderCharges
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    CurrencyConversion = 4; //Hard Coded value 
                }
                if (HeaderChargeId != -1)
                {
                    List<MMChargesDTO> MMChargesDTO = new List<MMChargesDTO>();

                    // The id is an int, so the in(...) text holds only digits and possibly a minus
                    // sign.
                    string HQL = @"Select charge " + " from Charge charge where 1=1 " + " and charge.Id in(" + HeaderChargeId.ToString() + ")";

                    IList<Charge> Charge = GenericLazy.GetGenericCriteriaLoadQuery<TalraVia.Poco.Charge>(HQL, LoginDTO);

                    List<ChargeDTO> ChargeDTO = new List<ChargeDTO>();
                    for (int z = 0; z < Charge.Count; z++)
                    {
                        ChargeDTO y = CommonFunction.GenericConversionPocoToDToFast<ChargeDTO>(Charge[z]);
                        ChargeDTO.Add(y);
                    }
                    // If no charge has that id, an error is raised instead of leaving the header
                    // without charge rows.
                    if (ChargeDTO.Count == 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId.ToString());

                    }
                    // Only the first loaded charge is used; the filter names a single id.
                    ChargeDTO tempChargeDTO = ChargeDTO[0];

                    // Details are sorted by ChargeDetailSlNo first, so the rows and their
                    // MMChargesSlNo come out in serial order.
                    tempChargeDTO.ChargeDetailArray = tempChargeDTO.ChargeDetailArray.OrderBy(d => d.ChargeDetailSlNo).ToList();

                    for (int i = 0; i < tempChargeDTO.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO tmpMMChargesDTO = new MMChargesDTO();
                        // Ids are 0 and DocumentDetailId is -1 for a header-level row. The
                        // calculated values and both amounts all start at 0 here.
                        tmpMMChargesDTO.MMChargesId = 0;
                        tmpMMChargesDTO.DocumentId = 0;
                        tmpMMChargesDTO.DocumentDetailId = -1;
                        // The serial number is narrowed to short. A value outside -32768..32767
                        // wraps in the default unchecked context.
                        tmpMMChargesDTO.MMChargesSlNo = (short)tempChargeDTO.ChargeDetailArray[i].ChargeDetailSlNo;
                        tmpMMChargesDTO.FormulaId = tempChargeDTO.ChargeDetailArray[i].FormulaId;
                        tmpMMChargesDTO.MMChargesInputType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailInputValueType;
                        tmpMMChargesDTO.MMChargesCalculatedOn = 0;
                        tmpMMChargesDTO.MMChargesCalculatedValue = 0;
                        tmpMMChargesDTO.MMChargesAmountPlus = 0;
                        tmpMMChargesDTO.MMChargesAmountMinus = 0;
                        tmpMMChargesDTO.ChargeDetailId = tempChargeDTO.ChargeDetailArray[i].ChargeDetailId;
                        tmpMMChargesDTO.ChargeDetailOperationType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailOperationType;
                        tmpMMChargesDTO.ChargeDetailFormulaId = tempChargeDTO.ChargeDetailArray[i].FormulaId;
                        tmpMMChargesDTO.FormulaName = tempChargeDTO.ChargeDetailArray[i].FormulaName;
                        tmpMMChargesDTO.FormulaExpression = tempChargeDTO.ChargeDetailArray[i].FormulaExpression;
                        tmpMMChargesDTO.MMChargesFCCalculatedValue = 0;
                        tmpMMChargesDTO.CurrencyId = CurrencyId;
                        tmpMMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        tmpMMChargesDTO.PartyAccountId = tempChargeDTO.ChargeDetailArray[i].PartyAccountId;
                        tmpMMChargesDTO.ContraAccountId = tempChargeDTO.ChargeDetailArray[i].ContraAccountId;
                        tmpMMChargesDTO.MMChargesReason = "";
                        // Every row gets an empty reason, remarks "1" and PersonId -1, whatever
                        // the charge definition holds.
                        tmpMMChargesDTO.MMChargesRemarks = "1";
                        tmpMMChargesDTO.PersonId = -1;
                        //to show in summary screen
                        tmpMMChargesDTO.ChargeDetailIncludeInRealisation = tempChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        tmpMMChargesDTO.ChargeDetailIncludeInCost = tempChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        tmpMMChargesDTO.ChargeDetailPartyAccountType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        tmpMMChargesDTO.ChargeDetailContraAccountType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailContraAccountType;

                        MMChargesDTO.Add(tmpMMChargesDTO);
                    }
                    // The new list replaces any existing header charge rows rather than adding to
                    // them.
                    MMHeadDTO.MMChargesArray = MMChargesDTO;
                }

                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Does the same expansion as AssignHeaderCharges, but for one line. It returns MMDetailDTO
        /// with MMChargesArray replaced by zeroed rows for DetailChargeId, or unchanged when the id
        /// is -1. It also copies each detail's input data field type and field id. It sorts the
        /// finished rows by MMChargesSlNo instead of sorting the definitions first.
        /// </summary>
        public MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId , int PartyBranchCurrencyId , MMDetailDTO MMDetailDTO , IGenericLazyLoadingFrameDAL GenericLazy, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                int CurrencyId;
                double CurrencyConversion;

                CurrencyId = -1;
                CurrencyConversion = 1;

                //LineCharges
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    CurrencyConversion = 4; // Hard Coded value 
                }
                if (DetailChargeId != -1)
                {
                    // Same id-only query as the header charges, run on the caller's session.
                    string HQL = @"Select charge " + " from Charge charge where 1=1 " + " and charge.Id in(" + DetailChargeId.ToString() + ")";

                    IList<Charge> Charge = GenericLazy.GetGenericCriteriaLoadQuery<TalraVia.Poco.Charge>(HQL, LoginDTO);

                    List<ChargeDTO> ChargeDTO = new List<ChargeDTO>();
                    for (int z = 0; z < Charge.Count; z++)
                    {
                        ChargeDTO y = CommonFunction.GenericConversionPocoToDToFast<ChargeDTO>(Charge[z]);
                        ChargeDTO.Add(y);
                    }
                    // A missing charge definition stops the line, and with it the whole mapping,
                    // with an error.
                    if (ChargeDTO.Count == 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId.ToString());
                    }
                    ChargeDTO tempChargeDTO = ChargeDTO[0];
                    List<MMChargesDTO> MMChargesDTO = new List<MMChargesDTO>();

                    for (int i = 0; i < tempChargeDTO.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO tmpMMChargesDTO = new MMChargesDTO();
                        tmpMMChargesDTO.MMChargesId = 0;
                        tmpMMChargesDTO.DocumentId = 0;
                        tmpMMChargesDTO.DocumentDetailId = -1;
                        tmpMMChargesDTO.MMChargesSlNo = (short)tempChargeDTO.ChargeDetailArray[i].ChargeDetailSlNo;
                        tmpMMChargesDTO.FormulaId = tempChargeDTO.ChargeDetailArray[i].FormulaId;
                        tmpMMChargesDTO.MMChargesInputType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailInputValueType;
                        tmpMMChargesDTO.MMChargesCalculatedOn = 0;
                        tmpMMChargesDTO.MMChargesCalculatedValue = 0;
                        tmpMMChargesDTO.MMChargesAmountPlus = 0;
                        tmpMMChargesDTO.MMChargesAmountMinus = 0;
                        tmpMMChargesDTO.ChargeDetailId = tempChargeDTO.ChargeDetailArray[i].ChargeDetailId;
                        tmpMMChargesDTO.ChargeDetailOperationType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailOperationType;
                        tmpMMChargesDTO.ChargeDetailFormulaId = tempChargeDTO.ChargeDetailArray[i].FormulaId;
                        tmpMMChargesDTO.FormulaName = tempChargeDTO.ChargeDetailArray[i].FormulaName;
                        tmpMMChargesDTO.FormulaExpression = tempChargeDTO.ChargeDetailArray[i].FormulaExpression;
                        tmpMMChargesDTO.MMChargesFCCalculatedValue = 0;
                        tmpMMChargesDTO.CurrencyId = CurrencyId;
                        tmpMMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        tmpMMChargesDTO.PartyAccountId = tempChargeDTO.ChargeDetailArray[i].PartyAccountId;
                        tmpMMChargesDTO.ContraAccountId = tempChargeDTO.ChargeDetailArray[i].ContraAccountId;
                        tmpMMChargesDTO.MMChargesReason = "";
                        tmpMMChargesDTO.MMChargesRemarks = "1";
                        tmpMMChargesDTO.PersonId = -1;
                        //to show in summary screen
                        tmpMMChargesDTO.ChargeDetailIncludeInRealisation = tempChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        tmpMMChargesDTO.ChargeDetailIncludeInCost = tempChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        tmpMMChargesDTO.ChargeDetailPartyAccountType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        tmpMMChargesDTO.ChargeDetailContraAccountType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailContraAccountType;
                        tmpMMChargesDTO.InputDataFieldType = tempChargeDTO.ChargeDetailArray[i].ChargeDetailInputDataFieldType;
                        // The detail's InputDataFieldId is stored in FormualBasedFormulaId.
                        tmpMMChargesDTO.FormualBasedFormulaId = tempChargeDTO.ChargeDetailArray[i].InputDataFieldId;
                        MMChargesDTO.Add(tmpMMChargesDTO);
                    }

                    MMDetailDTO.MMChargesArray = MMChargesDTO;
                    // Sorting after assignment puts the line's rows in serial order. OrderBy is
                    // stable, so rows with equal serial numbers keep their definition order.
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.ToList().OrderBy(o => o.MMChargesSlNo).ToList();
                }                
                return MMDetailDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Checks the request for class -1499999974, maps it through MapSimpleToMM and returns what
        /// MMHeadBLL.Save returns. A field counts as missing when it is null, empty or the literal
        /// text "string". The first missing field throws MethodNotAllowedException with its own
        /// message. Unlike DOPostToMM it requires OUCode, which MapSimpleToMM copies only for this
        /// class.
        /// </summary>
        public string PostToMM(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, LoginDTO LoginDTO)
        {

            try
            {
                string strSave = "";
                string strError = "";
                int BizTransactionClassId = -1;
                ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
                IMMHeadBLL ObjMM = new MMHeadBLL();
                MMHeadDTO MMHeadDTO = new MMHeadDTO();
                if (PostToMMFromSimpleDTO != null)
                {
                    // Checks run in a fixed order: previous document number, reference date, party
                    // code, OU code, then each line. The first failure is the only error reported.
                    if ((PostToMMFromSimpleDTO.PreviousDocumentNumber == null || PostToMMFromSimpleDTO.PreviousDocumentNumber == "string") || PostToMMFromSimpleDTO.PreviousDocumentNumber == "")
                    {
                        strError = "Invalid Previous Document Number";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                    if ((PostToMMFromSimpleDTO.MMHeadReferenceDate == null || PostToMMFromSimpleDTO.MMHeadReferenceDate == "string") || PostToMMFromSimpleDTO.MMHeadReferenceDate == "")
                    {
                        strError = "Invalid Head Reference Date";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                    if ((PostToMMFromSimpleDTO.PartyCode == null || PostToMMFromSimpleDTO.PartyCode == "string") || PostToMMFromSimpleDTO.PartyCode == "")
                    {
                        strError = "Invalid Party Code";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                    if ((PostToMMFromSimpleDTO.OUCode == null || PostToMMFromSimpleDTO.OUCode == "string") || PostToMMFromSimpleDTO.OUCode == "")
                    {
                        strError = "Invalid Organization Unit Code";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }

                    if ((PostToMMFromSimpleDTO.OUCode == null || PostToMMFromSimpleDTO.OUCode == "string") || PostToMMFromSimpleDTO.OUCode == "")
                    {
                        strError = "Invalid OUCode";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                    // A blank transporter is replaced in the request object itself, so the
                    // caller's DTO also holds NONE afterwards. MapSimpleToMM copies it into both
                    // the transporter name and the payment terms remarks.
                    if ((PostToMMFromSimpleDTO.TransporterName == null || PostToMMFromSimpleDTO.TransporterName == "string") || PostToMMFromSimpleDTO.TransporterName == "")
                    {
                        PostToMMFromSimpleDTO.TransporterName = "NONE";
                        
                    }
                    // Each line needs an item code and a UOM code; quantities are not checked
                    // here. An empty array passes and produces a document with no lines and zero
                    // totals.
                    if (PostToMMFromSimpleDTO.MMDetailArray != null)
                    {
                        for (int y = 0; y < PostToMMFromSimpleDTO.MMDetailArray.Count; y++)
                        {
                            if ((PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode == null || PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode == "string") || PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode == "")
                            {
                                strError = "Invalid Item Code";
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                            }
                            if ((PostToMMFromSimpleDTO.MMDetailArray[y].TransactionUOMCode == null || PostToMMFromSimpleDTO.MMDetailArray[y].TransactionUOMCode == "string") || PostToMMFromSimpleDTO.MMDetailArray[y].TransactionUOMCode == "")
                            {
                                strError = "Invalid Transaction UOM Code In Item Detail";
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                            }
                           
                        }
                    }
                    else
                    {
                        // A null line array is rejected here, so MapSimpleToMM never falls back to
                        // the earlier document's lines on this path.
                        strError = "No Input Given For Item Detail";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                }
                else
                {
                    strError = "No Input Given";
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                }
                // The class id is set only after every check passes. It selects the party-code,
                // quantity and date rules inside MapSimpleToMM.
                BizTransactionClassId = -1499999974;
                //To get MM from simpledto
                MMHeadDTO = MapSimpleToMM(BizTransactionClassId, PostToMMFromSimpleDTO, LoginDTO);

                // Any exception from mapping or saving propagates through the catch below to the
                // caller.
                strSave = ObjMM.Save(MMHeadDTO, LoginDTO);
                return strSave;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same flow as PostToMM for class -1799999902. OUCode is not required because
        /// this class keeps the earlier document's OUCode. The party code still needs an underscore
        /// suffix, which MapSimpleToMM checks later.
        /// </summary>
        public string DOPostToMM(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, LoginDTO LoginDTO)
        {

            try
            {
                string strSave = "";
                string strError = "";
                int BizTransactionClassId = -1;
                ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
                IMMHeadBLL ObjMM = new MMHeadBLL();
                MMHeadDTO MMHeadDTO = new MMHeadDTO();

                if (PostToMMFromSimpleDTO != null)
                {
                    // Uses the same missing-value rule as PostToMM: null, empty or the literal
                    // "string" is rejected.
                    if ((PostToMMFromSimpleDTO.PreviousDocumentNumber == null || PostToMMFromSimpleDTO.PreviousDocumentNumber == "string") || PostToMMFromSimpleDTO.PreviousDocumentNumber == "")
                    {
                        strError = "Invalid Previous Document Number";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                    if ((PostToMMFromSimpleDTO.MMHeadReferenceDate == null || PostToMMFromSimpleDTO.MMHeadReferenceDate == "string") || PostToMMFromSimpleDTO.MMHeadReferenceDate == "")
                    {
                        strError = "Invalid Head Reference Date";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                    if ((PostToMMFromSimpleDTO.PartyCode == null || PostToMMFromSimpleDTO.PartyCode == "string") || PostToMMFromSimpleDTO.PartyCode == "")
                    {
                        strError = "Invalid Party Code";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                    // A blank transporter becomes NONE in the caller's object, as in PostToMM.
                    if ((PostToMMFromSimpleDTO.TransporterName == null || PostToMMFromSimpleDTO.TransporterName == "string") || PostToMMFromSimpleDTO.TransporterName == "")
                    {
                        PostToMMFromSimpleDTO.TransporterName = "NONE";

                    }
                    // Each line must carry an item code and a UOM code. The quantity this class
                    // uses, MMDetailTransactionActualQuantity, is not checked.
                    if (PostToMMFromSimpleDTO.MMDetailArray != null)
                    {
                        for (int y = 0; y < PostToMMFromSimpleDTO.MMDetailArray.Count; y++)
                        {
                            if ((PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode == null || PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode == "string") || PostToMMFromSimpleDTO.MMDetailArray[y].ItemCode == "")
                            {
                                strError = "Invalid Item Code";
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                            }
                            if ((PostToMMFromSimpleDTO.MMDetailArray[y].TransactionUOMCode == null || PostToMMFromSimpleDTO.MMDetailArray[y].TransactionUOMCode == "string") || PostToMMFromSimpleDTO.MMDetailArray[y].TransactionUOMCode == "")
                            {
                                strError = "Invalid Transaction UOM Code In Item Detail";
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                            }

                        }
                    }
                    else
                    {
                        strError = "No Input Given For Item Detail";
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                    }
                }
                else
                {
                    strError = "No Input Given";
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(strError);
                }

                // This class id makes MapSimpleToMM add the sortorder=2 type filter, split the
                // party code, take dates from the earlier document and use the transaction actual
                // quantity.
                BizTransactionClassId = -1799999902;

                //To get MM from simpledto
                MMHeadDTO = MapSimpleToMM(BizTransactionClassId, PostToMMFromSimpleDTO, LoginDTO);

                // To insert data in MM with the retrieve datas 
                strSave = ObjMM.Save(MMHeadDTO, LoginDTO);
                // Returns the save result string unchanged.
                return strSave;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles every single quote, so a value placed inside a quoted query literal stays a
        /// single literal: A'B becomes A''B. Null is returned as null.
        /// </summary>
        private static string EscapeQuotes(string Value)
        {
            return Value == null ? null : Value.Replace("'", "''");
        }
    }
}
