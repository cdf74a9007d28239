/*
 * Reads and writes lot-to-lot mappings between production inputs and outputs, and serves the lists
 * that a batch number mapping screen draws from. Each loader first pulls filter values out of the
 * incoming criteria. It then fills a SQL template through ChangedByNamedParam and passes the text
 * through an Apply helper twice: once for the request criteria and once for the login's user
 * criteria. Finally it runs the text on a GenericNhibernateLazyLoadingFrameDAL created for that
 * call. LoadBatchNumberMapping chains three statements on one session around a temporary table,
 * and SaveBatchNumberMapping issues paired updates that are committed together. Every database
 * method rolls back and rethrows on failure.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Globalization;
using TalraVia.DTO.BatchNumberMapping;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Item;
#endregion


namespace TalraVia.CustomCode.BatchNumberMapping
{
    /// <summary>
    ///  Data access methods for batch number mapping
    /// </summary>
    public class BatchNumberMappingDAL : IBatchNumberMappingDAL
    {

        /// <summary>
        ///  The BatchNumberMapping list is generated , based on given criteria 
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<BatchNumberMappingDTO> LoadBatchNumberMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Used only to substitute the named markers; it holds no state between calls.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            // Declared outside the try so the catch block can roll back whatever session was
            // opened before the failure.
            IGenericLazyLoadingFrameDAL _IGenericLazyPattern = null;
            try
            {
                // One session serves all three statements below, which the temporary table depends
                // on.
                _IGenericLazyPattern = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Reused for each of the three statements in turn; each assignment replaces the
                // previous text.
                string NamedPreparedSql = "";
                // These four values feed the first statement's filters. The -1 defaults are what
                // the integer filters receive when the criteria omit a field.
                string ObjectId = "";
                string BizTransactionTypeId = "";
                int BizTransactionId = -1;
                int OUId = -1;

                // Only the first criteria section is scanned, and field names are matched
                // case-insensitively. If a name appears more than once, the last occurrence wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "objectid")
                    {
                        // Kept as text because it may carry a comma separated list of ids; it is
                        // normalised by ToIdList before substitution.
                        ObjectId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    // Also treated as a possible comma separated list and normalised the same way
                    // as the object id.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        BizTransactionTypeId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    // A single integer; a value that cannot be converted throws here, before any
                    // SQL runs.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    // Matched against the transaction id of the transaction type, not the type id
                    // itself.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionid")
                    {
                        BizTransactionId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }

                // Builds #workoutin with SELECT INTO. For each output lot detail (stock post type
                // 0), it pairs the output and input ledger rows of the same object and transaction
                // type. It then expands each pair into PerQty rows through NumberTally, where n.n
                // runs from 1 to the input/output quantity ratio. Example: input ledger quantity
                // 10 and output quantity 5 give PerQty 2, so output slno 3 yields rows with
                // inputrunslno (3-1)*2+1 = 5 and (3-1)*2+2 = 6. Only input items whose
                // ISBATCHSTOCK is 0 for the given OU are kept.
                NamedPreparedSql = " select \r\n" +
                    " old.biztransactiontypeid,old.objectheaderid,old.lotdetailid outputlotdetailid,\r\n" +
                    " OLd.slno outputslno,old.lotid outputlotid,old.itemid outputitemid,old.skuid outputskuid ,old.quantity, \r\n" +
                    " ist.ITEMID inputitemid,ist.SKUID inputskuid ,\r\n" +
                    " (ist.QUANTITY/ost.QUANTITY) PerQty , \r\n" +
                    " n.n inputslno, \r\n" +
                    " -1 as inputlotdetailid, \r\n" +
                    " -1 as inputlotid, \r\n" +
                    " ((old.slno-1) * (ist.QUANTITY/ost.QUANTITY) ) +n.n inputrunslno \r\n" +
                    " into \r\n" +
                    " #workoutin   \r\n" +
                    " from \r\n" +
                    " vlotdetail old, \r\n" +
                    " TSTOCKLEDGER ost, \r\n" +
                    " TSTOCKLEDGER ist, \r\n" +
                    " NumberTally n, \r\n" +
                    " MBIZTRANSACTIONTYPE biztype \r\n" +
                    " ,MITEMOU iou\r\n" +
                    " where \r\n" +
                    " ost.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID --newly added \r\n" +
                    " and ost.BIZTRANSACTIONTYPEID = ist.BIZTRANSACTIONTYPEID \r\n" +
                    " and  ost.OBJECTID = ist.OBJECTID \r\n" +
                    " and ost.STOCKPOSTTYPE =0 \r\n" +
                    " and ist.STOCKPOSTTYPE =1 \r\n" +
                    "  \r\n" +
                    " and old.BIZTRANSACTIONTYPEID = ost.BIZTRANSACTIONTYPEID \r\n" +
                    " and  old.OBJECTheaderID = ost.OBJECTID \r\n" +
                    " and old.STOCKPOSTTYPE =0  \r\n" +
                    " and n.N <= (ist.QUANTITY/ost.QUANTITY) \r\n" +
                    " and ost.OBJECTID in (:objectid)	-- filter \r\n" +
                    " and ost.BIZTRANSACTIONTYPEID in (:biztransactiontypeid)   -- filter \r\n" +
                    " and biztype.BIZTRANSACTIONID in (:biztransactionid)   -- filter \r\n" +
                    " and ist.ITEMID=iou.ITEMID \r\n" +
                    " and  iou.ouid = :ouid \r\n" +
                    " and iou.ISBATCHSTOCK in (0) \r\n" +
                    "";
                // The names and values arrays are paired by position, so their order must stay
                // aligned.
                string[] str2 = { "objectid", "biztransactiontypeid", "ouid", "biztransactionid" };
                // The list filters are passed through ToIdList, so a non-numeric entry throws here
                // instead of reaching the SQL.
                object[] str3 = { ToIdList(ObjectId), ToIdList(BizTransactionTypeId), OUId, BizTransactionId };
                NamedPreparedSql = _ICommonFunctionFrame.ChangedByNamedParam(NamedPreparedSql, str2, str3);

                // Creates the temporary table on this session; the two statements that follow read
                // it and must run on the same session.
                _IGenericLazyPattern.ExceuteQuery(NamedPreparedSql, LoginDTO, null);

                // Fills the input lot columns by matching each #workoutin row to the input-side
                // lot detail (stock post type 1) with the same header, transaction type, item and
                // SKU. The match also requires an SLNO equal to the computed inputrunslno. Rows
                // with no match keep the -1 placeholders from the first statement.
                NamedPreparedSql = "update " +
                    " #workoutin  set inputlotdetailid= inp.LOTDETAILID,inputlotid=inp.LOTID " +
                    " from " +
                    " #workoutin a, vLOTDETAIL inp " +
                    " where     inp.OBJECTheaderID  = a.objectheaderid " +
                    " and inp.BIZTRANSACTIONTYPEID = a.BIZTRANSACTIONTYPEID " +
                    " and STOCKPOSTTYPE in (1) " +
                    " and  inp.SLNO = a.inputrunslno " +
                    " and inp.itemid=A.inputitemid " +
                    " and inp.skuid=A.inputskuid " +
                    "";
                // Must run after the SELECT INTO and before the final select; otherwise every row
                // would still carry -1 input lot ids.
                _IGenericLazyPattern.ExceuteQuery(NamedPreparedSql, LoginDTO, null);

                // Resolves codes, names and lot numbers for both sides. Because TLOT il is
                // inner-joined on inputlotid, a row still holding -1 from the update is returned
                // only if TLOT has a row with that id.
                NamedPreparedSql = "select \r\n" +
                    " old.OBJECTheaderID as ProductionId,\r\n" +
                    " old.outputITEMID as OutputItemId,o.ITEMCODE as OutputItemCode, o.ITEMNAME as OutputItemName,\r\n" +
                    " old.outputSKUID as OutputSkuId,outputsku.SKUCODE as OutputSkuCode,outputsku.SKUNAME as OutputSkuName, \r\n" +
                    " old.outputLOTDETAILID as OutputLotDetailId, \r\n" +
                    " old.outputSLNO as Slno, \r\n" +
                    " old.quantity as Quantity, \r\n" +
                    " old.outputLOTID as LotId, \r\n" +
                    " ol.LOTNUMBER as LotNumber, \r\n" +

                    " old.inputITEMID as InputItemId,i.ITEMCODE as InputItemCode,i.ITEMNAME as InputItemName, \r\n" +
                    " old.inputSKUID as InputSkuId,inputsku.SKUCODE as InputSkuCode,inputsku.SKUNAME as InputSkuName, \r\n" +
                    "  --(old.perqty ) requiredinputquantity, \r\n" +
                    " old.inputLOTID as InputLotId, \r\n" +
                    " il.LOTNUMBER as InputLotNumber, \r\n" +
                    " old.inputlotdetailid as InputLotDetailId \r\n" +
                    " \r\n" +
                    " \r\n" +
                    " from \r\n" +
                    " #workoutin old  , \r\n" +
                    " TLOT ol, \r\n" +
                    " MITEM o, \r\n" +
                    " MSKU outputsku, \r\n" +
                    " TLOT il, \r\n" +
                    " MITEM i, \r\n" +
                    " MSKU inputsku \r\n" +
                    " where \r\n" +
                    " 1=1  \r\n" +
                    " and old.outputLOTID = ol.LOTID \r\n" +
                    " and old.outputITEMID = o.ITEMID \r\n" +
                    " and old.outputskuid = outputsku.SKUID  \r\n" +
                    " \r\n" +
                    " and old.inputITEMID = i.ITEMID \r\n" +
                    " and old.inputskuid =  inputsku.SKUID \r\n" +
                    " and old.inputlotid = il.LOTID \r\n" +
                    "";

                //add apply criteria
                NamedPreparedSql = ApplyforBatchNumberMapping(NamedPreparedSql, CriteriaDTO, LoginDTO);
                //add apply usercriteria
                NamedPreparedSql = ApplyforBatchNumberMapping(NamedPreparedSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Appended only after both criteria passes, so any conditions they add land in the
                // WHERE clause ahead of the ORDER BY.
                NamedPreparedSql += "order by ol.LOTNUMBER";
                // Uses the same-session variant because a # temporary table is visible only to the
                // connection that created it.
                return _IGenericLazyPattern.ExceuteSelectQuerySameSession<BatchNumberMappingDTO>(NamedPreparedSql, LoginDTO, -1, -1, null);
            }
            catch (Exception _Exception)
            {
                // The session may still be null if its constructor threw; in that case there is
                // nothing to roll back.
                if (_IGenericLazyPattern != null)
                    _IGenericLazyPattern.Rollback();
                // The error is rethrown after rollback, so callers still see the failure.
                throw _Exception;
            }
            finally
            {
                // Drops the local reference once the call ends, whether it succeeded or failed.
                _IGenericLazyPattern = null;
            }
        }



        /// <summary>
        /// Normalizes a comma separated list of numeric ids
        /// </summary>
        private static string ToIdList(string Ids)
        {
            // Null, empty or whitespace-only input comes back unchanged, and the substituted
            // filter then receives that value as is.
            if (string.IsNullOrWhiteSpace(Ids))
                return Ids;
            // Splits on commas only; each piece is trimmed before parsing.
            string[] Parts = Ids.Split(',');
            for (int i = 0; i < Parts.Length; i++)
            {
                // Each piece is parsed as a 64-bit integer in the invariant culture and printed
                // back. For example, " 12, 007 ,3" becomes "12,7,3". A piece that is empty or
                // non-numeric makes Convert.ToInt64 throw, which aborts the whole load.
                Parts[i] = Convert.ToInt64(Parts[i].Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            // Joined without spaces, ready to drop into an IN (...) list.
            return string.Join(",", Parts);
        }

        /// <summary>
        /// Used to Filter the Resultset based on Criteria 
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyforBatchNumberMapping(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A fresh helper is created per call; it is only used to apply criteria.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            try
            {
                // With null criteria, for example when the login carries no user criteria, the SQL
                // is returned untouched.
                if (CriteriaDTO != null)
                {
                    // Maps criteria field names to columns of the #workoutin alias old used in the
                    // final select, so filters work on output and input item and SKU.
                    string[,] CriteriaFieldToEntityAttribMapping = {
                                                                   {"OutputItemId","old.outputITEMID"},
                                                                   {"OutputSkuId","old.outputskuid"},
                                                                   {"InputItemId","old.inputITEMID"},
                                                                   {"InputSkuId","old.inputskuid"}
                                                               };
                    // The helper receives the current SQL text and returns it with conditions for
                    // the mapped fields.
                    Sql = _ICommonFunctionFrame.ApplyCriteria(Sql, CriteriaFieldToEntityAttribMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                // Failures from criteria application propagate to the loader, which then rolls
                // back its session.
                throw e;
            }
            finally
            {
                // Clears the local helper reference on exit.
                _ICommonFunctionFrame = null;
            }
        }

        /// <summary>
        ///  The SeparateBatchNumberEntryDTO list is generated , based on given criteria 
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<SeparateBatchNumberEntryDTO> LoadSeparateBatchNumberEntry(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Same pattern as the mapping loader: a substitution helper plus a per-call session
            // kept reachable for rollback.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _IGenericLazyPattern = null;
            try
            {
                // Only a single select runs on this session, so the plain select call is used at
                // the end.
                _IGenericLazyPattern = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string NamedPreparedSql = "";
                // Stays empty when the criteria carry no header type; in that case no template is
                // built from it.
                string ObjectHeaderTypeId = "";
                // Defaults to 1, which leaves the header-type query in place. Only an explicit 0
                // switches to the booking query.
                int LoadFromDeliveryNumber = 1;
                string DeliveryRunNumber = "";

                // As in LoadBatchNumberMapping, only the first criteria section is read, and the
                // last duplicate field wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "objectheadertypeid")
                    {
                        ObjectHeaderTypeId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "loadfromdeliverynumber")
                    {
                        // Converted as a 16-bit value, so values outside the Int16 range throw
                        // even though the variable is an int.
                        LoadFromDeliveryNumber = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "deliveryrunnumber")
                    {
                        // Substituted into a quoted SQL literal further down, after single quotes
                        // are doubled.
                        DeliveryRunNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }
                // When no header type is given, no branch runs. The SQL then stays empty unless
                // the delivery number path replaces it.
                if (ObjectHeaderTypeId != "")
                {
                    // The first recognised header type uses TMMHEAD and TMMDETAIL. Its lot details
                    // are left outer joined, so document lines without a matching lot detail still
                    // appear, filled with defaults.
                    if (Convert.ToInt32(ObjectHeaderTypeId) == -1899997952)
                    {
                        // The isnull defaults (quantity 1, lot and detail ids -1, lot number
                        // 'None', header type -1899997952) let unlotted lines bind to the DTO. The
                        // join repeats the header type as a literal, so this template has no
                        // :objectheadertypeid marker. DISTINCT collapses identical rows from the
                        // lot join.
                        NamedPreparedSql = "select distinct  e.ITEMCODE as ItemCode, " +
                            "e.ITEMNAME as ItemName,e.ITEMID as ItemId, " +
                            "f.SKUCODE as SkuCode, " +
                            "f.SKUNAME as SkuName, " +
                            "f.SKUID as SkuId, " +
                            "isnull(d.QUANTITY,1) as Quantity, " +
                            "isnull(d.LOTID, -1)as LotId, " +
                            "isnull(d.LOTNUMBER,'None') as LotNumber, " +
                            "isnull(d.LOTDETAILID,-1) as LotDetailId, " +
                            "isnull(d.STOCKPOSTTYPE,0) as StockPosttype, " +
                            "isnull(d.OBJECTHEADERID,-1) as ObjectHeaderId, " +
                            " isnull(d.OBJECTHEADERTYPEID,-1899997952) as ObjectHeaderTypeId, " +
                            " isnull(d.OBJECTTYPEID,-1899997854) as ObjectTypeId, " +
                            " isnull(d.OBJECTID,-1) as ObjectId, " +
                            " b.DOCUMENTDETAILID as DocumentDetailId,  " +
                            "a.DOCUMENTID as DocumentId " +
                            "from " +
                            "TMMHEAD a, " +
                            "TMMDETAIL b " +
                            "left outer join (select d.*,c.LOTNUMBER from tlot c,tlotdetail d where  c.LOTID =d.LOTID) d on  " +
                            "( d.OBJECTHEADERID=b.DOCUMENTID and abs(d.QUANTITY)>=1 and d.OBJECTHEADERTYPEID=-1899997952  and d.OBJECTID= b.DOCUMENTDETAILID)," +
                            "MITEM e, " +
                            "MSKU f " +
                            "where 1=1 " +
                            "and e.ITEMID=b.ITEMID " +
                            "and f.SKUID=b.SKUID " +
                            "and b.DOCUMENTID=a.DOCUMENTID "
                         ;
                    }
                    else if (Convert.ToInt32(ObjectHeaderTypeId) == -1399999705)
                    {
                        // For the second recognised header type, production lines are inner-joined
                        // to their lot details. Only lines that already have a lot detail with an
                        // absolute quantity of at least 1 are returned.
                        NamedPreparedSql = "select  e.ITEMCODE as ItemCode,e.ITEMNAME as ItemName,e.ITEMID as ItemId, " +
                            "f.SKUCODE as SkuCode,f.SKUNAME as SkuName,f.SKUID as SkuId, " +
                            "d.QUANTITY as Quantity,c.LOTID as LotId,c.LOTNUMBER as LotNumber,d.LOTDETAILID as LotDetailId, " +
                            "d.STOCKPOSTTYPE as StockPosttype,d.OBJECTHEADERID as ObjectHeaderId,d.OBJECTHEADERTYPEID as ObjectHeaderTypeId, " +
                            "d.OBJECTTYPEID as ObjectTypeId,d.OBJECTID as ObjectId " +
                            "from " +
                            "TPRODUCTION a, " +
                            "TPRODUCTIONDETAIL b, " +
                            "TLOT c,  " +
                            "TLOTDETAIL d, " +
                            "MITEM e, " +
                            "MSKU f " +
                            "where c.LOTID =d.LOTID " +
                            "and e.ITEMID=b.ITEMID " +
                            "and f.SKUID=b.SKUID " +
                            "and b.PRODUCTIONID=a.PRODUCTIONID " +
                            "and d.OBJECTHEADERID=a.PRODUCTIONID " +
                            "and abs(d.QUANTITY)>=1 " +
                            "and d.OBJECTHEADERTYPEID=:objectheadertypeid "
                         ;
                    }
                    else if (Convert.ToInt32(ObjectHeaderTypeId) == -1899997569)
                    {
                        // The third recognised header type has the same shape as the production
                        // branch, built on TINDENT and TINDENTDETAIL.
                        NamedPreparedSql = "select  e.ITEMCODE as ItemCode,e.ITEMNAME as ItemName,e.ITEMID as ItemId, " +
                            "f.SKUCODE as SkuCode,f.SKUNAME as SkuName,f.SKUID as SkuId, " +
                            "d.QUANTITY as Quantity,c.LOTID as LotId,c.LOTNUMBER as LotNumber,d.LOTDETAILID as LotDetailId, " +
                            "d.STOCKPOSTTYPE as StockPosttype,d.OBJECTHEADERID as ObjectHeaderId,d.OBJECTHEADERTYPEID as ObjectHeaderTypeId, " +
                            "d.OBJECTTYPEID as ObjectTypeId,d.OBJECTID as ObjectId " +
                            "from " +
                            "TINDENT a, " +
                            "TINDENTDETAIL b, " +
                            "TLOT c,  " +
                            "TLOTDETAIL d, " +
                            "MITEM e, " +
                            "MSKU f " +
                            "where c.LOTID =d.LOTID " +
                            "and e.ITEMID=b.ITEMID " +
                            "and f.SKUID=b.SKUID " +
                            "and b.INDENTID=a.INDENTID " +
                            "and d.OBJECTHEADERID=a.INDENTID " +
                            "and abs(d.QUANTITY)>=1 " +
                            "and d.OBJECTHEADERTYPEID=:objectheadertypeid "
                         ;
                    }
                    else
                    {
                        // Any other header type is rejected before a query runs; the catch block
                        // rolls back and rethrows this exception.
                        throw new MethodNotAllowedException("Supplied Entity not available for Separate Batch Number entry");
                    }

                }
                // A value of 0 replaces whatever header-type query was built above with a
                // booking-driven query.
                if (LoadFromDeliveryNumber == 0)// record exists in tbooking
                {
                    // Starts from TBOOKING rows for one delivery run number and left-joins booking
                    // details, lot details, items, SKUs and the related document line and head.
                    // Each isnull prefers lot detail values and falls back to the document or
                    // booking line. A booking line without a lot still yields a row, with LotId 0
                    // and its delivery quantity. The marker sits inside quotes, so the value
                    // arrives as a string literal.
                    NamedPreparedSql = "select " +
                   "isnull(lotdetail.itemid,mmdetail.itemid)as ItemId, " +
                   "isnull(item.itemcode,bd.partnumber)as ItemCode, " +
                   "isnull(item.itemname,bd.description)as ItemName, " +
                   "isnull(lotdetail.skuid,mmdetail.skuid)as SkuId, " +
                   "isnull(sku.skucode,mmdetailsku.skucode)as SkuCode, " +
                   "isnull(sku.skuname,mmdetailsku.skuname)as SkuName, " +
                   "isnull(lotdetail.lotnumber,'') as LotNumber, " +
                   "isnull(lotdetail.lotid,0) as LotId, " +
                   "isnull(lotdetail.lotdetailid,0) as LotDetailId, " +
                   "isnull(lotdetail.quantity,mmdetail.deliveryqty) as Quantity, " +
                   "mmdetail.documentdetailid as ObjectId, " +
                   "mmdetail.documentid as ObjectHeaderId, " +
                   "mmhead.partybranchid as PartyBranchId, " +
                   "mmhead.documentnumber as DocumentNumber, " +
                   "mmhead.documentdate as DocumentDate, " +
                   "mmhead.referencenumber as ReferenceNumber, " +
                   "mmhead.biztransactiontypeid as BizTransactionTypeId,  " +
                    " b.deliveryrunnumber as DeliveryRunNumber " +
                    " from tbooking b " +
                    " LEFT OUTER JOIN TBOOKINGDETAIL bd on b.bookingid=bd.bookingid " +
                    " LEFT outer join (select a.LOTID,b.LOTDETAILID,a.LOTNUMBER,b.OBJECTHEADERID,b.OBJECTHEADERTYPEID,b.OBJECTID,b.OBJECTTYPEID, " +
                    "    a.itemid,a.skuid,b.Quantity	from TLOT a ,TLOTDETAIL b where a.LOTID=b.LOTID) lotdetail" +
                    " on ( lotdetail.OBJECTHEADERID=bd.DOCUMENTID and lotdetail.OBJECTID=bd.DOCUMENTDETAILID " +
                    "and lotdetail.OBJECTHEADERTYPEID=-1899997952 and  lotdetail.OBJECTTYPEID=-1899997854) " +
                    "LEFT OUTER JOIN MITEM item on lotdetail.itemid=item.itemid" +
                    " LEFT OUTER JOIN MSKU sku   on lotdetail.skuid=sku.skuid " +
                    "left outer join TMMDETAIL mmdetail on bd.documentdetailid=mmdetail.documentdetailid " +
                    "left outer join MSKU mmdetailsku on mmdetail.skuid=mmdetailsku.skuid " +
                    "left outer join TMMHEAD mmhead on bd.documentid=mmhead.documentid " +
                    "where " +
                    "b.deliveryrunnumber=':deliveryrunnumber' ";
                }
                // Both names are always passed; a template without one of the markers simply has
                // nothing to replace for it.
                string[] str2 = { "objectheadertypeid", "deliveryrunnumber" };
                // Doubling single quotes keeps the value inside the quoted literal of the booking
                // query; for example, A'1 becomes A''1.
                object[] str3 = { ObjectHeaderTypeId, DeliveryRunNumber.Replace("'", "''") };
                // Substitution happens before criteria are applied, so the criteria helper sees
                // final literal values.
                NamedPreparedSql = _ICommonFunctionFrame.ChangedByNamedParam(NamedPreparedSql, str2, str3);
                // The && short-circuits, so the header type is parsed here only when the booking
                // query was not chosen. The lot-detail column mapping applies only to the
                // production and indent templates.
                if (LoadFromDeliveryNumber != 0 && Convert.ToInt32(ObjectHeaderTypeId) != -1899997952)
                {
                    //add apply criteria
                    NamedPreparedSql = ApplyforLoadSeparateBatchNumberEntry(NamedPreparedSql, CriteriaDTO, LoginDTO);
                    //add apply usercriteria
                    NamedPreparedSql = ApplyforLoadSeparateBatchNumberEntry(NamedPreparedSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {
                    //add apply criteria
                    NamedPreparedSql = ApplyforLoadSeparateBatchNumberEntryMMHead(NamedPreparedSql, CriteriaDTO, LoginDTO);
                    //add apply usercriteria
                    NamedPreparedSql = ApplyforLoadSeparateBatchNumberEntryMMHead(NamedPreparedSql, LoginDTO.UserCriteriaDTO, LoginDTO);

                }
                // Returns every matched row with no paging; the loop and criteria above are the
                // only filters.
                return _IGenericLazyPattern.ExceuteSelectQuery<SeparateBatchNumberEntryDTO>(NamedPreparedSql, LoginDTO, -1, -1, null);
            }
            catch (Exception _Exception)
            {
                // Rolls back only if the session was created, then rethrows the original
                // exception.
                if (_IGenericLazyPattern != null)
                    _IGenericLazyPattern.Rollback();
                throw _Exception;
            }
            finally
            {
                // Clears the local session reference on every exit path.
                _IGenericLazyPattern = null;
            }
        }


        /// <summary>
        /// Used to Filter the Resultset based on Criteria 
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyforLoadSeparateBatchNumberEntry(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Used for the production and indent templates, whose aliases a, b and d match this
            // mapping.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            try
            {
                // Null criteria, for example an absent user criteria object, leave the SQL
                // unchanged.
                if (CriteriaDTO != null)
                {
                    // ObjectHeaderId filters on the lot detail header column d.OBJECTHEADERID,
                    // unlike the document-head variant below, which uses b.DOCUMENTID.
                    string[,] CriteriaFieldToEntityAttribMapping = {
                                                                   {"ObjectHeaderId","d.OBJECTHEADERID"},
                                                                   {"PartyId","a.PARTYID"},
                                                                   {"PartyBranchId","a.PARTYBRANCHID"},
                                                                   {"ItemId","b.ITEMID"},
                                                                   {"SkuId","b.SKUID"},
                                                                   {"OUId","d.OUID"}
                                                                  };
                    // Returns the SQL with conditions for whichever mapped fields the criteria
                    // contain.
                    Sql = _ICommonFunctionFrame.ApplyCriteria(Sql, CriteriaFieldToEntityAttribMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                // Propagates to LoadSeparateBatchNumberEntry, which rolls back.
                throw e;
            }
            finally
            {
                // Clears the helper reference on exit.
                _ICommonFunctionFrame = null;
            }
        }


        /// <summary>
        /// Used to Filter the Resultset based on Criteria 
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyforLoadSeparateBatchNumberEntryMMHead(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Chosen when the booking query was used or the first header type was given.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            try
            {
                // Null criteria return the SQL as given.
                if (CriteriaDTO != null)
                {
                    // Differs from the lot-detail mapping only in ObjectHeaderId, which maps to
                    // b.DOCUMENTID so document lines without any lot detail can still be filtered
                    // by header.
                    string[,] CriteriaFieldToEntityAttribMapping = {
                                                                   {"ObjectHeaderId","b.DOCUMENTID"},
                                                                   {"PartyId","a.PARTYID"},
                                                                   {"PartyBranchId","a.PARTYBRANCHID"},
                                                                   {"ItemId","b.ITEMID"},
                                                                   {"SkuId","b.SKUID"},
                                                                   {"OUId","d.OUID"}
                                                                  };
                    // The same helper as the other variants, given this mapping table.
                    Sql = _ICommonFunctionFrame.ApplyCriteria(Sql, CriteriaFieldToEntityAttribMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                // Errors go back to the loader for rollback.
                throw e;
            }
            finally
            {
                // Clears the helper reference on exit.
                _ICommonFunctionFrame = null;
            }
        }

        /// <summary>
        ///  The LotPicklistinBatchNumberMappingDTO list is generated , based on given criteria 
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<LotPicklistinBatchNumberMappingDTO> GetLotSelectListForBatchNumber(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, LoginDTO LoginDTO)
        {
            // Unlike the other loaders, this one passes the caller's paging values through to the
            // select.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _IGenericLazyPattern = null;
            try
            {
                // One session carries this single paged select.
                _IGenericLazyPattern = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string NamedPreparedSql = "";
                // Falls back to the login's working OU when the criteria give none.
                int OUId = LoginDTO.WorkOUId;
                // -1 means no item filter; any other value adds an item condition through
                // :replacefields.
                int ItemId = -1;
                // All criteria sections are scanned here, not just the first, and a later match
                // overwrites an earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                        {
                            OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                        {
                            ItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }

                // Nets good quantity per lot detail: stock post type 0 adds and any other type
                // subtracts. HAVING keeps only positive balances. Example: 10 received under type
                // 0 and 4 issued under another type gives 6, so the row is kept; 10 received and
                // 10 issued gives 0, so the row is dropped.
                NamedPreparedSql = "Select  \r\n" +
                "a.LOTID as Id ,a.LOTNUMBER as LotNumber,b.packid as LotPicklistPackId,b.lotdetailid as LotDetailId,a.skuid as SkuId,a.ITEMID as ItemId,\r\n" +
                "sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) as GoodQuantity\r\n" +
                "from TLOT a , TLOTDETAIL b\r\n" +
                "where\r\n" +
                "a.lotid=b.lotid \r\n " +
                " and b.OUID = :ouid \r\n " +
                " :replacefields \r\n " +
                "group by a.LOTID,itemid,skuid,b.packid,b.lotdetailid,a.LOTNUMBER \r\n" +
                "having sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) > 0\r\n";

                // The :replacefields marker must always be substituted, either with an item
                // condition or with an empty string, or the marker text would stay in the SQL.
                if (ItemId != -1)
                {
                    string[] str1 = { "replacefields" };
                    // The item id is an int, so the IN list holds a single integer.
                    object[] str2 = { "and a.ItemId in(" + ItemId.ToString() + ")" };
                    NamedPreparedSql = _ICommonFunctionFrame.ChangedByNamedParam(NamedPreparedSql, str1, str2);

                }
                else
                {
                    string[] str1 = { "replacefields" };
                    // An empty replacement removes the marker when no item filter applies.
                    object[] str2 = { "" };
                    NamedPreparedSql = _ICommonFunctionFrame.ChangedByNamedParam(NamedPreparedSql, str1, str2);
                }

                // :ouid is substituted after :replacefields, in a separate call.
                string[] OUNames = { "ouid" };
                object[] OUValues = { OUId };
                NamedPreparedSql = _ICommonFunctionFrame.ChangedByNamedParam(NamedPreparedSql, OUNames, OUValues);

                //add apply criteria
                NamedPreparedSql = ApplyforBatchMappingLotNumberPicklist(NamedPreparedSql, CriteriaDTO, LoginDTO);
                //add apply usercriteria
                NamedPreparedSql = ApplyforBatchMappingLotNumberPicklist(NamedPreparedSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // FirstNumber and MaxResult go straight to the select call for paging.
                return _IGenericLazyPattern.ExceuteSelectQuery<LotPicklistinBatchNumberMappingDTO>(NamedPreparedSql, LoginDTO, FirstNumber, MaxResult, null);
            }
            catch (Exception _Exception)
            {
                // Rollback runs only if the session exists, then the exception is rethrown.
                if (_IGenericLazyPattern != null)
                    _IGenericLazyPattern.Rollback();
                throw _Exception;
            }
            finally
            {
                // Clears the session reference on every exit.
                _IGenericLazyPattern = null;
            }
        }

        /// <summary>
        /// Used to Filter the Resultset based on Criteria 
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyforBatchMappingLotNumberPicklist(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The mapping targets the TLOT alias a from the picklist query.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            try
            {
                // With null criteria the SQL passes through unchanged.
                if (CriteriaDTO != null)
                {
                    // ItemId here can add a second item condition on top of the one already
                    // injected through :replacefields.
                    string[,] CriteriaFieldToEntityAttribMapping = {
                                                                   {"LotNumber","a.lotnumber"},
                                                                   {"ItemId","a.itemid"},
                                                                   {"SkuId","A.skuid"}
                                                               };
                    // The helper returns the SQL with the mapped filters added.
                    Sql = _ICommonFunctionFrame.ApplyCriteria(Sql, CriteriaFieldToEntityAttribMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                // Errors return to the picklist loader, which rolls back.
                throw e;
            }
            finally
            {
                // Clears the helper reference on exit.
                _ICommonFunctionFrame = null;
            }
        }

        /// <summary>
        /// The ListItemDTO list of production output items is generated, based on given criteria 
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<ListItemDTO> OutputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The helper is created here, though this method only uses the Apply helper below.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _IGenericLazyPattern = null;
            try
            {
                // One session runs the single select.
                _IGenericLazyPattern = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string NamedPreparedSql = "";

                // Lists the items and SKUs on production detail lines whose item has both
                // ISBATCHSTOCK and ISUNIQUEBATCH at 0. There is no DISTINCT, so an item appearing
                // on several production lines is returned once per line.
                NamedPreparedSql = "select a.ITEMID as ItemId,a.ITEMCODE as ItemCode,a.ITEMNAME as ItemName,d.SKUID as SKUId,d.SKUCODE as SKUCode,d.SKUNAME as SKUName \r\n"+
               " from MITEM a,TPRODUCTIONDETAIL b ,TPRODUCTION c,MSKU d \r\n"+
               " where 1=1 and a.ITEMID=b.ITEMID \r\n"+
               " and c.PRODUCTIONID=b.PRODUCTIONID \r\n"+
               " and d.SKUID=b.SKUID \r\n"+
               " and a.ISBATCHSTOCK=0 and a.ISUNIQUEBATCH=0\r\n";

                //add apply criteria
                NamedPreparedSql = ApplyforItemSelectListinBatchMapping(NamedPreparedSql, CriteriaDTO, LoginDTO);
                //add apply usercriteria
                NamedPreparedSql = ApplyforItemSelectListinBatchMapping(NamedPreparedSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Unpaged; every matching row is returned.
                return _IGenericLazyPattern.ExceuteSelectQuery<ListItemDTO>(NamedPreparedSql, LoginDTO, -1, -1, null);
            }
            catch (Exception _Exception)
            {
                // Rollback runs only when the session was created; the exception is then rethrown.
                if (_IGenericLazyPattern != null)
                    _IGenericLazyPattern.Rollback();
                throw _Exception;
            }
            finally
            {
                // Clears the session reference on exit.
                _IGenericLazyPattern = null;
            }
        }


        /// <summary>
        /// The ListItemDTO list of production input items is generated, based on given criteria 
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<ListItemDTO> InputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Mirrors the output item list but reads the input lines of each production.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _IGenericLazyPattern = null;
            try
            {
                // One session runs the single select.
                _IGenericLazyPattern = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string NamedPreparedSql = "";


                // Input items come from TPRODUCTIONITEMS rows linked to production details, with
                // the SKU taken from that input row rather than the detail line. The same
                // non-batch item flags apply, and duplicates are not removed.
                NamedPreparedSql = "select a.ITEMID as ItemId,a.ITEMCODE as ItemCode,a.ITEMNAME as ItemName,e.SKUID as SKUId,e.SKUCODE as SKUCode,e.SKUNAME as SKUName  \r\n" +
               " from MITEM a,TPRODUCTIONDETAIL b ,TPRODUCTION c,TPRODUCTIONITEMS d, \r\n" +
               " MSKU e \r\n" +
               " where 1=1 and a.ITEMID=d.ITEMID \r\n" +
               " and c.PRODUCTIONID=b.PRODUCTIONID \r\n" +
               " and d.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID \r\n" +
               " and e.SKUID=d.SKUID \r\n" +
               " and a.ISBATCHSTOCK=0 and a.ISUNIQUEBATCH=0\r\n";

                //add apply criteria
                NamedPreparedSql = ApplyforItemSelectListinBatchMapping(NamedPreparedSql, CriteriaDTO, LoginDTO);
                //add apply usercriteria
                NamedPreparedSql = ApplyforItemSelectListinBatchMapping(NamedPreparedSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Unpaged select of all matching rows.
                return _IGenericLazyPattern.ExceuteSelectQuery<ListItemDTO>(NamedPreparedSql, LoginDTO, -1, -1, null);
            }
            catch (Exception _Exception)
            {
                // Rolls back an opened session before rethrowing.
                if (_IGenericLazyPattern != null)
                    _IGenericLazyPattern.Rollback();
                throw _Exception;
            }
            finally
            {
                // Clears the session reference on exit.
                _IGenericLazyPattern = null;
            }
        }

        /// <summary>
        /// Used to Filter the Resultset based on Criteria 
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyforItemSelectListinBatchMapping(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Serves both the input and output item lists, which share their alias layout.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            try
            {
                // Null criteria leave the SQL as it is.
                if (CriteriaDTO != null)
                {
                    // ProductionId maps to c.PRODUCTIONID, which is how a caller restricts the
                    // list to one production.
                    string[,] CriteriaFieldToEntityAttribMapping = {
                                                                   {"ProductionId","c.PRODUCTIONID"},
                                                                   {"Code","a.ITEMCODE"},
                                                                   {"Name","a.ITEMNAME"},
                                                               };
                    // The helper returns the SQL with filters for the mapped fields present in the
                    // criteria.
                    Sql = _ICommonFunctionFrame.ApplyCriteria(Sql, CriteriaFieldToEntityAttribMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                // Errors propagate to the calling list loader.
                throw e;
            }
            finally
            {
                // Clears the helper reference on exit.
                _ICommonFunctionFrame = null;
            }
        }


        /// <summary>
        /// Used to Save the BatchNumberMappingDetailDTOs
        /// </summary>
        /// <param name="BatchNumberMappingDetailDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string SaveBatchNumberMapping(List<BatchNumberMappingDetailDTO> BatchNumberMappingDetailDTOs, LoginDTO LoginDTO)
        {
            // Used to substitute the ids into each update statement.
            ICommonFunctionFrameDAL _ICommonFunctionFrame = new CommonFunctionFrameDAL();
            // Declared outside the try so the catch block can roll back any updates already
            // issued.
            IGenericLazyLoadingFrameDAL _IGenericTransaction = null;
            try
            {
                // All updates for every DTO run on this one session and are committed together at
                // the end.
                _IGenericTransaction = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // An empty list skips the loop but still reaches Commit and returns the success
                // text.
                if (BatchNumberMappingDetailDTOs.Count != 0)
                {
                    for (int i = 0; i < BatchNumberMappingDetailDTOs.Count; i++)
                    {
                        // The condition holds exactly when LotId is not -1, so rows whose LotId is
                        // -1 are skipped without any update.
                        if ((BatchNumberMappingDetailDTOs[i].FindInputLotId == -1 && BatchNumberMappingDetailDTOs[i].LotId != -1) || BatchNumberMappingDetailDTOs[i].LotId != -1)
                        {
                            // Marks the lot detail picked by the user as used in the output lot.
                            string MapLotDetails = "UPDATE TLOTDETAIL SET USEDINLOTID=:outputlotid \r\n" +
                                                   " where LOTDETAILID=:selectedlotdetailid\r\n";
                            string[] strr1 = { "outputlotid", "selectedlotdetailid" };
                            // The values pair by position with the names above: output lot id
                            // first, then the selected lot detail id.
                            object[] strr3 = { BatchNumberMappingDetailDTOs[i].OutputLotId, BatchNumberMappingDetailDTOs[i].SelectedLotDetailId };
                            MapLotDetails = _ICommonFunctionFrame.ChangedByNamedParam(MapLotDetails, strr1, strr3);
                            // This runs before the input re-pointing, but both take effect only at
                            // the single Commit below.
                            _IGenericTransaction.ExceuteQuery(MapLotDetails, LoginDTO, null);

                            // Re-points the input lot detail row to the lot chosen for it.
                            MapLotDetails = "UPDATE TLOTDETAIL SET LOTID=:inputlotid\r\n" +
                                             "where LOTDETAILID=:inputlotdetailid\r\n";
                            string[] strr2 = { "inputlotid", "inputlotdetailid" };
                            // LotId is the chosen lot and InputLotDetailId is the row being moved.
                            object[] strr4 = { BatchNumberMappingDetailDTOs[i].LotId, BatchNumberMappingDetailDTOs[i].InputLotDetailId };
                            MapLotDetails = _ICommonFunctionFrame.ChangedByNamedParam(MapLotDetails, strr2, strr4);
                            // A failure here or in any later row sends control to the catch block,
                            // so no partial mapping is committed.
                            _IGenericTransaction.ExceuteQuery(MapLotDetails, LoginDTO, null);
                        }
                    }
                }
                // Commits all updates at once, after every DTO has been processed.
                _IGenericTransaction.Commit();
                // A fixed text is returned on success; the number of rows changed is not reported.
                return "Details Updated";
            }
            catch (Exception e)
            {
                // Rolls back every update issued so far, provided the session was created.
                if (_IGenericTransaction != null)
                    _IGenericTransaction.Rollback();
                // The original exception reaches the caller after rollback.
                throw e;
            }
            finally
            {
                // Both local references are cleared whether the save succeeded or failed.
                _IGenericTransaction = null;
                _ICommonFunctionFrame = null;
            }
        }
    }

}
