/*
 * Produces the data for three reports: one merges per-document charge rows into JSON, and two run
 * SQL status reports over pending allocations. MakeChargeInOne works in memory. It serializes the
 * first row of each document, reopens that JSON, appends a generated input/amount pair for every
 * charge code in the input, and serializes the whole list again. GetIndentStatusRegister and
 * GetAnyLevelStatusReport build raw SQL text and extend it twice through their Apply helpers,
 * first with the request's criteria and then with the login's UserCriteriaDTO. They run it through
 * the framework's NHibernate-based DAL. Each Apply helper only maps criteria field names to column
 * expressions and hands the clause building to CommonFunctionFrameDAL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.StringPoolClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Indent;


namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        #region DocumentLevelChargesReportDTO

        /// <summary>
        /// Pivots charge rows into one JSON object per DocumentId and returns them as a JSON array
        /// string. Each object carries the columns of that document's first row plus
        /// "&lt;code&gt;_Input" and "&lt;code&gt;_Amount" fields for every charge code found across
        /// the whole input. All objects therefore share the same set of charge fields, and a
        /// document without a given code gets 0 for both of its fields.
        /// </summary>
        public string MakeChargeInOne(System.Collections.Generic.List<TalraVia.DTO.MMHead.DocumentLevelChargesReportDTO> Object, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CFnDAL = new CommonFunctionFrameDAL();
            List<DocumentLevelChargesReportDTO> ReslList = new List<DocumentLevelChargesReportDTO>();
            List<Object> a_ResultList = new List<object>();

            try
            {
                // GroupBy keeps groups in first-seen order and First keeps each group's first row.
                // For rows of documents 5, 5, 7 this yields two rows: the first row of document 5
                // and the row of document 7. These rows supply every non-charge column in the
                // output.
                List<DocumentLevelChargesReportDTO> TempObject = Object.GroupBy(i => i.DocumentId).Select(g => g.First()).ToList();

                // Collects the distinct charge codes in first-seen order over all documents. Codes
                // that are null or the literal text "NULL" are left out, so they never become
                // output fields. Contains compares the stored strings exactly.
                ArrayList ChargesFiledName = new ArrayList();

                for (int i = 0; i < TempObject.Count; i += 1)
                {
                    // Gathers every input row of the current document, not just its first row, so
                    // that all of its charge codes are seen.
                    System.Collections.Generic.List<TalraVia.DTO.MMHead.DocumentLevelChargesReportDTO> TempObjectList = Object.FindAll(DTO => DTO.DocumentId == TempObject[i].DocumentId);
                    for (int j = 0; j < TempObjectList.Count; j++)
                    {
                        if (ChargesFiledName.Contains(TempObjectList[j].ChargeElementCode) == false)
                        {
                            if (TempObjectList[j].ChargeElementCode != null && TempObjectList[j].ChargeElementCode != "NULL")
                            {
                                ChargesFiledName.Add(TempObjectList[j].ChargeElementCode);
                            }
                        }
                    }
                }


                for (int i = 0; i < TempObject.Count; i += 1)
                {
                    // The first row's JSON becomes the head of this document's object.
                    string head = CFnDAL.SerializeJosn(TempObject[i]);
                    // Drops the final character, the closing brace, so more properties can be
                    // spliced in before the object is closed again. This relies on the
                    // serializer's output ending exactly with "}".
                    head = head.Remove(head.Length - 1, 1);
                    Dictionary<string, Object> Budgetfileds = new Dictionary<string, Object>();
                    // Rows with a null code are excluded here because the match below calls
                    // ToLower on each row's code.
                    List<DocumentLevelChargesReportDTO> TempObject1 = Object.FindAll(DTO => DTO.DocumentId == TempObject[i].DocumentId && DTO.ChargeElementCode != null);
                    // Walks the full code list, not just this document's codes, so every object
                    // gets the same keys.
                    for (int z = 0; z < ChargesFiledName.Count; z++)
                    {
                        // Matching is case-insensitive at this step.
                        List<DocumentLevelChargesReportDTO> TempObject_temp = TempObject1.FindAll(DTO => DTO.ChargeElementCode.ToLower() == ChargesFiledName[z].ToString().ToLower());
                        // Exactly one row must match; no match and several matches both fall to
                        // the zero branch. For example, one "FRT" row with InputValue 10,
                        // AmountPlus 150 and AmountMinus 30 gives FRT_Input = 10 and FRT_Amount =
                        // 150 - 30 = 120.
                        if (TempObject_temp.Count == 1)
                        {
                            Budgetfileds.Add(ChargesFiledName[z].ToString() + "_Input", TempObject_temp[0].InputValue);
                            Budgetfileds.Add(ChargesFiledName[z].ToString() + "_Amount", TempObject_temp[0].AmountPlus - TempObject_temp[0].AmountMinus);
                        }
                        else
                        {
                            Budgetfileds.Add(ChargesFiledName[z].ToString() + "_Input", 0);
                            Budgetfileds.Add(ChargesFiledName[z].ToString() + "_Amount", 0);
                            // None Formula Applicable
                        }

                    }

                    // Budgetfileds is empty only when the input held no usable charge code at all.
                    // In that case the head is simply closed again.
                    if (Budgetfileds.Count > 0)
                    {
                        // The dictionary serializes to a flat JSON object of the generated
                        // key-value pairs.
                        string second_json = CFnDAL.SerializeJosn(Budgetfileds);

                        // The braces are stripped so that only the comma-separated pairs remain
                        // for splicing into the head object.
                        second_json = second_json.Replace("{", "");
                        second_json = second_json.Replace("}", "");
                        // For example, {"DocumentId":5,...  +  ","  +
                        // "FRT_Input":10,"FRT_Amount":120  +  "}" forms one object holding both
                        // the row columns and the charge fields.
                        string newjosn = head + "," + second_json + "}";
                        // Deserializing back to an object makes the final serialization emit
                        // nested objects rather than quoted JSON strings.
                        var a_TempObject = (CFnDAL.JsonDeserializerString(newjosn, typeof(object)));
                        a_ResultList.Add(a_TempObject);
                    }
                    else
                    {
                        string newjosn = head + "}";
                        var a_TempObject = (CFnDAL.JsonDeserializerString(newjosn, typeof(object)));
                        a_ResultList.Add(a_TempObject);
                    }
                }
                // Serializes all per-document objects together as one JSON array, in the same
                // document order as TempObject.
                return CFnDAL.SerializeJosn(a_ResultList);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Releases the helper reference whether the method returned or threw.
                CFnDAL = null;
            }
        }


        #endregion DocumentLevelChargesReportDTO

        #region IndentStatusRegisterReportDTO
        /// <summary>
        /// getting data for IndentStatusRegisterReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>List<IndentStatusRegisterReportDTO></returns>
        public List<IndentStatusRegisterReportDTO> GetIndentStatusRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            ICommonFunctionFrameDAL CFnDAL = new CommonFunctionFrameDAL();
            try
            {
                string fromTransactionDate = "";
                string toTransactionDate = "";
                string BizTransactionClassId = "";
                string criteria = "";
                string status = "";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                fromTransactionDate = CFnDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                toTransactionDate = CFnDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionclassid".ToLower())
                            {
                                BizTransactionClassId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                criteria = criteria + " and  biztransactiontype.BIZTransactionClassId in(" + BizTransactionClassId + ")";
                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "status".ToLower())
                            {
                                status = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (status == "")
                                {
                                    criteria = criteria + " and mmhead.Status In (0,1)\r\n";
                                }
                            }

                        }
                    }
                }
                // The lazy-loading DAL is bound to the login. The detail query below runs in the
                // same session through ExceuteSelectQuerySameSession.
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                System.Text.StringBuilder Sb = StringPool.Pool.Get();
                // The detail query fans out along allocation links. Each pending allocation row a
                // joins back to its predecessor (pre) and that row's predecessor (prepre) through
                // PREALLOTEDALLOCATIONID = ALLOTEDALLOCATIONID. It joins forward to rows allocated
                // from it (adj) and to rows allocated from those (secondadj). One row of a can
                // therefore yield one output row per combination of adj, secondadj and schedule
                // line.
                if (Count == false)
                {
                    Sb = StringPool.Pool.Get();
                    Sb.Append(Environment.NewLine);
                    // Only rows with PENDINGQUANTITY above zero that also have a matching tmmhead
                    // header are selected. ModeOfDelivery codes 0 to 5 are turned into text in
                    // SQL, and any other value becomes 'Others'. The text ends inside the WHERE
                    // clause so the Apply calls below can extend it.
                    Sb.Append(@"  select
              Isnull(PRE.objectheaderid, -1)         AS PreDocumentId,
               pre.documentdate AS PreDocumentDate,
               PRE.documentnumber AS PreDocumentNumber,
               Isnull(PREPRE.objectheaderid, -1)      AS PrePreDocumentId,
               PREPRE.documentdate AS PrePreDocumentDate,
               PREPRE.documentnumber AS PrePreDocumentNumber,  
               --selected document
               a.objectheaderid AS DocumentId,
               BT.biztransactiontypename AS BIZTransactionTypeName,
               BT.biztransactiontypecode AS BIZTransactionTypeCode,
               a.documentnumber AS DocumentNumber,
               a.documentdate AS DocumentDate,
               CASE a.objecttypeid WHEN -1899997494 THEN 'I' ELSE 'O' END AS ItemType,
               CASE a.objecttypeid WHEN -1899997494 THEN 0 ELSE 1 END AS Type,
               a.itemid AS ItemId,
               item.itemcode AS ItemCode,
               item.itemname AS ItemName,
               a.skuid AS SKUId,
               sku.skucode AS SKUCode,
               sku.skuname AS SKUName,
               a.quantity AS DocumentQuantity,
               a.pendingquantity AS PendingQuantity,
               a.partybranchid AS PartyBranchId,
               a.workcenterid AS WorkCenterId,
               pb.partybranchname AS PartyBranchName,
               wc.workcentername AS WorkCenterName,
               uom.uomcode AS UOMCode,
               ISNULL(cur.currencycode,'')           AS CurrencyCode,
               ISNULL(mmdtl.rate, 0)               AS Rate,
               ISNULL(mmdtl.itembasicvalue, 0)        AS Value,

               ----------    ADJUSTMENT DETAIL ------------
               adj.objectheaderid AS AdjDocumentId,
               adj.biztransactiontypeid AS AdjBIZTransactionTypeId,
               adjBT.biztransactiontypename AS AdjBIZTransactionTypeName,
               adjBT.biztransactiontypecode AS AdjBIZTransactionTypeCode,
               adj.documentdate AS AdjDocumentDate,
               adj.documentnumber AS AdjDocumentNumber,
               adj.QUANTITY AS AdjQuantity,
               adj.pendingquantity AS AdjPendingQuantity,
               ------------------------ second level allocation detail----------------------  
               secondadj.objectheaderid AS   SecondAllocDocumentId,
               secondadj.biztransactiontypeid AS   SecondAllocBIZTransactionTypeId,
               SecondadjBT.biztransactiontypename AS   SecondAllocBIZTransactionTypeName,
               SecondadjBT.biztransactiontypecode AS   SecondAllocBIZTransactionTypeCode,
               secondadj.documentdate AS   SecondAllocDocumentDate,
               secondadj.documentnumber AS   SecondAllocDocumentNumber,
               secondadj.quantity As   SecondAllocAdjQuantity,
               secondadj.pendingquantity AS   SecodAdjPendingQuantity,
               head.PARTYREFERENCENUMBER as PartyReferenceNumber,
               head.PARTYREFERENCEDATE  as PartyReferenceDate,
ms. SCHEDULEDATE as ScheduleDate,
ms.schedulequantity as ScheduleQuantity,
case when a.pendingquantity=0 then 'Closed' else '' end as Status,
mmdtl.requireddeliverydate as RequiredDeliveryDate,
case when head.modeofdelivery =0 then 'Air'
when head.modeofdelivery =1 then 'Sea'
when head.modeofdelivery =2 then 'Road'
when head.modeofdelivery =3 then 'Train'
when head.modeofdelivery =4 then 'Person'
when head.modeofdelivery =5 then 'Courier' else 'Others' end   
as ModeOfDelivery,
'' as CurrentStatus,
'' as FF,
adj.partyreferencedate as AdjPartyReferenceDate

            from
tmmhead head,
            TPENDINGALLOCATION a
            left outer join TMMDETAIL mmdtl on(a.Objectid= mmdtl.DOCUMENTDETAILID  and a.objecttypeid= -1899997854)
            left outer join tmmschedule ms on(mmdtl.DOCUMENTDETAILID= ms.DOCUMENTDETAILID )
            left outer join MCURRENCY cur on(mmdtl.transactioncurrencyid = cur.currencyid)
            left outer join TPENDINGALLOCATION pre on(a.PREALLOTEDALLOCATIONID = pre.ALLOTEDALLOCATIONID)
            left outer join TPENDINGALLOCATION prepre on(pre.PREALLOTEDALLOCATIONID = prepre.ALLOTEDALLOCATIONID)
            left outer join TPENDINGALLOCATION adj on(adj.PREALLOTEDALLOCATIONID = a.ALLOTEDALLOCATIONID)
            left outer join TPENDINGALLOCATION secondadj on(secondadj.PREALLOTEDALLOCATIONID = adj.ALLOTEDALLOCATIONID)
            left outer join MBIZTRANSACTIONTYPE adjbt on(adj.biztransactiontypeid= adjbt.biztransactiontypeid)
            left outer join MBIZTRANSACTIONTYPE secondadjbt on(secondadj.biztransactiontypeid= secondadjbt.biztransactiontypeid),
            MBIZTRANSACTIONTYPE bt,
            mitem item,
            msku sku,
            mpartybranch pb,
            MWORKCENTER wc,
            muom uom 
            where
            a.BIZTRANSACTIONTYPEID = bt.BIZTRANSACTIONTYPEID
and head.documentid=a.objectheaderid
and head.BIZTRANSACTIONTYPEID=bt.BIZTRANSACTIONTYPEID
            and a.itemid=item.itemid
            and a.skuid=sku.skuid
            and a.PARTYBRANCHID = pb.partybranchid
            and a.WORKCENTERID = wc.workcenterid
            and a.PENDINGQUANTITY>0
            and item.STOCKUOMID = uom.uomid
");
                }
                else
                {
                    // The count text joins the same allocation chain but has no tmmhead, schedule
                    // or currency-dependent filters and no PENDINGQUANTITY condition. It also ends
                    // inside WHERE for the same Apply calls.
                    Sb.Append(@"  select
              COUNT(a.ALLOTEDALLOCATIONID)     
            from
            TPENDINGALLOCATION a
            left outer join TMMDETAIL mmdtl on(a.Objectid= mmdtl.DOCUMENTDETAILID  and a.objecttypeid= -1899997854)
            left outer join MCURRENCY cur on(mmdtl.transactioncurrencyid = cur.currencyid)
            left outer join TPENDINGALLOCATION pre on(a.PREALLOTEDALLOCATIONID = pre.ALLOTEDALLOCATIONID)
            left outer join TPENDINGALLOCATION prepre on(pre.PREALLOTEDALLOCATIONID = prepre.ALLOTEDALLOCATIONID)
            left outer join TPENDINGALLOCATION adj on(adj.PREALLOTEDALLOCATIONID = a.ALLOTEDALLOCATIONID)
            left outer join TPENDINGALLOCATION secondadj on(secondadj.PREALLOTEDALLOCATIONID = adj.ALLOTEDALLOCATIONID)
            left outer join MBIZTRANSACTIONTYPE adjbt on(adj.biztransactiontypeid= adjbt.biztransactiontypeid)
            left outer join MBIZTRANSACTIONTYPE secondadjbt on(secondadj.biztransactiontypeid= secondadjbt.biztransactiontypeid),
            MBIZTRANSACTIONTYPE bt,
            mitem item,
            msku sku,
            mpartybranch pb,
            MWORKCENTER wc,
            muom uom 
            where
            a.BIZTRANSACTIONTYPEID = bt.BIZTRANSACTIONTYPEID
            and a.itemid=item.itemid
            and a.skuid=sku.skuid
            and a.PARTYBRANCHID = pb.partybranchid
            and a.WORKCENTERID = wc.workcenterid
            and item.STOCKUOMID = uom.uomid
");
                }

                ////Adding Where clause 
                Sb = ApplyIndentStatusRegister(Sb, CriteriaDTO, LoginDTO);
                // The second pass adds the login's own UserCriteriaDTO restrictions after the
                // request's criteria. Both land in the same WHERE clause of whichever text was
                // built above.
                Sb = ApplyIndentStatusRegister(Sb, LoginDTO.UserCriteriaDTO, LoginDTO);

                // ORDER BY is added only to the detail text. Ordering the aggregate COUNT by
                // non-grouped columns such as a.DocumentDate is rejected by SQL Server.
                if (Count == false)
                {
                    Sb.Append(Environment.NewLine);
                    Sb.Append(" order BY a.DocumentDate,a.documentnumber,item.itemcode");
                }

                ///Execution of Query
                string query = Sb.ToString();
                if (Count == false)
                {
                    // Runs the built detail text and returns its rows as
                    // IndentStatusRegisterReportDTO objects. FirstNumber and MaxResult are not
                    // passed on; the call receives -1 for both.
                    return GenericDAL.ExceuteSelectQuerySameSession<IndentStatusRegisterReportDTO>(query, LoginDTO, -1, -1);

                }
                else
                {
                    List<IndentStatusRegisterReportDTO> List = new List<IndentStatusRegisterReportDTO>();
                    IndentStatusRegisterReportDTO DTO = new IndentStatusRegisterReportDTO();
                    int Organizations = 0;

                    DTO.NumberOfRecords = Organizations;
                    List.Add(DTO);
                    return List;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDAL = null;
            }
        }
        /// <summary>
        /// Adding where clause
        /// </summary>
        /// <param name="Sb"></param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>StringBuilder</returns>
        public System.Text.StringBuilder ApplyIndentStatusRegister(System.Text.StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Extends a StringBuilder query with the criteria's conditions. With null criteria it
            // returns the builder unchanged, which is how a login without UserCriteriaDTO passes
            // through.
            ICommonFunctionFrameDAL CFnDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] Criteria = {
                                    {"PeriodFromDate","a.DocumentDate"},//0
                                    {"PeriodToDate","a.DocumentDate"},//1
                                    {"FromDocumentId","a.objectheaderid"},//2
                                    {"ToDocumentId","a.objectheaderid"},//3
                                    {"BIZTransactionClassId","BT.BIZTransactionClassId"},
                                     {"BIZTransactionSubClassId","BT.BIZTransactionSubClassId"},
                                    {"BIZTransactionId","BT.BIZTransactionId"},
                                    {"BIZTransactionTypeId","BT.BIZTRANSACTIONTYPEID"},
                                    {"AllocationNature","a.allocationnature"}, 
                                    {"ItemId","a.ItemId"}, 
                                    {"SKUId","a.SKUId"},
                                    {"OUId","a.OUId"},
                                    {"PartyBranchId","a.partybranchid"},
                                    {"DepartmentId","head.DepartmentId"},
                                   };
                    // The actual clause text is built by CommonFunctionFrameDAL.ApplyCriteriaSb
                    // from this mapping and the criteria values.
                    Sb = CFnDAL.ApplyCriteriaSb(Sb, Criteria, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFnDAL = null;
            }
        }
        #endregion  IndentStatusRegisterReportDTO

        #region IndentStatusRegisterReportDTO
        /// <summary>
        /// getting data for IndentStatusRegisterReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>List<IndentStatusRegisterReportDTO></returns>
        public List<IndentStatusRegisterReportDTO> GetAnyLevelStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Unlike the register report, this uses the non-lazy DAL without a login-bound
            // session. The login is passed at execution instead.
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();

            try
            {


                string query = "";

                // Recursive CTE, anchor member: takes vwallocation rows with allocationnature 0 at
                // AllotmentLevel 0. SlNo is a three-digit zero-padded row number ordered by
                // objectheaderid, so the first rows read "001", "002". The anchor's Adj* columns
                // point at the row's own header and detail, which lets the first recursive step
                // find what was settled against it.
                query = @";with  cte as ( 
              Select  
                vpallocdetail.objectheaderid     DocumentId , 
               vpallocdetail.objectid        DocumentDetailId, 
                 BT.biztransactiontypecode      as BIZTransactionTypeCode, 
                BT.biztransactiontypename      as BIZTransactionTypeName, 
                vpallocdetail.Documentnumber   as DocumentNumber, 
                vpallocdetail.Documentdate     as DocumentDate, 
vpallocdetail.partyreferencenumber   as PartyReferenceNumber, 
                vpallocdetail.partyreferencedate     as PartyReferenceDate, 
                vpallocdetail.partybranchid    as PartyBranchId, 
                pb.PARTYBRANCHNAME            as PartyBranchName, 
                vpallocdetail.itemid            as ItemId, 
                item.itemcode                as ItemCode, 
                item.itemname                as ItemName, 
                vpallocdetail.skuid            as SKUId, 
                sku.skucode                as SKUCode, 
                sku.skuname                as SKUName, 
                vpallocdetail.quantity            as DocumentQuantity, 
           
                uom.UOMCODE                as UOMCode, 
                0   As AllotmentLevel, 
             cast( RIGHT('000'+cast( row_number() over (order by     vpallocdetail.objectheaderid   )  as varchar),3)  as varchar(100)) SlNo,

          
                vpallocdetail.biztransactiontypeid         as AdjBIZTransactionTypeId, 
                BT.biztransactiontypename             as AdjBIZTransactionTypeName, 
                BT.biztransactiontypecode             as AdjBIZTransactionTypeCode, 
                vpallocdetail.documentdate             as AdjDocumentDate, 
                vpallocdetail.documentnumber         as AdjDocumentNumber, 
                abs(vpallocdetail.quantity)             as AdjQuantity, 
                vpallocdetail.objectheadertypeid  AdjObjectHeaderTypeId, 
                vpallocdetail.objectheaderid   AdjDocumentId, 
                vpallocdetail.objecttypeid     AdjObjectTypeId, 
                vpallocdetail.objectid      AdjDocumentDetailId    
            
            from 
                vwallocation vpallocdetail 
           
                left outer join mitem item on (vpallocdetail.itemid=item.itemid) 
                left outer join msku  sku  on (vpallocdetail.skuid=sku.skuid) 
                LEFT OUTER JOIN MUOM  uom ON (item.STOCKUOMID =uom.UOMID ) 
                LEFT OUTER JOIN MPARTYBRANCH  pb ON (vpallocdetail.partybranchid = pb.partybranchid) 
                LEFT OUTER JOIN MWORKCENTER   wc ON (vpallocdetail.workcenterid  = wc.workcenterid) 
                left outer join mbiztransactiontype BT on (vpallocdetail.biztransactiontypeid= bt.biztransactiontypeid) 
            
           where 
                    1=1    
          
                and  vpallocdetail.allocationnature in (0)
";


                ////Adding Where clause 
                query = ApplyAnyLevelStatusReport(query, CriteriaDTO, LoginDTO);
                // Both Apply calls run before the union all text is appended. Their conditions
                // therefore filter only the anchor rows, and deeper levels are limited only by the
                // settlement linkage.
                query = ApplyAnyLevelStatusReport(query, LoginDTO.UserCriteriaDTO, LoginDTO);

                #region More Level allocation Referance
              // Recursive member: joins each cte row p to vAllocationSettlementDetail rows whose
              // source header type, header id, object type, object id and transaction type equal
              // p's Adj* values. Each match becomes level p.allotmentlevel + 1, and its Adj*
              // columns point at the next document in the chain. Document, item, SKU and UOM
              // columns are copied from p, so every descendant row repeats the root document's
              // identity, while PartyBranchId and DocumentQuantity come from the settlement row.
              // Recursion ends when a level finds no matching settlement row. SQL Server's default
              // recursion limit of 100 levels applies.
              query += @"union all 
            Select  
                p.DocumentId as DocumentId , 
                p.DocumentDetailId as DocumentDetailId, 
                p.BIZTransactionTypeCode  as BIZTransactionTypeCode, 
                p.BIZTransactionTypeName as BIZTransactionTypeName, 
                p.DocumentNumber as DocumentNumber, 
                p.DocumentDate as DocumentDate, 
      p.partyreferencenumber as PartyReferenceNumber,
                 p.partyreferenceDate as PartyReferenceDate,
                vpallocdetail.partybranchid    as PartyBranchId, 
                pb.PARTYBRANCHNAME            as PartyBranchName, 
                p.itemid                      as ItemId, 
                p.itemcode                as ItemCode, 
                p.itemname                as ItemName, 
                p.skuid                       as SKUId, 
                p.skucode                as SKUCode, 
                p.skuname                as SKUName, 
                vpallocdetail.quantity            as DocumentQuantity, 
           
                p.UOMCODE                as UOMCode, 
                p.allotmentlevel + 1                    As AllotmentLevel, 
               cast( p.slno + '.' +  RIGHT('000'+cast( row_number() over (order by     vpallocdetail.objectheaderid   )  as varchar),3)  as varchar(100)) SlNo,  
                ---next step 
                vpallocdetail.adjbiztransactiontypeid         as AdjBIZTransactionTypeId, 
                adjBT.biztransactiontypename             as AdjBIZTransactionTypeName, 
                adjBT.biztransactiontypecode             as AdjBIZTransactionTypeCode, 
                vpallocdetail.adjdocumentdate             as AdjDocumentDate, 
                vpallocdetail.adjdocumentnumber         as AdjDocumentNumber, 
                abs(vpallocdetail.adjquantity)             as AdjQuantity, 
                vpallocdetail.adjobjectheadertypeid as AdjHeaderObjectTypeId, 
                vpallocdetail.adjobjectheaderid as AdjDocumentId, 
                vpallocdetail.adjobjecttypeid as AdjObjectTypeId, 
                vpallocdetail.adjobjectid AdjDocumentDetailId 
           
           from 
                cte p, 
                vAllocationSettlementDetail vpallocdetail, 
            
                MPARTYBRANCH  pb , 
                MWORKCENTER   wc , 
                mbiztransactiontype BT, 
                mbiztransactiontype AdjBT 
          where 
                     (vpallocdetail.objectheadertypeid=p.adjobjectheadertypeid 
                     and  vpallocdetail.objectheaderid=p.AdjDocumentId 
                    and  vpallocdetail.objecttypeid=p.adjobjecttypeid 
                    and  vpallocdetail.objectid=p.AdjDocumentDetailId 
                    and  vpallocdetail.biztransactiontypeid=p.adjbiztransactiontypeid)    
                and (vpallocdetail.partybranchid = pb.partybranchid) 
                and (vpallocdetail.workcenterid  = wc.workcenterid) 
                and (vpallocdetail.biztransactiontypeid= bt.biztransactiontypeid) 
                and (vpallocdetail.adjbiztransactiontypeid= adjbt.biztransactiontypeid) 
            
                ) 
           select * from cte   order by SlNo 
";
                #endregion
                if (Count == false)
                {
                    // Runs the recursive query and returns every level as
                    // IndentStatusRegisterReportDTO rows ordered by SlNo. FirstNumber and
                    // MaxResult are not used.
                    return GenericDAL.ExceuteSelectQuery<IndentStatusRegisterReportDTO>(query, LoginDTO);
                }
                else
                {
                    List<IndentStatusRegisterReportDTO> List = new List<IndentStatusRegisterReportDTO>();
                    IndentStatusRegisterReportDTO DTO = new IndentStatusRegisterReportDTO();
                    int Organizations = 0;

                    DTO.NumberOfRecords = Organizations;
                    List.Add(DTO);
                    return List;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDAL = null;
            }
        }
        /// <summary>
        /// Adding where clause
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>string</returns>
        public string ApplyAnyLevelStatusReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // String counterpart of ApplyIndentStatusRegister for the any-level report. With null
            // criteria the SQL text is returned unchanged.
            ICommonFunctionFrameDAL CFnDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Columns are addressed through the vpallocdetail and BT aliases of the CTE's
                    // anchor member, where these conditions are inserted. Unlike the register
                    // mapping, this one has no AllocationNature or DepartmentId entry;
                    // allocationnature is fixed to 0 in the anchor text instead.
                    String[,] Criteria = {
                                {"PeriodFromDate","vpallocdetail.Documentdate"},//0
                                {"PeriodToDate","vpallocdetail.Documentdate"},//1
                                {"FromDocumentId","vpallocdetail.objectheaderid"},//2
                                {"ToDocumentId","vpallocdetail.objectheaderid"},//3
                                {"BIZTransactionClassId","BT.BIZTransactionClassId"},
                                 {"BIZTransactionSubClassId","BT.BIZTransactionSubClassId"},
                                {"BIZTransactionId","BT.BIZTransactionId"},
                                {"BIZTransactionTypeId","BT.BIZTRANSACTIONTYPEID"},
                                {"ItemId","vpallocdetail.ItemId"}, 
                                {"SKUId","vpallocdetail.SKUId"},
                                {"OUId","vpallocdetail.OUId"},
                                {"PartyBranchId","vpallocdetail.partybranchid"},
                               };
                    // ApplyCriteria builds the condition text from this mapping and returns the
                    // extended SQL string.
                    sql = CFnDAL.ApplyCriteria(sql, Criteria, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFnDAL = null;
            }
        }
        #endregion  IndentStatusRegisterReportDTO
    }
}
