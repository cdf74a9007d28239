/*
 * Splits one work order, an indent with a single detail, into two: a new indent is created for the
 * split quantity and the original is reduced by the same amount. SplitWorkOrder first checks the
 * request in two short sessions that only read. It then does every write in one last session, so a
 * failure before the closing commit reaches the Rollback on that session. The new indent is built
 * from the original's JSON form, takes its ids from one reserved number block and is saved through
 * NHibernate. Raw SQL then reduces the original and resets its allocation rows from snapshots held
 * in session temp tables. The method returns the new indent number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.Allocation;
using TalraVia.DTO.Indent;
namespace Evrenia.MMBLL.Indent
{
    public partial class IndentBLL : IIndentBLL
    {
        /// <summary>
        /// Returns the new indent number. Throws MethodNotAllowedException when the
        /// rejected-quantity query returns no row, when the indent has more than one detail, when
        /// the split exceeds the planned quantity, or when the remainder falls below what is
        /// already produced or sent; any exception is rethrown after rollback.
        /// </summary>
        public string SplitWorkOrder(SplitIndentDTO SplitIndentDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _GenericLazyLoadingFrameDAL = null;
            IndentDTO indentDTO = new IndentDTO();
            string SQL = "";
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
            IFillFrameDLLEventLogDTO _eventLogFill = new FillFrameDLLEventLogDTO();
            double _originalWorkOrderProdQty = 0;
            double _rejectedSplitWorkOrderProdQty = 0;
            IAllocationLib _AllocationLib = new AllocationLib();
            MAllocationLibBLL _MAllocationLibBLL = new MAllocationLibBLL();
            decimal TempRejectedQuantityDuringSplit = 0;
            IList<IndentDetailDTO> _indentdetaildto = null;
            try
            {
                // First session, used only for the validation reads and committed before the
                // indent is reloaded as JSON.
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region ValidationForSplit


                //Is any rejected qty for this WO?
                SQL = @"select sum(a.REJECTEDQUANTITY) as TempRejectedQuantityDuringSplit  
                from TPOSTEDINDENTDETAIL a, Tindent b,TPOSTEDINDENTDETAIL c  where b.INDENTID=:indentid
                and a.combineindentid=b.combineindentid
                and  c.indentid=:indentid
                and a.routingdetailslno<c.routingdetailslno 
";
                // Placeholders are filled by plain text replacement here and in every later query,
                // so each value goes into the SQL as its ToString text.
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());

                _indentdetaildto = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentDetailDTO>(SQL, LoginDTO);
                if (_indentdetaildto.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no recoed found for given WO in Postedindentdetail..");
                }

                // This is the sum of REJECTEDQUANTITY over posted rows in the same combine group
                // at routing steps earlier than this indent's, read from the first returned row.
                TempRejectedQuantityDuringSplit = _indentdetaildto[0].TempRejectedQuantityDuringSplit;
                //If indent dosen't have WO means No Indent Details -> Can't split
                //Also if WO has more than 1 WO and want to split then can't split
                TalraVia.Poco.Indent _Indent  = _GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Indent>(SplitIndentDTO.IndentId, LoginDTO);                
                // Only more than one detail is refused here, while the code below reads
                // IndentDetailArray[0], so the work order is expected to have exactly one detail.
                if(_Indent.IndentDetailArray.Count > 1)
                {
                    throw new MethodNotAllowedException("Indent has more than one detail so split is not possible..");
                }

                // Ends the first session; the next read opens its own.
                _GenericLazyLoadingFrameDAL.Commit();


                //Now check for split qty
                string _strJson = Get(SplitIndentDTO.IndentId,LoginDTO);

                // The indent is reloaded through Get as JSON and deserialized, giving a detached
                // DTO that later becomes the new indent.
                indentDTO = _CommonFunctionFrameDAL.JsonDeserializerString<IndentDTO>(_strJson);

                _originalWorkOrderProdQty = indentDTO.IndentDetailArray[0].IndentDetailPlannedQuantity;
                // This is the quantity the original keeps after the split: planned 100 and split
                // 30 leave 70, while a split of 120 gives -20 and is refused below.
                _rejectedSplitWorkOrderProdQty = _originalWorkOrderProdQty - SplitIndentDTO.SplitQuantity;

                if (_rejectedSplitWorkOrderProdQty < 0)
                {
                    throw new MethodNotAllowedException("Unable to split since slected workorder planned qunaity is " + _originalWorkOrderProdQty.ToString() + " but split quantity is " + SplitIndentDTO.SplitQuantity.ToString());
                }

                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // MMSENT plus PRODUCED for the indent's posted row; only the first returned row is
                // compared.
                IList _Checklist = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery("select MMSENT+PRODUCED from TPOSTEDINDENTDETAIL where INDENTID =" + SplitIndentDTO.IndentId.ToString(), LoginDTO);
                _GenericLazyLoadingFrameDAL.Commit();

                if (_Checklist.Count > 0)
                {
                    // The original must keep at least what has already been sent or produced: with
                    // 70 remaining and 80 produced plus sent, the split is refused.
                    if (_rejectedSplitWorkOrderProdQty < Convert.ToDouble(_Checklist[0]))
                    {
                        throw new MethodNotAllowedException("Can not split work order since Produced or MMSent is more after split..");
                    }
                }


                #endregion

                // Last session: every write from here to the final commit goes through it, so the
                // catch can roll all of it back together.
                _GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                //Recalcute indent number
                IList _SLNO = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery("SELECT routingdetailslno from TPOSTEDINDENTDETAIL WHERE INDENTID= " + SplitIndentDTO.IndentId.ToString(), LoginDTO);
                // Counts posted rows in the same combine group at this indent's routing step; the
                // count becomes the suffix of the new indent number.
                SQL = " select count(*) from tpostedindentdetail where COMBINEINDENTID=:combineindentid   and    ROUTINGDETAILSLNO=:routingdetailslno  ";

                SQL = SQL.Replace(":combineindentid", indentDTO.CombineIndentId.ToString());
                SQL = SQL.Replace(":indentnumber", indentDTO.IndentIndentNumber.ToString());

                if (_SLNO.Count > 0)
                {
                    SQL = SQL.Replace(":routingdetailslno", _SLNO[0].ToString());
                }
                else
                {
                    // When the indent has no posted row, routing step 1 is used.
                    SQL = SQL.Replace(":routingdetailslno", "1".ToString());
                }

                int newindentnumber = _GenericLazyLoadingFrameDAL.TotalCountSqlNew(SQL, LoginDTO, true, false);




                SQL = @"select BIZTRANSACTIONTYPEID as BIZTransactionTypeId from MBIZTRANSACTIONTYPE where OUID=:ouid and PERIODID=:periodid and BIZTRANSACTIONCLASSID=:biztransactionclassid";
                SQL = SQL.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                SQL = SQL.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());

                // SplitType 0 selects one transaction class and any other value selects the other;
                // the same test sets Nature further down.
                if (SplitIndentDTO.SplitType == 0)
                {
                    SQL = SQL.Replace(":biztransactionclassid", "-1399999916");
                }
                else
                {
                    SQL = SQL.Replace(":biztransactionclassid", "-1399999908");
                }

                IList<BIZTransactionTypeDTO> _BIZTransactionTypeDTO = _GenericLazyLoadingFrameDAL.ExceuteSelectQuery<BIZTransactionTypeDTO>(SQL, LoginDTO);

                // A split needs a transaction type set up for the user's work OU and period.
                if (_BIZTransactionTypeDTO.Count == 0)
                {
                    throw new MethodNotAllowedException("No Biztransactiontype is created for indent..");
                }



                // Ids to reserve are one for the header, plus one for each detail and one for each
                // of its materials. One detail with 3 materials gives 1 + 1 + 3 = 5.
                int _NumberToCreate = 1; //Indent
                for (int i = 0; i < indentDTO.IndentDetailArray.Count; i++)
                {
                    _NumberToCreate = _NumberToCreate + 1 + indentDTO.IndentDetailArray[i].IndentMaterialArray.Count;
                }

                // The ids below are taken as StartNumber plus offsets inside this reserved block.
                AutoNumberDTO = _GenericLazyLoadingFrameDAL.GetNumber(_NumberToCreate, "INDENT", LoginDTO);

                // The poco still carries the original's data; the following lines turn it into the
                // new work order.
                TalraVia.Poco.Indent _WorkOrderPoco = _CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Indent>(indentDTO);

                int newId = AutoNumberDTO.StartNumber;

                _WorkOrderPoco.Id = newId;

                _WorkOrderPoco.BizTransactionType.Id = _BIZTransactionTypeDTO[0].BIZTransactionTypeId;
                string[] _CombinenumberArray = _WorkOrderPoco.IndentNumber.Split('_');
                // Keeps the text before the first underscore and appends the count, so WO100_2
                // with a count of 3 becomes WO100_3. A number without an underscore keeps its
                // whole text as the prefix.
                _WorkOrderPoco.IndentNumber = _CombinenumberArray[0].ToString()+"_"+newindentnumber.ToString();
                _WorkOrderPoco.OU.Id = LoginDTO.WorkOUId;
                _WorkOrderPoco.Period.Id = LoginDTO.WorkPeriodId;
                _WorkOrderPoco.WorkCenter.Id = SplitIndentDTO.SplitWorkCenterId;
                _WorkOrderPoco.PartyBranch.Id = SplitIndentDTO.SplitPartyBranchId;
                
                // Each date is moved forward by LoginDTO.ServiceOffSet minutes before saving.
                _WorkOrderPoco.ReferenceDate = _WorkOrderPoco.ReferenceDate.AddMinutes(LoginDTO.ServiceOffSet);
                _WorkOrderPoco.ExpectedFirstDeliveryDate = _WorkOrderPoco.ExpectedFirstDeliveryDate.AddMinutes(LoginDTO.ServiceOffSet);
                _WorkOrderPoco.ExpectedCompletionDate = _WorkOrderPoco.ExpectedCompletionDate.AddMinutes(LoginDTO.ServiceOffSet);
                _WorkOrderPoco.IndentDate = _WorkOrderPoco.IndentDate.AddMinutes(LoginDTO.ServiceOffSet);

                _WorkOrderPoco.CreatedById = LoginDTO.UserId;
                _WorkOrderPoco.CreatedOn = DateTime.Now;
                _WorkOrderPoco.ModifiedById = LoginDTO.UserId;
                _WorkOrderPoco.ModifiedOn = DateTime.Now;
                if (SplitIndentDTO.SplitType == 0)
                {
                    _WorkOrderPoco.Nature = 1;
                }
                else
                {
                    _WorkOrderPoco.Nature = 2;
                }

                int _tempCount = 0;

                // The header takes StartNumber, then each detail takes the next free id followed
                // by its materials. With StartNumber 500, one detail and 3 materials, the detail
                // gets 501 and the materials 502, 503 and 504. _tempCount counts materials already
                // numbered, so later details skip past them.
                for (int i = 0; i < _WorkOrderPoco.IndentDetailArray.Count; i++)
                {
                    int newId1 = AutoNumberDTO.StartNumber + i + _tempCount + 1;
                    _WorkOrderPoco.IndentDetailArray[i].Id = newId1;
                    _WorkOrderPoco.IndentDetailArray[i].Indent = _WorkOrderPoco;
                    // The new detail plans only the split quantity and starts with nothing
                    // allotted.
                    _WorkOrderPoco.IndentDetailArray[i].PlannedQuantity = SplitIndentDTO.SplitQuantity;
                    _WorkOrderPoco.IndentDetailArray[i].IndentDetailQuantity = SplitIndentDTO.SplitQuantity;
                    _WorkOrderPoco.IndentDetailArray[i].AllotedGoodQuantity = 0;
                    _WorkOrderPoco.IndentDetailArray[i].AllotedReworkQuantity = 0;

                    IList<BIZTransactionType> Cr_BIZTransactionType = _GenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", _WorkOrderPoco.BizTransactionType.Id, OperationType.Equal, LoginDTO);
                    // Creates the allocation for the new indent in the same session, using the
                    // transaction type entity loaded just before, and links the returned id to the
                    // detail.
                    int NewAllocationId = _MAllocationLibBLL.MAllocationSaveIndent(_WorkOrderPoco, Cr_BIZTransactionType[0], EntityConstant.ObjectIndent, LoginDTO, _GenericLazyLoadingFrameDAL);
                    _WorkOrderPoco.IndentDetailArray[i].GenerateAllocation.Id = NewAllocationId;

                    int Newdecimalcount = 4; //Since we need to use it for Indent Material for roundup only

                    for (int j = 0; j < indentDTO.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                    {
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].Id = AutoNumberDTO.StartNumber + i + 1 + 1 + _tempCount;
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].IndentDetail = _WorkOrderPoco.IndentDetailArray[i];
                        // Each material quantity is scaled by split over original planned quantity
                        // and rounded to 4 places: required 50, with planned 100 and split 30,
                        // becomes 15.
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].RequiredQuantity = Math.Round(_WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].RequiredQuantity / _originalWorkOrderProdQty * SplitIndentDTO.SplitQuantity, Newdecimalcount);
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].AdjustQuantity = Math.Round(_WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].AdjustQuantity / _originalWorkOrderProdQty * SplitIndentDTO.SplitQuantity, Newdecimalcount);
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity = Math.Round(_WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].FinalQuantity / _originalWorkOrderProdQty * SplitIndentDTO.SplitQuantity, Newdecimalcount);
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].NetQuantity = Math.Round(_WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].NetQuantity / _originalWorkOrderProdQty * SplitIndentDTO.SplitQuantity, Newdecimalcount);
                        // ProcessForQty is set directly to the split quantity instead of being
                        // scaled.
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].ProcessForQty = SplitIndentDTO.SplitQuantity;
                        _WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].TotalQuantity = Math.Round(_WorkOrderPoco.IndentDetailArray[i].IndentMaterialArray[j].TotalQuantity / _originalWorkOrderProdQty * SplitIndentDTO.SplitQuantity, Newdecimalcount);
                        _tempCount = _tempCount + 1;
                    }
                }

                EventLogDTO eventLogDTO = _eventLogFill.FillEventLog("Save Indent", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999798, -1, -1, _WorkOrderPoco.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                
                _GenericLazyLoadingFrameDAL.Save<TalraVia.Poco.Indent>(_WorkOrderPoco, LoginDTO, eventLogDTO);
                // Flushing writes the new indent's rows to the database, so the raw SQL and the
                // stored procedure below, run in the same session, see them.
                _GenericLazyLoadingFrameDAL.SessionFlush();




                //Now Update old WO

                indentDTO = _CommonFunctionFrameDAL.GenericConversionDToToPoco<IndentDTO>(_WorkOrderPoco);

                // Snapshots the original's detail rows, and its material rows just below, into
                // session temp tables before the real rows change; the allocation updates further
                // down read these snapshots.
                SQL = @"Select * into #tempTINDENTDETAIL from TIndentDetail where Indentid=:indentid";
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);



                  SQL = @"Select * into #tempTINDENTMATERIAL from TINDENTMATERIAL where Indentdetailid in(Select indentdetailid from TIndentDetail where Indentid=:indentid)";
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);



                // Sets each material of the original to (planned - split) × MATERIALREQUIREDPER.
                // It must run before the detail update below because it reads PLANNEDQUANTITY
                // before the split is taken off: planned 100, split 30 and 0.5 per unit give 35.
                SQL = @"UPDATE 
TINDENTMATERIAL 
SET
REQUIREDQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
FINALQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
NETQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
PROCESSFORQTY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
TOTALQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER
FROM 
TINDENTDETAIL 
WHERE TINDENTMATERIAL.INDENTDETAILID=TINDENTDETAIL.INDENTDETAILID
AND TINDENTDETAIL.INDENTID=:indentid
";

SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                // The :rejectedquantity placeholder receives the split quantity.
                SQL = SQL.Replace(":rejectedquantity", SplitIndentDTO.SplitQuantity.ToString());
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);

                //Indent detail
                SQL = @"UPDATE TINDENTDETAIL SET PLANNEDQUANTITY=PLANNEDQUANTITY-:rejectedquantity WHERE INDENTID=:indentid
";
            SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                SQL = SQL.Replace(":rejectedquantity", SplitIndentDTO.SplitQuantity.ToString());
                // Reduces the original's planned quantity by the split, so 100 becomes 70.
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);






                //Risk is high in Temp table since info is not properly separated.

                //IndentMaterial
                SQL = @"UPDATE 
#tempTINDENTMATERIAL 
SET
REQUIREDQUANTITY=(#tempTINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*#tempTINDENTMATERIAL.MATERIALREQUIREDPER,
FINALQUANTITY=(#tempTINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*#tempTINDENTMATERIAL.MATERIALREQUIREDPER,
NETQUANTITY=(#tempTINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*#tempTINDENTMATERIAL.MATERIALREQUIREDPER,
PROCESSFORQTY=(#tempTINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*#tempTINDENTMATERIAL.MATERIALREQUIREDPER,
TOTALQUANTITY=(#tempTINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*#tempTINDENTMATERIAL.MATERIALREQUIREDPER
FROM 
#tempTINDENTDETAIL 
WHERE #tempTINDENTMATERIAL.INDENTDETAILID=#tempTINDENTDETAIL.INDENTDETAILID
AND #tempTINDENTDETAIL.INDENTID=:indentid
";
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                SQL = SQL.Replace(":rejectedquantity", SplitIndentDTO.SplitQuantity.ToString());
                // The snapshots get the same two updates in the same order, so the temp material
                // quantities also use the temp planned quantity before it is reduced.
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);

                //Indent detail
                SQL = @"UPDATE #tempTINDENTDETAIL SET PLANNEDQUANTITY=PLANNEDQUANTITY-:rejectedquantity WHERE INDENTID=:indentid
";
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                SQL = SQL.Replace(":rejectedquantity", SplitIndentDTO.SplitQuantity.ToString());
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);




                //Update Issue allocation Mat
                SQL = @"UPDATE Tallocation
        SET    quantity = #tempTINDENTMATERIAL.FINALQUANTITY+isnull(sub.quantity,0)
        FROM   #tempTINDENTMATERIAL 
           outer apply(
           Select
             sum(abs(bb.quantity))quantity
           from
           TAllocation aa,TAllocation bb
            where    aa.OBJECTHEADERTYPEID = -1899997569--INDENT FOR MATERIAL
               AND aa.objectheaderid = :indentid
               AND aa.OBJECTTYPEID = -1899997494--INDENTMATERIAL
               AND aa.objectid = #tempTINDENTMATERIAL.INDENTMATERIALID
               AND bb.allocationType = 1
               and aa.allocationid= bb.ALLOTEDALLOCATIONID

               ) sub

        WHERE  1 = 1
               AND Tallocation.OBJECTHEADERTYPEID = -1899997569--INDENT FOR MATERIAL
               AND Tallocation.objectheaderid = :indentid
               AND Tallocation.OBJECTTYPEID = -1899997494--INDENTMATERIAL
               AND Tallocation.objectid = #tempTINDENTMATERIAL.INDENTMATERIALID
               AND Tallocation.allocationType = 0";
                // Sets the original's allocationType 0 row for each material to the snapshot
                // FINALQUANTITY plus the summed absolute quantities of allocationType 1 rows
                // linked to it through ALLOTEDALLOCATIONID. Final 35 with linked rows of -10 and 5
                // gives 50, and isnull adds 0 when nothing is linked.
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);

                //Update Issue allocation Main
                SQL = @"  UPDATE Tallocation
        SET    quantity = #tempTindentdetail.plannedquantity+isnull(sub.quantity,0)
        FROM   #tempTindentdetail
         outer apply(
           Select
             sum(abs(bb.quantity))quantity
           from
           TAllocation aa,#tempTindentdetail,TAllocation bb
            where    aa.OBJECTHEADERTYPEID =-1899997569--INDENT FOR DETAIL
               AND aa.objectheaderid = :indentid
               AND aa.OBJECTTYPEID = -1899997529--INDENTDETAIL
               AND aa.objectid = #tempTindentdetail.INDENTDETAILID
               AND bb.allocationType = 1
               and aa.allocationid= bb.ALLOTEDALLOCATIONID

               ) sub
        WHERE  1 = 1
               AND Tallocation.OBJECTHEADERTYPEID = -1899997569--INDENT FOR DETAIL
               AND Tallocation.objectheaderid = :indentid
               AND Tallocation.OBJECTTYPEID = -1899997529--INDENTDETAIL
               AND Tallocation.objectid = #tempTindentdetail.indentdetailid
               AND Tallocation.allocationType = 0";
                // Applies the same rule to the detail's allocation row, starting from the
                // snapshot's reduced PLANNEDQUANTITY instead of a material quantity.
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);

                // Creates allocations for the new work order from the DTO rebuilt from the saved
                // poco and from the poco itself, under the same header type id the updates above
                // filter on.
                _AllocationLib.WorkOrderAllocationSave(indentDTO, _WorkOrderPoco, 0, -1899997569, LoginDTO, _GenericLazyLoadingFrameDAL, 0);

                //After allocation calculate balance..
                //Recalcute For Both Indent
                for (int i = 0; i < _WorkOrderPoco.IndentDetailArray.Count; i++)
                {
                    #region Stock Ledger code start

                    // Posts the stock ledger for each detail of the new work order through a
                    // stored procedure. The exec text joins, in order, the object type, indent id,
                    // transaction type, detail id, work center and 1.
                    _GenericLazyLoadingFrameDAL.ExceuteQuery("exec POSTSTOCKLEDGERINDENTDETAIL " + EntityConstant.ObjectIndent.ToString() + "," + _WorkOrderPoco.Id.ToString() + "," + _WorkOrderPoco.BizTransactionType.Id.ToString() + "," + _WorkOrderPoco.IndentDetailArray[i].Id.ToString() + "," + _WorkOrderPoco.WorkCenter.Id.ToString() + ",1", LoginDTO, null);

                    #endregion Stock Ledger code end


                }
                //Updating allotedindentQty
                SQL = @"update TPOSTEDINDENTDETAIL set AVAILABLETOWORK = case when AVAILABLETOWORK> planned then planned else AVAILABLETOWORK end  where COMBINEINDENTID in(select  COMBINEINDENTID from Tindent where  indentid=:indentid)";
                SQL = SQL.Replace(":indentid", SplitIndentDTO.IndentId.ToString());
                _GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQL, LoginDTO);
                // Commits every write of the split in one step.
                _GenericLazyLoadingFrameDAL.Commit();



                return _WorkOrderPoco.IndentNumber;
            }
            catch (Exception ex)
            {
                // The two earlier sessions ran only selects and were already committed, so rolling
                // back this one undoes the split's writes.
                if (_GenericLazyLoadingFrameDAL != null)
                {
                    _GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _CommonFunctionFrameDAL = null;
                _GenericLazyLoadingFrameDAL = null;
                indentDTO = null;
                SQL = null;
                AutoNumberDTO = null;
                _eventLogFill = null;
                _originalWorkOrderProdQty = 0;
                _rejectedSplitWorkOrderProdQty = 0;
                _AllocationLib = null;
            }
        }
    }
}
