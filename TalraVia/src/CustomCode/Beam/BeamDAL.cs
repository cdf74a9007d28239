/*
 * Finds beams or lots for one design item that still have meters left to plan, at three stages:
 * warping production, sizing production and lot detail. Each method builds an HQL text with a
 * :designid placeholder and passes the name and value to ChangedByNamedParam. It then hands the
 * returned text, with the caller's LoginDTO, to GetDistinctFieldsFromEachTableQuery, which yields
 * the typed DTO list. In every query the balance is a produced quantity minus the summed
 * PlannedQuantity of indent details that reference the same beam lot, and HAVING keeps only rows
 * whose balance is above zero. The helper objects are created on each call and share no state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evrenia;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.Beam;

namespace TalraVia.CustomCode.Beam
{
    /// <summary>
    /// Has no fields, so each call is independent of every other.
    /// </summary>
    public class BeamDAL : IBeamDAL
    {
        /// <summary>
        /// Lists the design's warping production beams with IsSizing 0 whose output still exceeds
        /// what sizing indent details have planned from their lot, together with the machine each
        /// beam was warped on.
        /// </summary>
        public List<WarpingProductionDTO> GetBeamListForDesign(int DesignId, LoginDTO LoginDTO)
        {          
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            try
            { 
                string strQuery = "";      

                // The design is reached through two IndentDetail rows: the production's
                // indentdetail points by IndentDetailDocument to indentdetail_1, whose Item must
                // be the design. The right outer join keeps a lot that no sizing indent detail
                // references; its PlannedQuantity is null, and the case turns it into 0. Example:
                // OutputQty 500 with sizing plans of 200 and 150 gives 150, so the row is
                // returned; plans totalling 500 give 0, so the row is dropped. The balance comes
                // back under WarpingProductionOutputQty, not the raw output.
                strQuery = 
                 
 @"SELECT  
            warpingproduction.IndentDetail.Id as IndentDetailId,
            warpingproduction.BeamStickerNumber as WarpingProductionBeamStickerNumber,
            warpingproduction.InputQuantity as WarpingProductionInputQuantity,
            warpingproduction.OutputQty-sum(case when sizingindentdetail.PlannedQuantity is null then 0 else sizingindentdetail.PlannedQuantity end) as WarpingProductionOutputQty,
            warpingproduction.BeamLotId as WarpingProductionBeamLotId, 
            warpingproduction.Weight as WarpingProductionWeight,
            machine.Id as MachineId,machine.Name as MachineName,
            machine.Capacity as MachineCapacity
            FROM
            IndentDetail sizingindentdetail right outer join sizingindentdetail.BeamLot lot, WarpingProduction warpingproduction, IndentDetail indentdetail, IndentDetail indentdetail_1, Item item, Machine machine
            WHERE
            item.Id= indentdetail_1.Item.Id and indentdetail_1.Id= indentdetail.IndentDetailDocument.Id and
            warpingproduction.IndentDetail.Id= indentdetail.Id and warpingproduction.Machine.Id= machine.Id and lot.Id= warpingproduction.BeamLotId and warpingproduction.IsSizing= 0 and
            item.Id=:designid
            GROUP BY
            warpingproduction.IndentDetail.Id, warpingproduction.BeamStickerNumber, warpingproduction.InputQuantity, warpingproduction.OutputQty,
            warpingproduction.Weight, machine.Id, machine.Name, machine.Capacity, warpingproduction.BeamLotId
            HAVING
            (warpingproduction.OutputQty-sum(case when sizingindentdetail.PlannedQuantity is null then 0 else sizingindentdetail.PlannedQuantity end))>0 
";

                // The name must match the :designid placeholder in the text, and the two arrays
                // pair by position.
                string[] strParameterNames = new string[] { "designid" };
                object[] objParameterValues = new object[] { DesignId };
                strQuery = CommonFunctionFrameDAL.ChangedByNamedParam(strQuery, strParameterNames, objParameterValues);
                // The text run here is the one returned by ChangedByNamedParam, not the original
                // text with the placeholder.
                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<WarpingProductionDTO>(strQuery, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists the design's sizing production beams whose output still exceeds the meters that
        /// weaving indent details have planned from their lot. Each row carries the machine, the
        /// indent number and the planned quantity of the sizing indent detail's document.
        /// </summary>
        public List<SizingProductionDTO> GetSizingProductionBeamListForDesign(int DesignId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string strQuery = "";

                // Here the chain to the design is one level deeper: indentdetail leads to
                // indentdetail_1, which leads to indentdetail_2, and indentdetail_2's Item must be
                // the design. No IsSizing filter applies. BalanceMeters is OutputQty minus the
                // weaving plans against the lot, with an unplanned lot counted as 0; for example,
                // OutputQty 800 with plans of 300 and 300 gives 200. IndentDetailPlannedQuantity
                // is in the GROUP BY, so each beam row has a single value for it.
                strQuery =

 @"SELECT  
                    sizingproduction.IndentDetail.Id as IndentDetailId,
                    sizingproduction.IndentDetail.IndentDetailDocument.PlannedQuantity as IndentDetailPlannedQuantity,
                    sizingproduction.IndentDetail.Indent.IndentNumber as IndentNumber,
                    sizingproduction.BeamStickerNumber as StickerNumber,
                    sizingproduction.OutputQty-sum(case when weavindentdetail.PlannedQuantity is null then 0 else weavindentdetail.PlannedQuantity end) as BalanceMeters, 
                    sizingproduction.BeamLotId as SizingProductionBeamLotId, 
                    machine.Id as MachineId 
            FROM 
                     IndentDetail weavindentdetail right outer join weavindentdetail.BeamLot lot,SizingProduction sizingproduction,IndentDetail indentdetail,IndentDetail indentdetail_1,IndentDetail indentdetail_2,Item item,Machine machine                   
            WHERE 
                    item.Id=indentdetail_2.Item.Id and indentdetail_2.Id=indentdetail_1.IndentDetailDocument.Id and
                    indentdetail_1.Id=indentdetail.IndentDetailDocument.Id and
                    sizingproduction.IndentDetail.Id=indentdetail.Id and sizingproduction.Machine.Id=machine.Id and sizingproduction.BeamLotId=lot.Id and 
                    item.Id=:designid
            GROUP BY   
                    sizingproduction.IndentDetail.Id,sizingproduction.IndentDetail.IndentDetailDocument.PlannedQuantity,sizingproduction.IndentDetail.Indent.IndentNumber,sizingproduction.BeamStickerNumber,
                    sizingproduction.OutputQty,machine.Id,sizingproduction.BeamLotId 
            HAVING
                    (sizingproduction.OutputQty-sum(case when weavindentdetail.PlannedQuantity is null then 0 else weavindentdetail.PlannedQuantity end))>0 
";

                string[] strParameterNames = new string[] { "designid" };
                object[] objParameterValues = new object[] { DesignId };
                strQuery = CommonFunctionFrameDAL.ChangedByNamedParam(strQuery, strParameterNames, objParameterValues);
                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<SizingProductionDTO>(strQuery, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists the design's lots by lot number, with their good quantity and the meters still
        /// free for weaving. The lot is matched on its own Item, without going through any
        /// production table.
        /// </summary>
        public List<BeamListsDTO> GetListOfBeams(int DesignId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            try
            { 
                    string strQuery = "";

                    // Here the parameters are set up before the text. Only the ChangedByNamedParam
                    // call uses them, so this order does not matter.
                    string[] strParameterNames = new string[] { "designid" };
                    object[] objParameterValues = new object[] { DesignId };
                    // Each lot is joined only to its lot details and to the weaving indent
                    // details that plan it. The balance is GoodQuantity minus
                    // the planned weaving meters, and only lots with a positive balance are
                    // returned.
                    strQuery =

                   @"SELECT          
                        lotdetail.GoodQuantity as IndentDetailPlannedQuantity,
                        lot.LotNumber as StickerNumber,
                        lotdetail.GoodQuantity-sum(case when weavindentdetail.PlannedQuantity is null then 0 else weavindentdetail.PlannedQuantity end) as BalanceMeters, 
                        lotdetail.Lot.Id as SizingProductionBeamLotId         
                FROM 
                        IndentDetail weavindentdetail right outer join weavindentdetail.BeamLot lot,LotDetail lotdetail 
                WHERE 
                        lotdetail.Lot.Id=lot.Id and 
                        lot.Item.Id=:designid
                GROUP BY   
                        lotdetail.GoodQuantity,lot.LotNumber,lotdetail.Lot.Id        
                HAVING   
                        (lotdetail.GoodQuantity-sum(case when weavindentdetail.PlannedQuantity is null then 0 else weavindentdetail.PlannedQuantity end))>0 
";

                    // Example: GoodQuantity 1000 with one weaving plan of 400 returns
                    // BalanceMeters 600 and IndentDetailPlannedQuantity 1000.
                    strQuery = CommonFunctionFrameDAL.ChangedByNamedParam(strQuery, strParameterNames, objParameterValues);
                    return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<BeamListsDTO>(strQuery, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }
    }
}
