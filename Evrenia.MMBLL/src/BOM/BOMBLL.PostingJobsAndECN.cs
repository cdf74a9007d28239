/*
 * Runs BOM posting jobs against the database: item level and lead-time roll-ups, background
 * dispatch of batch expansion and of engineering-change regeneration, and the regeneration itself.
 * Each job opens a GenericNhibernateLazyLoadingFrameDAL session for a unit of work and commits it
 * before opening the next. Earlier steps therefore stay committed if a later one fails, and only
 * the session in hand is rolled back. BomExpansionBatchPostingAsyncCalling and
 * RegenrateBOMDetailBasedonECN wrap a worker in AsyncFunc, attach a Completed handler and return
 * true once the work is dispatched. AsynchRegenrateBOMDetailBasedonECN rebuilds a BOM's detail
 * lines, moves material links from old line ids to new ones, refreshes issued quantities and then
 * recurses into BOMs that consume the regenerated item.
 */
using System;
using AsyncFunc;
using System.Collections;
using Evrenia.MMBLL;
using System.Collections.Generic;
using System.Linq;
using LumenWorks.Framework.IO.Csv;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using TalraVia.CustomCode.BOM;
using TalraVia.Poco;
using TalraVia.DTO.BOM;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.Poco.Event;
using Newtonsoft.Json;


namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
        /// <summary>
        /// Starts BomExpansionBatchPostingAsync on a background worker and returns true once it is
        /// dispatched, so the result means "started", not "posted"; the outcome reaches
        /// getresultBomExpansionBatchFreshPosting_Completed instead.
        /// </summary>
        public Boolean BomExpansionBatchPostingAsyncCalling(LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL oCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL oGenericNhibernateLazyLoadingFrameDAL = null;
            LoggingDTO oLoggingDTO = new LoggingDTO();
            try
            {
               

                //Send Work Flow And Process To Background Thread
                AsyncFunc<LoginDTO, Boolean> oCheckBomWork = new AsyncFunc<LoginDTO, Boolean>(BomExpansionBatchPostingAsync);
                // The Completed handler is attached before InvokeAsync so that it is in place
                // however quickly the background work finishes.
                oCheckBomWork.Completed += new AsyncFuncCompletedEventHandler<Boolean>(getresultBomExpansionBatchFreshPosting_Completed);
                oLoggingDTO.Write("Calling BomExpansion Batch Fresh Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                oCheckBomWork.InvokeAsync(LoginDTO);
                oLoggingDTO.Write("Called BomExpansion Batch Fresh PostingEvent Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                return true;
            }
            catch (Exception ex)
            {
                if (oGenericNhibernateLazyLoadingFrameDAL != null)
                {
                    oGenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                // Only failures while setting up or dispatching the worker land here; they are
                // mailed under the Bom auto-number type and then rethrown to the caller.
                oCommonFunctionFrameDAL.GenerateMail(LoginDTO, "Bom Expansion Posting", AutoNumberDet.AutoNumberType.Bom, ex, "", "", "");
                throw ex;
            }
            finally
            {
                oCommonFunctionFrameDAL = null;
                oGenericNhibernateLazyLoadingFrameDAL = null;
                oLoggingDTO = null;
            }
        }
        /// <summary>
        /// Runs synchronously despite its name: it returns whatever CylicalBomProcedureBased
        /// returns and lets that method's exceptions propagate.
        /// </summary>
        public String BomExpansionDuplicateAsyncCalling(LoginDTO LoginDTO)
        {
            LoggingDTO oLoggingDTO = new LoggingDTO();
            try
            {
                return CylicalBomProcedureBased(LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                oLoggingDTO = null;
            }
        }

        /// <summary>
        /// Recomputes LOWESTLEVELINBOM for every item in two passes, MITEM first and then mitemOu,
        /// each in its own session and commit.
        /// </summary>
        public Boolean LastLevelItemPost(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL oGenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The recursive CTE seeds level 1 with items that have no BOMlevel 0 detail line
                // anywhere. It then gives each BOMlevel 0 line of a BOM whose production item is
                // at level p the level p+1, and stores each item's maximum level. Example: A has
                // no such line, so it is 1; B is a line in A's BOM, so 2; C is in B's BOM, so 3.
                // If C is also listed directly in A's BOM it gets both 2 and 3, and keeps 3. The
                // recursion ends only if the BOM links form no cycle.
                String strQuery = @"with postlevel
            as (
            select
                a.itemid,
                1 level
            from
                mitem a
                left outer join  mbomdetail b on (a.itemid=b.itemid and b.BOMlevel=0)
            where
                b.bomlineid is null 
            union all
            select
                b.itemid,
                p.level+1 level
            from
                mbom a, mbomdetail b,  postlevel p
            where
                a.productionitemid=p.itemid             
                and a.bomid=b.bomid        
                and b.BOMlevel=0        
            )         
            update         
            MITEM        
                set 
                MITEM.LOWESTLEVELINBOM=sub.level        
            from         
                (select max(level)Level,Itemid  from postlevel group by ITEMID)sub        
            where  sub.Itemid=MITEM.ITEMID
";
                // The MITEM update is committed before the second session opens, so a failure in
                // the mitemOu pass leaves the MITEM levels already saved.
                oGenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(strQuery, LoginDTO);
                oGenericNhibernateLazyLoadingFrameDAL.Commit();
                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Same level computation as above, written to the organisational-unit item table
                // mitemOu with the same key.
                strQuery = @"with postlevel
                as (
                select
                     a.itemid,
                     1 level
                from
                    mitem a
                    left outer join  mbomdetail b on (a.itemid=b.itemid and b.BOMlevel=0)
                where
                     b.bomlineid is null 
                union all
                select
                     b.itemid,
                     p.level+1 level
                from
                     mbom a, mbomdetail b,  postlevel p
                where
                     a.productionitemid=p.itemid      
                     and a.bomid=b.bomid 
                     and b.BOMlevel=0 
                )  
                update  
                mitemOu 
                set 
                mitemOu.LOWESTLEVELINBOM=sub.level 
                from  
                (select max(level)Level,Itemid  from postlevel group by ITEMID)sub 
                where  sub.Itemid=mitemOu.ITEMID 
";
                oGenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(strQuery, LoginDTO);
                oGenericNhibernateLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Only the session that was open at the failure is rolled back; a pass committed
                // earlier stays.
                if (oGenericNhibernateLazyLoadingFrameDAL != null)
                {
                    oGenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                oGenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Recalculates lead times for all items as of FromDate in three ordered steps: reset
        /// non-manufactured items, total routing times for manufactured ones, then roll child lead
        /// times up level by level. All steps share one session and a single commit at the end.
        /// </summary>
        public bool LeadTimePosting(Int64 FromDate, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL oCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL oGenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // FromDate arrives as an epoch value. It is formatted as dd-MMM-yyyy text because
                // its placeholder sits inside quotes in the SQL below.
                DateTime dtFromDate = oCommonFunctionFrameDAL.FromEpoch(FromDate);
                String strFromDate = String.Format("{0:dd-MMM-yyyy}", dtFromDate);
                // Items that are not manufactured (ISMANUFACTURABLE 1, No) are reset first, so their
                // offset falls back to the sum of the pre, main and post processing times.
                String strQuery = @" Update
            mitem 
            set LEADTIMELOTSIZE=0, FIXEDLEADTIME=0,VARIABLELEADTIME=0,VARIABLEQUANTITY=0,MANUFACTURINGLEADTIME=0, 
            LEADTIMEOFFSET=(PREPROCESSINGLEADTIME+PROCESSINGLEADTIME+POSTPROCESSINGLEADTIME) 
            where ISMANUFACTURABLE=1 
";
                oGenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(strQuery, LoginDTO);

                strQuery = "";
                // Fixed and variable lead times are summed over the routing-version detail lines
                // that are valid on the supplied date. Manufacturing lead time is fixed time plus
                // VARIABLEQUANTITY times variable time. For example, 2 + 10 × 0.5 = 7.
                strQuery = @" Update
                mitem
             set  FIXEDLEADTIME=c.FIXEDLEADTIME,VARIABLELEADTIME=c.VARIABLELEADTIME,
                MANUFACTURINGLEADTIME=c.FIXEDLEADTIME+(VARIABLEQUANTITY*C.VARIABLELEADTIME)
             from
            (
             select 
                  sum(d.FIXEDLEADTIME)as FIXEDLEADTIME ,sum(d.VARIABLELEADTIME) as VARIABLELEADTIME ,a.itemid as ItemId
             from mitem a ,mrouting b, mroutingversion c,mroutingversiondetail d
            where
                 a.itemid=b.itemid
            and b.routingId= c.routingId
            and c.ROUTINGVERSIONID= d.ROUTINGVERSIONID
            and a.ISMANUFACTURABLE= 0
            and c.FROMDATE<=':supplieddate' and c.Todate>=':supplieddate'
            group by a.itemid , b.routingId, c.ROUTINGVERSIONID
            )c
            where
               c.itemId=mitem.ItemId
            and mitem.ISMANUFACTURABLE=0
";
                // Only routing versions whose FROMDATE to Todate range contains the supplied date
                // count toward the totals.
                strQuery = oCommonFunctionFrameDAL.ChangedByNamedParam(strQuery,
                           new string[] { "supplieddate" },
                           new object[] { strFromDate });
                oGenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(strQuery, LoginDTO);

                strQuery = "";
                // The deepest bomlevel in mbomdetail bounds the loop. Example: a maximum of 3
                // gives iLevel 2, 1, 0, so levels 3, 2 and 1 are processed in that order, deepest
                // first; level 0 lines are never used here.
                strQuery = "select max(bomlevel) from mbomdetail";
                Int32 iMaxLevel = oGenericNhibernateLazyLoadingFrameDAL.FindSingleFieldValueFromSqlQuery(strQuery, LoginDTO);
                for (int iLevel = iMaxLevel - 1; iLevel > -1; iLevel--)
                {
                    strQuery = "";
                    // For each production item marked ISMANUFACTURABLE 0, LEADTIMEOFFSET becomes
                    // its own manufacturing lead time plus the largest manufacturing lead time
                    // among its lines at the current level. Example: own 7 and children at 3 and 5
                    // give 12. A later pass overwrites an earlier one for the same parent, so the
                    // shallowest level it has lines at decides the result.
                    strQuery = @"update 
              mitem   
             set  LEADTIMEOFFSET=mitem.MANUFACTURINGLEADTIME+c.MANUFACTURINGLEADTIME 
            from  
            ( 
             select 
              a.PRODUCTIONITEMID as PRODUCTIONITEMID,max(c.MANUFACTURINGLEADTIME) as MANUFACTURINGLEADTIME 
            from mbom a,mbomdetail b ,mitem c  
            where  
              a.bomid=b.bomid
            and   b.itemid=c.itemid 
            and    b.bomlevel=:suppliedlevel
            group by a.PRODUCTIONITEMID 
            )c 
            where 
             c.PRODUCTIONITEMID=mitem.ItemId
             and mitem.ISMANUFACTURABLE=0
";
                    strQuery = oCommonFunctionFrameDAL.ChangedByNamedParam(strQuery,
                               new string[] { "suppliedlevel" },
                               new object[] { iLevel + 1 });
                    oGenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(strQuery, LoginDTO);
                }
                // The reset, the routing totals and every level pass are committed together here;
                // an exception before this rolls back this same session.
                oGenericNhibernateLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (oGenericNhibernateLazyLoadingFrameDAL != null)
                {
                    oGenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                oCommonFunctionFrameDAL = null;
                oGenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Opens a session with the extra flag set and delegates the search to TaildetailsDuplicate
        /// with an empty query string. No commit or rollback is done here, and both catch blocks
        /// simply rethrow.
        /// </summary>
        public IList<BOMDetailDTO> DuplicateBomFinding(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL oGenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                String strQuery = "";
                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                return TaildetailsDuplicate(strQuery, oGenericNhibernateLazyLoadingFrameDAL, LoginDTO);

            }
            catch (OverflowException oe_ex)
            {
                throw oe_ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                oGenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Packs the request with IsECNEffectRequired set, so that the worker first applies the
        /// change through ECNEffectOnBom. It then starts AsynchRegenrateBOMDetailBasedonECN in the
        /// background and returns true once it is dispatched.
        /// </summary>
        public bool RegenrateBOMDetailBasedonECN(Int32 BomId, Int32 NewItem, Int32 EcrId, LoginDTO LoginDTO)
        {
            LoggingDTO oLoggingDTO = new LoggingDTO();
            try
            {
                BOMAysncExpadeDTO oBOMAysncExpadeDTO = new BOMAysncExpadeDTO();
                oBOMAysncExpadeDTO.BOMId = BomId;
                oBOMAysncExpadeDTO.LoginDTO = LoginDTO;
                oBOMAysncExpadeDTO.IsECNEffectRequired = true;
                oBOMAysncExpadeDTO.NewItem = NewItem;
                oBOMAysncExpadeDTO.ECRId = EcrId;
                //Send Work Flow And Process To Background Thread
                AsyncFunc<BOMAysncExpadeDTO, Boolean> oCheckBomWork = new AsyncFunc<BOMAysncExpadeDTO, Boolean>(AsynchRegenrateBOMDetailBasedonECN);
                oCheckBomWork.Completed += new AsyncFuncCompletedEventHandler<Boolean>(getresultRegenerateBOMONECN_Completed);
                oLoggingDTO.Write("Calling Regenerate BOM Detail For BomId Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                // From here the regeneration runs off this thread; its failures reach
                // getresultRegenerateBOMONECN_Completed, not this method's catch.
                oCheckBomWork.InvokeAsync(oBOMAysncExpadeDTO);
                oLoggingDTO.Write("Called Regenerate BOM Detail For BomId Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                return true;
            }
            catch (Exception ex)
            {
                // Only dispatch failures reach this catch; they are logged at Info level and
                // rethrown.
                oLoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Info);
                throw ex;
            }
            finally
            {
                oLoggingDTO = null;
            }
        }
        /// <summary>
        /// Worker that rebuilds the expanded detail lines of one BOM and then recurses into the
        /// BOMs that use its production item. It is called with IsECNEffectRequired true from
        /// RegenrateBOMDetailBasedonECN and with false for its own recursive calls. Each stage
        /// commits separately, so a failure leaves earlier stages saved.
        /// </summary>
        public bool AsynchRegenrateBOMDetailBasedonECN(BOMAysncExpadeDTO BOMAysncExpadeDTO)
        {
            ICommonFunctionFrameDAL oCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL oGenericNhibernateLazyLoadingFrameDAL = null;
            FillFrameDLLEventLogDTO oFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IBOMDAL oBOMDAL = new BOMDAL();
            IGenericLazyLoadingFrameDAL oAutoNumbergenericnhibernaterepositoryMappingDAL = null;
            AutoNumberDTO oAutoNumberDTO = new AutoNumberDTO();
            // BomId keeps the id passed in even after BOMId is replaced by the change step below.
            // That lets the old BOM's lines be read for relinking material later.
            Int32 BomId = BOMAysncExpadeDTO.BOMId;
            try
            {

                if (BOMAysncExpadeDTO.IsECNEffectRequired == true)
                {
                    // ECNEffectOnBom returns the id of the BOM to regenerate, and every later step
                    // works on that id through BOMAysncExpadeDTO.BOMId. The error mails therefore
                    // report this id once the step has succeeded.
                    Int32 iECNBomId = ECNEffectOnBom(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.NewItem, BOMAysncExpadeDTO.ECRId, BOMAysncExpadeDTO.IsBomRevsionRequired, BOMAysncExpadeDTO.LoginDTO);
                    //Assign Newly Create And Return Id BOMHeadId As 
                    BOMAysncExpadeDTO.BOMId = iECNBomId;
                }

                List<BOMDetailDTO> oBOMDetailDTOList = new List<BOMDetailDTO>();
                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO);
                // The BOM with the original id is read and turned into a DTO before any deletion.
                // This keeps its old line ids and level codes for the relinking loop further down.
                TalraVia.Poco.BOM oTempBOM = oGenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.BOM>(BomId, BOMAysncExpadeDTO.LoginDTO);
                BOMDTO oTempBOMDTO = oCommonFunctionFrameDAL.GenericConversionPocoToDTo<BOMDTO>(oTempBOM);
                oGenericNhibernateLazyLoadingFrameDAL.Commit();

                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO);
                // The target BOM's expanded detail rows are deleted before the rebuild. The delete
                // and the inserts below commit together, so a failure in between restores the old
                // lines.
                String strQuery = oBOMDAL.DeleteBOMDetailsForExpandedHql(BOMAysncExpadeDTO.BOMId);
                oGenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(strQuery, BOMAysncExpadeDTO.LoginDTO);
                //Parent Level Record Add
                TalraVia.Poco.BOM oBOMmaster = oGenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.BOM>(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.LoginDTO);
                // Root line of the expansion: the BOM's own production item as a Make, Input,
                // Production-level line with quantity 1. Its level code is "001", which
                // TaildetailsFinal extends for the child lines.
                BOMDetailDTO oBOMDetailParentDTO = new BOMDetailDTO();
                oBOMDetailParentDTO.BOMDetailLineId = 0;
                oBOMDetailParentDTO.BOMDetailBOMId = BOMAysncExpadeDTO.BOMId;
                oBOMDetailParentDTO.BOMDetailSlNo = 1;
                oBOMDetailParentDTO.BOMDetailProductionStage = "";
                oBOMDetailParentDTO.BOMDetailProductionProcessId = -1;
                oBOMDetailParentDTO.BOMDetailMaterialType = 0;
                oBOMDetailParentDTO.BOMDetailIncludeExcludeType = 0;
                oBOMDetailParentDTO.BOMDetailItemId = oBOMmaster.BOMProductionItem.Id;
                oBOMDetailParentDTO.SubItemId = -1;
                oBOMDetailParentDTO.BOMDetailProcessId = -1;
                oBOMDetailParentDTO.BOMDetailQuantity = 1;
                oBOMDetailParentDTO.BOMDetailPercentage = 0;
                oBOMDetailParentDTO.BOMDetailUOMId = oBOMmaster.UOM.Id;
                oBOMDetailParentDTO.BOMDetailIschangeable = System.Convert.ToByte(Isitemchangeabletype.No);
                oBOMDetailParentDTO.ParentBOMLineLineId = -1;
                oBOMDetailParentDTO.BOMDetailLevel = System.Convert.ToByte(BOMLevel.Production);
                oBOMDetailParentDTO.BOMDetailProductionStep = "";
                oBOMDetailParentDTO.BOMDetailIOType = System.Convert.ToByte(BOMIOType.Input);
                oBOMDetailParentDTO.BOMDetailMakeOrBuy = System.Convert.ToByte(MakeOrBuyType.Make);
                oBOMDetailParentDTO.SKUId = -1;
                oBOMDetailParentDTO.BOMDetailCalculationType = System.Convert.ToByte(ProductSpecType.Constant);
                oBOMDetailParentDTO.BOMDetailUnitQuantityFormulaId = -1;
                oBOMDetailParentDTO.BOMDetailPerProductionQuantityFormulaId = -1;
                oBOMDetailParentDTO.BOMDetailPerProductionQuantity = 1;
                oBOMDetailParentDTO.ProductionUOMId = -1;
                // All the root's quantity fields equal the BOM's RequiredProductionQuantity, since
                // there is no waste or adjustment at the root.
                oBOMDetailParentDTO.BOMDetailRequiredProductionQuantity = oBOMmaster.RequiredProductionQuantity * 1;
                oBOMDetailParentDTO.BOMDetailCalculatedQuantity = oBOMDetailParentDTO.BOMDetailRequiredProductionQuantity;
                oBOMDetailParentDTO.BOMDetailWastePercentage = 0;
                oBOMDetailParentDTO.BOMDetailNetQuantity = oBOMDetailParentDTO.BOMDetailRequiredProductionQuantity;
                oBOMDetailParentDTO.BOMDetailAdjustQuantity = 0;
                oBOMDetailParentDTO.BOMDetailFinalQuantity = oBOMDetailParentDTO.BOMDetailRequiredProductionQuantity;
                oBOMDetailParentDTO.ParameterSetId = -1;
                oBOMDetailParentDTO.CategoryId = -1;
                oBOMDetailParentDTO.SubCategoryId = -1;
                oBOMDetailParentDTO.ItemGroupId = -1;
                oBOMDetailParentDTO.BOMDetailIssuedQuantity = 0;
                oBOMDetailParentDTO.BOMDetailLevelCode = "001";
                oBOMDetailDTOList.Add(oBOMDetailParentDTO);
                // Expands the BOM's detail array under the root, starting at level 1, sequence 1,
                // with the root's level code, and appends the child lines to the list.
                oBOMDetailDTOList = TaildetailsFinal(oBOMDetailDTOList, BOMAysncExpadeDTO.BOMId, oBOMmaster.RequiredProductionQuantity, oBOMmaster.BOMDetailArray, oGenericNhibernateLazyLoadingFrameDAL, BOMAysncExpadeDTO.LoginDTO, 1, 1, oBOMDetailParentDTO.BOMDetailLevelCode, oGenericNhibernateLazyLoadingFrameDAL);
                // Formula-based quantities are computed after the whole tree exists, before any
                // numbering or saving.
                oBOMDetailDTOList = FormulaBasedQunatityCalculation(oBOMDetailDTOList, oGenericNhibernateLazyLoadingFrameDAL, BOMAysncExpadeDTO.LoginDTO);
                // One block of numbers, as many as there are lines, is reserved from the BOM
                // series. Line i then gets StartNumber + i: a start of 5000 with 4 lines gives ids
                // 5000 to 5003.
                oAutoNumberDTO = oGenericNhibernateLazyLoadingFrameDAL.GetNumber(oBOMDetailDTOList.Count, "BOM", BOMAysncExpadeDTO.LoginDTO);
                for (int iCounter = 0; iCounter < oBOMDetailDTOList.Count; iCounter++)
                {
                    oBOMDetailDTOList[iCounter].BOMDetailLineId = oAutoNumberDTO.StartNumber + iCounter;
                    // Serial numbers run 1 to Count. More than 32767 lines overflow Int16 and
                    // raise an OverflowException, which the first catch handles.
                    oBOMDetailDTOList[iCounter].BOMDetailSlNo = Convert.ToInt16(iCounter + 1);

                    BOMDetail oBOMDetail = oCommonFunctionFrameDAL.GenericConversionDToToPoco<BOMDetail>(oBOMDetailDTOList[iCounter]);
                    oGenericNhibernateLazyLoadingFrameDAL.Save<BOMDetail>(oBOMDetail, BOMAysncExpadeDTO.LoginDTO);
                }
                oGenericNhibernateLazyLoadingFrameDAL.Commit();

                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO);
                // The rebuilt BOM is reloaded so the relinking loop can match on the stored line
                // ids.
                TalraVia.Poco.BOM oFinalBOM = oGenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.BOM>(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.LoginDTO);
                BOMDTO oFinalBOMDTO = oCommonFunctionFrameDAL.GenericConversionPocoToDTo<BOMDTO>(oFinalBOM);
                oGenericNhibernateLazyLoadingFrameDAL.Commit();

                //Material Reserve To new created BOm also
                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO);
                // Material rows point at a BOM line through LoadingSlipId. Because line ids change
                // on every rebuild, each old line is matched to new lines by the same level code
                // and item id.
                for (int iCounter = 0; iCounter < oTempBOMDTO.BOMDetailArray.Count; iCounter++)
                {
                    string taillevelcode = oTempBOMDTO.BOMDetailArray[iCounter].BOMDetailLevelCode;
                    int itemid = oTempBOMDTO.BOMDetailArray[iCounter].BOMDetailItemId;
                    List<BOMDetailDTO> oTempMasterBOMListDTOLocal = oFinalBOMDTO.BOMDetailArray.FindAll(delegate (BOMDetailDTO DTO)
                    {
                        return DTO.BOMDetailLevelCode == taillevelcode && DTO.BOMDetailItemId == itemid;
                    });
                    // With no matching new line, material rows still linked to the old line for
                    // this item are set to -1, which unlinks them.
                    if (oTempMasterBOMListDTOLocal.Count == 0)
                    {
                        strQuery = "";
                        strQuery = "UPDATE  MMDetail mmdetail set mmdetail.LoadingSlipId=:newloadingslipid WHERE mmdetail.Item.Id=:itemid and mmdetail.LoadingSlipId=:oldloadingslipid ";
                        strQuery = oCommonFunctionFrameDAL.ChangedByNamedParam(strQuery,
                                   new string[] { "newloadingslipid", "itemid", "oldloadingslipid" },
                                   new object[] { -1, itemid, oTempBOMDTO.BOMDetailArray[iCounter].BOMDetailLineId });
                        oGenericNhibernateLazyLoadingFrameDAL.ExceuteHqlQuery(strQuery, BOMAysncExpadeDTO.LoginDTO);
                    }
                    else if (oTempMasterBOMListDTOLocal.Count >= 1)
                    {
                        strQuery = "";
                        strQuery = "UPDATE  MMDetail mmdetail set mmdetail.LoadingSlipId=:newloadingslipid WHERE mmdetail.Item.Id=:itemid and mmdetail.LoadingSlipId=:oldloadingslipid ";
                        // With one or more matches, material rows are moved to the first matching
                        // new line's id.
                        strQuery = oCommonFunctionFrameDAL.ChangedByNamedParam(strQuery,
                                    new string[] { "newloadingslipid", "itemid", "oldloadingslipid" },
                                    new object[] { oTempMasterBOMListDTOLocal[0].BOMDetailLineId, itemid, oTempBOMDTO.BOMDetailArray[iCounter].BOMDetailLineId });
                        oGenericNhibernateLazyLoadingFrameDAL.ExceuteHqlQuery(strQuery, BOMAysncExpadeDTO.LoginDTO);
                    }
                }
                oGenericNhibernateLazyLoadingFrameDAL.Commit();



                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO);
                // Sets ISSUEDQUANTITY on every MBOMDETAIL row that has linked transactions to
                // minus the sum of GOODQUANTITY per loading slip and item. Example: good
                // quantities of -4 and -6 give 10. Rows linked to -1 are skipped, and the update
                // is not limited to this BOM.
                strQuery = @"update  
            MBOMDETAIL
             set ISSUEDQUANTITY=issue.IssuedQunatity*-1 
             from 
             (select a.LOADINGSLIPID,a.itemid,sum(a.GOODQUANTITY) IssuedQunatity
             from 
                 TMMdetail a ,TMMhead b,  mbiztransactiontype c
             where 1=1 
             and a.DOCUMENTID=b.DOCUMENTID
             and b.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
             --and c.biztransactionclassId=-1799999917
             and LoadingSlipId<>-1
             group by a.LOADINGSLIPID,a.itemid)issue
             where MBOMDETAIL.ITEMID=issue.itemid
             and MBOMDETAIL.BOMLINEID=issue.LOADINGSLIPID
";
                oGenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(strQuery, BOMAysncExpadeDTO.LoginDTO);
                oGenericNhibernateLazyLoadingFrameDAL.Commit();


                //Get Child Details
                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO);
                strQuery = "";
                // Finds BOMs that list this BOM's production item as a Level 1 line with IOType 1,
                // meaning BOMs that consume the item just regenerated.
                strQuery = "select distinct bomdetail.BOMDetailBOM.Id as BOMDetailBOMId  from BOMDetail  bomdetail  where bomdetail.BOMDetailItem.Id in (:itemid) and bomdetail.IOType=1 and bomdetail.Level=1";
                strQuery = oCommonFunctionFrameDAL.ChangedByNamedParam(strQuery,
                    new string[] { "itemid" }, new object[] { oBOMmaster.BOMProductionItem.Id });
                IList<BOMDetailDTO> oBOMDetailDTOchildList = oGenericNhibernateLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<BOMDetailDTO>(strQuery, BOMAysncExpadeDTO.LoginDTO);
                oGenericNhibernateLazyLoadingFrameDAL.Commit();

                for (int iCounter = 0; iCounter < oBOMDetailDTOchildList.Count; iCounter++)
                {
                    oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO);
                    strQuery = "";
                    strQuery = "select count(*)   from BOMDetail  bomdetail where  bomdetail.BOMDetailBOM.Id=:bomid and bomdetail.Level>1";

                    strQuery = oCommonFunctionFrameDAL.ChangedByNamedParam(strQuery,
                   new string[] { "bomid" }, new object[] { oBOMDetailDTOchildList[iCounter].BOMDetailBOMId });

                    IList oBOMDetailcountDTO = oGenericNhibernateLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<object>(strQuery, BOMAysncExpadeDTO.LoginDTO);
                    oGenericNhibernateLazyLoadingFrameDAL.Commit();
                    // A parent BOM is regenerated only if it has lines deeper than level 1, which
                    // is where the expanded copy of this item lives.
                    if (oBOMDetailcountDTO.Count != 0 && Convert.ToInt64(oBOMDetailcountDTO[0]) > 0)
                    {
                        BOMAysncExpadeDTO BOMAysncExpadeChildDTO = new BOMAysncExpadeDTO();
                        BOMAysncExpadeChildDTO.BOMId = oBOMDetailDTOchildList[iCounter].BOMDetailBOMId;
                        BOMAysncExpadeChildDTO.IsECNEffectRequired = false;
                        BOMAysncExpadeChildDTO.LoginDTO = BOMAysncExpadeDTO.LoginDTO;
                        // The recursion is synchronous and depth-first on this same thread, with
                        // no change step. Each nested call sends its own mail and writes its own
                        // event log, and it ends only if the chain of consuming BOMs has no cycle.
                        AsynchRegenrateBOMDetailBasedonECN(BOMAysncExpadeChildDTO);
                    }
                }

                // A mail is also sent on success, with a null exception, under the Bomexpand type.
                oCommonFunctionFrameDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom Regenerate BomId>>" + BOMAysncExpadeDTO.BOMId.ToString()+" ", AutoNumberDet.AutoNumberType.Bomexpand, null, "", "", "");

                LoginDTO oLoginDTO;
                oLoginDTO = BOMAysncExpadeDTO.LoginDTO;

                oGenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(oLoginDTO);
                // Records a completion event for the user and machine in the login. It is saved
                // through SaveWithoutEvent and committed in its own session.
                EventLogDTO oActioneventlog = oFillFrameDLLEventLogDTO.FillEventLog("BOM ECN Post done", "",
                           -1, oLoginDTO.UserId, "", "", "Bom ECN Posting Completed", oLoginDTO.MachineIP, AutoNumberDet.AutoNumberType.Bomexpand,
                            -1, -1, -1, -1, oLoginDTO.WorkOUId, oLoginDTO);
                EventLog oActioneventlogmaster = oCommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(oActioneventlog);
                oGenericNhibernateLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(oActioneventlogmaster, oLoginDTO);
                oGenericNhibernateLazyLoadingFrameDAL.Commit();

                    return true;

            }
            catch (OverflowException oe_ex)
            {
                // Overflow failures, such as the Int16 serial number, roll back only the open
                // session. Stages committed earlier stay, and the failure is mailed and rethrown.
                if (oGenericNhibernateLazyLoadingFrameDAL != null) { oGenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                if (oAutoNumbergenericnhibernaterepositoryMappingDAL != null) { oAutoNumbergenericnhibernaterepositoryMappingDAL.Rollback(); }
                oCommonFunctionFrameDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom Regenerate Failed For BomId>>" + BOMAysncExpadeDTO.BOMId.ToString()+" ", AutoNumberDet.AutoNumberType.Bomexpand, oe_ex, "", "", "");
                throw oe_ex;
            }
            catch (Exception ex)
            {
                if (oGenericNhibernateLazyLoadingFrameDAL != null) { oGenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                if (oAutoNumbergenericnhibernaterepositoryMappingDAL != null) { oAutoNumbergenericnhibernaterepositoryMappingDAL.Rollback(); }
                oCommonFunctionFrameDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom Expansion For BomId>>" +BOMAysncExpadeDTO.BOMId.ToString()+" ", AutoNumberDet.AutoNumberType.Bomexpand, ex, "", "", "");
                throw ex;
            }
            finally
            {
                oCommonFunctionFrameDAL = null;
                oGenericNhibernateLazyLoadingFrameDAL = null;
                oFillFrameDLLEventLogDTO = null;
                oBOMDAL = null;
                oAutoNumbergenericnhibernaterepositoryMappingDAL = null;
                oAutoNumberDTO = null;
            }
        }
    }
}
