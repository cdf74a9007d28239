/*
 * Builds the material-management reports: printable documents and their copies, indent and
 * work-order listings, and registers that each assemble one SQL string from shared column and join
 * fragments. Most register methods start from HeadDetailFrom and swap its trailing " where 1=1"
 * for extra joins and conditions. The result then passes through ApplyRegisterCriteria, which adds
 * the request's criteria and then the user's own, and goes to SelectReport, which returns either
 * one row carrying the row count or the requested page. CriteriaValue reads single criteria fields
 * for the document and update methods. The two update methods run through ExecuteUpdate, which
 * commits or rolls back its own unit of work.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Omu.ValueInjecter;
using TalraVia.DTO.Indent;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MMReports;
using TalraVia.Poco.Reporting;

namespace TalraVia.CustomCode.MMReports
{
    /// <summary>
    /// The printable documents and the registers of IMMReportsDAL: each register is one SQL over
    /// the document tables (head alias mmhead, line alias mmdetail, item, biztransactiontype)
    /// narrowed by the request's and the user's criteria, paged by FirstNumber and MaxResult, or
    /// with Count one row whose NumberOfRecords (or NumberOfReocrds) holds the row count.
    /// </summary>
    public partial class MMReportsDAL : IMMReportsDAL
    {
        #region Shared

        /// <summary>
        /// Criteria field to column of the register queries. Rows on mmdetail and item are used
        /// only where the query has the line.
        /// </summary>
        static readonly string[,] RegisterColumns = {
            {"OUId", "mmhead.OUID"},
            {"PeriodId", "mmhead.PERIODID"},
            {"PeriodFromDate", "mmhead.DOCUMENTDATE"},
            {"PeriodToDate", "mmhead.DOCUMENTDATE"},
            {"DocumentId", "mmhead.DOCUMENTID"},
            {"DocumentNumber", "mmhead.DOCUMENTNUMBER"},
            {"BIZTransactionTypeId", "mmhead.BIZTRANSACTIONTYPEID"},
            {"BIZTransactionClassId", "biztransactiontype.BIZTRANSACTIONCLASSID"},
            {"BIZTransactionSubClassId", "biztransactiontype.BIZTRANSACTIONSUBCLASSID"},
            {"PartyId", "mmhead.PARTYID"},
            {"PartyBranchId", "mmhead.PARTYBRANCHID"},
            {"StoreId", "mmhead.STOREID"},
            {"InchargeId", "mmhead.INCHARGEID"},
            {"Status", "mmhead.STATUS"},
            {"ItemId", "mmdetail.ITEMID"},
            {"SKUId", "mmdetail.SKUID"},
            {"ItemGroupId", "item.ITEMGROUPID"},
            {"ItemCategoryId", "item.CATEGORYID"},
        };

        /// <summary>
        /// Applies the request's and then the user's own criteria to a register query; WithDetail
        /// says whether the query has the mmdetail and item aliases. With Alias every column is
        /// read from that one alias (a view holding head, line and item columns).
        /// </summary>
        private string ApplyRegisterCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool WithDetail = true, string Alias = null)
        {
            // A new helper is made on each call; it holds no state shared with other calls.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Picks the RegisterColumns rows to keep. With WithDetail false, the rows on mmdetail.
            // and item. are dropped: of the 18 rows, ItemId, SKUId, ItemGroupId and ItemCategoryId
            // go and 14 stay. The biztransactiontype rows always stay, so even a head-only query
            // must join biztransactiontype under that alias.
            List<int> Rows = Enumerable.Range(0, RegisterColumns.GetLength(0)).Where(r => WithDetail || !(RegisterColumns[r, 1].StartsWith("mmdetail.") || RegisterColumns[r, 1].StartsWith("item."))).ToList();
            // ApplyCriteria takes a two-column string[,] map, so the kept rows are copied into a
            // fresh array of exactly that many rows.
            string[,] Columns = new string[Rows.Count, 2];
            for (int i = 0; i < Rows.Count; i++)
            {
                Columns[i, 0] = RegisterColumns[Rows[i], 0];
                // With an Alias, only the text from the first dot onward is kept. For example
                // "item.CATEGORYID" with Alias "mmhead" becomes "mmhead.CATEGORYID", and
                // "biztransactiontype.BIZTRANSACTIONCLASSID" becomes
                // "mmhead.BIZTRANSACTIONCLASSID". The aliased source must therefore expose every
                // kept column under that bare name.
                Columns[i, 1] = Alias == null ? RegisterColumns[Rows[i], 1] : Alias + RegisterColumns[Rows[i], 1].Substring(RegisterColumns[Rows[i], 1].IndexOf('.'));
            }
            // The request's criteria are applied first. The user's own criteria are then applied
            // to the already narrowed SQL with the same column map, so both sets of conditions end
            // up in the one query.
            Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Columns, CriteriaDTO, LoginDTO);
            return CommonFunctionFrameDAL.ApplyCriteria(Sql, Columns, LoginDTO.UserCriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Runs a register query: with Count one row whose count SetCount fills, else the page of
        /// rows in the given order (GroupBy, when given, goes before the order).
        /// </summary>
        private List<T> SelectReport<T>(string Sql, string GroupBy, string OrderBy, int FirstNumber, int MaxResult, LoginDTO LoginDTO, bool Count, Action<T, long> SetCount) where T : new()
        {
            // One data-access object per call; its connection is closed in the finally block on
            // every path, the count path included.
            IGenericLazyLoadingFrameDAL GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                // Grouping is appended before the split, so both the count and the page see it. An
                // empty GroupBy adds nothing.
                Sql += GroupBy == "" ? "" : "\r\n group by " + GroupBy;
                // Count mode returns a single row in which only the field written by SetCount
                // carries data. Callers that never pass Count true may pass null for SetCount,
                // because it is called only on this branch.
                if (Count)
                {
                    T Row = new T();
                    // Without grouping, the query goes to TotalCountSql as it is. With grouping,
                    // it is wrapped as select count(*) from (...) counted, so the number handed
                    // over counts grouped rows. For example, 7 lines in 3 groups give a count of
                    // 3.
                    SetCount(Row, GenericDal.TotalCountSql(GroupBy == "" ? Sql : "select count(*) from (" + Sql + ") counted", LoginDTO));
                    return new List<T> { Row };
                }
                // The order clause is added only for the page path, after any group by.
                // FirstNumber and MaxResult go through unchanged; the callers that want every row
                // pass -1 for both.
                return GenericDal.ExceuteSelectQuery<T>(Sql + (OrderBy == "" ? "" : "\r\n order by " + OrderBy), LoginDTO, FirstNumber, MaxResult, null);
            }
            catch (Exception)
            {
                // Rethrows with the original stack; the finally block still closes the connection.
                throw;
            }
            finally
            {
                GenericDal.CloseConnection();
            }
        }

        /// <summary>The criteria value of the field (case ignored), or the default where absent.</summary>
        private static string CriteriaValue(CriteriaDTO CriteriaDTO, string FieldName, string Default = "")
        {
            // Searches every section's attribute list, skipping null sections, lists and
            // attributes. The first attribute whose FieldName matches, ignoring case, wins, even
            // if a later section repeats the field.
            AttributesCriteriaDTO Attribute = CriteriaDTO == null || CriteriaDTO.SectionCriteriaList == null ? null
                : CriteriaDTO.SectionCriteriaList.Where(s => s != null && s.AttributesCriteriaList != null).SelectMany(s => s.AttributesCriteriaList)
                    .FirstOrDefault(a => a != null && string.Equals(a.FieldName, FieldName, StringComparison.OrdinalIgnoreCase));
            // A matching attribute with a null FieldValue is treated as absent. For example, a
            // missing "FromDocumentId" returns the default "-1", which callers turn into -1 with
            // Convert.ToInt32.
            return Attribute == null || Attribute.FieldValue == null ? Default : Convert.ToString(Attribute.FieldValue);
        }

        /// <summary>Line columns shared by the head-with-detail registers.</summary>
        const string HeadDetailColumns = @"mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber,
 mmhead.REFERENCEDATE as ReferenceDate, mmhead.REFERENCENUMBER as ReferenceNumber, mmhead.PARTYID as PartyId,
 party.PARTYCODE as AccountCode, party.PARTYNAME as AccountName, mmhead.PARTYBRANCHID as PartyBranchId, mmhead.STOREID as StoreId,
 store.STORECODE as StoreCode, store.STORENAME as StoreName, mmhead.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
 biztransactiontype.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode, biztransactiontype.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName,
 biztransactiontype.BIZTRANSACTIONCLASSID as BIZTransactionClassId, mmdetail.DOCUMENTDETAILID as DocumentDetailId, mmdetail.SLNO as SlNo,
 mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, mmdetail.SKUID as SKUId,
 mmdetail.GOODQUANTITY as GoodQuantity, mmdetail.REJECTEDQUANTITY as RejectedQuantity, mmdetail.REWORKQUANTITY as ReworkQuantity,
 mmdetail.OTHERQUANTITY as OtherQuantity, mmdetail.BALANCEQUANTITY as BalanceQuantity, mmdetail.RATE as Rate, mmdetail.RATEFC as RateFC,
 mmdetail.ITEMBASICVALUE as ItemBasicValue, mmdetail.ITEMNETVALUE as ItemNetValue, mmdetail.ITEMNETCOST as ItemNetCost,
 mmdetail.ITEMPOSTEDCOST as ItemPostedCost, mmdetail.ITEMREALISATIONVALUE as ItemRealisationValue, mmdetail.ITEMCOSTVALUE as ItemCostValue";

        /// <summary>Head, line, item, party, store and transaction-type tables of the registers.</summary>
        const string HeadDetailFrom = @"
 from TMMHEAD mmhead
 inner join TMMDETAIL mmdetail on (mmhead.DOCUMENTID = mmdetail.DOCUMENTID)
 inner join MITEM item on (mmdetail.ITEMID = item.ITEMID)
 inner join MBIZTRANSACTIONTYPE biztransactiontype on (mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID)
 left outer join MPARTY party on (mmhead.PARTYID = party.PARTYID)
 left outer join MSTORE store on (mmhead.STOREID = store.STOREID)
 where 1=1";

        /// <summary>
        /// Pending quantity of a line: what is still open of it in TPENDINGALLOCATION (allocation
        /// nature 1 is the open side).
        /// </summary>
        const string PendingJoin = @"
 inner join TPENDINGALLOCATION tpa on (tpa.OBJECTHEADERID = mmdetail.DOCUMENTID and tpa.OBJECTID = mmdetail.DOCUMENTDETAILID and tpa.ALLOCATIONNATURE = 1 and tpa.PENDINGQUANTITY <> 0)";
        #endregion

        #region Documents

        /// <summary>
        /// The printable documents the criteria pick (FromDocumentId/ToDocumentId,
        /// FromDocumentNumber/ToDocumentNumber and the usual filters) as JSON of MMHeadReport rows:
        /// the head's own fields by name plus its id, number and dates. With Count the number of
        /// documents; IsWithAnex keeps only documents with a voucher.
        /// </summary>
        public string GetMMDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false, bool IsWithAnex = false)
        {
            // The helper serves only the JSON serialisation at the end.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The document range arrives as text. Numbers and ids default to "" and -1, and
                // IsWithPrescription defaults to 0. A non-numeric id or prescription value makes
                // Convert.ToInt32 throw FormatException before any query runs.
                List<MMDocumentHeadDTO> Heads = GetStreamLinedMMDocuments(CriteriaDTO, LoginDTO, IsWithAnex,
                    CriteriaValue(CriteriaDTO, "FromDocumentNumber"), CriteriaValue(CriteriaDTO, "ToDocumentNumber"),
                    Convert.ToInt32(CriteriaValue(CriteriaDTO, "FromDocumentId", "-1")), Convert.ToInt32(CriteriaValue(CriteriaDTO, "ToDocumentId", "-1")),
                    Convert.ToInt32(CriteriaValue(CriteriaDTO, "IsWithPrescription", "0")));
                // The count is taken over every head returned, before any paging.
                if (Count)
                {
                    return Heads.Count.ToString();
                }
                // Paging is done in memory on the full list, and a negative FirstNumber is treated
                // as 0. For example, FirstNumber 20 with MaxResult 10 yields the 21st to 30th
                // heads; MaxResult 0 or below yields everything from FirstNumber on.
                IEnumerable<MMDocumentHeadDTO> Page = Heads.Skip(Math.Max(FirstNumber, 0));
                List<MMHeadReport> Reports = (MaxResult > 0 ? Page.Take(MaxResult) : Page).Select(Head =>
                {
                    // InjectFrom fills the report from same-named properties of the head. The
                    // MMHead-prefixed fields have different names, so each is set by hand on the
                    // lines below.
                    MMHeadReport Report = (MMHeadReport)new MMHeadReport().InjectFrom(Head);
                    Report.Id = Head.MMHeadId;
                    Report.DocumentNumber = Head.MMHeadNumber;
                    Report.DocumentDate = Head.MMHeadDate;
                    Report.ReferenceNumber = Head.MMHeadReferenceNumber;
                    Report.ReferenceDate = Head.MMHeadReferenceDate;
                    Report.PeriodId = Head.MMHeadPeriodId;
                    return Report;
                }).ToList();
                // The page is returned as serialised text, not as objects.
                return CommonFunctionFrameDAL.SerializeJson<List<MMHeadReport>>(Reports);
            }
            catch (Exception)
            {
                // Rethrows unchanged.
                throw;
            }
        }

        /// <summary>
        /// The lens invoices the criteria pick, with their annexure (voucher) and prescriptions, as
        /// JSON of the full document rows (heads with lines, charges and tax summaries).
        /// </summary>
        public string GetInvoiceWithAnnexurePrintingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Passes true in the third argument and 0 as the last, and reads the same range fields
            // as GetMMDocument. There is no count mode, and any exception leaves the method as it
            // is.
            List<MMDocumentHeadDTO> Heads = GetMMDocuments(CriteriaDTO, LoginDTO, true,
                CriteriaValue(CriteriaDTO, "FromDocumentNumber"), CriteriaValue(CriteriaDTO, "ToDocumentNumber"),
                Convert.ToInt32(CriteriaValue(CriteriaDTO, "FromDocumentId", "-1")), Convert.ToInt32(CriteriaValue(CriteriaDTO, "ToDocumentId", "-1")), 0);
            // Same in-memory paging as GetMMDocument: a negative FirstNumber counts as 0, and
            // MaxResult 0 or below takes the rest.
            IEnumerable<MMDocumentHeadDTO> Page = Heads.Skip(Math.Max(FirstNumber, 0));
            return CommonFunctionFrameDAL.SerializeJson<List<MMDocumentHeadDTO>>((MaxResult > 0 ? Page.Take(MaxResult) : Page).ToList());
        }

        /// <summary>One printed copy: every property of the document plus the copy's number, name and type.</summary>
        private static object DocumentCopy(MMHeadReport Head, byte CopyNumber, string CopyName, string CopyType)
        {
            // An ExpandoObject used through IDictionary lets properties be added by name at run
            // time, so each copy carries the document's fields plus the copy fields in one flat
            // object.
            IDictionary<string, object> Copy = new ExpandoObject();
            // Only readable properties without index parameters are taken. GetValue with a null
            // index list would throw on an indexer.
            foreach (PropertyInfo Property in typeof(MMHeadReport).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                // Values are read as they are, so reference-type properties of every copy point to
                // the same objects as the source document.
                Copy[Property.Name] = Property.GetValue(Head, null);
            }
            // The copy fields are written after the document's properties, so they overwrite any
            // property of the same name.
            Copy["CopyNumber"] = CopyNumber;
            Copy["CopyName"] = CopyName;
            Copy["CopyType"] = CopyType;
            return Copy;
        }

        /// <summary>
        /// Each document once for each named copy, in copy-number order. With IsOriginal 0 the
        /// original (copy number 1) is left out, as for a reprint.
        /// </summary>
        public List<object> AddCopyDetails(List<MMHeadReport> target, List<DocCopyNameTypeDTO> DocCopyNameTypeDTOs, int IsOriginal, LoginDTO LoginDTO)
        {
            // For each document, the copy list is filtered and sorted afresh, so the output keeps
            // documents in input order with each document's copies together. Example: copies 1, 2
            // and 3 with IsOriginal 0 for documents A and B give A2, A3, B2, B3. Any non-zero
            // IsOriginal keeps copy 1, and an empty copy list yields an empty result.
            return target.SelectMany(Head => DocCopyNameTypeDTOs.Where(c => IsOriginal != 0 || c.CopyNumber != 1).OrderBy(c => c.CopyNumber)
                .Select(c => DocumentCopy(Head, c.CopyNumber, c.CopyName, c.CopyType))).ToList();
        }

        /// <summary>Each document once for each of the default copies: original, company, bank and supplier.</summary>
        public List<object> DefaultAddCopyDetails(List<MMHeadReport> target, LoginDTO LoginDTO)
        {
            // The array order fixes the copy numbers 1 to 4.
            string[] CopyNames = { "OriginalCopy", "CompanyCopy", "BankCopy", "SupplierCopy" };
            // The index i becomes CopyNumber i+1, and the name serves as both CopyName and
            // CopyType. Each document yields four objects, the first being copy 1, "OriginalCopy".
            return target.SelectMany(Head => CopyNames.Select((Name, i) => DocumentCopy(Head, (byte)(i + 1), Name, Name))).ToList();
        }

        /// <summary>
        /// Merges the head-level and line-level charge rows of each document into one row per
        /// charge element (values summed, detail id -1), as JSON.
        /// </summary>
        public string MakeHeadAndDetailChargeInOne(List<MMHeadWithDetailAndChargesDTO> Object, LoginDTO LoginDTO)
        {
            // The helper serves only the JSON serialisation of the merged rows.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Rows are grouped by document and charge element; groups come out in the order their
            // first row appears in the input.
            List<MMHeadWithDetailAndChargesDTO> Merged = Object.GroupBy(r => new { r.DocumentId, r.ChargeElementId }).Select(g =>
            {
                // All non-summed fields of the merged row come from the group's first row.
                MMHeadWithDetailAndChargesDTO Row = (MMHeadWithDetailAndChargesDTO)new MMHeadWithDetailAndChargesDTO().InjectFrom(g.First());
                // -1 as the detail id marks the merged row as not belonging to any one line.
                Row.MMChargesDocumentDetailId = -1;
                // The four value columns are summed over the group. Example: rows for one element
                // of 10, 5 and 7 become one row with CalculatedValue 22.
                Row.CalculatedValue = g.Sum(r => r.CalculatedValue);
                Row.FCCalculatedValue = g.Sum(r => r.FCCalculatedValue);
                Row.AmountPlus = g.Sum(r => r.AmountPlus);
                Row.AmountMinus = g.Sum(r => r.AmountMinus);
                return Row;
            }).ToList();
            return CommonFunctionFrameDAL.SerializeJson<List<MMHeadWithDetailAndChargesDTO>>(Merged);
        }
        #endregion

        #region Indent documents

        /// <summary>
        /// Id and IndentId both carry INDENTID. The aliases indent and biztransactiontype match the
        /// column map in GetDocumentIndents. The inner joins drop indents whose transaction type or
        /// organisation unit row is missing, while the left joins keep indents without a process,
        /// party branch or work centre.
        /// </summary>
        const string IndentHeadSql = @"select indent.INDENTID as IndentId, indent.INDENTID as Id, indent.BIZTRANSACTIONTYPEID as BizTransactionTypeId,
 biztransactiontype.BIZTRANSACTIONTYPECODE as BizTransactionTypeCode, biztransactiontype.BIZTRANSACTIONTYPENAME as BizTransactionTypeName,
 biztransactiontype.BIZTRANSACTIONCLASSID as BizTransactionClassId, indent.OUID as OUId, ou.ORGANIZATIONUNITCODE as OUCode,
 ou.ORGANIZATIONUNITNAME as OUName, indent.PERIODID as PeriodId, indent.INDENTDATE as IndentDate, indent.INDENTNUMBER as IndentNumber,
 indent.REFERENCEDATE as ReferenceDate, indent.REFERENCENUMBER as ReferenceNumber, indent.NATURE as Nature, indent.INDENTTYPE as IndentType,
 indent.PROCESSID as ProcessId, process.PROCESSCODE as ProcessCode, process.PROCESSNAME as ProcessName, indent.PARTYBRANCHID as PartyBranchId,
 partybranch.PARTYBRANCHCODE as PartyBranchCode, partybranch.PARTYBRANCHNAME as PartyBranchName, indent.WORKCENTERID as WorkCenterId,
 workcenter.WORKCENTERCODE as WorkCenterCode, workcenter.WORKCENTERNAME as WorkCenterName
 from TINDENT indent
 inner join MBIZTRANSACTIONTYPE biztransactiontype on (indent.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID)
 inner join MORGANIZATIONUNIT ou on (indent.OUID = ou.OUID)
 left outer join MPROCESS process on (indent.PROCESSID = process.PROCESSID)
 left outer join MPARTYBRANCH partybranch on (indent.PARTYBRANCHID = partybranch.PARTYBRANCHID)
 left outer join MWORKCENTER workcenter on (indent.WORKCENTERID = workcenter.WORKCENTERID)
 where 1=1";

        /// <summary>
        /// :documentids is filled by GetDocumentRows with the comma-joined ids of the fetched
        /// heads. Ordering by indent and serial number lets each head's lines keep serial order
        /// after the per-head FindAll.
        /// </summary>
        const string IndentDetailSql = @"select d.INDENTDETAILID as IndentDetailId, d.INDENTDETAILID as Id, d.INDENTID as IndentId, d.SLNO as SlNo,
 d.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, d.PLANNEDQUANTITY as PlannedQuantity, d.RATE as Rate, d.PRIORITY as Priority
 from TINDENTDETAIL d left outer join MSKU sku on (d.SKUID = sku.SKUID)
 where d.INDENTID in (:documentids)
 order by d.INDENTID, d.SLNO";

        /// <summary>
        /// The indents the criteria pick (aliases indent, biztransactiontype), each with its lines
        /// in IndentDetailArray.
        /// </summary>
        private List<DocumentIndentDTO> GetDocumentIndents(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The helper serves only the two ApplyCriteria calls.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string[,] Columns = {
                {"IndentId", "indent.INDENTID"}, {"DocumentId", "indent.INDENTID"}, {"FromDocumentId", "indent.INDENTID"}, {"ToDocumentId", "indent.INDENTID"},
                {"IndentNumber", "indent.INDENTNUMBER"}, {"FromDocumentNumber", "indent.INDENTNUMBER"}, {"ToDocumentNumber", "indent.INDENTNUMBER"},
                {"PeriodFromDate", "indent.INDENTDATE"}, {"PeriodToDate", "indent.INDENTDATE"}, {"OUId", "indent.OUID"},
                {"BIZTransactionTypeId", "indent.BIZTRANSACTIONTYPEID"}, {"BIZTransactionClassId", "biztransactiontype.BIZTRANSACTIONCLASSID"},
                {"PartyBranchId", "indent.PARTYBRANCHID"}, {"ProcessId", "indent.PROCESSID"}, {"Status", "indent.STATUS"},
            };
            // Request criteria first, then the user's own, as in ApplyRegisterCriteria but with
            // the indent map.
            string Sql = CommonFunctionFrameDAL.ApplyCriteria(IndentHeadSql, Columns, CriteriaDTO, LoginDTO);
            Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Columns, LoginDTO.UserCriteriaDTO, LoginDTO);
            // Never in count mode, so SetCount is null. Heads are paged in the database by
            // FirstNumber and MaxResult and ordered by date and number.
            List<DocumentIndentDTO> Heads = SelectReport<DocumentIndentDTO>(Sql, "", "indent.INDENTDATE, indent.INDENTNUMBER", FirstNumber, MaxResult, LoginDTO, false, null);
            // The lines of all fetched heads come back in one query, not one query per head.
            List<DocumentIndentDetailDTO> Details = GetDocumentRows<DocumentIndentDetailDTO>(IndentDetailSql, string.Join(",", Heads.Select(h => h.IndentId)), LoginDTO);
            // FindAll keeps the lines' query order. A head without lines gets an empty list, not
            // null.
            Heads.ForEach(Head => Head.IndentDetailArray = Details.FindAll(d => d.IndentId == Head.IndentId));
            return Heads;
        }

        /// <summary>The indents the criteria pick as IndentReport rows (see IndentReports); NotFoundException where none.</summary>
        public IList<IndentReport> GetIndentDocumentWithoutSerialization(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false)
        {
            // -1 for both paging values asks for every indent the criteria pick.
            List<DocumentIndentDTO> Indents = GetDocumentIndents(-1, -1, CriteriaDTO, LoginDTO);
            // No indents means NotFoundException here, while GetIndentDocument returns an empty
            // list in that case.
            if (Indents.Count == 0)
            {
                throw new NotFoundException(ExceptionMessages.UNID0068);
            }
            return IndentReports(Indents);
        }

        /// <summary>The page of indent documents as JSON of IndentReport rows, or with Count their number.</summary>
        public string GetIndentDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // In count mode every indent is fetched, lines included, and counted in memory;
            // otherwise only the page is fetched.
            List<DocumentIndentDTO> Indents = GetDocumentIndents(Count ? -1 : FirstNumber, Count ? -1 : MaxResult, CriteriaDTO, LoginDTO);
            // IndentReports turns the flat rows into report objects before serialisation.
            return Count ? Indents.Count.ToString() : CommonFunctionFrameDAL.SerializeJson<List<IndentReport>>(IndentReports(Indents));
        }

        /// <summary>The page of indent documents as JSON of the flat document rows with their lines (no report objects).</summary>
        public string GetNewIndentDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Same fetch as GetIndentDocument, but the flat DTOs are serialised directly.
            List<DocumentIndentDTO> Indents = GetDocumentIndents(Count ? -1 : FirstNumber, Count ? -1 : MaxResult, CriteriaDTO, LoginDTO);
            return Count ? Indents.Count.ToString() : CommonFunctionFrameDAL.SerializeJson<List<DocumentIndentDTO>>(Indents);
        }

        /// <summary>The indent heads the criteria pick as JSON of IndentHeadRegister rows.</summary>
        public string GetIndentHeadRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Every indent the criteria pick, unpaged, copied field by field by name into the
            // register row.
            List<IndentHeadRegister> Rows = GetDocumentIndents(-1, -1, CriteriaDTO, LoginDTO).Select(h => (IndentHeadRegister)new IndentHeadRegister().InjectFrom(h)).ToList();
            return CommonFunctionFrameDAL.SerializeJson<List<IndentHeadRegister>>(Rows);
        }

        /// <summary>The indents the criteria pick with their lines, as JSON of IndentWithDetailRegister rows.</summary>
        public string GetIndentWithDetailRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            List<IndentWithDetailRegister> Rows = GetDocumentIndents(-1, -1, CriteriaDTO, LoginDTO).Select(h =>
            {
                // The head fields are copied by name.
                IndentWithDetailRegister Row = (IndentWithDetailRegister)new IndentWithDetailRegister().InjectFrom(h);
                // Each line is converted into the register's own line type and assigned
                // explicitly.
                Row.IndentDetailArray = h.IndentDetailArray.Select(d => (IndentDetailWithDetailRegister)new IndentDetailWithDetailRegister().InjectFrom(d)).ToList();
                return Row;
            }).ToList();
            return CommonFunctionFrameDAL.SerializeJson<List<IndentWithDetailRegister>>(Rows);
        }
        #endregion

        #region Registers

        /// <summary>The document heads the criteria pick, as JSON of MMHeadRegisterReport rows, or with Count their number.</summary>
        public string GetMMHeadRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // A head-only query. biztransactiontype is still joined because ApplyRegisterCriteria
            // keeps the class and subclass criteria columns even without detail.
            string Sql = @"select mmhead.DOCUMENTID as Id, mmhead.PERIODID as PeriodId, mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber,
 mmhead.REFERENCENUMBER as ReferenceNumber, mmhead.REFERENCEDATE as ReferenceDate, mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,
 mmhead.PARTYREFERENCEDATE as PartyReferenceDate, mmhead.TOTALQUANTITY as TotalQuantity, mmhead.TOTALITEMBASICVALUE as TotalItemBasicValue,
 mmhead.TOTALNETVALUE as TotalNetValue, mmhead.BILLVALUE as BillValue, mmhead.ROUNDOFF as RoundOff, mmhead.CURRENCYCONVERSION as CurrencyConversion,
 mmhead.TOTALNETVALUEFC as TotalNetValueFC
 from TMMHEAD mmhead
 inner join MBIZTRANSACTIONTYPE biztransactiontype on (mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID)
 where 1=1";
            // false drops the item and line criteria, since this query has no mmdetail or item
            // alias.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO, false);
            if (Count)
            {
                // In count mode SelectReport always returns one row, so [0] exists. The count
                // travels in MMHeadRegisterSummaryDTO.NumberOfRecords.
                return SelectReport<MMHeadRegisterSummaryDTO>(Sql, "", "", -1, -1, LoginDTO, true, (r, n) => r.NumberOfRecords = n)[0].NumberOfRecords.ToString();
            }
            // The page is ordered by date and number.
            return CommonFunctionFrameDAL.SerializeJson<List<MMHeadRegisterReport>>(SelectReport<MMHeadRegisterReport>(Sql, "", "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER", FirstNumber, MaxResult, LoginDTO, false, null));
        }

        /// <summary>
        /// Document lines with their heads; Type orders them by transaction class (0), party (1)
        /// or item then party (2).
        /// </summary>
        public List<HeadWithDetailRegisterDTO> GetMMHeadRegisterWithDetail(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false, bool Count = false)
        {
            // The full head-with-line query; WithDetail stays true so item and SKU criteria apply.
            string Sql = ApplyRegisterCriteria("select " + HeadDetailColumns + HeadDetailFrom, CriteriaDTO, LoginDTO);
            // Type 1 orders by party, Type 2 by item then party, and any other value by
            // transaction class. Example: Type 2 gives item code, party code, date, number.
            string OrderBy = Type == 1 ? "party.PARTYCODE, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER" : Type == 2 ? "item.ITEMCODE, party.PARTYCODE, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER"
                : "biztransactiontype.BIZTRANSACTIONCLASSID, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER";
            // The serial number is appended so that each document's lines keep their order. The
            // count is written to both NumberOfRecords and NumberOfReocrds.
            return SelectReport<HeadWithDetailRegisterDTO>(Sql, "", OrderBy + ", mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => { r.NumberOfRecords = n; r.NumberOfReocrds = n; });
        }

        /// <summary>
        /// As GetMMHeadRegisterWithDetail, read from the materialised view MV_MMREGISTER that holds
        /// the same head-with-line rows.
        /// </summary>
        public List<HeadWithDetailRegisterDTO> GetRegisterDetailNewUsingMV_MMRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false, bool Count = false)
        {
            // Every column is read from the view under the alias mmhead. With Alias set, criteria
            // such as ItemGroupId are rewritten to mmhead.ITEMGROUPID. mmhead.* means the DTO is
            // filled from the view's own column names.
            string Sql = ApplyRegisterCriteria("select mmhead.* from MV_MMREGISTER mmhead where 1=1", CriteriaDTO, LoginDTO, true, "mmhead");
            // The view's ACCOUNTCODE and ITEMCODE take the place of party.PARTYCODE and
            // item.ITEMCODE. Unlike the table version, no serial number is appended.
            string OrderBy = Type == 1 ? "mmhead.ACCOUNTCODE, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER" : Type == 2 ? "mmhead.ITEMCODE, mmhead.ACCOUNTCODE, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER"
                : "mmhead.BIZTRANSACTIONCLASSID, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER";
            return SelectReport<HeadWithDetailRegisterDTO>(Sql, "", OrderBy, FirstNumber, MaxResult, LoginDTO, Count, (r, n) => { r.NumberOfRecords = n; r.NumberOfReocrds = n; });
        }

        /// <summary>Document lines with one row per delivery schedule of the line; Type orders as in GetMMHeadRegisterWithDetail.</summary>
        public List<MMHeadWithDetailRegisterWithScheduleDTO> GetMMHeadRegisterDetailWithSchedule(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false, bool Count = false)
        {
            // The schedule table is spliced in as a left join before the where clause. A line
            // without schedules therefore appears once with null schedule columns, and a line with
            // three schedules appears three times. DaysOverdue is today minus the schedule date,
            // positive once the date has passed and negative before it.
            string Sql = "select " + HeadDetailColumns + @", sch.SCHEDULEDATE as ScheduleDate, sch.SCHEDULEQUANTITY as ScheduleQuantity,
 (CURRENT_DATE - CAST(sch.SCHEDULEDATE as DATE)) as DaysOverdue" + HeadDetailFrom.Replace(" where 1=1", " left outer join TMMSCHEDULE sch on (sch.DOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID)\r\n where 1=1");
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Type 1 orders by party then date, Type 2 by item then date, and any other value by
            // date and number; this register has no transaction-class ordering.
            string OrderBy = Type == 1 ? "party.PARTYCODE, mmhead.DOCUMENTDATE" : Type == 2 ? "item.ITEMCODE, mmhead.DOCUMENTDATE" : "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER";
            // Within a line, rows follow the schedule date. Only NumberOfReocrds receives the
            // count.
            return SelectReport<MMHeadWithDetailRegisterWithScheduleDTO>(Sql, "", OrderBy + ", mmdetail.SLNO, sch.SCHEDULEDATE", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfReocrds = n);
        }

        /// <summary>Document lines each with the charges of its document (head) and of itself (line).</summary>
        public List<MMHeadWithDetailAndChargesDTO> GetMMHeadWithDetailAndChargesRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Charge rows whose detail id is -1 or -2 match every line of their document, so each
            // such row repeats once per line alongside the line's own charge rows. Example: two
            // lines, one -1 row and one charge per line give four rows. The joins are inner, so a
            // line with no matching charge row is left out.
            string Sql = "select " + HeadDetailColumns + @", mmhead.TOTALNETVALUE as TotalNetValue, charges.DOCUMENTID as MMChargesDocumentId,
 charges.DOCUMENTDETAILID as MMChargesDocumentDetailId, charges.DOCUMENTCHARGESID as MMChargesDocumentChargesId, charges.SLNO as MMChargesSlNo,
 charges.CHARGEDETAILID as ChargeDetailId, chargedetail.CHARGEID as ChargeId, chargedetail.CHARGEELEMENTID as ChargeElementId,
 chargeelement.CHARGEELEMENTCODE as ChargeElementCode, chargeelement.CHARGEELEMENTNAME as ChargeElementName, chargedetail.CHARGENATURE as ChargeNature,
 charges.INPUTVALUE as InputValue, charges.CALCULATEDVALUE as CalculatedValue, charges.AMOUNTPLUS as AmountPlus, charges.AMOUNTMINUS as AmountMinus,
 charges.FCCALCULATEDVALUE as FCCalculatedValue" + HeadDetailFrom.Replace(" where 1=1", @" inner join TMMCHARGES charges on (charges.DOCUMENTID = mmhead.DOCUMENTID and charges.DOCUMENTDETAILID in (mmdetail.DOCUMENTDETAILID, -1, -2))
 inner join MCHARGEDETAIL chargedetail on (charges.CHARGEDETAILID = chargedetail.CHARGEDETAILID)
 left outer join MCHARGEELEMENT chargeelement on (chargedetail.CHARGEELEMENTID = chargeelement.CHARGEELEMENTID)
 where 1=1");
            // Item and line criteria apply, since the query has mmdetail and item.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Rows run by document, then line, then charge serial.
            return SelectReport<MMHeadWithDetailAndChargesDTO>(Sql, "", "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER, mmdetail.SLNO, charges.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => { r.NumberOfRecords = n; r.NumberOfReocrds = n; });
        }

        /// <summary>
        /// Document lines still open (pending quantity in TPENDINGALLOCATION) with their pending
        /// value; Type orders by document (0), party (1) or item (2).
        /// </summary>
        public List<MMPendingRegisterValueReportDTO> GetMMPendingRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The inner PendingJoin keeps only lines with a non-zero open quantity, one row per
            // matching allocation row. PendingItemRealisationValue scales the line's realisation
            // value by pending over good quantity: pending 4 of 10 good with realisation 1000
            // gives 400. A zero good quantity divides by 1 instead, so pending 4 with realisation
            // 50 gives 200.
            string Sql = "select " + HeadDetailColumns + @", tpa.PENDINGQUANTITY as TotalPending, mmdetail.GOODQUANTITY as TotalOrderQuantity,
 tpa.PENDINGQUANTITY * mmdetail.RATE as TotalPendingValue, tpa.PENDINGQUANTITY * mmdetail.ITEMREALISATIONVALUE / case when mmdetail.GOODQUANTITY = 0 then 1 else mmdetail.GOODQUANTITY end as PendingItemRealisationValue,
 mmhead.AMENDMENTSLNO as AmendmentSlNo" + HeadDetailFrom.Replace(" where 1=1", PendingJoin + "\r\n where 1=1");
            // Criteria go after the pending join's where clause, on the same aliases.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Type 1 party then date, Type 2 item then date, else date and number.
            string OrderBy = Type == 1 ? "party.PARTYCODE, mmhead.DOCUMENTDATE" : Type == 2 ? "item.ITEMCODE, mmhead.DOCUMENTDATE" : "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER";
            // Only NumberOfRecords receives the count.
            return SelectReport<MMPendingRegisterValueReportDTO>(Sql, "", OrderBy + ", mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>As GetMMPendingRegister, one row per line without schedules.</summary>
        public List<MMPendingRegisterReportQueryWithOutScheduleDTO> GetMMPendingRegisterWithoutSchedule(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same pending join and open-line rule as GetMMPendingRegister. The pending quantity
            // is named PendingBalanceQuantity, and the head's advance and bill value are added.
            string Sql = "select " + HeadDetailColumns + @", tpa.PENDINGQUANTITY as PendingBalanceQuantity, mmhead.AMENDMENTSLNO as AmendmentSlNo,
 mmhead.ADVANCEAMOUNT as AdvanceAmount, mmhead.BILLVALUE as BillValue" + HeadDetailFrom.Replace(" where 1=1", PendingJoin + "\r\n where 1=1");
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            string OrderBy = Type == 1 ? "party.PARTYCODE, mmhead.DOCUMENTDATE" : Type == 2 ? "item.ITEMCODE, mmhead.DOCUMENTDATE" : "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER";
            // Same ordering rule and count field as GetMMPendingRegister.
            return SelectReport<MMPendingRegisterReportQueryWithOutScheduleDTO>(Sql, "", OrderBy + ", mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>Documents with at least one open line, one row per document with its pending quantity.</summary>
        public List<MMHeadPendingRegisterReportQueryDTO> GetMMHeadPendingRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Every head column outside an aggregate appears in the group by passed below. Codes
            // and names use max() because they are fixed within one document. PendingQuantity sums
            // the open quantity over the document's open lines.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.BIZTRANSACTIONTYPEID as BIZTransactionTypeId, max(biztransactiontype.BIZTRANSACTIONTYPECODE) as BIZTransactionTypeCode,
 max(biztransactiontype.BIZTRANSACTIONTYPENAME) as BIZTransactionTypeName, mmhead.OUID as OUId, mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber,
 mmhead.REFERENCENUMBER as ReferenceNumber, mmhead.REFERENCEDATE as ReferenceDate, mmhead.PERIODID as PeriodId, mmhead.PARTYID as PartyId,
 max(party.PARTYCODE) as PartyCode, max(party.PARTYNAME) as PartyName, mmhead.PARTYBRANCHID as PartyBranchId, mmhead.TOTALNETVALUE as TotalNetValue,
 mmhead.TOTALNETVALUEFC as TotalNetValueFC, mmhead.BILLVALUE as BillValue, mmhead.ADVANCEAMOUNT as AdvanceAmount, sum(tpa.PENDINGQUANTITY) as PendingQuantity"
                + HeadDetailFrom.Replace(" where 1=1", PendingJoin + "\r\n where 1=1");
            // Item and line criteria still work, because the lines are joined before grouping.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // With grouping, the count is taken over the grouped query, so it counts documents,
            // not lines. Example: 3 documents with 7 open lines give 3.
            return SelectReport<MMHeadPendingRegisterReportQueryDTO>(Sql, "mmhead.DOCUMENTID, mmhead.BIZTRANSACTIONTYPEID, mmhead.OUID, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER, mmhead.REFERENCENUMBER, mmhead.REFERENCEDATE, mmhead.PERIODID, mmhead.PARTYID, mmhead.PARTYBRANCHID, mmhead.TOTALNETVALUE, mmhead.TOTALNETVALUEFC, mmhead.BILLVALUE, mmhead.ADVANCEAMOUNT",
                "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>
        /// Document rates of items against the party's price-list rate (MITEMPARTY); Type 1 keeps
        /// only lines whose rate differs from it.
        /// </summary>
        public List<RateComparisonDTO> GetRateComparison(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            // MITEMPARTY is left-joined, so lines without a price-list row stay, with a null
            // MasterRate. For Type 1, a missing price-list rate counts as 0: rate 12 with no list
            // row is kept, and rate 12 against a list rate of 12 is dropped. MasterCost carries
            // the line's net cost.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTNUMBER as DocumentNumber, mmhead.DOCUMENTDATE as DocumentDate, mmdetail.SLNO as SlNo,
 mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, mmdetail.GOODQUANTITY as Quantity, uom.UOMCODE as UOM,
 mmhead.PARTYID as PartyId, party.PARTYCODE as AccountCode, party.PARTYNAME as AccountName, itemparty.RATE as MasterRate,
 currency.CURRENCYCODE as CurrencyCode, mmdetail.ITEMNETCOST as MasterCost"
                + HeadDetailFrom.Replace(" where 1=1", @" left outer join MITEMPARTY itemparty on (itemparty.ITEMID = mmdetail.ITEMID and itemparty.PARTYID = mmhead.PARTYID)
 left outer join MUOM uom on (mmdetail.TRANSACTIONUOMID = uom.UOMID)
 left outer join MCURRENCY currency on (mmhead.CURRENCYID = currency.CURRENCYID)
 where 1=1" + (Type == 1 ? " and mmdetail.RATE <> coalesce(itemparty.RATE, 0)" : ""));
            // The Type 1 condition sits in the where clause before the criteria are appended.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Ordered by item, then date and number.
            return SelectReport<RateComparisonDTO>(Sql, "", "item.ITEMCODE, mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfReocrds = n);
        }

        /// <summary>
        /// Lines whose rate differs from the price-list rate of the item for the party, with both
        /// rates; Type 1 keeps only those charged above the list.
        /// </summary>
        public List<RateDifferenceDTO> GetRateDifference(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // MITEMPARTY is inner-joined, so lines without a price-list row never appear. The
            // where clause compares the rates: Type 1 needs the rate above the list, any other
            // Type just a different one. Rate 11 against list 10 appears for every Type, while 9
            // against 10 appears only when Type is not 1. MasterRate and MasterCost both carry the
            // list rate.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTNUMBER as DocumentNumber, mmhead.DOCUMENTDATE as DocumentDate, mmdetail.SLNO as SlNo,
 mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, mmdetail.GOODQUANTITY as Quantity, uom.UOMCODE as UOM,
 mmdetail.RATEFC as RateFC, currency.CURRENCYCODE as CurrencyCode, mmdetail.RATE as ItemRate, mmdetail.ITEMNETCOST as ItemNetCost,
 itemparty.RATE as MasterRate, itemparty.RATE as MasterCost, mmhead.PARTYID as PartyId, party.PARTYCODE as AccountCode, party.PARTYNAME as AccountName,
 mmhead.INCHARGEID as InChargeId, emp.EMPLOYEECODE as InChargeCode, emp.EMPLOYEENAME as InChargeName, mmhead.REFERENCENUMBER as ReferenceNumber"
                + HeadDetailFrom.Replace(" where 1=1", @" inner join MITEMPARTY itemparty on (itemparty.ITEMID = mmdetail.ITEMID and itemparty.PARTYID = mmhead.PARTYID)
 left outer join MUOM uom on (mmdetail.TRANSACTIONUOMID = uom.UOMID)
 left outer join MCURRENCY currency on (mmhead.CURRENCYID = currency.CURRENCYID)
 left outer join MEMPLOYEE emp on (mmhead.INCHARGEID = emp.EMPLOYEEID)
 where mmdetail.RATE " + (Type == 1 ? ">" : "<>") + " itemparty.RATE");
            // Criteria are appended after the rate comparison.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Only NumberOfRecords receives the count.
            return SelectReport<RateDifferenceDTO>(Sql, "", "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER, mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => { r.NumberOfRecords = n; });
        }

        /// <summary>
        /// Earlier documents of the same items (and party, where the criteria give one), newest
        /// first: the history of what was bought or sold and at what rate.
        /// </summary>
        public List<DocumentHistoryDTO> GetDocumentHistory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The query itself only keeps statuses 0 and 1; which items, parties and dates count
            // as history comes from the criteria. HeadDocumentNumber carries the transaction type
            // name, and HeadDocumentDate repeats the document date.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber, mmdetail.SLNO as SlNo,
 mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, mmdetail.SKUID as SKUId, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName,
 biztransactiontype.BIZTRANSACTIONTYPENAME as HeadDocumentNumber, mmhead.DOCUMENTDATE as HeadDocumentDate, mmhead.PARTYID as AccountId,
 party.PARTYCODE as AccountCode, party.PARTYNAME as AccountName, mmdetail.GOODQUANTITY as Quantity, uom.UOMCODE as UOM, mmdetail.RATEFC as RateFC,
 currency.CURRENCYCODE as Currency, mmdetail.ITEMNETCOST as ItemNetCost"
                + HeadDetailFrom.Replace(" where 1=1", @" left outer join MSKU sku on (mmdetail.SKUID = sku.SKUID)
 left outer join MUOM uom on (mmdetail.TRANSACTIONUOMID = uom.UOMID)
 left outer join MCURRENCY currency on (mmhead.CURRENCYID = currency.CURRENCYID)
 where mmhead.STATUS in (0,1)");
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Every matching row is returned, unpaged, newest document first, with no count mode.
            return SelectReport<DocumentHistoryDTO>(Sql, "", "mmhead.DOCUMENTDATE desc, mmhead.DOCUMENTNUMBER desc", -1, -1, LoginDTO, false, null);
        }

        /// <summary>
        /// Each document line with the later documents that used it (the TPENDINGALLOCATION rows
        /// allotted from the line's own row) and what is still pending.
        /// </summary>
        public List<DocumentWhereUsedDTO> GetWhereUsedRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false, bool Count = false)
        {
            // The first allocation join finds the line's own rows. The second finds rows
            // pre-allotted from those rows' ALLOTEDALLOCATIONID, and adjhead is their document.
            // All joins are left, so an unused line appears once with null adjustment columns, and
            // a line used by three later documents appears three times. Pending comes from the
            // line's BALANCEQUANTITY.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTNUMBER as DocumentNumber, mmhead.DOCUMENTDATE as DocumentDate,
 mmhead.REFERENCENUMBER as ReferenceNumber, mmhead.REFERENCEDATE as ReferenceDate, mmhead.PARTYID as PartyId, party.PARTYCODE as AccountCode,
 party.PARTYNAME as AccountName, mmdetail.SLNO as SlNo, mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName,
 mmdetail.RATE as Rate, mmdetail.ITEMNETCOST as ItemNetCost, mmdetail.GOODQUANTITY as OrderQuantity, mmdetail.BALANCEQUANTITY as Pending,
 adjhead.DOCUMENTNUMBER as AdjDocumentNumber, adjhead.DOCUMENTDATE as AdjDocumentDate"
                + HeadDetailFrom.Replace(" where 1=1", @" left outer join TPENDINGALLOCATION line on (line.OBJECTHEADERID = mmdetail.DOCUMENTID and line.OBJECTID = mmdetail.DOCUMENTDETAILID)
 left outer join TPENDINGALLOCATION used on (used.PREALLOTEDALLOCATIONID = line.ALLOTEDALLOCATIONID)
 left outer join TMMHEAD adjhead on (used.OBJECTHEADERID = adjhead.DOCUMENTID)
 where 1=1");
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // The adjustment documents of one line follow their date.
            return SelectReport<DocumentWhereUsedDTO>(Sql, "", "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER, mmdetail.SLNO, adjhead.DOCUMENTDATE", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfReocrds = n);
        }

        /// <summary>Delivery schedules of open lines with what of each schedule is still pending.</summary>
        public List<ScheduleWisePendingDTO> GetScheduleWisePending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Schedules are inner-joined, so lines without schedules are left out. Only schedules
            // not yet fully received, in documents of status 0 or 1, remain. Example: scheduled
            // 100 with 60 received gives SchedulePending 40, while 100 of 100 is dropped.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTNUMBER as DocumentNumber, mmhead.DOCUMENTDATE as DocumentDate,
 mmhead.REFERENCENUMBER as ReferenceNumber, mmhead.REFERENCEDATE as ReferenceDate, mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,
 mmhead.PARTYREFERENCEDATE as PartyReferenceDate, mmhead.PARTYID as PartyId, party.PARTYCODE as AccountCode, party.PARTYNAME as AccountName,
 mmdetail.SLNO as SlNo, mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, mmdetail.SKUID as SKUId,
 mmdetail.RATE as Rate, mmdetail.RATEFC as RateFc, mmdetail.ITEMNETCOST as ItemNetCost, sch.SCHEDULEDATE as ScheduleDate,
 sch.SCHEDULEQUANTITY as ScheduleQuantity, sch.SCHEDULEQUANTITY - sch.GOODQUANTITY as SchedulePending"
                + HeadDetailFrom.Replace(" where 1=1", @" inner join TMMSCHEDULE sch on (sch.DOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID)
 where sch.SCHEDULEQUANTITY > sch.GOODQUANTITY and mmhead.STATUS in (0,1)");
            // Criteria are appended after the schedule and status conditions.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // The count goes into NumberOfRecords as declared on ReportPaginationDTO, reached by
            // casting the row through object.
            return SelectReport<ScheduleWisePendingDTO>(Sql, "", "sch.SCHEDULEDATE, mmhead.DOCUMENTNUMBER, mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => ((ReportPaginationDTO)(object)r).NumberOfRecords = n);
        }

        /// <summary>Quantities and values of the documents the criteria pick, summed per item.</summary>
        public List<ItemWiseSummaryRegisterDTO> GetItemWiseSummaryRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // HeadDetailFrom is used unchanged, so documents of every status are summed unless the
            // criteria restrict Status.
            string Sql = @"select mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, sum(mmdetail.GOODQUANTITY) as GoodQuantity,
 sum(mmdetail.PACKQUANTITY) as PackQuantity, sum(mmdetail.ITEMBASICVALUE) as ItemBasicValue, sum(mmdetail.ITEMCOSTVALUE) as ItemCostValue" + HeadDetailFrom;
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Grouped and ordered per item, all rows, no count mode.
            return SelectReport<ItemWiseSummaryRegisterDTO>(Sql, "mmdetail.ITEMID, item.ITEMCODE, item.ITEMNAME", "item.ITEMCODE", -1, -1, LoginDTO, false, null);
        }

        /// <summary>
        /// Open lines of orders that are to be delivered (pending in TPENDINGALLOCATION), for
        /// loading into a delivery; Type orders by document (0), party (1) or item (2).
        /// </summary>
        public List<LoadPendingInDeliveryDTO> GetLoadMMPendingInDelivery(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            // Only transaction types with delivery tracking, documents of status 0 or 1, and lines
            // with a non-zero open quantity in TPENDINGALLOCATION are kept. DeliveryQty is that
            // open quantity.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.OUID as OUId, mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber,
 mmhead.REFERENCENUMBER as ReferenceNumber, mmhead.REFERENCEDATE as ReferenceDate, mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,
 mmhead.PARTYREFERENCEDATE as PartyReferenceDate, mmhead.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName,
 party.PARTYSHORTNAME as PartyShortName, mmhead.PARTYBRANCHID as PartyBranchId, mmdetail.DOCUMENTDETAILID as DocumentDetailId, mmdetail.SLNO as SlNo,
 mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, item.ITEMSHORTNAME as ItemShortName,
 mmdetail.SKUID as SKUId, mmdetail.RATE as Rate, tpa.PENDINGQUANTITY as DeliveryQty"
                + HeadDetailFrom.Replace(" where 1=1", PendingJoin + "\r\n where biztransactiontype.ISDELIVERYTRACKING = 1 and mmhead.STATUS in (0,1)");
            // Criteria go after the delivery conditions.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Type 1 party then date, Type 2 item then date, else date and number.
            string OrderBy = Type == 1 ? "party.PARTYCODE, mmhead.DOCUMENTDATE" : Type == 2 ? "item.ITEMCODE, mmhead.DOCUMENTDATE" : "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER";
            // The long count is cast to int for the Count field; the line's serial number follows
            // the chosen order.
            return SelectReport<LoadPendingInDeliveryDTO>(Sql, "", OrderBy + ", mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Iscount, (r, n) => r.Count = (int)n);
        }
        #endregion

        #region Optical and medical sales

        /// <summary>Drug lines of sales documents with lot, expiry, patient and doctor (Drug Details of the sales register).</summary>
        public List<DrugSalesDTO> GetDrugSaleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The organisation unit is inner-joined, while contact, lot and doctor are
            // left-joined, so lines without them keep null names. Nothing in the query itself
            // limits items to drugs or documents to sales; the criteria must.
            string Sql = @"select ou.ORGANIZATIONUNITNAME as OUName, mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber,
 item.ITEMCODE as Code, contact.NAME as PatientName, lot.LOTEXPIRYDATE as LotExpiryDate, lot.LOTNUMBER as Batch, item.ITEMNAME as ItemName,
 doctor.EMPLOYEENAME as Doctorname, mmdetail.GOODQUANTITY as Qty"
                + HeadDetailFrom.Replace(" where 1=1", @" inner join MORGANIZATIONUNIT ou on (mmhead.OUID = ou.OUID)
 left outer join MCONTACT contact on (mmhead.CONTACTID = contact.CONTACTID)
 left outer join TLOT lot on (mmdetail.LOTID = lot.LOTID)
 left outer join MEMPLOYEE doctor on (mmdetail.REFERENCEEMPLOYEEID = doctor.EMPLOYEEID)
 where mmhead.STATUS in (0,1)");
            // Criteria include item and line fields, since the query has both aliases.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Ordered by document and line.
            return SelectReport<DrugSalesDTO>(Sql, "", "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER, mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>Sales documents with their recorded eye-glass prescriptions.</summary>
        public List<ERPGLASSPRESCRIPTIONREPORTDTO> GetOBLARIOPrescriptionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Prescriptions are inner-joined: documents without one are left out, and a document
            // with several prescription rows appears once per row. The query has no line or item
            // tables.
            string Sql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber,
 mmhead.REFERENCEDATE as ReferenceDate, mmhead.REFERENCENUMBER as ReferenceNumber, mmhead.PARTYREFERENCEDATE as PartyReferenceDate,
 mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber, mmhead.BIZTRANSACTIONTYPEID as BIZTransctionTypeId,
 biztransactiontype.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode, biztransactiontype.BIZTRANSACTIONTYPENAME as BIZTransctionTypeName,
 p.RDVSPH as RDVSPH, p.RDVCY as RDVCY, p.RDVAXIS as RDVAXIS, p.RDVVA as RDVVA, p.LDVSPH as LDVSPH, p.LDVCY as LDVCY, p.LDVAXIS as LDVAXIS,
 p.LDVVA as LDVVA, p.RNVSPH as RNVSPH, p.RNVVA as RNVVA, p.LNVSPH as LNVSPH, p.LNVVA as LNVVA
 from TMMHEAD mmhead
 inner join MBIZTRANSACTIONTYPE biztransactiontype on (mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID)
 inner join TERPGLASSPRESCRIPTION p on (p.DOCUMENTID = mmhead.DOCUMENTID)
 where mmhead.STATUS in (0,1)";
            // false drops the item and line criteria; biztransactiontype is joined so the class
            // criteria still resolve.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO, false);
            // Ordered by document date and number.
            return SelectReport<ERPGLASSPRESCRIPTIONREPORTDTO>(Sql, "", "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>Lens lines of sales documents with their fitting status, delivery dates and fitter.</summary>
        public List<FittingStatusTrackDTO> GetFittingStatusTrackReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Organisation unit inner, the rest left joins; only documents of status 0 or 1.
            // ReferenceEmployeeId is returned so that UpdateFittingStatus can be given it back.
            string Sql = @"select mmdetail.DOCUMENTDETAILID as DocumentDetailId, ou.ORGANIZATIONUNITCODE as OUCode, ou.ORGANIZATIONUNITNAME as OUName,
 mmhead.DOCUMENTDATE as DocumentDate, mmhead.DOCUMENTNUMBER as DocumentNumber, party.PARTYCODE as PPartyCode, party.PARTYNAME as PPartyName,
 contact.FIRSTNAME as FirstName, contact.NAME as Name, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, lot.LOTNUMBER as LotNumber,
 mmdetail.REQUIREDDELIVERYDATE as RequiredDeliveryDate, mmdetail.PLANDELIVERYDATE as PlanDeliveryDate, emp.EMPLOYEECODE as EmployeeCode,
 emp.EMPLOYEENAME as EmployeeName, mmdetail.FITTINGSTATUS as FStatus, mmdetail.REFERENCEEMPLOYEEID as ReferenceEmployeeId"
                + HeadDetailFrom.Replace(" where 1=1", @" inner join MORGANIZATIONUNIT ou on (mmhead.OUID = ou.OUID)
 left outer join MCONTACT contact on (mmhead.CONTACTID = contact.CONTACTID)
 left outer join TLOT lot on (mmdetail.LOTID = lot.LOTID)
 left outer join MEMPLOYEE emp on (mmdetail.REFERENCEEMPLOYEEID = emp.EMPLOYEEID)
 where mmhead.STATUS in (0,1)");
            // Criteria on the same aliases as the other head-with-line registers.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Rows run by required delivery date, earliest first.
            return SelectReport<FittingStatusTrackDTO>(Sql, "", "mmdetail.REQUIREDDELIVERYDATE, mmhead.DOCUMENTNUMBER", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>
        /// Sets the fitting status (criteria FittingStatus) and the fitter (ReferenceEmployeeId,
        /// where given) of the sales lines named by DocumentDetailId.
        /// </summary>
        public string UpdateFittingStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The detail and employee ids are read as text and passed through ToSafeIdList; the
            // detail result goes straight into the in (...) list below.
            string DetailIds = ToSafeIdList(CriteriaValue(CriteriaDTO, "DocumentDetailId"));
            // The status is free text, and an absent field yields "", which would be written as
            // the status.
            string Status = CriteriaValue(CriteriaDTO, "FittingStatus");
            string EmployeeId = ToSafeIdList(CriteriaValue(CriteriaDTO, "ReferenceEmployeeId"));
            // No detail ids means NotFoundException before any SQL is built.
            if (string.IsNullOrWhiteSpace(DetailIds))
            {
                throw new NotFoundException(ExceptionMessages.UNID0068);
            }
            // Single quotes in the status are doubled, so a'b is written as 'a''b'. The fitter is
            // set only when given, and Convert.ToInt32 needs it to be one integer. Example: status
            // "Ready", employee "12", ids "5,6" give update TMMDETAIL set FITTINGSTATUS = 'Ready',
            // REFERENCEEMPLOYEEID = 12 where DOCUMENTDETAILID in (5,6).
            string Sql = "update TMMDETAIL set FITTINGSTATUS = '" + Status.Replace("'", "''") + "'"
                + (string.IsNullOrWhiteSpace(EmployeeId) ? "" : ", REFERENCEEMPLOYEEID = " + Convert.ToInt32(EmployeeId))
                + " where DOCUMENTDETAILID in (" + DetailIds + ")";
            // Committed in its own unit of work; the changed-row count comes back as text.
            return ExecuteUpdate(Sql, LoginDTO);
        }

        /// <summary>
        /// Marks the purchase-order lines named by DocumentDetailId as closed for further receipt
        /// (PendingPOStatus, 1 by default) and clears their open quantity in TPENDINGALLOCATION
        /// when closed.
        /// </summary>
        public string UpdatePendingPOStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string DetailIds = ToSafeIdList(CriteriaValue(CriteriaDTO, "DocumentDetailId"));
            // Defaults to 1 when absent, and a non-numeric value throws FormatException.
            int Status = Convert.ToInt32(CriteriaValue(CriteriaDTO, "PendingPOStatus", "1"));
            if (string.IsNullOrWhiteSpace(DetailIds))
            {
                throw new NotFoundException(ExceptionMessages.UNID0068);
            }
            // Two statements in one string, separated by a semicolon. The second runs only for
            // status 1 and sets the open-side (nature 1) allocation rows of those lines to zero,
            // which drops the lines from every register using PendingJoin. Any other status only
            // sets the flag and leaves pending quantities as they are.
            string Sql = "update TMMDETAIL set PENDINGPOSTATUS = " + Status + " where DOCUMENTDETAILID in (" + DetailIds + ");\r\n"
                + (Status == 1 ? "update TPENDINGALLOCATION set PENDINGQUANTITY = 0 where ALLOCATIONNATURE = 1 and OBJECTID in (" + DetailIds + ")" : "");
            // Both statements go to ExecuteUpdate together and are committed as one unit of work.
            return ExecuteUpdate(Sql, LoginDTO);
        }

        /// <summary>Runs a change in its own unit of work and commits it; the rows changed, as text.</summary>
        private string ExecuteUpdate(string Sql, LoginDTO LoginDTO)
        {
            // A data-access object of its own, so the commit or rollback covers only this change.
            IGenericLazyLoadingFrameDAL GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                int Rows = GenericDal.ExceuteUpdateQuery(Sql, LoginDTO);
                // Commits only after the statement has run without error.
                GenericDal.Commit();
                return Rows.ToString();
            }
            catch (Exception)
            {
                // Any failure rolls the change back before the exception is rethrown.
                GenericDal.Rollback();
                throw;
            }
        }
        #endregion

        #region Status summaries

        /// <summary>
        /// Per transaction class: how many documents are active, unapproved and cancelled, their
        /// quantity and value, and how many are still pending with for how many parties and items.
        /// </summary>
        public List<MMPendingStatusReportDTO> GetMMPendingStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Each count distinct of a case counts documents of one status, because the case
            // yields null for the other statuses and count distinct skips nulls. Quantity and
            // value sums cover all lines of every status. Pending means BALANCEQUANTITY > 0 on the
            // line, not TPENDINGALLOCATION: a document with two open lines out of three counts
            // once in PendingNumber.
            string Sql = @"select biztransactiontype.BIZTRANSACTIONCLASSID as BiztransactionClassId, max(bizclass.BIZTRANSACTIONCLASSNAME) as BiztransactionClassName,
 count(distinct case when mmhead.STATUS = 0 then mmhead.DOCUMENTID end) as ActiveNumber, count(distinct case when mmhead.STATUS = 1 then mmhead.DOCUMENTID end) as UnApprovedNumber,
 count(distinct case when mmhead.STATUS = 2 then mmhead.DOCUMENTID end) as CancelledNumber, sum(mmdetail.GOODQUANTITY) as TotalQuantity, sum(mmdetail.ITEMNETVALUE) as TotalValue,
 count(distinct case when mmdetail.BALANCEQUANTITY > 0 then mmhead.DOCUMENTID end) as PendingNumber, count(distinct case when mmdetail.BALANCEQUANTITY > 0 then mmhead.PARTYID end) as NumberOfPendingParty,
 count(distinct case when mmdetail.BALANCEQUANTITY > 0 then mmdetail.ITEMID end) as NumberOfPendingItems, sum(mmdetail.BALANCEQUANTITY) as PendingQuantity,
 sum(mmdetail.BALANCEQUANTITY * mmdetail.RATE) as PendingValue"
                + HeadDetailFrom.Replace(" where 1=1", " inner join MBIZTRANSACTIONCLASS bizclass on (biztransactiontype.BIZTRANSACTIONCLASSID = bizclass.BIZTRANSACTIONCLASSID)\r\n where 1=1");
            // Criteria are applied on the register aliases before the grouping is added.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // One row per transaction class; in count mode, the number of classes.
            return SelectReport<MMPendingStatusReportDTO>(Sql, "biztransactiontype.BIZTRANSACTIONCLASSID", "biztransactiontype.BIZTRANSACTIONCLASSID", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>
        /// The documents of one transaction class (BizTransactionClassId, -1 for all) summed per
        /// the key: party, or with Pending only the open part of the lines; Type 1 keeps only
        /// pending documents.
        /// </summary>
        private List<MMPendingStatusReportDTO> GetMMStatusSummary(string KeyColumns, string KeyGroup, bool Pending, int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count)
        {
            // The conditions are appended after HeadDetailFrom's always-true where clause. Only
            // statuses 0 and 1 are kept, and class -1 adds no class filter. With Pending or Type
            // 1, whole lines without balance are dropped before summing. Example: one party with
            // document A (two lines, one open) and B (closed) gives ActiveNumber 2 for Type 0, but
            // 1 for Type 1 with totals from the open line only.
            string Sql = "select " + KeyColumns + @", count(distinct mmhead.DOCUMENTID) as ActiveNumber, sum(mmdetail.GOODQUANTITY) as TotalQuantity,
 sum(mmdetail.ITEMNETVALUE) as TotalValue, sum(mmdetail.BALANCEQUANTITY) as PendingQuantity, sum(mmdetail.BALANCEQUANTITY * mmdetail.RATE) as PendingValue"
                + HeadDetailFrom + " and mmhead.STATUS in (0,1)"
                + (BizTransactionClassId == -1 ? "" : " and biztransactiontype.BIZTRANSACTIONCLASSID = " + BizTransactionClassId)
                + (Pending || Type == 1 ? " and mmdetail.BALANCEQUANTITY > 0" : "");
            // Request and user criteria are added after these conditions.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // The same key columns group and order the rows; in count mode the number of keys is
            // returned.
            return SelectReport<MMPendingStatusReportDTO>(Sql, KeyGroup, KeyGroup, FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>The documents of the transaction class summed per party.</summary>
        public List<MMPendingStatusReportDTO> GetMMRegisterPartyWiseSummaryReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Party is left-joined in HeadDetailFrom, so documents without a party fall into one
            // group with null party columns.
            return GetMMStatusSummary("mmhead.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName", "mmhead.PARTYID, party.PARTYCODE, party.PARTYNAME",
                false, BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>The pending documents of the transaction class, one row per document.</summary>
        public List<MMPendingStatusReportDTO> GetMMPendingRegisterListReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Pending is fixed to true, so only documents with an open line appear, one row each.
            return GetMMStatusSummary("mmhead.DOCUMENTID as DocumentId, mmhead.BIZTRANSACTIONTYPEID as BIZTransactionTypeId, mmhead.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName",
                "mmhead.DOCUMENTID, mmhead.BIZTRANSACTIONTYPEID, mmhead.PARTYID, party.PARTYCODE, party.PARTYNAME", true, BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>The documents of the transaction class summed per item.</summary>
        public List<MMPendingStatusReportDTO> GetMMRegisterItemWiseReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Grouped per item, with Pending false; only Type 1 limits the rows to open lines.
            return GetMMStatusSummary("mmdetail.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName", "mmdetail.ITEMID, item.ITEMCODE, item.ITEMNAME",
                false, BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        #endregion

        #region Work orders

        /// <summary>Criteria field to column of the work-order queries (alias wo for TINDENT, wod for TINDENTDETAIL).</summary>
        private string ApplyWorkOrderCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The helper serves only the two ApplyCriteria calls.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // ItemId is on the line alias wod, and the other fields on the work order alias wo;
            // only these ten criteria fields narrow work-order queries.
            string[,] Columns = {
                {"OUId", "wo.OUID"}, {"PeriodFromDate", "wo.INDENTDATE"}, {"PeriodToDate", "wo.INDENTDATE"}, {"BIZTransactionTypeId", "wo.BIZTRANSACTIONTYPEID"},
                {"ItemId", "wod.ITEMID"}, {"ProcessId", "wo.PROCESSID"}, {"WorkCenterId", "wo.WORKCENTERID"}, {"PartyBranchId", "wo.PARTYBRANCHID"},
                {"IndentId", "wo.INDENTID"}, {"Status", "wo.STATUS"},
            };
            // Request criteria first, then the user's own, as in ApplyRegisterCriteria.
            Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Columns, CriteriaDTO, LoginDTO);
            return CommonFunctionFrameDAL.ApplyCriteria(Sql, Columns, LoginDTO.UserCriteriaDTO, LoginDTO);
        }

        /// <summary>Quantity columns of a work-order line: planned, produced, rejected and still to produce.</summary>
        const string WorkOrderQuantities = @"sum(wod.ORIGINALPLANNEDQUANTITY) as OriginalPlanned, sum(wod.PLANNEDQUANTITY) as Planned,
 sum(wod.PRODUCEDQUANTITY) as Produced, sum(wod.REJECTEDQUANTITY) as RejectedQuantity, sum(wod.REWORKQUANTITY) as ReworkQuantity,
 sum(wod.PLANNEDQUANTITY - wod.PRODUCEDQUANTITY) as PendingOrderQuantity";

        /// <summary>
        /// Lines and items are inner-joined, so work orders without lines, or with lines whose item
        /// row is missing, are not listed. Process is left-joined.
        /// </summary>
        const string WorkOrderFrom = @"
 from TINDENT wo
 inner join TINDENTDETAIL wod on (wo.INDENTID = wod.INDENTID)
 inner join MITEM item on (wod.ITEMID = item.ITEMID)
 left outer join MPROCESS process on (wo.PROCESSID = process.PROCESSID)
 where 1=1";

        /// <summary>Work-order lines per item and process with what was planned, produced and is still pending.</summary>
        public List<WorkOrderStatusReportDTO> GetWorkOrderStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Summed per item and process. NoofWorkOrder counts distinct work orders, so a work
            // order with two lines of one item counts once.
            string Sql = ApplyWorkOrderCriteria(@"select wod.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, wo.PROCESSID as ProcessId,
 process.PROCESSCODE as ProcessCode, process.PROCESSNAME as ProcessName, count(distinct wo.INDENTID) as NoofWorkOrder, " + WorkOrderQuantities + WorkOrderFrom, CriteriaDTO, LoginDTO);
            // Every non-aggregated column of the select is listed here, as the grouped query
            // needs.
            string Group = "wod.ITEMID, item.ITEMCODE, item.ITEMNAME, wo.PROCESSID, process.PROCESSCODE, process.PROCESSNAME";
            // Ordered by item code, then process code.
            return SelectReport<WorkOrderStatusReportDTO>(Sql, Group, "item.ITEMCODE, process.PROCESSCODE", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>
        /// Work-order counts and quantities summed per item (Type 0), process (1) or work centre
        /// (2).
        /// </summary>
        public List<WorkOrderStatusReportDTO> GetWorkOrderSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Type 1 keys on process, Type 2 on work centre id alone with no code or name, and any
            // other value on item. Codes and names use max() because the grouping is by id only.
            string Key = Type == 1 ? "wo.PROCESSID as ProcessId, max(process.PROCESSCODE) as ProcessCode, max(process.PROCESSNAME) as ProcessName"
                : Type == 2 ? "wo.WORKCENTERID as WorkCenterId" : "wod.ITEMID as ItemId, max(item.ITEMCODE) as ItemCode, max(item.ITEMNAME) as ItemName";
            // The group key matches the non-aggregated column chosen above and also orders the
            // rows.
            string Group = Type == 1 ? "wo.PROCESSID" : Type == 2 ? "wo.WORKCENTERID" : "wod.ITEMID";
            // Each count distinct tells how many different work orders, items, processes, work
            // centres and party branches fall under one key. PendingOrderQuantity is planned minus
            // produced, so overproduction makes it negative: planned 100 with 120 produced gives
            // -20.
            string Sql = ApplyWorkOrderCriteria("select " + Key + @", count(distinct wo.INDENTID) as NoofWorkOrder, count(distinct wod.ITEMID) as NoofItems,
 count(distinct wo.PROCESSID) as NoofProcess, count(distinct wo.WORKCENTERID) as NoofWorkcenter, count(distinct wo.PARTYBRANCHID) as NoofPartybranch, "
                + WorkOrderQuantities + WorkOrderFrom, CriteriaDTO, LoginDTO);
            // In count mode, the number of keys is returned.
            return SelectReport<WorkOrderStatusReportDTO>(Sql, Group, Group, FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>The work orders themselves, one row per work-order line.</summary>
        public List<WorkOrderStatusReportDTO> GetWorkOrderListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // One row per line, unaggregated; pending is planned minus produced, as in the
            // summaries.
            string Sql = ApplyWorkOrderCriteria(@"select wod.ITEMID as ItemId, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, wo.PROCESSID as ProcessId,
 process.PROCESSCODE as ProcessCode, process.PROCESSNAME as ProcessName, wod.ORIGINALPLANNEDQUANTITY as OriginalPlanned, wod.PLANNEDQUANTITY as Planned,
 wod.PRODUCEDQUANTITY as Produced, wod.REJECTEDQUANTITY as RejectedQuantity, wod.REWORKQUANTITY as ReworkQuantity,
 wod.PLANNEDQUANTITY - wod.PRODUCEDQUANTITY as PendingOrderQuantity" + WorkOrderFrom, CriteriaDTO, LoginDTO);
            // Ordered by work order date and number, then line serial.
            return SelectReport<WorkOrderStatusReportDTO>(Sql, "", "wo.INDENTDATE, wo.INDENTNUMBER, wod.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }
        #endregion

        #region Sales charges and lots

        /// <summary>Sales lines with their tax, payment and stock dimensions and line charges.</summary>
        public List<SalesRegisterChargesWithDimensionDTO> GetSalesRegisterChargesWithDimension(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Reference dates, payment mode and stock posting type are cast to text, so they come
            // out as strings. Organisation unit is inner-joined, and period, party branch,
            // destination store and tax type are left-joined. Only documents of status 0 or 1 are
            // kept.
            string Sql = @"select ou.ORGANIZATIONUNITCODE as OUCODE, period.PERIODCODE as PERIODCODE, mmhead.DOCUMENTNUMBER as NUMBER, mmhead.DOCUMENTDATE as DATE,
 biztransactiontype.BIZTRANSACTIONTYPENAME as Type, mmhead.REFERENCENUMBER as REFNO, CAST(mmhead.REFERENCEDATE as VARCHAR) as REFDATE,
 party.PARTYCODE as PARTYCODE, party.PARTYNAME as PARTYNAME, partybranch.PARTYBRANCHCODE as PARTYBRANCHCODE, mmhead.PARTYREFERENCENUMBER as PARTYREFNO,
 CAST(mmhead.PARTYREFERENCEDATE as VARCHAR) as PARTYREFDATE, store.STORECODE as STORECODE, tostore.STORECODE as TOSTORECODE,
 taxtype.TRANSACTIONTYPENAME as TAXTYPE, CAST(mmhead.MODEOFPAYMENT as VARCHAR) as PAYMENTMODE, CAST(mmdetail.STOCKPOSTTYPE as VARCHAR) as STOCKTYPE,
 mmdetail.SLNO as SLNO, item.ITEMCODE as ITEMCODE, item.ITEMNAME as ITEMNAME, mmdetail.RATE as RATE"
                + HeadDetailFrom.Replace(" where 1=1", @" inner join MORGANIZATIONUNIT ou on (mmhead.OUID = ou.OUID)
 left outer join MPERIOD period on (mmhead.PERIODID = period.PERIODID)
 left outer join MPARTYBRANCH partybranch on (mmhead.PARTYBRANCHID = partybranch.PARTYBRANCHID)
 left outer join MSTORE tostore on (mmhead.TOSTOREID = tostore.STOREID)
 left outer join MTRANSACTIONTYPE taxtype on (mmhead.TAXTRANSACTIONTYPEID = taxtype.TRANSACTIONTYPEID)
 where mmhead.STATUS in (0,1)");
            // The criteria use the register aliases, so item and line fields apply.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Ordered by document, then line.
            return SelectReport<SalesRegisterChargesWithDimensionDTO>(Sql, "", "mmhead.DOCUMENTDATE, mmhead.DOCUMENTNUMBER, mmdetail.SLNO", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }

        /// <summary>Lots booked on job-production documents with their item, category and stock-ledger entry.</summary>
        public List<JPCWiseLotReportDTO> GetJPCWiseLotReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Lot detail rows are inner-joined on the line's document and detail ids, so only
            // lines with lot entries appear, once per entry. Category is left-joined, so items
            // without a category keep null category columns.
            string Sql = @"select lot.LOTID as LotId, lot.LOTNUMBER as LotNumber, ld.STOCKLEDGERNUMBER as StockLedgerNumber, ld.STOCKLEDGERDATE as StockLedgerDate,
 ld.REMARKS as Remarks, item.ITEMCODE as ItemCode, item.ITEMNAME as ItemName, item.CATEGORYID as ItemCategoryId, category.ITEMCATEGORYCODE as ItemCategoryCode,
 category.ITEMCATEGORYNAME as ItemCategoryName"
                + HeadDetailFrom.Replace(" where 1=1", @" inner join TLOTDETAIL ld on (ld.OBJECTHEADERID = mmdetail.DOCUMENTID and ld.OBJECTID = mmdetail.DOCUMENTDETAILID)
 inner join TLOT lot on (ld.LOTID = lot.LOTID)
 left outer join MITEMCATEGORY category on (item.CATEGORYID = category.ITEMCATEGORYID)
 where 1=1");
            // Criteria are appended on the register aliases.
            Sql = ApplyRegisterCriteria(Sql, CriteriaDTO, LoginDTO);
            // Ordered by lot number, then stock-ledger date.
            return SelectReport<JPCWiseLotReportDTO>(Sql, "", "lot.LOTNUMBER, ld.STOCKLEDGERDATE", FirstNumber, MaxResult, LoginDTO, Count, (r, n) => r.NumberOfRecords = n);
        }
        #endregion
    }
}
