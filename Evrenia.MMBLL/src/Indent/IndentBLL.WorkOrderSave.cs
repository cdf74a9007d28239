/*
 * Saves a batch of work orders (indents), with their details, materials and allocations, and
 * returns the indent numbers it built, each preceded by a space. The input first goes through a
 * filter pass and a routing-stage check on a short-lived lookup session (TempDAL1), then through
 * two list transforms. A loop then handles each order: it converts the DTO to its persistent form,
 * reserves a block of ids, adds aggregated part-wise material rows, numbers the order and links it
 * into a combined group, and saves or updates it through GenericDal. After the loop, rejected
 * batches are closed by direct SQL, stock-ledger postings and resources are written for each
 * detail, and the sessions are committed. GenericDal is committed here only when this method
 * created it; on any failure every session in use is rolled back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.AutoNumber;

using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.Constant;

using TalraVia;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Indent;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.MMBLL.Allocation;

namespace Evrenia.MMBLL.Indent
{
    public partial class IndentBLL : IIndentBLL
    {
        /// <summary>
        /// IsBulk skips building event logs and saves new orders directly with Confirmed status.
        /// When GenericDal is supplied, all order writes go through it and the caller keeps control
        /// of its commit. The IndentDTOs list object is replaced locally, but the DTO objects
        /// inside it are the caller's and are changed in place (status, ids, numbers, combine ids).
        /// </summary>
        public string SaveWorkOrder(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null, bool IsBulk = false)
        {
            // These helpers and data-access objects are local to this call and are set to null in
            // the finally block.
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL TempDAL = null;
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL iVnoGenerationDLL = new VnoGenerationDLL();
            Allocation.IMAllocationLibBLL iMAllocationLibBLL = new Allocation.MAllocationLibBLL();
            Allocation.IAllocationLib iAllocationLib = new Allocation.AllocationLib();

            IIndentDAL iIndentDAL = new IndentDAL();
            IIndentLib iIndentLib = new IndentLib();

            // insert counts the ids to reserve from the INDENT number series. It starts at 1 for
            // the order header and grows by one for each new detail and each new material. It is
            // declared outside the order loop and is not reset between orders, so each order's
            // reservation also counts the rows of earlier orders.
            int insert = 1;
            // Set to 1 only when GenericDal is created below; it then decides whether the stock
            // postings are followed by GenericDal.Commit at the end.
            int IsGenericDalCreated = 0;
            // Despite its name, this holds a routing id: the routing of the first detail of the
            // order that opened the current combined group. A later order with a different
            // first-detail routing starts a new group.
            int CombineIndentId = -1;
            // ss holds the base indent number of the current combined group, and ss1 holds the
            // last suffix handed out under it. Both are reset when the routing changes, so
            // numbering restarts. Example: base WO-12 with ss1 going 1, 2 gives WO-12/1 and
            // WO-12/2.
            string ss = "";
            int ss1 = 0;
            // sss collects every saved indent number, each preceded by a space, and is the value
            // returned. The update path assigns it instead of appending, so it holds only that
            // order's number at that point.
            string sss = "";
            int Id = -1;
            // Receives the orders that survive the zero-quantity filter below; it then replaces
            // IndentDTOs for the rest of the method.
            List<IndentDTO> INDDTO = new List<IndentDTO>();
            IGenericLazyLoadingFrameDAL TempDAL1 = null;
            bool IsProductionAutoCloseDuringRejectionCalled = false;
            try
            {
                // This first session is used only for reads. It is committed right after the
                // filter loop, and a second one is opened for the routing check.
                TempDAL1 = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // An order is dropped only when its first detail plans a quantity of zero and its
                // transaction type is not of the Rejected class. Rejected orders are kept even at
                // zero quantity. The first detail is indexed directly, so an order with no details
                // throws here and the whole save is rolled back.
                for (int i = 0; i < IndentDTOs.Count; i++)
                {
                    // The transaction type is looked up once per order, because the Rejected class
                    // decides both the filter here and the later release status.
                    BIZTransactionType bizTransactionType = TempDAL1.Get<BIZTransactionType>(IndentDTOs[i].BizTransactionTypeId, LoginDTO);

                    if (((IndentDTOs[i].IndentDetailArray[0].IndentDetailPlannedQuantity == 0) && (bizTransactionType.BIZTransactionTypeClassId != Convert.ToInt32(EntityClassTypes.BIZTransactionTypeClassType.Rejected)))
                        )
                    {

                    }
                    else
                    {
                        INDDTO.Add(IndentDTOs[i]);
                    }
                }
                // From here on, IndentDTOs is the filtered list. Any later "first order" (index 0)
                // means the first order that survived this filter.
                IndentDTOs = INDDTO;
                // Ends the lookup session; it was used only for Get calls above.
                TempDAL1.Commit();

                //To Check Work Order and Routing Stages Count
                TempDAL1 = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Checks every detail of every order against the stage rows of its routing before
                // anything is written. A failure here throws, and nothing has been saved yet.
                for (int i = 0; i < IndentDTOs.Count; i++)
                {
                    for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                    {
                        // A RoutingId of -1 marks a detail without a routing. Such details, and
                        // all details of General-nature orders, skip the stage check.
                        if (IndentDTOs[i].IndentDetailArray[j].RoutingId != -1 && IndentDTOs[i].IndentIndentNatureType != Convert.ToByte(IndentNatureType.General))
                        {
                            // Rejected transaction types skip the stage check entirely, so
                            // rejected batches may carry any number of orders.
                            BIZTransactionType bizTransactionType = TempDAL1.Get<BIZTransactionType>(IndentDTOs[i].BizTransactionTypeId, LoginDTO);

                            if (bizTransactionType.BIZTransactionTypeClassId != Convert.ToInt32(EntityClassTypes.BIZTransactionTypeClassType.Rejected))
                            {
                                // Counts the stage rows of routing versions whose from/to window
                                // contains the indent date. The placeholders are replaced as text:
                                // :indentdate sits inside quotes and becomes a dd-MMM-yyyy
                                // literal, and :routingid becomes the bare number.
                                string qry = "select COUNT(C.ROUTINGDETAILID) \r\n                from\r\n                Mrouting a, MroutingVersion b, Mroutingversiondetail c\r\n                where a.routingid=b.routingid\r\n                and b.routingversionid=c.routingversionid\r\n                and b.fromdate<=':indentdate'\r\n                and b.todate>=':indentdate'\r\n                and a.routingid=:routingid \r\n";
                                qry = qry.Replace(":indentdate", IndentDTOs[i].IndentIndentDate.ToString("dd-MMM-yyyy"));
                                qry = qry.Replace(":routingid", IndentDTOs[i].IndentDetailArray[j].RoutingId.ToString());
                                // TotalCountSqlNew runs the text as-is on the lookup session and
                                // returns a single count.
                                int Count = TempDAL1.TotalCountSqlNew(qry, LoginDTO);
                                // The comparison is between the number of orders in the batch and
                                // the stage count for this routing. A batch holding more orders
                                // than the routing has stages on that date is refused.
                                if (IndentDTOs.Count > Count)
                                {
                                    throw new MethodNotAllowedException("Can not able to save/update since routing stages and workorder stages are not mactching..");
                                }
                            }
                        }
                    }
                }
                // The second lookup session is committed here. From this point, writes go through
                // GenericDal and TempDAL.
                TempDAL1.Commit();
                // For Change In Out Process For Non Standard

                IndentDTOs = ChangedIndentOutprocessInCaseOfNonStandard(IndentDTOs, LoginDTO);
                // Assign Resource During Save
                IndentDTOs = iIndentLib.AssignIndentResoucreDuringSave(IndentDTOs, LoginDTO);
                // With no session supplied, one is created here and the flag makes this method
                // responsible for committing it after the stock postings. A supplied session is
                // written to but left uncommitted for the caller.
                if (GenericDal == null)
                {
                    GenericDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    IsGenericDalCreated = 1;
                }
                LoginDTO.IsTransactionBeginRequired = 1; // for rebuilding work order issue
                // TempDAL is a separate session. It is used later for the part-wise id
                // reservations and is committed just before the method returns. The login flag is
                // 1 only while this session is constructed and is reset right after.
                TempDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                LoginDTO.IsTransactionBeginRequired = 0; // for rebuilding work order issue
                // The zero-quantity filter can empty the list, so this check comes after filtering
                // rather than at entry.
                if (IndentDTOs.Count == 0)
                {
                    throw new ValidationFaliedException("There is no record found for saving." + "In Grid details are passing zero." + "Check Routing or BOM for the item.");
                }
                // Each pass builds one order's persistent graph (header, details, materials,
                // part-wise rows), saves or updates it, and then writes allocations, pegging and
                // part-wise detail for it on GenericDal.
                for (int i = 0; i < IndentDTOs.Count; i++)
                {
                    // Status is set on the DTO before conversion so that the converted header
                    // carries it.
                    IndentDTOs[i].IndentStatus = Convert.ToByte(1);
                    BIZTransactionType bizTransactionType = new BIZTransactionType();
                    // The converted header's detail list is replaced by an empty one and rebuilt
                    // below from the DTO details, after ids have been assigned to them.
                    TalraVia.Poco.Indent indent = iCommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Indent>(IndentDTOs[i]);
                    indent.IndentDetailArray = new List<IndentDetail>();
                    // ID keeps the header id as sent. A value of 0 later selects the insert path;
                    // any other value selects the update path. indent.Id itself may change below,
                    // so this copy is what decides.
                    int ID = indent.Id;
                    //To Proper Check Indent Date
                    IList<Period> Periods = GenericDal.GetCondition<Period>("Id", IndentDTOs[i].PeriodId, OperationType.Equals, LoginDTO);
                    DateTime FromDate = DateTime.Now, ToDate = DateTime.Now;
                    // With no matching period, both bounds stay at the current moment, so the
                    // range check rejects practically any indent date.
                    if (Periods.Count > 0)
                    {
                        FromDate = Periods[0].FromDate;
                        ToDate = Periods[0].ToDate;
                    }
                    if (
                        IndentDTOs[i].IndentIndentDate >= FromDate &&
                        IndentDTOs[i].IndentIndentDate <= ToDate
                        )
                    {
                    }
                    else
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0190);
                    }
                    bool IsRejected = false;
                    // The Rejected class is checked again on GenericDal for this order. It sets
                    // the release status of every detail and selects which allocation branch runs
                    // later.
                    bizTransactionType = GenericDal.Get<BIZTransactionType>(IndentDTOs[i].BizTransactionTypeId, LoginDTO);
                    if (bizTransactionType.BIZTransactionTypeClassId == Convert.ToInt32(EntityClassTypes.BIZTransactionTypeClassType.Rejected))
                    {
                        IsRejected = true;
                    }
                    // Before ids are reserved, every detail takes the first detail's BOM. In
                    // rejected orders every detail gets release status 5. Each new detail and each
                    // new material (id 0) adds one to insert.
                    for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                    {
                        IndentDTOs[i].IndentDetailArray[j].BomId = IndentDTOs[i].IndentDetailArray[0].BomId;
                        if (IsRejected)
                        {
                            IndentDTOs[i].IndentDetailArray[j].IndentDetailReleaseStatus = Convert.ToByte(5);
                        }
                        if (IndentDTOs[i].IndentDetailArray[j].IndentDetailId == 0)
                        {
                            insert++;
                        }
                        for (int k = 0; k < IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray.Count; k++)
                        {
                            if (IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialId == 0)
                            {
                                insert++;
                            }
                        }
                    }
                    // Reserves one contiguous block of ids for the header and all new rows.
                    // Example: on the first order, a new header with two new details and three new
                    // materials gives insert = 6, so StartNumber through StartNumber+5 are
                    // available.
                    AutoNumberDTO autoNumberDTO = GenericDal.GetNumber(insert, "INDENT", LoginDTO);
                    // Only a new header takes StartNumber. An existing header keeps its id, and
                    // StartNumber then goes unused.
                    if (indent.Id == 0)
                        indent.Id = autoNumberDTO.StartNumber;
                    // The shared field assignment for the INDENT entity runs on the header before
                    // any detail is pointed at its id.
                    indent = GenericDal.StandardFieldAssiging<TalraVia.Poco.Indent>("INDENT", indent, LoginDTO, true);
                    // sNo starts at 1 because offset 0 of the block belongs to the header. New
                    // details and new materials then take consecutive offsets in the order they
                    // are visited.
                    int sNo = 1;
                    // Ids are interleaved by detail. Example: detail 0 is new and gets
                    // StartNumber+1, its two new materials get +2 and +3, and a new detail 1 then
                    // gets +4. Existing details and materials keep their ids.
                    for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                    {
                        IndentDTOs[i].IndentDetailArray[j].IndentId = indent.Id;
                        if (IndentDTOs[i].IndentDetailArray[j].IndentDetailId == 0)
                        {
                            IndentDTOs[i].IndentDetailArray[j].IndentDetailId = autoNumberDTO.StartNumber + sNo;
                            Id = IndentDTOs[i].IndentDetailArray[j].IndentDetailId;
                            sNo++;
                            // Resources are re-pointed only for newly numbered details. Existing
                            // details already carry their own id on their resources.
                            for (int k = 0; k < IndentDTOs[i].IndentDetailArray[j].IndentResourceArray.Count; k++)
                            {
                                IndentDTOs[i].IndentDetailArray[j].IndentResourceArray[k].IndentDetailId = IndentDTOs[i].IndentDetailArray[j].IndentDetailId;
                            }
                        }
                        else
                        {
                            Id = IndentDTOs[i].IndentDetailArray[j].IndentDetailId;
                        }
                        // The detail is converted only after its id is set, so the persistent
                        // detail and its materials share the final id.
                        TalraVia.Poco.IndentDetail iDet = iCommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.IndentDetail>(IndentDTOs[i].IndentDetailArray[j]);
                        IList<IndentMaterial> iMatList = new List<IndentMaterial>();
                        for (int k = 0; k < IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray.Count; k++)
                        {
                            if (IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialId == 0)
                            {
                                IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialId = autoNumberDTO.StartNumber + sNo;
                                sNo++;
                            }
                            // Every material, new or existing, is re-pointed at its detail and
                            // marked with TypeOfData 0. Only rows with TypeOfData 0 feed the
                            // part-wise aggregation below.
                            IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentDetailId = IndentDTOs[i].IndentDetailArray[j].IndentDetailId;
                            IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialTypeOfData = 0;
                            TalraVia.Poco.IndentMaterial iMat = iCommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.IndentMaterial>(IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k]);
                            // The back-reference links each material to the detail object built in
                            // this pass, which is what gets saved with the header.
                            iMat.IndentDetail = iDet;
                            iMatList.Add(iMat);
                        }
                        iDet.IndentMaterialArray = iMatList;
                        indent.IndentDetailArray.Add(iDet);
                    }
                    //PBS
                    int PartWiseCount = 0;
                    List<IndentMaterial> PartWiseList = new List<IndentMaterial>();
                    for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                    {
                        // Source and target tables share the same columns. The source holds the
                        // detail's raw TypeOfData 0 materials; the target holds one summed row per
                        // distinct key.
                        DataTable tbl = new DataTable("SourceTable");
                        tbl.Columns.Add("ProcessForItemId", Type.GetType("System.Int32"));
                        tbl.Columns.Add("ItemId", Type.GetType("System.Int32"));
                        tbl.Columns.Add("SKUId", Type.GetType("System.Int32"));
                        tbl.Columns.Add("RequiredQuantity", Type.GetType("System.Double"));
                        tbl.Columns.Add("ProcessForQty", Type.GetType("System.Double"));
                        tbl.Columns.Add("MaterialRequiredPer", Type.GetType("System.Double"));
                        tbl.Columns.Add("TotalQuantity", Type.GetType("System.Double"));
                        tbl.Columns.Add("WastePercentage", Type.GetType("System.Double"));
                        tbl.Columns.Add("NetQuantity", Type.GetType("System.Double"));
                        tbl.Columns.Add("UOMId", Type.GetType("System.Int32"));
                        tbl.Columns.Add("Ends", Type.GetType("System.Double"));
                        tbl.Columns.Add("AdjustQuantity", Type.GetType("System.Double"));
                        tbl.Columns.Add("FinalQuantity", Type.GetType("System.Double"));
                        tbl.Columns.Add("Type", Type.GetType("System.Byte"));

                        DataTable tbl1 = new DataTable("TargetTable");
                        tbl1.Columns.Add("ProcessForItemId", Type.GetType("System.Int32"));
                        tbl1.Columns.Add("ItemId", Type.GetType("System.Int32"));
                        tbl1.Columns.Add("SKUId", Type.GetType("System.Int32"));
                        tbl1.Columns.Add("RequiredQuantity", Type.GetType("System.Double"));
                        tbl1.Columns.Add("ProcessForQty", Type.GetType("System.Double"));
                        tbl1.Columns.Add("MaterialRequiredPer", Type.GetType("System.Double"));
                        tbl1.Columns.Add("TotalQuantity", Type.GetType("System.Double"));
                        tbl1.Columns.Add("WastePercentage", Type.GetType("System.Double"));
                        tbl1.Columns.Add("NetQuantity", Type.GetType("System.Double"));
                        tbl1.Columns.Add("UOMId", Type.GetType("System.Int32"));
                        tbl1.Columns.Add("Ends", Type.GetType("System.Double"));
                        tbl1.Columns.Add("AdjustQuantity", Type.GetType("System.Double"));
                        tbl1.Columns.Add("FinalQuantity", Type.GetType("System.Double"));
                        tbl1.Columns.Add("Type", Type.GetType("System.Byte"));

                        //Insert Into Data Table
                        for (int k = 0; k < indent.IndentDetailArray[j].IndentMaterialArray.Count; k++)
                        {
                            // Only TypeOfData 0 rows are read, so part-wise rows (TypeOfData 2)
                            // are never summed again into a new set.
                            if (indent.IndentDetailArray[j].IndentMaterialArray[k].TypeOfData == 0)
                            {
                                IndentMaterial im = new IndentMaterial();
                                im = indent.IndentDetailArray[j].IndentMaterialArray[k];
                                // The ProcessForItem, Item, SKU and UOM references are
                                // dereferenced for their ids, so each of them must be set on every
                                // TypeOfData 0 material.
                                tbl.Rows.Add(im.ProcessForItem.Id, im.Item.Id, im.SKU.Id,
                                    im.RequiredQuantity, im.ProcessForQty, im.MaterialRequiredPer,
                                    im.TotalQuantity, im.WastePercentage, im.NetQuantity, im.UOM.Id,
                                    im.Ends, im.AdjustQuantity, im.FinalQuantity, im.Type);
                            }
                        }
                        //Loop For Find the Count
                        for (int k1 = 0; k1 < tbl.Rows.Count; k1++)
                        {
                            // The key is ProcessForItemId, Type, ItemId, SKUId, RequiredQuantity,
                            // ProcessForQty and UOMId, each compared as text. If the target
                            // already has the key, that group was summed when its first row was
                            // met, and this row is skipped.
                            DataRow[] HasRow = tbl1.Select("ProcessForItemId='" + tbl.Rows[k1]["ProcessForItemId"]?.ToString() + "' and Type='" + tbl.Rows[k1]["Type"]?.ToString() + "' and ItemId='" + tbl.Rows[k1]["ItemId"]?.ToString() + "' and SKUId='" + tbl.Rows[k1]["SKUId"]?.ToString() + "' and RequiredQuantity='" + tbl.Rows[k1]["RequiredQuantity"]?.ToString() + "' and ProcessForQty='" + tbl.Rows[k1]["ProcessForQty"]?.ToString() + "' and UOMId='" + tbl.Rows[k1]["UOMId"]?.ToString() + "'");
                            if (HasRow.Length == 0)
                            {
                                // Gathers every source row with the same key, including the
                                // current one, so the group is summed exactly once.
                                DataRow[] ToInserted = tbl.Select("ProcessForItemId='" + tbl.Rows[k1]["ProcessForItemId"]?.ToString() + "' and Type='" + tbl.Rows[k1]["Type"]?.ToString() + "' and ItemId='" + tbl.Rows[k1]["ItemId"]?.ToString() + "' and SKUId='" + tbl.Rows[k1]["SKUId"]?.ToString() + "' and RequiredQuantity='" + tbl.Rows[k1]["RequiredQuantity"]?.ToString() + "' and ProcessForQty='" + tbl.Rows[k1]["ProcessForQty"]?.ToString() + "' and UOMId='" + tbl.Rows[k1]["UOMId"]?.ToString() + "'");
                                double Ends = 0;
                                double MRP = 0;
                                double TQTY = 0;
                                double WP = 0;
                                double NQTY = 0;
                                double ADJ = 0;
                                double FIN = 0;
                                byte Type = 1;
                                // Sums the quantity columns across the group. Example: two rows
                                // with NetQuantity 2 and 3 and Ends 1 and 1 give one target row
                                // with NetQuantity 5 and Ends 2.
                                for (int k2 = 0; k2 < ToInserted.Length; k2++)
                                {
                                    Ends = Convert.ToDouble(Ends) + Convert.ToDouble(ToInserted[k2]["Ends"]);
                                    MRP = Convert.ToDouble(MRP) + Convert.ToDouble(ToInserted[k2]["MaterialRequiredPer"]);
                                    TQTY = Convert.ToDouble(TQTY) + Convert.ToDouble(ToInserted[k2]["TotalQuantity"]);
                                    WP = Convert.ToDouble(WP) + Convert.ToDouble(ToInserted[k2]["WastePercentage"]);
                                    NQTY = Convert.ToDouble(NQTY) + Convert.ToDouble(ToInserted[k2]["NetQuantity"]);
                                    ADJ = Convert.ToDouble(ADJ) + Convert.ToDouble(ToInserted[k2]["AdjustQuantity"]);
                                    FIN = Convert.ToDouble(FIN) + Convert.ToDouble(ToInserted[k2]["FinalQuantity"]);
                                }
                                // The key columns come from the first row of the group, and the
                                // summed values fill the rest.
                                tbl1.Rows.Add(tbl.Rows[k1]["ProcessForItemId"], tbl.Rows[k1]["ItemId"], tbl.Rows[k1]["SKUId"],
                                         tbl.Rows[k1]["RequiredQuantity"], tbl.Rows[k1]["ProcessForQty"], MRP,
                                         TQTY, WP, NQTY, tbl.Rows[k1]["UOMId"],
                                         Ends, ADJ, FIN, tbl.Rows[k1]["Type"]);
                            }
                        }
                        //Creating For AutoNumberDTO
                        autoNumberDTO = new AutoNumberDTO();
                        // This reservation uses TempDAL, not GenericDal, so these numbers belong
                        // to TempDAL's transaction and are committed with it at the end. The block
                        // covers only this detail's target rows and is taken once per detail.
                        autoNumberDTO = TempDAL.GetNumber(tbl1.Rows.Count, "INDENT", LoginDTO);
                        //Sending For Bine Data
                        for (int k1 = 0; k1 < tbl1.Rows.Count; k1++)
                        {
                            IndentMaterialDTO im = new IndentMaterialDTO();
                            // Part-wise row k1 takes StartNumber+k1, so the first row takes
                            // StartNumber itself.
                            im.IndentMaterialId = (autoNumberDTO.StartNumber + k1);
                            im.IndentDetailId = indent.IndentDetailArray[j].Id;
                            im.ProcessId = -1;
                            // The serial number is read from the material list as it grows.
                            // Example: with three materials, the first part-wise row gets 4, the
                            // next gets 5, because each row is appended before the next is
                            // numbered.
                            im.IndentMaterialSlNo = Convert.ToInt16(indent.IndentDetailArray[j].IndentMaterialArray.Count + 1);
                            im.IndentMaterialLevel = 0;
                            im.ProcessForItemId = Convert.ToInt32(tbl1.Rows[k1]["ProcessForItemId"]);
                            im.IndentMaterialProcessForQty = Convert.ToDouble(tbl1.Rows[k1]["ProcessForQty"]);
                            im.IndentMaterialMaterialSlNo = 1;
                            im.ItemId = Convert.ToInt32(tbl1.Rows[k1]["ItemId"]);
                            im.SKUId = Convert.ToInt32(tbl1.Rows[k1]["SKUId"]);
                            im.UOMId = Convert.ToInt32(tbl1.Rows[k1]["UOMId"]);
                            im.IndentMaterialRequiredQuantity = Convert.ToDouble(tbl1.Rows[k1]["RequiredQuantity"]);
                            im.IndentMaterialMaterialRequiredPer = Convert.ToDouble(tbl1.Rows[k1]["MaterialRequiredPer"]);
                            im.IndentMaterialTotalQuantity = Convert.ToDouble(tbl1.Rows[k1]["TotalQuantity"]);
                            im.IndentMaterialWastePercentage = Convert.ToDouble(tbl1.Rows[k1]["WastePercentage"]);
                            im.IndentMaterialNetQuantity = Convert.ToDouble(tbl1.Rows[k1]["NetQuantity"]);
                            im.IndentMaterialEnds = Convert.ToDouble(tbl1.Rows[k1]["Ends"]);
                            im.IndentMaterialAdjustQuantity = Convert.ToDouble(tbl1.Rows[k1]["AdjustQuantity"]);
                            im.IndentMaterialFinalQuantity = Convert.ToDouble(tbl1.Rows[k1]["RequiredQuantity"]); //FinalQuantity is equal to Required Quantity at the time of saving
                            im.IndentMaterialType = Convert.ToByte(tbl1.Rows[k1]["Type"]);
                            // TypeOfData 2 tags the row as part-wise, which keeps it out of the
                            // TypeOfData 0 filter above.
                            im.IndentMaterialTypeOfData = 2;
                            TalraVia.Poco.IndentMaterial indentMat = iCommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.IndentMaterial>(im);
                            // The row is appended to the persistent detail only. The DTO's
                            // material list does not receive it, so later DTO-based steps do not
                            // see part-wise rows.
                            indentMat.IndentDetail = indent.IndentDetailArray[j];
                            indent.IndentDetailArray[j].IndentMaterialArray.Add(indentMat);
                            PartWiseCount++;
                        }
                    }
                    //Ended
                    EventLogDTO eventLogDTO = new EventLogDTO();
                    // An event log is built only for non-bulk saves; the bulk path uses
                    // SaveWithoutEvent and never reads it.
                    if (!IsBulk)
                    {
                        eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Save Indent",
                        "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP,
                Convert.ToInt32(AdminDAL.Constant.EntityClassTypes.DevadminTransaction.IND),
                -1, -1, indent.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    }
                    // SaveType tells WorkOrderAllocationSave whether the order was inserted (0) or
                    // updated (1).
                    int SaveType = 0;
                    // New order: it gets a number, joins or opens a combined group, gets its
                    // allocation, and is saved whole with its details and materials.
                    if (ID == 0)
                    {
                        // IsSingle 1 means orders are grouped by routing, and their numbers may
                        // share a base with a /n suffix.
                        if (IndentDTOs[i].IsSingle == 1)
                        {
                            // The first order seeds the tracked routing. Later orders are compared
                            // against the routing of the order that opened the current group.
                            if (i == 0)
                                CombineIndentId = IndentDTOs[i].IndentDetailArray[0].RoutingId;
                            else
                            {
                                // On a routing change, ss and ss1 are cleared so the next order of
                                // nature 1 takes a fresh base number. The first DTO's
                                // CombineIndentId is set to this order's id, and later orders read
                                // it as the group head.
                                if (CombineIndentId != IndentDTOs[i].IndentDetailArray[0].RoutingId)
                                {
                                    CombineIndentId = IndentDTOs[i].IndentDetailArray[0].RoutingId;
                                    ss = "";
                                    ss1 = 0;
                                    IndentDTOs[0].CombineIndentId = indent.Id;
                                }
                            }
                            // Nature 1 produces suffixed numbers (base/n). Any other nature takes
                            // a plain number in the branch further down.
                            if (IndentDTOs[i].IndentNature == 1)
                            {
                                // Combine 1: each order opens its own group. It gets a fresh base
                                // number and a suffix counted across the whole batch, and its
                                // combine id points to itself.
                                if (IndentDTOs[i].Combine == 1)
                                {
                                    // The number is generated only when the transaction type's
                                    // NOGenerationType is 0; otherwise the number converted from
                                    // the DTO stays. selList[0] is used below, so the type must
                                    // exist.
                                    IList<BIZTransactionType> selList = GenericDal.GetCondition<BIZTransactionType>("Id", indent.BizTransactionType.Id, OperationType.Equals, LoginDTO);
                                    if (selList.Count > 0)
                                    {
                                        if (selList[0].NOGenerationType == 0)
                                        {
                                            indent.IndentNumber = iVnoGenerationDLL.GetNextVnoWithSameSession(indent.BizTransactionType.Id, indent.IndentDate, LoginDTO, GenericDal);
                                        }
                                    }
                                    // The DTO keeps the bare base number, while the saved header
                                    // gets base plus suffix. Example: base WO-12 with ss1 now 1 is
                                    // saved as WO-12/1.
                                    ss = indent.IndentNumber;
                                    ss1 = ss1 + 1;
                                    IndentDTOs[i].IndentIndentNumber = indent.IndentNumber;
                                    indent.IndentNumber = ss + "/" + ss1.ToString();
                                    indent.CombineIndent.Id = indent.Id;
                                    IndentDTOs[i].CombineIndentId = indent.Id;
                                    sss = sss + " " + indent.IndentNumber;
                                    // The first detail's generated allocation is cleared before
                                    // the allocation call, so the call does not see an id left
                                    // over from the DTO.
                                    indent.IndentDetailArray[0].GenerateAllocation.Id = 0;
                                    // Both branches produce one allocation id and copy it to every
                                    // detail. The rejected branch calls the allocation save only
                                    // when at least one detail exists; the other branch calls it
                                    // unconditionally.
                                    if (IsRejected)
                                    {
                                        int alloId = 0;
                                        for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                        {
                                            if (j == 0)
                                            {
                                                alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                            }
                                            indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                        }
                                    }
                                    else
                                    {
                                        int alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                        for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                        {
                                            indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                        }
                                    }
                                    // Only when the transaction type has IsAllocation 0 and
                                    // AllocationNature 0 is the generated allocation also used as
                                    // the first detail's allocation.
                                    if (selList[0].IsAllocation == 0)
                                    {
                                        //if system generated do nothing.Already GenerateAllocation DTO is fed
                                        if (selList[0].AllocationNature == Convert.ToByte(0))
                                        {
                                            indent.IndentDetailArray[0].Allocation.Id = indent.IndentDetailArray[0].GenerateAllocation.Id;
                                        }
                                        else
                                        {
                                        }
                                    }
                                    else
                                    {
                                    }

                                    // Non-bulk saves write the event log with the order. Bulk
                                    // saves mark the order Confirmed and save it without an event.
                                    if (!IsBulk)
                                    {
                                        GenericDal.Save(indent, LoginDTO, eventLogDTO);
                                    }
                                    else
                                    {
                                        indent.Status = Convert.ToByte(DevadminDAL.Constant.EntityConstant.TransactionStatus.Confirmed);
                                        GenericDal.SaveWithoutEvent(indent, LoginDTO);
                                    }
                                    SaveType = 0;
                                }
                                else
                                {
                                    // An empty ss means no group base exists yet (first order, or
                                    // just after a routing change), so this order generates the
                                    // base number and takes the next suffix.
                                    if (ss == "")
                                    {
                                        IList<BIZTransactionType> selList = GenericDal.GetCondition<BIZTransactionType>("Id", indent.BizTransactionType.Id, OperationType.Equals, LoginDTO);
                                        if (selList.Count > 0)
                                        {
                                            if (selList[0].NOGenerationType == 0)
                                            {
                                                indent.IndentNumber = iVnoGenerationDLL.GetNextVnoWithSameSession(indent.BizTransactionType.Id, indent.IndentDate, LoginDTO, GenericDal);
                                            }
                                        }
                                        ss = indent.IndentNumber;
                                        ss1 = ss1 + 1;
                                        IndentDTOs[i].IndentIndentNumber = indent.IndentNumber;
                                        indent.IndentNumber = ss + "/" + ss1.ToString();
                                        // With Combine 0, only the batch's first order becomes its
                                        // own group head. Any other order here points to the head
                                        // id stored on the first DTO.
                                        if (IndentDTOs[i].Combine == 0 && i == 0)
                                        {
                                            //For Single Indent
                                            indent.CombineIndent.Id = indent.Id;
                                            IndentDTOs[i].CombineIndentId = indent.Id;
                                        }
                                        else
                                        {
                                            // This reads IndentDTOs[0].CombineIndentId, which is
                                            // set either when the first order was saved or when a
                                            // routing change was detected for this order.
                                            indent.CombineIndent.Id = IndentDTOs[0].CombineIndentId;
                                        }
                                        sss = sss + " " + indent.IndentNumber;
                                        indent.IndentDetailArray[0].GenerateAllocation.Id = 0;
                                        if (IsRejected)
                                        {
                                            int alloId = 0;
                                            for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                            {
                                                if (j == 0)
                                                {
                                                    alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                                }
                                                indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                            }
                                        }
                                        else
                                        {
                                            int alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                            for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                            {
                                                indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                            }
                                        }

                                        if (selList[0].IsAllocation == 0)
                                        {
                                            //if system generated do nothing.Already GenerateAllocation DTO is fed
                                            if (selList[0].AllocationNature == Convert.ToByte(0))
                                            {
                                                indent.IndentDetailArray[0].Allocation.Id = indent.IndentDetailArray[0].GenerateAllocation.Id;
                                            }
                                            else
                                            {
                                            }
                                        }
                                        else
                                        {

                                        }
                                        if (!IsBulk)
                                        {
                                            GenericDal.Save(indent, LoginDTO, eventLogDTO);
                                        }
                                        else
                                        {
                                            indent.Status = Convert.ToByte(DevadminDAL.Constant.EntityConstant.TransactionStatus.Confirmed);
                                            GenericDal.SaveWithoutEvent(indent, LoginDTO);
                                        }
                                        SaveType = 0;
                                    }
                                    else
                                    {
                                        // A base already exists, so no number is generated. The
                                        // order takes the next suffix, e.g. WO-12/2 then WO-12/3,
                                        // and points to the group head on the first DTO.
                                        ss1 = ss1 + 1;
                                        indent.IndentNumber = ss + "/" + ss1.ToString();
                                        indent.CombineIndent.Id = IndentDTOs[0].CombineIndentId;
                                        // The DTO records this order's own id, while the saved
                                        // header points to the group head.
                                        IndentDTOs[i].CombineIndentId = indent.Id;
                                        IndentDTOs[i].IndentIndentNumber = indent.IndentNumber;
                                        sss = sss + " " + indent.IndentNumber;
                                        // The transaction type is read here only for the
                                        // allocation settings; selList[0] is read without a count
                                        // check.
                                        IList<BIZTransactionType> selList = GenericDal.GetCondition<BIZTransactionType>("Id", indent.BizTransactionType.Id, OperationType.Equals, LoginDTO);
                                        indent.IndentDetailArray[0].GenerateAllocation.Id = 0;
                                        if (IsRejected)
                                        {
                                            int alloId = 0;
                                            for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                            {
                                                if (j == 0)
                                                {
                                                    alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                                }
                                                indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                            }
                                        }
                                        else
                                        {
                                            int alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                            for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                            {
                                                indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                            }
                                        }
                                        if (selList[0].IsAllocation == 0)
                                        {
                                            //if system generated do nothing.Already GenerateAllocation DTO is fed
                                            if (selList[0].AllocationNature == Convert.ToByte(0))
                                            {
                                                indent.IndentDetailArray[0].Allocation.Id = indent.IndentDetailArray[0].GenerateAllocation.Id;
                                            }
                                            else
                                            {
                                            }
                                        }
                                        else
                                        {
                                        }
                                        if (!IsBulk)
                                        {
                                            GenericDal.Save(indent, LoginDTO, eventLogDTO);
                                        }
                                        else
                                        {
                                            indent.Status = Convert.ToByte(DevadminDAL.Constant.EntityConstant.TransactionStatus.Confirmed);
                                            GenericDal.SaveWithoutEvent(indent, LoginDTO);
                                        }
                                        SaveType = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Orders of a nature other than 1 get a plain number with no
                                // suffix. The batch's first order heads the group, and the others
                                // point to it.
                                IList<BIZTransactionType> selList = GenericDal.GetCondition<BIZTransactionType>("Id", indent.BizTransactionType.Id, OperationType.Equals, LoginDTO);
                                if (selList.Count > 0)
                                {
                                    if (selList[0].NOGenerationType == 0)
                                    {
                                        indent.IndentNumber = iVnoGenerationDLL.GetNextVnoWithSameSession(indent.BizTransactionType.Id, indent.IndentDate, LoginDTO, GenericDal);
                                    }
                                }
                                if (i == 0)
                                {
                                    indent.CombineIndent.Id = indent.Id;
                                    IndentDTOs[0].CombineIndentId = indent.Id;
                                }
                                else
                                {
                                    indent.CombineIndent.Id = IndentDTOs[0].CombineIndentId;
                                }
                                sss = sss + " " + indent.IndentNumber;
                                indent.IndentDetailArray[0].GenerateAllocation.Id = 0;
                                if (IsRejected)
                                {
                                    int alloId = 0;
                                    for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                    {
                                        if (j == 0)
                                        {
                                            alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                        }
                                        indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                    }
                                }
                                else
                                {
                                    int alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                    for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                    {
                                        indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                    }
                                }
                                if (selList[0].IsAllocation == 0)
                                {
                                    //if system generated do nothing.Already GenerateAllocation DTO is fed
                                    if (selList[0].AllocationNature == Convert.ToByte(0))
                                    {
                                        indent.IndentDetailArray[0].Allocation.Id = indent.IndentDetailArray[0].GenerateAllocation.Id;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                }
                                if (!IsBulk)
                                {
                                    GenericDal.Save(indent, LoginDTO, eventLogDTO);
                                }
                                else
                                {
                                    indent.Status = Convert.ToByte(DevadminDAL.Constant.EntityConstant.TransactionStatus.Confirmed);
                                    GenericDal.SaveWithoutEvent(indent, LoginDTO);
                                }
                                SaveType = 0;
                            }
                        }
                        else
                        {
                            // Orders with IsSingle other than 1 follow the same plain numbering
                            // and first-order grouping as the branch above, without any routing
                            // tracking.
                            IList<BIZTransactionType> selList = GenericDal.GetCondition<BIZTransactionType>("Id", indent.BizTransactionType.Id, OperationType.Equals, LoginDTO);
                            if (selList.Count > 0)
                            {
                                if (selList[0].NOGenerationType == 0)
                                {
                                    indent.IndentNumber = iVnoGenerationDLL.GetNextVnoWithSameSession(indent.BizTransactionType.Id, indent.IndentDate, LoginDTO, GenericDal);
                                }
                            }
                            if (i == 0)
                            {
                                indent.CombineIndent.Id = indent.Id;
                                IndentDTOs[0].CombineIndentId = indent.Id;
                            }
                            else
                            {
                                indent.CombineIndent.Id = IndentDTOs[0].CombineIndentId;
                            }
                            sss = sss + " " + indent.IndentNumber;
                            indent.IndentDetailArray[0].GenerateAllocation.Id = 0;
                            if (IsRejected)
                            {
                                int alloId = 0;
                                for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                    }
                                    indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                }
                            }
                            else
                            {
                                int alloId = iMAllocationLibBLL.MAllocationSaveIndent(indent, selList[0], EntityConstant.ObjectIndent, LoginDTO, GenericDal);
                                for (int j = 0; j < indent.IndentDetailArray.Count; j++)
                                {
                                    indent.IndentDetailArray[j].GenerateAllocation.Id = alloId;
                                }
                            }
                            if (selList[0].IsAllocation == 0)
                            {
                                //if system generated do nothing.Already GenerateAllocation DTO is fed
                                if (selList[0].AllocationNature == Convert.ToByte(0))
                                {
                                    indent.IndentDetailArray[0].Allocation.Id = indent.IndentDetailArray[0].GenerateAllocation.Id;
                                }
                                else
                                {
                                }
                            }
                            else
                            {
                            }
                            if (!IsBulk)
                            {
                                GenericDal.Save(indent, LoginDTO, eventLogDTO);
                            }
                            else
                            {
                                indent.Status = Convert.ToByte(DevadminDAL.Constant.EntityConstant.TransactionStatus.Confirmed);
                                GenericDal.SaveWithoutEvent(indent, LoginDTO);
                            }
                            SaveType = 0;
                        }

                    }
                    else
                    {
                        // Existing order: the header itself is not saved here. Each detail is
                        // saved or updated separately, followed by its materials, and numbering
                        // and allocation are left unchanged.
                        iIndentDAL = new IndentDAL();
                        bool IsUpdate = true;
                        // The details are taken off the header so that each can be written on its
                        // own with its header id restored.
                        IList<TalraVia.Poco.IndentDetail> indentDetailList = indent.IndentDetailArray;
                        indent.IndentDetailArray = new List<TalraVia.Poco.IndentDetail>();
                        // For updates, sss becomes this order's current number rather than gaining
                        // another entry.
                        sss = indent.IndentNumber;
                        for (int k = 0; k < indentDetailList.Count; k++)
                        {
                            // The header id comes from ID, the id as sent, so the detail keeps
                            // pointing at the existing order.
                            indentDetailList[k].Indent.Id = ID;
                            GenericDal.SaveOrUpdateGeneric(indentDetailList[k], LoginDTO);
                            for (int j = 0; j < indentDetailList[k].IndentMaterialArray.Count; j++)
                            {
                                // Materials with id 0 are inserted. Ones that already have an id,
                                // including part-wise rows numbered above, go through
                                // save-or-update. Every material is first re-pointed at its
                                // detail's id.
                                if (indentDetailList[k].IndentMaterialArray[j].Id == 0)
                                {
                                    indentDetailList[k].IndentMaterialArray[j].IndentDetail.Id = indentDetailList[k].Id;
                                    GenericDal.Save(indentDetailList[k].IndentMaterialArray[j], LoginDTO);
                                }
                                else
                                {
                                    indentDetailList[k].IndentMaterialArray[j].IndentDetail.Id = indentDetailList[k].Id;
                                    GenericDal.SaveOrUpdateGeneric(indentDetailList[k].IndentMaterialArray[j], LoginDTO);
                                }
                            }
                        }
                        // SaveType 1 tells the allocation step that the order was updated, not
                        // inserted.
                        SaveType = 1;
                    }
                    //Allocation2
                    iAllocationLib.WorkOrderAllocationSave(IndentDTOs[i], indent, SaveType, Convert.ToInt32(EntityClassTypes.DevadminTransaction.IND), LoginDTO, GenericDal, i);
                    // Flushing pushes the pending inserts and updates to the database, so the
                    // pegging and part-wise steps that follow on the same session can find these
                    // rows.
                    GenericDal.SessionFlush();
                    // Pegging and part-wise detail run once per order, after the order's own rows
                    // are written.
                    InsertPegging(indent.Id, IndentDTOs[i], LoginDTO, GenericDal);
                    InsertPartWiseDetail(indent, LoginDTO, GenericDal);
                }
                // Whether the batch is closed on rejection depends only on the first order's
                // transaction type.
                BIZTransactionType firstBizTransactionType = GenericDal.Get<BIZTransactionType>(IndentDTOs[0].BizTransactionTypeId, LoginDTO);
                if (firstBizTransactionType.BIZTransactionTypeClassId == Convert.ToInt32(EntityClassTypes.BIZTransactionTypeClassType.Rejected))
                {
                    for (int i = 0; i < IndentDTOs.Count; i++)
                    {
                        // Each order flagged for auto-close runs the closing statements. The
                        // statements are built from the first order's first detail, so every
                        // flagged order closes the same group.
                        if (IndentDTOs[i].IsProductionAutoCloseDuringRejection == 1)
                        {
                            // The detail named by the document id is loaded to find its indent;
                            // that indent's id is then used as the combine id of the group to
                            // close.
                            TalraVia.Poco.IndentDetail indDet = GenericDal.Get<TalraVia.Poco.IndentDetail>(IndentDTOs[0].IndentDetailArray[0].IndentDetailDocumentId, LoginDTO);
                            {
                                // Sets release status 5 on every detail of every indent in that
                                // combined group.
                                ss = "UPDATE TINDENTDETAIL SET RELEASESTATUS=5 WHERE INDENTID  IN(select INDENTID from TINDENT WHERE COMBINEINDENTID=" + indDet.Indent.Id.ToString() + ")";
                                GenericDal.ExceuteUpdateQuery(ss, LoginDTO);
                            }
                            {
                                // Sets status 4 on every indent in that combined group. Both
                                // statements run on GenericDal inside the same transaction as the
                                // save.
                                ss = "UPDATE TINDENT SET STATUS=4 WHERE INDENTID  IN(select INDENTID from TINDENT WHERE COMBINEINDENTID=" + indDet.Indent.Id.ToString() + ")";
                                GenericDal.ExceuteUpdateQuery(ss, LoginDTO);
                            }
                        }
                    }
                }
                // When the session was created here, stock postings and resources are written and
                // then committed. The else branch does the same work but leaves the commit to the
                // caller.
                if (IsGenericDalCreated == 1)
                {
                    for (int i = 0; i < IndentDTOs.Count; i++)
                    {
                        for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                        {
                            if (IsProductionAutoCloseDuringRejectionCalled == false)
                            {
                                // Runs the stock-ledger procedure once per detail, passing the
                                // indent object constant, the order's IndentId, its transaction
                                // type, the detail id, its work centre and a final 1.
                                GenericDal.ExceuteQuery("exec POSTSTOCKLEDGERINDENTDETAIL " + EntityConstant.ObjectIndent.ToString()
                                +"," + IndentDTOs[i].IndentId.ToString()
                               + "," + IndentDTOs[i].BizTransactionTypeId.ToString()
                               + "," + IndentDTOs[i].IndentDetailArray[j].IndentDetailId.ToString()
                               + "," + IndentDTOs[i].WorkCenterId.ToString()
                               + ",1"
                               , LoginDTO);
                            }
                            // Resources are saved only for details that have any, after the detail
                            // ids were assigned in the main loop.
                            if (IndentDTOs[i].IndentDetailArray[j].IndentResourceArray.Count > 0)
                            {
                                SaveIndentResourceNew(IndentDTOs[i].IndentDetailArray[j].IndentResourceArray, LoginDTO, GenericDal);
                                ss = "update TINDENTDETAIL set RELEASESTATUS=0, RELEASEDATE='" + IndentDTOs[i].IndentIndentDate.ToString("dd-MMM-yyyy") + "' where INDENTDETAILID=" + IndentDTOs[i].IndentDetailArray[j].IndentDetailId.ToString();
                            }
                        }
                    }
                    // Commits all order writes, allocations, pegging, closing statements and
                    // postings at once. Any earlier exception skips this and triggers the
                    // rollbacks instead.
                    GenericDal.Commit();
                }
                else
                {
                    // The caller's session receives the same postings and resource saves but is
                    // not committed here.
                    for (int i = 0; i < IndentDTOs.Count; i++)
                    {
                        for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                        {
                            if (IsProductionAutoCloseDuringRejectionCalled == false)
                            {
                                GenericDal.ExceuteQuery("exec POSTSTOCKLEDGERINDENTDETAIL " + EntityConstant.ObjectIndent.ToString()
                                + "," + IndentDTOs[i].IndentId.ToString() + "," + IndentDTOs[i].BizTransactionTypeId.ToString()
                               + "," + IndentDTOs[i].IndentDetailArray[j].IndentDetailId.ToString()
                               + "," + IndentDTOs[i].WorkCenterId.ToString()
                               + ",1"
                               , LoginDTO);
                            }
                            if (IndentDTOs[i].IndentDetailArray[j].IndentResourceArray.Count > 0)
                            {
                                SaveIndentResourceNew(IndentDTOs[i].IndentDetailArray[j].IndentResourceArray, LoginDTO, GenericDal);
                                ss = "update TINDENTDETAIL set RELEASESTATUS=0, RELEASEDATE='" + IndentDTOs[i].IndentIndentDate.ToString("dd-MMM-yyyy") + "' where INDENTDETAILID=" + IndentDTOs[i].IndentDetailArray[j].IndentDetailId.ToString();
                            }
                        }
                    }
                    // Set once every detail of every order has been posted.
                    IsProductionAutoCloseDuringRejectionCalled = true;
                }
                // Commits the part-wise id reservations made on TempDAL. This happens after
                // GenericDal's commit when that session was created here.
                TempDAL.Commit();
                // Returns the numbers gathered in sss, e.g. " WO-12/1 WO-12/2" for two suffixed
                // new orders.
                return sss;
            }
            catch (Exception ex)
            {
                // Every session in use is rolled back, including a GenericDal supplied by the
                // caller, and the exception is then passed on.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                if (TempDAL1 != null)
                {
                    TempDAL1.Rollback();
                }
                if (TempDAL != null)
                {
                    TempDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // References are cleared on every exit. Sessions are not closed here; only their
                // commit or rollback above ends their work.
                iCommonFunctionFrameDAL = null;
                TempDAL = null;
                iFillFrameDLLEventLogDTO = null;
                iVnoGenerationDLL = null;
                iMAllocationLibBLL = null;
                iAllocationLib = null;
                iIndentDAL = null;
                TempDAL1 = null;
            }
        }
    }
}
