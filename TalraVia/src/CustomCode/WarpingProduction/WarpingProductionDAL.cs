/*
 * Produces warping production data in two forms: UPDATE statement text for batches and machines
 * that the caller runs, and lists read through NHibernate frame DAL objects. The list and report
 * queries start as fixed query text. That text goes through a matching Apply method twice, first
 * with the request's criteria and then with the login's user criteria, and only then is any ORDER
 * BY appended. The production report fills per-row downtime in memory after loading. The beam
 * stock report returns either a page of rows or a single total count. The class has no fields, so
 * calls share no state.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using MMDTO = TalraVia.DTO;
using TalraVia.DTO.WarpingProduction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.WarpingProduction
{
    public class WarpingProductionDAL : IWarpingProductionDAL
    {

        #region UpdateBatch
        /// <summary>
        /// Returns, without running it, an UPDATE that points batch BeamId at lot BeamLotId and
        /// sticker StickerNumber. A null sticker is written as an empty string and each single
        /// quote is doubled, so A'7 becomes 'A''7' in the text; the two ints go in unquoted.
        /// </summary>
        public string UpdateBatch(int BeamLotId, int BeamId,string StickerNumber)
        {
            try
            {
                string sql = "";
                sql = "UPDATE MBATCH SET BATCHLASTRUNID=" + BeamLotId + ",BATCHLASTRUNNUMBER='" + (StickerNumber ?? "").Replace("'", "''") + "'WHERE BATCHID=" + BeamId + "";

                return sql;


            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        #endregion

        #region UpdateMachine
        public string UpdateMachine(int MachineId)
        {
            try
            {
                string sql = "";
                // The increment happens in the database when the caller runs the statement, so it
                // adds one to whatever LASTNUMBER holds at that moment rather than to a value read
                // here.
                sql = "UPDATE MMACHINE SET LASTNUMBER=LASTNUMBER+1 WHERE MACHINEID=" + MachineId + "";

                return sql;


            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        #endregion

        #region GetIndentQuantityForWarpProduction
        /// <summary>
        /// Returns the indent detail's quantity still to be warped: PlannedQuantity minus the sum
        /// of OutputQty over its productions. For planned 1000 with outputs 400 and 250, it gives
        /// IndentDetailPlannedQuantity 350, produced 650 and original 1000.
        /// </summary>
        public List<DTO.Indent.IndentDetailDTO> GetIndentQuantityForWarpProduction(int IndentDetailId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string sql = "";
                // The right join keeps an indent detail with no productions yet; its OutputQty is
                // null, the CASE turns that into 0, and the remaining quantity is the full plan.
                // HAVING drops the row once nothing remains, so a fully produced detail gives an
                // empty list.
                sql = @"Select 
       indentdetail.Id as IndentDetailId,indentdetail.PlannedQuantity-sum(case when warpingproduction.OutputQty is null then 0 else warpingproduction.OutputQty end) as IndentDetailPlannedQuantity,
       indentdetail.PlannedQuantity as WarpingProductionIndentOriginalQuantity,
       sum(case when warpingproduction.OutputQty is null then 0 else warpingproduction.OutputQty end) as WarpingProductionProducedQuantity
       from
       WarpingProduction warpingproduction right join warpingproduction.IndentDetail indentdetail       
       where 
       indentdetail.Id=:indentdetailid
       GROUP BY indentdetail.Id,indentdetail.PlannedQuantity,indentdetail.PlannedQuantity
        having (indentdetail.PlannedQuantity-sum(case when warpingproduction.OutputQty is null then 0 else warpingproduction.OutputQty end)) > 0
";

                string[] parameterName = { "indentdetailid" };
                object[] parameterValue = { IndentDetailId };
                sql = _ICommonFunctionFrameDAL.ChangedByNamedParam(sql, parameterName, parameterValue);
                return _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<DTO.Indent.IndentDetailDTO>(sql, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region GetWarpingProductionListOnWorkCenter
        /// <summary>
        /// Lists productions with item, machine and measurement fields, filtered first by the
        /// caller's criteria and then by the login's user criteria.
        /// </summary>
        public List<WarpingProductionDTO> GetWarpingProductionListOnWorkCenter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string sql = "";
                // The query ends in where 1=1 so the criteria applied next have a WHERE clause to
                // follow, even when neither pass adds anything.
                sql = @"Select 
           warpingproduction.IndentDetail.MMDetail.Item.Name as IndentDetailMMDetailItemName , 
           warpingproduction.Date as WarpingProductionDate , 
           warpingproduction.BeamStickerNumber as WarpingProductionBeamStickerNumber, 
           warpingproduction.ConeRunOut as WarpingProductionConeRunOut, 
           warpingproduction.OutputQty as WarpingProductionOutputQty, 
           warpingproduction.Weight as WarpingProductionWeight, 
           warpingproduction.Breakage as WarpingProductionBreakage, 
           warpingproduction.BreakagePerMillion as WarpingProductionBreakagePerMillion, 
           warpingproduction.IsSizing as WarpingProductionIsSizing, 
           warpingproduction.BeamWidth as WarpingProductionBeamWidth, 
           warpingproduction.Machine.Name as MachineName 
      from 
           WarpingProduction warpingproduction 
      where 1=1
";
                sql = ApplyDateAndId(sql, CriteriaDTO, LoginDTO);
                // LoginDTO must be non-null here because its UserCriteriaDTO is read; a null
                // UserCriteriaDTO leaves the query as it was.
                sql = ApplyDateAndId(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                return _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<WarpingProductionDTO>(sql, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
            }
        }
        #endregion

        #region ApplyDateAndId
        /// <summary>
        /// Adds work center and date filters to a query that uses the alias warpingproduction; a
        /// null CriteriaDTO returns Hql unchanged.
        /// </summary>
        public string ApplyDateAndId(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Pairs each criteria key with the expression it filters. Date goes through
                    // SQL Server CONVERT style 111, which yields yyyy/mm/dd text, so the time of
                    // day plays no part in a date filter.
                    string[,] FieldName = {
                                              {"WorkCenterId","warpingproduction.WorkCenter.Id"},
                                              {"Date","CONVERT(VARCHAR(10),warpingproduction.Date,111)"} 
                                          };
                    Hql = _ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region WarpingProductionReport
        /// <summary>
        /// Builds the warping report rows, then fills each row's DownTime in memory from the
        /// preceding row's ToDate.
        /// </summary>
        public List<WarpingProductionReportDTO> WarpingProductionReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string sql = "";

                // BalanceMtr is produced minus planned, so 1050 produced against 1000 planned
                // gives 50, and a shortfall is negative. Duration is the run length in minutes
                // from DateDiff(mi), so a run from 08:00 to 09:30 gives 90.
                sql = @"Select distinct 
         WrpProd.Id  as WarpProdId,
         WrpProd.Date  as WarpProdDate,
         WrpProd.Beam.Id  as BeamId,
         machine.Name  as BeamName,
         WrpProd.BeamStickerNumber as BeamNumber,
         WrpProd.ConeRunOut as ConeRunOut,
         fabric.TotalEnds as TotalEnds, 
         fabric.Name as Design,
         fabric.WarpConstruction as Counts,
         indentdetail.PlannedQuantity as TapeMtr,
         WrpProd.OutputQty as ProducedMtrs,
         (WrpProd.OutputQty-indentdetail.PlannedQuantity) as BalanceMtr,
         WrpProd.Weight as Kgs,
         WrpProd.IsSizing as IsSizing,
         WrpProd.Breakage as Breakage,
         WrpProd.BreakagePerMillion as BPM,
         WrpProd.BeamWidth as BeamWidth,
         WrpProd.FromDate as FromDate,
         WrpProd.ToDate as ToDate,
         DateDiff(mi,WrpProd.FromDate,WrpProd.ToDate) as Duration
       from WarpingProduction WrpProd, Machine machine,Fabric fabric,IndentDetail indentdetail,MMDetail mmdetail, Item item
       where 
           WrpProd.Machine.Id =machine.Id 
           and WrpProd.IndentDetail.Id=indentdetail.Id
           and indentdetail.MMDetail.Id =mmdetail.Id 
           and mmdetail.Item.Id =fabric.Id
";
                // The criteria text goes in before the ORDER BY is appended, so whatever they add
                // comes ahead of the sort clause.
                sql = ApplyWrpProdRpt(sql, CriteriaDTO, LoginDTO);
                sql = ApplyWrpProdRpt(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Sorting by beam, machine name and Id puts each beam and machine's runs next to
                // one another, which the downtime loop relies on; within a group the runs follow
                // Id order, not FromDate order.
                sql += " ORDER BY WrpProd.Beam.Id,machine.Name,WrpProd.Id asc\r\n";
                List<WarpingProductionReportDTO> WarpingProductionList = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<WarpingProductionReportDTO>(sql, LoginDTO);


               



                // Downtime is the gap between this row's FromDate and the previous row's ToDate.
                // Example: previous run ends at 10:00 and this one starts at 10:45, giving 45. An
                // overlap gives a negative value. The first row of each beam and machine gets 0.
                for (int i = 0; i < WarpingProductionList.Count; i++)
                {
                    if (i == 0)
                    {
                        WarpingProductionList[0].DownTime = 0;
                    }
                    else if (!Equals(WarpingProductionList[i].BeamId, WarpingProductionList[i - 1].BeamId) || WarpingProductionList[i].BeamName != WarpingProductionList[i - 1].BeamName)
                    {
                        WarpingProductionList[i].DownTime = 0;
                    }
                    else
                    {
                        
                        TimeSpan t = WarpingProductionList[i].FromDate- WarpingProductionList[i-1].ToDate;
                        // Convert.ToInt32 rounds the minutes to the nearest whole number, with
                        // halves going to the even one: 44.5 becomes 44 and 45.5 becomes 46.
                        WarpingProductionList[i].DownTime = Convert.ToInt32(t.TotalMinutes);
                    }
                }

                
                return WarpingProductionList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
            }
        }
        #endregion

        #region ApplyWrpProdRpt
        /// <summary>
        /// Adds report filters for the aliases declared in WarpingProductionReport: both period
        /// keys act on WrpProd.Date, Design on fabric.Id and Beam on machine.Id. A null CriteriaDTO
        /// returns Hql unchanged.
        /// </summary>
        public string ApplyWrpProdRpt(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldName = {
                    {"PeriodFromDate","WrpProd.Date"},
                    {"PeriodToDate","WrpProd.Date"},
                    {"Design","fabric.Id"},
                     {"Beam","machine.Id"},
                                          };
                    Hql = _ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region WarpingBeamStockReport
        /// <summary>
        /// Reads unsized warping productions with their indent, fabric and colour count. It returns
        /// one page of rows when Count is false, or a single DTO holding only the total when Count
        /// is true; with 57 matching rows, that list holds one item whose NumberOfReocrds is 57.
        /// </summary>
        public List<WarpingBeamStockReportDTO> WarpingBeamStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Built inside the try so that if construction throws, the variable stays null and
                // the catch skips Rollback.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string sql = "";
                // This query uses table and column names rather than entity properties. Countquery
                // counts TINDENTMATERIAL rows per indent detail and is left-joined, so a detail
                // with no materials still appears and ISNULL reports 0 colors. The last condition
                // drops productions whose indent detail id appears as an INDENTDETAILDOCUMENTID in
                // TINDENTDETAIL.
                sql = @" Select  
              WrpProd.WARPINGPRODUCTIONID as WarpingProductionId,
              WrpProd.INDENTDETAILID as IndentDetailId,
              indent.INDENTNUMBER as IndentNumber,
              ISNULL (Countquery.Count,0) as Colors,
              WrpProd.WARPINGPRODUCTIONNUMBER as WarpingNumber,
              WrpProd.WARPINGPRODUCTIONDATE as WarpingDate,
              WrpProd.BEAMSTICKERNUMBER  as BeamNo,
              WrpProd.MACHINEID as MachineId,
              fabric.FABRICID as FabricId,
              fabric.fabricName as Design,
              fabric.WarpConstruction as Counts,
              fabric.TotalEnds as TotalEnds, 
              WrpProd.OutputQty as ProducedMtrs,
              fabric.FINISHEDREED as Reed,
              fabric.FINISHEDPICK  as Pick,
              WrpProd.WARPTYPE as BeamType,
              WrpProd.BeamWidth as BeamWidth
            from TWARPINGPRODUCTION WrpProd left outer join (select COUNT(*)as Count,b.INDENTDETAILID from   TINDENTMATERIAL a, TINDENTDETAIL b
                  where a.INDENTDETAILID=b.INDENTDETAILID  
                  group by b.INDENTDETAILID) Countquery 
                  on( Countquery.INDENTDETAILID=WrpProd.INDENTDETAILID),
                   MMACHINE machine,MFABRIC fabric,TINDENTDETAIL indentdetail,TMMDETAIL mmdetail, MITEM item, TINDENT indent
             where 
                WrpProd.MACHINEID  =machine.MACHINEID 
                and WrpProd.INDENTDETAILID=indentdetail.INDENTDETAILID
                and indentdetail.MMDETAILDOCUMENTDETAILID  =mmdetail.DOCUMENTDETAILID 
                and indentdetail.INDENTID  =indent.INDENTID 
                and mmdetail.ITEMID =fabric.FABRICID
                and mmdetail.ITEMID =item.ITEMID
                and WrpProd.ISSIZING =0
                and indentdetail.LINKTYPEID  =-1899997569
                and WrpProd.INDENTDETAILID not in ( select distinct INDENTDETAILDOCUMENTID from TINDENTDETAIL)
";
                sql = ApplyWrpBeamStockRpt(sql, CriteriaDTO, LoginDTO);
                sql = ApplyWrpBeamStockRpt(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                sql += " ORDER BY WrpProd.WARPINGPRODUCTIONDATE\r\n";
                if (Count == false)
                {

                    return _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<WarpingBeamStockReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<WarpingBeamStockReportDTO> FinalSaleList = new List<WarpingBeamStockReportDTO>();
                    WarpingBeamStockReportDTO DTO = new WarpingBeamStockReportDTO();
                    int NumberOfRecords;
                    // The total is computed from the same filtered query text that the paged call
                    // would use.
                    NumberOfRecords = _IGenericLazyLoadingFrameDAL.TotalCountSql(sql, LoginDTO, true);
                    DTO.NumberOfReocrds = NumberOfRecords;
                    FinalSaleList.Add(DTO);

                    return FinalSaleList;
                }
            }
            catch (Exception ex)
            {
                // Rollback runs only when the lazy-loading DAL was created; the exception is then
                // rethrown to the caller.
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region ApplyWrpBeamStockRpt
        /// <summary>
        /// Adds beam stock filters by raw column name to match the query above: PeriodFromDate on
        /// WARPINGPRODUCTIONDATE, Design on FABRICID and BeamType on WARPTYPE, under the WrpProd
        /// and fabric aliases. A null CriteriaDTO returns the text unchanged.
        /// </summary>
        public string ApplyWrpBeamStockRpt(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldName = {
                    {"PeriodFromDate","WrpProd.WARPINGPRODUCTIONDATE"},
                    {"Design","fabric.FABRICID"},
                     {"BeamType","WrpProd.WARPTYPE"}
                    
                                          };
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, FieldName, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
