/*
 * Builds and runs the SQL for inspection reports, and builds the delete batch for an inspection's
 * detail data. Each report method picks either a full select or a Count(*) query over the same
 * tables and conditions. It then passes that query twice through its matching Apply method, once
 * with the caller's criteria and once with the logged-in user's criteria. Each Apply method gives
 * the framework's ApplyCriteria a table that maps criteria names to column expressions, so the
 * aliases in that table must match the aliases in the query text. Paged rows come back as DTO
 * lists, and a count comes back as a single DTO carrying NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;


using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO.Inspection;
using TalraVia.DTO.Item;

namespace TalraVia.CustomCode.Inspection
{
    /// <summary>
    /// Class to Inspection DAL Methods
    /// </summary>
    public class InspectionDAL : IInspectionDAL
    {
        /// <summary>
        /// Returns a batch of five DELETE statements for one inspection without running it, so the
        /// caller has to execute it. For InspectionId 42, every condition reads INSPECTIONID='42',
        /// comparing the integer as quoted text. The statements are separated only by spaces, so
        /// the text has to be run as one batch.
        /// </summary>
        public string DeleteInspectionDetails(int InspectionId)
        {
            try
            {               

                
                // Parameters, defects and results are deleted first because their subqueries look
                // up detail ids in TINSPECTIONDETAIL. If the detail rows were deleted earlier,
                // those subqueries would find nothing and the child rows would stay behind.
                string strDeleteQuery = "DELETE FROM TINSPECTIONPARAMETER WHERE INSPECTIONDETAILID IN(SELECT DISTINCT INSPECTIONDETAILID FROM TINSPECTIONDETAIL WHERE INSPECTIONID='" + InspectionId.ToString() + "') ";
                strDeleteQuery += "DELETE FROM TINSPECTIONDEFECT WHERE INSPECTIONDETAILID IN(SELECT DISTINCT INSPECTIONDETAILID FROM TINSPECTIONDETAIL WHERE INSPECTIONID='" + InspectionId.ToString() + "') ";
                strDeleteQuery += "DELETE FROM TINSPECTIONRESULT WHERE INSPECTIONDETAILID IN(SELECT DISTINCT INSPECTIONDETAILID FROM TINSPECTIONDETAIL WHERE INSPECTIONID='" + InspectionId.ToString() + "') ";
                // Detail rows are deleted only after all three child tables are cleared. Worker
                // details are keyed on the inspection id directly, so their place in the batch
                // does not depend on the detail rows. The TINSPECTION header row itself is not
                // part of this batch.
                strDeleteQuery += "DELETE FROM TINSPECTIONDETAIL WHERE INSPECTIONID='" + InspectionId.ToString() + "' ";
                strDeleteQuery += "DELETE FROM TINSPECTIONWORKERDETAIL WHERE INSPECTIONID='" + InspectionId.ToString() + "' ";

                return strDeleteQuery;




            }



            catch (Exception Ex)
            {
                throw Ex;
            }


        }

        #region GetInspection
        /// <summary>
        /// Method to GetInspection
        /// </summary>
        public List<InspectionReportDTO> GetInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // A new framework DAL instance is created for each call; the finally block only clears
            // this local reference.
            IGenericFrameDAL objGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
                string strSQL = "";
                // Count chooses between the column list and Count(*). Both texts share the same
                // FROM and WHERE, so the filters applied below give a total that matches the paged
                // rows.
                if (!Count)
                {
                    // Defect, pack, pack number, party branch and defect master are left joined to
                    // the detail row, so details without defects or packs still appear, with nulls
                    // in those columns. A detail with two defects and one pack yields two rows.
                    // The other tables are inner joined through the WHERE clause. A detail is
                    // therefore left out when its lot or SKU id is null, or when its header has no
                    // matching creator, modifier or store.
                    strSQL = @" Select 
                a.INSPECTIONNUMBER as InspectionNumber,
                a.INSPECTIONDATE as InsPectionDate ,
                b.INSPECTIONDETAILID as InspectionDetailId,
                b.SLNO as DetailSLNO,
                a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId ,
                c.BIZTRANSACTIONTYPECODE BIZTransactionTypeCode,
                c.BIZTRANSACTIONTYPENAME BIZTransactionTypeName,
                d.ITEMCODE as ItemCode,
                d.ITEMNAME as ItemName ,
                f.PACKNUMBER as PackNumber,
                h.PARTYBRANCHCODE as PartyBranchCode,
                h.PARTYBRANCHNAME as PartyBranchName,
                g.QUANTITYMARK as Mark,
                g.DEFECTID as DefectId,
                defect.DEFECTCODE as DefectCode,
                defect.DEFECTNAME as DefectName,
                defect.POINTPERDEFECT as PointPerDefect,
                b.DOCUMENTQUANTITY as DocumentQuantity,
                b.INSPECTEDQUANTITY as InspectionQuantity,
                b.SHORTAGEQUANTITY as ShortageQuantity,
                b.TOTALPOINTS as TotalPoints,
                b.TOTALPOINTSAFTER as TotalPointsAfter,
                g.POINTSAFTER as PointsAfter,
                g.QUANTITYMARK as QuantityMark,
s.skucode as SKUCode,
                s.skuname as SKUName,
                b.goodquantity as GoodQuantity,
                b.rejectedquantity as RejectedQuantity,
                b.reworkquantity as ReworkQuantity,
                b.otherquantity as OtherQuantity,
                lot.lotnumber as LotNumber,
                a.referencenumber as ReferenceNumber,
                a.referencedate as ReferenceDate,
                fs.storename as FromStoreName,
                ts.storename as ToStoreName,
                u.uomname as UOMName,
cby.username as CreatedByName,
mby.username as ModifiedByName,
c.biztransactionclassid as BIZTransactionClassId,
c.biztransactionsubclassid as BIZTransactionSubClassId,
c.biztransactionid as BIZTransactionId

        from
                TINSPECTION a,
                TINSPECTIONDETAIL b 
                left outer join TINSPECTIONDEFECT g on(b.INSPECTIONDETAILID=g.INSPECTIONDETAILID)
left outer join tpackdetail e on (b.INSPECTIONDETAILID =e.OBJECTID and b.INSPECTIONID =e.OBJECTHEADERID)
                left outer join tpacknumber f on (e.PACKNUMBERID =f.PACKNUMBERID)
                left outer join mpartybranch h on (f.PARTYBRANCHID =h.PARTYBRANCHID)
                left outer join MDEFECT  defect on(defect.DEFECTID =g.DEFECTID ),
                MBIZTRANSACTIONTYPE c,MITEM d, 
msku s,tlot lot,muser cby,
				muser mby,muom u,
				mstore fs,
				mstore ts
--TPACKDETAIL  e, TPACKNUMBER  f,MPARTYBRANCH h
        where  
        a.INSPECTIONID =b.INSPECTIONID 
            and a.BIZTRANSACTIONTYPEID =c.BIZTRANSACTIONTYPEID 
            and b.ITEMID =d.ITEMID
            and  b.skuid=s.skuid
            and cby.userid=a.createdbyid
            and mby.userid=a.modifiedbyid
            and b.lotid=lot.lotid
            and fs.storeid=a.fromstoreid
            and ts.storeid=a.tostoreid
            and d.stockuomid=u.uomid

";
                }
                else
                {
                    // This FROM and WHERE must stay in step with the select above, or the count
                    // will disagree with the paged results.
                    strSQL = @" Select 
                Count(*)
            from
                TINSPECTION a,
                TINSPECTIONDETAIL b 
                left outer join TINSPECTIONDEFECT g on(b.INSPECTIONDETAILID=g.INSPECTIONDETAILID)
                left outer join tpackdetail e on (b.INSPECTIONDETAILID =e.OBJECTID and b.INSPECTIONID =e.OBJECTHEADERID)
                left outer join tpacknumber f on (e.PACKNUMBERID =f.PACKNUMBERID)
                left outer join mpartybranch h on (f.PARTYBRANCHID =h.PARTYBRANCHID)
                left outer join MDEFECT  defect on(defect.DEFECTID =g.DEFECTID ),
                MBIZTRANSACTIONTYPE c,MITEM d, 
                msku s,tlot lot,muser cby,
                muser mby,muom u,
                mstore fs,
                mstore ts
            where  
                a.INSPECTIONID =b.INSPECTIONID 
                and a.BIZTRANSACTIONTYPEID =c.BIZTRANSACTIONTYPEID 
                and b.ITEMID =d.ITEMID 
                and  b.skuid=s.skuid
                and cby.userid=a.createdbyid
                and mby.userid=a.modifiedbyid
                and b.lotid=lot.lotid
                and fs.storeid=a.fromstoreid
                and ts.storeid=a.tostoreid
                and d.stockuomid=u.uomid
";
                }

                // Caller criteria are applied first, then the user's own criteria from the login;
                // a null criteria object leaves the text unchanged. LoginDTO must not be null,
                // because its UserCriteriaDTO is read on the next line.
                strSQL = ApplyInspection(strSQL, CriteriaDTO, LoginDTO);
                strSQL = ApplyInspection(strSQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (Count == false)
                {
                    // FirstNumber and MaxResult are passed to the framework for paging. Each
                    // selected alias matches an InspectionReportDTO property of the same name.
                    return objGenericFrameDAL.ExceuteSelectQuery<InspectionReportDTO>(strSQL, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // The count is returned inside a one-item list so the method keeps a single
                    // return type; only NumberOfRecords is set on that item.
                    List<InspectionReportDTO> objInspectionReportDTOList = new List<InspectionReportDTO>();
                    InspectionReportDTO objInspectionReportDTO = new InspectionReportDTO();
                    int RecordCount = objGenericFrameDAL.TotalCountSql(strSQL, LoginDTO, true);
                    objInspectionReportDTO.NumberOfRecords = RecordCount;
                    objInspectionReportDTOList.Add(objInspectionReportDTO);
                    return objInspectionReportDTOList;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objGenericFrameDAL = null;
            }
        }
        #endregion

        /// <summary>
        /// Follows the same select-or-count pattern as GetInspectionReport. It returns one row per
        /// inspection header and detail, with store, work center, item, SKU, lot and parameter set
        /// names, and no defect or pack data.
        /// </summary>
        public List<SeparateInspectionDTO> GetSeparateInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL objGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
                string strSQL = "";
                if (!Count)
                {
                    // TINSPECTIONDETAIL is left joined, but the WHERE conditions on b's item, SKU,
                    // lot and parameter set ids still drop any header without matching detail
                    // rows. Production and production detail are joined so that AllocationId
                    // criteria can refer to TPD. As a result, an inspection loaded from a
                    // production with three detail lines returns each of its detail rows three
                    // times. The 1=1 keeps the WHERE clause open so further conditions can follow
                    // with AND.
                    strSQL = @"select
                a.BIZTRANSACTIONTYPEID as BiztransactionTypeId,
                TY.BIZTRANSACTIONTYPECODE as BiztransactionTypeCode,
                TY.BIZTRANSACTIONTYPENAME as BiztransactionTypeName,
                a.INSPECTIONID as InspectionId,
                a.INSPECTIONNUMBER as InspectionNumber,
                a.INSPECTIONDATE as InspectionDate,
                a.INSPECTIONTYPE as InspectionType,
                a.INSPECTIONAREAID as InspectionAreaId,
          
          
                a.OUID as OUId,
                a.PERIODID as PeriodId,
                a.REFERENCENUMBER as ReferenceNumber,
                a.REFERENCEDATE as ReferenceDate,
                a.WORKCENTERID as WorkCenterId,
                c.WORKCENTERCODE as WorkCenterCode,
                c.WORKCENTERNAME as WorkCenterName,

                a.FROMSTOREID as FromStoreId,
                frst.STORECODE as FromStoreCode,
                frst.STORENAME as FromStoreName,

                a.TOSTOREID as ToStoreId,
                tost.STORECODE as ToStoreCode,
                tost.STORENAME as ToStoreName,


                a.LOADBIZTRANSACTIONTYPEID as LoadBiztransactionTypeId,
                a.LOADHEADEROBJECTTYPEID as LoadHeaderObjectTypeId,
                a.LOADHEADEROBJECTID as LoadHeaderObjectId,
                a.TOTALPACKQUANTITY as TotalPackQuantity,
                a.TOTALQUANTITY as TotalQuantity,
                a.REMARKS as Remarks,
                a.STATUS as Status,

                b.INSPECTIONDETAILID as InspectionDetailId,
                b.SLNO as SlNo ,
                b.LOADOBJECTTYPEID as LoadObjectTypeId,
                b.LOADOBJECTID as LoadObjectId,
                b.ITEMID as ItemId,
                i.ITEMCODE as ItemCode,
                i.ITEMNAME as ItemName,
                i.ITEMSHORTNAME as ItemShortName,
                i.ITEMDESCRIPTION as ItemDescription,

                b.SKUID as SKUId,
                s.SKUCODE as SKUCode,
                s.SKUNAME as SKUName,

                b.LOTID as LotId,
                l.LOTNUMBER as LotNumber,
                l.LOTDATE as LotDate,
                l.LOTEXPIRYDATE as LotExpiryDate,
                l.REMARKS as LotRemarks,
                l.MRPRATE as MRPRate,
                l.ITEMPOSTEDCOST as ItemPostedCost,

                b.PARAMETERSETID as ParameterSetId,
                p.PARAMETERSETCODE as ParamterSetCode,
                p.PARAMETERSETNAME as ParameterSetName,
                p.REMARKS as ParameterRemarks,

                b.NUMBEROFSAMPLES as NoofSamples,
                b.DOCUMENTQUANTITY as DocumentQuantity,
                b.INSPECTEDQUANTITY as InspectedQuantity,
                b.SHORTAGEQUANTITY as ShortageQuantity,
                b.EXCESSQUANTITY as ExcessQuantity,
                b.TOTALPOINTS as TotalPoints,
                b.TOTALPOINTSAFTER as TotalPointsAfter,
                b.QCCOMPARISONSTATUS as QCComparisonStatus,
                b.GOODQUANTITY as GoodQuantity,
                b.REJECTEDQUANTITY as RejectedQuantity,
                b.REWORKQUANTITY as ReworkQuantity,
                b.OTHERQUANTITY as OtherQuantity

            from 
                TINSPECTION a
                left outer join TINSPECTIONDETAIL b ON ( a.INSPECTIONID=b.INSPECTIONID)
               left outer join TPRODUCTION TP ON ( A.LOADHEADEROBJECTID=TP.productionid)
                  left outer join TPRODUCTIONdetail TPD ON ( TP.productionid=TPD.productionid),
                MBIZTRANSACTIONTYPE TY,
                MSTORE frst,
                MSTORE tost,
                MWORKCENTER c,
                MITEM i,
                MSKU s,
                TLOT l,
                MPARAMETERSET p

            where  1=1
 
                AND a.BIZTRANSACTIONTYPEID=TY.BIZTRANSACTIONTYPEID
                and a.FROMSTOREID=frst.STOREID
                and a.TOSTOREID=tost.STOREID
                and a.WORKCENTERID=c.WORKCENTERID
                and b.ITEMID=i.ITEMID
                and b.SKUID=s.SKUID
                and b.LOTID=l.LOTID
                and b.PARAMETERSETID=p.PARAMETERSETID 
";
                }
                else
                {
                    // Must keep the same joins and conditions as the select text, including the
                    // production joins, so the count includes the same repeated rows.
                    strSQL = @"Select 
                Count(*)
            from
            TINSPECTION a
                left outer join TINSPECTIONDETAIL b ON ( a.INSPECTIONID=b.INSPECTIONID)
               left outer join TPRODUCTION TP ON ( A.LOADHEADEROBJECTID=TP.productionid)
                  left outer join TPRODUCTIONdetail TPD ON ( TP.productionid=TPD.productionid),
                MBIZTRANSACTIONTYPE TY,
                MSTORE frst,
                MSTORE tost,
                MWORKCENTER c,
                MITEM i,
                MSKU s,
                TLOT l,
                MPARAMETERSET p

                where  1=1

                AND a.BIZTRANSACTIONTYPEID=TY.BIZTRANSACTIONTYPEID
                and a.FROMSTOREID=frst.STOREID
                and a.TOSTOREID=tost.STOREID
                and a.WORKCENTERID=c.WORKCENTERID
                and b.ITEMID=i.ITEMID
                and b.SKUID=s.SKUID
                and b.LOTID=l.LOTID
                and b.PARAMETERSETID=p.PARAMETERSETID
";
                }

                // Applies the caller's criteria and then the user criteria from the login, both
                // through the separate-report field map; LoginDTO must not be null here either.
                strSQL = ApplySeparateInspectionReport(strSQL, CriteriaDTO, LoginDTO);
                strSQL = ApplySeparateInspectionReport(strSQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (Count == false)
                {
                    return objGenericFrameDAL.ExceuteSelectQuery<SeparateInspectionDTO>(strSQL, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<SeparateInspectionDTO> objSeparateInspectionDTOList = new List<SeparateInspectionDTO>();
                    SeparateInspectionDTO objSeparateInspectionDTO = new SeparateInspectionDTO();
                    // TotalCountSql runs the Count(*) text, and the number is returned in the
                    // NumberOfRecords of a single DTO.
                    int RecordCount = objGenericFrameDAL.TotalCountSql(strSQL, LoginDTO, true);
                    objSeparateInspectionDTO.NumberOfRecords = RecordCount;
                    objSeparateInspectionDTOList.Add(objSeparateInspectionDTO);
                    return objSeparateInspectionDTOList;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objGenericFrameDAL = null;
            }
        }

        #region ApplyInspection

        /// <summary>
        /// Method to ApplyInspection
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyInspection(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                // A null criteria object returns the SQL as given, so both calls in
                // GetInspectionReport can pass criteria that may be absent.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria name with a column expression from the inspection
                    // report query, so the aliases a, b, c, e, f and g must match that query.
                    // From/To pairs point at the same column and give the lower and upper bound of
                    // a range; PeriodFromDate and PeriodToDate, for example, both use
                    // a.InspectionDate. A criterion whose alias is missing from the query would
                    // produce invalid SQL, so this map belongs with GetInspectionReport's texts.
                    string[,] aryFieldNames = {
                { "ItemId","b.itemid"},
                { "OUId","a.ouid"},
                { "BIZTransactionTypeId","a.BIZTransactionTypeId"},
                { "BIZTransactionClassId","c.BIZTRANSACTIONCLASSID"},
                { "BIZTransactionSubClassId","c.BIZTRANSACTIONSUBCLASSID"},
                { "BIZTransactionId","c.BIZTRANSACTIONID"},
                { "PartyBranchId","f.PARTYBRANCHID"},

                { "PeriodFromDate","a.InspectionDate"},
                { "PeriodToDate","a.InspectionDate"},
                { "DefectId","g.DefectId"},

                
                { "FromDocumentNumber","a.InspectionNumber"},
                { "ToDocumentNumber","a.InspectionNumber"},
                { "FromDocumentId","a.InspectionId"},
                { "ToDocumentId","a.InspectionId"},
                { "PackId","e.PackNumberId"},                
                                                
            };
                    // ApplyCriteria receives the whole map along with the criteria and login, and
                    // the query text it returns replaces sql.
                    sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, aryFieldNames, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }

        }
        #endregion

        /// <summary>
        /// Method to ApplySeparateInspectionReport
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplySeparateInspectionReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                // As in ApplyInspection, a null criteria object returns the SQL unchanged.
                if (CriteriaDTO != null)
                {
                    // Aliases here follow GetSeparateInspectionReport: a is the header, b the
                    // detail and TPD the production detail, so AllocationId filters inspections
                    // through their production's allocation. InspectionId, SKUId, WorkCenterId and
                    // LOTId narrow the rows to one header, SKU, work center or lot.
                    string[,] aryFieldNames = {
                { "ItemId","b.itemid"},
                { "OUId","a.ouid"},
                { "PeriodFromDate","a.InspectionDate"},
                { "PeriodToDate","a.InspectionDate"},
                { "InspectionId","a.InspectionId"},
                { "SKUId","b.SKUID"},
                { "WorkCenterId","a.WORKCENTERID"},
                { "LOTId","b.LOTID"},
                { "AllocationId","TPD.AllocationID"}                
            };
                    // The map and criteria go to the same framework ApplyCriteria that
                    // ApplyInspection uses, so the two filters differ only in their maps.
                    sql = objCommonFunctionFrameDAL.ApplyCriteria(sql, aryFieldNames, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }

        }

    }
}
