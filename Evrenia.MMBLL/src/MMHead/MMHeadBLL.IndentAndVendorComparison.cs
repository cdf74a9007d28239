/*
 * Builds material-movement data from stored documents and serves vendor comparison reads and
 * updates. Every method creates a GenericNhibernateLazyLoadingFrameDAL for the caller's LoginDTO,
 * runs its query or update, commits, and returns a JSON string or a fixed message. On any
 * exception a method rolls back only if that DAL was created, then rethrows. Values reach the SQL
 * by replacing ":name" placeholders in the query text with the integer's ToString().
 * GetCopyFromIndent and GetVendorComparison reshape rows in memory before serializing, while
 * GetNcrLotList and UpdateVendorDetail pass their rows or values through unchanged.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;

using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Data;
using Newtonsoft.Json;
using System.Data.Common;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Lot;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using System.Linq.Expressions;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;

namespace Evrenia.MMBLL.MMHead
{
    using Indent = TalraVia.Poco.Indent;
    public partial class MMHeadBLL : IMMHeadBLL
    {

        #region EVRENIA
        /// <summary>
        /// Turns one stored indent into a single MMHeadDTO, serialized as a one-element JSON list.
        /// The detail rows are the indent lines followed by their type-0 material rows, and each
        /// row carries the current stock position for its item and SKU in the indent's store.
        /// </summary>
        public string GetCopyFromIndent(int IndentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();

            // Starts as null so the catch block can tell whether the DAL was ever created before
            // it tries to roll back.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;

            MMHeadDTO MMHeadDTO = new MMHeadDTO();
            List<MMHeadDTO> MMHeadDTOArray = new List<MMHeadDTO>();

            string QueryString = "";

            try
            {
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // If no indent comes back for IndentId, the header mapping below fails on its
                // first member access, and the catch block rolls back and rethrows.
                Indent DBIndent = genericLazyLoadingFrameDAL.Get<Indent>(IndentId, LoginDTO);

                // The copy starts with MMHeadId 0, and department and destination store are set to
                // -1 with "NONE" codes and names, so nothing from the indent fills those fields.
                MMHeadDTO.MMHeadId = 0;
                MMHeadDTO.OUId = DBIndent.OU.Id;
                MMHeadDTO.MMHeadPeriodId = DBIndent.Period.Id;
                MMHeadDTO.MMHeadDate = DBIndent.IndentDate;
                // The store is reached through the indent's transaction type, not read from the
                // indent itself. The same StoreId is passed to every stock-position query below.
                MMHeadDTO.StoreId = DBIndent.BizTransactionType.Store.Id;
                MMHeadDTO.StoreCode = DBIndent.BizTransactionType.Store.Code;
                MMHeadDTO.StoreName = DBIndent.BizTransactionType.Store.Name;
                MMHeadDTO.DepartmentId = -1;
                MMHeadDTO.DepartmentCode = "NONE";
                MMHeadDTO.DepartmentName = "NONE";
                MMHeadDTO.ToStoreId = -1;
                MMHeadDTO.ToStoreCode = "NONE";
                MMHeadDTO.ToStoreName = "NONE";
                // The indent number becomes the reference document number. IndentDate fills both
                // MMHeadDate and the party reference date.
                MMHeadDTO.ReferenceDocumentNumber = DBIndent.IndentNumber;
                MMHeadDTO.MMHeadPartyReferenceDate = DBIndent.IndentDate;

                // Indent-line rows go into DocumentDetailArray first and component rows after
                // them. ChildCount counts the first group so the second loop can continue the
                // serial numbers.
                List<MMDetailDTO> DocumentDetailArray = new List<MMDetailDTO>();
                int ChildCount = 0;

                // First pass adds one row per indent line, numbered 1 to N in list order. For
                // example, three lines get MMDetailSlNo 1, 2 and 3.
                for (int i = 0; i < DBIndent.IndentDetailArray.Count; i++)
                {
                    MMDetailDTO DocumentDetail = new MMDetailDTO();

                    // Convert.ToInt16 throws OverflowException if the serial number passes 32767.
                    DocumentDetail.MMDetailSlNo = Convert.ToInt16(i + 1);
                    DocumentDetail.ItemId = DBIndent.IndentDetailArray[i].Item.Id;
                    DocumentDetail.ItemCode = DBIndent.IndentDetailArray[i].Item.Code;
                    DocumentDetail.ItemName = DBIndent.IndentDetailArray[i].Item.Name;
                    // The item name fills the name, the item description and the product
                    // description alike.
                    DocumentDetail.ItemDescription = DBIndent.IndentDetailArray[i].Item.Name;
                    DocumentDetail.MMDetailProductDescription = DBIndent.IndentDetailArray[i].Item.Name;
                    DocumentDetail.SKUId = DBIndent.IndentDetailArray[i].SKU.Id;
                    DocumentDetail.SKUCode = DBIndent.IndentDetailArray[i].SKU.Code;
                    DocumentDetail.SKUName = DBIndent.IndentDetailArray[i].SKU.Name;
                    // The unit of measure is the item's stock UOM, not a unit taken from the
                    // indent line.
                    DocumentDetail.TransactionUOMId = DBIndent.IndentDetailArray[i].Item.StockUOM.Id;
                    DocumentDetail.TransactionUOMCode = DBIndent.IndentDetailArray[i].Item.StockUOM.Code;
                    DocumentDetail.TransactionUOMName = DBIndent.IndentDetailArray[i].Item.StockUOM.Name;
                    // PlannedQuantity is copied into all four quantity fields of the row.
                    DocumentDetail.MMDetailGoodQuantity = DBIndent.IndentDetailArray[i].PlannedQuantity;
                    DocumentDetail.MMDetailTransactionActualQuantity = DBIndent.IndentDetailArray[i].PlannedQuantity;
                    DocumentDetail.MMDetailTransactionQuantity = DBIndent.IndentDetailArray[i].PlannedQuantity;
                    DocumentDetail.MMDetailActualQuantity = DBIndent.IndentDetailArray[i].PlannedQuantity;

                    // Reads the stock position for one OU, item, SKU and store, passing -1 for the
                    // last three function arguments. AVAILABLEQUANTITY is returned twice, as
                    // MMDetailItemPostedQuantity and as StockPositionAvailableQuantity. Every
                    // column is cast to double precision before it is mapped onto MMDetailDTO by
                    // alias.
                    QueryString = @" select
           CAST(StkPosition.AVAILABLEQUANTITY AS DOUBLE PRECISION) as MMDetailItemPostedQuantity,

              CAST(StkPosition.TOTALSTOCKQUANTITY AS DOUBLE PRECISION) as StockPositionTotalQuantity,
              CAST(StkPosition.RESERVEDQUANTITY AS DOUBLE PRECISION) as StockPositionReservedQuantity,
              CAST(StkPosition.RESERVATIONFOR AS DOUBLE PRECISION) as StockPositionReservedFor,
              CAST(StkPosition.RESERVEDOTHERS AS DOUBLE PRECISION) as StockPositionReservedOthers,
              CAST(StkPosition.OPENQUANTITY AS DOUBLE PRECISION) as StockPositionOpenQuantity,
              CAST(StkPosition.AVAILABLEQUANTITY AS DOUBLE PRECISION) as StockPositionAvailableQuantity
         from
            FNRESERVATIONSTOCKPOSITION(:ouid,:itemid,:skuid,:storeid,-1,-1,-1)StkPosition";

                    // None of these placeholder names is a prefix of another, so the order of the
                    // replacements does not change the result.
                    QueryString = QueryString.Replace(":ouid", MMHeadDTO.OUId.ToString());
                    QueryString = QueryString.Replace(":itemid", DocumentDetail.ItemId.ToString());
                    QueryString = QueryString.Replace(":skuid", DocumentDetail.SKUId.ToString());
                    QueryString = QueryString.Replace(":storeid", MMHeadDTO.StoreId.ToString());

                    // Column aliases match MMDetailDTO properties, so the rows come back as
                    // MMDetailDTO. Only the first row is used; if there is none, the stock fields
                    // keep their default values.
                    IList<MMDetailDTO> EmployeeEmployeeJobRelationArray = genericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailDTO>(QueryString, LoginDTO);
                    if (EmployeeEmployeeJobRelationArray.Count > 0)
                    {
                        DocumentDetail.MMDetailItemPostedQuantity = EmployeeEmployeeJobRelationArray[0].MMDetailItemPostedQuantity;
                        DocumentDetail.StockPositionTotalQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionTotalQuantity;
                        DocumentDetail.StockPositionReservedQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionReservedQuantity;
                        DocumentDetail.StockPositionReservedFor = EmployeeEmployeeJobRelationArray[0].StockPositionReservedFor;
                        DocumentDetail.StockPositionReservedOthers = EmployeeEmployeeJobRelationArray[0].StockPositionReservedOthers;
                        DocumentDetail.StockPositionOpenQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionOpenQuantity;
                        DocumentDetail.StockPositionAvailableQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionAvailableQuantity;
                    }

                    DocumentDetailArray.Add(DocumentDetail);
                    // When the loop ends, ChildCount equals the number of indent lines.
                    ChildCount = ChildCount + 1;
                }

                // Second pass goes over the same indent lines and adds only materials whose
                // TypeOfData is 0, in indent-line order and then material order. All other
                // material types are skipped.
                for (int i = 0; i < DBIndent.IndentDetailArray.Count; i++)
                {
                    for (int j = 0; j < DBIndent.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                    {
                        if (DBIndent.IndentDetailArray[i].IndentMaterialArray[j].TypeOfData == 0)
                        {
                            MMDetailDTO DocumentDetail = new MMDetailDTO();

                            // Component rows number on from ChildCount, so the first component
                            // after three indent lines gets 4. Each later component taken, across
                            // all indent lines, gets the next number.
                            DocumentDetail.MMDetailSlNo = Convert.ToInt16(++ChildCount);
                            DocumentDetail.ItemId = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.Id;
                            DocumentDetail.ItemCode = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.Code;
                            DocumentDetail.ItemName = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.Name;
                            DocumentDetail.ItemDescription = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.Name;
                            DocumentDetail.MMDetailProductDescription = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.Name;
                            DocumentDetail.SKUId = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].SKU.Id;
                            DocumentDetail.SKUCode = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].SKU.Code;
                            DocumentDetail.SKUName = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].SKU.Name;
                            DocumentDetail.TransactionUOMId = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.StockUOM.Id;
                            DocumentDetail.TransactionUOMCode = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.StockUOM.Code;
                            DocumentDetail.TransactionUOMName = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].Item.StockUOM.Name;
                            // Component rows take FinalQuantity, where indent-line rows took
                            // PlannedQuantity, and copy it into the same four quantity fields.
                            DocumentDetail.MMDetailGoodQuantity = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity;
                            DocumentDetail.MMDetailTransactionActualQuantity = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity;
                            DocumentDetail.MMDetailTransactionQuantity = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity;
                            DocumentDetail.MMDetailActualQuantity = DBIndent.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity;

                            // Same stock-position query as in the first pass, filled with the
                            // component's own item and SKU and with the header's OU and store.
                            QueryString = @" select
           CAST(StkPosition.AVAILABLEQUANTITY AS DOUBLE PRECISION) as MMDetailItemPostedQuantity,

              CAST(StkPosition.TOTALSTOCKQUANTITY AS DOUBLE PRECISION) as StockPositionTotalQuantity,
              CAST(StkPosition.RESERVEDQUANTITY AS DOUBLE PRECISION) as StockPositionReservedQuantity,
              CAST(StkPosition.RESERVATIONFOR AS DOUBLE PRECISION) as StockPositionReservedFor,
              CAST(StkPosition.RESERVEDOTHERS AS DOUBLE PRECISION) as StockPositionReservedOthers,
              CAST(StkPosition.OPENQUANTITY AS DOUBLE PRECISION) as StockPositionOpenQuantity,
              CAST(StkPosition.AVAILABLEQUANTITY AS DOUBLE PRECISION) as StockPositionAvailableQuantity
         from
            FNRESERVATIONSTOCKPOSITION(:ouid,:itemid,:skuid,:storeid,-1,-1,-1)StkPosition";

                            QueryString = QueryString.Replace(":ouid", MMHeadDTO.OUId.ToString());
                            QueryString = QueryString.Replace(":itemid", DocumentDetail.ItemId.ToString());
                            QueryString = QueryString.Replace(":skuid", DocumentDetail.SKUId.ToString());
                            QueryString = QueryString.Replace(":storeid", MMHeadDTO.StoreId.ToString());

                            IList<MMDetailDTO> EmployeeEmployeeJobRelationArray = genericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailDTO>(QueryString, LoginDTO);
                            if (EmployeeEmployeeJobRelationArray.Count > 0)
                            {
                                DocumentDetail.MMDetailItemPostedQuantity = EmployeeEmployeeJobRelationArray[0].MMDetailItemPostedQuantity;
                                DocumentDetail.StockPositionTotalQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionTotalQuantity;
                                DocumentDetail.StockPositionReservedQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionReservedQuantity;
                                DocumentDetail.StockPositionReservedFor = EmployeeEmployeeJobRelationArray[0].StockPositionReservedFor;
                                DocumentDetail.StockPositionReservedOthers = EmployeeEmployeeJobRelationArray[0].StockPositionReservedOthers;
                                DocumentDetail.StockPositionOpenQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionOpenQuantity;
                                DocumentDetail.StockPositionAvailableQuantity = EmployeeEmployeeJobRelationArray[0].StockPositionAvailableQuantity;
                            }

                            DocumentDetailArray.Add(DocumentDetail);
                        }
                    }
                }

                MMHeadDTO.MMDetailArray = DocumentDetailArray;

                // The single head is wrapped in a list, so callers always receive a JSON array of
                // one element.
                MMHeadDTOArray.Add(MMHeadDTO);

                // Serialization happens before Commit. If it throws, the catch path rolls the
                // transaction back.
                string DTOString = commonFunction.SerializeJosn(MMHeadDTOArray);
                genericLazyLoadingFrameDAL.Commit();

                return DTOString;

            }
            catch (Exception _Exception)
            {
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw (_Exception);
            }
            finally
            {
                // Clears the local references whether the method returned or threw.
                commonFunction = null;
                genericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns, as JSON, the lot number and the rejected and rework quantities of lots linked
        /// to one NCR. Any Type other than 0 or 1 throws MethodNotAllowedException after the DAL
        /// has been created, so that path also rolls back before rethrowing.
        /// </summary>
        public string GetNcrLotList(int Type, int NcrId, LoginDTO LoginDTO)
        {
            //Type: 0-rejection 1-Rework
            string QueryString = "";
            IList<NCRLotDTO> NCRLotDTOArray = null;
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            string Returnpara = "";
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Links the NCR to movement heads by document number, then to detail lines whose
                // item and SKU match the NCR's materials, then to lot details through the detail
                // id, and finally to the lot. The two object-type filters are fixed values in the
                // query text.
                QueryString = @"    SELECT F.LOTNUMBER as LotNumber,
       E.REJECTEDQUANTITY as RejectedQuantity,
       E.REWORKQUANTITY as ReworkQuantity
FROM   TNCR A,
       TMMHEAD B,
       TMMDETAIL C,
       TNCRMATERIAL D,
       TLOTDETAIL E,
       TLOT F
WHERE  1 = 1
       AND A.OBJECTTYPEID = -1899997952
       AND A.DOCUMENTNUMBER = B.DOCUMENTNUMBER
       AND B.DOCUMENTID = C.DOCUMENTID
       AND C.ITEMID = D.ITEMID
       AND C.SKUID = D.SKUID
       AND A.NCRID = D.NCRID
       AND C.DOCUMENTDETAILID= E.OBJECTID
       AND E.OBJECTTYPEID = -1899997854
       AND E.LOTID = F.LOTID      
       and a.NCRID= :ncrid";
                // The extra condition goes on a new line at the end of the WHERE clause. Type 0
                // keeps only lots with a positive rejected quantity, and Type 1 only lots with a
                // positive rework quantity.
                if (Type == 0)
                {
                    QueryString = QueryString + "\r\n and e.rejectedQuantity>0";
                }
                else if (Type == 1)
                {
                    QueryString = QueryString + "\r\n and e.reworkquantity>0";
                }
                else
                {
                    throw new MethodNotAllowedException("Type is not supported ..");
                }



                // The appended conditions hold no placeholder, so replacing :ncrid after appending
                // them has the same effect as replacing it before.
                QueryString = QueryString.Replace(":ncrid", NcrId.ToString());

                // Each result row maps onto NCRLotDTO through the aliases LotNumber,
                // RejectedQuantity and ReworkQuantity.
                NCRLotDTOArray = genericLazyLoadingFrameDAL.ExceuteSelectQuery<NCRLotDTO>(QueryString, LoginDTO);
                genericLazyLoadingFrameDAL.Commit();


                Returnpara = commonFunction.SerializeJosn(NCRLotDTOArray);
                return Returnpara;
            }
            catch (Exception _Exception)
            {
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw (_Exception);
            }
            finally
            {
                QueryString = "";
                NCRLotDTOArray = null;
                genericLazyLoadingFrameDAL = null;
                Returnpara = null;
                commonFunction = null;
            }

        }
        /// <summary>
        /// Lists items and SKUs with their vendor terms, filtered by the fields found in
        /// CriteriaDTO. Type 0 returns one summary row per distinct item line, and any other Type
        /// returns every item-vendor row. FirstNumber and MaxResult go to the query call, so a
        /// summary is built only from the rows that call returns.
        /// </summary>
        public string GetVendorComparison(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            string QueryString = "";
            List<VendorComparisonSummaryDTO> VendorComparisonSummaryDTOArray = new List<VendorComparisonSummaryDTO>();
            List<VendorComparisonDetailDTO> VendorComparisonDetailDTOArray = null;
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            string Returnpara = "";
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();

            try
            {
                // OUId comes from the login, not from the criteria, and fills @OUID in the query
                // text.
                int OUId = LoginDTO.WorkOUId;
                // Each filter starts at -1. Every matching WHERE term in the query is written as
                // (column = value OR value = -1), so a filter left at -1 does not restrict the
                // result.
                int DocumentId = -1;
                int ItemId = -1;
                int SKUId = -1;
                int ItemCategoryId = -1;
                int ItemSubCategoryId = -1;
                int ItemGroupId = -1;
                int BuyerId = -1;

                // With no CriteriaDTO every filter stays at -1. Field names are matched without
                // regard to case, and a later entry with the same name overwrites an earlier one.
                // A FieldValue that Convert.ToInt32 cannot convert throws before the DAL exists,
                // so no rollback is attempted.
                if (CriteriaDTO != null)
                {

                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "documentid") DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid") ItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "skuid") SKUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemcategoryid") ItemCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemsubcategoryid") ItemSubCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemgroupid") ItemGroupId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "buyerid") BuyerId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }


                // The query declares T-SQL variables and sets them from the placeholders. Vendors
                // come from mitemparty rows with itempartytype 0, and price rows join only when
                // their effective range contains @ASON, which is set to the current date. SlNo
                // restarts at 1 for each item and SKU pair, ordered by party id. Without a
                // document, ItemSlNo is Rank() by item code and SKU code; with one, it is the
                // document line's slno. Party status codes 0–3 and dispatch codes 0–4 are turned
                // into text, and any other code gives null.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // When DOCUMENTID is -1, the ID subquery returns no rows, because it filters on
                // documentid = -1. ID is outer joined, so rows are kept with null ID columns and
                // the OR terms let them through.
                QueryString = @"   
                DECLARE @OUID INT
                DECLARE @DOCUMENTID INT
                DECLARE @ASON DATE
                DECLARE @ITEMID INT
                DECLARE @SKUID INT
                DECLARE @ITEMCATEGORYID INT
                DECLARE @ITEMSUBCATEGORYID INT
                DECLARE @ITEMGROUPID INT
                DECLARE @BUYERID INT

                SET @OUID=:ouid
                SET @DOCUMENTID=:documentid
                SET @ASON = Getdate()
                SET @ITEMID = :itemid
                SET @SKUID =:skuid
                SET @ITEMCATEGORYID = :itemcategoryid
                SET @ITEMSUBCATEGORYID = :itemsubcategoryid
                SET @ITEMGROUPID =:itemgroupid
                SET @BUYERID = :buyerid

                SELECT CASE
                         WHEN @DOCUMENTID = -1 THEN Rank()
                                                      OVER(
                                                        ORDER BY A.itemcode, B.skucode)
                         ELSE ID.slno
                       END AS ItemSlNo,
                       A.itemid AS ItemId,
                       A.itemcode AS ItemCode,
                       A.itemname AS ItemName,
                       B.skuid AS SkuId,
                       B.skucode AS SkuCode,
                       B.skuname AS SkuName,
                       ID.transactionquantity AS Quantity,
                       ID.Remarks              as Remarks,
                       Row_number()
                         OVER(
                           partition BY A.itemid, B.skuid
                           ORDER BY D.partyid )AS SlNo,
                       D.partyid AS PartyId,
                       D.partycode AS PartyCode,
                       D.partyname AS PartyName,
                       C.itempartyid AS ItemPartyId,
                       C.itempartycode AS ItemPartyCode,
                       C.itempartyname AS ItemPartyName,
                       C.leaddays AS LeadDays,
                       C.lotsize AS LotSize,
                       C.deliveryrank AS DeliveryRank,
                       C.moq AS Moq,
                       C.overallrank AS OverallRank,
                       C.partystatus           as PartyStatus,
                       CASE C.partystatus
                         WHEN 0 THEN 'PENDING'
                         WHEN 1 THEN 'TRIAL'
                         WHEN 2 THEN 'APPROVED'
                         WHEN 3 THEN 'REJECTED'
                       END TxtPartyStatus,
                       C.qualityrank AS QualityRank,
                       C.raterank AS RateRank,
                       C.sharepercentage AS SharePercentage,
                       CASE C.modeofdespatch
                         WHEN 0 THEN 'AIR'
                         WHEN 1 THEN 'SEA'
                         WHEN 2 THEN 'ROAD'
                         WHEN 3 THEN 'TRAIN'
                         WHEN 4 THEN 'PERSON'
                       END TxtModeOfDispatch,
                       C.transitdays AS TransitDays,
                       C.status AS Status,
                       CP.effectivefrom AS EffectiveFrom,
                       CP.effectiveto AS EffectiveTo,
                       CP.rate AS Rate,
                       CP.netcost AS NetCost,
                       CP.mrprate AS MrpRate,
                       CP.currencyid AS CurrencyId,
                       CR.currencycode AS CurrencyCode,
                       CR.currencyname AS CurrencyName,
                       CP.documentdetailid AS DocumentDetailId,
                       uom.uomid AS UomId,
                       uom.uomcode AS UomCode,
                       uom.uomname AS UomName,
                       PARTYDTLMMDTL.Remarks              as PartyDetailRemarks,
                       ID.DocumentNumber as DocumentNumber
                FROM   mitem A,
                       vsku B
                       LEFT OUTER JOIN mitemparty C
                                    ON (B.itemid = C.itemid
                                         AND B.skuid = C.skuid
                                         AND C.itempartytype = 0)
                       LEFT OUTER JOIN mitempartydetail CP
                                    ON(C.itempartyid = CP.itempartyid
                                         AND CP.effectiveto >= @ASON
                                         AND CP.effectivefrom <= @ASON )

                       LEFT OUTER JOIN TMMDETAIL PARTYDTLMMDTL ON (CP.DOCUMENTDETAILID=PARTYDTLMMDTL.DOCUMENTDETAILID)

                       LEFT OUTER JOIN mcurrency CR
                                    ON(CP.currencyid = CR.currencyid)
                       LEFT OUTER JOIN mparty D
                                    ON(C.partyid = D.partyid)
                       LEFT OUTER JOIN (SELECT DISTINCT d.slno,
                                        d.itemid,
                                        d.skuid,
                                        d.transactionquantity,
                                        d.REMARKS,a.DOCUMENTNUMBER
                        FROM tmmdetail d,TMMHEAD a
                        WHERE d.documentid = @DOCUMENTID
                        and d.DOCUMENTID=a.DOCUMENTID) ID
                                    ON (B.itemid = ID.itemid
                                         AND B.skuid = ID.skuid),
                       muom uom
                WHERE A.itemid = B.itemid
                       AND a.purchaseuomid = uom.uomid
                       AND ((A.itemid = ID.itemid)
                              OR(@DOCUMENTID = -1) )
                       AND((B.skuid = ID.skuid)
                              OR(@DOCUMENTID = -1) )
                       AND((A.itemid = @ITEMID)
                              OR(@ITEMID = -1) )
                       AND((B.skuid = @SKUID)
                              OR(@SKUID = -1) )
                       AND((A.categoryid = @ITEMCATEGORYID)
                              OR(@ITEMCATEGORYID = -1) )
                       AND((A.subcategoryid = @ITEMSUBCATEGORYID)
                              OR(@ITEMSUBCATEGORYID = -1) )
                       AND((A.itemgroupid = @ITEMGROUPID)
                              OR(@ITEMGROUPID = -1) )
                       AND((A.procurementinchargeid = @BUYERID)
                              OR(@BUYERID = -1) )
                ORDER BY CASE
                            WHEN @DOCUMENTID = -1 THEN Rank()
                                                         OVER(
                                                           ORDER BY A.itemcode, B.skucode)
                            ELSE ID.slno
                          END
";

                // Every placeholder is replaced with a plain integer. Unset filters become -1,
                // which is the value the query's OR terms test for.
                QueryString = QueryString.Replace(":ouid", OUId.ToString());
                QueryString = QueryString.Replace(":documentid", DocumentId.ToString());
                QueryString = QueryString.Replace(":itemid", ItemId.ToString());
                QueryString = QueryString.Replace(":skuid", SKUId.ToString());
                QueryString = QueryString.Replace(":itemcategoryid", ItemCategoryId.ToString());
                QueryString = QueryString.Replace(":itemsubcategoryid", ItemSubCategoryId.ToString());
                QueryString = QueryString.Replace(":itemgroupid", ItemGroupId.ToString());
                QueryString = QueryString.Replace(":buyerid", BuyerId.ToString());
                // FirstNumber and MaxResult are passed along with the query, so the rows grouped
                // or returned below are only those this call returns.
                VendorComparisonDetailDTOArray = genericLazyLoadingFrameDAL.ExceuteSelectQuery<VendorComparisonDetailDTO>(QueryString, LoginDTO, FirstNumber, MaxResult);


                // Type 0 groups the rows by ItemId, SkuId, UomId, Quantity and Remarks and keeps
                // the first row of each group. For example, one item and SKU offered by three
                // vendors gives three detail rows but one summary row. Two document lines with the
                // same item and a different quantity stay as two rows.
                if (Type == 0)
                {
                    var DistinctItems = VendorComparisonDetailDTOArray.GroupBy(Current => new { Current.ItemId, Current.SkuId, Current.UomId, Current.Quantity, Current.Remarks }).Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                    for (int i = 0; i < DistinctItems.Count; i++)
                    {
                        VendorComparisonSummaryDTO VendorComparisonSummaryDTO = new VendorComparisonSummaryDTO();
                        // ItemSlNo is renumbered from 1 in group order, replacing the query's rank
                        // or document slno. LINQ to Objects GroupBy yields groups in the order
                        // each key first appears.
                        VendorComparisonSummaryDTO.ItemSlNo = Convert.ToInt64(i + 1);
                        VendorComparisonSummaryDTO.ItemId = DistinctItems[i].ItemId;
                        VendorComparisonSummaryDTO.ItemCode = DistinctItems[i].ItemCode;
                        VendorComparisonSummaryDTO.ItemName = DistinctItems[i].ItemName;
                        VendorComparisonSummaryDTO.SkuId = DistinctItems[i].SkuId;
                        VendorComparisonSummaryDTO.SkuCode = DistinctItems[i].SkuCode;
                        // A SkuId of -1 is shown with the name "NONE" instead of the stored SKU
                        // name.
                        if (VendorComparisonSummaryDTO.SkuId == -1)
                        {
                            VendorComparisonSummaryDTO.SkuName = "NONE";
                        }
                        else
                        {
                            VendorComparisonSummaryDTO.SkuName = DistinctItems[i].SkuName;
                        }
                        VendorComparisonSummaryDTO.Quantity = DistinctItems[i].Quantity;
                        VendorComparisonSummaryDTO.UomId = DistinctItems[i].UomId;
                        VendorComparisonSummaryDTO.UomCode = DistinctItems[i].UomCode;
                        VendorComparisonSummaryDTO.UomName = DistinctItems[i].UomName; ;
                        VendorComparisonSummaryDTO.Remarks = DistinctItems[i].Remarks;

                        VendorComparisonSummaryDTOArray.Add(VendorComparisonSummaryDTO);
                    }

                    Returnpara = commonFunction.SerializeJosn(VendorComparisonSummaryDTOArray);
                }

                else
                {
                    // For any Type other than 0, every detail row is returned, and the only change
                    // is the same "NONE" name for SkuId -1.
                    for (int i = 0; i < VendorComparisonDetailDTOArray.Count; i++)
                    {
                        if (VendorComparisonDetailDTOArray[i].SkuId == -1)
                        {
                            VendorComparisonDetailDTOArray[i].SkuName = "NONE";
                        }
                        else
                        {
                            VendorComparisonDetailDTOArray[i].SkuName = VendorComparisonDetailDTOArray[i].SkuName;
                        }
                    }
                    Returnpara = commonFunction.SerializeJosn(VendorComparisonDetailDTOArray);
                }

                // Commit comes after serialization, so a failure while building the JSON reaches
                // the rollback in the catch block.
                genericLazyLoadingFrameDAL.Commit();

                return Returnpara;
            }
            catch (Exception _Exception)
            {
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw (_Exception);
            }
            finally
            {
                QueryString = "";
                VendorComparisonDetailDTOArray = null;
                genericLazyLoadingFrameDAL = null;
                Returnpara = null;
                commonFunction = null;
            }

        }


        /// <summary>
        /// Sets partystatus and sharepercentage on the single MITEMPARTY row whose ITEMPARTYID
        /// matches. This is the same partystatus column that GetVendorComparison reads and turns
        /// into PENDING, TRIAL, APPROVED or REJECTED for codes 0 to 3. The result of ExceuteQuery
        /// is not checked, so the fixed message comes back even when no row matches.
        /// </summary>
        public string UpdateVendorDetail(int ItemPartyId, VendorComparisonUpdateDTO VendorComparisonUpdateDTO, LoginDTO LoginDTO)
        {

            string QueryString = "";

            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The placeholders are replaced with each value's ToString() output, so
                // PartyStatus and SharePercentage go into the UPDATE exactly as they print.
                QueryString = @"update MITEMPARTY set partystatus=:partystatus,SHAREPERCENTAGE=:sharepercentage where ITEMPARTYID=:itempartyid";
                QueryString = QueryString.Replace(":itempartyid", ItemPartyId.ToString());
                QueryString = QueryString.Replace(":partystatus", VendorComparisonUpdateDTO.PartyStatus.ToString());
                QueryString = QueryString.Replace(":sharepercentage", VendorComparisonUpdateDTO.SharePercentage.ToString());
                genericLazyLoadingFrameDAL.ExceuteQuery(QueryString, LoginDTO);
                // The update is committed here. Any exception before this line reaches the catch
                // block, which rolls back and rethrows.
                genericLazyLoadingFrameDAL.Commit();


                return "Data updated..";
            }
            catch (Exception _Exception)
            {
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw (_Exception);
            }
            finally
            {
                QueryString = "";
                genericLazyLoadingFrameDAL = null;
                commonFunction = null;
            }

        }




        #endregion EVRENIA

    }
}
