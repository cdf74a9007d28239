/*
 * Computes yarn requirements per colour and count for a woven fabric order and returns them as a
 * serialized list of FabricConstructionCalculationDTO. A database setting chooses between
 * INDIVIDUAL and OVERALL formulas, and the order quantity is first increased by waste percentages
 * taken from the first construction entry. The warp entries (ConstructionType 0) and the weft
 * entries (ConstructionType 1) are each expanded into a full stripe sequence by replaying marked
 * inner and outer repeat groups. Each sequence is then merged by colour, count, twist and
 * spandex/ikat type, split into component yarns, weighed, and merged again by colour and count
 * into final tables held in two DataSets. The final tables are flattened into result rows tagged
 * with ConstructionType codes 0 to 5. Counters, flags and scratch tables are shared between the
 * warp and weft phases, so the resets between phases are required.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.DBLevelSetting;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;
using Evrenia.FrameworkDAL.CustomCode;

namespace Evrenia.MMBLL.Fabric
{
    public partial class FabricBLL : IFabricBLL
    {
        /// <summary>
        /// Takes the order quantity, the construction entries and the login used to read the yarn
        /// calculation setting, and returns the serialized result list. The entry list must not be
        /// empty: fabric-level values such as the waste percentages, TotalEnds, Width and Pick are
        /// read only from entry 0, and indexing an empty list throws before any table is built.
        /// Warp entries have ConstructionType 0 and weft entries have 1. Entries with any other
        /// value are skipped by both expansion passes, but they can still be matched when component
        /// yarns are looked up.
        /// </summary>
        public string GetFabricConstructionCalulationForWarping(int OrderQty, List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO> FabricConstructionDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Both data-access objects are created on each call and set to null in the finally
            // block. The setting DAL is read once, just below. The common-function DAL is used
            // only for the final serialization.
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IDBLevelSettingDAL iDBLevelSettingDAL =
             new DBLevelSettingDAL();
            

            // Any exception from the setting lookup, the table building or the serialization is
            // caught and thrown again, so callers get the exception and never a partial result
            // string.
            try
            {
                // These four variables are scratch holders that are pointed at new DataTable
                // instances many times. Once an instance has been added to a DataSet, the variable
                // is reassigned to a new table before further use, so the added table keeps its
                // rows. Clearing the same instance instead would empty the table already stored in
                // the DataSet.
                DataTable DTblFullTable, DTblFullTableWeft, DTblInnerTable, DTblOuterTable;
                DataSet dsWarping, dsWeft;

                // Total is a shared accumulator. In turn it holds the expanded warp end count, the
                // weft expansion sum, each group sum during the weft merges, and finally the
                // denominator for the weft shares. It is reset to 0 before each of these uses, and
                // the order of those resets matters.
                double Total;
                // TotalWeftEnds receives the expanded weft end count once the weft pass finishes.
                double TotalWeftEnds=0;
                // TotalWarpEnds sums the Ends of every row written to the warp full table,
                // including repeated copies and top-up rows. The TotalEnds comparison checks this
                // value.
                double TotalWarpEnds=0;
                // SpandexYarnWt and IkatYarnWt add up the YarnWt of every weight row whose
                // SSIkatType is 1 or 2 respectively, across warp and weft and in both modes. They
                // are returned in the ConstructionType 2 summary row, stored in the
                // SSWastePercentage and IkatWastePercentage properties.
                double SpandexYarnWt=0;
                double IkatYarnWt=0;
                // SpandexCnsValue and SpandexMtrValue are fixed factors in every OVERALL formula,
                // not only the spandex ones. Each weight is divided by SpandexCnsValue and
                // multiplied by SpandexMtrValue / 100, which together scale it by 0.045 / 70,
                // about 0.000643.
                double SpandexCnsValue = 70;
                double SpandexMtrValue = 4.5;
                // MtrToYd, GramToLPI and OzToLBS are fixed factors in the INDIVIDUAL formulas.
                // They are applied in order: multiply by MtrToYd, divide by GramToLPI, then divide
                // by OzToLBS. The combined factor is about 0.000591076 per end, before dividing by
                // the yarn count.
                double MtrToYd = 1.0936;
                double GramToLPI = 840;
                double OzToLBS = 2.2026;
                // WarpTwistOrderQty keeps the increased order quantity for the weft phase. It
                // stays 0 when the setting is neither INDIVIDUAL nor OVERALL, but in that case no
                // weight formula runs anyway.
                int WarpTwistOrderQty = 0;
                // Count is the running serial number written into the Slno column of the full
                // tables. It starts at 1 and goes up by one for each row added, including repeated
                // copies. It is unrelated to the Count column, which holds the yarn's single
                // count.
                int Count = 1;
                string YarnCalculationType="";
                // WarpingMeters and SizingMeters stay 0 unless the INDIVIDUAL branch sets them.
                // Both are returned on the first result entry.
                double WarpingMeters=0;
                double SizingMeters=0;
                List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO> lstFabricCnstn = new List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO>();
                List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO> FabricConstructionCalculationDTO_CostYarnConsumption = new List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO>();
                List<Evrenia.FrameworkDAL.DTO.DBLevelSetting.DBLevelSettingDTO> DBSettingDTO_YarnCalculationType = new List<Evrenia.FrameworkDAL.DTO.DBLevelSetting.DBLevelSettingDTO>();

                // Reads the database-level yarn calculation setting for this login, and only the
                // first returned entry is used. An empty result falls back to OVERALL. Any other
                // string matches neither mode, so both weight sections are skipped and the weight
                // tables stay empty.
                DBSettingDTO_YarnCalculationType = iDBLevelSettingDAL.GetYarnCalculationType(LoginDTO);

                if (DBSettingDTO_YarnCalculationType.Count != 0)
                {
                    YarnCalculationType = DBSettingDTO_YarnCalculationType[0].DBLevelSettingYarnCalculationType;
                }
                else
                {
                    YarnCalculationType = "OVERALL";
                }
                
                // INDIVIDUAL adds only the selvedge and count waste to the order. Crimp and
                // warping/sizing waste are applied afterwards to derive WarpingMeters and are not
                // added to the order.
                if (YarnCalculationType == "INDIVIDUAL")
                {
                    // Convert.ToInt32 rounds the waste to a whole number, with halves going to the
                    // even neighbour. Example: OrderQty 1000 with 2% selvedge and 3% count waste
                    // gives 1000 + 50 = 1050. OrderQty 1001 with the same values gives 1001 +
                    // ToInt32(50.05) = 1051.
                    OrderQty = OrderQty + Convert.ToInt32(OrderQty * (FabricConstructionDTOs[0].SelvedgeWastePerCentage + FabricConstructionDTOs[0].CountWastePercentage) / 100);
                    SizingMeters = OrderQty;
                    // Removes the crimp percentage, then subtracts WarpingSizingWastePerCentage as
                    // a plain number rather than as a percentage. Example: SizingMeters 1050,
                    // crimp 10 and warping/sizing 5 give 1050 × 90 / 100 − 5 = 940.
                    double netyarnweight = SizingMeters * (100 - FabricConstructionDTOs[0].WeaverCrimpPercentage) / 100 - FabricConstructionDTOs[0].WarpingSizingWastePerCentage;
                    // WarpingMeters is set only in INDIVIDUAL mode. In OVERALL mode it stays 0,
                    // and only in INDIVIDUAL mode is it the multiplier for the weft totals in WeftFinalTable.
                    WarpingMeters = netyarnweight;
                    // Keeps the increased quantity so the weft phase can rebuild its waste
                    // quantities from it.
                    WarpTwistOrderQty = OrderQty;
                }
                else if (YarnCalculationType == "OVERALL")
                {
                    // OVERALL adds seven waste percentages of entry 0 in one step, crimp included.
                    // Example: OrderQty 1000 with percentages summing to 20 becomes 1200.
                    // WarpingMeters and SizingMeters stay 0 in this mode.
                    OrderQty = OrderQty + Convert.ToInt32(OrderQty * (FabricConstructionDTOs[0].ProcurementWastePerCentage + FabricConstructionDTOs[0].SelvedgeWastePerCentage + FabricConstructionDTOs[0].DyeingWastePerCentage + FabricConstructionDTOs[0].WarpingSizingWastePerCentage + FabricConstructionDTOs[0].WeaverWastePercentage + FabricConstructionDTOs[0].CountWastePercentage + FabricConstructionDTOs[0].WeaverCrimpPercentage) / 100);
                    WarpTwistOrderQty = OrderQty;
                }

                // dsWarping collects FullTableWarp, WarpCombineTable, WarpTwistTable,
                // WarpFinalTable and FinalWarpActualColorCountwiseEnds. dsWeft collects the
                // matching weft tables plus WeftCalTbl. Tables are read back by name at the end,
                // so the names must stay unique within each DataSet and must match those lookups.
                dsWarping = new DataSet("WarpProcessTables");
                dsWeft = new DataSet("WeftProcessTables");

                DTblFullTable = new DataTable("FullTableWarp");
                DTblFullTableWeft = new DataTable("FullTableWeft");
                DTblInnerTable = new DataTable("InnerTable");
                DTblOuterTable = new DataTable("OuterTable");
                // These two tables record each warp or weft entry's own Ends once, before any
                // repeat expansion. They are later merged by colour and count into the actual-ends
                // result rows.
                DataTable DTblActualCountColorwiseEndWarp = new DataTable("ColorCountActualWarpEnds");
                DataTable DTblActualCountColorwiseEndWeft = new DataTable("ColorCountActualWeftEnds");
                // ColorCountWt receives one row per colour and count after the warp and weft final
                // weights are combined. Its rows become the ConstructionType 5 results.
                DataTable DTblCountColorWt = new DataTable("ColorCountWt");

                DTblActualCountColorwiseEndWarp.Columns.Add("CountName", Type.GetType("System.String"));
                DTblActualCountColorwiseEndWarp.Columns.Add("Color", Type.GetType("System.String"));
                DTblActualCountColorwiseEndWarp.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblActualCountColorwiseEndWarp.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblActualCountColorwiseEndWarp.Columns.Add("Ends", Type.GetType("System.Int32"));

                DTblActualCountColorwiseEndWeft.Columns.Add("CountName", Type.GetType("System.String"));
                DTblActualCountColorwiseEndWeft.Columns.Add("Color", Type.GetType("System.String"));
                DTblActualCountColorwiseEndWeft.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblActualCountColorwiseEndWeft.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblActualCountColorwiseEndWeft.Columns.Add("Ends", Type.GetType("System.Int32"));

                // The full table is the expanded stripe sequence: one row per stripe in weaving
                // order, with every repeat written out. Rows are added by position, so the column
                // order matters: CountName, Color, CountId, ColorId, Ends, Slno, IsTwistCount,
                // IsTwistColor, Count, SSIkatType.
                DTblFullTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblFullTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblFullTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblFullTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblFullTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblFullTable.Columns.Add("Slno", Type.GetType("System.Int32"));
                DTblFullTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                DTblFullTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                DTblFullTable.Columns.Add("Count", Type.GetType("System.Double"));
                DTblFullTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                DTblFullTableWeft.Columns.Add("CountName", Type.GetType("System.String"));
                DTblFullTableWeft.Columns.Add("Color", Type.GetType("System.String"));
                DTblFullTableWeft.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblFullTableWeft.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblFullTableWeft.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblFullTableWeft.Columns.Add("Slno", Type.GetType("System.Int32"));
                DTblFullTableWeft.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                DTblFullTableWeft.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                DTblFullTableWeft.Columns.Add("Count", Type.GetType("System.Double"));
                DTblFullTableWeft.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                // InnerTable and OuterTable buffer the rows of the currently open inner and outer
                // repeat groups. They have no Slno column, so rows added to them carry nine values
                // with no serial number.
                DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                DTblOuterTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Count", Type.GetType("System.Double"));
                DTblOuterTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                DTblCountColorWt.Columns.Add("CountName", Type.GetType("System.String"));
                DTblCountColorWt.Columns.Add("Color", Type.GetType("System.String"));
                DTblCountColorWt.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblCountColorWt.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblCountColorWt.Columns.Add("YarnWt", Type.GetType("System.Double"));
                DTblCountColorWt.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                DTblCountColorWt.Columns.Add("NetYarnWt", Type.GetType("System.Double"));

                
                // In the warp pass, SinglebBigFlag is set while an inner group is open and
                // DoubleBigFlag while an outer group is open. A group opens on its first row with
                // a nonzero repeat mark and closes on the row with a positive repeat count.
                bool SinglebBigFlag = false;
                bool DoubleBigFlag = false;

                //Warp
                for (int Index = 0; Index <= FabricConstructionDTOs.Count - 1; Index++)
                {
                    // Only warp entries take part in this pass. List order is stripe order, and
                    // grouping relies on the marked rows coming before the row that carries the
                    // repeat count.
                    if (FabricConstructionDTOs[Index].ConstructionType == 0)
                    {
                        // Every warp entry is recorded here exactly once, whatever its repeat
                        // settings.
                        DTblActualCountColorwiseEndWarp.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends);
                        // A positive OuterRepeat makes this row the last row of an outer group.
                        // After the row is placed, the whole buffered outer group is replayed
                        // OuterRepeat − 1 more times.
                        if (FabricConstructionDTOs[Index].OuterRepeat > 0)
                        {
                            if (FabricConstructionDTOs[Index].InnerRepeat > 0)
                            {
                                // A positive InnerRepeat on the same row also closes an inner
                                // group. The row goes to the full table and to both buffers, so
                                // the inner replay below includes it and the later outer replay
                                // includes the expanded inner group.
                                DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                Count++;

                                SinglebBigFlag = false;
                                // Replays the buffered inner group InnerRepeat − 1 extra times,
                                // giving InnerRepeat copies in all. Each copy is also appended to
                                // the outer buffer, so the outer replay repeats the fully expanded
                                // inner group.
                                for (int i = 0; i < FabricConstructionDTOs[Index].InnerRepeat - 1; i++)
                                {
                                    for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                                    {
                                        DTblFullTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                        DTblOuterTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                        // Every replayed row adds its ends again, so TotalWarpEnds
                                        // counts each copy.
                                        TotalWarpEnds += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                                        Count++;
                                    }
                                }

                                // A new empty table replaces the inner buffer, so rows of the
                                // closed group are not replayed by the next inner group.
                                DTblInnerTable = new DataTable("InnerTable");
                                DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                                DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                                DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                                DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                            }
                            else
                            {
                                // With no inner group open and no inner mark, the row stands alone
                                // inside the outer group. It is written once and buffered only for
                                // the outer replay.
                                if (!SinglebBigFlag && FabricConstructionDTOs[Index].InnerRepeatMark == 0)
                                {
                                    DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                    Count++;
                                }
                                else
                                {
                                    // Otherwise the row opens or continues an inner group. The
                                    // inner buffer and its flag are not reset when this outer
                                    // group closes, so a later row with a positive InnerRepeat
                                    // also replays the rows buffered here.
                                    DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                    Count++;
                                    SinglebBigFlag = true;
                                }
                            }
                            // Replays every row buffered for the outer group OuterRepeat − 1 more
                            // times, into the full table only. Example: an outer buffer holding C
                            // (5 ends) and D (15 ends) with OuterRepeat 2 appends C D once more,
                            // adding 20 ends.
                            for (int i = 0; i < FabricConstructionDTOs[Index].OuterRepeat - 1; i++)
                            {
                                for (int j = 0; j < DTblOuterTable.Rows.Count; j++)
                                {
                                    // Outer copies get new Slno values and count toward
                                    // TotalWarpEnds like the original rows.
                                    DTblFullTable.Rows.Add(DTblOuterTable.Rows[j]["CountName"], DTblOuterTable.Rows[j]["Color"], DTblOuterTable.Rows[j]["CountId"], DTblOuterTable.Rows[j]["ColorId"], DTblOuterTable.Rows[j]["Ends"], Count, DTblOuterTable.Rows[j]["IsTwistCount"], DTblOuterTable.Rows[j]["IsTwistColor"], DTblOuterTable.Rows[j]["Count"], DTblOuterTable.Rows[j]["SSIkatType"]);
                                    TotalWarpEnds += Convert.ToDouble(DTblOuterTable.Rows[j]["Ends"]);
                                    Count++;
                                }
                            }
                            // Closing the outer group clears its flag and replaces its buffer, so
                            // the next marked row starts a new outer group.
                            DoubleBigFlag = false;
                            DTblOuterTable = new DataTable("OuterTable");
                            DTblOuterTable.Columns.Add("CountName", Type.GetType("System.String"));
                            DTblOuterTable.Columns.Add("Color", Type.GetType("System.String"));
                            DTblOuterTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("Count", Type.GetType("System.Double"));
                            DTblOuterTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                        }
                        else
                        {
                            // No outer group is open and this row has no outer mark, so nothing in
                            // this branch is written to the outer buffer.
                            if (!DoubleBigFlag && FabricConstructionDTOs[Index].OuterRepeatMark == 0)
                            {
                                if (FabricConstructionDTOs[Index].InnerRepeat > 0)
                                {
                                    // The row closes an inner group that sits outside any outer
                                    // group. It joins the inner buffer, which is then replayed
                                    // into the full table only.
                                    DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                    Count++;

                                    SinglebBigFlag = false;
                                    // Replays the inner buffer InnerRepeat − 1 more times.
                                    // Example: A (10 ends, InnerRepeatMark 1) followed by B (20
                                    // ends, InnerRepeat 3) leaves A B in the buffer. The full
                                    // table gets A B A B A B, with Slno 1 to 6 and 90 ends added
                                    // to TotalWarpEnds.
                                    for (int i = 0; i < FabricConstructionDTOs[Index].InnerRepeat - 1; i++)
                                    {
                                        for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                                        {
                                            DTblFullTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                            TotalWarpEnds += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                                            Count++;
                                        }
                                    }

                                    // Replaces the inner buffer once the group has been replayed.
                                    DTblInnerTable = new DataTable("InnerTable");
                                    DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                                }
                                else
                                {
                                    // When no inner group is open and the row has no inner mark,
                                    // it is a plain stripe outside both groups. It is written once
                                    // to the full table and nowhere else.
                                    if (!SinglebBigFlag && FabricConstructionDTOs[Index].InnerRepeatMark == 0)
                                    {
                                        DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                    }
                                    else
                                    {
                                        // A marked row, or any row while an inner group is open,
                                        // is buffered for the coming inner replay and keeps the
                                        // inner group open.
                                        DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                        SinglebBigFlag = true;
                                    }
                                }
                            }
                            else
                            {
                                // Inside an open outer group, every row is also added to the outer
                                // buffer, so the replay at the group's closing row includes it.
                                if (FabricConstructionDTOs[Index].InnerRepeat > 0)
                                {
                                    DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                    Count++;

                                    SinglebBigFlag = false;
                                    for (int i = 0; i < FabricConstructionDTOs[Index].InnerRepeat - 1; i++)
                                    {
                                        for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                                        {
                                            DTblFullTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                            // Inner copies also go to the outer buffer here, so
                                            // the outer replay repeats the inner group in its
                                            // expanded form.
                                            DTblOuterTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                            TotalWarpEnds += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                                            Count++;
                                        }
                                    }
                                    // Replaces the inner buffer before the next inner group can
                                    // start.
                                    DTblInnerTable = new DataTable("InnerTable");
                                    DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Double"));
                                }
                                else
                                {
                                    // Inside the outer group, an unmarked row with no inner group
                                    // open goes to the full table and the outer buffer only.
                                    if (!SinglebBigFlag && FabricConstructionDTOs[Index].InnerRepeatMark == 0)
                                    {
                                        DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                    }
                                    else
                                    {
                                        // A marked or grouped row inside the outer group goes to
                                        // all three tables and keeps the inner group open.
                                        DTblFullTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        TotalWarpEnds += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                        SinglebBigFlag = true;
                                    }
                                }
                            }

                            // Marks the outer group as open from its first marked row until a row with
                            // OuterRepeat > 0 closes it.
                            DoubleBigFlag = DoubleBigFlag || FabricConstructionDTOs[Index].OuterRepeatMark != 0;
                        }
                    }
                }

                // When entry 0's TotalEnds exceeds the expanded warp ends, the whole sequence is
                // tiled, then topped up row by row until the end count equals TotalEnds. The
                // TotalWarpEnds > 0 test keeps the quotient below from dividing by zero; with no
                // warp ends the sequence is left unchanged.
                if (FabricConstructionDTOs[0].TotalEnds > TotalWarpEnds && TotalWarpEnds>0)
                {
                    // Only the integer part of TotalEnds / TotalWarpEnds is used, read from the
                    // quotient's text by splitting at '.'. Example: TotalEnds 2000 with 90
                    // expanded ends gives 22.22…, so Result[0] is "22".
                    string[] Result = (FabricConstructionDTOs[0].TotalEnds / TotalWarpEnds).ToString().Split(new char[] { '.' });
                    DTblInnerTable = new DataTable("TempTable");
                    DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                    DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                    DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                    DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                    DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                    DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                    DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                    DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                    DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                    // A snapshot of the expanded sequence is taken first, so the tiling loops read
                    // a fixed set of rows while the full table grows.
                    for (int j = 0; j < DTblFullTable.Rows.Count; j++)
                    {

                        DTblInnerTable.Rows.Add(DTblFullTable.Rows[j]["CountName"], DTblFullTable.Rows[j]["Color"], DTblFullTable.Rows[j]["CountId"], DTblFullTable.Rows[j]["ColorId"], DTblFullTable.Rows[j]["Ends"], DTblFullTable.Rows[j]["IsTwistCount"], DTblFullTable.Rows[j]["IsTwistColor"], DTblFullTable.Rows[j]["Count"], DTblFullTable.Rows[j]["SSIkatType"]);
                    }

                    // Adds Result[0] − 1 more copies, making Result[0] copies in all. Continuing
                    // the example, 21 more copies of 90 ends bring TotalWarpEnds to 1980. Slno
                    // keeps counting from where the expansion stopped.
                    for (int i = 0; i < Convert.ToInt32(Result[0]) - 1; i++)
                    {
                        for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                        {
                            DTblFullTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                            TotalWarpEnds += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                            Count++;
                        }
                    }
                    
                    // Tops up the remaining ends starting from the first row of the sequence. A
                    // row that still leaves ends missing is added whole. The first row that would
                    // reach or pass TotalEnds is added with only the remaining ends. Example: with
                    // 20 ends left, A (10) is added whole to reach 1990, then B (20) is added with
                    // 10 ends to reach 2000.
                    for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                    {
                        // When the quotient is exact, for example 2000 over 100 ends, the tiling
                        // already reaches TotalEnds and this test adds nothing.
                        if (FabricConstructionDTOs[0].TotalEnds > TotalWarpEnds)
                        {
                            if (FabricConstructionDTOs[0].TotalEnds > TotalWarpEnds + Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]))
                            {
                                // SSIkatType is read from row j of the full table. That row holds
                                // the same values as snapshot row j, because the snapshot was
                                // copied from the full table in order.
                                DTblFullTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblFullTable.Rows[j]["SSIkatType"]);
                                TotalWarpEnds += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                                Count++;
                            }
                            else
                            {
                                // Adds the last row with only the ends still missing, after which
                                // TotalWarpEnds equals TotalEnds.
                                DTblFullTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], FabricConstructionDTOs[0].TotalEnds - TotalWarpEnds, Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblFullTable.Rows[j]["SSIkatType"]);
                                TotalWarpEnds = TotalWarpEnds + FabricConstructionDTOs[0].TotalEnds - TotalWarpEnds;
                                Count++;
                                // Setting j past the row count ends the top-up loop once TotalEnds
                                // is reached.
                                j = DTblInnerTable.Rows.Count + 1;
                            }
                        }
                    }
                }
                // The expanded warp sequence is final here and is stored as FullTableWarp.
                dsWarping.Tables.Add(DTblFullTable);

                // Total receives the final warp end count and TotalWarpEnds is cleared. Total is
                // cleared again before the weft pass, which counts its own ends.
                Total = TotalWarpEnds;
                TotalWarpEnds = 0;
                // WarpCombineTable merges the expanded sequence into one row per distinct
                // combination of ColorId, CountId, IsTwistColor, IsTwistCount, Count and
                // SSIkatType. Rows follow order of first appearance, and Ends is summed over all
                // stripes with that combination.
                DataTable Dtbl = new DataTable("WarpCombineTable");
                Dtbl.Columns.Add("CountName", Type.GetType("System.String"));
                Dtbl.Columns.Add("Color", Type.GetType("System.String"));
                Dtbl.Columns.Add("CountId", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("ColorId", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("Ends", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("Count", Type.GetType("System.Double"));
                Dtbl.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                double i1 = 0;

                for (int i = 0; i < DTblFullTable.Rows.Count; i++)
                {
                    // A combination already in the combine table was summed at its first
                    // appearance, so later rows with the same key are skipped. The filter compares
                    // every key column, so two stripes that differ only in spandex/ikat type or
                    // single count stay separate.
                    DataRow[] Drw = Dtbl.Select("ColorId='" + DTblFullTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblFullTable.Rows[i]["CountId"].ToString() + "' and IsTwistColor='" + DTblFullTable.Rows[i]["IsTwistColor"].ToString() + "' and IsTwistCount='" + DTblFullTable.Rows[i]["IsTwistCount"].ToString() + "' and Count='" + DTblFullTable.Rows[i]["Count"].ToString() + "' and SSIkatType='" + DTblFullTable.Rows[i]["SSIkatType"].ToString() + "'");

                    if (Drw.Length == 0)
                    {
                        // Collects every stripe with the same key from the full table and sums
                        // their Ends into i1. Example: A B A B A B with A at 10 ends gives one A
                        // row with 30 ends.
                        DataRow[] Drw2 = DTblFullTable.Select("ColorId='" + DTblFullTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblFullTable.Rows[i]["CountId"].ToString() + "' and IsTwistColor='" + DTblFullTable.Rows[i]["IsTwistColor"].ToString() + "' and IsTwistCount='" + DTblFullTable.Rows[i]["IsTwistCount"].ToString() + "' and Count='" + DTblFullTable.Rows[i]["Count"].ToString() + "' and SSIkatType='" + DTblFullTable.Rows[i]["SSIkatType"].ToString() + "'");
                        for (int j = 0; j < Drw2.Length; j++)
                        {
                            i1 += Convert.ToDouble(Drw2[j]["Ends"]);
                        }
                        // i1 is written as the group's Ends and then reset, so the next group
                        // starts from zero.
                        Dtbl.Rows.Add(DTblFullTable.Rows[i]["CountName"], DTblFullTable.Rows[i]["Color"], DTblFullTable.Rows[i]["CountId"], DTblFullTable.Rows[i]["ColorId"], i1, DTblFullTable.Rows[i]["IsTwistCount"], DTblFullTable.Rows[i]["IsTwistColor"], DTblFullTable.Rows[i]["Count"], DTblFullTable.Rows[i]["SSIkatType"]);
                        i1 = 0;
                    }
                }
                dsWarping.Tables.Add(Dtbl);

                //Warp
                DTblOuterTable = new DataTable("WarpTwistTable");
                // WarpTwistTable holds the weighed warp yarns. A non-twist combined row gives one
                // row per component yarn; a twist combined row gives one row. YarnWt is the weight
                // for the whole increased order, and YarnWtPerMtr is the same formula with the
                // order quantity replaced by 1.
                DTblOuterTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Count", Type.GetType("System.Double"));
                DTblOuterTable.Columns.Add("YarnWt", Type.GetType("System.Double"));
                DTblOuterTable.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                DTblOuterTable.Columns.Add("NetYarnWt", Type.GetType("System.Double"));

                // Spandex, ikat and twist waste become whole quantities of the increased order,
                // each rounded by Convert.ToInt32. Example: OrderQty 1050 with 4%, 2% and 1% gives
                // 42, 21 and 10, since 10.5 rounds to the even 10. The formulas below add these
                // quantities; they do not multiply by them.
                double SpandexCns = Convert.ToInt32(FabricConstructionDTOs[0].SSWastePercentage * OrderQty / 100);
                double SpandexIkat = Convert.ToInt32(FabricConstructionDTOs[0].IkatWastePercentage * OrderQty / 100);
                int WarpTwistWastePercentage = Convert.ToInt32(FabricConstructionDTOs[0].TwistWastePercentage*OrderQty/100);

                // INDIVIDUAL warp weight: Ends × MtrToYd / GramToLPI / OzToLBS / single count,
                // multiplied by the order quantity plus the waste quantities that apply.
                if (YarnCalculationType == "INDIVIDUAL")
                {
                    for (int i = 0; i < Dtbl.Rows.Count; i++)
                    {
                        // A combined row with both twist flags at 0 is not weighed with its own
                        // count. It is split into up to three component yarns from a matching
                        // construction entry, and each is weighed with its own single count and
                        // the row's full Ends.
                        if (Convert.ToDouble(Dtbl.Rows[i]["IsTwistCount"]) == 0 && Convert.ToDouble(Dtbl.Rows[i]["IsTwistColor"]) == 0)
                        {
                            // Finds the first construction entry, in list order and of any
                            // ConstructionType, with the same ColorId, CountId and SSIkatType.
                            // Such an entry always exists, because every combined row carries ids
                            // copied from an entry.
                            for (int j = 0; j < FabricConstructionDTOs.Count; j++)
                            {
                                if (Convert.ToDouble(Dtbl.Rows[i]["ColorId"]) == FabricConstructionDTOs[j].ColorId)
                                {
                                    if (Convert.ToDouble(Dtbl.Rows[i]["CountId"]) == FabricConstructionDTOs[j].CountId && Convert.ToDouble(Dtbl.Rows[i]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType)
                                    {
                                        // A component is used only when both its colour id and
                                        // count id differ from -1. If all three components are -1,
                                        // this combined row adds nothing to the weight table.
                                        if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                        {
                                            if (FabricConstructionDTOs[j].SSIkatType == 1)
                                            {
                                                // Spandex rows add the spandex and twist waste
                                                // quantities, and the same amount is added to
                                                // SpandexYarnWt. Example: 1000 ends of single count
                                                // 30, OrderQty 1050, spandex waste 42 and twist
                                                // waste 10 give 1000 × 0.000591076 / 30 × 1102 ≈
                                                // 21.71.
                                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + SpandexCns + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + SpandexCns + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (1 + SpandexCns + WarpTwistWastePercentage));
                                            }
                                            else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                            {
                                                // Ikat rows use the ikat waste quantity instead of
                                                // the spandex one and add to IkatYarnWt.
                                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + SpandexIkat + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + SpandexIkat + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (1 + SpandexIkat + WarpTwistWastePercentage));
                                            }
                                            else
                                            {
                                                // Other types add only the twist waste quantity.
                                                // Example: 1000 ends, single count 30, OrderQty 1050
                                                // and twist waste 10 give YarnWt ≈ 0.0197025 × 1060
                                                // ≈ 20.885 and YarnWtPerMtr ≈ 0.0197025 × 11 ≈
                                                // 0.217.
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].FirstSingleCount * (1 + WarpTwistWastePercentage));
                                            }
                                        }
                                        // The second component uses the same Ends and formulas
                                        // with its own single count, so a row with two components
                                        // contributes its ends once per yarn.
                                        if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                        {
                                            if (FabricConstructionDTOs[j].SSIkatType == 1)
                                            {
                                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + SpandexCns + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + SpandexCns + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (1 + SpandexCns + WarpTwistWastePercentage));
                                            }
                                            else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                            {
                                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + SpandexIkat + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + SpandexIkat + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (1 + SpandexIkat + WarpTwistWastePercentage));

                                            }
                                            else
                                            {
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].SecondSingleCount * (1 + WarpTwistWastePercentage));
                                            }
                                        }
                                        // The third component follows the same rule, again weighed
                                        // with the combined row's full Ends.
                                        if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                        {
                                            if (FabricConstructionDTOs[j].SSIkatType == 1)
                                            {
                                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + SpandexCns + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + SpandexCns + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (1 + SpandexCns + WarpTwistWastePercentage));
                                            }
                                            else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                            {
                                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + SpandexIkat + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + SpandexIkat + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (1 + SpandexIkat + WarpTwistWastePercentage));

                                            }
                                            else
                                            {
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / FabricConstructionDTOs[j].ThirdSingleCount * (1 + WarpTwistWastePercentage));
                                            }
                                        }
                                        // Setting j to the list size stops the search after the
                                        // first matching entry, so a later entry with the same ids
                                        // is never used.
                                        j = FabricConstructionDTOs.Count;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A combined row with either twist flag set is weighed directly with
                            // its own Count column. These rows add only the spandex or ikat waste
                            // quantity; the twist waste quantity is not added.
                            if (Convert.ToDouble(Dtbl.Rows[i]["SSIkatType"]) == 1)
                            {
                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (OrderQty + SpandexCns);
                                DTblOuterTable.Rows.Add(Dtbl.Rows[i]["CountName"], Dtbl.Rows[i]["Color"], Dtbl.Rows[i]["CountId"], Dtbl.Rows[i]["ColorId"], Dtbl.Rows[i]["Ends"], Dtbl.Rows[i]["Count"], Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (OrderQty + SpandexCns), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (1 + SpandexCns));
                            }
                            else if (Convert.ToDouble(Dtbl.Rows[i]["SSIkatType"]) == 2)
                            {
                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (OrderQty + SpandexIkat);
                                DTblOuterTable.Rows.Add(Dtbl.Rows[i]["CountName"], Dtbl.Rows[i]["Color"], Dtbl.Rows[i]["CountId"], Dtbl.Rows[i]["ColorId"], Dtbl.Rows[i]["Ends"], Dtbl.Rows[i]["Count"], Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (OrderQty + SpandexIkat), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (1 + SpandexIkat));

                            }
                            else
                            {
                                // Plain twist rows are weighed on OrderQty alone, and YarnWtPerMtr
                                // is the bare per-end factor. This is the only branch in this
                                // table that also fills NetYarnWt, with the same value as YarnWt.
                                DTblOuterTable.Rows.Add(Dtbl.Rows[i]["CountName"], Dtbl.Rows[i]["Color"], Dtbl.Rows[i]["CountId"], Dtbl.Rows[i]["ColorId"], Dtbl.Rows[i]["Ends"], Dtbl.Rows[i]["Count"], Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * OrderQty, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) * MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * OrderQty);
                            }
                        }
                    }
                }

                else if (YarnCalculationType == "OVERALL")
                {
                    // OVERALL warp weight: Ends / SpandexCnsValue / single count × SpandexMtrValue
                    // / 100, multiplied by the order quantity plus the waste quantities that
                    // apply. This formula covers every yarn type.
                    for (int i = 0; i < Dtbl.Rows.Count; i++)
                    {
                        if (Convert.ToDouble(Dtbl.Rows[i]["IsTwistCount"]) == 0 && Convert.ToDouble(Dtbl.Rows[i]["IsTwistColor"]) == 0)
                        {
                            for (int j = 0; j < FabricConstructionDTOs.Count; j++)
                            {
                                if (Convert.ToDouble(Dtbl.Rows[i]["ColorId"]) == FabricConstructionDTOs[j].ColorId)
                                {
                                    if (Convert.ToDouble(Dtbl.Rows[i]["CountId"]) == FabricConstructionDTOs[j].CountId && Convert.ToDouble(Dtbl.Rows[i]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType)
                                    {
                                        if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                        {
                                            if (FabricConstructionDTOs[j].SSIkatType == 1)
                                            {
                                                // Example: 1000 ends of single count 30, OrderQty
                                                // 1200, spandex waste 48 and twist waste 12 give
                                                // 1000 / 70 / 30 × 0.045 × 1260 = 27.0. The same
                                                // amount is added to SpandexYarnWt.
                                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexCns + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexCns + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (1 + SpandexCns + WarpTwistWastePercentage));
                                            }
                                            else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                            {
                                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (1 + SpandexIkat + WarpTwistWastePercentage));
                                            }
                                            else
                                            {
                                                // Non-spandex, non-ikat components add only the
                                                // twist waste quantity. For 1000 ends of count 30
                                                // with twist waste 12, the per-metre value is
                                                // 0.0214286 × 13 ≈ 0.279.
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (OrderQty + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].FirstSingleCount * (SpandexMtrValue / 100) * (1 + WarpTwistWastePercentage));
                                            }
                                        }
                                        if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                        {
                                            if (FabricConstructionDTOs[j].SSIkatType == 1)
                                            {
                                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexCns + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexCns + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (1 + SpandexCns + WarpTwistWastePercentage));
                                            }
                                            else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                            {
                                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (1 + SpandexIkat + WarpTwistWastePercentage));
                                            }
                                            else
                                            {
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (OrderQty + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].SecondSingleCount * (SpandexMtrValue / 100) * (1 + WarpTwistWastePercentage));
                                            }
                                        }
                                        if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                        {
                                            if (FabricConstructionDTOs[j].SSIkatType == 1)
                                            {
                                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexCns + WarpTwistWastePercentage);
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexCns + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (1 + SpandexCns + WarpTwistWastePercentage));
                                            }
                                            else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                            {
                                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat + WarpTwistWastePercentage); 
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (1 + SpandexIkat + WarpTwistWastePercentage));

                                            }
                                            else
                                            {
                                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (OrderQty + WarpTwistWastePercentage), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / FabricConstructionDTOs[j].ThirdSingleCount * (SpandexMtrValue / 100) * (1 + WarpTwistWastePercentage));
                                            }
                                        }
                                        // Stops at the first matching entry, as in the INDIVIDUAL
                                        // branch.
                                        j = FabricConstructionDTOs.Count;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Twist rows in OVERALL mode use the row's own Count and, as in
                            // INDIVIDUAL mode, leave out the twist waste quantity.
                            if (Convert.ToDouble(Dtbl.Rows[i]["SSIkatType"]) == 1)
                            {
                                SpandexYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100) * (OrderQty + SpandexCns);
                                DTblOuterTable.Rows.Add(Dtbl.Rows[i]["CountName"], Dtbl.Rows[i]["Color"], Dtbl.Rows[i]["CountId"], Dtbl.Rows[i]["ColorId"], Dtbl.Rows[i]["Ends"], Dtbl.Rows[i]["Count"], Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100) * (OrderQty + SpandexCns), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100) * (1 + SpandexCns));
                            }
                            else if (Convert.ToDouble(Dtbl.Rows[i]["SSIkatType"]) == 2)
                            {
                                IkatYarnWt += Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat);
                                DTblOuterTable.Rows.Add(Dtbl.Rows[i]["CountName"], Dtbl.Rows[i]["Color"], Dtbl.Rows[i]["CountId"], Dtbl.Rows[i]["ColorId"], Dtbl.Rows[i]["Ends"], Dtbl.Rows[i]["Count"], Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100) * (OrderQty + SpandexIkat), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100) * (1 + SpandexIkat));

                            }
                            else
                            {
                                // Plain twist rows are weighed on OrderQty alone, and their
                                // YarnWtPerMtr has no multiplier.
                                DTblOuterTable.Rows.Add(Dtbl.Rows[i]["CountName"], Dtbl.Rows[i]["Color"], Dtbl.Rows[i]["CountId"], Dtbl.Rows[i]["ColorId"], Dtbl.Rows[i]["Ends"], Dtbl.Rows[i]["Count"], Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100) * (OrderQty), Convert.ToDouble(Dtbl.Rows[i]["Ends"]) / SpandexCnsValue / Convert.ToDouble(Dtbl.Rows[i]["Count"]) * (SpandexMtrValue / 100));
                            }
                        }
                    }
                }
                // WarpTwistTable is stored before the variable is reused for the weft buffers.
                dsWarping.Tables.Add(DTblOuterTable);

                // WarpFinalTable merges the weighed warp yarns by ColorId and CountId only.
                // Component yarns with the same colour and count end up in one row, even when they
                // come from different stripes or from twist rows.
                DTblInnerTable = new DataTable("WarpFinalTable");
                DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("YarnWt", Type.GetType("System.Double"));
                DTblInnerTable.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                DTblInnerTable.Columns.Add("NetYarnWt", Type.GetType("System.Double"));
                i1 = 0;
                for (int i = 0; i < DTblOuterTable.Rows.Count; i++)
                {
                    // Skips colour/count pairs already summed at their first appearance.
                    DataRow[] Drw = DTblInnerTable.Select("ColorId='" + DTblOuterTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblOuterTable.Rows[i]["CountId"].ToString() + "'");

                    if (Drw.Length == 0)
                    {
                        DataRow[] Drw2 = DTblOuterTable.Select("ColorId='" + DTblOuterTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblOuterTable.Rows[i]["CountId"].ToString() + "'");
                        double YarnWtTotal = 0;
                        double YarnWtYrnMtr = 0;
                        double YarnWtMtr = 0;
                        for (int j = 0; j < Drw2.Length; j++)
                        {
                            i1 += Convert.ToDouble(Drw2[j]["Ends"]);
                            YarnWtYrnMtr += Convert.ToDouble(Drw2[j]["YarnWt"]);
                            // YarnWt gets entry 0's dyeing waste on top of the summed weights,
                            // while NetYarnWt keeps the plain sum. The total is recomputed on each
                            // pass, so after the loop it covers every row. Example: weights 100
                            // and 50 with 4% dyeing waste give NetYarnWt 150 and YarnWt 156.
                            YarnWtTotal = YarnWtYrnMtr + YarnWtYrnMtr * (FabricConstructionDTOs[0].DyeingWastePerCentage / 100);
                            YarnWtMtr += Convert.ToDouble(Drw2[j]["YarnWtPerMtr"]);
                        }
                        // The row receives summed Ends, YarnWt with dyeing waste, summed
                        // YarnWtPerMtr, and NetYarnWt without dyeing waste.
                        DTblInnerTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], i1, YarnWtTotal, YarnWtMtr, YarnWtYrnMtr);
                        i1 = 0;
                    }
                }
                dsWarping.Tables.Add(DTblInnerTable);

                // The variables now point at WarpFinalTable and WarpTwistTable, which belong to
                // dsWarping. New buffers are needed before any weft row is buffered.
                DTblInnerTable = new DataTable("InnerTable");
                DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                DTblOuterTable = new DataTable("OuterTable");
                DTblOuterTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Count", Type.GetType("System.Double"));
                DTblOuterTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                // Both group flags, the weft end accumulator and the serial number restart here,
                // so weft Slno values begin again at 1.
                SinglebBigFlag = false;
                DoubleBigFlag = false;
                Total = 0;
                Count = 1;

                //Weft 
                for (int Index = 0; Index <= FabricConstructionDTOs.Count - 1; Index++)
                {
                    // Weft entries go through the same inner/outer repeat expansion as warp
                    // entries, with two differences. No TotalEnds tiling follows, and the flags
                    // swap roles: DoubleBigFlag tracks the open inner group and SinglebBigFlag the
                    // open outer group.
                    if (FabricConstructionDTOs[Index].ConstructionType == 1)
                    {
                        DTblActualCountColorwiseEndWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends);
                        if (FabricConstructionDTOs[Index].OuterRepeat > 0)
                        {
                            if (FabricConstructionDTOs[Index].InnerRepeat > 0)
                            {
                                DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                Total += FabricConstructionDTOs[Index].Ends;
                                Count++;

                                // Closing the inner group clears DoubleBigFlag, which is the
                                // inner-group flag in this pass.
                                DoubleBigFlag = false;
                                for (int i = 0; i < FabricConstructionDTOs[Index].InnerRepeat - 1; i++)
                                {
                                    for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                                    {
                                        DTblFullTableWeft.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                        DTblOuterTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                        Total += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                                        Count++;
                                    }
                                }
                                DTblInnerTable = new DataTable("InnerTable");
                                DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                                DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                                DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                                DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                            }
                            else
                            {
                                // With no inner group open and no inner mark, the row goes to the
                                // full table and the outer buffer only.
                                if (!DoubleBigFlag && FabricConstructionDTOs[Index].InnerRepeatMark == 0)
                                {
                                    DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    Total += FabricConstructionDTOs[Index].Ends;
                                    Count++;
                                }
                                else
                                {
                                    DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    Total += FabricConstructionDTOs[Index].Ends;
                                    Count++;
                                    DoubleBigFlag = true;
                                }
                            }
                            // Replays the buffered outer group OuterRepeat − 1 more times into the
                            // weft full table, adding each copy's ends to Total.
                            for (int i = 0; i < FabricConstructionDTOs[Index].OuterRepeat - 1; i++)
                            {
                                for (int j = 0; j < DTblOuterTable.Rows.Count; j++)
                                {
                                    DTblFullTableWeft.Rows.Add(DTblOuterTable.Rows[j]["CountName"], DTblOuterTable.Rows[j]["Color"], DTblOuterTable.Rows[j]["CountId"], DTblOuterTable.Rows[j]["ColorId"], DTblOuterTable.Rows[j]["Ends"], Count, DTblOuterTable.Rows[j]["IsTwistCount"], DTblOuterTable.Rows[j]["IsTwistColor"], DTblOuterTable.Rows[j]["Count"], DTblOuterTable.Rows[j]["SSIkatType"]);
                                    Total += Convert.ToDouble(DTblOuterTable.Rows[j]["Ends"]);
                                    Count++;
                                }
                            }
                            // Closing the outer group clears SinglebBigFlag, the outer-group flag
                            // in this pass, and the outer buffer is replaced just below.
                            SinglebBigFlag = false;
                            DTblOuterTable = new DataTable("OuterTable");
                            DTblOuterTable.Columns.Add("CountName", Type.GetType("System.String"));
                            DTblOuterTable.Columns.Add("Color", Type.GetType("System.String"));
                            DTblOuterTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                            DTblOuterTable.Columns.Add("Count", Type.GetType("System.Double"));
                            DTblOuterTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                        }
                        else
                        {
                            // Outside any outer group, this branch never writes to the outer
                            // buffer.
                            if (!SinglebBigFlag && FabricConstructionDTOs[Index].OuterRepeatMark == 0)
                            {
                                if (FabricConstructionDTOs[Index].InnerRepeat > 0)
                                {
                                    DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    Total += FabricConstructionDTOs[Index].Ends;
                                    Count++;

                                    DoubleBigFlag = false;
                                    for (int i = 0; i < FabricConstructionDTOs[Index].InnerRepeat - 1; i++)
                                    {
                                        for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                                        {
                                            DTblFullTableWeft.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                            Total += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                                            Count++;
                                        }
                                    }
                                    DTblInnerTable = new DataTable("InnerTable");
                                    DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                                }
                                else
                                {
                                    // A plain weft stripe outside both groups is written once to
                                    // the full table only.
                                    if (!DoubleBigFlag && FabricConstructionDTOs[Index].InnerRepeatMark == 0)
                                    {
                                        DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        Total += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                    }
                                    else
                                    {
                                        DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        Total += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                        DoubleBigFlag = true;
                                    }
                                }
                            }
                            else
                            {
                                // Inside an open outer group, rows and their inner copies are also
                                // buffered for the outer replay.
                                if (FabricConstructionDTOs[Index].InnerRepeat > 0)
                                {
                                    DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                    Total += FabricConstructionDTOs[Index].Ends;
                                    Count++;

                                    DoubleBigFlag = false;
                                    for (int i = 0; i < FabricConstructionDTOs[Index].InnerRepeat - 1; i++)
                                    {
                                        for (int j = 0; j < DTblInnerTable.Rows.Count; j++)
                                        {
                                            DTblFullTableWeft.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], Count, DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                            DTblOuterTable.Rows.Add(DTblInnerTable.Rows[j]["CountName"], DTblInnerTable.Rows[j]["Color"], DTblInnerTable.Rows[j]["CountId"], DTblInnerTable.Rows[j]["ColorId"], DTblInnerTable.Rows[j]["Ends"], DTblInnerTable.Rows[j]["IsTwistCount"], DTblInnerTable.Rows[j]["IsTwistColor"], DTblInnerTable.Rows[j]["Count"], DTblInnerTable.Rows[j]["SSIkatType"]);
                                            Total += Convert.ToDouble(DTblInnerTable.Rows[j]["Ends"]);
                                            Count++;

                                        }
                                    }
                                    DTblInnerTable = new DataTable("InnerTable");
                                    DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                                    DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    DTblInnerTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    DTblInnerTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                                }
                                else
                                {
                                    if (!DoubleBigFlag && FabricConstructionDTOs[Index].InnerRepeatMark == 0)
                                    {
                                        DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        Total += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                    }
                                    else
                                    {
                                        DTblFullTableWeft.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, Count, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblInnerTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        DTblOuterTable.Rows.Add(FabricConstructionDTOs[Index].CountName, FabricConstructionDTOs[Index].ColorName, FabricConstructionDTOs[Index].CountId, FabricConstructionDTOs[Index].ColorId, FabricConstructionDTOs[Index].Ends, FabricConstructionDTOs[Index].IsTwistCount, FabricConstructionDTOs[Index].IsTwistColor, FabricConstructionDTOs[Index].SingleCount, FabricConstructionDTOs[Index].SSIkatType);
                                        Total += FabricConstructionDTOs[Index].Ends;
                                        Count++;
                                        DoubleBigFlag = true;
                                    }
                                }
                            }
                            // The first row with a nonzero outer mark opens the outer group, and
                            // it stays open until a row with OuterRepeat > 0 closes it.
                            SinglebBigFlag = SinglebBigFlag || FabricConstructionDTOs[Index].OuterRepeatMark != 0;
                        }
                    }
                }
                // The expanded weft sequence is stored as FullTableWeft.
                dsWeft.Tables.Add(DTblFullTableWeft);

                // TotalWeftEnds keeps the expanded weft end count. Total is cleared because it
                // becomes the group sum in the merge below.
                TotalWeftEnds = Total;
                Total = 0;
                // WeftCombineTable merges the weft sequence with the same six-column key as the
                // warp merge. Ends are summed per key into Total, which is reset after each new
                // row.
                Dtbl = new DataTable("WeftCombineTable");
                Dtbl.Columns.Add("CountName", Type.GetType("System.String"));
                Dtbl.Columns.Add("Color", Type.GetType("System.String"));
                Dtbl.Columns.Add("CountId", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("ColorId", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("Ends", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                Dtbl.Columns.Add("Count", Type.GetType("System.Double"));
                Dtbl.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                for (int i = 0; i < DTblFullTableWeft.Rows.Count; i++)
                {
                    // A key already present was summed at its first appearance, so this row is
                    // skipped.
                    DataRow[] Drw = Dtbl.Select("ColorId='" + DTblFullTableWeft.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblFullTableWeft.Rows[i]["CountId"].ToString() + "' and IsTwistColor='" + DTblFullTableWeft.Rows[i]["IsTwistColor"].ToString() + "' and IsTwistCount='" + DTblFullTableWeft.Rows[i]["IsTwistCount"].ToString() + "' and Count='" + DTblFullTableWeft.Rows[i]["Count"].ToString() + "' and SSIkatType='" + DTblFullTableWeft.Rows[i]["SSIkatType"].ToString() + "'");

                    if (Drw.Length == 0)
                    {
                        DataRow[] Drw2 = DTblFullTableWeft.Select("ColorId='" + DTblFullTableWeft.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblFullTableWeft.Rows[i]["CountId"].ToString() + "' and IsTwistColor='" + DTblFullTableWeft.Rows[i]["IsTwistColor"].ToString() + "' and IsTwistCount='" + DTblFullTableWeft.Rows[i]["IsTwistCount"].ToString() + "' and Count='" + DTblFullTableWeft.Rows[i]["Count"].ToString() + "' and SSIkatType='" + DTblFullTableWeft.Rows[i]["SSIkatType"].ToString() + "'");
                        for (int j = 0; j < Drw2.Length; j++)
                        {
                            Total += Convert.ToDouble(Drw2[j]["Ends"]);
                        }
                        Dtbl.Rows.Add(DTblFullTableWeft.Rows[i]["CountName"], DTblFullTableWeft.Rows[i]["Color"], DTblFullTableWeft.Rows[i]["CountId"], DTblFullTableWeft.Rows[i]["ColorId"], Total, DTblFullTableWeft.Rows[i]["IsTwistCount"], DTblFullTableWeft.Rows[i]["IsTwistColor"], DTblFullTableWeft.Rows[i]["Count"], DTblFullTableWeft.Rows[i]["SSIkatType"]);
                        Total = 0;
                    }
                }
                dsWeft.Tables.Add(Dtbl);

                // WeftTwistTable lists the weft yarns without weights. Component yarns of
                // non-twist rows get IsTwist 0, and twist rows are copied as they are with IsTwist
                // 1. The SSIkatType and IsTwist columns choose the formula below.
                DTblOuterTable = new DataTable("WeftTwistTable");
                DTblOuterTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblOuterTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("Count", Type.GetType("System.Double"));
                DTblOuterTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                DTblOuterTable.Columns.Add("IsTwist", Type.GetType("System.Int32"));


                for (int i = 0; i < Dtbl.Rows.Count; i++)
                {
                    // As in the warp, both twist flags at 0 means the row is split into the
                    // component yarns of the first entry with matching ColorId, CountId and
                    // SSIkatType.
                    if (Convert.ToDouble(Dtbl.Rows[i]["IsTwistCount"]) == 0 && Convert.ToDouble(Dtbl.Rows[i]["IsTwistColor"]) == 0)
                    {
                        for (int j = 0; j < FabricConstructionDTOs.Count; j++)
                        {
                            if (Convert.ToDouble(Dtbl.Rows[i]["ColorId"]) == FabricConstructionDTOs[j].ColorId)
                            {
                                if (Convert.ToDouble(Dtbl.Rows[i]["CountId"]) == FabricConstructionDTOs[j].CountId && Convert.ToDouble(Dtbl.Rows[i]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType)
                                {
                                    if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                    {
                                        // Each component keeps the combined row's full Ends, uses
                                        // its own single count as Count, and carries the row's
                                        // SSIkatType.
                                        DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Dtbl.Rows[i]["SSIkatType"], 0);
                                    }
                                    if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                    {
                                        DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Dtbl.Rows[i]["SSIkatType"], 0);
                                    }
                                    if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                    {
                                        DTblOuterTable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, Dtbl.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Dtbl.Rows[i]["SSIkatType"], 0);
                                    }
                                    // Stops at the first matching entry.
                                    j = FabricConstructionDTOs.Count;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Twist rows keep their own count and are marked IsTwist 1, which selects
                        // the formulas without twist waste.
                        DTblOuterTable.Rows.Add(Dtbl.Rows[i]["CountName"], Dtbl.Rows[i]["Color"], Dtbl.Rows[i]["CountId"], Dtbl.Rows[i]["ColorId"], Dtbl.Rows[i]["Ends"], Dtbl.Rows[i]["Count"], Dtbl.Rows[i]["SSIkatType"], 1);
                    }
                }
                dsWeft.Tables.Add(DTblOuterTable);

                // Total becomes the sum of Ends over all weft yarn rows and is the denominator of
                // each row's share. A row split into two components counts its ends twice here.
                // Example: rows with 60 and 40 ends give shares 0.6 and 0.4. If every row has 0
                // ends, the share is 0/0, which is NaN in double arithmetic.
                Total = 0;
                for (int i = 0; i < DTblOuterTable.Rows.Count; i++)
                {
                    Total += Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]);
                }

                // The waste quantities are rebuilt from WarpTwistOrderQty. In both recognised
                // modes that equals the increased OrderQty, so the values match the warp ones.
                SpandexCns = Convert.ToInt32(FabricConstructionDTOs[0].SSWastePercentage * WarpTwistOrderQty / 100);
                SpandexIkat = Convert.ToInt32(FabricConstructionDTOs[0].IkatWastePercentage * WarpTwistOrderQty / 100);
                WarpTwistWastePercentage = Convert.ToInt32(FabricConstructionDTOs[0].TwistWastePercentage*WarpTwistOrderQty/100);

                // WeftCalTbl holds one weighed row per weft yarn row, with the same weight columns
                // as the warp tables. NetYarnWt is left empty here and is produced by the final
                // merge.
                DataTable DTblWeftCalTable = new DataTable("WeftCalTbl");
                DTblWeftCalTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblWeftCalTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblWeftCalTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblWeftCalTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblWeftCalTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblWeftCalTable.Columns.Add("YarnWt", Type.GetType("System.Double"));
                DTblWeftCalTable.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                DTblWeftCalTable.Columns.Add("NetYarnWt", Type.GetType("System.Double"));

                // INDIVIDUAL weft weight: (Width + FringeWastePercentage) × Pick × MtrToYd /
                // GramToLPI / OzToLBS / Count × the row's share of Total, multiplied by
                // WarpTwistOrderQty plus the waste quantities that apply. FringeWastePercentage is
                // added to the width as a plain number.
                if (YarnCalculationType == "INDIVIDUAL")
                {
                    for (int i = 0; i < DTblOuterTable.Rows.Count; i++)
                    {
                        if (Convert.ToDouble(DTblOuterTable.Rows[i]["IsTwist"]) == 0)
                        {
                            if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 1)
                            {
                                // Example: width 58 plus fringe 2, Pick 60, Count 20, share 0.5,
                                // and quantity 1050 with spandex waste 42 and twist waste 10 give
                                // 60 × 60 × 0.000591076 / 20 × 0.5 × 1102 ≈ 58.62. The same amount
                                // is added to SpandexYarnWt.
                                SpandexYarnWt += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexCns + WarpTwistWastePercentage);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexCns + WarpTwistWastePercentage), (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (1 + SpandexCns + WarpTwistWastePercentage));
                            }
                            else if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 2)
                            {
                                // Ikat weft yarns use the ikat waste quantity and add to
                                // IkatYarnWt.
                                IkatYarnWt += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexIkat + WarpTwistWastePercentage);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexIkat + WarpTwistWastePercentage), (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (1 + SpandexIkat + WarpTwistWastePercentage));

                            }
                            else
                            {
                                // Other non-twist weft yarns add only the twist waste quantity.
                                // With the example values this gives 0.053197 × 1060 ≈ 56.39, and
                                // 0.053197 × 11 ≈ 0.585 per metre.
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + WarpTwistWastePercentage), (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (1 + WarpTwistWastePercentage));
                            }
                        }
                        else
                        {
                            // Twist weft yarns leave out the twist waste quantity, as the warp
                            // twist rows do.
                            if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 1)
                            {
                                SpandexYarnWt += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexCns);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexCns), (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (1 + SpandexCns));
                            }
                            else if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 2)
                            {
                                IkatYarnWt += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexIkat);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (WarpTwistOrderQty + SpandexIkat), (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) * (1 + SpandexIkat));

                            }
                            else
                            {
                                // Plain twist weft yarns are weighed on WarpTwistOrderQty alone,
                                // and their per-metre value has no multiplier.
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total) *  WarpTwistOrderQty, (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (MtrToYd / GramToLPI / OzToLBS / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"])) * (Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]) / Total));
                            }
                        }
                    }
                }
                else if (YarnCalculationType == "OVERALL")
                {
                    // OVERALL weft weight: Pick × (Width + FringeWastePercentage) /
                    // SpandexCnsValue × (quantity plus waste) / 100 / Count × SpandexMtrValue ×
                    // Ends / Total.
                    for (int i = 0; i < DTblOuterTable.Rows.Count; i++)
                    {
                        if (Convert.ToDouble(DTblOuterTable.Rows[i]["IsTwist"]) == 0)
                        {
                            if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 1)
                            {
                                // Example: Pick 60, width 58 plus fringe 2, quantity 1200 with
                                // spandex waste 48 and twist waste 12, Count 20, and 50 of 100
                                // total ends give 3600 / 70 × 1260 / 100 / 20 × 4.5 × 0.5 = 72.9.
                                SpandexYarnWt += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexCns + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexCns + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (1 + SpandexCns + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]));

                            }
                            else if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 2)
                            {
                                IkatYarnWt += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexIkat + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexIkat + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (1 + SpandexIkat + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]));

                            }
                            else
                            {
                                // Non-spandex, non-ikat yarns add only the twist waste quantity,
                                // and the per-metre value replaces the quantity with 1.
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (1 + WarpTwistWastePercentage) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]));
                            }
                        }
                        else
                        {
                            if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 1)
                            {
                                SpandexYarnWt += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexCns) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexCns) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (1 + SpandexCns) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]));

                            }
                            else if (Convert.ToDouble(DTblOuterTable.Rows[i]["SSIkatType"]) == 2)
                            {
                                IkatYarnWt += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexIkat) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]);
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (WarpTwistOrderQty + SpandexIkat) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * (1 + SpandexIkat) / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]));

                            }
                            else
                            {
                                // Plain twist yarns use WarpTwistOrderQty alone. The per-metre
                                // value multiplies by 1 and adds no waste.
                                DTblWeftCalTable.Rows.Add(DTblOuterTable.Rows[i]["CountName"], DTblOuterTable.Rows[i]["Color"], DTblOuterTable.Rows[i]["CountId"], DTblOuterTable.Rows[i]["ColorId"], DTblOuterTable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * WarpTwistOrderQty / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / SpandexCnsValue * 1 / 100 / Convert.ToDouble(DTblOuterTable.Rows[i]["Count"]) * SpandexMtrValue / Total * Convert.ToDouble(DTblOuterTable.Rows[i]["Ends"]));
                            }
                        }
                    }
                }
                // WeftCalTbl is stored before the final weft merge reads it.
                dsWeft.Tables.Add(DTblWeftCalTable);

                // WeftFinalTable merges the weft yarn rows by ColorId and CountId, summing Ends
                // and YarnWtPerMtr. Unlike the warp final table, no dyeing waste is added here.
                DataTable DTblWeftFinalTable = new DataTable("WeftFinalTable");
                DTblWeftFinalTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblWeftFinalTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblWeftFinalTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblWeftFinalTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblWeftFinalTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                DTblWeftFinalTable.Columns.Add("YarnWt", Type.GetType("System.Double"));
                DTblWeftFinalTable.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                DTblWeftFinalTable.Columns.Add("NetYarnWt", Type.GetType("System.Double"));
                Total = 0;
                for (int i = 0; i < DTblWeftCalTable.Rows.Count; i++)
                {
                    // A colour/count pair already present was summed at its first appearance, so
                    // this row is skipped.
                    DataRow[] Drw = DTblWeftFinalTable.Select("ColorId='" + DTblWeftCalTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblWeftCalTable.Rows[i]["CountId"].ToString() + "'");

                    if (Drw.Length == 0)
                    {
                        DataRow[] Drw2 = DTblWeftCalTable.Select("ColorId='" + DTblWeftCalTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblWeftCalTable.Rows[i]["CountId"].ToString() + "'");
                        double YarnWtTotal = 0;
                        double YarnWtYrnMtr = 0;
                        double YarnWtMtr = 0;
                        for (int j = 0; j < Drw2.Length; j++)
                        {
                            // Total is the summed Ends of this colour/count pair and is reset
                            // after the row is added.
                            Total += Convert.ToDouble(Drw2[j]["Ends"]);
                            YarnWtYrnMtr += Convert.ToDouble(Drw2[j]["YarnWt"]);
                            YarnWtMtr += Convert.ToDouble(Drw2[j]["YarnWtPerMtr"]);
                            // In INDIVIDUAL mode the weft total is the summed per-metre weight
                            // times WarpingMeters, replacing the YarnWt values summed from
                            // WeftCalTable. Otherwise the summed YarnWt is kept. NetYarnWt takes
                            // the same value.
                            YarnWtTotal = YarnCalculationType == "INDIVIDUAL" ? WarpingMeters * YarnWtMtr : YarnWtYrnMtr;
                            YarnWtYrnMtr = YarnWtTotal;
                        }
                        // Example: in INDIVIDUAL mode with WarpingMeters 940 and per-metre values
                        // 0.2 and 0.3, the row gets 0.5 × 940 = 470. In OVERALL mode the YarnWt
                        // values are summed unchanged.
                        DTblWeftFinalTable.Rows.Add(DTblWeftCalTable.Rows[i]["CountName"], DTblWeftCalTable.Rows[i]["Color"], DTblWeftCalTable.Rows[i]["CountId"], DTblWeftCalTable.Rows[i]["ColorId"], Total, YarnWtTotal, YarnWtMtr, YarnWtYrnMtr);
                        Total = 0;
                    }
                }
                dsWeft.Tables.Add(DTblWeftFinalTable);

                // Merges the warp entries as entered, before expansion, by ColorId and CountId,
                // summing each entry's own Ends once. Repeats and TotalEnds tiling do not affect
                // these counts. Example: two entries with the same colour and count and 10 and 20
                // ends give 30.
                DataTable DTblWarpActualColorCount = new DataTable("FinalWarpActualColorCountwiseEnds");
                DTblWarpActualColorCount.Columns.Add("CountName", Type.GetType("System.String"));
                DTblWarpActualColorCount.Columns.Add("Color", Type.GetType("System.String"));
                DTblWarpActualColorCount.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblWarpActualColorCount.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblWarpActualColorCount.Columns.Add("Ends", Type.GetType("System.Int32"));

                Total = 0;
                for (int i = 0; i < DTblActualCountColorwiseEndWarp.Rows.Count; i++)
                {
                    DataRow[] Drw = DTblWarpActualColorCount.Select("ColorId='" + DTblActualCountColorwiseEndWarp.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblActualCountColorwiseEndWarp.Rows[i]["CountId"].ToString() + "'");

                    if (Drw.Length == 0)
                    {
                        DataRow[] Drw2 = DTblActualCountColorwiseEndWarp.Select("ColorId='" + DTblActualCountColorwiseEndWarp.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblActualCountColorwiseEndWarp.Rows[i]["CountId"].ToString() + "'");
                        for (int j = 0; j < Drw2.Length; j++)
                        {
                            Total += Convert.ToDouble(Drw2[j]["Ends"]);
                        }
                        DTblWarpActualColorCount.Rows.Add(DTblActualCountColorwiseEndWarp.Rows[i]["CountName"], DTblActualCountColorwiseEndWarp.Rows[i]["Color"], DTblActualCountColorwiseEndWarp.Rows[i]["CountId"], DTblActualCountColorwiseEndWarp.Rows[i]["ColorId"], Total);
                        Total = 0;
                    }
                }
                // The warp actual-ends table is stored for the ConstructionType 3 rows.
                dsWarping.Tables.Add(DTblWarpActualColorCount);

                // The same merge for weft entries as entered, feeding the ConstructionType 4 rows.
                DataTable DTblWeftActualColorCount = new DataTable("FinalWeftActualColorCountwiseEnds");
                DTblWeftActualColorCount.Columns.Add("CountName", Type.GetType("System.String"));
                DTblWeftActualColorCount.Columns.Add("Color", Type.GetType("System.String"));
                DTblWeftActualColorCount.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblWeftActualColorCount.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblWeftActualColorCount.Columns.Add("Ends", Type.GetType("System.Int32"));

                Total = 0;
                for (int i = 0; i < DTblActualCountColorwiseEndWeft.Rows.Count; i++)
                {
                    DataRow[] Drw = DTblWeftActualColorCount.Select("ColorId='" + DTblActualCountColorwiseEndWeft.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblActualCountColorwiseEndWeft.Rows[i]["CountId"].ToString() + "'");

                    if (Drw.Length == 0)
                    {
                        DataRow[] Drw2 = DTblActualCountColorwiseEndWeft.Select("ColorId='" + DTblActualCountColorwiseEndWeft.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblActualCountColorwiseEndWeft.Rows[i]["CountId"].ToString() + "'");
                        for (int j = 0; j < Drw2.Length; j++)
                        {
                            Total += Convert.ToDouble(Drw2[j]["Ends"]);
                        }
                        DTblWeftActualColorCount.Rows.Add(DTblActualCountColorwiseEndWeft.Rows[i]["CountName"], DTblActualCountColorwiseEndWeft.Rows[i]["Color"], DTblActualCountColorwiseEndWeft.Rows[i]["CountId"], DTblActualCountColorwiseEndWeft.Rows[i]["ColorId"], Total);
                        Total = 0;
                    }
                }
                // The weft actual-ends table is stored in dsWeft.
                dsWeft.Tables.Add(DTblWeftActualColorCount);

                // Stacks every warp final row, then every weft final row. A colour/count used in
                // both warp and weft therefore appears twice before the merge below.
                DTblInnerTable = new DataTable("TmpTblForCoutColorWt");
                DTblInnerTable.Columns.Add("CountName", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("Color", Type.GetType("System.String"));
                DTblInnerTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                DTblInnerTable.Columns.Add("YarnWt", Type.GetType("System.Double"));
                DTblInnerTable.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                DTblInnerTable.Columns.Add("NetYarnWt", Type.GetType("System.Double"));
                // WarpFinalTable and WeftFinalTable are fetched back from the DataSets by name.
                for (int i = 0; i < dsWarping.Tables["WarpFinalTable"].Rows.Count; i++)
                {
                    DTblInnerTable.Rows.Add(dsWarping.Tables["WarpFinalTable"].Rows[i]["CountName"].ToString(), dsWarping.Tables["WarpFinalTable"].Rows[i]["Color"].ToString(),
                        dsWarping.Tables["WarpFinalTable"].Rows[i]["CountId"], dsWarping.Tables["WarpFinalTable"].Rows[i]["ColorId"], dsWarping.Tables["WarpFinalTable"].Rows[i]["YarnWt"],
                         dsWarping.Tables["WarpFinalTable"].Rows[i]["YarnWtPerMtr"], dsWarping.Tables["WarpFinalTable"].Rows[i]["NetYarnWt"]);
                }
                for (int i = 0; i < dsWeft.Tables["WeftFinalTable"].Rows.Count; i++)
                {
                    DTblInnerTable.Rows.Add(dsWeft.Tables["WeftFinalTable"].Rows[i]["CountName"].ToString(), dsWeft.Tables["WeftFinalTable"].Rows[i]["Color"].ToString(), dsWeft.Tables["WeftFinalTable"].Rows[i]["CountId"], dsWeft.Tables["WeftFinalTable"].Rows[i]["ColorId"],
                        dsWeft.Tables["WeftFinalTable"].Rows[i]["YarnWt"], dsWeft.Tables["WeftFinalTable"].Rows[i]["YarnWtPerMtr"], dsWeft.Tables["WeftFinalTable"].Rows[i]["NetYarnWt"]);
                }
                // Builds one row per colour and count across warp and weft. Its weight columns are
                // Double, so the weights stored here keep their fractions.
                for (int i = 0; i < DTblInnerTable.Rows.Count; i++)
                {
                    // Only the first appearance of a colour/count pair creates a row, and its warp
                    // and weft entries are summed together.
                    DataRow[] drw = DTblCountColorWt.Select("ColorId='" + DTblInnerTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblInnerTable.Rows[i]["CountId"].ToString() + "'");

                    if (drw.Length == 0)
                    {
                        DataRow[] Drw2 = DTblInnerTable.Select("ColorId='" + DTblInnerTable.Rows[i]["ColorId"].ToString() + "' and CountId='" + DTblInnerTable.Rows[i]["CountId"].ToString() + "'");

                        double YarnWeightTotal = 0;
                        double YarnWeightyarnMeter = 0;
                        double YarnWeightMeter = 0;
                        for (int j = 0; j < Drw2.Length; j++)
                        {
                            YarnWeightyarnMeter += Convert.ToDouble(Drw2[j]["NetYarnWt"]);

                            // Dyeing waste is added to the summed net weights, which for warp
                            // do not yet include it. Example: a warp NetYarnWt of 200 with 3%
                            // becomes 206 before being stored.
                            YarnWeightTotal = YarnWeightyarnMeter + YarnWeightyarnMeter * (FabricConstructionDTOs[0].DyeingWastePerCentage / 100);
                            // YarnWtPerMtr is summed across warp and weft with no waste added.
                            YarnWeightMeter += Convert.ToDouble(Drw2[j]["YarnWtPerMtr"]);
                        }
                        // The row receives YarnWt with dyeing waste, summed YarnWtPerMtr and
                        // summed NetYarnWt. These values reach the result without rounding.
                        DTblCountColorWt.Rows.Add(DTblInnerTable.Rows[i]["CountName"], DTblInnerTable.Rows[i]["Color"], DTblInnerTable.Rows[i]["CountId"],
                            DTblInnerTable.Rows[i]["ColorId"], YarnWeightTotal, YarnWeightMeter,
                            YarnWeightyarnMeter );
                    }
                }

                
                // The result list is built in a fixed order: warp final rows (type 0), weft final
                // rows (type 1), one summary row (type 2), warp actual ends (type 3), weft actual
                // ends (type 4), and combined colour/count weights (type 5). ConstructionType is
                // what distinguishes these rows in the list.
                TalraVia.DTO.Fabric.FabricConstructionCalculationDTO FabricConstructionCalculationDTO = new TalraVia.DTO.Fabric.FabricConstructionCalculationDTO();
                List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO> list_FabricConstructionCalculationDTO = new List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO>();
                for (int i = 0; i < dsWarping.Tables["WarpFinalTable"].Rows.Count; i++)
                {
                    FabricConstructionCalculationDTO = new TalraVia.DTO.Fabric.FabricConstructionCalculationDTO();
                    FabricConstructionCalculationDTO.CountName = dsWarping.Tables["WarpFinalTable"].Rows[i]["CountName"].ToString();
                    FabricConstructionCalculationDTO.ColorName = dsWarping.Tables["WarpFinalTable"].Rows[i]["Color"].ToString();
                    FabricConstructionCalculationDTO.CountId = Convert.ToInt32(dsWarping.Tables["WarpFinalTable"].Rows[i]["CountId"]);
                    FabricConstructionCalculationDTO.ColorId = Convert.ToInt32(dsWarping.Tables["WarpFinalTable"].Rows[i]["ColorId"]);
                    FabricConstructionCalculationDTO.Ends = Convert.ToInt32(dsWarping.Tables["WarpFinalTable"].Rows[i]["Ends"]);
                    double dblVal1 = Convert.ToDouble(dsWarping.Tables["WarpFinalTable"].Rows[i]["YarnWt"]);
                    // Weights are rounded by formatting and parsing back. YarnWt and NetYarnWt
                    // keep three decimals and WeightPerMeter keeps six. Example: 20.88534 becomes
                    // 20.885.
                    FabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(string.Format("{0:0.000}", dblVal1));
                    double dblVal2 = Convert.ToDouble(dsWarping.Tables["WarpFinalTable"].Rows[i]["YarnWtPerMtr"]);
                    FabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(string.Format("{0:0.000000}", dblVal2));
                    // ConstructionType 0 marks warp weight rows in the result.
                    FabricConstructionCalculationDTO.ConstructionType = 0;
                    double dblVal4 = Convert.ToDouble(dsWarping.Tables["WarpFinalTable"].Rows[i]["NetYarnWt"]);
                    FabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(string.Format("{0:0.000}", dblVal4));
                    list_FabricConstructionCalculationDTO.Add(FabricConstructionCalculationDTO);
                }
                // Weft final rows follow all warp rows and are rounded the same way.
                for (int i = 0; i < dsWeft.Tables["WeftFinalTable"].Rows.Count; i++)
                {
                    FabricConstructionCalculationDTO = new TalraVia.DTO.Fabric.FabricConstructionCalculationDTO();
                    FabricConstructionCalculationDTO.CountName = dsWeft.Tables["WeftFinalTable"].Rows[i]["CountName"].ToString();
                    FabricConstructionCalculationDTO.ColorName = dsWeft.Tables["WeftFinalTable"].Rows[i]["Color"].ToString();
                    FabricConstructionCalculationDTO.CountId = Convert.ToInt32(dsWeft.Tables["WeftFinalTable"].Rows[i]["CountId"]);
                    FabricConstructionCalculationDTO.ColorId = Convert.ToInt32(dsWeft.Tables["WeftFinalTable"].Rows[i]["ColorId"]);
                    FabricConstructionCalculationDTO.Ends = Convert.ToInt32(dsWeft.Tables["WeftFinalTable"].Rows[i]["Ends"]);
                    double dblVal1 = Convert.ToDouble(dsWeft.Tables["WeftFinalTable"].Rows[i]["YarnWt"]);
                    FabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(string.Format("{0:0.000}", dblVal1));
                    double dblVal2 = Convert.ToDouble(dsWeft.Tables["WeftFinalTable"].Rows[i]["YarnWtPerMtr"]);
                    FabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(string.Format("{0:0.000000}", dblVal2));
                    // ConstructionType 1 marks weft weight rows.
                    FabricConstructionCalculationDTO.ConstructionType = 1;
                    double dblVal4 = Convert.ToDouble(dsWeft.Tables["WeftFinalTable"].Rows[i]["NetYarnWt"]);
                    FabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(string.Format("{0:0.000}", dblVal4));
                    list_FabricConstructionCalculationDTO.Add(FabricConstructionCalculationDTO);
                }

                // The summary row carries the spandex and ikat weight totals in the
                // waste-percentage properties. No colour, count or ends are set on it here.
                FabricConstructionCalculationDTO = new TalraVia.DTO.Fabric.FabricConstructionCalculationDTO();
                FabricConstructionCalculationDTO.SSWastePercentage = SpandexYarnWt;
                FabricConstructionCalculationDTO.IkatWastePercentage = IkatYarnWt;
                FabricConstructionCalculationDTO.ConstructionType = 2;
                list_FabricConstructionCalculationDTO.Add(FabricConstructionCalculationDTO);

                for (int i = 0; i < dsWarping.Tables["FinalWarpActualColorCountwiseEnds"].Rows.Count; i++)
                {
                    FabricConstructionCalculationDTO = new TalraVia.DTO.Fabric.FabricConstructionCalculationDTO();
                    FabricConstructionCalculationDTO.CountName = dsWarping.Tables["FinalWarpActualColorCountwiseEnds"].Rows[i]["CountName"].ToString();
                    FabricConstructionCalculationDTO.ColorName = dsWarping.Tables["FinalWarpActualColorCountwiseEnds"].Rows[i]["Color"].ToString();
                    FabricConstructionCalculationDTO.CountId = Convert.ToInt32(dsWarping.Tables["FinalWarpActualColorCountwiseEnds"].Rows[i]["CountId"]);
                    FabricConstructionCalculationDTO.ColorId = Convert.ToInt32(dsWarping.Tables["FinalWarpActualColorCountwiseEnds"].Rows[i]["ColorId"]);
                    FabricConstructionCalculationDTO.Ends = Convert.ToInt32(dsWarping.Tables["FinalWarpActualColorCountwiseEnds"].Rows[i]["Ends"]);
                    // ConstructionType 3 marks warp ends per colour and count before repeats.
                    FabricConstructionCalculationDTO.ConstructionType = 3;
                    list_FabricConstructionCalculationDTO.Add(FabricConstructionCalculationDTO);
                }

                for (int i = 0; i < dsWeft.Tables["FinalWeftActualColorCountwiseEnds"].Rows.Count; i++)
                {

                    FabricConstructionCalculationDTO = new TalraVia.DTO.Fabric.FabricConstructionCalculationDTO();
                    FabricConstructionCalculationDTO.CountName = dsWeft.Tables["FinalWeftActualColorCountwiseEnds"].Rows[i]["CountName"].ToString();
                    FabricConstructionCalculationDTO.ColorName = dsWeft.Tables["FinalWeftActualColorCountwiseEnds"].Rows[i]["Color"].ToString();
                    FabricConstructionCalculationDTO.CountId = Convert.ToInt32(dsWeft.Tables["FinalWeftActualColorCountwiseEnds"].Rows[i]["CountId"]);
                    FabricConstructionCalculationDTO.ColorId = Convert.ToInt32(dsWeft.Tables["FinalWeftActualColorCountwiseEnds"].Rows[i]["ColorId"]);
                    FabricConstructionCalculationDTO.Ends = Convert.ToInt32(dsWeft.Tables["FinalWeftActualColorCountwiseEnds"].Rows[i]["Ends"]);
                    // ConstructionType 4 marks weft ends per colour and count before repeats.
                    FabricConstructionCalculationDTO.ConstructionType = 4;
                    list_FabricConstructionCalculationDTO.Add(FabricConstructionCalculationDTO);
                }

                for (int i = 0; i < DTblCountColorWt.Rows.Count; i++)
                {
                    FabricConstructionCalculationDTO = new TalraVia.DTO.Fabric.FabricConstructionCalculationDTO();
                    FabricConstructionCalculationDTO.CountName = DTblCountColorWt.Rows[i]["CountName"].ToString();
                    FabricConstructionCalculationDTO.ColorName = DTblCountColorWt.Rows[i]["Color"].ToString();
                    FabricConstructionCalculationDTO.CountId = Convert.ToInt32(DTblCountColorWt.Rows[i]["CountId"]);
                    FabricConstructionCalculationDTO.ColorId = Convert.ToInt32(DTblCountColorWt.Rows[i]["ColorId"]);
                    // These weights are copied unrounded, unlike the type 0 and 1 rows.
                    FabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(DTblCountColorWt.Rows[i]["YarnWt"]);
                    FabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(DTblCountColorWt.Rows[i]["YarnWtPerMtr"]);
                    FabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(DTblCountColorWt.Rows[i]["NetYarnWt"]);
                    // ConstructionType 5 marks the combined warp and weft weights per colour and
                    // count.
                    FabricConstructionCalculationDTO.ConstructionType = 5;
                    list_FabricConstructionCalculationDTO.Add(FabricConstructionCalculationDTO);
                }
                // The list always holds at least the summary row, so this test is always true. The
                // meters go onto entry 0, which is the first warp row if there is one, otherwise
                // the first weft row, otherwise the summary row.
                if (list_FabricConstructionCalculationDTO.Count != 0)
                {
                    list_FabricConstructionCalculationDTO[0].WarpingMeters = WarpingMeters;
                    list_FabricConstructionCalculationDTO[0].SizingMeters = SizingMeters;
                }
                // Serializes the whole list with the common-function DAL and returns the resulting
                // string. The DataSets themselves are not returned.
                return iCommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Fabric.FabricConstructionCalculationDTO>>(list_FabricConstructionCalculationDTO);


            }
            catch (Exception ex)
            {
                // Rethrows the caught exception to the caller, and the finally block still runs.
                throw ex;
            }
            finally
            {
                // The locals are cleared on both the success and failure paths.
                iCommonFunctionFrameDAL = null;
                iDBLevelSettingDAL = null;
            }
        }
    }
}
