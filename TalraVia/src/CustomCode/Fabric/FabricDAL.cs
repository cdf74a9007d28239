/*
 * Builds the database queries for fabrics and their construction rows. DeleteFabricDetails only
 * returns the text of three DELETE statements for the caller to run. GetFabricConstruction runs a
 * parameterised HQL query over a fabric's construction rows. GetSelectListFabric builds a fabric
 * picklist query, passes it through ApplySelectListForFabric once for the request criteria and
 * once for the logged-in user's criteria, and then adds a tenant filter. Each method creates its
 * own helper objects, so no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Fabric;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Fabric
{
    public class FabricDAL : IFabricDAL
    {
        /// <summary>
        /// Returns SQL text and does not execute it. For FabricId 7 the result is "DELETE FROM
        /// MFABRICDETAIL WHERE FABRICID='7' DELETE FROM MFABRICCONSTRUCTION WHERE FABRICID='7'
        /// DELETE FROM MFABRICPROCESS WHERE FABRICID='7' ", with only spaces between the
        /// statements.
        /// </summary>
        public string DeleteFabricDetails(int FabricId)
        {
            try
            {
                // Each statement targets the same fabric id, in the order detail, construction,
                // process.
                string DelSql = "DELETE FROM MFABRICDETAIL WHERE FABRICID='" + FabricId.ToString() + "' ";
                DelSql = DelSql + "DELETE FROM MFABRICCONSTRUCTION WHERE FABRICID='" + FabricId.ToString() + "' ";
                DelSql = DelSql + "DELETE FROM MFABRICPROCESS WHERE FABRICID='" + FabricId.ToString() + "' ";
                return DelSql;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns one DTO per construction row of the given fabric, carrying the fabric's pick,
        /// width and waste percentages next to the row's count and color data.
        /// </summary>
        public List<FabricConstructionCalculationDTO> GetFabricConstruction(int FabricId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String strCond = "";
                // Every join is an equality in the where clause, so a construction row is returned
                // only when its fabric, color, count, the count's three component counts and the
                // color's three component colors all match rows. Ends is cast to double, and rows
                // come back grouped by ConstructionType and then ordered by SlNo.
                strCond = @"Select 
               fabric.Id as FabricId, 
               fabricconstruction.ConstructionType as ConstructionType, 
               fabricconstruction.SlNo as SlNo, 
               fabric.TotalEnds as TotalEnds, 
               fabricconstruction.Count.Id as CountId, 
               mcount.WeightPerMeter as WeightPerMeter, 
               mcount.LengthPerKg as LengthPerKg, 
               mcount.SingleCount as SingleCount, 
               mcount.IsTwist as IsTwistCount, 
               color.Id as ColorId, 
               color.Name as ColorName, firstcolor.Name as FirstColorName,secondcolor.Name as SecondColorName,thirdcolor.Name as ThirdColorName,
               mcount.Name as CountName, firstcount.Name as FirstCountName,secondcount.Name as SecondCountName,thirdcount.Name as ThirdCountName,
               color.IsTwistColor as IsTwistColor, 
               cast(fabricconstruction.Ends as double) as Ends, 
               fabricconstruction.InnerRepeat as InnerRepeat, 
               fabricconstruction.InnerRepeatMark as InnerRepeatMark, 
               fabricconstruction.OuterRepeat as OuterRepeat, 
               fabricconstruction.OuterRepeatMark as OuterRepeatMark, 
               firstcount.Id as FirstCountId, firstcount.WeightPerMeter as FirstWeightPerMeter,firstcount.SingleCount as FirstSingleCount, 
               secondcount.Id as SecondCountId, secondcount.WeightPerMeter as SecondWeightPerMeter, secondcount.SingleCount as SecondSingleCount, 
               thirdcount.Id as ThirdCountId, thirdcount.WeightPerMeter as ThirdWeightPerMeter,thirdcount.SingleCount as ThirdSingleCount, 
               firstcount.LengthPerKg as FirstLengthPerKg, secondcount.LengthPerKg as SecondLengthPerKg,thirdcount.LengthPerKg as ThirdLengthPerKg, 
               color.FirstColor.Id as FirstColorId, color.SecondColor.Id as SecondColorId, color.ThirdColor.Id as ThirdColorId, 
               fabric.OnTablePick as Pick, fabric.OnLoomWidth as Width, 
               fabric.ProcurementWastePerCentage as ProcurementWastePerCentage, fabric.SelvedgeWastePerCentage as SelvedgeWastePerCentage, 
               fabric.DyeingWastePerCentage as DyeingWastePerCentage, fabric.WarpingSizingWastePerCentage as WarpingSizingWastePerCentage, 
               fabric.WeaverWastePercentage as WeaverWastePercentage, fabric.IkatWastePercentage as IkatWastePercentage, 
               fabric.CountWastePercentage as CountWastePercentage, fabric.SSWastePercentage as SSWastePercentage, 
               fabric.WeaverCrimpPercentage as WeaverCrimpPercentage , fabric.TwistWastePercentage as TwistWastePercentage,  
               fabric.FringeWastePercentage as FringeWastePercentage , fabricconstruction.SSIkatType as SSIkatType 
            from 
               FabricConstruction fabricconstruction, Fabric fabric, Color color, 
               Color firstcolor, Color secondcolor, Color thirdcolor, 
               MCount mcount,MCount firstcount,MCount secondcount,MCount thirdcount 
            where 
               fabricconstruction.Fabric.Id =fabric.Id  
               and fabricconstruction.Color.Id =color.Id   
               and fabricconstruction.Count.Id =mcount.Id   
               and mcount.FirstCount.Id = firstcount.Id   
               and mcount.SecondCount.Id = secondcount.Id   
               and mcount.ThirdCount.Id = thirdcount.Id   
               and color.FirstColor.Id = firstcolor.Id   
               and color.SecondColor.Id = secondcolor.Id   
               and color.ThirdColor.Id = thirdcolor.Id   
               and fabricconstruction.Fabric.Id =:fabricid 
               order by 
               fabricconstruction.ConstructionType,fabricconstruction.SlNo   
";
                // Names and values are paired by position, so :fabricid in the query takes
                // FabricId.
                String[] paramname = { "fabricid" };
                Object[] paramvalue = { FabricId};
                strCond = _CommonFunctionFrameDAL.ChangedByNamedParam(strCond, paramname, paramvalue);
                return _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<FabricConstructionCalculationDTO>(strCond, LoginDTO, -1, -1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The helpers are created per call, and these references are dropped once the
                // query has returned or thrown.
                _IGenericFrameDAL = null;
                _CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists fabric id and name pairs, restricted by criteria and tenant, for use in a
        /// picklist.
        /// </summary>
        public List<FabricPicklistDTO> GetSelectListFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                int ClientId = LoginDTO.ClientId;
                string Name = "";
                string Hql = " ";
                // The "1=1" condition lets every later fragment, from the criteria helpers and the
                // tenant clause, begin with "and".
                Hql = @"Select distinct
           fabric.Id as FabricPicklistId,fabric.Name as FabricPicklistName
            from
                Fabric fabric 
            where    
                1=1 
";
                // Request criteria are applied first and the user's own criteria second, so both
                // sets of conditions narrow the same where clause.
                Hql = ApplySelectListForFabric(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForFabric(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Keeps fabrics of tenant -1 and of the caller's client. For ClientId 12 this adds
                // "and fabric.BaseTenantId in (-1, 12 )" before the name condition and the
                // ordering by name.
                Hql = Hql + "and fabric.BaseTenantId in (-1, " + ClientId.ToString() + " ) and ( (fabric.Name like '%" + Name + "%')  ) order by fabric.Name ";
                return _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<FabricPicklistDTO>(Hql, LoginDTO, -1, -1);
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
        /// <summary>
        /// Adds the criteria conditions to the Hql string and returns the extended string. The
        /// query must use the alias "fabric", because the mapped paths refer to it.
        /// </summary>
        public string ApplySelectListForFabric(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria key in the left column to the HQL property path in
                    // the right column that it filters on.
                    String[,] CrieteriaMapParams = {
                                                {"Name","fabric.Name"},
                                                {"IsOnlyforCosting","fabric.IsOnlyforCosting"},
                                                {"PartyId","fabric.Party.Id"}, 
                                                {"MerchandiserId","fabric.Merchandiser.Id"},
                                                {"DesignerId","fabric.Designer.Id"},
                                                {"Status", "fabric.Status"}
                                            };
                    // The matching of criteria values to these keys is left to ApplyCriteria,
                    // which receives both the map and the login.
                    Hql = _CommonFunctionFrameDAL.ApplyCriteria(Hql, CrieteriaMapParams, CriteriaDTO, LoginDTO);
                }
                // When CriteriaDTO is null, the Hql comes back unchanged, so the second call in
                // GetSelectListFabric adds nothing for a user without criteria.
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _CommonFunctionFrameDAL = null;
            }
        }
    }
}
