/*
 * Loads production records and work-order lists and returns them as JSON strings, and saves
 * batches of production work orders. Most methods follow one pattern: build an NHibernate-backed
 * session object from the login, call a data-access method, serialize the result, Commit, and on
 * any exception Rollback and rethrow. GetProduction is the heavy path. It converts a Production
 * entity to its DTO, then walks each nested level (details, processes, operations, resources,
 * stoppages), turning stored minute counts into hh:mm text, and adds routing, lot, pack, parameter
 * and reason data. SaveProductionWorkOrder shares one session across several saves so they commit
 * or roll back together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using TalraVia.DTO.MMHead;
using TalraVia.CustomCode.MMHead;

using TalraVia.Poco;
using TalraVia.DTO.Production;
using TalraVia.CustomCode.Production;

using Evrenia.FrameworkDAL.Constant;
using Evrenia.CostingDAL.DTO.ResourceType;

using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Indent;
using Evrenia.MMBLL.QualityParameter;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.ItemReason;
using Evrenia.MMBLL.ItemReason;
using TalraVia.DTO.Pack;
using Evrenia.AdminDAL.DTO.Calendar;


namespace Evrenia.MMBLL.Production
{
    public partial class ProductionBLL : IProductionBLL
    {
        /// <summary>
        /// Returns the resource-type picklist as JSON. No session object is created here; the DAL
        /// call gets only the criteria and login. Any exception is rethrown after the finally block
        /// clears the two locals.
        /// </summary>
        public string ResourceTypePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            IProductionDAL DAL = new ProductionDAL();
            try
            {
                List<ResourceTypePicklistDTO> ResourceTypeDTOs = DAL.ResourceTypePicklist(CriteriaDTO, LoginDTO);
                return ICommonFunction.SerializeJson(ResourceTypeDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunction = null;
                DAL = null;
            }
        }
        /// <summary>
        /// Builds the full JSON for one production by id. The session created below is passed to
        /// the quality-parameter lookup and used for the raw SQL queries, so every read here runs
        /// through it until Commit or Rollback.
        /// </summary>
        public string GetProduction(int ProductionId, LoginDTO LoginDTO)
        {
            // Starts as null so the catch block can tell whether the session was ever created.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();

            IMMHeadDAL MMHeadDAL = new MMHeadDAL();

            // One reason helper is created up front and reused for every detail in the loop below.
            ItemReasonLIB itemReasonlib = new ItemReasonLIB();
            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                TalraVia.Poco.Production Production = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Production>(ProductionId, LoginDTO, null);
                ProductionDTO ProductionDTO = new ProductionDTO();
                // The loops below write into the DTO's arrays at the same positions as the
                // entity's arrays. The conversion must keep each collection's count and order, or
                // the writes land on the wrong item or go out of range.
                ProductionDTO = ICommonFunction.GenericConversionPocoToDTo<ProductionDTO>(Production);
                for (int ProductionResourcecount = 0; ProductionResourcecount < Production.ProductionResourceArray.Count; ProductionResourcecount++)
                {
                    // StartTime and EndTime hold minutes. FromMinutes with the hh\:mm format gives
                    // clock text, so 570 becomes 09:30. hh is only the hours component, so 1500
                    // minutes (one day and one hour) prints as 01:00. The same conversion repeats
                    // at every nested level below.
                    TimeSpan t = TimeSpan.FromMinutes(Production.ProductionResourceArray[ProductionResourcecount].StartTime);

                    string startTime = t.ToString(@"hh\:mm");
                    ProductionDTO.ProductionResourceArray[ProductionResourcecount].ProductionResourceCalStartTime = Convert.ToString(startTime);

                    TimeSpan e = TimeSpan.FromMinutes(Production.ProductionResourceArray[ProductionResourcecount].EndTime);

                    string endTime = e.ToString(@"hh\:mm");
                    ProductionDTO.ProductionResourceArray[ProductionResourcecount].ProductionResourceCalEndTime = Convert.ToString(endTime);
                }



                #region MMParameter

                IQualityParameterLIB qualityParameterLIB = new QualityParameterLIB();
                // Parameters are looked up by the production's transaction type, with this
                // production given as both the header object and the object. The open session is
                // passed in.
                List<MMParameterDTO> MMParameterDTOs = qualityParameterLIB.GetQualityParameterList(Production.BIZTransactionType.Id,
                   EntityConstant.ObjectProduction, Production.Id, EntityConstant.ObjectProduction, Production.Id, LoginDTO, GenericLazyLoadingFrameDAL);
                // ParameterArray is replaced only by a non-empty list. With no parameters, the DTO
                // keeps whatever the conversion put there.
                if (MMParameterDTOs.Count != 0)
                {
                    ProductionDTO.ParameterArray = MMParameterDTOs;
                }
                #endregion
                for (int detailcount = 0; detailcount < Production.ProductionDetailArray.Count; detailcount++)
                {
                    // The same minutes-to-hh:mm conversion is applied to each detail's own start
                    // and end.
                    TimeSpan t = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].StartTime);

                    string startTime = t.ToString(@"hh\:mm");
                    ProductionDTO.ProductionDetailArray[detailcount].ProductionDetailCalStartTime = Convert.ToString(startTime);

                    TimeSpan e = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].EndTime);

                    string endTime = e.ToString(@"hh\:mm");
                    ProductionDTO.ProductionDetailArray[detailcount].ProductionDetailCalEndTime = Convert.ToString(endTime);

                    #region ProductionRoutingParameterLoad

                    // The routing detail id of the detail's indent line is written into the query
                    // text with ToString. IndentDetail must be present on every detail, or this
                    // line throws a NullReferenceException and control goes to the catch.
                    string QueryString = "select PARAMETERSETID as Id from MROUTINGVERSIONDETAIL where ROUTINGDETAILID=" + Production.ProductionDetailArray[detailcount].IndentDetail.RoutingDetailId.ToString();
                    List<ProductionPicklistDTO> list = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionPicklistDTO>(QueryString, LoginDTO, -1, -1, null);
                    // Only the first returned row is used. With no matching routing row,
                    // RoutingParameterSetId is left as the conversion set it.
                    if (list.Count > 0)
                    {
                        ProductionDTO.ProductionDetailArray[detailcount].RoutingParameterSetId = list[0].Id;
                    }
                    #endregion

                    // Lots are fetched per detail. Only those whose header is this production and
                    // whose header type is the production entity are kept.
                    IList<LotDetail> LotDetails = MMHeadDAL.GetLotDetail(Production.BIZTransactionType.Id, Production.Id, Production.ProductionDetailArray[detailcount].Id, LoginDTO);
                    for (int i = 0; i < LotDetails.Count; i++)
                    {
                        if (Production.Id == LotDetails[i].ObjectHeaderId && LotDetails[i].ObjectHeaderType.Id == EntityConstant.ObjectProduction)
                        {
                            LotDetailDTO LotDTO = new LotDetailDTO();
                            LotDTO = ICommonFunction.GenericConversionPocoToDTo<LotDetailDTO>(LotDetails[i]);
                            // ProductionLotArray sits on the production, not on the detail, so
                            // lots from every detail collect in one list.
                            ProductionDTO.ProductionLotArray.Add(LotDTO);
                        }
                    }

                    string sqlQuery = "";
                    // Joins pack details to pack numbers, lots, packs and the master tables for
                    // codes and names. Quantities and weights are cast to double precision, and
                    // rows are ordered by pack number. Every join is an equality in the WHERE
                    // clause, so it acts as an inner join: a pack detail whose SKU has no matching
                    // colour row, for example, is left out.
                    sqlQuery = @"Select 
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
                    // The names are paired by position with the values below: transaction type,
                    // the production entity as header type, this production's id, and the
                    // production-detail entity as object type.
                    string[] ColumnName = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid", "objecttypeid" };
                    // None of these values depend on detailcount, so each pass of the detail loop
                    // runs the same query.
                    object[] value = { Production.BIZTransactionType.Id, EntityConstant.ObjectProduction, Production.Id, EntityConstant.ObjectProductionDetail };

                    // ChangedByNamedParam takes the query together with the name and value arrays,
                    // and returns the text that is executed next.
                    sqlQuery = ICommonFunction.ChangedByNamedParam(sqlQuery, ColumnName, value);

                    List<PackDetailDTO> PackDetailDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<PackDetailDTO>(sqlQuery, LoginDTO, -1, -1, null);
                    // PackDetailArray is replaced rather than appended to, and only when rows came
                    // back.
                    if (PackDetailDTOs.Count != 0)
                    {
                        ProductionDTO.PackDetailArray = PackDetailDTOs;
                    }

                    // Reasons are fetched by production id, not by detail. Each detail therefore
                    // receives the same set, appended to its own ItemReasonArray.
                    IList<TalraVia.Poco.ItemReason> itemReasons = itemReasonlib.GetItemReason(EntityConstant.ObjectProduction, Production.Id, LoginDTO);
                    for (int j = 0; j < itemReasons.Count; j++)
                    {
                        ItemReasonDTO itemReasonDTO = new ItemReasonDTO();
                        itemReasonDTO = ICommonFunction.GenericConversionPocoToDTo<ItemReasonDTO>(itemReasons[j]);
                        ProductionDTO.ProductionDetailArray[detailcount].ItemReasonArray.Add(itemReasonDTO);
                    }

                    // Stoppages recorded directly on the detail get the same hh:mm text for their
                    // start and end.
                    for (int ProductionStoppagecount = 0; ProductionStoppagecount < Production.ProductionDetailArray[detailcount].ProductionStoppageArray.Count; ProductionStoppagecount++)
                    {
                        TimeSpan st = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionStoppageArray[ProductionStoppagecount].StartTime);

                        string stoppageStartTime = st.ToString(@"hh\:mm");
                        ProductionDTO.ProductionDetailArray[detailcount].ProductionStoppageArray[ProductionStoppagecount].ProductionStoppageCalStartTime = Convert.ToString(stoppageStartTime);

                        TimeSpan se = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionStoppageArray[ProductionStoppagecount].EndTime);

                        string stoppageEndTime = se.ToString(@"hh\:mm");
                        ProductionDTO.ProductionDetailArray[detailcount].ProductionStoppageArray[ProductionStoppagecount].ProductionStoppageCalEndTime = Convert.ToString(stoppageEndTime);
                    }

                    // Processes hold operations, operations hold resources, and resources hold
                    // stoppages. Each level gets its start and end text at the same index in the
                    // DTO tree as in the entity tree.
                    for (int ProductionProcessscount = 0; ProductionProcessscount < Production.ProductionDetailArray[detailcount].ProductionProcessArray.Count; ProductionProcessscount++)
                    {
                        TimeSpan pt = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].StartTime);

                        string processStartTime = pt.ToString(@"hh\:mm");
                        ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionProcessCalStartTime = Convert.ToString(processStartTime);

                        TimeSpan pe = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].EndTime);

                        string processEndTime = pe.ToString(@"hh\:mm");
                        ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionProcessCalEndTime = Convert.ToString(processEndTime);

                        for (int ProductionOperationcount = 0; ProductionOperationcount < Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray.Count; ProductionOperationcount++)
                        {
                            TimeSpan RPArray = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].StartTime);

                            string RPArray1 = RPArray.ToString(@"hh\:mm");
                            ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionOperationCalStartTime = Convert.ToString(RPArray1);

                            TimeSpan RPArray2 = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].EndTime);

                            string RPArray3 = RPArray2.ToString(@"hh\:mm");
                            ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionOperationCalEndTime = Convert.ToString(RPArray3);

                            // These resources belong to one operation and are separate from the
                            // production-level resources converted at the top of the method.
                            for (int RPcount = 0; RPcount < Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray.Count; RPcount++)
                            {

                                TimeSpan t1 = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].StartTime);

                                string startTime1 = t1.ToString(@"hh\:mm");
                                ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].ProductionResourceCalStartTime = Convert.ToString(startTime1);

                                TimeSpan e1 = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].EndTime);

                                string endTime1 = e1.ToString(@"hh\:mm");
                                ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].ProductionResourceCalEndTime = Convert.ToString(endTime1);

                                // Innermost level: stoppages under each operation resource,
                                // converted the same way.
                                for (int PSTcount = 0; PSTcount < Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].ProductionStoppageArray.Count; PSTcount++)
                                {

                                    TimeSpan t2 = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].ProductionStoppageArray[PSTcount].StartTime);

                                    string startTime2 = t2.ToString(@"hh\:mm");
                                    ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].ProductionStoppageArray[PSTcount].ProductionStoppageCalStartTime = Convert.ToString(startTime2);

                                    TimeSpan e2 = TimeSpan.FromMinutes(Production.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].ProductionStoppageArray[PSTcount].EndTime);

                                    string endTime2 = e2.ToString(@"hh\:mm");
                                    ProductionDTO.ProductionDetailArray[detailcount].ProductionProcessArray[ProductionProcessscount].ProductionOperationArray[ProductionOperationcount].ProductionResourceArray[RPcount].ProductionStoppageArray[PSTcount].ProductionStoppageCalEndTime = Convert.ToString(endTime2);
                                }
                            }
                        }
                    }
                }
                // Serialization runs before Commit, while the session is still open, so everything
                // the DTO needs is read within it.
                string ProductionDTOJSON = ICommonFunction.SerializeJson(ProductionDTO);

                // If Commit throws, the already-built JSON is not returned. Control goes to the
                // catch, which rolls back and rethrows.
                GenericLazyLoadingFrameDAL.Commit();
                return ProductionDTOJSON;
            }
            catch (Exception ex)
            {
                // The session is null only if its constructor threw, and then there is nothing to
                // roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }

            finally
            {
                GenericLazyLoadingFrameDAL = null;
                ICommonFunction = null;
                MMHeadDAL = null;
            }
        }
        /// <summary>
        /// Saves several productions in one session. Each SaveProduction call receives the shared
        /// session, and the session is flushed after each one. A single Commit at the end makes the
        /// batch all-or-nothing: if the third of five saves throws, the rollback covers the first
        /// two as well. An empty list commits nothing and returns true. The method either returns
        /// true or throws; it never returns false.
        /// </summary>
        public bool SaveProductionWorkOrder(List<ProductionDTO> ProductionDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // The session is built from the login before the loop, so every save in the batch
                // uses the same one.
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                for (int i = 0; i < ProductionDTOs.Count; i++)
                {
                    SaveProduction(ProductionDTOs[i], LoginDTO, GenericLazyLoadingFrameDAL);
                    GenericLazyLoadingFrameDAL.SessionFlush();
                }

                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
        }

        /// <summary>
        /// Returns work orders with assigned resources as JSON for the given criteria. A session is
        /// created, committed, and on failure rolled back around the call, while the DAL method
        /// receives only the criteria and login.
        /// </summary>
        public string ResourceAssignedWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IProductionDAL DAL = new ProductionDAL();
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                List<WorkOrderResourceAssignedDTO> WorkOrderResourceAssignedDTOs = DAL.WorkOrderResourceAssigned(CriteriaDTO, LoginDTO);
                string WorkOrderResourceAssignedJSON = ICommonFunction.SerializeJson(WorkOrderResourceAssignedDTOs);
                GenericLazyLoadingFrameDAL.Commit();
                return WorkOrderResourceAssignedJSON;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                DAL = null;
                ICommonFunction = null;
            }
        }

        /// <summary>
        /// Picks one of three indent picklists based on two flags in the criteria. Both flags
        /// default to 1, so a null CriteriaDTO, or one without these fields, gives the standard
        /// IndentPicklist, which is then called with the same criteria.
        /// </summary>
        public string IndentPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IProductionDAL ProdctionDAL = new ProductionDAL();
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                int dismantlingpicklist = 1;
                int reprocesspicklist = 1;
                if (CriteriaDTO != null)
                {
                    // Every attribute in every section is checked, and when a field name appears
                    // more than once, the last value found wins. SectionCriteriaList, each
                    // AttributesCriteriaList and each FieldName must be non-null, because they are
                    // iterated or lower-cased here.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Names are compared in lower case, so the incoming field name may use
                            // any casing.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "dismantlingpicklist")
                            {
                                // Convert.ToInt16 throws for text that is not a whole number in
                                // the Int16 range, which sends control to the catch and rethrows.
                                dismantlingpicklist = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            // The field is matched exactly against "reporcessspicklist". A field
                            // under any other name leaves reprocesspicklist at 1.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "reporcessspicklist")
                            {
                                reprocesspicklist = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                        }
                    }
                }
                // Dismantling 1 and reprocess 1 gives IndentPicklist. Dismantling 1 and any other
                // reprocess value, such as 0, gives IndentPicklistRework. Any dismantling value
                // other than 1 gives DismantlingIndentPicklist, whatever reprocess is. Only that
                // last path returns a different DTO type.
                if (dismantlingpicklist == 1)
                {
                    string IndentDTOsJSON = "";
                    if (reprocesspicklist == 1)
                    {
                        List<IndentPicklistDTO> IndentDTOs = ProdctionDAL.IndentPicklist(CriteriaDTO, LoginDTO);
                        IndentDTOsJSON = ICommonFunction.SerializeJson(IndentDTOs);
                    }
                    else
                    {
                        List<IndentPicklistDTO> IndentDTOs = ProdctionDAL.IndentPicklistRework(CriteriaDTO, LoginDTO);
                        IndentDTOsJSON = ICommonFunction.SerializeJson(IndentDTOs);
                    }

                    return IndentDTOsJSON;
                }
                else
                {
                    List<IndentPicklistDismantlingDTO> IndentDTOs = ProdctionDAL.DismantlingIndentPicklist(CriteriaDTO, LoginDTO);
                    return ICommonFunction.SerializeJson(IndentDTOs);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ProdctionDAL = null;
                ICommonFunction = null;
            }
        }

        /// <summary>
        /// Same shape as ResourceAssignedWorkOrder, but returns the work-order resources still
        /// pending as JSON.
        /// </summary>
        public string WorkOrderResourcePending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IProductionDAL DAL = new ProductionDAL();
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                List<WorkOrderResourcePendingDTO> WorkOrderResourcePendingDTOs = DAL.WorkOrderResourcePending(CriteriaDTO, LoginDTO);
                string WorkOrderResourcePendingJSON = ICommonFunction.SerializeJson(WorkOrderResourcePendingDTOs);
                GenericLazyLoadingFrameDAL.Commit();
                return WorkOrderResourcePendingJSON;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                DAL = null;
                ICommonFunction = null;
            }
        }

        /// <summary>
        /// Passes the status DTO to UpdateIndentDetail and, after Commit, returns its result string
        /// unchanged. What that string holds is decided by the DAL.
        /// </summary>
        public string UpdateWOStatus(WorkOrderStatusDTO WorkOrderStatusDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IProductionDAL DAL = new ProductionDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string Result = DAL.UpdateIndentDetail(WorkOrderStatusDTO, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return Result;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                DAL = null;
            }
        }

        /// <summary>
        /// Returns the assigned-resource list used for availability checking as JSON, with the same
        /// create, commit, rollback and rethrow pattern as the other list methods.
        /// </summary>
        public string AvailabilityChecking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            IProductionDAL DAL = new ProductionDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                List<AvailabiltyResourceDTO> AvailabiltyResourceDTO = DAL.GetAssignedResourceList(CriteriaDTO, LoginDTO);
                string AvailabiltyResourceDTOJSON = ICommonFunction.SerializeJson(AvailabiltyResourceDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return AvailabiltyResourceDTOJSON;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                ICommonFunction = null;
                DAL = null;
            }
        }

        /// <summary>
        /// FirstNumber and MaxResult pass straight through to the DAL for paging. This method adds
        /// no bounds or defaults of its own.
        /// </summary>
        public string GetCalendarDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IProductionDAL DAL = new ProductionDAL();
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                List<CalendarDetailDTO> CalendarDetailDTO = DAL.GetCalendarDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                string CalendarDetailDTOjson = ICommonFunction.SerializeJson(CalendarDetailDTO);
                // This path calls Commit before returning, like the other list methods. The
                // failure path rolls the session back.
                GenericLazyLoadingFrameDAL.Commit();
                return CalendarDetailDTOjson;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                DAL = null;
                ICommonFunction = null;
            }
        }
    }
}
