/*
 * Turns a list of fabric construction entries and an order quantity into yarn weight requirements,
 * returned as a JSON string built from FabricConstructionCalculationDTO records. The order
 * quantity is first grossed up by the wastage percentages on the first entry, either through a
 * compounding chain or through one summed percentage, depending on a database-level setting. Warp
 * entries (ConstructionType 0) and weft entries (ConstructionType 1) are each expanded through
 * their inner and outer repeat marks into a full stripe sequence, grouped by color, count, twist
 * and SSIkatType, split into component yarns, and weighed. Each stage's table is stored by name in
 * a warp or weft DataSet, then regrouped by color and count, merged across warp and weft, and
 * flattened into records tagged ConstructionType 0 to 5. Running sums and scratch tables are
 * reused from stage to stage, so each stage depends on the resets made just before it.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Data;
using TalraVia.DTO.Fabric;
using TalraVia.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.DBLevelSetting;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;


namespace Evrenia.MMBLL.Fabric
{
    public partial class FabricBLL : IFabricBLL
    {
        #region SaveData

        /// <summary>
        /// Returns the serialized record list. OrderQty is the base quantity before any wastage.
        /// Every fabric-wide value (the wastage percentages, TotalEnds, Width, Pick,
        /// FringeWastePercentage) is read from FabricConstructionDTOs[0], while ids, Ends, counts,
        /// components, repeat fields and flags are read per entry. The list therefore needs at
        /// least one entry: with an empty list the index [0] is reached whatever the setting is,
        /// and the call throws. LoginDTO is only passed on to the setting lookup. Records come out
        /// in type order: 0 warp weights, 1 weft weights, 2 gram totals, 3 and 4 raw warp and weft
        /// ends, 5 warp and weft combined.
        /// </summary>
        public string GetFabricConstructionCalulation(int OrderQty, List<FabricConstructionCalculationDTO> FabricConstructionDTOs, LoginDTO LoginDTO)
        {
            // Both helpers are created for each call and released in the finally block.
            // dbLevelSettingDAL supplies the calculation-type setting at the start.
            // CommonFunctionFrameDAL is used only at the end, to turn the finished record list
            // into the returned string.
            IDBLevelSettingDAL dbLevelSettingDAL = new DBLevelSettingDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // WarpDatatable and WeftDatatable hold the fully expanded stripe sequences. The
                // two Temp tables serve first as inner and outer repeat buffers and are then
                // reassigned as the output table of each later stage. The ColorCount tables keep
                // each entry once, with its own Ends. TensileDatatable receives the warp-plus-weft
                // totals, and WeftCalculationDatatable holds the weighed weft component rows.
                DataTable WarpDatatable;
                DataTable WeftDatatable;
                DataTable WarpTempDatatable;
                DataTable WarpOuterTempDatatable;
                DataTable WarpColorCount;
                DataTable WeftColorCount;
                DataTable TensileDatatable;
                DataTable WeftCalculationDatatable;

                // Each stage's result table is added to one of these sets under a fixed name. The
                // final stages read the warp and weft final tables back by name, because by then
                // the local variables point at other tables. A DataTable added here keeps its
                // rows, which is why later stages create new tables instead of clearing the old
                // ones.
                DataSet WarpDataSet;
                DataSet WeftDataSet;

                // WarpEndsTotalEnds is a running sum reused through the whole method. During each
                // expansion it holds the ends of the pattern. During every grouping loop it holds
                // the ends of the current group, and it is reset to zero before and after each
                // group. WeftEndsTotalEnds is used only as the denominator of each weft row's
                // share.
                double WarpEndsTotalEnds = 0;
                double WarpTotalEnds = 0;
                double WeftEndsTotalEnds = 0;
                double WeftTotalEnds = 0;
                // Gram totals reported in the type-2 record. SS rows add to WarpDoublingGrams and
                // Ikat rows add to WarpIkatGrams; both the warp and the weft weighing loops
                // contribute. Rows of any other SSIkatType add to neither total.
                double WarpDoublingGrams = 0;
                double WarpIkatGrams = 0;
                // Fixed factors of the weight formulas. WarpGrams and WarpInch appear only in the
                // OVERALL formulas, and WarpMeter, WarpYd and WarpKg appear only in the INDIVIDUAL
                // formulas, both for warp and for weft.
                double WarpGrams = 70;
                double WarpInch = 4.5;
                double WarpMeter = 1.0936;
                double WarpYd = 840;
                double WarpKg = 2.2026;
                // Order quantity after the first wastage steps. The weft weights and the weft
                // wastage amounts are based on this value, not on the final OrderQty. It stays 0
                // when the setting is neither INDIVIDUAL nor OVERALL.
                int IntOrderQtyWithWastage = 0;
                // Running row number written into the Slno column. It starts at 1 and rises by one
                // for every row appended to an expanded pattern, replayed rows included. It is
                // reset to 1 before the weft pass.
                int WarpInnerRepeat = 1;

                // Holds the setting value. Only the exact strings INDIVIDUAL and OVERALL select a
                // formula. Any other value leaves OrderQty as given and skips the quantity step
                // and both weighing stages, so the warp twist table and the weft calculation table
                // stay empty.
                string strYarnCalculationType = "";
                // Set only on the INDIVIDUAL path and copied onto the first output record as
                // WarpingMeters and SizingMeters. On the OVERALL path both stay 0.0.
                double TotalWarping = 0.0;
                double TotalSizing = 0.0;
                List<FabricConstructionCalculationDTO> lstFinalNumericList = new List<FabricConstructionCalculationDTO>();
                List<FabricConstructionCalculationDTO> lstNumericList = new List<FabricConstructionCalculationDTO>();

                List<DBLevelSettingDTO> lstYarnCalculationType = new List<DBLevelSettingDTO>();

                // Only the first returned setting row is read; further rows are ignored.
                lstYarnCalculationType = dbLevelSettingDAL.GetYarnCalculationType(LoginDTO);
                // An empty setting list falls back to OVERALL, so a store with no setting rows
                // still produces weights.
                if (lstYarnCalculationType.Count != 0)
                {
                    strYarnCalculationType = lstYarnCalculationType[0].DBLevelSettingYarnCalculationType;
                }
                else
                {
                    strYarnCalculationType = "OVERALL";
                }

                // INDIVIDUAL grosses the quantity up step by step. Each step divides by (100 -
                // percentage), multiplies by 100 and rounds to an int, so each percentage applies
                // to the amount already grown by the steps before it. Traced with OrderQty 1000
                // and procurement 2, weaver 2, crimp 4, warping-sizing 1, selvedge 1 and count 1
                // held as doubles: 1000/98*100 = 1020.4 gives 1020, then 1020/98*100 = 1040.8
                // gives 1041, then 1041/96*100 + 1 = 1085.4 gives 1085, and finally 1085 +
                // round(21.7) = 1107.
                if (strYarnCalculationType == "INDIVIDUAL")
                {
                    // A percentage of exactly 100 makes the divisor zero, and either the division
                    // or the int conversion then throws. Convert.ToInt32 rounds a double to the
                    // nearest integer and sends ties to the even neighbour, so 22.5 becomes 22 and
                    // 23.5 becomes 24.
                    OrderQty = Convert.ToInt32((OrderQty / (100 - FabricConstructionDTOs[0].ProcurementWastePerCentage)) * 100);
                    // The quantity after procurement wastage is kept here, before the further
                    // steps grow OrderQty; it is reported as WarpingMeters.
                    TotalWarping = OrderQty;
                    OrderQty = Convert.ToInt32((OrderQty / (100 - FabricConstructionDTOs[0].WeaverWastePercentage)) * 100);
                    // Captured after weaver wastage. In the trace above this is 1041, the base the
                    // weft weighing uses.
                    IntOrderQtyWithWastage = OrderQty;
                    // Crimp is grossed up by division like the earlier steps. The warping-sizing
                    // value then joins the result before the rounding to int.
                    OrderQty = Convert.ToInt32(((OrderQty / (100 - FabricConstructionDTOs[0].WeaverCrimpPercentage)) * 100) + FabricConstructionDTOs[0].WarpingSizingWastePerCentage);
                    // Selvedge and count wastage are applied as a plain percentage of the running
                    // amount rather than by division. The result is the final OrderQty, which
                    // every warp weight multiplies.
                    OrderQty = OrderQty + Convert.ToInt32((OrderQty * (FabricConstructionDTOs[0].SelvedgeWastePerCentage + FabricConstructionDTOs[0].CountWastePercentage)) / 100);
                    // Reported as SizingMeters on the first output record.
                    TotalSizing = OrderQty;
                }
                else if (strYarnCalculationType == "OVERALL")
                {
                    // OVERALL adds the sum of seven percentages once, as a simple percentage of
                    // the base amount. OrderQty 1000 with percentages summing to 10 becomes 1000 +
                    // round(100) = 1100. That same value then serves both as the warp base
                    // (OrderQty) and as the weft base (IntOrderQtyWithWastage).
                    OrderQty = OrderQty + Convert.ToInt32((OrderQty * (FabricConstructionDTOs[0].ProcurementWastePerCentage + FabricConstructionDTOs[0].SelvedgeWastePerCentage + FabricConstructionDTOs[0].DyeingWastePerCentage + FabricConstructionDTOs[0].WarpingSizingWastePerCentage + FabricConstructionDTOs[0].WeaverWastePercentage + FabricConstructionDTOs[0].CountWastePercentage + FabricConstructionDTOs[0].WeaverCrimpPercentage)) / 100);
                    IntOrderQtyWithWastage = OrderQty;
                }

                //DataSet Creation for Warp & Weft 
                WarpDataSet = new DataSet("WarpProcessTables");
                // Two sets, because the warp and weft stages reuse the same table names in places,
                // and names must be unique within a set.
                WeftDataSet = new DataSet("WeftProcessTables");

                //Datatable for Warp Creation 
                WarpDatatable = new DataTable("FullTableWarp");
                WeftDatatable = new DataTable("FullTableWeft");
                WarpTempDatatable = new DataTable("InnerTable");
                WarpOuterTempDatatable = new DataTable("OuterTable");
                // One row for each warp entry with its own Ends and no repeat expansion. It feeds
                // the FinalWarpActualColorCountwiseEnds table near the end.
                WarpColorCount = new DataTable("ColorCountActualWarpEnds");
                // The weft counterpart: one row for each weft entry, no repeats.
                WeftColorCount = new DataTable("ColorCountActualWeftEnds");
                // Collects one row for each color and count across warp and weft. Its YarnWt
                // includes dyeing wastage and its NetYarnWt does not.
                TensileDatatable = new DataTable("ColorCountWt");

                WarpColorCount.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpColorCount.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpColorCount.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpColorCount.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpColorCount.Columns.Add("Ends", System.Type.GetType("System.Int32"));

                WeftColorCount.Columns.Add("CountName", System.Type.GetType("System.String"));
                WeftColorCount.Columns.Add("Color", System.Type.GetType("System.String"));
                WeftColorCount.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WeftColorCount.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WeftColorCount.Columns.Add("Ends", System.Type.GetType("System.Int32"));

                // Columns of the expanded pattern. Slno holds the running row number, and Count
                // holds the entry's SingleCount, which twist rows are weighed by later.
                WarpDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpDatatable.Columns.Add("Slno", System.Type.GetType("System.Int32"));
                WarpDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WarpDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WarpDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));


                // The weft pattern uses the same columns as the warp pattern, so the grouping and
                // weighing stages can read both the same way.
                WeftDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WeftDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WeftDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WeftDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WeftDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WeftDatatable.Columns.Add("Slno", System.Type.GetType("System.Int32"));
                WeftDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WeftDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WeftDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WeftDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));

                // Inner repeat buffer: the rows emitted since the last inner group closed. It is
                // replayed when an entry with InnerRepeat above 0 arrives. It has no Slno column
                // because replayed rows take fresh numbers.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));

                // Outer repeat buffer: every row emitted while an outer group is open, inner
                // replays included. It is replayed when an entry with OuterRepeat above 0 arrives.
                WarpOuterTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpOuterTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));

                // Same key columns as the other tables, with three weight columns in place of Ends
                // and the flags.
                TensileDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                TensileDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                TensileDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                TensileDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                TensileDatatable.Columns.Add("YarnWt", System.Type.GetType("System.Double"));
                TensileDatatable.Columns.Add("YarnWtPerMtr", System.Type.GetType("System.Double"));
                TensileDatatable.Columns.Add("NetYarnWt", System.Type.GetType("System.Double"));

                // repeatinner is true while an inner group is open, and repeatouter is true while
                // an outer group is open. Together with the entry's marks they decide which branch
                // the next entry takes. Each flag is cleared when its group closes.
                bool repeatinner = false, repeatouter = false;

                // Entries are read in list order, and that order is the stripe order of the
                // pattern. Repeat groups are formed by position: they run from a marked entry up
                // to the entry that carries the repeat count. Weft entries are skipped here and
                // handled by the second pass.
                for (int Warpindex = 0; Warpindex <= FabricConstructionDTOs.Count - 1; Warpindex++)
                {
                    //for  warp
                    //part - 1
                    if (FabricConstructionDTOs[Warpindex].ConstructionType == 0)
                    {
                        // Every warp entry lands here exactly once, whatever its repeat fields, so
                        // the actual-ends totals built from this table ignore repetition.
                        WarpColorCount.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends);
                        // An entry with OuterRepeat above 0 closes an outer group. It is emitted,
                        // and then the outer buffer, which by then includes it, is replayed
                        // OuterRepeat - 1 more times.
                        if ((FabricConstructionDTOs[Warpindex].OuterRepeat > 0))
                        {
                            // Inside the closing entry, InnerRepeat above 0 first closes an inner
                            // group, so one entry can end both groups at once.
                            if ((FabricConstructionDTOs[Warpindex].InnerRepeat > 0))
                            {
                                // The closing entry goes into all three tables. This way the inner
                                // replay below and the outer replay after it both include it.
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                // Pattern ends grow with every emitted row, replays included, so
                                // after the loop this is the ends of one full expanded pattern.
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                // Each emitted row consumes one Slno.
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                // The inner group ends with this entry, so the next entry starts
                                // outside any inner group.
                                repeatinner = false;

                                // Replays the inner buffer InnerRepeat - 1 times, because the
                                // first pass was already emitted. Traced with an open group A (10
                                // ends) followed by B (20 ends, InnerRepeat 3): the buffer holds A
                                // and B, two replays give A B A B A B, and the pattern gains 90
                                // ends. InnerRepeat 1 means no replay at all.
                                for (int j = 0; j < FabricConstructionDTOs[Warpindex].InnerRepeat - 1; j++)
                                {
                                    // The loop reads the inner buffer but appends only to other
                                    // tables, so its row count stays fixed while it replays.
                                    for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                                    {
                                        WarpDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        // Replayed rows are also copied into the outer buffer. An
                                        // enclosing outer repeat therefore repeats the whole inner
                                        // expansion, not a single pass of it.
                                        WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                                        WarpInnerRepeat = WarpInnerRepeat + 1;
                                    }
                                }
                                //only Inner Array
                                WarpTempDatatable = new DataTable("InnerTable");
                                // A new table empties the buffer for the next inner group. Its
                                // rows have already been copied into the pattern and the outer
                                // buffer.
                                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                            }
                            else if (repeatinner != true && FabricConstructionDTOs[Warpindex].InnerRepeatMark == 0)
                            {
                                //for already stored outer array
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                // An entry outside any inner group and without an inner mark is
                                // emitted once and stored in the outer buffer only, so it is
                                // repeated by the outer group but by no inner group.
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                            }
                            else
                            {
                                // An entry inside an open inner group, or the marked entry that
                                // opens one, is buffered for later replay and sets repeatinner.
                                // From then on every entry reaches this branch, whatever its mark,
                                // until one carries InnerRepeat.
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = true;
                            }
                            // Outer replay. With an outer buffer worth 90 ends and OuterRepeat 2,
                            // one replay adds another 90 ends. The replayed rows keep taking fresh
                            // Slno numbers.
                            for (int i = 0; i < FabricConstructionDTOs[Warpindex].OuterRepeat - 1; i++)
                            {
                                // The outer buffer is only read here, so its row count stays fixed
                                // during the replay.
                                for (int j = 0; j < WarpOuterTempDatatable.Rows.Count; j++)
                                {
                                    WarpDatatable.Rows.Add(WarpOuterTempDatatable.Rows[j]["CountName"], WarpOuterTempDatatable.Rows[j]["Color"], WarpOuterTempDatatable.Rows[j]["CountId"], WarpOuterTempDatatable.Rows[j]["ColorId"], WarpOuterTempDatatable.Rows[j]["Ends"], WarpInnerRepeat, WarpOuterTempDatatable.Rows[j]["IsTwistCount"], WarpOuterTempDatatable.Rows[j]["IsTwistColor"], WarpOuterTempDatatable.Rows[j]["Count"], WarpOuterTempDatatable.Rows[j]["SSIkatType"]);
                                    WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpOuterTempDatatable.Rows[j]["Ends"]);
                                    WarpInnerRepeat = WarpInnerRepeat + 1;
                                }
                            }
                            // Closing the outer group clears its flag and starts an empty outer
                            // buffer. The inner flag keeps whatever the inner branch above set.
                            repeatouter = false;
                            WarpOuterTempDatatable = new DataTable("OuterTable");
                            WarpOuterTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                            WarpOuterTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                            WarpOuterTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                            WarpOuterTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                        }
                        else if (repeatouter != true && FabricConstructionDTOs[Warpindex].OuterRepeatMark == 0)
                        {
                            // No outer group is open and the entry has no outer mark. The same
                            // inner logic runs, but nothing is written to the outer buffer,
                            // because nothing here will be replayed by an outer group.
                            if ((FabricConstructionDTOs[Warpindex].InnerRepeat > 0))
                            {
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = false;
                                // Same inner replay as in the outer-closing branch, without the
                                // outer-buffer copies.
                                for (int j = 0; j < FabricConstructionDTOs[Warpindex].InnerRepeat - 1; j++)
                                {
                                    for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                                    {
                                        WarpDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                                        WarpInnerRepeat = WarpInnerRepeat + 1;
                                    }
                                }
                                //only Inner Array
                                WarpTempDatatable = new DataTable("InnerTable");
                                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                            }
                            else if (repeatinner != true && FabricConstructionDTOs[Warpindex].InnerRepeatMark == 0)
                            {
                                //for already stored outer array
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                // Plain entry outside both groups: emitted once and counted.
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                            }
                            else
                            {
                                // Starts or continues an inner group outside any outer group; the
                                // row is buffered only for the inner replay.
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = true;
                            }
                        }
                        else
                        {
                            // Reached when an outer group is already open, or when this entry's
                            // OuterRepeatMark opens one. The inner logic is the same as above, but
                            // every emitted row, inner replays included, is also stored in the
                            // outer buffer.
                            if ((FabricConstructionDTOs[Warpindex].InnerRepeat > 0))
                            {
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = false;
                                for (int j = 0; j < FabricConstructionDTOs[Warpindex].InnerRepeat - 1; j++)
                                {
                                    for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                                    {
                                        WarpDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        // Each inner replay row is added to the outer buffer as
                                        // well, so the later outer replay covers it.
                                        WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                                        WarpInnerRepeat = WarpInnerRepeat + 1;
                                    }
                                }
                                //only Inner Array
                                WarpTempDatatable = new DataTable("InnerTable");
                                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Double"));
                            }
                            else if (repeatinner != true && FabricConstructionDTOs[Warpindex].InnerRepeatMark == 0)
                            {
                                //for already stored outer array
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                // A standalone entry inside an outer group is kept in the outer
                                // buffer for the outer replay, but not in the inner buffer.
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                            }
                            else
                            {
                                // An entry that opens or continues an inner group inside an outer
                                // group goes into both buffers.
                                WarpDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = true;
                            }
                            // Set on every entry in this branch, so later entries keep arriving
                            // here regardless of their mark until an entry with OuterRepeat closes
                            // the group.
                            repeatouter = true;
                        }
                    }
                }
                // Warp only. When the first entry's TotalEnds exceeds the ends of one expanded
                // pattern, the whole pattern is repeated and then cut off at TotalEnds. An empty
                // pattern with 0 ends skips this step, and a pattern already at or above TotalEnds
                // is left unchanged. TotalEnds comes from entry 0 whether that entry is warp or
                // weft.
                if ((FabricConstructionDTOs[0].TotalEnds > WarpEndsTotalEnds && WarpEndsTotalEnds > 0))
                {
                    // Keeps the whole-number part of the ratio by splitting its text at the dot.
                    // TotalEnds 1000 over 300 pattern ends gives 3.333..., kept as 3. An exact
                    // ratio such as 1200/300 prints as 4 with no dot and is kept whole. A ratio
                    // below 2 keeps 1, so no full replay happens and only the partial pass below
                    // adds rows.
                    string[] RepeatCount = (FabricConstructionDTOs[0].TotalEnds / WarpEndsTotalEnds).ToString().Split('.');

                    // Snapshot of the rows of one pattern. Because it is taken before the replays,
                    // appending to WarpDatatable does not change what gets replayed.
                    WarpTempDatatable = new DataTable("TempTable");
                    WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                    WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                    WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                    WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                    WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                    WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                    WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                    WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                    WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));

                    for (int k = 0; k < WarpDatatable.Rows.Count; k++)
                    {
                        // Slno is not copied; replayed rows take new numbers from WarpInnerRepeat.
                        WarpTempDatatable.Rows.Add(WarpDatatable.Rows[k]["CountName"], WarpDatatable.Rows[k]["Color"], WarpDatatable.Rows[k]["CountId"], WarpDatatable.Rows[k]["ColorId"], WarpDatatable.Rows[k]["Ends"], WarpDatatable.Rows[k]["IsTwistCount"], WarpDatatable.Rows[k]["IsTwistColor"], WarpDatatable.Rows[k]["Count"], WarpDatatable.Rows[k]["SSIkatType"]);
                    }
                    // The pattern already exists once, so it is appended RepeatCount - 1 more
                    // times. With RepeatCount 3, the pattern ends go from 300 to 900.
                    for (int j = 0; j < Convert.ToInt32(RepeatCount[0]) - 1; j++)
                    {
                        for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                        {
                            WarpDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                            // The running total tracks the replays, so the partial pass below
                            // compares against the ends already laid.
                            WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                            WarpInnerRepeat = WarpInnerRepeat + 1;
                        }
                    }
                    // Partial last pass. Rows are appended in order while they fit below
                    // TotalEnds, and the first row that would reach or pass TotalEnds is cut to
                    // the remainder. When the replays already reached TotalEnds exactly, the outer
                    // check adds nothing.
                    for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                    {
                        if (FabricConstructionDTOs[0].TotalEnds > WarpEndsTotalEnds)
                        {
                            // The comparison is strictly greater, so a row that lands exactly on
                            // TotalEnds takes the else branch. The result is the same, because its
                            // remainder equals its full Ends.
                            if (FabricConstructionDTOs[0].TotalEnds > WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]))
                            {
                                WarpDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpDatatable.Rows[k]["SSIkatType"]);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                            }
                            else
                            {
                                // Traced with TotalEnds 950 and 900 ends laid: a 100-end row does
                                // not fit, so it is written with 50 ends.
                                WarpDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], FabricConstructionDTOs[0].TotalEnds - WarpEndsTotalEnds, WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpDatatable.Rows[k]["SSIkatType"]);
                                // Algebraically this sets the running total to TotalEnds.
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[0].TotalEnds - WarpEndsTotalEnds;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                // Pushes k past the row count, so the loop ends after the cut row.
                                k = WarpTempDatatable.Rows.Count + 1;
                            }
                        }
                    }
                }

                // FullTableWarp is the first table in the warp set and now holds the final
                // expanded sequence.
                WarpDataSet.Tables.Add(WarpDatatable);

                WarpTotalEnds = WarpEndsTotalEnds;
                // Reset before the running sum is reused for grouping.
                WarpEndsTotalEnds = 0;


                //----------------------------------------------Warp Combine Table Start-------------------------------
                //Combine same Twist Color & Counts Ends
                //To Get Count and Color wise Ends (Note :: Here Ends Donot Represent actual Warp Ends Its Actually Outerrepeat * FullEnds)
                WarpTempDatatable = new DataTable("WarpCombineTable");
                // Combined table: one row for each distinct ColorId, CountId, IsTwistColor,
                // IsTwistCount, Count and SSIkatType, with Ends summed over the expanded pattern.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));

                // Rows are visited in pattern order, and a group is built when its first row is
                // met, so the combined rows keep the order in which each key first appears.
                for (int i = 0; i < WarpDatatable.Rows.Count; i++)
                {
                    // Looks the key up in the output table. A non-empty result means the group has
                    // already been summed, so later rows with the same key are skipped.
                    DataRow[] Color1Count1Datarow = WarpTempDatatable.Select("ColorId='" + WarpDatatable.Rows[i]["ColorId"] + "' and CountId='" + WarpDatatable.Rows[i]["CountId"] + "' and IsTwistColor='" + WarpDatatable.Rows[i]["IsTwistColor"] + "' and IsTwistCount='" + WarpDatatable.Rows[i]["IsTwistCount"] + "' and Count='" + WarpDatatable.Rows[i]["Count"] + "' and SSIkatType='" + WarpDatatable.Rows[i]["SSIkatType"] + "'");
                    if (Color1Count1Datarow.Length == 0)
                    {
                        // Collects every row of the expanded pattern with the same key, the
                        // current row included, and sums them in one go. Traced: rows of 10, 20
                        // and 10 ends sharing a key produce one row of 40.
                        DataRow[] FinalDataRows = WarpDatatable.Select("ColorId='" + WarpDatatable.Rows[i]["ColorId"] + "' and CountId='" + WarpDatatable.Rows[i]["CountId"] + "' and IsTwistColor='" + WarpDatatable.Rows[i]["IsTwistColor"] + "' and IsTwistCount='" + WarpDatatable.Rows[i]["IsTwistCount"] + "' and Count='" + WarpDatatable.Rows[i]["Count"] + "' and SSIkatType='" + WarpDatatable.Rows[i]["SSIkatType"] + "'");
                        for (int j = 0; j < FinalDataRows.Length; j++)
                        {
                            WarpEndsTotalEnds += Convert.ToDouble(FinalDataRows[j]["Ends"]);
                        }
                        // The summed double is stored in the Int32 Ends column.
                        WarpTempDatatable.Rows.Add(WarpDatatable.Rows[i]["CountName"], WarpDatatable.Rows[i]["Color"], WarpDatatable.Rows[i]["CountId"], WarpDatatable.Rows[i]["ColorId"], WarpEndsTotalEnds, WarpDatatable.Rows[i]["IsTwistCount"], WarpDatatable.Rows[i]["IsTwistColor"], WarpDatatable.Rows[i]["Count"], WarpDatatable.Rows[i]["SSIkatType"]);
                        // Cleared so the next group starts from zero.
                        WarpEndsTotalEnds = 0;
                    }
                }
                // WarpCombineTable is the second table in the warp set.
                WarpDataSet.Tables.Add(WarpTempDatatable);


                //--------------------------------------------Color & Count Wise Gram Calculation-----------------------
                WarpOuterTempDatatable = new DataTable("WarpTwistTable");
                // WarpTwistTable holds one row for each component yarn, with its weight for the
                // whole quantity (YarnWt) and its weight for one unit (YarnWtPerMtr).
                WarpOuterTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpOuterTempDatatable.Columns.Add("YarnWt", System.Type.GetType("System.Double"));
                WarpOuterTempDatatable.Columns.Add("YarnWtPerMtr", System.Type.GetType("System.Double"));
                WarpOuterTempDatatable.Columns.Add("NetYarnWt", System.Type.GetType("System.Double"));
                // Wastage amounts in quantity units, taken from the fully grossed-up OrderQty and
                // rounded to int: 2 percent of 1107 is 22.14, stored as 22. The weight formulas
                // add these amounts to the quantity rather than applying them as factors.
                int SSWastage = Convert.ToInt32((FabricConstructionDTOs[0].SSWastePercentage * OrderQty) / 100); //SSWastage
                int SSIkatWastage = Convert.ToInt32((FabricConstructionDTOs[0].IkatWastePercentage * OrderQty) / 100); //SSIkatWastage
                int TwistWastage = Convert.ToInt32((FabricConstructionDTOs[0].TwistWastePercentage * OrderQty) / 100); //TwistWastage
                // INDIVIDUAL weight of a row: Ends times WarpMeter, divided by WarpYd, WarpKg and
                // the yarn's count, then multiplied by the quantity plus its wastage amounts.
                if (strYarnCalculationType == "INDIVIDUAL")
                {
                    for (int i = 0; i < WarpTempDatatable.Rows.Count; i++)
                    {
                        // Rows with neither twist flag set are broken into the component yarns of
                        // their entry, and each component is weighed at its own single count.
                        // Twist rows are weighed as one yarn at the row's Count.
                        if (Convert.ToDouble(WarpTempDatatable.Rows[i]["IsTwistCount"]) == 0 && Convert.ToDouble(WarpTempDatatable.Rows[i]["IsTwistColor"]) == 0)
                        {
                            // Searches the whole list, warp and weft entries alike, for the first
                            // entry with the row's ColorId, CountId and SSIkatType. That entry's
                            // First, Second and Third fields supply the component yarns.
                            for (int j = 0; j < FabricConstructionDTOs.Count; j++)
                            {
                                if ((Convert.ToDouble(WarpTempDatatable.Rows[i]["ColorId"]) == FabricConstructionDTOs[j].ColorId && Convert.ToDouble(WarpTempDatatable.Rows[i]["CountId"]) == FabricConstructionDTOs[j].CountId && Convert.ToDouble(WarpTempDatatable.Rows[i]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType))
                                {
                                    // A component is used only when both its color id and its
                                    // count id differ from -1. Each used component receives the
                                    // row's full Ends.
                                    if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                    {
                                        // SS component: the quantity gains both the SS and the
                                        // twist wastage, and the weight is also added to
                                        // WarpDoublingGrams.
                                        if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.SS)
                                        {
                                            //SS
                                            WarpDoublingGrams = WarpDoublingGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (OrderQty + SSWastage + TwistWastage));
                                            // Traced with 1000 ends and a single count of 40: 1000
                                            // × 1.0936 / 840 / 2.2026 / 40 is about 0.014777, and
                                            // with 1107 + 22 + 0 the YarnWt is about 16.68.
                                            // YarnWtPerMtr puts 1 in place of the quantity but
                                            // keeps the wastage amounts. NetYarnWt is left empty
                                            // here.
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (OrderQty + SSWastage + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (1 + SSWastage + TwistWastage)));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.Ikat)
                                        {
                                            //Ikat
                                            WarpIkatGrams = WarpIkatGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (OrderQty + SSIkatWastage + TwistWastage));
                                            // Ikat component: the Ikat wastage replaces the SS
                                            // wastage, and the weight is added to WarpIkatGrams
                                            // instead.
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (OrderQty + SSIkatWastage + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (1 + SSIkatWastage + TwistWastage)));
                                        }
                                        else
                                        {
                                            // Any other SSIkatType adds only twist wastage, and
                                            // neither gram total changes.
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, ((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (OrderQty + TwistWastage), ((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].FirstSingleCount)) * (1 + TwistWastage));
                                        }
                                    }
                                    // The second and third components follow the same rules, so an
                                    // entry with all three components yields three rows in the
                                    // twist table.
                                    if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.SS)
                                        {
                                            //SS
                                            WarpDoublingGrams = WarpDoublingGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (OrderQty + SSWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (OrderQty + SSWastage + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (1 + SSWastage + TwistWastage)));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.Ikat)
                                        {
                                            //Ikat
                                            WarpIkatGrams = WarpIkatGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (OrderQty + SSIkatWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (OrderQty + SSIkatWastage + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (1 + SSIkatWastage + TwistWastage)));
                                        }
                                        else
                                        {
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (OrderQty + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].SecondSingleCount)) * (1 + TwistWastage)));
                                        }
                                    }
                                    if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.SS)
                                        {
                                            //SS
                                            WarpDoublingGrams = WarpDoublingGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (OrderQty + SSWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (OrderQty + SSWastage + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (1 + SSWastage + TwistWastage)));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.Ikat)
                                        {
                                            //Ikat
                                            WarpIkatGrams = WarpIkatGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (OrderQty + SSIkatWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (OrderQty + SSIkatWastage + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (1 + SSIkatWastage + TwistWastage)));
                                        }
                                        else
                                        {
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (OrderQty + TwistWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / (FabricConstructionDTOs[j].ThirdSingleCount)) * (1 + TwistWastage)));
                                        }
                                    }
                                    // Ends the search after the first matching entry, so later
                                    // entries with the same ids are never read.
                                    j = FabricConstructionDTOs.Count;
                                }
                            }
                        }
                        else
                        {
                            // Twist rows are weighed at their own Count, with SS or Ikat wastage
                            // but no twist wastage.
                            if (Convert.ToDouble(WarpTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.SS)
                            {
                                //SS
                                WarpDoublingGrams = WarpDoublingGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * (OrderQty + SSWastage));
                                WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTempDatatable.Rows[i]["Ends"], WarpTempDatatable.Rows[i]["Count"], (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * (OrderQty + SSWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * (1 + SSWastage)));
                            }
                            else if (Convert.ToDouble(WarpTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.Ikat)
                            {
                                //Ikat
                                WarpIkatGrams = WarpIkatGrams + (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * (OrderQty + SSIkatWastage));
                                WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTempDatatable.Rows[i]["Ends"], WarpTempDatatable.Rows[i]["Count"], (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * (OrderQty + SSIkatWastage)), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * (1 + SSIkatWastage)));
                            }
                            else
                            {
                                // Rows of other types: YarnWt is the per-unit weight times
                                // OrderQty, YarnWtPerMtr is the bare per-unit weight, and
                                // NetYarnWt repeats YarnWt.
                                WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTempDatatable.Rows[i]["Ends"], WarpTempDatatable.Rows[i]["Count"], (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * OrderQty), ((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])), (((Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) * WarpMeter) / WarpYd / WarpKg / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"])) * OrderQty));
                            }
                        }
                    }
                }
                else if (strYarnCalculationType == "OVERALL")
                {
                    // OVERALL weight of a row: Ends divided by WarpGrams and by the count, times
                    // WarpInch / 100, times the quantity plus its wastage amounts. Matching,
                    // components, wastage choice and gram totals follow the same rules as the
                    // INDIVIDUAL loop.
                    for (int i = 0; i < WarpTempDatatable.Rows.Count; i++)
                    {
                        // Same split as in INDIVIDUAL: rows with no twist flag are broken into
                        // components, and twist rows are weighed whole.
                        if (Convert.ToDouble(WarpTempDatatable.Rows[i]["IsTwistCount"]) == 0 && Convert.ToDouble(WarpTempDatatable.Rows[i]["IsTwistColor"]) == 0)
                        {
                            for (int j = 0; j < FabricConstructionDTOs.Count; j++)
                            {
                                if ((Convert.ToDouble(WarpTempDatatable.Rows[i]["ColorId"]) == FabricConstructionDTOs[j].ColorId && Convert.ToDouble(WarpTempDatatable.Rows[i]["CountId"]) == FabricConstructionDTOs[j].CountId && Convert.ToDouble(WarpTempDatatable.Rows[i]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType))
                                {
                                    if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.SS)
                                        {
                                            //SS
                                            WarpDoublingGrams = WarpDoublingGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (OrderQty + SSWastage + TwistWastage));
                                            // Traced with 1000 ends, a single count of 40,
                                            // OrderQty 1100 and an SS wastage of 22: 1000 / 70 /
                                            // 40 × 0.045 is about 0.016071, and times 1122 that
                                            // gives a YarnWt of about 18.03.
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (OrderQty + SSWastage + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (1 + SSWastage + TwistWastage));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.Ikat)
                                        {
                                            //Ikat
                                            WarpIkatGrams = WarpIkatGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (OrderQty + SSIkatWastage + TwistWastage));
                                            // The Ikat wastage replaces the SS wastage, and the
                                            // weight goes to WarpIkatGrams.
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (OrderQty + SSIkatWastage + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (1 + SSIkatWastage + TwistWastage));
                                        }
                                        else
                                        {
                                            // Other types: twist wastage only, and no gram total.
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (OrderQty + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].FirstSingleCount * (WarpInch / 100) * (1 + TwistWastage));
                                        }
                                    }
                                    if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.SS)
                                        {
                                            //SS
                                            WarpDoublingGrams = WarpDoublingGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (OrderQty + SSWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (OrderQty + SSWastage + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (1 + SSWastage + TwistWastage));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.Ikat)
                                        {
                                            //Ikat
                                            WarpIkatGrams = WarpIkatGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (OrderQty + SSIkatWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (OrderQty + SSIkatWastage + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (1 + SSIkatWastage + TwistWastage));
                                        }
                                        else
                                        {
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (OrderQty + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].SecondSingleCount * (WarpInch / 100) * (1 + TwistWastage));
                                        }
                                    }
                                    if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.SS)
                                        {
                                            //SS
                                            WarpDoublingGrams = WarpDoublingGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (OrderQty + SSWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (OrderQty + SSWastage + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (1 + SSWastage + TwistWastage));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == (int)SSIkatType.Ikat)
                                        {
                                            //Ikat
                                            WarpIkatGrams = WarpIkatGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (OrderQty + SSIkatWastage + TwistWastage));
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (OrderQty + SSIkatWastage + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (1 + SSIkatWastage + TwistWastage));
                                        }
                                        else
                                        {
                                            WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (OrderQty + TwistWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / FabricConstructionDTOs[j].ThirdSingleCount * (WarpInch / 100) * (1 + TwistWastage));
                                        }
                                    }
                                    // Stops at the first matching entry, as in the INDIVIDUAL
                                    // loop.
                                    j = FabricConstructionDTOs.Count;
                                }
                            }
                        }
                        else
                        {
                            // Twist rows in OVERALL use their own Count and SS or Ikat wastage,
                            // with no twist wastage.
                            if (Convert.ToDouble(WarpTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.SS)
                            {
                                //SS
                                WarpDoublingGrams = WarpDoublingGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100) * (OrderQty + SSWastage));
                                WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTempDatatable.Rows[i]["Ends"], WarpTempDatatable.Rows[i]["Count"], Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100) * (OrderQty + SSWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100) * (1 + SSWastage));
                            }
                            else if (Convert.ToDouble(WarpTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.Ikat)
                            {
                                //Ikat
                                WarpIkatGrams = WarpIkatGrams + (Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100) * (OrderQty + SSIkatWastage));
                                WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTempDatatable.Rows[i]["Ends"], WarpTempDatatable.Rows[i]["Count"], Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100) * (OrderQty + SSIkatWastage), Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100) * (1 + SSIkatWastage));
                            }
                            else
                            {
                                // Other types: YarnWt is the per-unit weight times OrderQty and
                                // YarnWtPerMtr is the bare per-unit weight. Only two weight values
                                // are supplied, so NetYarnWt stays empty.
                                WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTempDatatable.Rows[i]["Ends"], WarpTempDatatable.Rows[i]["Count"], Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100) * OrderQty, Convert.ToDouble(WarpTempDatatable.Rows[i]["Ends"]) / WarpGrams / Convert.ToDouble(WarpTempDatatable.Rows[i]["Count"]) * (WarpInch / 100));
                            }
                        }
                    }
                }

                // WarpTwistTable is the third table in the warp set. It is empty when the setting
                // matched neither formula.
                WarpDataSet.Tables.Add(WarpOuterTempDatatable);

                //---------------------------------Finding Top Layer Required for One Pattern of Warp Start---------------------------------------
                WarpTempDatatable = new DataTable("WarpFinalTable");
                // WarpFinalTable regroups the component rows by ColorId and CountId only. SS,
                // Ikat, plain and twist variants of one color and count therefore merge into one
                // row.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("YarnWt", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("YarnWtPerMtr", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("NetYarnWt", System.Type.GetType("System.Double"));
                // Reset before this grouping reuses the running sum.
                WarpEndsTotalEnds = 0;
                for (int i = 0; i < WarpOuterTempDatatable.Rows.Count; i++)
                {
                    // Same first-seen grouping as the combine step, but keyed on color and count
                    // only.
                    DataRow[] Color1Count1Datarow = WarpTempDatatable.Select("ColorId='" + WarpOuterTempDatatable.Rows[i]["ColorId"] + "' and CountId='" + WarpOuterTempDatatable.Rows[i]["CountId"] + "'");
                    if (Color1Count1Datarow.Length == 0)
                    {
                        DataRow[] FinalDataRows = WarpOuterTempDatatable.Select("ColorId='" + WarpOuterTempDatatable.Rows[i]["ColorId"] + "' and CountId='" + WarpOuterTempDatatable.Rows[i]["CountId"] + "'");
                        double WarpTensileYarnWt = 0;
                        double WarpTensileYarnWt1 = 0;
                        double WarpYarnWtPermtrsSum = 0;

                        for (int j = 0; j < FinalDataRows.Length; j++)
                        {
                            // Ends are summed over the component rows, so a yarn used by several
                            // entries collects all of their ends.
                            WarpEndsTotalEnds += Convert.ToDouble(FinalDataRows[j]["Ends"]);
                            // YarnWt is summed raw. The dyeing percentage is applied to the
                            // running sum on each pass, so after the loop WarpTensileYarnWt is the
                            // full sum grown by that percentage. Traced with rows of 10 and 5 and
                            // a dyeing value of 3 giving a factor of 0.03: raw 15, dyed 15.45.
                            WarpTensileYarnWt1 += Convert.ToDouble(FinalDataRows[j]["YarnWt"]);
                            WarpTensileYarnWt = WarpTensileYarnWt1 + (WarpTensileYarnWt1 * (FabricConstructionDTOs[0].DyeingWastePerCentage / 100));
                            // The per-unit weights are summed without any dyeing wastage.
                            WarpYarnWtPermtrsSum += Convert.ToDouble(FinalDataRows[j]["YarnWtPerMtr"]);
                        }
                        // Column mapping: YarnWt takes the dyed total, YarnWtPerMtr the plain sum,
                        // and NetYarnWt the raw total.
                        WarpTempDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpEndsTotalEnds, WarpTensileYarnWt, WarpYarnWtPermtrsSum, WarpTensileYarnWt1);
                        WarpEndsTotalEnds = 0;
                    }
                }
                // WarpFinalTable is the fourth table in the warp set, read back by name when the
                // records are built.
                WarpDataSet.Tables.Add(WarpTempDatatable);
                //--------------------------------Finding Top Layer Required for One Pattern of Warp End---------------------------

                //Datatable Creation for Weft
                WarpTempDatatable = new DataTable("InnerTable");
                // Fresh inner and outer buffers for the weft pass. The tables made in the warp
                // pass stay in WarpDataSet.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable = new DataTable("OuterTable");
                WarpOuterTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpOuterTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));


                // All pattern state is reset so the weft pass starts like the warp pass: no open
                // groups, zero ends, and row numbering from 1.
                repeatinner = false; repeatouter = false;
                WarpEndsTotalEnds = 0;
                WarpInnerRepeat = 1;
                // Second pass over the same list. It takes only ConstructionType 1 entries and
                // writes to WeftDatatable, and its branches, buffers and flags work exactly as in
                // the warp pass.
                for (int Warpindex = 0; Warpindex <= FabricConstructionDTOs.Count - 1; Warpindex++)
                {
                    //for Weft
                    //Part - 2
                    if (FabricConstructionDTOs[Warpindex].ConstructionType == 1)
                    {
                        // Raw weft entry with its own Ends, kept for
                        // FinalWeftActualColorCountwiseEnds.
                        WeftColorCount.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends);
                        if ((FabricConstructionDTOs[Warpindex].OuterRepeat > 0))
                        {
                            if ((FabricConstructionDTOs[Warpindex].InnerRepeat > 0))
                            {
                                // Closing entry of an inner group at the end of an outer group:
                                // written to the expanded weft table and to both buffers before
                                // the replays.
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = false;
                                // Inner replay of the weft buffer, InnerRepeat - 1 more times,
                                // each replayed row also kept for the outer replay.
                                for (int j = 0; j < FabricConstructionDTOs[Warpindex].InnerRepeat - 1; j++)
                                {
                                    for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                                    {
                                        WeftDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                                        WarpInnerRepeat = WarpInnerRepeat + 1;
                                    }
                                }
                                //only Inner Array
                                WarpTempDatatable = new DataTable("InnerTable");
                                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                            }
                            else if (repeatinner != true && FabricConstructionDTOs[Warpindex].InnerRepeatMark == 0)
                            {
                                //for already stored outer array
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                // A standalone weft entry inside an outer group is kept for the
                                // outer replay only.
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                            }
                            else
                            {
                                // Opens or continues a weft inner group; the row is buffered in
                                // both tables.
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = true;
                            }
                            // Outer replay of the weft buffer, OuterRepeat - 1 more times, with
                            // fresh Slno numbers.
                            for (int i = 0; i < FabricConstructionDTOs[Warpindex].OuterRepeat - 1; i++)
                            {
                                for (int j = 0; j < WarpOuterTempDatatable.Rows.Count; j++)
                                {
                                    WeftDatatable.Rows.Add(WarpOuterTempDatatable.Rows[j]["CountName"], WarpOuterTempDatatable.Rows[j]["Color"], WarpOuterTempDatatable.Rows[j]["CountId"], WarpOuterTempDatatable.Rows[j]["ColorId"], WarpOuterTempDatatable.Rows[j]["Ends"], WarpInnerRepeat, WarpOuterTempDatatable.Rows[j]["IsTwistCount"], WarpOuterTempDatatable.Rows[j]["IsTwistColor"], WarpOuterTempDatatable.Rows[j]["Count"], WarpOuterTempDatatable.Rows[j]["SSIkatType"]);
                                    WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpOuterTempDatatable.Rows[j]["Ends"]);
                                    WarpInnerRepeat = WarpInnerRepeat + 1;
                                }
                            }
                            // The weft outer group is closed; the next lines start an empty buffer
                            // for the next group.
                            repeatouter = false;
                            WarpOuterTempDatatable = new DataTable("OuterTable");
                            WarpOuterTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                            WarpOuterTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                            WarpOuterTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                            WarpOuterTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                            WarpOuterTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));

                        }
                        else if (repeatouter != true && FabricConstructionDTOs[Warpindex].OuterRepeatMark == 0)
                        {
                            // No weft outer group is open: the inner logic runs without copies
                            // into the outer buffer.
                            if ((FabricConstructionDTOs[Warpindex].InnerRepeat > 0))
                            {
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = false;
                                for (int j = 0; j < FabricConstructionDTOs[Warpindex].InnerRepeat - 1; j++)
                                {
                                    for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                                    {
                                        WeftDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                                        WarpInnerRepeat = WarpInnerRepeat + 1;
                                    }
                                }
                                //only Inner Array
                                WarpTempDatatable = new DataTable("InnerTable");
                                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                            }
                            else if (repeatinner != true && FabricConstructionDTOs[Warpindex].InnerRepeatMark == 0)
                            {
                                //for already stored outer array
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                // Plain weft entry outside both groups: emitted once.
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                            }
                            else
                            {
                                // Opens or continues a weft inner group with no outer group open.
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = true;
                            }
                        }
                        else
                        {
                            // A weft outer group is open or opening, so every emitted weft row is
                            // also kept in the outer buffer.
                            if ((FabricConstructionDTOs[Warpindex].InnerRepeat > 0))
                            {
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = false;
                                for (int j = 0; j < FabricConstructionDTOs[Warpindex].InnerRepeat - 1; j++)
                                {
                                    for (int k = 0; k < WarpTempDatatable.Rows.Count; k++)
                                    {
                                        WeftDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpInnerRepeat, WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[k]["CountName"], WarpTempDatatable.Rows[k]["Color"], WarpTempDatatable.Rows[k]["CountId"], WarpTempDatatable.Rows[k]["ColorId"], WarpTempDatatable.Rows[k]["Ends"], WarpTempDatatable.Rows[k]["IsTwistCount"], WarpTempDatatable.Rows[k]["IsTwistColor"], WarpTempDatatable.Rows[k]["Count"], WarpTempDatatable.Rows[k]["SSIkatType"]);
                                        WarpEndsTotalEnds = WarpEndsTotalEnds + Convert.ToDouble(WarpTempDatatable.Rows[k]["Ends"]);
                                        WarpInnerRepeat = WarpInnerRepeat + 1;
                                    }
                                }
                                //only Inner Array
                                WarpTempDatatable = new DataTable("InnerTable");
                                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                            }
                            else if (repeatinner != true && FabricConstructionDTOs[Warpindex].InnerRepeatMark == 0)
                            {
                                //for already stored outer array
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                // A standalone weft entry inside an outer group is kept only in
                                // the outer buffer.
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                            }
                            else
                            {
                                // A weft entry that opens or continues an inner group within an
                                // outer group is buffered in both tables.
                                WeftDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, WarpInnerRepeat, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[Warpindex].CountName, FabricConstructionDTOs[Warpindex].ColorName, FabricConstructionDTOs[Warpindex].CountId, FabricConstructionDTOs[Warpindex].ColorId, FabricConstructionDTOs[Warpindex].Ends, FabricConstructionDTOs[Warpindex].IsTwistCount, FabricConstructionDTOs[Warpindex].IsTwistColor, FabricConstructionDTOs[Warpindex].SingleCount, FabricConstructionDTOs[Warpindex].SSIkatType);
                                WarpEndsTotalEnds = WarpEndsTotalEnds + FabricConstructionDTOs[Warpindex].Ends;
                                WarpInnerRepeat = WarpInnerRepeat + 1;
                                repeatinner = true;
                            }
                            // Keeps the weft outer group open until an entry with OuterRepeat
                            // closes it.
                            repeatouter = true;
                        }
                    }
                }
                // Weft has no TotalEnds fill step, so FullTableWeft holds exactly one expanded
                // weft pattern.
                WeftDataSet.Tables.Add(WeftDatatable);

                WeftTotalEnds = WarpEndsTotalEnds;
                // Reset for reuse in the weft grouping.
                WarpEndsTotalEnds = 0;

                WarpTempDatatable = new DataTable("WeftCombineTable");
                // WeftCombineTable groups the weft pattern rows on the same six-column key as the
                // warp combine.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistCount", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("IsTwistColor", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                for (int i = 0; i < WeftDatatable.Rows.Count; i++)
                {
                    DataRow[] Color1Count1Datarow = WarpTempDatatable.Select("ColorId='" + WeftDatatable.Rows[i]["ColorId"] + "' and CountId='" + WeftDatatable.Rows[i]["CountId"] + "' and IsTwistColor='" + WeftDatatable.Rows[i]["IsTwistColor"] + "' and IsTwistCount='" + WeftDatatable.Rows[i]["IsTwistCount"] + "' and Count='" + WeftDatatable.Rows[i]["Count"] + "' and SSIkatType='" + WeftDatatable.Rows[i]["SSIkatType"] + "'");
                    if (Color1Count1Datarow.Length == 0)
                    {
                        DataRow[] FinalDataRows = WeftDatatable.Select("ColorId='" + WeftDatatable.Rows[i]["ColorId"] + "' and CountId='" + WeftDatatable.Rows[i]["CountId"] + "' and IsTwistColor='" + WeftDatatable.Rows[i]["IsTwistColor"] + "' and IsTwistCount='" + WeftDatatable.Rows[i]["IsTwistCount"] + "' and Count='" + WeftDatatable.Rows[i]["Count"] + "' and SSIkatType='" + WeftDatatable.Rows[i]["SSIkatType"] + "'");
                        for (int j = 0; j < FinalDataRows.Length; j++)
                        {
                            WarpEndsTotalEnds += Convert.ToDouble(FinalDataRows[j]["Ends"]);
                        }
                        // Weft groups keep first-appearance order and carry the summed Ends.
                        WarpTempDatatable.Rows.Add(WeftDatatable.Rows[i]["CountName"], WeftDatatable.Rows[i]["Color"], WeftDatatable.Rows[i]["CountId"], WeftDatatable.Rows[i]["ColorId"], WarpEndsTotalEnds, WeftDatatable.Rows[i]["IsTwistCount"], WeftDatatable.Rows[i]["IsTwistColor"], WeftDatatable.Rows[i]["Count"], WeftDatatable.Rows[i]["SSIkatType"]);
                        WarpEndsTotalEnds = 0;
                    }
                }
                // Second table in the weft set.
                WeftDataSet.Tables.Add(WarpTempDatatable);
                //--------------------------------------------Color & Count Wise Gram Calculation--------------
                WarpOuterTempDatatable = new DataTable("WeftTwistTable");
                // WeftTwistTable holds component rows without weights. IsTwist 0 marks a row taken
                // from an entry's components, and IsTwist 1 marks a twist row copied whole.
                // SSIkatType is carried along because the weighing loops branch on it.
                WarpOuterTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpOuterTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("Count", System.Type.GetType("System.Double"));
                WarpOuterTempDatatable.Columns.Add("SSIkatType", System.Type.GetType("System.Int32"));
                WarpOuterTempDatatable.Columns.Add("IsTwist", System.Type.GetType("System.Int32"));
                for (int i = 0; i < WarpTempDatatable.Rows.Count; i++)
                {
                    // Non-twist weft rows are split into components taken from the first entry in
                    // the whole list with matching ids, as for warp.
                    if (Convert.ToDouble(WarpTempDatatable.Rows[i]["IsTwistCount"]) == 0 && Convert.ToDouble(WarpTempDatatable.Rows[i]["IsTwistColor"]) == 0)
                    {
                        for (int j = 0; j < FabricConstructionDTOs.Count; j++)
                        {
                            if (Convert.ToDouble(WarpTempDatatable.Rows[i]["ColorId"]) == FabricConstructionDTOs[j].ColorId && Convert.ToDouble(WarpTempDatatable.Rows[i]["CountId"]) == FabricConstructionDTOs[j].CountId && Convert.ToDouble(WarpTempDatatable.Rows[i]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType)
                            {
                                if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                {
                                    // Each used component takes the row's full Ends, its own
                                    // single count and the row's SSIkatType.
                                    WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, WarpTempDatatable.Rows[i]["SSIkatType"], 0);
                                }
                                if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                {
                                    WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, WarpTempDatatable.Rows[i]["SSIkatType"], 0);
                                }
                                if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                {
                                    WarpOuterTempDatatable.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, WarpTempDatatable.Rows[i]["SSIkatType"], 0);
                                }
                                // Only the first matching entry is used.
                                j = FabricConstructionDTOs.Count;
                            }
                        }
                    }
                    else
                    {
                        // Twist rows keep their own count, name and color and are flagged IsTwist
                        // 1.
                        WarpOuterTempDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTempDatatable.Rows[i]["Ends"], WarpTempDatatable.Rows[i]["Count"], WarpTempDatatable.Rows[i]["SSIkatType"], 1);
                    }
                }
                // Third table in the weft set.
                WeftDataSet.Tables.Add(WarpOuterTempDatatable);

                //--------------------------------Count Yarn Req---------------------
                WeftEndsTotalEnds = 0;

                // Sums Ends over all component rows, so a row of 4 ends split into two components
                // counts 8 here. Each row's share of the weft is its Ends divided by this sum.
                // Traced: component rows of 4, 4 and 2 give 10, and each 4-end row has a share of
                // 0.4.
                for (int i = 0; i < WarpOuterTempDatatable.Rows.Count; i++)
                {
                    WeftEndsTotalEnds += Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]);
                }
                // Weft wastage amounts are taken from IntOrderQtyWithWastage, not from the final
                // OrderQty. In the INDIVIDUAL trace, 2 percent of 1041 is 20.82, stored as 21. In
                // OVERALL both bases are the same value.
                int SSWastage1 = Convert.ToInt32((FabricConstructionDTOs[0].SSWastePercentage * IntOrderQtyWithWastage) / 100); //SSWastage
                int SSIkatWastage1 = Convert.ToInt32((FabricConstructionDTOs[0].IkatWastePercentage * IntOrderQtyWithWastage) / 100); //SSIkatWastage
                int TwistWastage1 = Convert.ToInt32((FabricConstructionDTOs[0].TwistWastePercentage * IntOrderQtyWithWastage) / 100); //TwistWastage

                WeftCalculationDatatable = new DataTable("WeftCalTbl");
                // WeftCalTbl holds the weighed weft component rows.
                WeftCalculationDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WeftCalculationDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WeftCalculationDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WeftCalculationDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WeftCalculationDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WeftCalculationDatatable.Columns.Add("YarnWt", System.Type.GetType("System.Double"));
                WeftCalculationDatatable.Columns.Add("YarnWtPerMtr", System.Type.GetType("System.Double"));
                WeftCalculationDatatable.Columns.Add("NetYarnWt", System.Type.GetType("System.Double"));
                // INDIVIDUAL weft weight: (Width + FringeWastePercentage) times Pick, times
                // WarpMeter / WarpYd / WarpKg / Count, times the row's share, times the quantity
                // plus its wastage amounts.
                if (strYarnCalculationType == "INDIVIDUAL")
                {
                    for (int i = 0; i < WarpOuterTempDatatable.Rows.Count; i++)
                    {
                        // Component rows (IsTwist 0) get twist wastage and twist rows do not,
                        // mirroring the warp rules.
                        if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["IsTwist"]) == 0) //Here ISTwist==0 WarpOuterTable Represents Weft
                        {
                            if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.SS)
                            {
                                //SS
                                WarpDoublingGrams += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSWastage1 + TwistWastage1);
                                // Traced with Width 48, FringeWastePercentage 2, Pick 60, count 40
                                // and a share of 5 in 10: 50 × 60 = 3000, and 1.0936 / 840 /
                                // 2.2026 / 40 × 0.5 is about 0.0000073885. That gives about
                                // 0.022165 for each unit of quantity, and with 1041 plus 21 SS
                                // wastage the YarnWt is about 23.54.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSWastage1 + TwistWastage1), ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (1 + SSWastage1 + TwistWastage1));

                            }
                            else if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.Ikat)
                            {
                                //Ikat
                                WarpIkatGrams += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSIkatWastage1 + TwistWastage1);
                                // Ikat component rows use the Ikat wastage and add to
                                // WarpIkatGrams.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSIkatWastage1 + TwistWastage1), ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (1 + SSIkatWastage1 + TwistWastage1));

                            }
                            else
                            {
                                // Other types: twist wastage only and no gram total. Two weight
                                // values are supplied, so NetYarnWt stays empty.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + TwistWastage1), ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (1 + TwistWastage1));

                            }
                        }
                        else
                        {
                            // Twist weft rows: SS or Ikat wastage, but no twist wastage.
                            if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.SS)
                            {
                                //SS
                                WarpDoublingGrams += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSWastage1);
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSWastage1), ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (1 + SSWastage1));
                            }
                            else if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.Ikat)
                            {
                                //Ikat
                                WarpIkatGrams += (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSIkatWastage1);
                                // Ikat twist rows add to WarpIkatGrams with Ikat wastage only.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (IntOrderQtyWithWastage + SSIkatWastage1), ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * (1 + SSIkatWastage1));
                            }
                            else
                            {
                                // Other-type twist rows: YarnWt is the per-unit weight times
                                // IntOrderQtyWithWastage, and YarnWtPerMtr is the bare per-unit
                                // weight.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)) * IntOrderQtyWithWastage, (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick * ((WarpMeter / WarpYd / WarpKg / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"])) * (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]) / WeftEndsTotalEnds)));
                            }
                        }
                    }
                }
                else if (strYarnCalculationType == "OVERALL")
                {
                    // OVERALL weft weight: Pick × (Width + FringeWastePercentage) / WarpGrams ×
                    // quantity / 100 / Count × WarpInch / WeftEndsTotalEnds × Ends. The wastage
                    // and gram-total rules are the same as in the INDIVIDUAL weft loop.
                    for (int i = 0; i < WarpOuterTempDatatable.Rows.Count; i++)
                    {
                        if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["IsTwist"]) == 0)
                        {
                            if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.SS)
                            {
                                //SS
                                WarpDoublingGrams += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSWastage1 + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]);
                                // Traced with Pick 60, width plus fringe 50, a quantity of 1100
                                // plus 22 SS wastage, count 40 and 5 of 10 ends: 3000 / 70 × 1122
                                // / 100 / 40 × 4.5 / 10 × 5 is about 27.05. YarnWtPerMtr puts 1 in
                                // place of the quantity.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSWastage1 + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (1 + SSWastage1 + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]));

                            }
                            else if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.Ikat)
                            {
                                //Ikat
                                WarpIkatGrams += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSIkatWastage1 + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]);
                                // Ikat component rows: the Ikat wastage replaces the SS wastage,
                                // and the weight goes to WarpIkatGrams.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSIkatWastage1 + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (1 + SSIkatWastage1 + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]));

                            }
                            else
                            {
                                // Other types: twist wastage only, and YarnWtPerMtr uses 1 plus
                                // the twist wastage in place of the quantity.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (1 + TwistWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]));

                            }
                        }
                        else
                        {
                            // Twist rows: SS or Ikat wastage, but no twist wastage.
                            if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.SS)
                            {
                                //SS
                                WarpDoublingGrams += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]);
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (1 + SSWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]));
                            }
                            else if (Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["SSIkatType"]) == (int)SSIkatType.Ikat)
                            {
                                //Ikat
                                WarpIkatGrams += FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSIkatWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]);
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage + SSIkatWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (1 + SSIkatWastage1) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]));

                            }
                            else
                            {
                                // Other-type twist rows: the plain quantity for YarnWt and a
                                // quantity of 1 for YarnWtPerMtr.
                                WeftCalculationDatatable.Rows.Add(WarpOuterTempDatatable.Rows[i]["CountName"], WarpOuterTempDatatable.Rows[i]["Color"], WarpOuterTempDatatable.Rows[i]["CountId"], WarpOuterTempDatatable.Rows[i]["ColorId"], WarpOuterTempDatatable.Rows[i]["Ends"], FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * (IntOrderQtyWithWastage) / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]), FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) / WarpGrams * 1 / 100 / Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Count"]) * WarpInch / WeftEndsTotalEnds * Convert.ToDouble(WarpOuterTempDatatable.Rows[i]["Ends"]));

                            }
                        }
                    }
                }
                // Fourth table in the weft set. It is empty when the setting matched neither
                // formula.
                WeftDataSet.Tables.Add(WeftCalculationDatatable);
                //-----------------Count Yarn Req-------------------

                //FinalRowning of Weft Yarns
                WarpTempDatatable = new DataTable("WeftFinalTable");
                // WeftFinalTable groups the weft component weights by color and count only, built
                // the same way as WarpFinalTable.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("YarnWt", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("YarnWtPerMtr", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("NetYarnWt", System.Type.GetType("System.Double"));

                // Reset before the weft final grouping.
                WarpEndsTotalEnds = 0;
                for (int i = 0; i < WeftCalculationDatatable.Rows.Count; i++)
                {
                    // First-seen grouping: a color and count already in the output table is
                    // skipped.
                    DataRow[] Color1Count1Datarow = WarpTempDatatable.Select("ColorId='" + WeftCalculationDatatable.Rows[i]["ColorId"] + "' and CountId='" + WeftCalculationDatatable.Rows[i]["CountId"] + "'");
                    if (Color1Count1Datarow.Length == 0)
                    {
                        DataRow[] FinalDataRows = WeftCalculationDatatable.Select("ColorId='" + WeftCalculationDatatable.Rows[i]["ColorId"] + "' and CountId='" + WeftCalculationDatatable.Rows[i]["CountId"] + "'");
                        double WarpTensileYarnWt = 0;

                        double WarpTensileYarnWt1 = 0;
                        double WarpYarnWtPermtrsSum = 0;

                        for (int j = 0; j < FinalDataRows.Length; j++)
                        {
                            // Ends are summed over all component rows of the color and count.
                            WarpEndsTotalEnds += Convert.ToDouble(FinalDataRows[j]["Ends"]);
                            WarpTensileYarnWt1 += Convert.ToDouble(FinalDataRows[j]["YarnWt"]);
                            // Same dyeing rule as for warp: the dyed figure is the raw sum grown
                            // by DyeingWastePerCentage.
                            WarpTensileYarnWt = WarpTensileYarnWt1 + (WarpTensileYarnWt1 * (FabricConstructionDTOs[0].DyeingWastePerCentage / 100));
                            WarpYarnWtPermtrsSum += Convert.ToDouble(FinalDataRows[j]["YarnWtPerMtr"]);
                        }
                        // YarnWt takes the dyed total and NetYarnWt the raw total.
                        WarpTempDatatable.Rows.Add(WeftCalculationDatatable.Rows[i]["CountName"], WeftCalculationDatatable.Rows[i]["Color"], WeftCalculationDatatable.Rows[i]["CountId"], WeftCalculationDatatable.Rows[i]["ColorId"], WarpEndsTotalEnds, WarpTensileYarnWt, WarpYarnWtPermtrsSum, WarpTensileYarnWt1);
                        WarpEndsTotalEnds = 0;
                    }
                }
                // Fifth table in the weft set, read back by name below.
                WeftDataSet.Tables.Add(WarpTempDatatable);

                //------------Count Gram Tbl---------------

                WarpTempDatatable = new DataTable("FinalWarpActualColorCountwiseEnds");
                // Actual warp ends per color and count, summed over the raw entries with no
                // repeats. Two entries of one color and count with 10 and 20 ends give 30,
                // whatever their repeat counts.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpEndsTotalEnds = 0;

                for (int i = 0; i < WarpColorCount.Rows.Count; i++)
                {
                    // A color and count already in the output table is skipped, so each appears
                    // once in first-seen order.
                    DataRow[] CountColorDatarow = WarpTempDatatable.Select("ColorId='" + WarpColorCount.Rows[i]["ColorId"] + "' and CountId='" + WarpColorCount.Rows[i]["CountId"] + "'");
                    if (CountColorDatarow.Length == 0)
                    {
                        DataRow[] FinalDataRows = WarpColorCount.Select("ColorId='" + WarpColorCount.Rows[i]["ColorId"] + "' and CountId='" + WarpColorCount.Rows[i]["CountId"] + "'");
                        for (int j = 0; j < FinalDataRows.Length; j++)
                        {
                            WarpEndsTotalEnds += Convert.ToDouble(FinalDataRows[j]["Ends"]);
                        }
                        // The summed double is stored in the Int32 Ends column.
                        WarpTempDatatable.Rows.Add(WarpColorCount.Rows[i]["CountName"], WarpColorCount.Rows[i]["Color"], WarpColorCount.Rows[i]["CountId"], WarpColorCount.Rows[i]["ColorId"], WarpEndsTotalEnds);
                        WarpEndsTotalEnds = 0;
                    }
                }

                // Fifth table in the warp set.
                WarpDataSet.Tables.Add(WarpTempDatatable);

                WarpTempDatatable = new DataTable("FinalWeftActualColorCountwiseEnds");
                // The same actual-ends grouping for the raw weft entries.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("Ends", System.Type.GetType("System.Int32"));
                WarpEndsTotalEnds = 0;

                for (int i = 0; i < WeftColorCount.Rows.Count; i++)
                {
                    DataRow[] CountColorDatarow = WarpTempDatatable.Select("ColorId='" + WeftColorCount.Rows[i]["ColorId"] + "' and CountId='" + WeftColorCount.Rows[i]["CountId"] + "'");
                    if (CountColorDatarow.Length == 0)
                    {
                        DataRow[] FinalDataRows = WeftColorCount.Select("ColorId='" + WeftColorCount.Rows[i]["ColorId"] + "' and CountId='" + WeftColorCount.Rows[i]["CountId"] + "'");
                        for (int j = 0; j < FinalDataRows.Length; j++)
                        {
                            WarpEndsTotalEnds += Convert.ToDouble(FinalDataRows[j]["Ends"]);
                        }

                        // Weft rows keep first-seen order with summed Ends.
                        WarpTempDatatable.Rows.Add(WeftColorCount.Rows[i]["CountName"], WeftColorCount.Rows[i]["Color"], WeftColorCount.Rows[i]["CountId"], WeftColorCount.Rows[i]["ColorId"], WarpEndsTotalEnds);
                        WarpEndsTotalEnds = 0;
                    }
                }

                // Sixth table in the weft set.
                WeftDataSet.Tables.Add(WarpTempDatatable);

                WarpTempDatatable = new DataTable("TmpTblForCoutColorWt");
                // Scratch table holding all warp final rows followed by all weft final rows, so
                // the next loop can group across both.
                WarpTempDatatable.Columns.Add("CountName", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("Color", System.Type.GetType("System.String"));
                WarpTempDatatable.Columns.Add("CountId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("ColorId", System.Type.GetType("System.Int32"));
                WarpTempDatatable.Columns.Add("YarnWt", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("YarnWtPerMtr", System.Type.GetType("System.Double"));
                WarpTempDatatable.Columns.Add("NetYarnWt", System.Type.GetType("System.Double"));


                // Read by name, because WarpTempDatatable no longer points at the warp final
                // table.
                for (int i = 0; i < WarpDataSet.Tables["WarpFinalTable"].Rows.Count; i++)
                {
                    WarpTempDatatable.Rows.Add(WarpDataSet.Tables["WarpFinalTable"].Rows[i]["CountName"].ToString(), WarpDataSet.Tables["WarpFinalTable"].Rows[i]["Color"].ToString(), WarpDataSet.Tables["WarpFinalTable"].Rows[i]["CountId"], WarpDataSet.Tables["WarpFinalTable"].Rows[i]["ColorId"], WarpDataSet.Tables["WarpFinalTable"].Rows[i]["YarnWt"], WarpDataSet.Tables["WarpFinalTable"].Rows[i]["YarnWtPerMtr"], WarpDataSet.Tables["WarpFinalTable"].Rows[i]["NetYarnWt"]);
                }
                // The weft final rows are appended after the warp ones.
                for (int j = 0; j < WeftDataSet.Tables["WeftFinalTable"].Rows.Count; j++)
                {
                    WarpTempDatatable.Rows.Add(WeftDataSet.Tables["WeftFinalTable"].Rows[j]["CountName"].ToString(), WeftDataSet.Tables["WeftFinalTable"].Rows[j]["Color"].ToString(), WeftDataSet.Tables["WeftFinalTable"].Rows[j]["CountId"], WeftDataSet.Tables["WeftFinalTable"].Rows[j]["ColorId"], WeftDataSet.Tables["WeftFinalTable"].Rows[j]["YarnWt"], WeftDataSet.Tables["WeftFinalTable"].Rows[j]["YarnWtPerMtr"], WeftDataSet.Tables["WeftFinalTable"].Rows[j]["NetYarnWt"]);
                }
                // Groups warp and weft together by color and count into TensileDatatable, in
                // first-seen order, so warp colors come first.
                for (int i = 0; i < WarpTempDatatable.Rows.Count; i++)
                {
                    DataRow[] Color1Count1Datarow = TensileDatatable.Select("ColorId='" + WarpTempDatatable.Rows[i]["ColorId"] + "' and CountId='" + WarpTempDatatable.Rows[i]["CountId"] + "'");
                    if (Color1Count1Datarow.Length == 0)
                    {
                        DataRow[] FinalDataRows = WarpTempDatatable.Select("ColorId='" + WarpTempDatatable.Rows[i]["ColorId"] + "' and CountId='" + WarpTempDatatable.Rows[i]["CountId"] + "'");
                        double WarpTensileYarnWt = 0;
                        double WarpTensileYarnWt1 = 0;
                        double WarpYarnWtPermtrsSum = 0;

                        for (int j = 0; j < FinalDataRows.Length; j++)
                        {
                            // Sums the raw NetYarnWt of each side and applies the dyeing
                            // percentage once to the combined figure; the dyed YarnWt values of
                            // the input rows are not read. Traced: warp net 15 and weft net 10 for
                            // one color and count give NetYarnWt 25, and YarnWt 25.75 with a
                            // factor of 0.03.
                            WarpTensileYarnWt1 += Convert.ToDouble(FinalDataRows[j]["NetYarnWt"]);
                            WarpTensileYarnWt = WarpTensileYarnWt1 + (WarpTensileYarnWt1 * (FabricConstructionDTOs[0].DyeingWastePerCentage / 100));
                            // The per-unit weights of warp and weft are added together.
                            WarpYarnWtPermtrsSum += Convert.ToDouble(FinalDataRows[j]["YarnWtPerMtr"]);
                        }
                        // Columns in order YarnWt, YarnWtPerMtr, NetYarnWt: the dyed total, the
                        // summed per-unit weight and the raw total.
                        TensileDatatable.Rows.Add(WarpTempDatatable.Rows[i]["CountName"], WarpTempDatatable.Rows[i]["Color"], WarpTempDatatable.Rows[i]["CountId"], WarpTempDatatable.Rows[i]["ColorId"], WarpTensileYarnWt, WarpYarnWtPermtrsSum, WarpTensileYarnWt1);
                    }
                }

                FabricConstructionCalculationDTO fabricConstructionCalculationDTO;
                List<FabricConstructionCalculationDTO> FabricConstructionCalculationDTOList;

                fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                FabricConstructionCalculationDTOList = new List<FabricConstructionCalculationDTO>();

                // Type 0 records: one for each WarpFinalTable row.
                for (int x = 0; x < WarpDataSet.Tables["WarpFinalTable"].Rows.Count; x++)
                {
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = WarpDataSet.Tables["WarpFinalTable"].Rows[x]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = WarpDataSet.Tables["WarpFinalTable"].Rows[x]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(WarpDataSet.Tables["WarpFinalTable"].Rows[x]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(WarpDataSet.Tables["WarpFinalTable"].Rows[x]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(WarpDataSet.Tables["WarpFinalTable"].Rows[x]["Ends"]);
                    double YarnWt = Convert.ToDouble(WarpDataSet.Tables["WarpFinalTable"].Rows[x]["YarnWt"]);
                    // Rounded to three decimals by formatting and parsing back, so 16.68347
                    // becomes 16.683.
                    fabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(String.Format("{0:0.000}", YarnWt));
                    double YarnWtPerMtr = Convert.ToDouble(WarpDataSet.Tables["WarpFinalTable"].Rows[x]["YarnWtPerMtr"]);
                    // WeightPerMeter keeps six decimals.
                    fabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(String.Format("{0:0.000000}", YarnWtPerMtr));
                    fabricConstructionCalculationDTO.ConstructionType = 0;
                    double NetYarnWt = Convert.ToDouble(WarpDataSet.Tables["WarpFinalTable"].Rows[x]["NetYarnWt"]);
                    // NetYarnWt is rounded to three decimals like YarnWt.
                    fabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(String.Format("{0:0.000}", NetYarnWt));
                    FabricConstructionCalculationDTOList.Add(fabricConstructionCalculationDTO);
                }

                // Type 1 records come from WeftFinalTable and are rounded the same way.
                for (int x = 0; x < WeftDataSet.Tables["WeftFinalTable"].Rows.Count; x++)
                {
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = WeftDataSet.Tables["WeftFinalTable"].Rows[x]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = WeftDataSet.Tables["WeftFinalTable"].Rows[x]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(WeftDataSet.Tables["WeftFinalTable"].Rows[x]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(WeftDataSet.Tables["WeftFinalTable"].Rows[x]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(WeftDataSet.Tables["WeftFinalTable"].Rows[x]["Ends"]);
                    double YarnWt = Convert.ToDouble(WeftDataSet.Tables["WeftFinalTable"].Rows[x]["YarnWt"]);
                    fabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(String.Format("{0:0.000}", YarnWt));
                    double YarnWtPerMtr = Convert.ToDouble(WeftDataSet.Tables["WeftFinalTable"].Rows[x]["YarnWtPerMtr"]);
                    fabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(String.Format("{0:0.000000}", YarnWtPerMtr));
                    fabricConstructionCalculationDTO.ConstructionType = 1;
                    double NetYarnWt = Convert.ToDouble(WeftDataSet.Tables["WeftFinalTable"].Rows[x]["NetYarnWt"]);
                    fabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(String.Format("{0:0.000}", NetYarnWt));
                    FabricConstructionCalculationDTOList.Add(fabricConstructionCalculationDTO);
                }

                // A single type-2 record carries the two gram totals in its SSWastePercentage and
                // IkatWastePercentage fields; its other fields keep their defaults.
                fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                fabricConstructionCalculationDTO.SSWastePercentage = WarpDoublingGrams;
                fabricConstructionCalculationDTO.IkatWastePercentage = WarpIkatGrams;
                fabricConstructionCalculationDTO.ConstructionType = 2;
                FabricConstructionCalculationDTOList.Add(fabricConstructionCalculationDTO);

                // Type 3 records: raw warp ends per color and count.
                for (int x = 0; x < WarpDataSet.Tables["FinalWarpActualColorCountwiseEnds"].Rows.Count; x++)
                {
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = WarpDataSet.Tables["FinalWarpActualColorCountwiseEnds"].Rows[x]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = WarpDataSet.Tables["FinalWarpActualColorCountwiseEnds"].Rows[x]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(WarpDataSet.Tables["FinalWarpActualColorCountwiseEnds"].Rows[x]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(WarpDataSet.Tables["FinalWarpActualColorCountwiseEnds"].Rows[x]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(WarpDataSet.Tables["FinalWarpActualColorCountwiseEnds"].Rows[x]["Ends"]);
                    fabricConstructionCalculationDTO.ConstructionType = 3;
                    FabricConstructionCalculationDTOList.Add(fabricConstructionCalculationDTO);
                }

                // Type 4 records: raw weft ends per color and count.
                for (int x = 0; x < WeftDataSet.Tables["FinalWeftActualColorCountwiseEnds"].Rows.Count; x++)
                {
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = WeftDataSet.Tables["FinalWeftActualColorCountwiseEnds"].Rows[x]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = WeftDataSet.Tables["FinalWeftActualColorCountwiseEnds"].Rows[x]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(WeftDataSet.Tables["FinalWeftActualColorCountwiseEnds"].Rows[x]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(WeftDataSet.Tables["FinalWeftActualColorCountwiseEnds"].Rows[x]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(WeftDataSet.Tables["FinalWeftActualColorCountwiseEnds"].Rows[x]["Ends"]);
                    fabricConstructionCalculationDTO.ConstructionType = 4;
                    FabricConstructionCalculationDTOList.Add(fabricConstructionCalculationDTO);
                }

                // Type 5 records: warp plus weft per color and count, without rounding.
                for (int x = 0; x < TensileDatatable.Rows.Count; x++)
                {
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = TensileDatatable.Rows[x]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = TensileDatatable.Rows[x]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(TensileDatatable.Rows[x]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(TensileDatatable.Rows[x]["ColorId"]);
                    fabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(TensileDatatable.Rows[x]["YarnWt"]);
                    fabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(TensileDatatable.Rows[x]["YarnWtPerMtr"]);
                    fabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(TensileDatatable.Rows[x]["NetYarnWt"]);
                    fabricConstructionCalculationDTO.ConstructionType = 5;
                    FabricConstructionCalculationDTOList.Add(fabricConstructionCalculationDTO);
                }

                // The type-2 record is always added, so the list is never empty here. The meters
                // go onto whichever record comes first: the first warp record when warp rows
                // exist, otherwise the first weft record, otherwise the totals record.
                if (FabricConstructionCalculationDTOList.Count != 0)
                {
                    FabricConstructionCalculationDTOList[0].WarpingMeters = TotalWarping;
                    FabricConstructionCalculationDTOList[0].SizingMeters = TotalSizing;
                }

                // The list is ordered type 0, 1, 2, 3, 4, 5, and the returned JSON keeps that
                // order.
                return CommonFunctionFrameDAL.SerializeJson(FabricConstructionCalculationDTOList);
            }
            catch (Exception ex)
            {
                // Any failure propagates to the caller, including index errors on an empty entry
                // list and overflow in the int conversions.
                throw ex;
            }
            finally
            {
                // References are cleared on both success and failure.
                dbLevelSettingDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion
    }
}
