/*
 * Builds and runs queries for material-management documents, and produces the SQL strings a save
 * step runs against SQL Server or Oracle. The select methods follow one pattern: they assemble
 * query text, fill named parameters or criteria through CommonFunctionFrameDAL, and run it through
 * a generic NHibernate DAL that returns DTO lists. The lazy-loading variants commit after the read
 * and roll back if anything throws. The save helpers return strings and run nothing themselves.
 * Their SQL needs a fixed order: create the item-details temp table, insert rows, run the rate and
 * cost updates that join on it, then drop it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Data.SqlClient;
using System.Text;
using Evrenia.FrameworkDAL.CustomCode.StringPoolClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using NHibernate;
 
using Microsoft.Extensions.ObjectPool;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.DTO.Pack;
using TalraVia.DTO.Stock;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        #region SALES ORDER RELEASE TO CHALLAN

        /// <summary>
        /// Returns pack-detail rows, with their pack number, lot, pack, item, SKU, store, OU and
        /// party-branch names, for the documents listed in Document. Rows must carry the MMHead and
        /// MMDetail entity constants as header and object type. The comma-joined table list with
        /// WHERE equalities acts as inner joins, so a row missing any lookup match is dropped.
        /// Results are ordered by pack number.
        /// </summary>
        public List<PackDetailDTO> GetSelectedMMDetailPackDetailForQty(string BizTransactionType, string Document, LoginDTO LoginDTO)
        {
            // The Execute Select Query Used
            IGenericFrameDAL genericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";

                // The Select Query Used
                Hql = @"Select 
              A.PACKDETAILID	AS	PackDetailId,
              A.SLNO	AS	PackDetailSlNo,
              A.PACKNUMBERID	AS	PackDetailPackNumberId,
              B.PACKNUMBER	AS	PackNumberNumber,
              B.INSPECTEDSTATUS	AS	PackNumberInspectedStatus,
              CAST(B.GOODQUANTITY	as DOUBLE PRECISION) AS	PackNumberGoodQuantity,
              A.BIZTRANSACTIONTYPEID	AS	BizTransactionTypeId,
              C.BIZTRANSACTIONTYPECODE	AS	BizTransactionTypeCode,
              C.BIZTRANSACTIONTYPENAME	AS	BizTransactionTypeName,
              A.OBJECTHEADERTYPEID	AS	ObjectHeaderTypeId,
              D.ENTITYCODE	AS	ObjectHeaderTypeCode,
              D.ENTITYNAME	AS	ObjectHeaderTypeName,
              A.OBJECTHEADERID	AS	PackDetailObjectHeaderId,
              A.OBJECTTYPEID	AS	ObjectTypeId,
              E.ENTITYCODE	AS	ObjectTypeCode,
              E.ENTITYNAME	AS	ObjectTypeName,
              A.OBJECTID	AS	PackDetailObjectId,
              A.ITEMID	AS	ItemId,
              F.ITEMCODE	AS	ItemCode,
              F.ITEMNAME	AS	ItemName,
              A.SKUID	AS	SKUId,
              G.SKUCODE	AS	SKUCode,
              G.SKUNAME	AS	SKUName,
              G.COLORID	AS	SKUColorId,
              H.COLORNAME	AS	SKUColorName,
              G.COUNTID	AS	SKUCountId,
              I.COUNTNAME	AS	SKUCountName,
              CAST(A.QUANTITY as DOUBLE PRECISION)	AS	PackDetailQuantity,
              CAST(A.SHORTAGE	as DOUBLE PRECISION) AS	PackDetailShortage,
              CAST(A.EXCESS	as DOUBLE PRECISION) AS	PackDetailExcess,
              CAST(A.NETQUANTITY	as DOUBLE PRECISION) AS	PackDetailNetQuantity,
              CAST(A.GOODQUANTITY	as DOUBLE PRECISION) AS	PackDetailGoodQuantity,
              CAST(A.REJECTEDQUANTITY	as DOUBLE PRECISION) AS	PackDetailRejectedQuantity,
              CAST(A.REWORKQUANTITY	as DOUBLE PRECISION) AS	PackDetailReworkQuantity,
              CAST(A.OTHERQUANTITY	as DOUBLE PRECISION) AS	PackDetailOtherQuantity,
              CAST(A.GROSSWEIGHT	as DOUBLE PRECISION) AS	PackDetailGrossWeight,
              CAST(A.NETWEIGHT	as DOUBLE PRECISION) AS	PackDetailNetWeight,
              A.REMARKS AS	PackDetailRemarks,
              A.OUID	AS	OUId,
              J.ORGANIZATIONUNITCODE	AS	OUCode,
              J.ORGANIZATIONUNITNAME	AS	OUName,
              A.STOREID	AS	StoreId,
              K.STORECODE	AS	StoreCode,
              K.STORENAME	AS	StoreName,
              A.PARTYBRANCHID	AS	PartyBranchId,
              L.PARTYBRANCHCODE	AS	PartyBranchCode,
              L.PARTYBRANCHNAME	AS	PartyBranchName,
              A.STOCKLEDGERNUMBER	AS	PackDetailStockLedgerNumber,
              A.REFERENCENUMBER	AS	PackDetailReferenceNumber,
              A.STOCKLEDGERDATE	AS	PackDetailStockLedgerDate,
              A.REFERENCEDATE	AS	PackDetailReferenceDate,
              A.LOCATIONTYPE	AS	PackDetailLocationType,
              A.STOCKPOSTTYPE	AS	PackDetailStockPostType,
              A.MATERIALOWNERSHIPTYPE	AS	PackDetailMaterialOwnerShipType,
              A.EXCISESLNO	AS	PackDetailExciseSlno,
              lot.LotId as LotId,
              lot.LotNumber as LotNumber,
              pack.PackId as PackId,
              pack.PackName as PackName
            FROM
              TPACKDETAIL A,
              TPACKNUMBER B,
              MBIZTRANSACTIONTYPE C,
              MENTITY D,
              MENTITY E,
              MITEM F,
              MSKU G,
              MCOLOR H,
              MCOUNT I,
              MORGANIZATIONUNIT J,
              MSTORE K,
              MPARTYBRANCH L,
              TLOT lot,
              MPACK pack
            Where 1=1
              and A.PACKNUMBERID = B.PACKNUMBERID
              and A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID
              and A.OBJECTHEADERTYPEID = D.ENTITYID
              and A.OBJECTTYPEID = E.ENTITYID
              and A.ITEMID = F.ITEMID
              and A.SKUID = G.SKUID
              and G.COLORID = H.COLORID
              and G.COUNTID = I.COUNTID
              and A.OUID = J.OUID
              and A.STOREID = K.STOREID
              and A.PARTYBRANCHID = L.PARTYBRANCHID
              and B.LOTID = lot.LOTID
              and B.PACKID = pack.PACKID
              and A.BIZTRANSACTIONTYPEID In(:biztransactiontypeid)
              and A.OBJECTHEADERTYPEID =:objectheadertypeid
              and A.OBJECTHEADERID In(:objectheaderid)
              and A.OBJECTTYPEID =:objecttypeid
              order by B.PACKNUMBER 
";


                // Both comma-separated inputs are turned into quoted SQL lists. Inner quotes are
                // doubled and each comma becomes a quote-comma-quote. For example, "5,7" becomes
                // '5','7', and O'B becomes 'O''B'. The list then fits the In(...) clauses.
                string[] ReplaceStringSelect = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid", "objecttypeid" };
                object[] ReplaceStringSelectValues = { "'" + BizTransactionType.Replace("'", "''").Replace(",","','") + "'", EntityConstant.ObjectMMHead, "'" + Document.Replace("'", "''").Replace(",", "','") + "'", EntityConstant.ObjectMMDetail };
                // The name array and the value array are matched by position, so their order must
                // stay aligned.
                Hql = commonFunctionFrameDAL.ChangedByNamedParam(Hql, ReplaceStringSelect, ReplaceStringSelectValues);

              
                // Runs the finished text through the non-lazy generic DAL and maps each aliased
                // column onto the PackDetailDTO property of the same name.
                return genericFrameDAL.ExceuteSelectQuery<PackDetailDTO>(Hql, LoginDTO);             

            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                genericFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region Selected Material Management Details StockPosition
        /// <summary>
        /// Reads stock-position rows for one OU and one store, taken from StockPositionDTO.OUId and
        /// StoreId. Other fields of the DTO are ignored. Work center, party branch, item, SKU,
        /// color and count must all match through inner joins, or the row is left out.
        /// </summary>
        private List<StockPositionDTO> GetSelectedMMDetailStockPosition(StockPositionDTO StockPositionDTO, LoginDTO LoginDTO)
        {
            // The Execute Select Query Used
            IGenericFrameDAL genericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";

                // The Select Query Used
                Hql = @"Select   
              A.STOCKPOSITIONID as StockPositionId,
              A.OUID as OUId,
              B.ORGANIZATIONUNITCODE as OUCode,
              B.ORGANIZATIONUNITNAME as OUName,
              A.STOREID as StoreId,
              C.STORECODE as StoreCode,
              C.StoreName as StoreName,
              A.WorkCenterId as WorkCenterId,
              D.WorkCenterCode as WorkCenterCode,
              D.WorkCenterName as WorkCenterName,
              A.PartyBranchId as PartyBranchId,
              E.PartyBranchCode as PartyBranchCode,
              E.PartyBranchName as PartyBranchName,
              A.ItemId as ItemId,
              F.ItemCode as ItemCode,
              F.ItemName as ItemName,
              A.SKUId as SKUId,
              G.SKUNAME as SKUName,
              G.COLORID as SKUColorId,
              H.ColorName as SKUColorName,
              G.CountId as SKUCountId,
              I.CountName as SKUCountName,
              CAST(A.Quantity AS DOUBLE PRECISION) as StockPositionQuantity,
              CAST(A.ShadowQuantity AS DOUBLE PRECISION) as StockPositionShadowQuantity,
              CAST(A.RejectedQuantity AS DOUBLE PRECISION) as StockPositionRejectedQuantity,
              CAST(A.ReworkQuantity AS DOUBLE PRECISION) as StockPositionReworkQuantity,
              CAST(A.OtherQuantity AS DOUBLE PRECISION) as StockPositionOtherQuantity
              from 
              TSTOCKPOSITION A,
              MORGANIZATIONUNIT B,
              MSTORE C,
              MWORKCENTER D,
              MPARTYBRANCH E,
              MITEM F,
              MSKU G,
              MCOLOR H,
              MCOUNT I
              where 1=1
              and A.OUID = B.OUID
              and A.STOREID = C.STOREID
              and A.WORKCENTERID = D.WORKCENTERID
              and A.PARTYBRANCHID = E.PARTYBRANCHID
              and A.ITEMID = F.ITEMID
              and A.SKUID = G.SKUID
              and G.COLORID = H.COLORID
              and G.COUNTID = I.COUNTID
              and A.OUId=:ouid
              and A.StoreId=:storeid 
";


                string[] ReplaceStringSelect = { "ouid", "storeid" };
                // Positions line up with the names above: ouid takes OUId and storeid takes
                // StoreId.
                object[] ReplaceStringSelectValues = { StockPositionDTO.OUId, StockPositionDTO.StoreId };
                Hql = commonFunctionFrameDAL.ChangedByNamedParam(Hql, ReplaceStringSelect, ReplaceStringSelectValues);

                // The quantity columns are cast to double precision in SQL before being mapped
                // onto StockPositionDTO.
                return genericFrameDAL.ExceuteSelectQuery<StockPositionDTO>(Hql, LoginDTO);

            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                genericFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }
        #endregion


        #region MMHeadSelectListForNCR
        /// <summary>
        /// Returns one page of MM headers for the NCR list. FirstNumber and MaxResult are passed to
        /// the lazy-loading DAL as the page bounds. The header is joined to its details so that
        /// ItemId and SKUId criteria can filter on detail columns. DISTINCT keeps a header with
        /// several matching details to a single row.
        /// </summary>
        public List<MMHeadDTOForNCR> MMHeadSelectListforNCR(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The Execute Select Query Used
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            try
            {
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = "";

                // The Select Query Used
            
                Hql = @"select distinct
            mmhead.DOCUMENTID as Id,
            mmhead.DOCUMENTNUMBER as DocumentNumber,
            mmhead.DOCUMENTDATE as DocumentDate,
            mmhead.REFERENCENUMBER as ReferenceNumber,
            mmhead.REFERENCEDATE as ReferenceDate
            from TMMHEAD mmhead,TMMDETAIL mmdetail 
            where mmhead.DOCUMENTID=mmdetail.DOCUMENTID 
";
                // Apply the Additional Criteria Optional
               
                Hql = ApplyMMHeadSelectListforNCR(Hql, CriteriaDTO, LoginDTO);
                // Criteria are applied twice, first the caller's and then the user's own from
                // LoginDTO. Both sets end up in the same query. A null set leaves the text
                // unchanged.
                Hql = ApplyMMHeadSelectListforNCR(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

               // Execute the Select Query and Return the Result
               List<MMHeadDTOForNCR> MMHeadDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadDTOForNCR>(Hql, LoginDTO,FirstNumber, MaxResult);

                // The read runs inside the lazy-loading DAL's unit of work, so it is committed
                // before the list is returned.
                genericLazyLoadingFrameDAL.Commit();
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                // The DAL may still be null if its constructor threw. Only an opened one is rolled
                // back.
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                genericLazyLoadingFrameDAL = null;
            }
        }


        /// <summary>
        /// Maps criteria property names to the mmhead or mmdetail columns used in the NCR query.
        /// ApplyCriteria then adds the matching conditions to Hql. The aliases mmhead and mmdetail
        /// must exist in the query this is applied to.
        /// </summary>
        public string ApplyMMHeadSelectListforNCR(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // With no criteria, the query text is returned as it came in.
                if (CriteriaDTO != null)
                {
                    // The Property Name and Field Name Declaration Array
                    string[,] ArrPropertyNameFieldName ={
                                                             {"Number"              , "mmhead.DOCUMENTNUMBER"},
                                                             {"PartyBranchParty.Id" , "mmhead.PARTYID"},
                                                             {"PartyBranch.Id"      , "mmhead.PARTYBRANCHID"},
                                                             {"ItemId"              , "mmdetail.ITEMID"},
                                                             {"SKUId"               , "mmdetail.SKUID"},
                                                             {"OrganizationUnit.Id" , "mmhead.OUID"},
                                                             {"Period.Id"           , "mmhead.PERIODID"},
                                                             {"StockPosting"      , "mmhead.STOCKPOSTING"},                                                             
                                                        };
                    // Convert the Normal Sql Query To Parameterized Query Format
                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, ArrPropertyNameFieldName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }
        
        #endregion

        #region StockTransferPlanForMM
        /// <summary>
        /// Builds a stock-transfer-plan query in a pooled StringBuilder. It adds the caller's and
        /// the user's criteria, then a GROUP BY per item and SKU. The HAVING clause keeps a group
        /// only if its transferable quantity is positive. Columns that can be null, such as bill,
        /// instrument and allocation-line numbers, come back as -1 through isnull.
        /// </summary>
        public List<StockTransferPlanDTO> StockTransferPlanForMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The Execute Select Query Used
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            try
            {
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The builder is borrowed from the shared pool and handed back after the commit
                // below.
                StringBuilder Sb = StringPool.Pool.Get();

                // The Select Query Used
                Sb.Append(@"Select 
            NUMBER as Number,
            isnull(BILLSLNO,-1) as BillSLNo,
            ALLOCATIONTYPE as AllocationType,
            ALLOCATIONNUMBER as AllocationNumber,
            ALLOCATIONDATE as AllocationDate,
            DUEDATE as  DueDate,
            FULLAMOUNT as FullAmount,
            ALLOCATIONDEBIT as AllocationDebit,
            ALLOCATIONCREDIT as  AllocationCredit,
            isnull(INSTRUMENTSLNO,-1) as  InstrumentSlno,
            INSTRUMENTTYPEID as  InstrumentTypeId,
            INSTRUMENTNO as InstrumentNo,
            INSTRUMENTDATE as InstrumentDate,
            AMOUNT as Amount ,
            CURRENCYID as CurrencyId,
            BANK as Bank ,
            BRANCH as Branch,
            FAVOURING as Favouring ,
            INSTRUMENTSTATUS as InstrumentStatus,
            SLNO as Slno,
            OUID as OuId,
            PERIODID as PeriodId,
            VOUCHERBIZTYPEID as BizTypeId,
            isnull(ALLOCATIONLINEID,-1) as AllocationLineId 
            from 
            DUmpinvoicevoucher:tableid
");

               
                // Criteria go in before the GROUP BY, because conditions must precede grouping in
                // SQL.
                Sb = ApplyStockTransferPlanForMM(Sb, CriteriaDTO, LoginDTO);
                Sb = ApplyStockTransferPlanForMM(Sb, LoginDTO.UserCriteriaDTO, LoginDTO);

                // A newline keeps the appended GROUP BY from running into the last criteria text.
                Sb.Append(Environment.NewLine);
                // The CASE takes the smaller of the source quantity and the pending quantity.
                // Pending is ordered minus loaded minus canceled, less the stock position. For
                // example, source 10, pending 15 and stock 3 give min(10, 12) = 10, which is kept.
                // Pending 3 with stock 3 gives 0, and the group is dropped.
                Sb.Append(@" GROUP BY 
                  C.ITEMID, 
                  I.ITEMCODE, 
                  I.ITEMNAME,I.MaterialAccountId,  
                  C.SKUID, 
                  S.SKUCODE, 
                  S.SKUNAME, 
                  I.CASECOUNT 
                  HAVING 
                  CASE WHEN MAX(SOURCE.QUANTITY) >= (SUM(B.QUANTITY - B.LOADEDQUANTITY - B.CANCELEDQUANTITY) - MAX((SP.QUANTITY))) THEN (SUM(B.QUANTITY - B.LOADEDQUANTITY - B.CANCELEDQUANTITY) - MAX((SP.QUANTITY))) 
                  ELSE MAX(SOURCE.QUANTITY) END >0");

                // Execute the Select Query and Return the Result
                List<StockTransferPlanDTO> StockTransferPlanDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<StockTransferPlanDTO>(Sb.ToString(), LoginDTO);

                genericLazyLoadingFrameDAL.Commit();
                // The builder returns to the pool only after the string has been read and the
                // query committed.
                StringPool.Pool.Return(Sb);
                return StockTransferPlanDTO;
            }
            catch (Exception ex)
            {
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                genericLazyLoadingFrameDAL = null;
            }
        }


        /// <summary>
        /// Maps FromStoreId to the source store, ToStoreId to A's store and PeriodFromDate to A's
        /// booking date. ApplyCriteriaSb then appends the conditions to Sb. A null CriteriaDTO
        /// returns Sb untouched.
        /// </summary>
        public StringBuilder ApplyStockTransferPlanForMM(StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The Property Name and Field Name Declaration Array
                    string[,] ArrPropertyNameFieldName ={
                                                             {"FromStoreId"                , "SOURCE.STOREID"},
                                                             {"ToStoreId"                  , "A.STOREID"},
                                                             {"PeriodFromDate"             , "A.BOOKINGDATE"},                                        
                                                        };
                    // Convert the Normal Sql Query To Parameterized Query Format
                    Sb = commonFunctionFrameDAL.ApplyCriteriaSb(Sb, ArrPropertyNameFieldName, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }
        #endregion


        #region  For Commit

        /// <summary>
        /// Builds a vehicle-id lookup by vehicle number. A null number becomes an empty string, and
        /// single quotes are doubled. For example, AB'1 yields VEHICLENUMBER='AB''1'.
        /// </summary>
        public string GetVehicleIdForMMSave(string VehicleNumber)
        {
            try
            {
                return @"select VEHICLEID as Id from MVEHICLE where VEHICLENUMBER='" + (VehicleNumber ?? "").Replace("'", "''") + "'";
               
            }
            catch (Exception ex)
            {				
				throw ex;
            }
        }


        /// <summary>
        /// SELECT INTO with the always-false 1&lt;&gt;1 copies the TMMDETAIL column layout into the
        /// session temp table #TMPITEMDETAILS with no rows. It must run before the insert, update
        /// and drop strings below.
        /// </summary>
        public string TempTableCreateForMMHead()
        {
            try
            {
                return @"select STOREID,ITEMID,SKUID,RATE,BALANCEQUANTITY,DOCUMENTID,DOCUMENTDETAILID,ITEMNETCOST into #TMPITEMDETAILS from TMMDETAIL where 1<>1";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns only the INSERT prefix, ending at VALUES. The caller appends one or more
        /// parenthesised value tuples in the listed column order.
        /// </summary>
        public string InserIntoTempForMM()
        {
            try
            {
                return @"INSERT INTO #TMPITEMDETAILS (STOREID,ITEMID,SKUID,RATE,BALANCEQUANTITY,DOCUMENTID,DOCUMENTDETAILID,ITEMNETCOST) VALUES";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Wraps the caller's INTO clauses in Oracle's INSERT ALL. That statement needs a trailing
        /// subquery; selecting from dual yields one row, so each INTO clause inserts once.
        /// </summary>
        public string InserIntoTempForMMOracle(string FieldsForTemp)
        {
            try
            {
                return @"INSERT ALL " + FieldsForTemp + " select * from dual";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads the GST, unit-of-measure, conversion-factor and applicability flags of the given
        /// items. ItemIds is first rebuilt as a plain numeric list.
        /// </summary>
        public string GetItemDetailsForMMSave(string ItemIds)
        {
            try
            {
                return @"select GSTTYPE as ItemGSTType,ITEMID as ItemId,GSTTABLEID as GSTTableId,stockuomid as StockUOMId,PURCHASEUOMID as PurchaseUOMId, CAST(conversionfactor AS DOUBLE PRECISION) as ItemConversionFactor,ISSTYLEAPPLICABLE as ItemIsStyleApplicable,ISCOLORAPPLICABLE as ItemIsColorApplicable,ISSIZEAPPLICABLE as ItemIsSizeApplicable,ISMAKEAPPLICABLE as ItemIsMakeApplicable,ISPRICEPOINTAPPLICABLE as ItemIsPricePointApplicable,ISGRADEAPPLICABLE as ItemIsGradeApplicable,ISSEASONAPPLICABLE as ItemIsSeasonApplicable from MITEM where ITEMID in(" + ToNumericIdList(ItemIds) + ")";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the highest revision number among headers sharing the primary document. ISNULL
        /// makes it 0 when there are none yet. Revision numbers are cast to numeric, so they are
        /// compared by value rather than as text.
        /// </summary>
        public string GetPrimaryDocumentNumberForMMSave(int AllotedHeaderObjectId)
        {
            try
            {
                return @"SELECT  ISNULL(MAX(CAST (REVISIONNUMBER AS NUMERIC)),0) FROM TMMHEAD WHERE PRIMARYDOCUMENTID=" + AllotedHeaderObjectId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up the delivery OU configured for the user's working OU.
        /// </summary>
        public string GetDeliveryOUForMMSave(LoginDTO LoginDTO)
        {
            try
            {
                return @"select DELIVERYOUID as DeliveryOuId from MOULEVELSETTING where OUID=" + LoginDTO.WorkOUId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one Oracle INTO clause up to the opening parenthesis. The caller adds the values
        /// and the closing parenthesis, then passes the joined clauses to InserIntoTempForMMOracle.
        /// </summary>
        public string TempInserIntoTempForMMOracle()
        {
            try
            {
                return @"INTO TMPITEMDETAILS (STOREID,ITEMID,SKUID,RATE,BALANCEQUANTITY,DOCUMENTID,DOCUMENTDETAILID,ITEMNETCOST) VALUES(";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds two SQL Server statements in one string. The first copies each temp-table rate
        /// and net cost onto MITEM for every OU. The second does the same on MITEMOU rows of the
        /// working OU. When an item has several temp rows, which row's values land is not fixed.
        /// </summary>
        public string LastPurcahseRateUpdateForMM(LoginDTO LoginDTO)
        {
            try
            {
                string Sql = "update MITEM set LASTPURCHASERATE = b.rate,PURCHASECOSTNLC=b.ITEMNETCOST from MITEM a,#TMPITEMDETAILS b where a.ITEMID = b.ITEMID \n";
                
                Sql = Sql + " update MITEMOU set LASTPURCHASERATE = b.rate,PURCHASECOSTNLC=b.ITEMNETCOST from MITEMOU a,#TMPITEMDETAILS b where a.ITEMID = b.ITEMID and a.OUID=" + LoginDTO.WorkOUId;

                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Oracle form of the item rate update. ROWNUM &lt;= 1 keeps the subquery to one row when
        /// an item has several temp rows. WHERE EXISTS leaves items absent from the temp table
        /// unchanged rather than set to null.
        /// </summary>
        public string ItemLastPurcahseRateUpdateForMMOracle()
        {
            try
            {
                return @" update Mitem a set a.LASTPURCHASERATE=(select Rate from TMPITEMDETAILS b where b.itemid=a.itemid and ROWNUM <= 1) where exists  (SELECT *  FROM TMPITEMDETAILS b              WHERE b.itemid =a.itemid) ";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Same as the item rate update, limited to MITEMOU rows of the user's working OU.
        /// </summary>
        public string ItemOULastPurcahseRateUpdateForMMOracle(LoginDTO LoginDTO)
        {
            try
            {
                return @" update MitemOU a set a.LASTPURCHASERATE=(select Rate from TMPITEMDETAILS b where b.itemid=a.itemid and ROWNUM <= 1) where exists  (SELECT *  FROM TMPITEMDETAILS b              WHERE b.itemid =a.itemid) and ouid="+LoginDTO.WorkOUId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Oracle update of PURCHASECOSTNLC from ITEMNETCOST, with the same one-row and EXISTS
        /// guards as the rate update.
        /// </summary>
        public string ItemPurchaseCostNLCUpdateForMMOracle()
        {
            try
            {
                return @"update Mitem a set a.PURCHASECOSTNLC=(select ITEMNETCOST from TMPITEMDETAILS b where b.itemid=a.itemid and ROWNUM <= 1) where exists  (SELECT *  FROM TMPITEMDETAILS b              WHERE b.itemid =a.itemid)";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// OU-level counterpart of the cost update, restricted to the working OU.
        /// </summary>
        public string ItemOUPurchaseCostNLCUpdateForMMOracle(LoginDTO LoginDTO)
        {
            try
            {
                return @" update MitemOU a set a.PURCHASECOSTNLC=(select ITEMNETCOST from TMPITEMDETAILS b where b.itemid=a.itemid and ROWNUM <= 1) where exists  (SELECT *  FROM TMPITEMDETAILS b              WHERE b.itemid =a.itemid) and ouid=" + LoginDTO.WorkOUId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Drops the SQL Server temp table. It goes last, after every statement that reads
        /// #TMPITEMDETAILS.
        /// </summary>
        public string DropTempTableForSave()
        {
            try
            {
                return @"DROP TABLE #TMPITEMDETAILS";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Finds the OU-level settings tied to a party and returns each one's inter-MM business
        /// transaction id together with its OU id, aliased as Id.
        /// </summary>
        public string GetInterMMBizIdForMMSAVE(int PartyId)
        {
            try
            {
                return @"SELECT INTERMMBIZTRANSACTIONID AS InterMMBiztransactionId,OUID as Id FROM MOULEVELSETTING WHERE PARTYID=" + PartyId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Its two id parameters match the columns GetInterMMBizIdForMMSAVE returns. The lookup is
        /// also narrowed to the user's working period, so a transaction type set up in another
        /// period is not found.
        /// </summary>
        public string GetBizTypeDetailsForInterMMSave(int InterBiztransactionId, int OuId, LoginDTO LoginDTO)
        {
            try
            {
                return @"SELECT BIZTRANSACTIONTYPEID AS Id,ISINTERCOMPANYTRACKING as IsIntercompany,STOREID as StoreId FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONID=" + InterBiztransactionId + " AND OUID=" + OuId + " AND PERIODID=" + LoginDTO.WorkPeriodId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the party and party branch configured for the user's working OU.
        /// </summary>
        public string GetPartyForInterCompanyMMSave(LoginDTO LoginDTO)
        {
            try
            {
                return @"SELECT PARTYID AS PartyId,PARTYBRANCHID as PartyBranchId FROM MOULEVELSETTING WHERE OUID=" + LoginDTO.WorkOUId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Finds addresses attached to a party branch under a fixed object-type id.
        /// </summary>
        public string AddressAssigningForInterMMSAVE(int PartyBranchId)
        {
            try
            {
                return @"SELECT ADDRESSID as AddressId FROM MADDRESS WHERE OBJECTTYPEID=-1899999839 AND OBJECTID=" + PartyBranchId;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets DOCUMENTSTATUS to 3 on every listed header. The ids are normalised first, so "12,
        /// 15" becomes IN (12,15).
        /// </summary>
        public string UpdateGSTAdvancePostingForMM(string GSTDocumentIds)
        {
            try
            {
                return @"UPDATE TMMHEAD SET DOCUMENTSTATUS=3 WHERE DOCUMENTID IN (" + ToNumericIdList(GSTDocumentIds) + ")";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds a comma-separated id string as plain integers. Blanks and empty entries are
        /// skipped; a null input gives an empty string. A non-integer entry throws FormatException,
        /// and a value outside the long range throws OverflowException. For example, " 5, 7,,"
        /// yields "5,7".
        /// </summary>
        private static string ToNumericIdList(string Ids)
        {
            // The invariant culture keeps parsing and output free of locale-specific signs or
            // separators.
            return string.Join(",", (Ids ?? "").Split(',')
                .Select(s => s.Trim())
                .Where(s => s.Length > 0)
                .Select(s => long.Parse(s, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }
        #endregion
    }
}
