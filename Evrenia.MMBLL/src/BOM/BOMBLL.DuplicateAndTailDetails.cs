using System;
using System.Linq;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.Poco.Country;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;

using TalraVia.Poco;
using TalraVia.DTO;
using TalraVia.DTO.BOM;
using Evrenia.MMBLL.BOM;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using System.Data;
using System.Collections;

using System.Data.SqlClient;


namespace Evrenia.MMBLL.BOM
{
    using Item = TalraVia.Poco.Item;

    public partial class BOMBLL : IBOMBLL
    {

        private bool BomExpansionDuplicateAsync(LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            LoggingDTO aLoggingDTO = new LoggingDTO();
            try
            {
                IList<BOMDetailDTO> InstanceBomDetailDTO = DuplicateBomFinding(LoginDTO);
                TalraVia.DTO.BOM.BOMDTO aBOMDTO = new TalraVia.DTO.BOM.BOMDTO();
                aBOMDTO.BOMDetailArray = (List<BOMDetailDTO>)InstanceBomDetailDTO;
                CommonFunctionFrameDAL.PostEventTrigger(aBOMDTO, -1399999830, LoginDTO, -1, -1, -1);
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                EventLogDTO aEventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Cyclic Bom Finding Done..", "", -1, LoginDTO.UserId, "", "", "Cycalic BOM Completed Successfully", LoginDTO.MachineIP, -1399999830, -1, -1, -1, -1, LoginDTO.WorkOUId,LoginDTO);


                FrameworkDAL.Poco.Event.EventLog aEventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<FrameworkDAL.Poco.Event.EventLog>(aEventLogDTO);
                GenericDAL.SaveWithoutEvent(aEventLog, LoginDTO);

                GenericDAL.Commit();
                return true;
            }
            catch (OverflowException aOverflowException)
            {

                aLoggingDTO.Write(aOverflowException.Message, FrameworkEnumDTO.LogLevel.Error, null);
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, "Bom Expansion Duplicate", -1399999830, aOverflowException, "", "", "");
                throw aOverflowException;
            }
            catch (Exception anException)
            {


                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO aEventLogDTO = new EventLogDTO();
                if (anException.InnerException != null)
                {
                    aEventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Cyclic BOM failed to complete due to " + anException.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999830, -1, -1, -1, -1, -1,LoginDTO);
                }
                else
                {
                    aEventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Cyclic BOM failed to complete due to " + anException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999830, -1, -1, -1, -1, -1, LoginDTO);
                }
                FrameworkDAL.Poco.Event.EventLog aEventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<FrameworkDAL.Poco.Event.EventLog>(aEventLogDTO);
                GenericDAL.SaveWithoutEvent(aEventLog, LoginDTO);


                GenericDAL.Commit();
                aLoggingDTO.Write(anException.Message, FrameworkEnumDTO.LogLevel.Error, null);
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, "Bom Expansion Duplicate", -1399999830, anException, "", "", "");
                throw anException;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericDAL = null;
                FillFrameDLLEventLogDTO = null;
                aLoggingDTO = null;
            }

        }


        private string CylicalBomProcedureBased(LoginDTO LoginDTO)
        {


            IGenericLazyLoadingFrameDAL GenericDAL = null;
            string sqlcommand = "";
            List<CyclicalBOMDTO> CyclicalBOMs = new List<CyclicalBOMDTO>();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string output = "";



            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                sqlcommand = "CREATE TABLE #CYLICALBOM( BOMDETAILBOMID INT,	BOMDETAILBOMBOMPRODUCTIONITEMCODE VARCHAR(100),	BOMDETAILBOMBOMPRODUCTIONITEMNAME VARCHAR(1000)	,BOMDETAILITEMCODE VARCHAR(1000),\r\n  	    BOMDETAILITEMNAME VARCHAR(1000) ,BOMDETAILLINEID INT)";
                GenericDAL.ExceuteQuery(sqlcommand, LoginDTO);
                sqlcommand = "INSERT INTO #CYLICALBOM EXEC CYCLICALBOM";
                GenericDAL.ExceuteQuery(sqlcommand, LoginDTO);

                sqlcommand = @"Select 
                BOMDETAILBOMID  BomId,
                BOMDETAILBOMBOMPRODUCTIONITEMCODE as ProudctionItemCode,
                BOMDETAILBOMBOMPRODUCTIONITEMNAME as ProudctionItemName,
                BOMDETAILITEMCODE   as ItemCode,
                BOMDETAILITEMNAME   as ItemName,
                BOMDETAILLINEID     as BomDetailLineId
           from 
          #CYLICALBOM";

                CyclicalBOMs = GenericDAL.ExceuteSelectQuerySameSession<CyclicalBOMDTO>(sqlcommand, LoginDTO);

                GenericDAL.Commit();

                DataSet CyclicalBomDataSet = CommonFunctionFrameDAL.JsonToDataSetNew(CommonFunctionFrameDAL.SerializeJosn(CyclicalBOMs), LoginDTO);
                output = CommonFunctionFrameDAL.DataTableToCsv(CyclicalBomDataSet.Tables[0], ",");

                return output;


            }
            catch (Exception anException)
            {

                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw anException;
            }
            finally
            {
                GenericDAL = null;
                sqlcommand = null;
                CyclicalBOMs = null;
                CommonFunctionFrameDAL = null;


            }
        }


        private List<BOMDetailDTO> TaildetailsFinal(List<BOMDetailDTO> FinalBOMDetailDTOs, int BomId, double Qunatity, IList<BOMDetail> BOMDetails, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO, int Level, double PerProductionQuantity, string LevelCode, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            int ArrayIndex = 0;
            try
            {


                for (int i = 0; i < BOMDetails.Count; i++)
                {
                    BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();
                    ArrayIndex = BomId;
                    BOMDetailDTO.BOMDetailLineId = 0;
                    BOMDetailDTO.BOMDetailBOMId = BomId;
                    BOMDetailDTO.BOMDetailProductionStage = BOMDetails[i].ProductionStage;
                    BOMDetailDTO.BOMDetailProductionProcessId = BOMDetails[i].BOMDetailProductionProcess.Id;
                    BOMDetailDTO.BOMDetailMaterialType = BOMDetails[i].MaterialType;
                    BOMDetailDTO.BOMDetailIncludeExcludeType = BOMDetails[i].IncludeExcludeType;
                    BOMDetailDTO.BOMDetailItemId = BOMDetails[i].BOMDetailItem.Id;
                    BOMDetailDTO.SubItemId = -1;
                    BOMDetailDTO.BOMDetailProcessId = -1;
                    BOMDetailDTO.BOMDetailQuantity = BOMDetails[i].BOMDetailBOM.ProductionQty;
                    BOMDetailDTO.BOMDetailPercentage = 0;
                    BOMDetailDTO.BOMDetailUOMId = BOMDetails[i].BOMDetailUOM.Id;
                    BOMDetailDTO.BOMDetailIschangeable = 0;
                    BOMDetailDTO.ParentBOMLineLineId = BOMDetails[i].LineId;
                    BOMDetailDTO.BOMDetailLevel = Convert.ToByte(Level + 1);
                    BOMDetailDTO.BOMDetailProductionStep = BOMDetails[i].ProductionStep;
                    BOMDetailDTO.BOMDetailIOType = 1;
                    BOMDetailDTO.BOMDetailMakeOrBuy = 0;
                    BOMDetailDTO.SKUId = BOMDetails[i].SKU.Id;
                    BOMDetailDTO.BOMDetailCalculationType = BOMDetails[i].CalculationType;
                    BOMDetailDTO.BOMDetailUnitQuantityFormulaId = BOMDetails[i].UnitQuantityFormulaId;
                    BOMDetailDTO.BOMDetailPerProductionQuantityFormulaId = BOMDetails[i].PerProductionQuantityFormulaId;
                    BOMDetailDTO.BOMDetailPerProductionQuantity = BOMDetails[i].PerProductionQuantity;
                    BOMDetailDTO.ProductionUOMId = BOMDetails[i].ProductionUOM.Id;
                    BOMDetailDTO.BOMDetailRequiredProductionQuantity = Qunatity * BOMDetails[i].RequiredProductionQuantity * PerProductionQuantity / BOMDetails[i].BOMDetailBOM.ProductionQty;
                    BOMDetailDTO.BOMDetailCalculatedQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.BOMDetailWastePercentage = 0;
                    BOMDetailDTO.BOMDetailNetQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.BOMDetailAdjustQuantity = 0;
                    BOMDetailDTO.BOMDetailFinalQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.ParameterSetId = -1;
                    BOMDetailDTO.CategoryId = -1;
                    BOMDetailDTO.SubCategoryId = -1;
                    BOMDetailDTO.ItemGroupId = -1;
                    BOMDetailDTO.BOMDetailIssuedQuantity = 0;
                    BOMDetailDTO.BOMDetailLevelCode = LevelCode + "-" + String.Format("{0:000}", Convert.ToInt64(i + 1));


                    FinalBOMDetailDTOs.Add(BOMDetailDTO);
                    if (BOMDetailDTO.BOMDetailItemId != -1)
                    {
                        String sqlcommand = @"Select 
                bomdetail 
            from 
                BOM bom, BOMDetail bomdetail 
            where 1=1     
                and bom.Id = bomdetail.BOMDetailBOM.Id 
                and bomdetail.Level=0  
                and bom.ToDate='9999-12-31'    
                and bom.BOMProductionItem.Id =:bomproductionitemid
";
                        string[] ParamName = { "bomproductionitemid" };
                        object[] ParamValue = { BOMDetailDTO.BOMDetailItemId };

                        sqlcommand = CommonFunctionFrameDAL.ChangedByNamedParam(sqlcommand, ParamName, ParamValue);
                        IList<BOMDetail> BOMs = GenericDal.GetGenericCriteriaLoadQuery<BOMDetail>(sqlcommand, LoginDTO);
                        if (BOMs.Count > 0)
                        {
                            if (BomId != BOMs[0].BOMDetailBOM.Id)
                            {
                                FinalBOMDetailDTOs = TaildetailsFinal(FinalBOMDetailDTOs, BomId, Qunatity, BOMs, Generic, LoginDTO, BOMDetailDTO.BOMDetailLevel, BOMDetailDTO.BOMDetailPerProductionQuantity, BOMDetailDTO.BOMDetailLevelCode, GenericDal);
                            }
                            else
                            {
                                throw new FoundException("Parent Item is used in Child..Parent Item Id>>" + BOMDetailDTO.BOMDetailItemId.ToString() + ".. Bom Detail Line Id>>" + BOMDetails[i].LineId.ToString());
                            }


                        }
                    }
                }

                return FinalBOMDetailDTOs;

            }
            catch (OverflowException aOverflowException)
            {
                throw new OverflowException(aOverflowException.Message + ">>" + ArrayIndex.ToString());
            }
            catch (Exception anException)
            {
                throw anException;
            }
            finally
            {

                CommonFunctionFrameDAL = null;
                GenericDal = null;
                ArrayIndex = 0;

            }


        }


        private List<BOMDetailDTO> Taildetails(List<BOMDetailDTO> FinalBOMDetailDTOs, int BomId, double Qunatity, TalraVia.Poco.BOM BOM, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO, int Level, double PerProductionQuantity, string LevelCode)
        {

            IGenericLazyLoadingFrameDAL GenericDal = Generic;
            int ArrayIndex = 0;
            try
            {
                for (int i = 0; i < BOM.BOMDetailArray.Count; i++)
                {
                    BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();
                    ArrayIndex = BomId;
                    BOMDetailDTO.BOMDetailLineId = 0;
                    BOMDetailDTO.BOMDetailBOMId = BomId;
                    BOMDetailDTO.BOMDetailProductionStage = BOM.BOMDetailArray[i].ProductionStage;
                    BOMDetailDTO.BOMDetailProductionProcessId = BOM.BOMDetailArray[i].BOMDetailProductionProcess.Id;
                    BOMDetailDTO.BOMDetailMaterialType = BOM.BOMDetailArray[i].MaterialType;
                    BOMDetailDTO.BOMDetailIncludeExcludeType = BOM.BOMDetailArray[i].IncludeExcludeType;
                    BOMDetailDTO.BOMDetailItemId = BOM.BOMDetailArray[i].BOMDetailItem.Id;
                    BOMDetailDTO.SubItemId = -1;
                    BOMDetailDTO.BOMDetailProcessId = -1;
                    BOMDetailDTO.BOMDetailQuantity = BOM.ProductionQty;
                    BOMDetailDTO.BOMDetailPercentage = 0;
                    BOMDetailDTO.BOMDetailUOMId = BOM.UOM.Id;
                    BOMDetailDTO.BOMDetailIschangeable = 0;
                    BOMDetailDTO.ParentBOMLineLineId = BOM.BOMDetailArray[i].LineId;
                    BOMDetailDTO.BOMDetailLevel = Convert.ToByte(Level + 1);
                    BOMDetailDTO.BOMDetailProductionStep = BOM.BOMDetailArray[i].ProductionStep;
                    BOMDetailDTO.BOMDetailIOType = 1;
                    BOMDetailDTO.BOMDetailMakeOrBuy = 0;
                    BOMDetailDTO.SKUId = -1;
                    BOMDetailDTO.BOMDetailCalculationType = 0;
                    BOMDetailDTO.BOMDetailUnitQuantityFormulaId = -1;
                    BOMDetailDTO.BOMDetailPerProductionQuantityFormulaId = -1;
                    BOMDetailDTO.BOMDetailPerProductionQuantity = BOM.BOMDetailArray[i].PerProductionQuantity;
                    BOMDetailDTO.ProductionUOMId = -1;
                    BOMDetailDTO.BOMDetailRequiredProductionQuantity = Qunatity * BOM.BOMDetailArray[i].RequiredProductionQuantity * PerProductionQuantity / BOM.ProductionQty;
                    BOMDetailDTO.BOMDetailCalculatedQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.BOMDetailWastePercentage = 0;
                    BOMDetailDTO.BOMDetailNetQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.BOMDetailAdjustQuantity = 0;
                    BOMDetailDTO.BOMDetailFinalQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.ParameterSetId = -1;
                    BOMDetailDTO.CategoryId = -1;
                    BOMDetailDTO.SubCategoryId = -1;
                    BOMDetailDTO.ItemGroupId = -1;
                    BOMDetailDTO.BOMDetailIssuedQuantity = 0;
                    BOMDetailDTO.BOMDetailLevelCode = LevelCode + "-" + String.Format("{0:000}", Convert.ToInt64(i + 1));
                    FinalBOMDetailDTOs.Add(BOMDetailDTO);

                    if (BOMDetailDTO.BOMDetailItemId != -1)
                    {

                        IList<TalraVia.Poco.BOM> BOMs = GenericDal.GetCondition<TalraVia.Poco.BOM>("BOMProductionItem.Id", BOMDetailDTO.BOMDetailItemId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0);
                        if (BOMs.Count == 1)
                        {
                            TalraVia.Poco.BOM BomActual = GenericDal.Get<TalraVia.Poco.BOM>(BOMs[0].Id, LoginDTO);
                            if (BomId != BomActual.Id)
                            {
                                FinalBOMDetailDTOs = Taildetails(FinalBOMDetailDTOs, BomId, Qunatity, BomActual, Generic, LoginDTO, BOMDetailDTO.BOMDetailLevel, BOMDetailDTO.BOMDetailPerProductionQuantity, BOMDetailDTO.BOMDetailLevelCode);
                            }
                            else
                            {
                                throw new FoundException("Parent Item is used in Child..Parent Item Id>>" + BOMDetailDTO.BOMDetailItemId.ToString() + ".. Bom Detail Line Id>>" + BOM.BOMDetailArray[i].LineId.ToString());
                            }

                        }
                    }
                }

                return FinalBOMDetailDTOs;

            }
            catch (OverflowException aOverflowException)
            {
                throw new OverflowException(aOverflowException.Message + ">>" + ArrayIndex.ToString());
            }
            catch (Exception anException)
            {
                throw anException;
            }
            finally
            {

                GenericDal = null;
                ArrayIndex = 0;


            }


        }


        private string TaildetailsDuplicate(string OutPut, int BomId, int ParentItemId, TalraVia.Poco.BOM BOM, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO, string ParentBomIds = "")
        {

            IGenericLazyLoadingFrameDAL GenericDal = Generic;
            int ArrayIndex = 0;
            try
            {
                for (int i = 0; i < BOM.BOMDetailArray.Count; i++)
                {

                    if (BOM.BOMDetailArray[i].BOMDetailItem.Id != -1)
                    {

                        IList<TalraVia.Poco.BOM> BOMs = GenericDal.GetCondition<TalraVia.Poco.BOM>("BOMProductionItem.Id", BOM.BOMDetailArray[i].BOMDetailItem.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0);
                        if (BOMs.Count == 1)
                        {
                            TalraVia.Poco.BOM BomActual = GenericDal.Get<TalraVia.Poco.BOM>(BOMs[0].Id, LoginDTO);

                            // ParentBomIds holds the BOMs above this one (",5,7"), so a BOM met again
                            // further down is reported as a cycle instead of being walked again.
                            if (BomId != BomActual.Id && !(ParentBomIds + ",").Contains("," + BomActual.Id + ","))
                            {
                                OutPut = TaildetailsDuplicate(OutPut, BomActual.Id, BomActual.BOMProductionItem.Id, BomActual, Generic, LoginDTO, ParentBomIds + "," + BomId);
                            }
                            else
                            {
                                Item aItem = Generic.Get<Item>(ParentItemId, LoginDTO);
                                string Code = aItem.Code;
                                string Name = aItem.Name;
                                aItem = Generic.Get<Item>(BOM.BOMDetailArray[i].BOMDetailItem.Id, LoginDTO);
                                string Code1 = aItem.Code;
                                string Name1 = aItem.Name;
                                OutPut = OutPut + "Parent Item is used in Child..Parent Item Code>>" + Code + "  Name>>" + Name + " ..... Bom Detail Item Code>>" + Code1 + "  Name>>" + Name1 + " .. Bom Detail Line Id>>" + BOM.BOMDetailArray[i].LineId.ToString() + "\r\n";
                                break;


                            }



                        }
                    }
                }


                return OutPut;

            }
            catch (OverflowException aOverflowException)
            {
                throw new OverflowException(aOverflowException.Message + ">>" + ArrayIndex.ToString());
            }
            catch (Exception anException)
            {
                throw anException;
            }
            finally
            {

                GenericDal = null;
                ArrayIndex = 0;


            }


        }


        private IList<BOMDetailDTO> TaildetailsDuplicate(string OutPut, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO)
        {

            int ArrayIndex = 0;
            try
            {
                String sqlcommand = @"Select 
                bomdetail 
            from 
                BOM bom, BOMDetail bomdetail 
            where 1=1     
            and bom.Id = bomdetail.BOMDetailBOM.Id 
            and bomdetail.BOMDetailItem.Id= bom.BOMProductionItem.Id  
            and bomdetail.Level= 0  
            and bomdetail.LineId <> -1 
";
                IList<BOMDetail> BOMs = Generic.GetGenericCriteriaLoadQuery<BOMDetail>(sqlcommand, LoginDTO);

                sqlcommand = @"with cte as
            (
 
             select 
                 a.Bomid,a.productionItemid,m.itemcode proditemcode,m.itemname proditemname,b.slno,b.itemid,n.itemcode,n.itemname,b.skuid ,1  LEv ,
                [path]=cast(a.productionitemid as nvarchar(1000)),b.bomlineid
  
            from
                MBOM a left outer join MBOMdetail  c on (a.productionitemid=c.itemid) ,
                MBOMDETAil  b , mitem   m, mitem n   
            where
                a.bomid=b.bomid and b.bomlevel=0 and  a.productionitemid=m.itemid and    b.itemid=n.itemid  


            union all
    
            select 
             a.Bomid,a.productionItemid,m.itemcode  proditemcode,m.itemname proditemname,b.slno,b.itemid,n.itemcode,n.itemname,b.skuid, LEV+1 lev,
            [path]=cast(p.[path]+'/'+rtrim(a.productionitemid) as nvarchar(1000)) ,b.BOMLINEID
            from
            cte p join
                MBOM a on (a.productionitemid= p.itemid ), -- and patindex('/'+rtrim(a.productionitemid)+'/%','/'+p.[path]+'/')=0),
                MBOMDETAil  b , mitem   m, mitem n    
            where
                a.bomid=b.bomid and b.bomlevel=0 and  a.productionitemid=m.itemid and    b.itemid=n.itemid   and  lev  <= 10
                )
            select  distinct cte.bomid as BOMDetailBOMId,cte.proditemcode  as BOMDetailBOMBOMProductionItemCode,cte.proditemname as BOMDetailBOMBOMProductionItemName,cte.itemcode as BOMDetailItemCode,cte.itemname as BOMDetailItemName,cte.BOMLINEID as BOMDetailLineId
            from cte
            where
                patindex('%/'+rtrim(cte.productionitemid)+'/%', substring('/'+cte.[path]+'/',patindex('%/'+rtrim(cte.productionitemid)+'/%','/'+cte.[path]+'/')+len(rtrim(cte.productionitemid))+1     ,1000) )   <>0
";


                IList<BOMDetailDTO> BOMDetailDTOs = Generic.ExceuteSelectQuery<BOMDetailDTO>(sqlcommand, LoginDTO);
                for (int i = 0; i < BOMs.Count; i++)
                {
                    BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();
                    BOMDetailDTO.BOMDetailBOMBOMProductionItemCode = BOMs[i].BOMDetailBOM.BOMProductionItem.Code;
                    BOMDetailDTO.BOMDetailBOMBOMProductionItemName = BOMs[i].BOMDetailBOM.BOMProductionItem.Name;
                    BOMDetailDTO.BOMDetailItemCode = BOMs[i].BOMDetailItem.Code;
                    BOMDetailDTO.BOMDetailItemName = BOMs[i].BOMDetailItem.Name;
                    BOMDetailDTO.BOMDetailLineId = BOMs[i].LineId;
                    BOMDetailDTO.BOMDetailBOMId = BOMs[i].BOMDetailBOM.Id;
                    BOMDetailDTOs.Add(BOMDetailDTO);
                }
                return BOMDetailDTOs;

            }

            catch (OverflowException aOverflowException)
            {
                throw new OverflowException(aOverflowException.Message + ">>" + ArrayIndex.ToString());
            }
            catch (Exception anException)
            {
                throw anException;
            }
            finally
            {




                ArrayIndex = 0;


            }


        }

        private List<BOMDetailDTO> FormulaBasedQunatityCalculation(List<BOMDetailDTO> BOMDetailDTOs, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                for (int i = 0; i < BOMDetailDTOs.Count; i++)
                {
                    if (BOMDetailDTOs[i].BOMDetailCalculationType == 1)
                    {
                        FrameworkDAL.Poco.Formula.Formula aFormula = GenericDal.Get<FrameworkDAL.Poco.Formula.Formula>(BOMDetailDTOs[i].BOMDetailUnitQuantityFormulaId, LoginDTO);
                        String aFormulaExpression = aFormula.Expression;
                        decimal value = CommonFunctionFrameDAL.EvaluateExpression(BOMDetailDTOs[i], aFormulaExpression);

                        if (BOMDetailDTOs[i].BOMDetailUnitQuantityFormulaId != -1)
                        {
                            BOMDetailDTOs[i].BOMDetailRequiredProductionQuantity = Convert.ToDouble(value) * 1;
                            BOMDetailDTOs[i].BOMDetailCalculatedQuantity = BOMDetailDTOs[i].BOMDetailRequiredProductionQuantity;
                            BOMDetailDTOs[i].BOMDetailWastePercentage = 0;
                            BOMDetailDTOs[i].BOMDetailNetQuantity = BOMDetailDTOs[i].BOMDetailRequiredProductionQuantity;
                            BOMDetailDTOs[i].BOMDetailAdjustQuantity = 0;
                            BOMDetailDTOs[i].BOMDetailFinalQuantity = BOMDetailDTOs[i].BOMDetailRequiredProductionQuantity;
                        }

                        if (BOMDetailDTOs[i].BOMDetailPerProductionQuantityFormulaId != -1)
                        {
                            aFormula = GenericDal.Get<FrameworkDAL.Poco.Formula.Formula>(BOMDetailDTOs[i].BOMDetailPerProductionQuantityFormulaId, LoginDTO);
                            value = CommonFunctionFrameDAL.EvaluateExpression(BOMDetailDTOs[i], aFormula.Expression);
                            BOMDetailDTOs[i].BOMDetailPerProductionQuantity = Convert.ToDouble(value) * 1;
                        }
                    }
                }

                return BOMDetailDTOs;
            }
            catch (Exception anException)
            {
                throw anException;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericDal = null;

            }


        }
    }



}
