/*
 * Data access for sizing production. Two methods return update statements as text for the caller
 * to run. Two others read remaining indent quantities and the production rows of a work center,
 * and a report query joins sizing production to indents, fabrics, machines, shifts and warping
 * production. The report builds one HQL string and passes it through ApplySizeProdRpt twice, first
 * with the request criteria and then with the criteria held on LoginDTO. It then either reads a
 * page of rows or only counts them. The read methods fill named parameters through the common
 * ChangedByNamedParam helper before handing the text to the generic DAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;


using TalraVia.DTO.SizingProduction;

namespace TalraVia.CustomCode.SizingProduction
{
    public class SizingProductionDAL : ISizingProductionDAL
    {
        #region UpdateBatch

        /// <summary>
        /// Records the sizing run id and sticker number on the batch given by BeamId. The returned
        /// statement is not executed here, and any quote in StickerNumber is doubled.
        /// </summary>
        public string UpdateBatch(int BeamLotId, int BeamId, string StickerNumber)
        {
            try
            {
                string Query = "";

                Query = "UPDATE MBATCH SET BATCHLASTRUNID=" + BeamLotId.ToString() + ",BATCHLASTRUNNUMBER='"+(StickerNumber ?? "").Replace("'", "''")+"'WHERE BATCHID="+BeamId.ToString();
                return Query;
            }
            catch (Exception exce)
            {
                throw exce;
            }
        }

        #endregion

        #region UpdateMachine

        /// <summary>
        /// Returns a statement that raises the machine's LASTNUMBER by one when the caller runs it.
        /// The increment happens in the database, so it works on the value stored at run time.
        /// </summary>
        public string UpdateMachine(int MachineId)
        {
            try
            {
                string Query = "";

                Query = "UPDATE MMACHINE SET LASTNUMBER=LASTNUMBER+1 WHERE MACHINEID=" + MachineId.ToString();

                return Query;
            }
            catch (Exception exce)
            {
                throw exce;
            }
        }

        #endregion

        #region GetIndentQuantityForSizingProduction

        /// <summary>
        /// Returns what is still left to size for an indent detail: the planned quantity and net
        /// weight minus everything already produced against it.
        /// </summary>
        public List<SizingProductionQuantityDTO> GetIndentQuantityForSizingProduction(int IndentDetailId,LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            List<SizingProductionQuantityDTO> SizingProductionQuantityDTOList = null;

            try
            {
                string hql = "";

                // The right join keeps an indent detail that has no production yet, and null
                // outputs and weights count as 0. For example, FinalQuantity 1000 with outputs 300
                // and 200 gives 500. The having clause drops the row once either remainder reaches
                // 0 or below, so a fully sized detail yields an empty list.
                hql = @"Select  
           indentmaterial.FinalQuantity-sum(case when sizingproduction.OutputQty is null then 0 else sizingproduction.OutputQty end) as OutputQty, 
           indentmaterial.NetQuantity-sum(case when sizingproduction.SizedWeight is null then 0 else sizingproduction.SizedWeight end) as Weight 
       from 
       SizingProduction sizingproduction right join sizingproduction.IndentDetail indentdetail,IndentMaterial indentmaterial        
       where  
           indentmaterial.IndentDetail.Id=indentdetail.Id and indentmaterial.TypeOfData=0 and  
           indentdetail.Id=:indentdetailid 
       GROUP BY indentmaterial.FinalQuantity,indentmaterial.NetQuantity
        having (indentmaterial.FinalQuantity-sum(case when sizingproduction.OutputQty is null then 0 else sizingproduction.OutputQty end)) > 0  and  
           (indentmaterial.NetQuantity-sum(case when sizingproduction.SizedWeight is null then 0 else sizingproduction.SizedWeight end)) > 0
";
                String[] paramNames = { "indentdetailid" };

                Object[] objparam = { IndentDetailId };

                // Fills the :indentdetailid placeholder in the text with IndentDetailId before the
                // query is run.
                hql = CommonFunctionFrameDAL.ChangedByNamedParam(hql, paramNames, objparam);
                SizingProductionQuantityDTOList = GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<SizingProductionQuantityDTO>(hql, LoginDTO);
                return SizingProductionQuantityDTOList;
            }
            catch (Exception exce)
            {
                throw exce;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion

        #region GetSizingProductionListOnWorkCenter
        public List<SizingProductionDTO> GetSizingProductionListOnWorkCenter(int WorkCenterId,LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            List<SizingProductionDTO> SizingProductionDTOList = null;

            try
            {
                string hql = "";

                // Paths such as IndentDetail.IndentDetailDocument.MMDetail.Item are implicit
                // joins, which HQL treats as inner joins. A production row that lacks any step of
                // those paths, its shift or its beam type is therefore left out.
                hql = @"Select  
           sizingproduction.IndentDetail.IndentDetailDocument.MMDetail.Item.Name as IndentDetailMMDetailItemName,  
           sizingproduction.Shift.Description as ShiftDescription,  
           sizingproduction.BeamStickerNumber as SizingProductionBeamStickerNumber,  
           sizingproduction.BeamType.Name as BeamTypeName,  
           sizingproduction.OutputQty as SizingProductionOutputQty,  
           sizingproduction.SizedWeight as SizingProductionSizedWeight,  
           sizingproduction.Remarks as SizingProductionRemarks,  
           sizingproduction.MixType as SizingProductionMixType        
        from  
           SizingProduction sizingproduction  
        where  
           sizingproduction.WorkCenter.Id=:workcenterid
";
                String[] paramNames = { "workcenterid" };

                Object[] objparam = { WorkCenterId };
                hql = CommonFunctionFrameDAL.ChangedByNamedParam(hql, paramNames, objparam);

                SizingProductionDTOList = GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<SizingProductionDTO>(hql, LoginDTO);
                return SizingProductionDTOList;
            }
            catch (Exception exce)
            {
                throw exce;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion

        #region SizingProductionReport
        /// <summary>
        /// Returns a page of report rows. When Count is true it instead returns a list holding one
        /// DTO whose NumberOfRecords is the total row count of the same filtered query, and
        /// FirstNumber and MaxResult go unused.
        /// </summary>
        public List<SizingProductionReportDTO> SizingProductionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string hql = ""; 
                List<SizingProductionReportDTO> SizingProductionReportDTOList = default(List<SizingProductionReportDTO>);

                #region openquerywithcriteria

                // WarpMeter works out to FinalQuantity, and WasteMeter to FinalQuantity minus
                // OutputQty; for FinalQuantity 1000 and OutputQty 950 they are 1000 and 50. PickUp
                // is the lost weight as a percentage of NetQuantity, rounded to 2 places;
                // NetQuantity 200 and SizedWeight 190 give 5.00. Warping production is matched by
                // machine and by a warp indent detail sharing the same MMDetail, so each matching
                // warping row gives its own report row.
                hql = "Select " +
            "sizing.Id as SizingProductionId, " +
            "sizing.ProductionDate as SizingProductionDate, " +
            "sizing.ProductionNumber as SizingProductionNumber, " +
            "sizing.MixType as MixType, " +
            "sizing.BeamStickerNumber as SizingBeamNumber, " +
            "sizing.IndentDetail.Id as IndentDetailId, " +
            "indentdetail.Indent.Id as IndentId, " +
            "indent.IndentNumber as IndentNumber, " +
            "sizing.Shift.Id as ShiftId, " +
            "shift.Description as ShiftName, " +
            "fabric.Id as DesignId, " +
            "fabric.Name as DesignName, " +
            "fabric.Construction as WarpCounts, " +
            "fabric.TotalEnds as TotalEnds, " +
            "sizing.BeamType.Id as BeamTypeId, " +
            "machinetype.Name as BeamTypeName, " +
            "sizing.Machine.Id as MachineId, " +
            "machine.Name as MachineName, " +
            "sizing.OutputQty as SizedMeter, " +
            "sizing.SizedWeight as SizedWeight, " +
            "warpprod.BeamStickerNumber as WarpBeamNumber, " +
            "(indentmaterial.FinalQuantity -sizing.OutputQty)+ sizing.OutputQty as WarpMeter, " +
            "((indentmaterial.FinalQuantity -sizing.OutputQty)+ sizing.OutputQty)-(sizing.OutputQty) as WasteMeter, " +
            "(indentmaterial .NetQuantity -sizing.SizedWeight) +sizing.SizedWeight as WarpingWeight , " +
            "((indentmaterial .NetQuantity -sizing.SizedWeight) +sizing.SizedWeight)-(sizing.SizedWeight) as WasteWeight, " +
            "round((indentmaterial .NetQuantity -sizing.SizedWeight)*100/(indentmaterial.NetQuantity ),2) as PickUp, " +
            "indentdetail.Rate as Rate " +

        "from  " +
            "SizingProduction sizing ,IndentDetail indentdetail,IndentDetail indentdetaildocument, " +
            "MMDetail mmdetail,Fabric fabric,MachineType machinetype,WarpingProduction warpprod , " +
            "IndentDetail warpindentdetail,IndentMaterial indentmaterial,Shift shift,Indent indent,Machine machine " +
        "where 1=1 " +
            "and sizing.IndentDetail.Id=indentdetail.Id " +
            "and sizing.Machine.Id=machine.Id " +
            "and indentdetail.IndentDetailDocument.Id=indentdetaildocument.Id " +
            "and mmdetail.Id=indentdetaildocument.MMDetail.Id " +
            "and mmdetail.Item.Id=fabric.Id " +
            "and sizing.BeamType.Id =machinetype.Id  " +
            "and warpprod.Machine.Id =indentdetail.Machine.Id  " +
            "and warpprod.IndentDetail.Id =warpindentdetail.Id  " +
            "and mmdetail.Id =warpindentdetail.MMDetail.Id  " +
            "and indentdetail.Id =indentmaterial.IndentDetail.Id  " +
            "and indentmaterial.TypeOfData =0 " +
            "and sizing.Shift.Id =shift.Id  " +
            "and indentdetail.Indent.Id =indent.Id";

                // Request criteria are applied first, then the criteria stored for the logged-in
                // user, so both sets of conditions narrow the result.
                hql = ApplySizeProdRpt(hql, CriteriaDTO, LoginDTO);

                hql = ApplySizeProdRpt(hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The order by is added only after both criteria passes have changed the text.
                hql = hql + " order by sizing.Machine.Name,sizing.Machine.Id,sizing.Shift.Id,sizing.Shift.Description";
                #endregion

                if (Count == false)
                {
                    SizingProductionReportDTOList = GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<SizingProductionReportDTO>(hql, LoginDTO, FirstNumber, MaxResult);

                    return SizingProductionReportDTOList;
                }
                else
                {
                    List<SizingProductionReportDTO> objcountList = new List<SizingProductionReportDTO>();
                    SizingProductionReportDTO objcount = new SizingProductionReportDTO();

                    // TotalCount gets the number of rows from the same query text without paging.
                    int TotalRow = GenericFrameDAL.TotalCount(hql, LoginDTO);

                    objcount.NumberOfRecords = TotalRow;

                    objcountList.Add(objcount);

                    return objcountList;
                }
            }
            catch (Exception exce)
            {
                throw exce;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }

        #endregion

        #region ApplySizeProdRpt
        /// <summary>
        /// Maps the report's criteria names onto aliases in the report query: PeriodFromDate
        /// filters sizing.ProductionDate, Design filters fabric.Id, BeamType filters machinetype.Id
        /// and Shift filters shift.Id. Null criteria, such as a user with no stored criteria, leave
        /// the text unchanged.
        /// </summary>
        public string ApplySizeProdRpt(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaField = { 
                                              {"PeriodFromDate","sizing.ProductionDate"}
                                              ,{"Design","fabric.Id"}
                                              ,{"BeamType","machinetype.Id"}
                                              ,{"Shift","shift.Id"}
                                              };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, CriteriaField, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception exce)
            {
                throw exce;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
