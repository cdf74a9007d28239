/*
 * Builds and reads indent-related records for the indent business layer. The two private insert
 * helpers run raw SQL inside the caller's session. InsertPegging links chosen MM detail lines to
 * an indent and then fills in both sides of each link from the indent and MM tables.
 * InsertPartWiseDetail copies qualifying BOM rows into material part rows for each indent detail.
 * The public read methods each create an IndentDAL, fetch a DTO list and return it as JSON. The
 * exception is GetWorkorderLoadForMMCopy, which turns a stored indent into a ready-made MM head
 * DTO with its lines and totals.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.LogisticsDAL.Poco;
using Evrenia.MMBLL;
using Evrenia.MMBLL.Indent;
using TalraVia.CustomCode.Indent;
using TalraVia.DTO.Indent;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsBLL;

namespace Evrenia.MMBLL.Indent
{
    public partial class IndentBLL : IIndentBLL
    {
        #region Insert
        /// <summary>
        /// Writes one TDOCUMENTPEGGING row per id in IndentDTO.PeggingMMDetailIds, using Generic,
        /// the caller's session. After each insert it fills in the row's columns from the database.
        /// IndentId must already exist in TINDENT and TINDENTDETAIL, or the first update matches
        /// nothing. For example, "12,,15" splits into "12", "" and "15"; the empty entry is
        /// skipped, so two rows are inserted. A null PeggingMMDetailIds throws a
        /// NullReferenceException at Split.
        /// </summary>
        private void InsertPegging(int IndentId, IndentDTO IndentDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic)
        {
            string Query = "";
            try
            {
                // Pegging rows are written only when IsPeggingRequired equals 0. Any other value
                // returns without touching the database.
                if (IndentDTO.IsPeggingRequired == 0)
                {
                    // The flush pushes pending session changes to the database first. The raw
                    // updates below join TINDENT and TINDENTDETAIL, so they need any indent rows
                    // saved earlier in this session.
                    Generic.SessionFlush();
                    string PeggingMMdetailIds = IndentDTO.PeggingMMDetailIds;
                    string[] PeggingMMdetailIdsArray = PeggingMMdetailIds.Split(',');
                    for (int i = 0; i < PeggingMMdetailIdsArray.Length; i++)
                    {
                        // Leading, trailing or doubled commas produce empty strings, and those are
                        // ignored.
                        if (PeggingMMdetailIdsArray[i] != "")
                        {
                            // The colon names are plain text markers. The Replace calls below
                            // overwrite them with literal values before the statement runs.
                            Query = @"INSERT INTO TDOCUMENTPEGGING (OUID,GENERATEDOBJECTHEADERTYPEID,
            GENERATEDOBJECTHEADERID,GENERATEDOBJECTTYPEID,
            SOURCEOBJECTHEADERTYPEID,SOURCEOBJECTTYPEID,
            SOURCEOBJECTID )

            VALUES(:ouid,:generatedobjectheadertypeid,
            :generatedobjectheaderid,:generatedobjecttypeid,
            :sourceobjectheadertypeid,:sourceobjecttypeid,
            :sourceobjectid)
";
                            Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                            // These fixed type ids are written into the header-type and
                            // object-type columns. The same constants appear in the WHERE clauses
                            // of both updates below, so they must stay identical, or the updates
                            // will not find the rows inserted here.
                            Query = Query.Replace(":generatedobjectheadertypeid", "-1899997569");
                            Query = Query.Replace(":generatedobjectheaderid", IndentId.ToString());
                            Query = Query.Replace(":generatedobjecttypeid", "-1899997529");
                            Query = Query.Replace(":sourceobjectheadertypeid", "-1899997952");
                            Query = Query.Replace(":sourceobjecttypeid", "-1899997854");
                            // The round trip through Convert.ToInt32 normalises each entry: " 15"
                            // becomes "15" and "007" becomes "7". Non-numeric text throws a
                            // FormatException before any SQL runs for that entry.
                            Query = Query.Replace(":sourceobjectid", Convert.ToInt32(PeggingMMdetailIdsArray[i]).ToString());
                            // Only the header id, type ids and source detail id are set here.
                            // Item, SKU, document number, date and quantity columns are filled by
                            // the two updates that follow.
                            Generic.ExceuteQuery(Query, LoginDTO, null);

                            //Update generated
                            Query = @"UPDATE TDOCUMENTPEGGING
                SET    GENERATEDITEMID = TINDENTDETAIL.ITEMID,
                GENERATEDSKUID = TINDENTDETAIL.SKUID,
                GENERATEDOBJECTID = TINDENTDETAIL.INDENTDETAILID,
                GENERATEDDOCUMENTNUMBER = TINDENT.INDENTNUMBER,
                GENERATEDDOCUMENTDATE = TINDENT.INDENTDATE,
                GENERATEDREFERENCENUMBER = TINDENT.REFERENCENUMBER,
                GENERATEDREFERENCEDATE = TINDENT.REFERENCEDATE,
                PEGGEDQUANTITY = TINDENTDETAIL.PLANNEDQUANTITY
                FROM   TINDENT,
                TINDENTDETAIL
                WHERE  1 = 1
                AND TDOCUMENTPEGGING.GENERATEDOBJECTHEADERID = TINDENT.INDENTID
                AND TINDENT.INDENTID = TINDENTDETAIL.INDENTID 
                AND TDOCUMENTPEGGING.GENERATEDOBJECTHEADERTYPEID = -1899997569
                AND TDOCUMENTPEGGING.GENERATEDOBJECTHEADERID = :generatedobjectheaderid
";
                            // Fills the generated-side columns: item, SKU, detail id, indent
                            // number and dates, and pegged quantity taken from PLANNEDQUANTITY. It
                            // touches every pegging row with this header type and indent id, not
                            // only the row just inserted. Each loop pass therefore rewrites
                            // earlier rows of the same indent with values read again from the
                            // current tables.
                            Query = Query.Replace(":generatedobjectheaderid", IndentId.ToString());

                            // Runs in the same session as the insert, so the new row is visible to
                            // this update.
                            Generic.ExceuteQuery(Query, LoginDTO, null);
                            //update source

                            Query = @"UPDATE TDOCUMENTPEGGING
            SET    SOURCEOBJECTHEADERID = TMMHEAD.DOCUMENTID,
            SOURCEDOCUMENTNUMBER = TMMHEAD.DOCUMENTNUMBER,
            SOURCEDOCUMENTDATE = TMMHEAD.DOCUMENTDATE,
            SOURCEREFERENCENUMBER = TMMHEAD.REFERENCENUMBER,
            SOURCEREFERENCEDATE = TMMHEAD.REFERENCEDATE,
            SOURCEITEMID = TMMDETAIL.ITEMID,
            SOURCESKUID = TMMDETAIL.SKUID
            FROM   TMMHEAD,
            TMMDETAIL
            WHERE  1 = 1
            AND TDOCUMENTPEGGING.SOURCEOBJECTID = TMMDETAIL.DOCUMENTDETAILID
            AND TMMDETAIL.DOCUMENTID = TMMHEAD.DOCUMENTID 
            AND TDOCUMENTPEGGING.SOURCEOBJECTTYPEID = -1899997854
            AND TDOCUMENTPEGGING.GENERATEDOBJECTHEADERTYPEID = -1899997569
            AND TDOCUMENTPEGGING.GENERATEDOBJECTHEADERID = :generatedobjectheaderid
";
                            // Fills the source-side columns by matching SOURCEOBJECTID to
                            // TMMDETAIL.DOCUMENTDETAILID: MM header id, number, dates, item and
                            // SKU. Like the previous update, it covers all of this indent's
                            // pegging rows with the source type constant, not just the latest one.
                            Query = Query.Replace(":generatedobjectheaderid", IndentId.ToString());
                            Generic.ExceuteQuery(Query, LoginDTO, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Issues one INSERT ... SELECT per entry in Indent.IndentDetailArray, copying BOM lines
        /// into TINDENTMATERIALPART. A BOM line qualifies when all of these hold: it is at level 0
        /// with material type 5; its production stage equals the stage of the detail's routing
        /// version row; the routing detail id is not -1; and it matches a TINDENTMATERIAL row of
        /// TYPEOFDATA 0 with the same item and SKU. An empty detail array issues no statements.
        /// </summary>
        private void InsertPartWiseDetail(TalraVia.Poco.Indent Indent, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic)
        {
            string Query = "";
            try
            {
                // The flush makes TINDENTMATERIAL and TINDENTDETAIL rows saved earlier in the
                // session visible to the SELECT, which joins on them by INDENTDETAILID.
                Generic.SessionFlush();

                for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                {
                    // SLNO continues after the rows the material already has. If a material
                    // already holds 3 part rows, the new ones get 4, 5 and so on in BOMLINEID
                    // order. ROW_NUMBER runs over the whole result for this detail, not per
                    // material. PARTMAINITEMID falls back to the BOM's production item, with SKU
                    // -1, when the BOM line stores -1. NUMBERPERUNIT is FINALQUANTITY divided by
                    // REQUIREDPRODUCTIONQUANTITY, rounded to 4 decimals; for example, 10 / 4 gives
                    // 2.5000, and with a planned quantity of 6 NUMBERREQUIRED is 15.0000.
                    Query = @"insert into TINDENTMATERIALPART(
            INDENTMATERIALID, INDENTDETAILID, INDENTID, SLNO, INPUTITEMID, INPUTSKUID, ITEMTYPE, D1, D2, D3, D4, D5,
            PARTNUMBER, PARTNAME, PARTICULARS, PARTDRAWINGNUMBER, PARTMAINITEMID, PARTMAINSKUID, NUMBERPERUNIT,
            NUMBERREQUIRED, PLANNEDQUANTITY, PRODUCEDQTY, PARTPERWEIGHT, TOTALWEIGHT)

            Select 
 
            c.INDENTMATERIALID,
            b.INDENTDETAILID,
            d.INDENTID,
            isnull(indmtl.num,0) + ROW_NUMBER() over (Order by a.BOMLINEID) SLNO,
            a.ITEMID INPUTITEMID,
            a.skuid INPUTSKUID,
            1 ITEMTYPE,
            a.D1,
            a.D2,
            a.D3,
            a.D4,
            a.D5,
            a.PARTNUMBER,
            a.PARTNAME,
            a.PARTICULARS,
            a.PARTDRAWINGNUMBER,
            case when a.PARTMAINITEMID<>-1 then a.PARTMAINITEMID else  e.PRODUCTIONITEMID end  PARTMAINITEMID,
            case when a.PARTMAINITEMID<>-1 then a.PARTMAINSKUID else -1 end as  PARTMAINSKUID,
            Cast(a.FINALQUANTITY/e.REQUIREDPRODUCTIONQUANTITY as Numeric(18,4)) NUMBERPERUNIT,
            Cast(a.FINALQUANTITY/e.REQUIREDPRODUCTIONQUANTITY as Numeric(18,4)) * :quantity NUMBERREQUIRED,
            0 PLANNEDQUANTITY,
            0 PRODUCEDQTY,
            0 PARTPERWEIGHT,
            0 TOTALWEIGHT 
            From
            MBOMDETAIL  a,Tindentdetail b,TINDENTMATERIAL c
            outer apply(select COUNT(*)num from  TINDENTMATERIALPART indmtl where indmtl.INDENTMATERIALID=c.INDENTMATERIALID) indmtl,
            TINDENT d, MBOM e, MROUTINGVERSIONDETAIL  f

            where 1=1
 
            and a.BOMLEVEL=0
            and a.PRODUCTIONSTAGE=f.STAGE
            and a.MATERIALTYPE=5
            and a.BOMID=b.BOMID
            and b.INDENTDETAILID=c.INDENTDETAILID
            and c.TYPEOFDATA=0
            and a.ITEMID=c.ITEMID
            and a.SKUID=c.skuid
            and b.INDENTID=d.INDENTID
            and a.BOMID=e.BOMID
            and b.ROUTINGDETAILID=f.ROUTINGDETAILID
            and f.ROUTINGDETAILId<>-1
            and c.INDENTDETAILID=:indentdetailid
";

                    Query = Query.Replace(":productionstage", "10");
                    // The detail's planned quantity is written into the text as the multiplier for
                    // NUMBERREQUIRED.
                    Query = Query.Replace(":quantity", Indent.IndentDetailArray[i].PlannedQuantity.ToString());
                    // Restricts the SELECT to material rows of this single indent detail. Each
                    // loop pass therefore handles one detail.
                    Query = Query.Replace(":indentdetailid", Indent.IndentDetailArray[i].Id.ToString());
                    Generic.ExceuteQuery(Query, LoginDTO, null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region IndentPlanSheet
        /// <summary>
        /// Fetches one page of plan sheet rows, starting at FirstNumber and up to MaxResult rows,
        /// filtered by CriteriaDTO. It returns them as JSON through SerializeJosn. The assignments
        /// in finally run after the return value is taken, so clearing Json there does not change
        /// what the caller receives.
        /// </summary>
        public string GetPlanSheet(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            List<IndentPlanSheetDTO> IndentPlanSheetDTOs = null;
            IIndentDAL IndentDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            string Json = "";
            try
            {
                IndentDAL = new TalraVia.CustomCode.Indent.IndentDAL();
                IndentPlanSheetDTOs = IndentDAL.GetPlanSheet(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                Json = CommonFunctionFrameDAL.SerializeJosn(IndentPlanSheetDTOs);
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                IndentPlanSheetDTOs = null;
                IndentDAL = null;
                CommonFunctionFrameDAL = null;
                Json = null;
            }
        }
        /// <summary>
        /// Same flow as GetPlanSheet, but reads the view form of the plan sheet as
        /// IndentPlanSheetViewDTO rows.
        /// </summary>
        public string GetPlanSheetView(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            List<IndentPlanSheetViewDTO> IndentPlanSheetDTOs = null;
            IIndentDAL IndentDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            string Json = "";
            try
            {
                IndentDAL = new TalraVia.CustomCode.Indent.IndentDAL();
                IndentPlanSheetDTOs = IndentDAL.GetPlanSheetView(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                Json = CommonFunctionFrameDAL.SerializeJosn(IndentPlanSheetDTOs);
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                IndentPlanSheetDTOs = null;
                IndentDAL = null;
                CommonFunctionFrameDAL = null;
                Json = null;
            }
        }
        /// <summary>
        /// Passes the update list and login straight to the DAL and returns its string unchanged.
        /// No serialisation happens here, and no session is opened in this method.
        /// </summary>
        public string UpdatePlanSheetMMOrIndent(List<IndentPlanSheetUpdateDTO> IndentPlanSheetUpdateDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IIndentDAL IndentDAL = null;
            string Json = null;
            try
            {
                IndentDAL = new TalraVia.CustomCode.Indent.IndentDAL();
                Json = IndentDAL.UpdatePlanSheetMMOrIndent(IndentPlanSheetUpdateDTOs, LoginDTO);
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                IndentDAL = null;
                Json = null;
            }
        }

        #endregion
        /// <summary>
        /// Returns one page of work order numbers from the DAL as JSON, following the same create,
        /// fetch and serialise pattern as the plan sheet reads.
        /// </summary>
        public string GetWorkOrderNoForMM(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            List<WorkOrderLoadDocumentDTO> WorkOrderLoadDocumentDTOs = null;
            IIndentDAL IndentDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            string Json = "";
            try
            {
                IndentDAL = new TalraVia.CustomCode.Indent.IndentDAL();
                WorkOrderLoadDocumentDTOs = IndentDAL.GetWorkOrderNoForMM(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                Json = CommonFunctionFrameDAL.SerializeJosn(WorkOrderLoadDocumentDTOs);
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                WorkOrderLoadDocumentDTOs = null;
                IndentDAL = null;
                CommonFunctionFrameDAL = null;
                Json = null;
            }
        }
        /// <summary>
        /// Reads an indent and returns an MM head DTO, as JSON, prefilled from it. The BIZ
        /// transaction type supplies the store and currency. Party, branch and address fields are
        /// set to -1 or "NONE". Dates, references and the person in charge come from the indent.
        /// </summary>
        public string GetWorkorderLoadForMMCopy(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            #region Local Declaration
            IGenericLazyLoadingFrameDAL GenericNhibernate = null;
            // Created outside the try, so it exists both for deserialising the indent and for the
            // final serialise.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            #endregion
            try
            {
                #region Variabless
                int IndentId = -1;
                int BIZId = -1;
                if (CriteriaDTO != null)
                {
                    // Scans every section and attribute and compares field names
                    // case-insensitively through ToLower. A name that appears twice takes its last
                    // value. A missing name leaves its id at -1, and a non-numeric value throws
                    // here.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "indentid")
                            {
                                IndentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bizid")
                            {
                                BIZId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                #endregion
                #region Read Indent
                // The indent is read through this class's own Get as JSON and then deserialised.
                // The empty IndentDTO created on the next line is replaced straight away.
                string IndnetJson = this.Get(IndentId, LoginDTO);
                IndentDTO IndentDTO = new TalraVia.DTO.Indent.IndentDTO();
                IndentDTO = CommonFunctionFrameDAL.JsonDeserializerString<IndentDTO>(IndnetJson);
                #endregion
                #region Get MMHead
                // A session is opened only from this point. Failures in criteria parsing or in
                // reading the indent happen while GenericNhibernate is still null.
                GenericNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string JsonMMHead = "";

                // Store and Currency of the loaded transaction type are dereferenced below for the
                // head and every line, so both must be present.
                Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType = GenericNhibernate.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(BIZId, LoginDTO, null);

                MMHeadDTO MMHeadDTO = new MMHeadDTO();
                MMHeadDTO.MMHeadNumber = "";
                MMHeadDTO.PartyId = -1;
                MMHeadDTO.PartyName = "NONE";
                MMHeadDTO.ShipToPartyId = -1;
                MMHeadDTO.ShipToPartyName = "NONE";
                MMHeadDTO.PartyBranchId = -1;
                MMHeadDTO.PartyBranchName = "NONE";
                MMHeadDTO.ShipToPartyBranchId = -1;
                MMHeadDTO.ShipToPartyBranchName = "NONE";
                MMHeadDTO.BillToAddressId = -1;
                MMHeadDTO.ShipToAddressId = -1;
                MMHeadDTO.StoreId = BizTransactionType.Store.Id;
                MMHeadDTO.StoreName = BizTransactionType.Store.Name;
                MMHeadDTO.CurrencyId = BizTransactionType.Currency.Id;
                MMHeadDTO.CurrencyCode = BizTransactionType.Currency.Code;
                MMHeadDTO.CurrencyDecimal = BizTransactionType.Currency.CurrencyDecimal;
                MMHeadDTO.MMHeadCurrencyConversion = 1;
                MMHeadDTO.MMHeadDate = IndentDTO.IndentIndentDate;
                MMHeadDTO.MMHeadReferenceNumber = IndentDTO.IndentReferenceNumber;
                MMHeadDTO.MMHeadReferenceDate = IndentDTO.IndentReferenceDate;
                MMHeadDTO.MMHeadPartyReferenceNumber = IndentDTO.IndentReferenceNumber;
                MMHeadDTO.InchargeId = IndentDTO.ReceivedbyId;
                MMHeadDTO.InchargeCode = IndentDTO.ReceivedbyCode;
                MMHeadDTO.InchargeName = IndentDTO.ReceivedbyName;

                // Lines are built in order: for each indent detail, one line for the detail
                // itself, followed by one line per material whose TypeOfData is 0.
                List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
                decimal MMQty = 0;
                // Serial numbers run across both kinds of line. For example, detail 1 gets 1 and
                // its two type-0 materials get 2 and 3; the bump after the inner loop makes the
                // next detail 4. Convert.ToInt16 throws an OverflowException once slno passes
                // 32767.
                int slno = 1;
                for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)
                {
                    MMDetailDTO MMDetailDTO = new MMDetailDTO();
                    MMDetailDTO.ItemId = IndentDTO.IndentDetailArray[i].ItemId;
                    // The item is loaded for every line to supply its stock UOM, code and
                    // description. Both the transaction UOM and the rate UOM are set to the stock
                    // UOM.
                    TalraVia.Poco.Item Item = GenericNhibernate.Get<TalraVia.Poco.Item>(IndentDTO.IndentDetailArray[i].ItemId, LoginDTO, null);
                    MMDetailDTO.TransactionCurrencyId = BizTransactionType.Currency.Id;
                    MMDetailDTO.TransactionCurrencyCode = BizTransactionType.Currency.Code;
                    MMDetailDTO.TransactionCurrencyCurrencyDecimal = BizTransactionType.Currency.CurrencyDecimal;
                    MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                    MMDetailDTO.TransactionRateUOMId = Item.StockUOM.Id;
                    MMDetailDTO.TransactionRateUOMCode = Item.StockUOM.Code;
                    MMDetailDTO.TransactionRateUOMName = Item.StockUOM.Name;
                    MMDetailDTO.TransactionUOMId = Item.StockUOM.Id;
                    MMDetailDTO.TransactionUOMCode = Item.StockUOM.Code;
                    MMDetailDTO.TransactionUOMName = Item.StockUOM.Name;
                    MMDetailDTO.MMDetailSlNo = Convert.ToInt16(slno);
                    MMDetailDTO.SKUId = IndentDTO.IndentDetailArray[i].SKUId;
                    MMDetailDTO.SKUName = IndentDTO.IndentDetailArray[i].SKUName;
                    MMDetailDTO.ItemCode = Item.Code;
                    MMDetailDTO.ItemName = Item.Description;
                    MMDetailDTO.ItemDescription = Item.Description;
                    MMDetailDTO.MMDetailProductDescription = Item.Description;
                    // The detail line's quantity is the indent detail's planned quantity. Because
                    // the rate is 1, the basic, gross, net and cost values all equal that
                    // quantity.
                    MMDetailDTO.MMDetailActualQuantity = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailGoodQuantity = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailTransactionActualQuantity = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailTransactionQuantity = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailRate = 1;
                    MMDetailDTO.MMDetailRateFC = 1;
                    MMDetailDTO.MMDetailItemBasicValue = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailItemBasicValueFC = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailItemGrossValue = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailItemGrossValueFC = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailItemNetValue = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailItemNetValueFC = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    MMDetailDTO.MMDetailItemNetCost = IndentDTO.IndentDetailArray[i].IndentDetailPlannedQuantity;
                    // Detail lines get stock post type 2, and material lines below get type 1.
                    // These are the only two values this method sets.
                    MMDetailDTO.MMDetailStockPostType = 2;
                    MMDetailDTO.ItemMaterialAccountId = -1;
                    MMDetailDTO.PreviousDocumentId = -1;
                    MMDetailDTO.PreviousDocumentNumber = "";
                    // MMQty adds up detail planned quantities and material final quantities
                    // together. For example, planned 10 plus materials of 4 and 6 gives 20.
                    MMQty = MMQty + Convert.ToDecimal(MMDetailDTO.MMDetailActualQuantity);
                    MMDetailDTOs.Add(MMDetailDTO);

                    #region Loop Child
                    for (int j = 0; j < IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                    {
                        // Only materials with TypeOfData 0 become lines. Other material rows are
                        // skipped and add nothing to slno or MMQty.
                        if (IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialTypeOfData == 0)
                        {
                            slno = slno + 1;
                            MMDetailDTO MMDetailDTO1 = new MMDetailDTO();
                            MMDetailDTO1.ItemId = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].ItemId;
                            TalraVia.Poco.Item Item1 = GenericNhibernate.Get<TalraVia.Poco.Item>(IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].ItemId, LoginDTO, null);
                            MMDetailDTO1.TransactionCurrencyId = BizTransactionType.Currency.Id;
                            MMDetailDTO1.TransactionCurrencyCode = BizTransactionType.Currency.Code;
                            MMDetailDTO1.TransactionCurrencyCurrencyDecimal = BizTransactionType.Currency.CurrencyDecimal;
                            MMDetailDTO1.MMDetailTransactionCurrencyConversion = 1;
                            MMDetailDTO1.MMDetailSlNo = Convert.ToInt16(slno);
                            MMDetailDTO1.TransactionRateUOMId = Item1.StockUOM.Id;
                            MMDetailDTO1.TransactionRateUOMCode = Item1.StockUOM.Code;
                            MMDetailDTO1.TransactionRateUOMName = Item1.StockUOM.Name;
                            MMDetailDTO1.TransactionUOMId = Item1.StockUOM.Id;
                            MMDetailDTO1.TransactionUOMCode = Item1.StockUOM.Code;
                            MMDetailDTO1.TransactionUOMName = Item1.StockUOM.Name;
                            MMDetailDTO1.SKUId = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].SKUId;
                            MMDetailDTO1.SKUName = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].SKUName;
                            MMDetailDTO1.ItemCode = Item1.Code;
                            MMDetailDTO1.ItemName = Item1.Description;
                            MMDetailDTO1.ItemDescription = Item1.Description;
                            MMDetailDTO1.MMDetailProductDescription = Item1.Description;
                            // A material line's quantity comes from the material's final quantity,
                            // not from the detail's planned quantity. Its values again equal its
                            // quantity because the rate is 1.
                            MMDetailDTO1.MMDetailActualQuantity = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailGoodQuantity = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailTransactionActualQuantity = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailTransactionQuantity = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailRate = 1;
                            MMDetailDTO1.MMDetailRateFC = 1;
                            MMDetailDTO1.MMDetailItemBasicValue = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailItemBasicValueFC = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailItemGrossValue = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailItemGrossValueFC = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailItemNetValue = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailItemNetValueFC = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailItemNetCost = IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialFinalQuantity;
                            MMDetailDTO1.MMDetailStockPostType = 1;
                            MMDetailDTO1.ItemMaterialAccountId = -1;
                            MMDetailDTO1.PreviousDocumentId = -1;
                            MMDetailDTO1.PreviousDocumentNumber = "";
                            MMQty = MMQty + Convert.ToDecimal(MMDetailDTO1.MMDetailActualQuantity);
                            MMDetailDTOs.Add(MMDetailDTO1);
                        }
                    }
                    #endregion

                    slno = slno + 1;
                }
                MMHeadDTO.MMDetailArray = MMDetailDTOs;
                // Every head total is the same summed quantity converted to double, which matches
                // the per-line values because every line has a rate of 1.
                MMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(MMQty);
                MMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(MMQty);
                MMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(MMQty);
                MMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(MMQty);
                MMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(MMQty);
                MMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(MMQty);
                MMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(MMQty);


                JsonMMHead = CommonFunctionFrameDAL.SerializeJson(MMHeadDTO);
                #endregion
                // Nothing is written in this method. The commit closes the read session opened
                // above before the JSON is returned.
                GenericNhibernate.Commit();
                return JsonMMHead;
            }
            catch (Exception ex)
            {
                // Rollback runs only if the session was created. An error raised before the
                // session was opened just propagates.
                if (GenericNhibernate != null)
                {
                    GenericNhibernate.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericNhibernate = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// When Count is false, returns one page of posted indent detail rows as JSON. When Count
        /// is true, it calls the DAL in count mode and returns the first row's NumberOfRecords as a
        /// plain number string. An empty list in count mode throws an ArgumentOutOfRangeException
        /// at index 0.
        /// </summary>
        public string GetPostedIndentDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Json = "";
                if (!Count)
                {
                    List<PostedIndentDetailReportDTO> records = IndentDAL.GetPostedIndentDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CommonFunctionFrameDAL.SerializeJson(records);
                }
                else
                {
                    List<PostedIndentDetailReportDTO> records1 = IndentDAL.GetPostedIndentDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = records1[0].NumberOfRecords.ToString();
                }
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Same count-or-page pattern as GetPostedIndentDetailReport, applied to resource schedule
        /// rows. In count mode the DAL must return at least one row.
        /// </summary>
        public string GetResourceScheduleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Json = "";
                if (!Count)
                {
                    List<ResourceScheduleReportDTO> records = IndentDAL.GetResourceScheduleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CommonFunctionFrameDAL.SerializeJson(records);
                }
                else
                {
                    List<ResourceScheduleReportDTO> records1 = IndentDAL.GetResourceScheduleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = records1[0].NumberOfRecords.ToString();
                }
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Same count-or-page pattern again, applied to the combined indent-wise work order report
        /// with SC details. In count mode it returns the first row's NumberOfRecords.
        /// </summary>
        public string GetCombindIndentWiseWOWithSCDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Json = "";
                if (!Count)
                {
                    List<CombindIndentWiseWOWithSCDetailReportDTO> records = IndentDAL.GetCombindIndentWiseWOWithSCDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CommonFunctionFrameDAL.SerializeJson(records);
                }
                else
                {
                    List<CombindIndentWiseWOWithSCDetailReportDTO> records1 = IndentDAL.GetCombindIndentWiseWOWithSCDetailReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = records1[0].NumberOfRecords.ToString();
                }
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

    }
}
