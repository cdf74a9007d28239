/*
 * Builds HQL and SQL text for pack numbers and pack details, and the read methods run it through
 * the framework DAL objects to return DTO or entity lists. The list and report methods first scan
 * the criteria for control tags. They then pick or rewrite a base query and pass it twice through
 * their matching Apply method, first with the request criteria and then with
 * LoginDTO.UserCriteriaDTO, before appending any GROUP BY or ORDER BY. The lookup methods take an
 * optional lazy-loading DAL, create and commit their own when none is passed, and roll back on
 * failure. The update, delete, revert and OU-setting methods only return SQL strings for the
 * caller to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Collections;
using System.Globalization;
using TalraVia.DTO;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Pack;


namespace TalraVia.CustomCode.PackDetail
{
    #region PackDetailDAL
    /// <summary>
    /// Class PackDetailDAL
    /// </summary>
    public class PackDetailDAL : IPackDetailDAL
    {
        /// <summary>
        /// Lists pack numbers that match the request criteria and then the user's own criteria.
        /// Three tags read from the criteria change the query and the sort order. LoginDTO must not
        /// be null, because its UserCriteriaDTO is read without a check.
        /// </summary>
        public List<PackNumberDTO> GetPackNumberList(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,  Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // A new framework DAL is made for this call alone and is used once, for the query near
            // the end. Setting it to null in finally only drops the local reference; no Dispose is
            // called on it here.
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            // The catch below uses throw;, which rethrows the same exception with its original
            // stack trace, so callers see exactly what the framework call or the tag parsing
            // raised.
            try
            {
                string Query = " ";
                // Filters are added by string concatenation after where 1=1, so each one can begin
                // with and whether or not another filter came before it. The FabricPickTag branch
                // below holds a copy of this select list, so a column added here must be added
                // there as well.
                Query = @"Select 
              packnumber.Id as PackNumberId, 
              packnumber.OU.Id as OUId, 
              packnumber.OU.Code as OUCode, packnumber.OU.Name as OUName, 
              packnumber.Store.Id as StoreId, packnumber.Store.Code as StoreCode, packnumber.Store.Name as StoreName, 
              packnumber.WorkCenter.Id as WorkCenterId, packnumber.WorkCenter.Code as WorkCenterCode, packnumber.WorkCenter.Name as WorkCenterName, 
              packnumber.PartyBranch.Id as PartyBranchId, packnumber.PartyBranch.Code as PartyBranchCode, packnumber.PartyBranch.Name as PartyBranchName, 
              packnumber.Item.Id as ItemId, packnumber.Item.Code as ItemCode, packnumber.Item.Name as ItemName, 
              packnumber.SKU.Id as SKUId, packnumber.SKU.Name as SKUName, 
              packnumber.SKU.Color.Id as SKUColorId, packnumber.SKU.Color.Name as SKUColorName, 
              packnumber.SKU.Count.Id as SKUCountId, packnumber.SKU.Count.Name as SKUCountName, 
              packnumber.Lot.Id as LotId, packnumber.Lot.LotNumber as LotLotNumber, 
              packnumber.Pack.Id as PackId, packnumber.Pack.Code as PackCode, packnumber.Pack.Name as PackName, 
              packnumber.Number as PackNumberNumber, 
              packnumber.PackType as PackNumberPackType, 
              packnumber.Quantity as PackNumberQuantity, 
              packnumber.ShadowQuantity as PackNumberShadowQuantity, 
              packnumber.Shortage as PackNumberShortage, 
              packnumber.Excess as PackNumberExcess, 
              packnumber.NetQuantity as PackNumberNetQuantity, 
              packnumber.GoodQuantity as PackNumberGoodQuantity, 
              packnumber.RejectedQuantity as PackNumberRejectedQuantity, 
              packnumber.ReworkQuantity as PackNumberReworkQuantity, 
              packnumber.OtherQuantity as PackNumberOtherQuantity, 
              packnumber.GrossWeight as PackNumberGrossWeight, 
              packnumber.NetWeight as PackNumberNetWeight, 
              packnumber.StartDate as PackNumberStartDate, 
              packnumber.ExpiryDate as PackNumberExpiryDate, 
              packnumber.Points as PackNumberPoints, 
              packnumber.Shade as PackNumberShade, 
              packnumber.Status as PackNumberStatus, 
              packnumber.Pick as PackNumberPick  
           from 
              PackNumber packnumber 
           where 
              1=1    
";
                // A value of -1 means the tag was not sent. Each tag acts only when its value is
                // exactly 0.
                int JobCardCondition = 0;
                // InspectionCondition starts at 0 and becomes 1 when its field is present. The
                // three tags below act on a value of 0, but these two conditions act on 1.
                int InspectionCondition = 0;
                int fifoTag = -1;
                int lifoTag = -1;
                int FabricPickTag = -1;
                // If CriteriaDTO is null, the scan is skipped, every tag keeps its default, and
                // the base query runs with no in-memory sort. If it is not null,
                // SectionCriteriaList, each AttributesCriteriaList and each FieldName are
                // dereferenced without checks, so a null in any of them throws
                // NullReferenceException.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        // Every attribute of every section is visited and nothing stops the loop
                        // early, so if a tag occurs more than once the last one visited sets its
                        // value. For example, fifotag 0 in one section and fifotag 1 in a later
                        // section leave fifoTag at 1.
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "jobcardcondition")
                            {
                            }
                            // The field only has to be present for the inspection filter to turn
                            // on. Its value is never read.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "inspectioncondition")
                            {
                                InspectionCondition = 1;
                            }
                            // Names are lowercased before they are compared, so a field sent as
                            // FifoTag matches the same as fifotag. FieldValue is read only for the
                            // three tag fields.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fifotag")
                            {
                                // Convert.ToInt32 throws on a non-numeric value. A null value
                                // converts to 0, so it turns the ordering on.
                                fifoTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            // Only the value 0 switches a tag on. A lifotag of 1, for example,
                            // parses and sets lifoTag to 1, which is neither the -1 default nor 0,
                            // so no descending sort runs. The same holds for fifotag and
                            // fabricpicktag.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "lifotag")
                            {
                                lifoTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fabricpicktag")
                            {
                                // FabricPickTag is converted the same way as fifoTag, so a
                                // non-numeric value throws here, before the query text is finished
                                // and before anything reaches the database.
                                FabricPickTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // This replaces the whole base query, so it must run before any condition is
                // appended. Pick now comes from fabric.OnTablePick. The inner join with Fabric
                // drops every pack whose item has no Fabric row.
                if (FabricPickTag == 0)
                {
                    Query = @"Select 
              packnumber.Id as PackNumberId, 
              packnumber.OU.Id as OUId, 
              packnumber.OU.Code as OUCode, packnumber.OU.Name as OUName, 
              packnumber.Store.Id as StoreId, packnumber.Store.Code as StoreCode, packnumber.Store.Name as StoreName, 
              packnumber.WorkCenter.Id as WorkCenterId, packnumber.WorkCenter.Code as WorkCenterCode, packnumber.WorkCenter.Name as WorkCenterName, 
              packnumber.PartyBranch.Id as PartyBranchId, packnumber.PartyBranch.Code as PartyBranchCode, packnumber.PartyBranch.Name as PartyBranchName, 
              packnumber.Item.Id as ItemId, packnumber.Item.Code as ItemCode, packnumber.Item.Name as ItemName, 
              packnumber.SKU.Id as SKUId, packnumber.SKU.Name as SKUName, 
              packnumber.SKU.Color.Id as SKUColorId, packnumber.SKU.Color.Name as SKUColorName, 
              packnumber.SKU.Count.Id as SKUCountId, packnumber.SKU.Count.Name as SKUCountName, 
              packnumber.Lot.Id as LotId, packnumber.Lot.LotNumber as LotLotNumber, 
              packnumber.Pack.Id as PackId, packnumber.Pack.Code as PackCode, packnumber.Pack.Name as PackName, 
              packnumber.Number as PackNumberNumber, 
              packnumber.PackType as PackNumberPackType, 
              packnumber.Quantity as PackNumberQuantity, 
              packnumber.ShadowQuantity as PackNumberShadowQuantity, 
              packnumber.Shortage as PackNumberShortage, 
              packnumber.Excess as PackNumberExcess, 
              packnumber.NetQuantity as PackNumberNetQuantity, 
              packnumber.GoodQuantity as PackNumberGoodQuantity, 
              packnumber.RejectedQuantity as PackNumberRejectedQuantity, 
              packnumber.ReworkQuantity as PackNumberReworkQuantity, 
              packnumber.OtherQuantity as PackNumberOtherQuantity, 
              packnumber.GrossWeight as PackNumberGrossWeight, 
              packnumber.NetWeight as PackNumberNetWeight, 
              packnumber.StartDate as PackNumberStartDate, 
              packnumber.ExpiryDate as PackNumberExpiryDate, 
              packnumber.Points as PackNumberPoints, 
              packnumber.Shade as PackNumberShade, 
              packnumber.Status as PackNumberStatus, 
              fabric.OnTablePick as PackNumberPick  
           from 
              PackNumber packnumber,Fabric fabric 
           where 
              1=1  and fabric.Id=packnumber.Item.Id  
";
                }
                // When this condition is 1, a pack is dropped if its lot appears on any
                // JobCardMaterial row, because the subquery has no condition beyond 1=1. The
                // clause is appended, so it works on either the base query or the Fabric query.
                if (JobCardCondition == 1)
                {
                    Query = Query + "" +
"  and packnumber.Lot.Id not in  \r\n" +
" (select distinct \r\n" +
"  jobcardmaterial.Lot.Id \r\n" +
"  from \r\n" +
"  JobCardMaterial jobcardmaterial \r\n" +
"  where  1=1 )  \r\n";

                }
                // This excludes a pack when its lot appears on any inspection detail at all,
                // whatever that detail's status.
                if (InspectionCondition == 1)
                {
                    // For example, if lot 8 has an InspectionDetail row and lot 9 has none, only
                    // packs on lot 9 remain. Like the job card filter, this clause is appended to
                    // whichever query form FabricPickTag chose.
                    Query = Query + "" +
"  and packnumber.Lot.Id not in  \r\n" +
" (select distinct \r\n" +
"  inspectiondetail.Lot.Id \r\n" +
"  from \r\n" +
"  InspectionDetail inspectiondetail \r\n" +
"  where  1=1 )  \r\n";

                }
                // Request criteria are applied first, then the user's criteria. Both only append
                // conditions, so every filter above stays in force.
                Query = ApplyForPackNumberList(Query, CriteriaDTO, LoginDTO);
                // LoginDTO.UserCriteriaDTO may be null, and the Apply method then returns the text
                // unchanged. A null LoginDTO, however, throws here, after the request criteria
                // have already been applied.
                Query = ApplyForPackNumberList(Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                // This is the only database call in the method. Every earlier step only builds
                // text, so a bad tag value throws before any query runs.
                List<PackNumberDTO> PackNumberDTOList = GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<PackNumberDTO>(Query, LoginDTO, -1, -1, null);
                // Sorting is done in memory on the fetched list, not in the query. If both fifoTag
                // and lifoTag are 0, the descending sort runs last and wins.
                if (fifoTag == 0)
                {
                    // Example: numbers 30, 10 and 20 come back as 10, 20, 30 when fifoTag is 0.
                    // OrderBy is a stable sort, so packs that share a number keep the order the
                    // query returned them in.
                    PackNumberDTOList = PackNumberDTOList.OrderBy(o => o.PackNumberNumber).ToList();
                }
                if (lifoTag == 0)
                {
                    // With both tags at 0, this pass turns the ascending example above into 30,
                    // 20, 10. OrderByDescending is also stable, so packs with equal numbers keep
                    // their ascending relative order.
                    PackNumberDTOList = PackNumberDTOList.OrderByDescending(o => o.PackNumberNumber).ToList();
                }


                return PackNumberDTOList;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                GenericFrameDAL = null;
            }

        }

        /// <summary>
        /// Method ApplyForPackNumberList to Policy on ForPackNumberList.
        /// </summary>
        public string ApplyForPackNumberList(string Hql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null CriteriaDTO returns Hql untouched, so callers can pass
                // LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the HQL property path it filters.
                    // The paths use the packnumber alias, so this map fits only queries that
                    // declare that alias, as both GetPackNumberList forms do. Keys must be used as
                    // written: PartyBranch has no Id suffix although it maps to the id, and
                    // PackStatus filters a property that is not in the select list.
                    string[,] FieldNameAndColumn = new string[,] 
                    {
                        { "Id","packnumber.Id" },
                        { "OUId","packnumber.OU.Id" },
                        { "OUName","packnumber.OU.Name" },
                        { "StoreId","packnumber.Store.Id" },
                        { "StoreName","packnumber.Store.Name" },
                        { "WorkCenterId","packnumber.WorkCenter.Id" },
                        { "WorkCenterName","packnumber.WorkCenter.Name"},
                        { "PartyBranch","packnumber.PartyBranch.Id" },
                        { "PartyBranchName","packnumber.PartyBranch.Name" },
                        { "ItemId","packnumber.Item.Id" },
                        { "ItemName","packnumber.Item.Name" },
                        { "PackId","packnumber.Pack.Id" },
                        { "PackName","packnumber.Pack.Name" },
                        { "SKUId","packnumber.SKU.Id" },
                        { "SKUName","packnumber.SKU.Name" },
                        { "SKUColorId","packnumber.SKU.Color.Id" },
                        { "SKUColorName","packnumber.SKU.Color.Name" },
                        { "SKUCountId","packnumber.SKU.Count.Id" },
                        { "SKUCountName","packnumber.SKU.Count.Name" },
                        { "LotId","packnumber.Lot.Id" },
                        { "LotLotNumber","packnumber.Lot.LotNumber"},
                        { "PackNumber","packnumber.Number" },
                        { "Status","packnumber.Status" },
                        { "PackStatus","packnumber.PackStatus" },
                        { "NetQuantity","packnumber.NetQuantity" },
                        { "Quantity","packnumber.Quantity" },
                        { "Shade","packnumber.Shade" },
                    };
                    // ApplyCriteria receives the query, the map and both DTOs and returns the new
                    // text. This method supplies only the map and passes the result back.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, FieldNameAndColumn, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// Loads pack numbers that match all seven ids exactly. If no GenericLazy is passed, it
        /// creates one and commits it. If a caller passes one, the caller owns the commit, but a
        /// failure here still rolls that instance back.
        /// </summary>
        public IList<TalraVia.Poco.PackNumber> GetPackNumber(int OUId, int StoreId, int WorkCenterId, int PartyBranchId, int ItemId, int SKUId, int LotId,  Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // GenericLazyLoadingSetter records whether this call created the loader. After the
                // reassignment below, GenericLazy alone can no longer show whether it came from
                // the caller.
                int GenericLazyLoadingSetter = 0;
                if (GenericLazy == null)
                {
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                    GenericLazyLoadingSetter = 1;
                }
                // All seven ids are compared with =, so a pack whose OU, store, work centre, party
                // branch, item, SKU or lot is null cannot match. No argument value skips a filter;
                // even 0 is compared like any other id.
                string Query = @"Select  
               packnumber  
            from  
               PackNumber packnumber 
            where 
               1=1  
               and packnumber.OU.Id = :ouid 
               and packnumber.Store.Id = :storeid 
               and packnumber.WorkCenter.Id = :workcenterid 
               and packnumber.PartyBranch.Id = :partybranchid 
               and packnumber.Item.Id = :itemid 
               and packnumber.SKU.Id = :skuid 
               and packnumber.Lot.Id = :lotid 
";

                string[] ParamName = { "ouid", "storeid", "workcenterid", "partybranchid", "itemid", "skuid", "lotid"};
                object[] Value = { OUId, StoreId, WorkCenterId, PartyBranchId, ItemId, SKUId, LotId };
                // The values are written into the query text rather than bound. The order of
                // ParamName must match the order of Value.
                Query = CommonFunctionDAL.ChangedByNamedParam(Query, ParamName, Value);
                // The query selects whole PackNumber entities, so the result holds entity objects
                // rather than projected DTOs. An empty list means that no pack matches all seven
                // ids.
                IList<TalraVia.Poco.PackNumber> PackNumberList = GenericLazy.GetGenericCriteriaLoadQuery<TalraVia.Poco.PackNumber>(Query, LoginDTO);
                // Committing only the instance created here keeps a caller's wider transaction
                // open.
                if (GenericLazyLoadingSetter == 1)
                {
                    GenericLazy.Commit();
                }
                return PackNumberList;
            }
            catch (Exception)
            {
                // A failure in Commit also lands here, so a failed commit is followed by a
                // Rollback call. GenericLazy is null at this point only when constructing the
                // loader itself failed.
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// Returns SQL text only; nothing is executed here. EntityId picks which columns are
        /// written, and any other entity returns an empty string. For GoodQty, RejectQty and
        /// WorkCenterId, -1 means leave the column unchanged, so -1 itself can never be stored
        /// through those branches. Example: inspection with Status "OK", NetQuantity 12, StoreId 5,
        /// GoodQty 10 and PackNumberId 7 gives "UPDATE TPACKNUMBER SET STATUS = 'OK'
        /// ,INSPECTEDSTATUS=2, NETQUANTITY = 12, STOREID = 5, PICK = 0 , GOODQUANTITY = 10 WHERE
        /// PACKNUMBERID = 7".
        /// </summary>
        public string UpdateQueryForPackNumber(int PackNumberId, int EntityId, string Status, double NetQuantity, int StoreId, double GoodQty = -1, double RejectQty = -1, int PackStatus = 0, int WorkCenterId = -1,double Pick = 0)
        {
            try
            {
                string Query = "";
                // The EntityId tests run in order and the first match wins. Each branch builds its
                // whole statement on its own, so the set of columns written depends entirely on
                // which constant matched.
                if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectInspection)
                {
                    // Only the inspection branch sets INSPECTEDSTATUS to 2 and writes PICK.
                    Query = "UPDATE TPACKNUMBER SET STATUS = '" + EscapeSqlLiteral(Status) + "' ,INSPECTEDSTATUS=2, NETQUANTITY = " + NetQuantity.ToString(CultureInfo.InvariantCulture) + ", STOREID = " + StoreId.ToString() + ", PICK = " + Pick.ToString(CultureInfo.InvariantCulture) ;
                    // GoodQty is compared with -1 exactly. A value of -1 is left out, but 0 or
                    // -0.5 are written, so passing 0 sets GOODQUANTITY to 0 rather than skipping
                    // it.
                    if (GoodQty != -1)
                    {
                        Query = Query + " , GOODQUANTITY = " + GoodQty.ToString(CultureInfo.InvariantCulture);
                    }
                    // The optional fragments are appended in the fixed order GOODQUANTITY,
                    // WORKCENTERID, REJECTEDQUANTITY. Each one starts with a comma, which works
                    // because the fixed SET list before them is never empty.
                    if (WorkCenterId != -1)
                    {
                        Query = Query + " , WORKCENTERID = " + WorkCenterId.ToString();
                    }
                    // Example: RejectQty 2, with the other optional values left at -1, adds ,
                    // REJECTEDQUANTITY = 2 directly after PICK = 0.
                    if (RejectQty != -1)
                    {
                        Query = Query + " , REJECTEDQUANTITY = " + RejectQty.ToString(CultureInfo.InvariantCulture);
                    }
                    // The WHERE clause must come after every optional SET fragment, so it is
                    // appended last.
                    Query = Query + " WHERE PACKNUMBERID = " + PackNumberId.ToString() + "\r\n";


                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectJobCard)
                {
                    // The job card branch always writes WORKCENTERID, including the default -1,
                    // and ignores GoodQty, RejectQty and Pick.
                    Query = "UPDATE TPACKNUMBER SET STATUS = '" + EscapeSqlLiteral(Status) + "' , NETQUANTITY = " + NetQuantity.ToString(CultureInfo.InvariantCulture) + " , STOREID = " + StoreId.ToString() + " , WORKCENTERID = " + WorkCenterId.ToString() + " WHERE PACKNUMBERID = " + PackNumberId.ToString()+ "\r\n"; 

                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProcessingProduction)
                {
                    // Example: Status DONE, NetQuantity 8, StoreId 3, WorkCenterId 4, PackNumberId
                    // 7 and default quantities give UPDATE TPACKNUMBER SET STATUS = 'DONE' ,
                    // NETQUANTITY = 8 , STOREID = 3 , WORKCENTERID = 4 WHERE PACKNUMBERID = 7
                    // followed by a line break. Unlike the inspection branch, this one writes
                    // neither INSPECTEDSTATUS nor PICK.
                    Query = "UPDATE TPACKNUMBER SET STATUS = '" + EscapeSqlLiteral(Status) + "' , NETQUANTITY = " + NetQuantity.ToString(CultureInfo.InvariantCulture) + " , STOREID = " + StoreId.ToString();
                    // The three optional fragments follow the same -1 rule and the same order as
                    // in the inspection branch.
                    if (GoodQty != -1)
                    {
                        Query = Query + " , GOODQUANTITY = " + GoodQty.ToString(CultureInfo.InvariantCulture);
                    }
                    if (WorkCenterId != -1)
                    {
                        Query = Query + " , WORKCENTERID = " + WorkCenterId.ToString();
                    }
                    if (RejectQty != -1)
                    {
                        Query = Query + " , REJECTEDQUANTITY = " + RejectQty.ToString(CultureInfo.InvariantCulture);
                    }
                    Query = Query + " WHERE PACKNUMBERID = " + PackNumberId.ToString() + "\r\n";
                }
                else if (EntityId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectPacking)
                {
                    // The packing branch writes only the status, pack status and work centre.
                    // NetQuantity and StoreId are ignored.
                    Query = "UPDATE TPACKNUMBER SET STATUS = '" + EscapeSqlLiteral(Status) + "' , PACKSTATUS = " + PackStatus.ToString() + " , WORKCENTERID = " + WorkCenterId.ToString() + " WHERE PACKNUMBERID = " + PackNumberId.ToString() + "\r\n";
                }
                return Query;

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one SQL literal, so O'Neil becomes
        /// O''Neil. Null is returned as null, which concatenates as an empty string and gives
        /// STATUS = ''.
        /// </summary>
        private static string EscapeSqlLiteral(string Value)
        {
            return Value == null ? null : Value.Replace("'", "''");
        }


        /// <summary>
        /// Method Delete to update Query for Delete.
        /// </summary>
        public string DeletePackDetail(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId)
        {
            // Example: ids 3, 4, 5 and 6 give DELETE FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID =
            // 3 AND OBJECTHEADERTYPEID = 4 AND OBJECTHEADERID = 5 AND OBJECTTYPEID = 6. This
            // matches every detail row of that document. The text is only returned, and the caller
            // runs it.
            string Query = "";
            //For Delete Query
            Query = "DELETE FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID = " + BizTransactionTypeId.ToString() + " AND OBJECTHEADERTYPEID = " + ObjectHeaderTypeId.ToString() + " AND OBJECTHEADERID = " + ObjectHeaderId.ToString() + " AND OBJECTTYPEID = " + ObjectTypeId.ToString();
            return Query;
        }
        /// <summary>
        /// Method Delete to update Query for Delete.
        /// </summary>
        public string DeletePackNumber(string PackNumberIds)
        {
            // Example: " 12, 7" becomes DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (12,7 ).
            // ToIdList runs while the text is built, so a bad entry throws and no statement is
            // returned at all.
            string Query = "";
            //For Delete Query
            Query = "DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (" + ToIdList(PackNumberIds) + " )";
            return Query;
        }

        /// <summary>
        /// Rebuilds a comma-separated id list as plain integers. For example, " 12, 7,,30 " becomes
        /// "12,7,30", and empty entries are dropped. Null or whitespace is returned unchanged. A
        /// non-numeric entry throws FormatException, and one outside the long range throws
        /// OverflowException.
        /// </summary>
        private static string ToIdList(string Ids)
        {
            if (string.IsNullOrWhiteSpace(Ids))
            {
                return Ids;
            }
            // Parsing and then printing each entry normalises it: +5 becomes 5 and 007 becomes 7,
            // so only digits with an optional minus sign reach the SQL. A list of only commas and
            // spaces, such as " , ", passes the whitespace check above but ends up as an empty
            // string.
            return string.Join(",", Ids.Split(',')
                .Select(s => s.Trim())
                .Where(s => s.Length > 0)
                .Select(s => long.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }





        /// <summary>
        /// Lists the pack details of one document, each joined to its pack number. If no
        /// Genericlazy is passed, one is created here and committed. The pack's NetQuantity is
        /// returned under the PackNumberGoodQuantity alias, so that field carries net quantity.
        /// </summary>
        public List<PackDetailDTO> GetPackDetailList(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL Genericlazy = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Query = "";
                int GenericLazyLoadingSetter = 0;
                if (Genericlazy == null)
                {
                    Genericlazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                    GenericLazyLoadingSetter = 1;
                }
                // Lot and Pack come through the pack number, while Item and SKU come from the pack
                // detail itself. The join condition packdetail.PackNumberId = packnumber.Id leaves
                // out any detail whose PackNumberId matches no pack number.
                Query =
@"Select 
                   packdetail.Id as PackDetailId, 
                   packdetail.SlNo as PackDetailSlNo , 
                   packdetail.PackNumberId as PackDetailPackNumberId , 
                   packnumber.Number as PackNumberNumber , 
                   packnumber.InspectedStatus as PackNumberInspectedStatus , 
                   packnumber.NetQuantity as PackNumberGoodQuantity , 
                   packnumber.Pick as PackDetailPackPick , 
                   packnumber.Lot.Id as LotId , 
                   packnumber.Lot.LotNumber as LotNumber , 
                   packnumber.Pack.Id as PackId , 
                   packdetail.BizTransactionType.Id as BizTransactionTypeId , 
                   packdetail.BizTransactionType.Code as BizTransactionTypeCode , 
                   packdetail.BizTransactionType.Name as BizTransactionTypeName , 
                   packdetail.ObjectHeaderType.Id as ObjectHeaderTypeId , 
                   packdetail.ObjectHeaderType.Code as ObjectHeaderTypeCode , 
                   packdetail.ObjectHeaderType.Name as ObjectHeaderTypeName , 
                   packdetail.ObjectHeaderId as PackDetailObjectHeaderId , 
                   packdetail.ObjectType.Id as ObjectTypeId , 
                   packdetail.ObjectType.Code as ObjectTypeCode , 
                   packdetail.ObjectType.Name as ObjectTypeName , 
                   packdetail.ObjectId as PackDetailObjectId , 
                   packdetail.Item.Id as ItemId , 
                   packdetail.Item.Code as ItemCode , 
                   packdetail.Item.Name as ItemName , 
                   packdetail.SKU.Id as SKUId , 
                   packdetail.SKU.Code as SKUCode , 
                   packdetail.SKU.Name as SKUName , 
                   packdetail.SKU.Color.Id as SKUColorId , 
                   packdetail.SKU.Color.Name as SKUColorName , 
                   packdetail.SKU.Count.Id as SKUCountId , 
                   packdetail.SKU.Count.Name as SKUCountName , 
                   packdetail.Quantity as PackDetailQuantity , 
                   packdetail.Shortage as PackDetailShortage , 
                   packdetail.Excess as PackDetailExcess , 
                   packdetail.NetQuantity as PackDetailNetQuantity , 
                   packdetail.GoodQuantity as PackDetailGoodQuantity , 
                   packdetail.RejectedQuantity as PackDetailRejectedQuantity , 
                   packdetail.ReworkQuantity as PackDetailReworkQuantity , 
                   packdetail.OtherQuantity as PackDetailOtherQuantity , 
                   packdetail.GrossWeight as PackDetailGrossWeight , 
                   packdetail.NetWeight as PackDetailNetWeight , 
                   packdetail.Remarks as  PackDetailRemarks, 
                   packdetail.ExciseSlno as PackDetailExciseSlno,
                   packdetail.DocumentDetail.Id as DocumentDetailId
             from 
                   PackDetail packdetail, PackNumber packnumber 
             where 
                   1=1 
                   and packdetail.PackNumberId = packnumber.Id 
                   and packdetail.BizTransactionType.Id = :biztransactiontypeid 
                   and packdetail.ObjectHeaderType.Id = :objectheadertypeid 
                   and packdetail.ObjectHeaderId = :objectheaderid 
                   and packdetail.ObjectType.Id = :objecttypeid 
";
                string[] ParamName = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid", "objecttypeid"  };
                object[] Value = { BizTransactionTypeId, ObjectHeaderTypeId, ObjectHeaderId, ObjectTypeId };
                Query = CommonFunctionDAL.ChangedByNamedParam(Query, ParamName, Value);
                // ORDER BY must follow the WHERE text, so it is appended after the parameters are
                // substituted.
                Query = Query + " order by packnumber.Number \r\n";
                List<PackDetailDTO> PackDetailList = Genericlazy.GetDistinctFieldsFromEachTableQuery<PackDetailDTO>(Query, LoginDTO);
                if (GenericLazyLoadingSetter == 1)
                {
                    Genericlazy.Commit();
                }
                return PackDetailList;
            }
            catch (Exception)
            {
                if (Genericlazy != null)
                {
                    Genericlazy.Rollback();
                }
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }

        }


        /// <summary>
        /// Finds pack numbers by their number within one lot and item. The :packnumber placeholder
        /// sits inside quotes, so the number is compared as a string literal.
        /// </summary>
        public IList<TalraVia.Poco.PackNumber> GetPackNumberBasedOnPackNumber(string PackNumber, int LotId,int ItemId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                int GenericLazyLoadingSetter = 0;
                if (GenericLazy == null)
                {
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                    GenericLazyLoadingSetter = 1;
                }
                // Lot and item narrow the match, so the same number in another lot or item is not
                // returned. The result is still a list, because nothing here stops a number from
                // repeating within one lot and item.
                string Query =
@"Select   
                   packnumber 
         from 
                   PackNumber packnumber
         where 1=1 
                   and packnumber.Number = ':packnumber' and packnumber.Lot.Id=:lotid and packnumber.Item.Id=:itemid 
";
                string[] ParamName = { "packnumber", "lotid", "itemid" };
                // The string PackNumber goes into the quoted placeholder, while lotid and itemid
                // are ints that go into bare placeholders.
                object[] Value = { PackNumber, LotId, ItemId };
                Query = CommonFunctionDAL.ChangedByNamedParam(Query, ParamName, Value);
                IList<TalraVia.Poco.PackNumber> PackNumberList = GenericLazy.GetGenericCriteriaLoadQuery<TalraVia.Poco.PackNumber>(Query, LoginDTO);
                if (GenericLazyLoadingSetter == 1)
                {
                    GenericLazy.Commit();
                }
                return PackNumberList;
            }
            catch (Exception)
            {
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }

        }



        #region Delete Query

        /// <summary>
        /// Returns SQL that sets PACKSTATUS to 1 on every pack number referenced by the given
        /// document's pack details. This must run before those details are deleted, because the
        /// subquery finds the packs through TPACKDETAIL.
        /// </summary>
        public string UpdatePackNumberStatusToInActive(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId)
        {
            string Query = "";
            // Example: ids 3, 4, 5 and 6 give a subquery filtered by BIZTRANSACTIONTYPEID=3,
            // OBJECTHEADERTYPEID=4, OBJECTHEADERID=5 and OBJECTTYPEID=6. That is the same key
            // DeletePackDetail uses, so both statements reach the same detail rows. DISTINCT does
            // not change what IN matches: a pack referenced by several details is updated once.
            Query = "UPDATE TPACKNUMBER SET PACKSTATUS = 1 WHERE PACKNUMBERID IN ";
            Query = Query + "(SELECT DISTINCT PACKNUMBERID FROM TPACKDETAIL WHERE 1=1 ";
            Query = Query + " AND BIZTRANSACTIONTYPEID=" + BizTransactionTypeId.ToString() + " ";
            Query = Query + " AND OBJECTHEADERTYPEID=" + ObjectHeaderTypeId.ToString() + " ";
            Query = Query + " AND OBJECTHEADERID=" + ObjectHeaderId.ToString() + " ";
            Query = Query + " AND OBJECTTYPEID=" + ObjectTypeId.ToString() + ") ";
            return Query;
        }

        #endregion End Of Dalete Query

        #region Revert query
        /// <summary>
        /// Returns SQL that writes one status back to a single pack number. The status is escaped
        /// with EscapeSqlLiteral.
        /// </summary>
        public string RevertStatusForPackNumber(string Status, int PackNumberId)
        {
            string Query = "";
            // Example: Status OPEN and PackNumberId 7 give UPDATE TPACKNUMBER SET STATUS='OPEN'
            // WHERE PACKNUMBERID=7. Only STATUS changes; PACKSTATUS and the quantities stay as
            // they are.
            Query = Query + "UPDATE TPACKNUMBER SET STATUS='" + EscapeSqlLiteral(Status) + "' WHERE PACKNUMBERID=" + PackNumberId.ToString();
            return Query;
        }

        #endregion end of revert query

        #region OUlevel For Packnumber
        /// <summary>
        /// Returns SQL that sets the OU's PACKEXCISESLNO to the highest EXCISESLNO still present in
        /// TPACKDETAIL for that OU. If the OU has no pack details, no row matches and the setting
        /// is unchanged.
        /// </summary>
        public string OuLevelSettingReverseSlNo(int OuId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // LoginDTO must not be null, because DatabaseType is read from it directly. In both
            // forms the inner query filters on one OuId and groups by OUID, so it yields at most
            // one row. Example: EXCISESLNO values 4, 9 and 7 for OU 2 set PACKEXCISESLNO to 9 on
            // OU 2's setting row.
            string Query = "";
            // DatabaseType 1 uses the MERGE form; every other type uses UPDATE ... FROM.
            if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
            {
                // The IS NOT NULL check keeps the current value when every EXCISESLNO for the OU
                // is null.
                Query = @"UPDATE MOULEVELSETTING 
SET     PACKEXCISESLNO = B.MAXEXCISESLNO 
FROM MOULEVELSETTING A, (SELECT MAX(EXCISESLNO) as MAXEXCISESLNO,OUID FROM TPACKDETAIL WHERE OUID=" + OuId.ToString() + " GROUP BY OUID) B \r\n" +
"WHERE A.OUID = " + OuId.ToString() +
@"
and A.OUID = B.OUID
and B.MAXEXCISESLNO IS NOT NULL
";
            }
            else
            {
                // This form has no null check, so a null maximum is written to PACKEXCISESLNO.
                Query = @"merge into  MOULEVELSETTING  a
using
(SELECT MAX(EXCISESLNO) as MAXEXCISESLNO,OUID FROM TPACKDETAIL WHERE OUID=" + OuId.ToString() + " GROUP BY OUID    )b\r\n" +
@"on (a.ouid =b.ouid)
when matched then
update   set PACKEXCISESLNO=b.MAXEXCISESLNO
";
            }
            // Like the other statement builders here, this only returns text. OuId is written into
            // it twice in the UPDATE ... FROM form and once in the MERGE form.
            return Query;
        }

        #endregion


        #region Inspection
        /// <summary>
        /// Lists the pack details of one pack number for inspection. The transaction type is fixed
        /// in the query, so only the object header type and object type vary.
        /// </summary>
        public List<PackDetailDTO> GetPackDetailListForInspection(int PackNumberId, int ObjectHeaderTypeId, int ObjectTypeId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL Genericlazy = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Query = "";
                int GenericLazyLoadingSetter = 0;
                if (Genericlazy == null)
                {
                    Genericlazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                    GenericLazyLoadingSetter = 1;
                }
                // No ORDER BY is appended, so rows come in whatever order the database returns.
                // Only PackDetail is queried, with no join to PackNumber, so this query does not
                // fill the pack-number and lookup fields of each PackDetailDTO.
                Query =
@"Select
                  packdetail.Id as PackDetailId,
                  packdetail.SlNo as PackDetailSlNo ,
                  packdetail.PackNumberId as PackDetailPackNumberId ,
                  packdetail.Quantity as PackDetailQuantity ,
                  packdetail.Shortage as PackDetailShortage ,
                  packdetail.Excess as PackDetailExcess ,
                  packdetail.NetQuantity as PackDetailNetQuantity ,
                  packdetail.GoodQuantity as PackDetailGoodQuantity ,
                  packdetail.RejectedQuantity as PackDetailRejectedQuantity ,
                  packdetail.ReworkQuantity as PackDetailReworkQuantity ,
                  packdetail.OtherQuantity as PackDetailOtherQuantity ,
                  packdetail.GrossWeight as PackDetailGrossWeight ,
                  packdetail.NetWeight as PackDetailNetWeight ,
                  packdetail.Remarks as  PackDetailRemarks
            from
                  PackDetail packdetail
            where
                  1=1 and packdetail.BizTransactionType.Id=-1499989962
                  and packdetail.ObjectHeaderType.Id = :objectheadertypeid
                  and packdetail.PackNumberId = :packnumberid
                  and packdetail.ObjectType.Id = :objecttypeid   
";
                // packnumberid is listed first here, though it appears second in the template.
                // What matters is that each name and its value share an index, and they do.
                string[] ParamName = {"packnumberid", "objectheadertypeid", "objecttypeid" };
                object[] Value = { PackNumberId, ObjectHeaderTypeId, ObjectTypeId};
                Query = CommonFunctionDAL.ChangedByNamedParam(Query, ParamName, Value);
                List<PackDetailDTO> PackDetailList = Genericlazy.GetDistinctFieldsFromEachTableQuery<PackDetailDTO>(Query, LoginDTO);
                if (GenericLazyLoadingSetter == 1)
                {
                    Genericlazy.Commit();
                }
                return PackDetailList;
            }
            catch (Exception)
            {
                if (Genericlazy != null)
                {
                    Genericlazy.Rollback();
                }
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }

        }
        #endregion

        #region Sale Order Packing

        /// <summary>
        /// Method GetPendingSaleOrderPacking to Policy on ForPendingSaleOrderPacking.
        /// </summary>
        public List<PendingSaleOrderPackingDTO> GetPendingSaleOrderPacking(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Query = "";

                // These start as "0", so a request without these criteria gets the line-level
                // report and ascending order.
                string ReportType = "0";
                string OrderBy = "0";
                if (CriteriaDTO != null)
                {
                    // The scan works as in GetPackNumberList. With a non-null CriteriaDTO, a null
                    // section list, attribute list or FieldName throws, and a repeated field keeps
                    // its last value.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "reporttype")
                            {
                                // ReportType and OrderBy are compared below as exact strings. A
                                // FieldValue of the number 1 converts to "1" and matches, but "01"
                                // or " 1" match neither branch.
                                ReportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "orderby")
                            {
                                // OrderBy is read for every report but used only by the summary
                                // query. The line-level query gets no ORDER BY.
                                OrderBy = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                if (ReportType == "0")
                {
                    // PendingtoPack is the ordered quantity minus the good quantity already packed
                    // against the line. For example, 100 ordered and 60 packed gives 40. With no
                    // pack details, the OUTER APPLY sum is null, ISNULL turns it into 0, and the
                    // result is 100. Lines at or below 0 are left out. The query uses OUTER APPLY
                    // and Isnull, and it is not switched on DatabaseType.
                    Query = @"SELECT 
            a.DOCUMENTNUMBER AS DocumentNumber,
            a.OBJECTHEADERID            AS AllocationObjectHeaderId,    
            a.DOCUMENTDATE              AS DocumentDate,
            party.PARTYID               AS PartyId,
            party.PARTYNAME             AS PartyName,
            partybranch.PARTYBRANCHID   AS PartyBranchId,
            partybranch.PARTYBRANCHNAME AS PartyBranchName,
            a.itemid as ItemId,         
            i.itemcode as ItemCode,
            i.itemname as ItemName,
            a.skuid as SKUId,
            s.skucode as SKUCode,
            s.skuname as SKUName,
            a.quantity as Quantity, 
            a.PENDINGQUANTITY as PendingQty,
            Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0) as PendingtoPack
        FROM TPENDINGALLOCATION a
            OUTER apply(SELECT Sum(packdtl.GOODQUANTITY) GOODQUANTITY
            FROM   TPACKDETAIL packdtl
        WHERE  packdtl.documentdetailid = a.objectid  )packdtl,
            MBIZTRANSACTIONTYPE c,
            MPARTY party,
            MPARTYBRANCH partybranch ,
            mitem i,
            msku s
        WHERE  
        1 = 1
            AND a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
            AND a.PENDINGQUANTITY >0

            AND Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0) > 0
            AND partybranch.PARTYID = party.PARTYID
            AND partybranch.PARTYBRANCHID = a.PARTYBRANCHID
            and a.itemid=i.itemid
            and a.skuid = s.skuid
            AND c.BIZTRANSACTIONCLASSID IN( -1799999905 )
            AND a.ObjectHeaderTypeId IN( -1899997952 )
            AND a.ObjectTypeId IN( -1899997854 )
            AND a.STATUS IN ( 0,1 ) 
";
                    // Criteria add WHERE conditions, so they must be applied before any GROUP BY
                    // or ORDER BY is appended.
                    Query = ApplyPendingSaleOrderPacking(Query, CriteriaDTO, LoginDTO);
                    Query = ApplyPendingSaleOrderPacking(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // The summary query groups the same allocation rows by document and party.
                // Example: two lines of one document, one with 100 ordered and 60 packed and one
                // with 50 ordered and none packed, give Quantity 150 and PendingtoPack 40 + 50 =
                // 90. The order totals come from tmmhead, joined on document number, and they are
                // grouped rather than summed because they repeat on every line.
                if (ReportType == "1")
                {
                    Query = @"SELECT  
                a.DOCUMENTNUMBER            AS DocumentNumber,
                a.OBJECTHEADERID            AS AllocationObjectHeaderId,
                a.DOCUMENTDATE              AS DocumentDate,
                party.PARTYID               AS PartyId,
                party.PARTYNAME             AS PartyName,
                partybranch.PARTYBRANCHID   AS PartyBranchId,
                partybranch.PARTYBRANCHNAME AS PartyBranchName,
                sum(a.quantity) as Quantity,
                tmm.TOTALQUANTITY as OrderQty,
                tmm.TOTALNETVALUE as OrderValue,
                sum(a.PENDINGQUANTITY ) as PendingQty,
                sum(Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0)) PendingtoPack
            FROM   TPENDINGALLOCATION a 
                OUTER apply(SELECT Sum(packdtl.GOODQUANTITY) GOODQUANTITY
                FROM   TPACKDETAIL packdtl
             WHERE  packdtl.documentdetailid = a.objectid  )packdtl,
                MBIZTRANSACTIONTYPE c,
                MPARTY party,
                MPARTYBRANCH partybranch,
                mitem i,
                msku s,
                tmmhead tmm
             WHERE  1 = 1
                AND a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
                AND a.PENDINGQUANTITY > 0
                AND Isnull(a.QUANTITY, 0) - Isnull(packdtl.GOODQUANTITY, 0) > 0
                AND partybranch.PARTYID = party.PARTYID
                AND partybranch.PARTYBRANCHID = a.PARTYBRANCHID
                and a.itemid=i.itemid
                and tmm.documentnumber=a.DOCUMENTNUMBER
                and a.skuid = s.skuid 
                AND c.BIZTRANSACTIONCLASSID IN( -1799999905 )
                AND a.ObjectHeaderTypeId IN( -1899997952 )
                AND a.ObjectTypeId IN( -1899997854 )
                AND a.STATUS IN ( 0,1 ) 
";

                    Query = ApplyPendingSaleOrderPacking(Query, CriteriaDTO, LoginDTO);
                    Query = ApplyPendingSaleOrderPacking(Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // The GROUP BY must come after the criteria and must list every non-aggregated
                    // column selected above, including the tmmhead totals.
                    Query = Query + @"group by a.DOCUMENTNUMBER ,a.OBJECTHEADERID,a.DOCUMENTDATE,party.PARTYID,party.PARTYNAME, 
partybranch.PARTYBRANCHID,partybranch.PARTYBRANCHNAMe,tmm.TOTALQUANTITY,tmm.TOTALNETVALUE
";
                    // Any OrderBy other than "0" sorts by document number, descending.
                    if (OrderBy == "0")
                    {
                        // Ascending order sorts by document date first and document number second,
                        // so documents with the same date come out by number.
                        Query = Query + @"ORDER BY a.documentdate,a.DOCUMENTNUMBER
";
                    }
                    else
                    {
                        Query = Query + @"ORDER BY a.DOCUMENTNUMBER desc
";
                    }





                }

                // FirstNumber and MaxResult go to the framework call, not into the SQL text, so
                // the same text serves every page.
                if (!Count)
                {
                    // The two numbers passed are the first row and the maximum number of rows for
                    // paging.
                    return GenericFrameDAL.ExceuteSelectQuery<PendingSaleOrderPackingDTO>(Query, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<PendingSaleOrderPackingDTO> PendingSaleOrderPackingDTOList = new List<PendingSaleOrderPackingDTO>();
                    PendingSaleOrderPackingDTO PendingSaleOrderPackingDTO = new PendingSaleOrderPackingDTO();
                    PendingSaleOrderPackingDTOList.Add(PendingSaleOrderPackingDTO);
                    return PendingSaleOrderPackingDTOList;
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }


        /// <summary>
        /// Method ApplyForPendingSaleOrderPacking to Policy on ForPendingSaleOrderPacking.
        /// </summary>
        public string ApplyPendingSaleOrderPacking(string Sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null CriteriaDTO returns Sql unchanged, as in the other Apply methods, so the
                // user-criteria pass needs no check by the caller.
                if (CriteriaDTO != null)
                {
                    // These column names are raw SQL that use the aliases a, party and c, so the
                    // map fits only queries that declare them, as both report types here do.
                    // Unlike ApplyForPackNumberList, the names are table columns, not entity
                    // paths. PeriodFrom and PeriodTo both point at a.DOCUMENTDATE, the
                    // allocation's document date.
                    string[,] FieldNameAndColumn = new string[,] 
                    { 
                        { "ObjectHeaderId","a.ObjectHeaderId" },
                        { "PartyId","party.PARTYID" },
                        { "ItemId","a.ITEMID" },
                        { "SKUId","a.SKUID" },
                        { "PeriodFrom","a.DOCUMENTDATE" },
                        { "PeriodTo","a.DOCUMENTDATE" },
                        { "OUId","a.OUId" },
                        { "BizTransactionTypeId","a.BizTransactionTypeId" },
                        { "BizTransactionClassId","c.BizTransactionClassId" },
                    };
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, FieldNameAndColumn, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        #endregion

        #region Sale Order Packed and Not Invoiced

        /// <summary>
        /// Method GetSaleOrderPackedandnotInvoicedReport to Policy on ForSaleOrderPackedandnotInvoicedReport.
        /// </summary>
        public List<SaleOrderPackedandnotInvoicedReportDTO> GetSaleOrderPackedandnotInvoicedReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Query = "";

                string ReportType = "0";
                string OrderBy = "0";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "reporttype")
                            {
                                ReportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "orderby")
                            {
                                OrderBy = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                // The line-level query inner-joins packing, detail, pack number, item, SKU, order
                // detail, order header and party. A detail that lacks any of those rows, such as
                // one whose DOCUMENTDETAILID has no TMMDETAIL row, is not listed.
                if (ReportType == "0")
                {
                    // MGCM is left-joined so that packs with no matching status code are still
                    // listed. A GCMId criterion, however, keeps only rows that do have a match.
                    Query = @"select 
                a.PACKINGID as PackingId,
                a.packingnumber as PackingNumber,
                a.packingdate as PackingDate,
                a.REFERENCENUMBER as PackingReferenceNumber,
                a.REFERENCEDATE as PackingReferenceDate,
                h.PARTYID as PartyId,
                h.PARTYCODE as PartyCode,
                h.PARTYNAME as PartyName,
                g.DOCUMENTID as DocumentId,
                g.DOCUMENTNUMBER as DocumentNumber,
                g.DOCUMENTDATE as DocumentDate, 
                g.REFERENCENUMBER as HeadReferenceNumber,
                g.REFERENCEDATE as HeadReferenceDate,
                g.PARTYREFERENCENUMBER as PartyReferenceNumber,
                g.PARTYREFERENCEDATE as PartyReferenceDate,
                c.packnumber as PackNumber,
                c.STATUS as PackNumberStatus,
                c.PACKSTATUS as PackStatus,
                b.SLNO as SlNo,
                b.itemid as ItemId,
                d.itemcode as ItemCode,
                d.itemname as ItemName,
                b.skuid as SKUId,
                e.skucode as SKUCode,
                e.skuname as SKUName,
                b.GOODQUANTITY as GoodQty,
                b.NETQUANTITY as NetQty,
                b.NETWEIGHT as NetWeight
            from
                tpacking a,
                tpackdetail b,
                TPACKNUMBER c
                left outer join MGCM gcm on(c.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997),
                mitem d,
                msku e,
                TMMDETAIL f,
                tmmhead g,
                mparty h
            where
                a.packingid = b.OBJECTHEADERID
                and a.BIZTRANSACTIONTYPEID  = b.BIZTRANSACTIONTYPEID
                and b.PACKNUMBERID = c.PACKNUMBERID
                and b.itemid=d.itemid
                and b.skuid = e.skuid
                and b.DOCUMENTDETAILID = f.DOCUMENTDETAILID
                and f.DOCUMENTID = g.DOCUMENTID
                and g.PARTYID = h.PARTYid
                and a.packingid <>-1 
                and c.status not in ('invoiced') 
";
                    // Rows are per pack detail, not per pack number, so a pack number split over
                    // several details appears once for each detail.
                    Query = ApplySaleOrderPackedandnotInvoicedReport(Query, CriteriaDTO, LoginDTO);
                    Query = ApplySaleOrderPackedandnotInvoicedReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // Example: two details of one packing and one status, with good quantities 10 and
                // 15, give one row with GoodQty 25 and Noofpacks 2. If both share item 12 and SKU
                // 5, Noofitems is 1.
                if (ReportType == "1")
                {
                    // Noofitems counts distinct item-SKU pairs built as text, so item 12 with SKU
                    // 5 becomes "12-5". Noofpacks counts detail rows, not distinct pack numbers.
                    // Because c.status is grouped, one packing can yield one row per status.
                    Query = @"select 
                a.PACKINGID as PackingId,
                a.packingnumber as PackingNumber,
                a.packingdate as PackingDate,
                a.REFERENCENUMBER as PackingReferenceNumber,
                a.REFERENCEDATE as PackingReferenceDate,
                c.status as PackNumberStatus,
                
                h.PARTYID as PartyId,
                h.PARTYCODE as PartyCode,
                h.PARTYNAME as PartyName,
                
                g.DOCUMENTID as DocumentId,
                g.DOCUMENTNUMBER as DocumentNumber,
                g.DOCUMENTDATE as DocumentDate,
                g.REFERENCENUMBER as HeadReferenceNumber,
                g.REFERENCEDATE as HeadReferenceDate,
                count(distinct convert(varchar ,b.itemid)+'-'+convert(varchar ,b.skuid)) as Noofitems,
                count(c.PACKNUMBERID) as Noofpacks,
                sum(b.GOODQUANTITY ) as GoodQty,
                sum(b.NETQUANTITY ) as NetQty,  
                sum(b.NETWEIGHT ) as NetWeight 
  
            from
                tpacking a,
                tpackdetail b,
                TPACKNUMBER c
                left outer join MGCM gcm on(c.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997),
                TMMDETAIL f,
                tmmhead g,
                mparty h
            where
                a.packingid = b.OBJECTHEADERID
                and a.BIZTRANSACTIONTYPEID  = b.BIZTRANSACTIONTYPEID
                and b.PACKNUMBERID = c.PACKNUMBERID
                and b.DOCUMENTDETAILID = f.DOCUMENTDETAILID 
                and f.DOCUMENTID = g.DOCUMENTID 
                and g.PARTYID = h.PARTYid
                and c.status not in ('invoiced')  
                and a.packingid <>-1
";
                    // Criteria must be applied before the GROUP BY is appended, because they add
                    // WHERE conditions.
                    Query = ApplySaleOrderPackedandnotInvoicedReport(Query, CriteriaDTO, LoginDTO);
                    Query = ApplySaleOrderPackedandnotInvoicedReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // The GROUP BY must list every non-aggregated column in the select list above.
                    Query = Query + @"group by a.PackingId,a.PackingNumber,a.PackingDate,a.ReferenceNumber,a.ReferenceDate ,c.Status,h.PartyId,h.PARTYCODE ,h.PARTYNAME
,g.DOCUMENTID,g.DOCUMENTNUMBER ,g.DOCUMENTDATE , g.REFERENCENUMBER , g.REFERENCEDATE 
";
                    // OrderBy "0" sorts by packing number ascending, and any other value sorts
                    // descending. This applies only to the summary report, since the line-level
                    // query gets no ORDER BY.
                    if (OrderBy == "0")
                    {
                        Query = Query + @"order by a.PACKINGNUMBER 
";
                    }
                    else
                    {
                        Query = Query + @"order by a.PACKINGNUMBER desc
";
                    }
                }


                if (!Count)
                {
                    return GenericFrameDAL.ExceuteSelectQuery<SaleOrderPackedandnotInvoicedReportDTO>(Query, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<SaleOrderPackedandnotInvoicedReportDTO> SaleOrderPackedandnotInvoicedReportDTOList = new List<SaleOrderPackedandnotInvoicedReportDTO>();
                    SaleOrderPackedandnotInvoicedReportDTO SaleOrderPackedandnotInvoicedReportDTO = new SaleOrderPackedandnotInvoicedReportDTO();
                    SaleOrderPackedandnotInvoicedReportDTOList.Add(SaleOrderPackedandnotInvoicedReportDTO);
                    return SaleOrderPackedandnotInvoicedReportDTOList;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }


        /// <summary>
        /// Method ApplyForSaleOrderPackedandnotInvoicedReport to Policy on ForSaleOrderPackedandnotInvoicedReport.
        /// </summary>
        public string ApplySaleOrderPackedandnotInvoicedReport(string Sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The period fields filter g.DocumentDate, the order header's date, not the
                    // packing date. Status filters c.Status in addition to the fixed exclusion of
                    // 'invoiced'. The aliases a, b, c, g, h and gcm used here exist in both report
                    // queries.
                    string[,] FieldNameAndColumn = new string[,] 
                    { 
                        { "OUID","a.OUID" },
                        { "PackingId","a.PackingId" },
                        { "DocumentId","g.DocumentId" },
                        { "PeriodFrom","g.DocumentDate" },
                        { "PeriodTo","g.DocumentDate" },
                        { "PartyId","h.PartyId" },
                        { "SKUId","b.skuid" },
                        { "ItemId","b.ItemId" },
                        { "Status","c.Status" },
                        { "GCMId","gcm.GCMId" },
                        { "BiztransactionTypeId","a.BiztransactionTypeId" },
                    };
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, FieldNameAndColumn, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        #endregion
    }
    #endregion



}
