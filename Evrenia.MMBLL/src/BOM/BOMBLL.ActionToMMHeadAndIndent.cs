/*
 * Builds material-management documents from a bill-of-materials explosion for one product, party
 * and as-on date, then reports any explosion errors through a CSV log and a mail. The inputs
 * arrive as named criteria fields. When a document id is given, the tax type and account are read
 * and the BOM is checked to be available and expanded. The Bom2Action procedure fills a temp
 * table, and its rows are split by document type into three header lists, one for each nature
 * found on the party's MRP party type. Each list is deduplicated, totalled and saved on one shared
 * session. The procedure then runs again into an error table, and a failure before that point
 * rolls back the current session and is rethrown.
 */
using System;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL;
using System.Collections.Generic;
using System.Data;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.MMHead;
using Evrenia.MMBLL.MMHead;
using TalraVia.DTO.MMHead;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using TalraVia.DTO;
using Evrenia.AccountsDAL.DTO.PartyOU;
using TalraVia.DTO.MRPPartyType;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using System.Linq;
using Evrenia.AccountsDAL.DTO.PartyBranch;
using Evrenia.FrameworkDAL.DTO.Mail;
using Evrenia.FrameworkDAL.MailDAL.DirectMethodDAL;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.BOM
{
    /// <summary>
    /// Business Logic layer for management of BOM.
    /// ExtExcluded:Class
    /// </summary>
    public partial class BOMBLL : IBOMBLL
    {
        /// <summary>
        /// Bom Action to mmhead entry
        /// </summary>
        /// <param name="BillPassingAsyncDTO"></param>
        /// <returns></returns>
        public bool BOMActionToMMheadAndIndent(BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            // Supplies epoch conversion, named-parameter substitution, config reading, CSV writing
            // and mail sending for the steps below; the finally block clears it.
            ICommonFunctionFrameDAL commonFunctionDAO = new CommonFunctionFrameDAL();
            // Used only for the two CREATE TABLE statements, which run outside the NHibernate
            // sessions held in server.
            ApplicationConnection appConnection = new ApplicationConnection();
            // Stays null until the BOM check or the main pass opens a session, so the catch block
            // tests it before calling Rollback.
            IGenericLazyLoadingFrameDAL server = null;
            // Created up front so the catch block still has a LoginDTO for the failure mail if
            // reading the request throws before the real one is assigned.
            LoginDTO loginDTO = new LoginDTO();
            try
            {
                // The new instance is replaced at once by the request's criteria; a null criteria
                // object skips parameter parsing and leaves every id at its default.
                CriteriaDTO criteriaDTO = new CriteriaDTO();
                criteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                // The request's login drives every query, session, save and mail below, including
                // the working OU, period and user.
                loginDTO = BillPassingAsyncDTO.LoginDTO;
                #region Variable

                // -1 marks a value that was not supplied. documentId and documentDetailId are
                // tested against it later, and the other ids pass unchanged into queries and DTOs.
                int productId = -1, documentDetailId = -1, partyId = -1, allocationId = -1, documentId = -1, taxTransactionTypeId = -1, accountId = -1 ;
                // Stays 0 when no orderqty field is sent; the value goes to Bom2Action in both
                // passes and to the project plan update.
                decimal orderQty = 0;
                // Stays empty when no asondate field is sent; otherwise it holds the yyyy/MM/dd
                // text used in the BOM range query and both procedure calls.
                string asOnDate = string.Empty;
                #endregion

                #region Parameters

                // With null criteria, every id stays -1, so the existence check is skipped and
                // Bom2Action receives the defaults.
                if (criteriaDTO != null)
                {
                    // Only the first section is read. An empty section list throws
                    // ArgumentOutOfRangeException here, and the outer catch turns it into
                    // rollback, failure mail and rethrow.
                    for (int i = 0; i < criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // Names are compared after ToLower, so "AsOnDate" and "asondate" both
                        // match. The loop does not stop on a match, so a name sent twice takes its
                        // later value. A null FieldName throws here.
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "asondate")
                        {
                            // The field value is parsed as a 64-bit epoch number, turned into a
                            // date by FromEpoch and formatted as yyyy/MM/dd. That same text is
                            // later compared with FROMDATE and TODATE and passed to Bom2Action.
                            asOnDate = commonFunctionDAO.FromEpoch((Convert.ToInt64(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue))).ToString("yyyy/MM/dd");
                        }
                        // Convert.ToInt32 throws FormatException for non-numeric text and
                        // OverflowException for values beyond int range; either ends in the outer
                        // catch.
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "productid")
                        { productId = Convert.ToInt32(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue); }
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "allocationid")
                        { allocationId = Convert.ToInt32(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue); }
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentid")
                        { documentId = Convert.ToInt32(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue); }
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                        { partyId = Convert.ToInt32(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue); }
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentdetailid")
                        { documentDetailId = Convert.ToInt32(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue); }
                        // Parsed as decimal so fractional order quantities keep their precision on
                        // the way to the procedure and the plan update.
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "orderqty")
                        { orderQty = Convert.ToDecimal(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue); }
                    }
                }

                #endregion

                #region BOM existance check
                // The check, including the tax type and account lookups, runs only when a document
                // id was supplied. Otherwise taxTransactionTypeId and accountId stay -1 on every
                // generated header and line.
                if (documentId != -1)
                {
                    // This session serves only the check. It is committed before the reference is
                    // replaced by the main session.
                    server = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);

                    // When no TMMHEAD row matches, the tax type stays -1; with several rows, only
                    // the first is used. Every generated header later carries this value as both
                    // its tax type and its duty type.
                    string getTaxTransType = "select TAXTRANSACTIONTYPEID as Id from TMMHEAD where DOCUMENTID=" + documentId + "";
                    List<MMHeadPicklistDTO> dtxTaxTransType = server.ExceuteSelectQuery<MMHeadPicklistDTO>(getTaxTransType, loginDTO, -1, -1, null);
                    if (dtxTaxTransType.Count > 0)
                    {
                        taxTransactionTypeId = dtxTaxTransType[0].Id;
                    }
                    

                    // The account comes from the detail row named by documentDetailId, not from
                    // documentId. It is copied onto every generated detail line in all three
                    // document kinds.
                    string getAccountId = "select ACCOUNTID as MMHeadPicklistId from TMMDETAIL where DOCUMENTDETAILID=" + documentDetailId + "";
                    List<MMHeadPicklistDTO> dtxgeAccountId = server.ExceuteSelectQuery<MMHeadPicklistDTO>(getAccountId, loginDTO, -1, -1, null);
                    if (dtxgeAccountId.Count > 0)
                    {
                        accountId = dtxgeAccountId[0].MMHeadPicklistId;
                    }

                    // A BOM qualifies when its link detail type equals the fixed id, it links to
                    // the given detail, its FROMDATE to TODATE range includes the as-on date at
                    // both ends, and it produces the given product.
                    string selectBOMQuery = "select a.BOMTYPE as BOMType from MBOM a where 1=1 and a.LINKDETAILTYPEID=-1899997854 and a.LINKDETAILID=" + documentDetailId + " and a.FROMDATE<='" + asOnDate + "' and a.TODATE>='" + asOnDate + "' and a.PRODUCTIONITEMID=" + productId + "";
                    List<BOMDTO> DtxbomType = server.ExceuteSelectQuery<BOMDTO>(selectBOMQuery, loginDTO, -1, -1, null);
                    if (DtxbomType.Count > 0)
                    {
                        // Only the first matching row is inspected. A BOMType of 0 stops the run,
                        // while any other type lets it continue.
                        if (DtxbomType[0].BOMType == 0)
                        {
                            throw new MethodNotAllowedException("Bom Not Expanded for selected item.Cannot proceed further");
                        }
                    }
                    else if (DtxbomType.Count == 0)
                    {
                        // Reached when no BOM matches the detail, product and date. The exception
                        // goes to the outer catch, which rolls back this check session because
                        // server still refers to it.
                        throw new MethodNotAllowedException("BOM Not available for selected item or selected date.Please check BOM.");
                    }
                    // Commit closes the check. The reference is overwritten next, so the outer
                    // catch can only roll back sessions opened after this point.
                    server.Commit();
                }
                #endregion

                // The temp table is created and read through this session, and the headers and the
                // plan update also go through it, up to the commit in the plan-update region.
                server = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                // Holds the success rows from Bom2Action. Its count later decides whether
                // documents, the plan update and the success mail happen at all.
                IList<BOMActionSuccessDTO> resultBOMActionSuccessDTO = new List<BOMActionSuccessDTO>();
                // Holds the error rows from the second procedure pass; it is filled only inside
                // the best-effort block near the end.
                IList<BOMActionErrorDTO> resultBOMActionEeorDTOList = new List<BOMActionErrorDTO>();
                // One header list per nature: nature 9 collects document type 0 rows, nature 10
                // collects type 2 rows, and nature 3 collects type 1 rows, matching the region
                // labels below.
                IList<MMHeadDTO> MMHeadMMHeadDTOs = new List<MMHeadDTO>();
                IList<MMHeadDTO> MMHeadMMHeadDTOs1 = new List<MMHeadDTO>();
                IList<MMHeadDTO> MMHeadMMHeadDTOs2 = new List<MMHeadDTO>();

                #region Procedure 1
                try
                {
                    // The permanent table gives #BOMSUC its column layout. Any exception is
                    // swallowed, including the one raised when the table already exists, so the
                    // first run creates it and later runs reuse it. Its columns must line up with
                    // Bom2Action's result set because INSERT ... EXEC maps columns by position.
                    appConnection.Executequery("Create table BOMPROCEDURESUCCESS (actiontype int ,  headitemid int , headmakeorbuy int ,headlocationtype int , headitemcode varchar(40),headitemname varchar(100), headrequiredqty numeric(18,4),headbomlevel varchar(1000),headlevelcode  varchar(1000),documenttype int, makeorbuy int, defaultlocationtype int , headeritemid int , foritemid int ,  itemid int ,itemcode varchar(40),itemname varchar(100),requiredqty numeric(18,4),bomlevel int,levelcode varchar(1000))", loginDTO);
                }
                catch (Exception)
                {
                }
                try
                {
                    // Same pattern for the error layout read in the final region. A failure here
                    // is also swallowed, and it surfaces only when that region tries to copy the
                    // table.
                    appConnection.Executequery(" create table  BOMPROCEDUREERROR   (error VARCHAR(1000),foritemid int ,foritemcode varchar(40),foritemname varchar(100),RequiredQty numeric(18,4),bomlevel int,levelcode varchar(1000),itemid int,    itemcode varchar(40),    itemname varchar(100))", loginDTO);
                }
                catch (Exception)
                {
                }

                // SELECT INTO with the always-false condition 1<>1 copies the column definitions
                // without any rows, giving each run an empty local temp table.
                string bomSuccessQuery = "select * into #BOMSUC  from  BOMPROCEDURESUCCESS where 1<>1 \r\n";
                server.ExceuteQuery(bomSuccessQuery, loginDTO, null);

                // The procedure's result set is captured straight into the temp table. The date
                // placeholder is written inside quotes, while the three numeric placeholders are
                // not.
                string bomSuccessInsertQuery = "INSERT INTO #BOMSUC exec Bom2Action :productid, ':asondate', :documentdetailid,:orderqty  \r\n";
                // Declared outside the try so every nature branch can read them. Each lookup
                // overwrites storeId, so a header takes its store from the most recent lookup that
                // found a row, even one made for a different nature.
                int bizTransactionTypeId = -1, bizTransactionClassId = -1, partyBranchId = -1, fixedAccountId = -1, storeId = -1;
                // Filled only by the nature 10 lookup and applied to sale invoice headers; both
                // stay -1 when no transaction type row is found.
                int bizTransactionTypeId1 = -1, bizTransactionClassId1 = -1;
                // Filled only by the nature 3 lookup and applied to purchase indent headers.
                int bizTransactionTypeId2 = -1, bizTransactionClassId2 = -1;
                try
                {
                    // Names and values are paired by position, so the two arrays must keep the
                    // same order and length.
                    string[] para = new string[4] { "productid", "asondate", "documentdetailid", "orderqty" };
                    object[] pvalue = new object[4] { productId, asOnDate, documentDetailId, orderQty };
                    // ChangedByNamedParam returns the text that is executed next, built from the
                    // template and the four name/value pairs.
                    bomSuccessInsertQuery = commonFunctionDAO.ChangedByNamedParam(bomSuccessInsertQuery, para, pvalue);
                    server.ExceuteQuery(bomSuccessInsertQuery, loginDTO, null);

                    #region BOM Action Result
                    // The aliases map the temp table's lower-case columns onto BOMActionSuccessDTO
                    // property names; a renamed column would leave the matching property unset.
                    string SelectBOMSUCQuery = "select \r\n             actiontype as ActionType,\r\n             headitemid as HeadItemId,\r\n             headmakeorbuy as HeadMakeOrBuy,\r\n             headlocationtype as HeadLocationType,\r\n             headitemcode as HeadItemCode,\r\n             headitemname as HeadItemName,\r\n             headrequiredqty as HeadRequiredQty,\r\n             headbomlevel as HeadBomLevel,\r\n             headlevelcode as HeadLevelCode,\r\n             documenttype as DocumentType,\r\n             makeorbuy as MakeOrBuy,\r\n             defaultlocationtype as DefaultLocationType,\r\n             headeritemid as HeaderItemId,\r\n             foritemid as ForItemId,\r\n             itemid as ItemId,\r\n             itemcode as ItemCode,\r\n             itemname as ItemName,\r\n             requiredqty as RequiredQty,\r\n             bomlevel as BomLevel,\r\n             levelcode as LevelCode\r\n             FROM \r\n             #BOMSUC\r\n";
                    // Read through the same-session variant because a local temp table such as
                    // #BOMSUC exists only on the connection that created it.
                    resultBOMActionSuccessDTO = server.ExceuteSelectQuerySameSession<BOMActionSuccessDTO>(SelectBOMSUCQuery, loginDTO, -1, -1, null);
                    #endregion


                    // When the procedure returns nothing, no documents are built, and the plan
                    // update and success mail below are skipped too.
                    if (resultBOMActionSuccessDTO.Count > 0)
                    {
                        // Party settings are read for the login's working OU. Only the first row
                        // is used, supplying both the MRP party type and the branch.
                        string partyOU = "select MRPPARTYTYPEID as MRPPartyTypeId,PARTYBRANCHID as PartyBranchId from MPARTYACCOUNTOU where OUID=" + loginDTO.WorkOUId + " and PARTYID=" + partyId + "";
                        List<PartyOUDTO> dtxPartyOU = server.ExceuteSelectQuery<PartyOUDTO>(partyOU, loginDTO, -1, -1, null);
                        if (dtxPartyOU.Count > 0)
                        {
                            // -1 means no MRP party type is linked for this party and OU, so the
                            // run stops before any document is built.
                            if (dtxPartyOU[0].MRPPartyTypeId == -1)
                            {
                                throw new MethodNotAllowedException("Please link mrp party type in party master and party ou master");
                            }
                            // Each detail row pairs a nature with a business transaction. The loop
                            // below builds documents for natures 9, 10 and 3 only; rows with any
                            // other nature are passed over.
                            string partyOUDetail = "select NATURE as MRPPartyTypeDetailNature,BIZTRANSACTIONID as BIZTransactionId from MMRPPARTYTYPEDETAIL where MRPPARTYTYPEID=" + dtxPartyOU[0].MRPPartyTypeId + "";
                            // The branch becomes both the billing branch and the ship-to branch on
                            // every header built below.
                            partyBranchId = dtxPartyOU[0].PartyBranchId;
                            List<MRPPartyTypeDetailDTO> dtxPartyOUDetail = server.ExceuteSelectQuery<MRPPartyTypeDetailDTO>(partyOUDetail, loginDTO, -1, -1, null);
                            if (dtxPartyOUDetail.Count > 0)
                            {
                                for (int i = 0; i < dtxPartyOUDetail.Count; i++)
                                {
                                    #region SaleOrder
                                    // Nature 9 builds headers from document type 0 rows, using the
                                    // first id pair, and collects them in the first list.
                                    if (dtxPartyOUDetail[i].MRPPartyTypeDetailNature == 9)
                                    {
                                        // The transaction type is resolved for the working OU and
                                        // period. When no row is found, the ids keep their earlier
                                        // values, which start at -1.
                                        string BIZTransactionTypes = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId,FIXEDACCOUNTID as FixedAccountId,STOREID as StoreId, BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId from MBIZTRANSACTIONTYPE where BIZTRANSACTIONID=" + dtxPartyOUDetail[i].BIZTransactionId + " and OUID=" + loginDTO.WorkOUId + " and PERIODID=" + loginDTO.WorkPeriodId + "";
                                        List<BIZTransactionTypeDTO> dtxBIZTransactionType = server.ExceuteSelectQuery<BIZTransactionTypeDTO>(BIZTransactionTypes, loginDTO, -1, -1, null);
                                        if (dtxBIZTransactionType.Count > 0)
                                        {
                                            bizTransactionTypeId = dtxBIZTransactionType[0].BIZTransactionTypeId;
                                            bizTransactionClassId = dtxBIZTransactionType[0].BIZTransactionTypeClassId;
                                            fixedAccountId = dtxBIZTransactionType[0].FixedAccountId;
                                            storeId = dtxBIZTransactionType[0].StoreId;
                                        }


                                        // Both groupings key on the head item, so one row is kept
                                        // per head item and every head gets its own document. For
                                        // example, heads A, A, B with items x, y, x first give
                                        // A(x) and B(x), so two documents are built.
                                        List<BOMActionSuccessDTO> resultBOMActionSuccessList = resultBOMActionSuccessDTO
                                          .GroupBy(Current => new { Current.HeadItemId })
                                          .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                        // The second grouping uses the same key as the first, so
                                        // it leaves the list unchanged.
                                        resultBOMActionSuccessList = resultBOMActionSuccessList
                                         .GroupBy(Current => new { Current.HeadItemId })
                                         .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                        // One candidate header per distinct head item. A candidate
                                        // is kept only if at least one of its matching lines has a
                                        // non-zero quantity.
                                        for (int j = 0; j < resultBOMActionSuccessList.Count; j++)
                                        {
                                            MMHeadDTO MMHeadMMHeadDTO = new MMHeadDTO();
                                            MMHeadMMHeadDTO.OUId = loginDTO.WorkOUId;
                                            MMHeadMMHeadDTO.MMHeadPeriodId = loginDTO.WorkPeriodId;
                                            // Formatting the date as text and parsing it back
                                            // drops the time, so all three dates hold today's date
                                            // at midnight.
                                            MMHeadMMHeadDTO.MMHeadDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            // The party is both the billing party and the ship-to
                                            // party.
                                            MMHeadMMHeadDTO.PartyId = partyId;
                                            MMHeadMMHeadDTO.TaxTransactionTypeId = taxTransactionTypeId;
                                            MMHeadMMHeadDTO.DutyTransactionTypeId = taxTransactionTypeId;

                                            MMHeadMMHeadDTO.ShipToPartyId = partyId;
                                            MMHeadMMHeadDTO.PartyBranchId = partyBranchId;
                                            MMHeadMMHeadDTO.ShipToPartyBranchId = partyBranchId;
                                            // The logged-in user is recorded as the person in
                                            // charge.
                                            MMHeadMMHeadDTO.InchargeId = loginDTO.UserId;
                                            MMHeadMMHeadDTO.StoreId = storeId;
                                            // Reference numbers start empty.
                                            MMHeadMMHeadDTO.MMHeadPartyReferenceNumber = "";
                                            MMHeadMMHeadDTO.MMHeadReferenceNumber = "";
                                            // The same store serves as both store and from-store.
                                            MMHeadMMHeadDTO.FromStoreId = storeId;
                                            MMHeadMMHeadDTO.AllocationId = allocationId;
                                            decimal totalQty = 0;
                                            int slNo = 1;
                                            int emptyFlag = 1;
                                            for (int k = 0; k < resultBOMActionSuccessDTO.Count; k++)
                                            {
                                                // Rows are matched by their HeaderItemId against the
                                                // HeadItemId of the group's first row. Rows with
                                                // another document type are left to the other nature
                                                // branches.
                                                if (resultBOMActionSuccessDTO[k].DocumentType == 0 && resultBOMActionSuccessList[j].HeadItemId == resultBOMActionSuccessDTO[k].HeaderItemId)
                                                {

                                                    // These header fields are set only when a row
                                                    // matches, so a header that never matches keeps the
                                                    // DTO defaults. Remarks end up holding the head item
                                                    // name from the last matching row.
                                                    MMHeadMMHeadDTO.BizTransactionTypeId = bizTransactionTypeId;
                                                    MMHeadMMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = bizTransactionClassId;
                                                    MMHeadMMHeadDTO.MMHeadRemarks = resultBOMActionSuccessDTO[k].HeadItemName;

                                                    MMDetailDTO MMHeadMMDetailDTO = new MMDetailDTO();
                                                    MMHeadMMDetailDTO.ItemId = resultBOMActionSuccessDTO[k].ItemId;
                                                    MMHeadMMDetailDTO.ItemCode = resultBOMActionSuccessDTO[k].ItemCode;
                                                    MMHeadMMDetailDTO.ItemName = resultBOMActionSuccessDTO[k].ItemName;
                                                    MMHeadMMDetailDTO.MMDetailProductDescription = resultBOMActionSuccessDTO[k].ItemName;

                                                    MMHeadMMDetailDTO.AllocationId = allocationId;
                                                    // RequiredQty becomes the actual, good and
                                                    // transaction quantity alike.
                                                    MMHeadMMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.AccountId = accountId;
                                                    MMHeadMMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    // With the rate fixed at 1, each value field equals
                                                    // the quantity: a line of 2.5 units gets a basic,
                                                    // gross and net value of 2.5 in both plain and FC
                                                    // fields.
                                                    MMHeadMMDetailDTO.MMDetailRate = 1;
                                                    MMHeadMMDetailDTO.MMDetailRateFC = 1;
                                                    // The running total is kept in decimal. Zero lines
                                                    // add nothing, so it equals the sum of kept lines
                                                    // until the save region recomputes it after
                                                    // deduplication.
                                                    totalQty = totalQty + Convert.ToDecimal(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemBasicValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemGrossValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemGrossValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemNetValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemNetValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);

                                               

                                                    if (resultBOMActionSuccessDTO[k].RequiredQty != 0)
                                                    {
                                                        // Convert.ToInt16 throws OverflowException once a
                                                        // header passes 32767 kept lines.
                                                        MMHeadMMDetailDTO.MMDetailSlNo =Convert.ToInt16(slNo);

                                                        emptyFlag = 0;

                                                        slNo++;
                                                        MMHeadMMHeadDTO.MMDetailArray.Add(MMHeadMMDetailDTO);
                                                    }

                                                }
                                            }
                                            // The header totals copy the quantity total, which
                                            // matches the line values under the unit rate.
                                            MMHeadMMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(totalQty);
                                            // emptyFlag drops to 0 on the first kept line. Headers
                                            // whose lines were all zero, or that had no matches of
                                            // this document type, are discarded.
                                            if (emptyFlag == 0)
                                            {
                                                MMHeadMMHeadDTOs.Add(MMHeadMMHeadDTO);
                                            }
                                        }

                                    }
                                    #endregion

                                    #region Sale Inovice
                                    else if (dtxPartyOUDetail[i].MRPPartyTypeDetailNature == 10)
                                    {
                                        // Nature 10 runs the same lookup and stores its ids in the
                                        // second pair. It also overwrites storeId, which later
                                        // headers from any branch pick up.
                                        string BIZTransactionTypes = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId,FIXEDACCOUNTID as FixedAccountId,STOREID as StoreId,BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId from MBIZTRANSACTIONTYPE where BIZTRANSACTIONID=" + dtxPartyOUDetail[i].BIZTransactionId + " and OUID=" + loginDTO.WorkOUId + " and PERIODID=" + loginDTO.WorkPeriodId + "";
                                        List<BIZTransactionTypeDTO> dtxBIZTransactionType = server.ExceuteSelectQuery<BIZTransactionTypeDTO>(BIZTransactionTypes, loginDTO, -1, -1, null);
                                        if (dtxBIZTransactionType.Count > 0)
                                        {
                                            bizTransactionTypeId1 = dtxBIZTransactionType[0].BIZTransactionTypeId;
                                            bizTransactionClassId1 = dtxBIZTransactionType[0].BIZTransactionTypeClassId;
                                            fixedAccountId = dtxBIZTransactionType[0].FixedAccountId;
                                            storeId = dtxBIZTransactionType[0].StoreId;
                                        }
                                        // The grouping and one-header-per-head-item rule are the
                                        // same as in the nature 9 branch.
                                        List<BOMActionSuccessDTO> resultBOMActionSuccessList = resultBOMActionSuccessDTO
                                          .GroupBy(Current => new { Current.HeadItemId })
                                          .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                        resultBOMActionSuccessList = resultBOMActionSuccessList
                                         .GroupBy(Current => new { Current.HeadItemId })
                                         .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                        for (int j = 0; j < resultBOMActionSuccessList.Count; j++)
                                        {
                                            // The header fields are filled as in the nature 9
                                            // branch. Its dates are again today's date at
                                            // midnight.
                                            MMHeadDTO MMHeadMMHeadDTO = new MMHeadDTO();
                                            MMHeadMMHeadDTO.OUId = loginDTO.WorkOUId;
                                            MMHeadMMHeadDTO.MMHeadPeriodId = loginDTO.WorkPeriodId;
                                            MMHeadMMHeadDTO.PartyId = partyId;
                                            MMHeadMMHeadDTO.ShipToPartyId = partyId;
                                            MMHeadMMHeadDTO.TaxTransactionTypeId = taxTransactionTypeId;
                                            MMHeadMMHeadDTO.DutyTransactionTypeId = taxTransactionTypeId;
                                            MMHeadMMHeadDTO.PartyBranchId = partyBranchId;
                                            MMHeadMMHeadDTO.ShipToPartyBranchId = partyBranchId;
                                            MMHeadMMHeadDTO.InchargeId = loginDTO.UserId;
                                            MMHeadMMHeadDTO.MMHeadDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.StoreId = storeId;
                                            MMHeadMMHeadDTO.MMHeadPartyReferenceNumber = "";
                                            MMHeadMMHeadDTO.MMHeadReferenceNumber = "";
                                            MMHeadMMHeadDTO.FromStoreId = storeId;
                                            MMHeadMMHeadDTO.AllocationId = allocationId;
                                            decimal totalQty = 0;
                                            int slNo = 1;
                                            int emptyFlag = 1;
                                            for (int k = 0; k < resultBOMActionSuccessDTO.Count; k++)
                                            {
                                                // This branch takes document type 2 rows only,
                                                // matched on HeaderItemId as before.
                                                if (resultBOMActionSuccessDTO[k].DocumentType == 2 && resultBOMActionSuccessList[j].HeadItemId == resultBOMActionSuccessDTO[k].HeaderItemId)
                                                {

                                                    // The header takes the nature 10 transaction type
                                                    // and class, which stay -1 when that lookup found
                                                    // nothing.
                                                    MMHeadMMHeadDTO.BizTransactionTypeId = bizTransactionTypeId1;
                                                    MMHeadMMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = bizTransactionClassId1;
                                                    MMHeadMMHeadDTO.MMHeadRemarks = resultBOMActionSuccessDTO[k].HeadItemName;

                                                    MMDetailDTO MMHeadMMDetailDTO = new MMDetailDTO();
                                                    MMHeadMMDetailDTO.ItemId = resultBOMActionSuccessDTO[k].ItemId;
                                                    MMHeadMMDetailDTO.ItemCode = resultBOMActionSuccessDTO[k].ItemCode;
                                                    MMHeadMMDetailDTO.ItemName = resultBOMActionSuccessDTO[k].ItemName;
                                                    MMHeadMMDetailDTO.MMDetailProductDescription = resultBOMActionSuccessDTO[k].ItemName;

                                                    MMHeadMMDetailDTO.AllocationId = allocationId;
                                                    MMHeadMMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.AccountId = accountId;
                                                    // Quantities and values are all set to RequiredQty
                                                    // under the unit rate, as in the nature 9 branch.
                                                    MMHeadMMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailRate = 1;
                                                    MMHeadMMDetailDTO.MMDetailRateFC = 1;
                                                    totalQty = totalQty + Convert.ToDecimal(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemBasicValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemGrossValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemGrossValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemNetValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemNetValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);

                                               

                                                    // Zero lines are skipped, and slNo advances only for
                                                    // kept ones, as above.
                                                    if (resultBOMActionSuccessDTO[k].RequiredQty != 0)
                                                    {
                                                        MMHeadMMDetailDTO.MMDetailSlNo = Convert.ToInt16(slNo);

                                                        emptyFlag = 0;

                                                        slNo++;
                                                        MMHeadMMHeadDTO.MMDetailArray.Add(MMHeadMMDetailDTO);
                                                    }

                                                }
                                            }
                                            MMHeadMMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(totalQty);
                                            // Only headers with at least one kept line go into the
                                            // second list.
                                            if(emptyFlag==0)
                                                {
                                            MMHeadMMHeadDTOs1.Add(MMHeadMMHeadDTO);
                                            }
                                        }

                                        #endregion
                                    }

                                    #region Purchage Indent
                                    else if (dtxPartyOUDetail[i].MRPPartyTypeDetailNature == 3)
                                    {
                                        // Nature 3 resolves the third id pair and again overwrites
                                        // storeId.
                                        string BIZTransactionTypes = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId,FIXEDACCOUNTID as FixedAccountId,STOREID as StoreId, BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId from MBIZTRANSACTIONTYPE where BIZTRANSACTIONID=" + dtxPartyOUDetail[i].BIZTransactionId + " and OUID=" + loginDTO.WorkOUId + " and PERIODID=" + loginDTO.WorkPeriodId + "";
                                        List<BIZTransactionTypeDTO> dtxBIZTransactionType = server.ExceuteSelectQuery<BIZTransactionTypeDTO>(BIZTransactionTypes, loginDTO, -1, -1, null);
                                        if (dtxBIZTransactionType.Count > 0)
                                        {
                                            bizTransactionTypeId2 = dtxBIZTransactionType[0].BIZTransactionTypeId;
                                            bizTransactionClassId2 = dtxBIZTransactionType[0].BIZTransactionTypeClassId;
                                            fixedAccountId = dtxBIZTransactionType[0].FixedAccountId;
                                            storeId = dtxBIZTransactionType[0].StoreId;
                                        }

                                        // Same grouping as in the other two branches.
                                        List<BOMActionSuccessDTO> resultBOMActionSuccessList = resultBOMActionSuccessDTO
                                          .GroupBy(Current => new { Current.HeadItemId })
                                          .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                        resultBOMActionSuccessList = resultBOMActionSuccessList
                                         .GroupBy(Current => new { Current.HeadItemId })
                                         .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                        for (int j = 0; j < resultBOMActionSuccessList.Count; j++)
                                        {
                                            MMHeadDTO MMHeadMMHeadDTO = new MMHeadDTO();
                                            MMHeadMMHeadDTO.OUId = loginDTO.WorkOUId;
                                            MMHeadMMHeadDTO.MMHeadPeriodId = loginDTO.WorkPeriodId;
                                            MMHeadMMHeadDTO.PartyId = partyId;
                                            MMHeadMMHeadDTO.ShipToPartyId = partyId;
                                            MMHeadMMHeadDTO.PartyBranchId = partyBranchId;
                                            MMHeadMMHeadDTO.TaxTransactionTypeId = taxTransactionTypeId;
                                            MMHeadMMHeadDTO.DutyTransactionTypeId = taxTransactionTypeId;
                                            MMHeadMMHeadDTO.ShipToPartyBranchId = partyBranchId;
                                            MMHeadMMHeadDTO.InchargeId = loginDTO.UserId;
                                            MMHeadMMHeadDTO.MMHeadDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                            MMHeadMMHeadDTO.StoreId = storeId;
                                            MMHeadMMHeadDTO.MMHeadPartyReferenceNumber = "";
                                            MMHeadMMHeadDTO.MMHeadReferenceNumber = "";
                                            MMHeadMMHeadDTO.FromStoreId = storeId;
                                            MMHeadMMHeadDTO.AllocationId = allocationId;
                                            decimal totalQty = 0;
                                            int slNo = 1;
                                            int emptyFlag = 1;
                                            for (int k = 0; k < resultBOMActionSuccessDTO.Count; k++)
                                            {
                                                // This branch takes document type 1 rows only.
                                                if (resultBOMActionSuccessDTO[k].DocumentType == 1 && resultBOMActionSuccessList[j].HeadItemId == resultBOMActionSuccessDTO[k].HeaderItemId)
                                                {

                                                    // The header takes the nature 3 transaction type and
                                                    // class.
                                                    MMHeadMMHeadDTO.BizTransactionTypeId = bizTransactionTypeId2;
                                                    MMHeadMMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = bizTransactionClassId2;
                                                    MMHeadMMHeadDTO.MMHeadRemarks = resultBOMActionSuccessDTO[k].HeadItemName;

                                                    MMDetailDTO MMHeadMMDetailDTO = new MMDetailDTO();
                                                    MMHeadMMDetailDTO.ItemId = resultBOMActionSuccessDTO[k].ItemId;
                                                    MMHeadMMDetailDTO.ItemCode = resultBOMActionSuccessDTO[k].ItemCode;
                                                    MMHeadMMDetailDTO.ItemName = resultBOMActionSuccessDTO[k].ItemName;
                                                    MMHeadMMDetailDTO.MMDetailProductDescription = resultBOMActionSuccessDTO[k].ItemName;

                                                    MMHeadMMDetailDTO.AllocationId = allocationId;
                                                    MMHeadMMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.AccountId = accountId;
                                                    MMHeadMMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailRate = 1;
                                                    MMHeadMMDetailDTO.MMDetailRateFC = 1;
                                                    totalQty = totalQty + Convert.ToDecimal(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemBasicValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemGrossValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemGrossValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemNetValue = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);
                                                    MMHeadMMDetailDTO.MMDetailItemNetValueFC = Convert.ToDouble(resultBOMActionSuccessDTO[k].RequiredQty);

                                               

                                                    // Zero lines are dropped with contiguous numbering,
                                                    // as above.
                                                    if (resultBOMActionSuccessDTO[k].RequiredQty != 0)
                                                    {
                                                        MMHeadMMDetailDTO.MMDetailSlNo = Convert.ToInt16(slNo);

                                                        emptyFlag = 0;

                                                        slNo++;
                                                        MMHeadMMHeadDTO.MMDetailArray.Add(MMHeadMMDetailDTO);
                                                    }

                                                }
                                            }
                                            MMHeadMMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(totalQty);
                                            MMHeadMMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(totalQty);
                                            if (emptyFlag == 0)
                                            {
                                                // Kept headers go into the third list.
                                                MMHeadMMHeadDTOs2.Add(MMHeadMMHeadDTO);
                                            }
                                        }

                                    }
                                    #endregion

                                }
                            }
                            else if (dtxPartyOUDetail.Count == 0)
                            {
                                // Raised when the MRP party type has no detail rows. The catch
                                // just below passes every exception from this block, including this
                                // one and the ones thrown above, on to the outer catch.
                                throw new MethodNotAllowedException("MRP Party Type is not set.");
                            }
                        }
                    }

                }
                catch (Exception)
                {
                    // A bare throw passes the exception on to the outer catch with its original
                    // stack trace.
                    throw;
                }
                #endregion

                #region Generate Records and save
                // The three lists below go through the same steps in turn: deduplicate the lines,
                // recompute the values, then save on the shared session.
                if (MMHeadMMHeadDTOs.Count > 0)
                {
                    for (int i = 0; i < MMHeadMMHeadDTOs.Count; i++)
                    {
                        decimal total = 0;
                        List<MMDetailDTO> query = new List<MMDetailDTO>();
                        // Lines are deduplicated on ItemId, keeping the first in order. Lines x 2,
                        // y 3 and x 5 become x 2 and y 3, so the later x line is dropped rather
                        // than added.
                        query = MMHeadMMHeadDTOs[i].MMDetailArray.ToList()
                                     .GroupBy(Current => new { Current.ItemId })
                                     .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                        MMHeadMMHeadDTOs[i].MMDetailArray = query;
                        for (int j = 0; j < MMHeadMMHeadDTOs[i].MMDetailArray.Count; j++)
                        {
                            // Every quantity and value field is reset from TransactionQuantity, so
                            // the line stays consistent with the rate of 1.
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailActualQuantity = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionActualQuantity = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailGoodQuantity = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValue = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValueFC = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValue = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValueFC = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValue = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValueFC = MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            total = total + Convert.ToDecimal(MMHeadMMHeadDTOs[i].MMDetailArray[j].MMDetailTransactionQuantity);
                        }
                        // The header totals are replaced so they match the deduplicated lines; in
                        // the example above, the total becomes 5 instead of 10.
                        MMHeadMMHeadDTOs[i].MMHeadTotalQuantity = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs[i].MMHeadTotalItemBasicValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs[i].MMHeadTotalItemBasicValueFC = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs[i].MMHeadTotalItemGrossValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs[i].MMHeadTotalItemGrossValueFC = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs[i].MMHeadTotalNetValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs[i].MMHeadTotalNetValueFC = Convert.ToDouble(total);
                    }
                    for (int k = 0; k < MMHeadMMHeadDTOs.Count; k++)
                    {
                        // A new MMHeadBLL is created for each header.
                        IMMHeadBLL mMHeadBLL = new MMHeadBLL();
                        // Headers are saved in list order. The shared session, the list count and
                        // the current index are passed along with each header.
                        mMHeadBLL.Save(MMHeadMMHeadDTOs[k], loginDTO, server, true, MMHeadMMHeadDTOs.Count, k);
                    }
                }

                // The sale invoice list goes through the same deduplication, recomputation and
                // save.
                if (MMHeadMMHeadDTOs1.Count > 0)
                {
                    for (int i = 0; i < MMHeadMMHeadDTOs1.Count; i++)
                    {
                        decimal total = 0;
                        List<MMDetailDTO> query = new List<MMDetailDTO>();
                        // Deduplicated on ItemId, keeping the first line, as above.
                        query = MMHeadMMHeadDTOs1[i].MMDetailArray.ToList()
                                     .GroupBy(Current => new { Current.ItemId })
                                     .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                        MMHeadMMHeadDTOs1[i].MMDetailArray = query;
                        for (int j = 0; j < MMHeadMMHeadDTOs1[i].MMDetailArray.Count; j++)
                        {
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailActualQuantity = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionActualQuantity = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailGoodQuantity = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailItemBasicValue = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailItemBasicValueFC = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailItemGrossValue = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailItemGrossValueFC = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailItemNetValue = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailItemNetValueFC = MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            total = total + Convert.ToDecimal(MMHeadMMHeadDTOs1[i].MMDetailArray[j].MMDetailTransactionQuantity);
                        }
                        // The totals are recomputed from the deduplicated lines.
                        MMHeadMMHeadDTOs1[i].MMHeadTotalQuantity = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs1[i].MMHeadTotalItemBasicValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs1[i].MMHeadTotalItemBasicValueFC = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs1[i].MMHeadTotalItemGrossValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs1[i].MMHeadTotalItemGrossValueFC = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs1[i].MMHeadTotalNetValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs1[i].MMHeadTotalNetValueFC = Convert.ToDouble(total);
                    }
                    for (int k = 0; k < MMHeadMMHeadDTOs1.Count; k++)
                    {

                        IMMHeadBLL mMHeadBLL = new MMHeadBLL();
                        // Saved on the same shared session, with this list's count and index.
                        mMHeadBLL.Save(MMHeadMMHeadDTOs1[k], loginDTO, server, true, MMHeadMMHeadDTOs1.Count, k);
                    }
                }

                // The purchase indent list goes through the same steps.
                if (MMHeadMMHeadDTOs2.Count > 0)
                {
                    for (int i = 0; i < MMHeadMMHeadDTOs2.Count; i++)
                    {
                        decimal total = 0;
                        List<MMDetailDTO> query = new List<MMDetailDTO>();
                        // Deduplicated on ItemId, keeping the first line.
                        query = MMHeadMMHeadDTOs2[i].MMDetailArray.ToList()
                                     .GroupBy(Current => new { Current.ItemId })
                                     .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                        MMHeadMMHeadDTOs2[i].MMDetailArray = query;
                        for (int j = 0; j < MMHeadMMHeadDTOs2[i].MMDetailArray.Count; j++)
                        {
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailActualQuantity = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionActualQuantity = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailGoodQuantity = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailItemBasicValue = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailItemBasicValueFC = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailItemGrossValue = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailItemGrossValueFC = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailItemNetValue = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailItemNetValueFC = MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity;
                            total = total + Convert.ToDecimal(MMHeadMMHeadDTOs2[i].MMDetailArray[j].MMDetailTransactionQuantity);
                        }
                        // The totals are recomputed from the remaining lines.
                        MMHeadMMHeadDTOs2[i].MMHeadTotalQuantity = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs2[i].MMHeadTotalItemBasicValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs2[i].MMHeadTotalItemBasicValueFC = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs2[i].MMHeadTotalItemGrossValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs2[i].MMHeadTotalItemGrossValueFC = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs2[i].MMHeadTotalNetValue = Convert.ToDouble(total);
                        MMHeadMMHeadDTOs2[i].MMHeadTotalNetValueFC = Convert.ToDouble(total);
                    }
                    for (int k = 0; k < MMHeadMMHeadDTOs2.Count; k++)
                    {

                        IMMHeadBLL mMHeadBLL = new MMHeadBLL();
                        // Saved on the shared session, with this list's count and index.
                        mMHeadBLL.Save(MMHeadMMHeadDTOs2[k], loginDTO, server, true, MMHeadMMHeadDTOs2.Count, k);
                    }
                }
                #endregion

                #region Update Project Plan Qty
                // Runs only when the first procedure pass returned rows, whether or not any header
                // survived the filters above.
                if (resultBOMActionSuccessDTO.Count > 0)
                {
                    // Both -1, meaning not supplied, and 0 skip the plan update and the commit
                    // that follows it.
                    if (documentDetailId != -1 && documentDetailId != 0)
                    {
                        IMMHeadDAL mMHeadDAL = new MMHeadDAL();
                        // The DAL returns the text of an update statement built from the detail id
                        // and order quantity. That statement runs on the shared session.
                        string queryLazy = mMHeadDAL.ProjectPlanQuantityUpdateForMM(documentDetailId, orderQty, loginDTO);
                        server.ExceuteUpdateQuery(queryLazy, loginDTO, null);

                        // This commit covers the plan update and everything else done on this
                        // session up to this point.
                        server.Commit();
                    }
                    // The notification is sent whenever the procedure returned rows, whether or
                    // not the plan update ran.
                    commonFunctionDAO.GenerateMail(loginDTO, "Document Generated>>", -1399999510, null, "", "", "");
                }
                #endregion

                #region File Promt Reading
                // The error pass opens another session. The previous one is no longer referenced,
                // so a later failure cannot roll it back.
                server = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                // An empty local copy of the error layout, made the same way as #BOMSUC.
                string bomErrorQuery = "select * into #BOMERR  from  BOMPROCEDUREERROR where 1<>1 \r\n";
                server.ExceuteQuery(bomErrorQuery, loginDTO, null);

                // The same procedure runs again with the same arguments, this time captured into
                // the error-shaped table. INSERT ... EXEC requires its result set to match that
                // table's column count.
                string bomErrorInsertQuery = "INSERT INTO #BOMERR exec Bom2Action :productid, ':asondate', :documentdetailid,:orderqty  \r\n";
                // Everything in this try is best effort. The empty catch means a failing procedure
                // call, folder, file or mail step still lets the method return true.
                try
                {
                    string[] para = new string[4] { "productid", "asondate", "documentdetailid", "orderqty" };
                    object[] pvalue = new object[4] { productId, asOnDate, documentDetailId, orderQty };
                    bomErrorInsertQuery = commonFunctionDAO.ChangedByNamedParam(bomErrorInsertQuery, para, pvalue);
                    server.ExceuteQuery(bomErrorInsertQuery, loginDTO, null);

                    // The aliases map the error table's columns onto BOMActionErrorDTO property
                    // names.
                    string SelectBOMERRQuery = "select \r\n             error as Error,\r\n             foritemid as ForItemId,\r\n             foritemcode as ForItemCode,\r\n             foritemname as ForItemName,\r\n             RequiredQty as RequiredQty,\r\n             bomlevel as BOMLevel,\r\n             levelcode as LevelCode,\r\n             itemid as ItemId,\r\n             itemcode as ItemCode,\r\n             itemname as ItemName\r\n             FROM \r\n             #BOMERR\r\n";
                    // Read on the same session that created #BOMERR.
                    resultBOMActionEeorDTOList = server.ExceuteSelectQuerySameSession<BOMActionErrorDTO>(SelectBOMERRQuery, loginDTO, -1, -1, null);

                    // The log file and the mail are produced only when error rows exist.
                    if (resultBOMActionEeorDTOList.Count > 0)
                    {
                        #region Log File Generation
                        // The base folder comes from common config. A BOMAction subfolder is
                        // created under it when missing.
                        string LogPath = commonFunctionDAO.ReadValueFromCommonConfig("LogPath");
                        LogPath = LogPath + "/BOMAction";
                        if (!System.IO.Directory.Exists(LogPath))
                        {
                            System.IO.Directory.CreateDirectory(LogPath);
                        }
                        // Each run gets its own folder named from the current time, with slashes
                        // turned into hyphens and colons removed, so 10:15:30 appears as 101530.
                        // DateTime.ToString() follows the current culture, and runs within the
                        // same second share a folder.
                        string LogPath1 = LogPath + "/" + DateTime.Now.ToString().Replace("/", "-").Replace(":", "") + "/";
                        if (!System.IO.Directory.Exists(LogPath1))
                        {
                            System.IO.Directory.CreateDirectory(LogPath1);
                        }
                        // The error rows are written as BOMActionError.csv inside the run folder.
                        commonFunctionDAO.WriteCSV(resultBOMActionEeorDTOList, LogPath1 + "\\" + "BOMActionError.csv");
                        #endregion

                        #region Send the Resulting errors

                        // Reads the actions configured for the event id and commits the read at
                        // once.
                        IList<MAction> maction = server.GetCondition<MAction>("EventType.Id", -1399999510, CommonCriteria.OperationType.Equal, loginDTO, -1, -1, null);
                        server.Commit();
                        string textToAppend = "";
                        // With no action configured, a note asking for one is appended to the
                        // message.
                        if (maction.Count == 0)
                        {
                            textToAppend = "There is no action set for event ErrorEvent..Please make entries for sending alert to other mailids also..";
                        }
                        SendMailDTO sendMailDTO = new SendMailDTO();
                        sendMailDTO.ReplyTo = "noreply@erp.example";
                        if (maction.Count > 0)
                        {
                            // Only the first action is used. To, CC and BCC are joined with
                            // semicolons into one recipient string, so an empty CC leaves two
                            // adjacent separators.
                            sendMailDTO.MailTo = maction[0].To + ";" + maction[0].MailCC + ";" + maction[0].MailBCC;
                            // The subject combines the database name, the template subject and the
                            // previous day's date in dd-MMM-yyyy form.
                            sendMailDTO.Subject = loginDTO.DatabaseName + ">>" + maction[0].Template.Subject + " for " + DateTime.Now.AddDays(-1).ToString("dd-MMM-yyyy");
                            sendMailDTO.Message = maction[0].Template.Body + "\r\n" + textToAppend;
                        }
                        else
                        {
                            // Without a configured action, the mail goes to the user's primary
                            // address with a fixed subject and message.
                            sendMailDTO.MailTo = loginDTO.UserPrimaryMailId;
                            sendMailDTO.Subject = loginDTO.DatabaseName + ">>Error for BOM Action Procedure " + DateTime.Now.AddDays(-1).ToString("dd-MMM-yyyy");
                            sendMailDTO.Message = "There is some error in BOM Action PFA for details." + "\r\n" + textToAppend;
                        }
                        // The attachment path is the run folder holding the CSV, not the file
                        // itself.
                        sendMailDTO.AttachmentPath = LogPath1;
                        sendMailDTO.EventTypeId = -1399999510;
                        MailFrameDAL mailFrameDAL = new MailFrameDAL();
                        mailFrameDAL.SendMail(sendMailDTO, loginDTO);
                        #endregion
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                // Also reached when the error pass failed silently inside its empty catch.
                return true;
            }
            catch (Exception ex)
            {
                // Only the session held in server when the failure happened is rolled back. server
                // is still null if the failure came before any session opened.
                if (server != null)
                {
                    server.Rollback();
                }
                // This class's own GenerateMail reports the failure with a separate event id and
                // the caught exception.
                GenerateMail(loginDTO, "MMhead Generation failed to complete failed to complete", -1399999705, ex);
                // After the rollback and the mail, the caller receives the same exception object.
                throw ex;
            }
            finally
            {
                // Runs on both the success path and the failure path.
                commonFunctionDAO = null;
            }
        }
    }
}
