/*
 * Works out, for one woven-fabric order, the ends and yarn weight that each count and color needs
 * in warp and weft, and returns them as a JSON list. The method reads a yarn calculation setting
 * and raises the order quantity by waste percentages taken from the first input row. It then
 * expands each side's design rows through inner and outer repeats, groups them by yarn, and turns
 * ends into weights with one of two formula sets. Finally it merges warp and weft per count and
 * color. Later steps read some of the intermediate DataTables back from two DataSets by table
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.DBLevelSetting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Fabric;
using TalraVia.DTO.Fabric;

namespace Evrenia.MMBLL.Fabric
{
    public partial class FabricBLL : IFabricBLL
    {
        /// <summary>
        /// OrderQty is the base quantity before waste. FabricConstructionDTOs holds warp rows
        /// (ConstructionType 0) and weft rows (1) in design order. Its first element also supplies
        /// every order-level value read here: the waste percentages, TotalEnds, Width, Pick and
        /// fringe. An empty list fails with an index error at the first read of that element, and
        /// the catch rethrows it. LoginDTO is passed only to the settings lookup.
        /// </summary>
        public string GetFabricConstructionCalulationForWeaving(int OrderQty, List<FabricConstructionCalculationDTO> FabricConstructionDTOs, LoginDTO LoginDTO)
        {
            // Both data-access objects exist for this call only. The settings object serves the
            // yarn calculation type lookup, and the common-function object serializes the result
            // at the end.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IDBLevelSettingDAL dbLevelSettingDAL = new DBLevelSettingDAL();
            try
            {
                // The two Full tables hold the repeat-expanded sequence, one row per placed
                // stripe, in design order. InnerRepTempTable and OuterRepTempTable are working
                // buffers for the inner or outer block being gathered, and each time a block is
                // replayed its buffer is replaced with a fresh, empty table. WarpTable and
                // WeftTable later hold the same rows grouped per yarn.
                DataTable WarpFullTable, WeftFullTable, InnerRepTempTable, OuterRepTempTable, WarpTable, WeftTable;
                DataSet ds1, ds2;
                // Reused as a running total of ends throughout. It holds the expanded warp total
                // first, then per-group sums in each grouping loop, then the expanded weft total.
                // Each grouping loop zeroes it before it starts and again after every group, so
                // any new use must do the same.
                double InnerRepetitiveSum = 0;
                double WarpRepQty = 0;
                // WeftRepQty first takes the expanded weft total. It is then recomputed from the
                // weft twist table, and that second value is the divisor that gives each weft yarn
                // its share of the picks.
                double WeftRepQty = 0;
                // SSWarpCal and IkatWarpCal accumulate the weights of rows with SSIkatType 1 and
                // 2. Warp and weft rows add into the same two totals, which are returned on the
                // ConstructionType 2 entry.
                double SSWarpCal = 0;
                double IkatWarpCal = 0;
                // Fixed factors of the weight formulas. Kg and Na appear only in the OVERALL
                // formulas, and CmToInchConst, Lm and KgToLbConst only in the INDIVIDUAL ones.
                // Changing one changes every weight of that mode, warp and weft alike, and the S/S
                // and Ikat totals with them.
                double Kg = 70.0;
                double Na = 4.50;
                double CmToInchConst = 1.0936;
                double Lm = 840;
                double KgToLbConst = 2.2026;
                // TempEnds receives the uplifted order quantity. It is the quantity factor in
                // every weft weight and every weft wastage count, and it stays 0 if the setting
                // matches neither INDIVIDUAL nor OVERALL.
                int TempEnds = 0;
                // temprowid numbers each row written to a Full table and fills its Slno column. It
                // starts at 1, keeps counting through the warp top-up, and is set back to 1 before
                // the weft pass.
                int temprowid = 1;
                string YarnCalculationType = string.Empty;
                // WarpingMeter and SizingMeter are set only under INDIVIDUAL, where they multiply
                // the grouped per-unit weights of weft and warp respectively. Under OVERALL both
                // stay 0. Both are returned on the first output entry.
                double WarpingMeter = 0;
                double SizingMeter = 0;
                List<FabricConstructionCalculationDTO> FabricConstructionCalculationDTOWeave = new();
                List<FabricConstructionCalculationDTO> FabricConstructionCalculationDTOWeaveTemp = new();
                List<DBLevelSettingDTO> dBLevelSettingDTO1 = new();
                // Only the first settings row is read, and an empty result falls back to OVERALL.
                // The later comparisons are exact and case-sensitive, so any other value skips
                // both uplift branches and both weight branches. OrderQty then stays as passed and
                // TempEnds stays 0. The weight tables and merged weights come out empty, while the
                // ends tables are still built.
                dBLevelSettingDTO1 = dbLevelSettingDAL.GetYarnCalculationType(LoginDTO);
                if (dBLevelSettingDTO1.Count != 0)
                {
                    YarnCalculationType = dBLevelSettingDTO1[0].DBLevelSettingYarnCalculationType;
                }
                else
                {
                    YarnCalculationType = "OVERALL";
                }
                // The two settings differ in which waste percentages raise the quantity, in the
                // weight formulas used later, and in whether warping and sizing meters are
                // produced.
                if (YarnCalculationType == "INDIVIDUAL")
                {
                    // Under INDIVIDUAL only selvedge and count waste raise the quantity.
                    // Convert.ToInt32 rounds the added amount to the nearest whole number, with
                    // ties to even. So 1000 with 2% and 3% adds 50 and gives 1050, while an added
                    // 50.5 becomes 50 and 51.5 becomes 52.
                    OrderQty = OrderQty + Convert.ToInt32((OrderQty * (FabricConstructionDTOs[0].SelvedgeWastePerCentage +
                                FabricConstructionDTOs[0].CountWastePercentage) / 100d));
                    // order quantity and warping meter and sizing meter
                    WarpingMeter = OrderQty;
                    // Crimp is grossed up by dividing by the remaining share.
                    // WarpingSizingWastePerCentage is then added as a plain number rather than as
                    // a percentage. For 1050 with 8% crimp and 1.5: 1050 / 92 * 100 = 1141.30,
                    // plus 1.5 gives 1142.80. A crimp of exactly 100 divides by zero, which in
                    // double arithmetic yields infinity rather than an exception.
                    SizingMeter = OrderQty / (100d - FabricConstructionDTOs[0].WeaverCrimpPercentage) * 100 + FabricConstructionDTOs[0].WarpingSizingWastePerCentage;
                    // TempEnds keeps the uplifted quantity for the weft formulas, which read it
                    // instead of OrderQty.
                    TempEnds = OrderQty;
                }
                else if (YarnCalculationType == "OVERALL")
                {
                    // Under OVERALL all seven percentages, crimp and dyeing included, are summed
                    // into a single uplift with the same rounding. For example, 1000 with a
                    // combined 15% becomes 1150. WarpingMeter and SizingMeter are not touched on
                    // this path and stay 0.
                    OrderQty = OrderQty + Convert.ToInt32((OrderQty * (FabricConstructionDTOs[0].ProcurementWastePerCentage +
                                    FabricConstructionDTOs[0].SelvedgeWastePerCentage +
                                    FabricConstructionDTOs[0].DyeingWastePerCentage +
                                    FabricConstructionDTOs[0].WarpingSizingWastePerCentage +
                                    FabricConstructionDTOs[0].WeaverWastePercentage +
                                    FabricConstructionDTOs[0].CountWastePercentage + FabricConstructionDTOs[0].WeaverCrimpPercentage) / 100d));
                    TempEnds = OrderQty;
                }
                // ds1 collects the warp tables and ds2 the weft tables as they are built. The
                // merge and the output loops read WarpFinalTable, WeftFinalTable and both
                // ActualColorCountwiseEnds tables back by name, so those names must not change. A
                // DataTable can belong to only one DataSet, so a table added here cannot also be
                // added to another set.
                ds1 = new DataSet("WarpProcessTables");
                ds2 = new DataSet("WeftProcessTables");
                WarpFullTable = new DataTable("FullTableWarp");
                WeftFullTable = new DataTable("FullTableWeft");
                InnerRepTempTable = new DataTable("InnerTable");
                OuterRepTempTable = new DataTable("OuterTable");
                // ColCntCalWarp and ColCntCalWeft log each design row's Ends as entered, before
                // any repeat. ColCntYarnWeight receives the final warp-plus-weft weights per count
                // and color.
                DataTable ColCntCalWarp = new("ColorCountActualWarpEnds");
                DataTable ColCntCalWeft = new("ColorCountActualWeftEnds");
                DataTable ColCntYarnWeight = new("ColorCountWt");

                // Every Rows.Add in this method passes values by position, so each table's column
                // order is part of the contract. Inserting or reordering a column shifts all later
                // values into the wrong columns or throws a conversion error.
                ColCntCalWarp.Columns.Add("CountName", Type.GetType("System.String"));
                ColCntCalWarp.Columns.Add("Color", Type.GetType("System.String"));
                ColCntCalWarp.Columns.Add("CountId", Type.GetType("System.Int32"));
                ColCntCalWarp.Columns.Add("ColorId", Type.GetType("System.Int32"));
                ColCntCalWarp.Columns.Add("Ends", Type.GetType("System.Int32"));

                ColCntCalWeft.Columns.Add("CountName", Type.GetType("System.String"));
                ColCntCalWeft.Columns.Add("Color", Type.GetType("System.String"));
                ColCntCalWeft.Columns.Add("CountId", Type.GetType("System.Int32"));
                ColCntCalWeft.Columns.Add("ColorId", Type.GetType("System.Int32"));
                ColCntCalWeft.Columns.Add("Ends", Type.GetType("System.Int32"));

                WarpFullTable.Columns.Add("CountName", Type.GetType("System.String"));
                WarpFullTable.Columns.Add("Color", Type.GetType("System.String"));
                WarpFullTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                WarpFullTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                WarpFullTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                // Slno records placement order from temprowid. The other tables drop it, so
                // sequence survives only in the Full tables.
                WarpFullTable.Columns.Add("Slno", Type.GetType("System.Int32"));
                WarpFullTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                WarpFullTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                // Count holds the input row's SingleCount and is the divisor used for twisted
                // yarns in the weight formulas. Grouping also keys on it, so the same color and
                // count id with different Count values stay apart.
                WarpFullTable.Columns.Add("Count", Type.GetType("System.Double"));
                // SSIkatType selects the extra wastage in the weight loops: 1 is labelled S/S and
                // 2 Ikat in the inline notes there, and other values add none.
                WarpFullTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                WeftFullTable.Columns.Add("CountName", Type.GetType("System.String"));
                WeftFullTable.Columns.Add("Color", Type.GetType("System.String"));
                WeftFullTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                WeftFullTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                WeftFullTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                WeftFullTable.Columns.Add("Slno", Type.GetType("System.Int32"));
                WeftFullTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                WeftFullTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                WeftFullTable.Columns.Add("Count", Type.GetType("System.Double"));
                WeftFullTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                // The buffers have no Slno column. Each row replayed from them into a Full table
                // therefore gets the current temprowid rather than its original number.
                InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                OuterRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                OuterRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                OuterRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                OuterRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                ColCntYarnWeight.Columns.Add("CountName", Type.GetType("System.String"));
                ColCntYarnWeight.Columns.Add("Color", Type.GetType("System.String"));
                ColCntYarnWeight.Columns.Add("CountId", Type.GetType("System.Int32"));
                ColCntYarnWeight.Columns.Add("ColorId", Type.GetType("System.Int32"));
                // YarnWt is the weight for the whole quantity, YarnWtPerMtr is the same formula
                // with 1 in place of the quantity, and NetYarnWt is the weight before the dyeing
                // uplift applied in the final merge.
                ColCntYarnWeight.Columns.Add("YarnWt", Type.GetType("System.Double"));
                ColCntYarnWeight.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                ColCntYarnWeight.Columns.Add("NetYarnWt", Type.GetType("System.Double"));

                // is_repetitive is true while an inner block is open, that is, while rows are
                // being gathered in InnerRepTempTable for a later row with InnerRepeat > 0 to
                // replay. is_outerrepweft plays the same role for OuterRepTempTable. Both persist
                // across iterations and are cleared only when their block is replayed, or before
                // the weft pass.
                bool is_repetitive = false;
                bool is_outerrepweft = false;
                // Rows are taken in list order, which is the design sequence. Inner example: a row
                // with Ends 10 and InnerRepeatMark 1 opens a block, then a row with Ends 20 and
                // InnerRepeat 3 closes it. The Full table receives 10, 20, 10, 20, 10, 20 and the
                // running total rises by 90.
                for (int j = 0; j <= FabricConstructionDTOs.Count - 1; j++)
                {
                    // Only warp rows are placed in this pass. Weft rows are skipped here and
                    // expanded by a second pass with the same branches.
                    if (FabricConstructionDTOs[j].ConstructionType == 0)
                    {
                        // Each warp row lands here once with its own Ends, regardless of repeats.
                        // This gives the unexpanded per-yarn ends returned as ConstructionType 3.
                        ColCntCalWarp.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends);

                        // OuterRepeat > 0 marks the row that closes an outer block. Once the row
                        // is placed, the whole outer buffer, this row included, is written
                        // OuterRepeat - 1 more times.
                        if (FabricConstructionDTOs[j].OuterRepeat > 0)
                        {
                            // The row also closes an inner block. It joins both buffers, then the
                            // inner buffer is replayed InnerRepeat - 1 more times. Each replayed
                            // row is also copied to the outer buffer, so the outer replay covers
                            // the fully expanded inner block.
                            if (FabricConstructionDTOs[j].InnerRepeat > 0)
                            {
                                // Each write to a Full table stamps the current temprowid and then
                                // advances it, so Slno runs 1, 2, 3 through originals and replays
                                // alike.
                                WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                // The closing row belongs to its own outer block, so it enters the
                                // outer buffer before the outer replay.
                                OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                // The running total counts every row written to the Full table,
                                // original or replayed, so it ends as the expanded warp ends.
                                InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                temprowid++;
                                is_repetitive = false;
                                // k runs from 0 to InnerRepeat - 2, so InnerRepeat 1 adds no
                                // copies and InnerRepeat 3 adds two, for three occurrences in all.
                                for (int k = 0; k <= FabricConstructionDTOs[j].InnerRepeat - 2; k++)
                                {
                                    // The inner buffer is only read inside this loop, so each
                                    // replay has the same fixed length.
                                    for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                                    {
                                        WarpFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                        InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                        temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                        InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);

                                        OuterRepTempTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                       InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                       InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                       InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);

                                        InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                                        temprowid++;
                                    }
                                }
                                // 09/08/2021 to clear the inner repeativity warp and weft
                                InnerRepTempTable = new DataTable("InnerTable");
                                // The fresh buffer needs the same columns because later Rows.Add
                                // calls fill it by position. Together with is_repetitive cleared
                                // earlier, this means the next inner block starts empty.
                                InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                                InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                                InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                                InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                            }
                            else
                            {
                                // Without an inner repeat of its own, a row is either standalone
                                // (no inner block open and InnerRepeatMark 0) or part of an inner
                                // block that a later row will close. Either way it also enters the
                                // outer buffer, because it sits in the outer block this row
                                // closes.
                                if (is_repetitive == false && FabricConstructionDTOs[j].InnerRepeatMark == 0)
                                {
                                    WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                }
                                else
                                {
                                    // InnerRepeatMark is non-zero, or an inner block is already
                                    // open, so the row opens or continues that block and sets
                                    // is_repetitive. The inner buffer is replayed and cleared only
                                    // when some later row with InnerRepeat > 0 arrives.
                                    WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                    is_repetitive = true;
                                }
                            }
                            // Outer example: a row with Ends 4 and OuterRepeatMark 1 opens the
                            // block, and a row with Ends 6 and OuterRepeat 2 closes it. The buffer
                            // holds 4, 6 and one extra copy is written, so the Full table reads 4,
                            // 6, 4, 6 and the total rises by 20.
                            for (int k = 0; k <= FabricConstructionDTOs[j].OuterRepeat - 2; k++)
                            {
                                for (int l = 0; l <= OuterRepTempTable.Rows.Count - 1; l++)
                                {
                                    // Replayed outer rows go to the Full table only, and each gets
                                    // a fresh Slno.
                                    WarpFullTable.Rows.Add(OuterRepTempTable.Rows[l]["CountName"], OuterRepTempTable.Rows[l]["Color"],
                                    OuterRepTempTable.Rows[l]["CountId"], OuterRepTempTable.Rows[l]["ColorId"], OuterRepTempTable.Rows[l]["Ends"],
                                    temprowid, OuterRepTempTable.Rows[l]["IsTwistCount"], OuterRepTempTable.Rows[l]["IsTwistColor"],
                                    OuterRepTempTable.Rows[l]["Count"], OuterRepTempTable.Rows[l]["SSIkatType"]);
                                    InnerRepetitiveSum += Convert.ToDouble(OuterRepTempTable.Rows[l]["Ends"]);
                                    temprowid++;
                                }
                            }
                            // Clearing the flag and replacing the buffer ends the outer block. The
                            // inner flag and buffer are left as they are.
                            is_outerrepweft = false;
                            OuterRepTempTable = new DataTable("OuterTable");
                            OuterRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                            OuterRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                            OuterRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                            OuterRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                        }
                        else
                        {
                            // A row with no outer repeat either stands alone or opens or continues
                            // an outer block, in the same way the inner branch uses
                            // InnerRepeatMark. Once is_outerrepweft is set, every row without an
                            // outer repeat is collected into OuterRepTempTable until the next row
                            // with OuterRepeat > 0 repeats it and clears the flag.
                            if (is_outerrepweft == false && FabricConstructionDTOs[j].OuterRepeatMark == 0)
                            {
                                // This row is outside any outer block and closes an inner block.
                                // It gets the same inner replay as before, except that nothing
                                // goes to the outer buffer because no outer block is being
                                // gathered.
                                if (FabricConstructionDTOs[j].InnerRepeat > 0)
                                {
                                    WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                    is_repetitive = false;
                                    for (int k = 0; k <= FabricConstructionDTOs[j].InnerRepeat - 2; k++)
                                    {
                                        for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                                        {
                                            WarpFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                            InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                            temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                            InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);
                                            InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                                            temprowid++;
                                        }
                                    }
                                    // The inner buffer is replaced after its replay so the next
                                    // inner block starts empty.
                                    InnerRepTempTable = new DataTable("InnerTable");
                                    InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                                }
                                else
                                {
                                    // A standalone row goes to the Full table only. A marked row,
                                    // or one inside an open inner block, also joins the inner
                                    // buffer and sets is_repetitive.
                                    if (is_repetitive == false && FabricConstructionDTOs[j].InnerRepeatMark == 0)
                                    {
                                        // Written to the Full table only; no buffer records it.
                                        WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                    }
                                    else
                                    {
                                        WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId,
                                       FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, FabricConstructionDTOs[j].IsTwistCount,
                                       FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                        is_repetitive = true;
                                    }
                                }
                            }
                            else
                            {
                                // Inside an outer block, or opening one with OuterRepeatMark,
                                // every row written to the Full table is also appended to the
                                // outer buffer, inner replays included. This lets the closing row
                                // replay the whole block.
                                if (FabricConstructionDTOs[j].InnerRepeat > 0)
                                {
                                    WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                    is_repetitive = false;
                                    // Replayed inner rows extend the open outer block as well as
                                    // the Full table.
                                    for (int k = 0; k <= FabricConstructionDTOs[j].InnerRepeat - 2; k++)
                                    {
                                        for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                                        {
                                            WarpFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                            InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                            temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                            InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);
                                            OuterRepTempTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                           InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                           InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                           InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);
                                            InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                                            temprowid++;
                                        }
                                    }
                                    // The inner buffer is reset, while the outer buffer keeps
                                    // growing until its closing row.
                                    InnerRepTempTable = new DataTable("InnerTable");
                                    InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Double"));
                                }
                                else
                                {
                                    // Same choice as in the standalone case, but both paths also
                                    // feed the outer buffer.
                                    if (is_repetitive == false && FabricConstructionDTOs[j].InnerRepeatMark == 0)
                                    {
                                        WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                    }
                                    else
                                    {
                                        WarpFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                        is_repetitive = true;
                                    }
                                }
                                // From here on, every row is collected into the outer buffer until
                                // a row with OuterRepeat > 0 consumes it.
                                is_outerrepweft = true;
                            }
                        }
                    }
                }

                //24/08/2021 To check for repeat quantity
                if (FabricConstructionDTOs[0].TotalEnds > InnerRepetitiveSum && InnerRepetitiveSum > 0)
                {
                    // The whole number of copies is the text before the '.' of the quotient. For
                    // example, 2400 / 900 = 2.666... gives 2, and an exact 2700 / 900 = 3 prints
                    // with no '.', so num[0] is still 3.
                    var num = (FabricConstructionDTOs[0].TotalEnds / InnerRepetitiveSum).ToString().Split('.');

                    // The inner buffer is reused to hold a snapshot of the expanded warp pattern,
                    // and it is rebuilt before the weft pass.
                    InnerRepTempTable = new DataTable("TempTable");
                    InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                    InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                    InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                    InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                    InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                    InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                    InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                    InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                    InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                    // The snapshot is taken before any appends, so the loops that follow replay
                    // only the original pattern and never their own output.
                    for (int l = 0; l <= WarpFullTable.Rows.Count - 1; l++)
                    {
                        InnerRepTempTable.Rows.Add(WarpFullTable.Rows[l]["CountName"], WarpFullTable.Rows[l]["Color"],
                               WarpFullTable.Rows[l]["CountId"], WarpFullTable.Rows[l]["ColorId"], WarpFullTable.Rows[l]["Ends"],
                               WarpFullTable.Rows[l]["IsTwistCount"], WarpFullTable.Rows[l]["IsTwistColor"],
                               WarpFullTable.Rows[l]["Count"], WarpFullTable.Rows[l]["SSIkatType"]);
                    }

                    // num[0] - 1 extra copies bring the sequence to num[0] copies in all. With a
                    // 900-end pattern and TotalEnds 2400, one copy is added and the total reaches
                    // 1800. An exact multiple such as 2700 ends here, with the total equal to
                    // TotalEnds.
                    for (int k = 0; k <= Convert.ToInt32(num[0]) - 2; k++)
                    {
                        for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                        {
                            WarpFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                             InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                             temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                             InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);
                            InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                            temprowid++;
                        }
                    }

                    // A last partial pass adds pattern rows in order while they fit. A row is
                    // added whole only if the total stays strictly below TotalEnds; otherwise a
                    // row carrying just the remaining ends is added and the pass stops. Continuing
                    // the 2400 case with rows of 400 and 500: 1800 + 400 = 2200 stays below, so
                    // 400 is added. Adding 500 would reach 2700, so 200 ends are added and the
                    // total becomes 2400.
                    for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                    {
                        if (FabricConstructionDTOs[0].TotalEnds > InnerRepetitiveSum)
                        {
                            if (FabricConstructionDTOs[0].TotalEnds > (InnerRepetitiveSum + Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"])))
                            {
                                // A whole row is added while it leaves the total strictly below
                                // TotalEnds.
                                WarpFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                InnerRepTempTable.Rows[l]["Count"], WarpFullTable.Rows[l]["SSIkatType"]);
                                InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                                temprowid++;
                            }
                            else
                            {
                                // The trimmed row carries TotalEnds minus the running total, so
                                // the warp sum lands exactly on TotalEnds.
                                WarpFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], (FabricConstructionDTOs[0].TotalEnds - InnerRepetitiveSum),
                                temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                InnerRepTempTable.Rows[l]["Count"], WarpFullTable.Rows[l]["SSIkatType"]);
                                // The running total is set to TotalEnds, since adding the
                                // remainder closes the gap exactly.
                                InnerRepetitiveSum = InnerRepetitiveSum + FabricConstructionDTOs[0].TotalEnds - InnerRepetitiveSum;
                                temprowid++;
                                // Moving l past the end stops the pass once the width is complete.
                                l = InnerRepTempTable.Rows.Count + 1;
                            }

                        }
                    }
                }

                ds1.Tables.Add(WarpFullTable);
                WarpRepQty = InnerRepetitiveSum;
                // Zeroed so the grouping loop can reuse it as a per-group sum.
                InnerRepetitiveSum = 0;
                // WarpTable has no Slno column, so grouping keeps only the order in which each
                // yarn key first appears.
                WarpTable = new DataTable("WarpCombineTable");
                WarpTable.Columns.Add("CountName", Type.GetType("System.String"));
                WarpTable.Columns.Add("Color", Type.GetType("System.String"));
                WarpTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                WarpTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                WarpTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                WarpTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                WarpTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                WarpTable.Columns.Add("Count", Type.GetType("System.Double"));
                WarpTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                // Groups the expanded warp rows by ColorId, CountId, both twist flags, Count and
                // SSIkatType. A row whose key is already in WarpTable is skipped; otherwise all
                // rows with that key are summed. For example, Red/20 10, Blue/20 20, Red/20 10
                // give Red/20 20 and Blue/20 20. Rows that differ only in SSIkatType or a twist
                // flag stay separate.
                for (int l = 0; l <= WarpFullTable.Rows.Count - 1; l++)
                {
                    DataRow[] rows = WarpTable.Select("ColorId='" + WarpFullTable.Rows[l]["ColorId"] + "' and CountId='" + WarpFullTable.Rows[l]["CountId"] + "' and IsTwistColor='" + WarpFullTable.Rows[l]["IsTwistColor"] +
                                "' and IsTwistCount='" + WarpFullTable.Rows[l]["IsTwistCount"] + "' and Count='" + WarpFullTable.Rows[l]["Count"] + "' and SSIkatType='" + WarpFullTable.Rows[l]["SSIkatType"] + "'");
                    if (rows.Length == 0)
                    {
                        // The search runs over the whole Full table, so the group sums every
                        // occurrence wherever it sits in the sequence.
                        DataRow[] Rows1 = WarpFullTable.Select("ColorId='" + WarpFullTable.Rows[l]["ColorId"] + "' and CountId='" + WarpFullTable.Rows[l]["CountId"] + "' and IsTwistColor='" + WarpFullTable.Rows[l]["IsTwistColor"] +
                                "' and IsTwistCount='" + WarpFullTable.Rows[l]["IsTwistCount"] + "' and Count='" + WarpFullTable.Rows[l]["Count"] + "' and SSIkatType='" + WarpFullTable.Rows[l]["SSIkatType"] + "'");
                        for (int k = 0; k <= Rows1.Length - 1; k++)
                        {
                            InnerRepetitiveSum += Convert.ToDouble(Rows1[k]["Ends"]);
                        }
                        // Names, flags and Count come from the first row with the key, and Ends is
                        // the group sum.
                        WarpTable.Rows.Add(WarpFullTable.Rows[l]["CountName"], WarpFullTable.Rows[l]["Color"], WarpFullTable.Rows[l]["CountId"], WarpFullTable.Rows[l]["ColorId"], InnerRepetitiveSum, WarpFullTable.Rows[l]["IsTwistCount"], WarpFullTable.Rows[l]["IsTwistColor"], WarpFullTable.Rows[l]["Count"], WarpFullTable.Rows[l]["SSIkatType"]);
                        InnerRepetitiveSum = 0;
                    }
                }
                ds1.Tables.Add(WarpTable);
                // WarpTwistTable holds one row per component yarn or twisted group. The divisor
                // used goes in Count, followed by the two weights.
                DataTable Tbl1 = new DataTable("WarpTwistTable");
                Tbl1.Columns.Add("CountName", Type.GetType("System.String"));
                Tbl1.Columns.Add("Color", Type.GetType("System.String"));
                Tbl1.Columns.Add("CountId", Type.GetType("System.Int32"));
                Tbl1.Columns.Add("ColorId", Type.GetType("System.Int32"));
                Tbl1.Columns.Add("Ends", Type.GetType("System.Int32"));
                Tbl1.Columns.Add("Count", Type.GetType("System.Double"));
                Tbl1.Columns.Add("YarnWt", Type.GetType("System.Double"));
                Tbl1.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                Tbl1.Columns.Add("NetYarnWt", Type.GetType("System.Double"));
                // Wastage amounts are whole numbers taken from the uplifted OrderQty; for example,
                // 2% of 1050 is 21. They are added to OrderQty in each YarnWt term and to 1 in
                // each YarnWtPerMtr term.
                int SSWastageCalc = Convert.ToInt32((FabricConstructionDTOs[0].SSWastePercentage * OrderQty) / 100);
                int IkatWastageCalc = Convert.ToInt32((FabricConstructionDTOs[0].IkatWastePercentage * OrderQty) / 100);
                int TwistWastageCalc = Convert.ToInt32((FabricConstructionDTOs[0].TwistWastePercentage * OrderQty) / 100d);

                // INDIVIDUAL warp: per-unit weight = Ends * CmToInchConst / Lm / KgToLbConst /
                // count. For Ends 2000 and count 20, 2000 * 1.0936 / 840 / 2.2026 / 20 = 0.059108.
                // With OrderQty 1050 and S/S wastage 21, YarnWt = 0.059108 * 1071 = 63.30 and
                // YarnWtPerMtr = 0.059108 * 22 = 1.300.
                if (YarnCalculationType == "INDIVIDUAL")
                {
                    for (int l = 0; l <= WarpTable.Rows.Count - 1; l++)
                    {
                        // Groups with both twist flags 0 are split into up to three component
                        // yarns taken from a matching input row. Every other group is weighed as
                        // one yarn using its own grouped Count.
                        if (Convert.ToDouble(WarpTable.Rows[l]["IsTwistCount"]) == 0 && Convert.ToDouble(WarpTable.Rows[l]["IsTwistColor"]) == 0)
                        {
                            // The search takes the first input row in list order with the same
                            // ColorId, CountId and SSIkatType, whether warp or weft, and then
                            // stops.
                            for (int j = 0; j <= FabricConstructionDTOs.Count - 1; j++)
                            {
                                if (Convert.ToDouble(WarpTable.Rows[l]["ColorId"]) == FabricConstructionDTOs[j].ColorId
                                        && Convert.ToDouble(WarpTable.Rows[l]["CountId"]) == FabricConstructionDTOs[j].CountId
                                        && Convert.ToDouble(WarpTable.Rows[l]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType)
                                {
                                    // A component counts only when both its ColorId and CountId
                                    // differ from -1. Each one takes the group's full Ends and
                                    // uses its own single count as divisor, so a group with two
                                    // components yields two rows with the same Ends.
                                    if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                    {
                                        // S/S (type 1) adds S/S and twist wastage and also
                                        // accumulates into SSWarpCal. Ikat (type 2) uses Ikat
                                        // wastage and IkatWarpCal. Any other type adds twist
                                        // wastage only and feeds neither total.
                                        if (FabricConstructionDTOs[j].SSIkatType == 1)
                                        {
                                            SSWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst) / Lm / KgToLbConst / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + SSWastageCalc + TwistWastageCalc);
                                            // Eight values for nine columns leave NetYarnWt null
                                            // on this row. The grouping that follows reads only
                                            // Ends, YarnWt and YarnWtPerMtr, so the null is never
                                            // used.
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + SSWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].FirstSingleCount * (1 + SSWastageCalc + TwistWastageCalc));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                        {
                                            // This term uses the same length-conversion form as
                                            // the YarnWt stored on the next line.
                                            IkatWarpCal += ((Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst)) / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + IkatWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + IkatWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].FirstSingleCount * (1 + IkatWastageCalc + TwistWastageCalc));
                                        }
                                        else
                                        {
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].FirstSingleCount * (OrderQty + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].FirstSingleCount * (1 + TwistWastageCalc));
                                        }
                                    }
                                    // The second component follows the same rules, with
                                    // SecondSingleCount as divisor.
                                    if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == 1)
                                        {
                                            SSWarpCal += ((Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst) / Lm / KgToLbConst) / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + SSWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + SSWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].SecondSingleCount * (1 + SSWastageCalc + TwistWastageCalc));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                        {
                                            IkatWarpCal += ((Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst)) / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + IkatWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + IkatWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].SecondSingleCount * (1 + IkatWastageCalc + TwistWastageCalc));
                                        }
                                        else
                                        {
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].SecondSingleCount * (OrderQty + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].SecondSingleCount * (1 + TwistWastageCalc));
                                        }
                                    }
                                    // The third component does likewise, with ThirdSingleCount.
                                    if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == 1)
                                        {
                                            SSWarpCal += ((Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst) / Lm / KgToLbConst) / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + SSWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + SSWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].ThirdSingleCount * (1 + SSWastageCalc + TwistWastageCalc));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                        {
                                            IkatWarpCal += ((Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst)) / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + IkatWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + IkatWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].ThirdSingleCount * (1 + IkatWastageCalc + TwistWastageCalc));
                                        }
                                        else
                                        {
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].ThirdSingleCount * (OrderQty + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / FabricConstructionDTOs[j].ThirdSingleCount * (1 + TwistWastageCalc));
                                        }
                                    }
                                    // Setting j to the list size ends the search, so a later input
                                    // row with the same key never contributes to this group.
                                    j = FabricConstructionDTOs.Count;
                                }
                            }
                        }
                        else
                        {
                            // Twisted groups divide by their grouped Count and add no twist
                            // wastage; S/S and Ikat groups still feed their totals.
                            if (Convert.ToDouble(WarpTable.Rows[l]["SSIkatType"]) == 1) //S/S
                            {
                                SSWarpCal += ((Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst) / Lm / KgToLbConst) / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (OrderQty + SSWastageCalc);
                                Tbl1.Rows.Add(WarpTable.Rows[l]["CountName"], WarpTable.Rows[l]["Color"], WarpTable.Rows[l]["CountId"], WarpTable.Rows[l]["ColorId"], WarpTable.Rows[l]["Ends"], WarpTable.Rows[l]["Count"], Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (OrderQty + SSWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (1 + SSWastageCalc));
                            }
                            else if (Convert.ToDouble(WarpTable.Rows[l]["SSIkatType"]) == 2) //Ikat
                            {
                                IkatWarpCal += (((Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst) / Lm / KgToLbConst)) / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (OrderQty + IkatWastageCalc);
                                Tbl1.Rows.Add(WarpTable.Rows[l]["CountName"], WarpTable.Rows[l]["Color"], WarpTable.Rows[l]["CountId"], WarpTable.Rows[l]["ColorId"], WarpTable.Rows[l]["Ends"], WarpTable.Rows[l]["Count"], Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (OrderQty + IkatWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (1 + IkatWastageCalc));
                            }
                            else
                            {
                                // Plain twisted yarn: YarnWt scales by OrderQty, YarnWtPerMtr is
                                // the bare per-unit value, and NetYarnWt repeats YarnWt. This is
                                // the only INDIVIDUAL warp path that fills all nine columns.
                                Tbl1.Rows.Add(WarpTable.Rows[l]["CountName"], WarpTable.Rows[l]["Color"], WarpTable.Rows[l]["CountId"], WarpTable.Rows[l]["ColorId"], WarpTable.Rows[l]["Ends"], WarpTable.Rows[l]["Count"], Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * OrderQty, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(WarpTable.Rows[l]["Count"]), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) * CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (OrderQty));
                            }
                        }
                    }
                }
                else if (YarnCalculationType == "OVERALL")
                {
                    // OVERALL warp: per-unit weight = Ends / Kg / count * (Na / 100). For Ends
                    // 2000 and count 20, 2000 / 70 / 20 * 0.045 = 0.064286. With OrderQty 1150 and
                    // no wastage, YarnWt is 73.93 and YarnWtPerMtr stays 0.064286.
                    for (int l = 0; l <= WarpTable.Rows.Count - 1; l++)
                    {
                        // Uses the same component split, first-match search and wastage choice by
                        // SSIkatType as under INDIVIDUAL; only the per-unit factor differs.
                        if (Convert.ToDouble(WarpTable.Rows[l]["IsTwistCount"]) == 0 && Convert.ToDouble(WarpTable.Rows[l]["IsTwistColor"]) == 0)
                        {
                            for (int j = 0; j <= FabricConstructionDTOs.Count - 1; j++)
                            {
                                if (Convert.ToDouble(WarpTable.Rows[l]["ColorId"]) == FabricConstructionDTOs[j].ColorId &&
                                    Convert.ToDouble(WarpTable.Rows[l]["CountId"]) == FabricConstructionDTOs[j].CountId
                                    && Convert.ToDouble(WarpTable.Rows[l]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType)
                                {
                                    if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == 1)
                                        {
                                            // SSWarpCal uses the same factors as the stored
                                            // YarnWt, so the S/S total equals the sum of YarnWt
                                            // over S/S rows.
                                            SSWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (OrderQty + SSWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (OrderQty + SSWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (1 + SSWastageCalc + TwistWastageCalc));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                        {
                                            IkatWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (OrderQty + IkatWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (OrderQty + IkatWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (1 + IkatWastageCalc + TwistWastageCalc));
                                        }
                                        else
                                        {
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (OrderQty + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].FirstSingleCount * (Na / 100) * (1 + TwistWastageCalc));
                                        }
                                    }
                                    if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == 1)
                                        {
                                            SSWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (OrderQty + SSWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (OrderQty + SSWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (1 + SSWastageCalc + TwistWastageCalc));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                        {
                                            IkatWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (OrderQty + IkatWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (OrderQty + IkatWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (1 + IkatWastageCalc + TwistWastageCalc));
                                        }
                                        else
                                        {
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (OrderQty + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].SecondSingleCount * (Na / 100) * (1 + TwistWastageCalc));
                                        }
                                    }
                                    if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                    {
                                        if (FabricConstructionDTOs[j].SSIkatType == 1)
                                        {
                                            SSWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (OrderQty + SSWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (OrderQty + SSWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (1 + SSWastageCalc + TwistWastageCalc));
                                        }
                                        else if (FabricConstructionDTOs[j].SSIkatType == 2)
                                        {
                                            IkatWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (OrderQty + IkatWastageCalc + TwistWastageCalc);
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (OrderQty + IkatWastageCalc + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (1 + IkatWastageCalc + TwistWastageCalc));
                                        }
                                        else
                                        {
                                            Tbl1.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WarpTable.Rows[l]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (OrderQty + TwistWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / FabricConstructionDTOs[j].ThirdSingleCount * (Na / 100) * (1 + TwistWastageCalc));
                                        }
                                    }
                                    j = FabricConstructionDTOs.Count;
                                }
                            }
                        }
                        else
                        {
                            // Twisted groups weigh with their grouped Count and add only S/S or
                            // Ikat wastage.
                            if (Convert.ToDouble(WarpTable.Rows[l]["SSIkatType"]) == 1) //SS
                            {
                                SSWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100) * (OrderQty + SSWastageCalc);
                                Tbl1.Rows.Add(WarpTable.Rows[l]["CountName"], WarpTable.Rows[l]["Color"], WarpTable.Rows[l]["CountId"], WarpTable.Rows[l]["ColorId"], WarpTable.Rows[l]["Ends"], WarpTable.Rows[l]["Count"], Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100) * (OrderQty + SSWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100) * (1 + SSWastageCalc));
                            }
                            else if (Convert.ToDouble(WarpTable.Rows[l]["SSIkatType"]) == 2) //Ikat
                            {
                                IkatWarpCal += (Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg) / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100) * (OrderQty + IkatWastageCalc);
                                Tbl1.Rows.Add(WarpTable.Rows[l]["CountName"], WarpTable.Rows[l]["Color"], WarpTable.Rows[l]["CountId"], WarpTable.Rows[l]["ColorId"], WarpTable.Rows[l]["Ends"], WarpTable.Rows[l]["Count"], Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100) * (OrderQty + IkatWastageCalc), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100) * (1 + IkatWastageCalc));
                            }
                            else
                            {
                                // Eight values again, so NetYarnWt stays null here. YarnWt scales
                                // by OrderQty, and YarnWtPerMtr is the bare per-unit value.
                                Tbl1.Rows.Add(WarpTable.Rows[l]["CountName"], WarpTable.Rows[l]["Color"], WarpTable.Rows[l]["CountId"], WarpTable.Rows[l]["ColorId"], WarpTable.Rows[l]["Ends"], WarpTable.Rows[l]["Count"], Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100) * (OrderQty), Convert.ToDouble(WarpTable.Rows[l]["Ends"]) / Kg / Convert.ToDouble(WarpTable.Rows[l]["Count"]) * (Na / 100));
                            }
                        }
                    }
                }
                ds1.Tables.Add(Tbl1);
                DataTable Tbl2 = new DataTable("WarpFinalTable");
                Tbl2.Columns.Add("CountName", Type.GetType("System.String"));
                Tbl2.Columns.Add("Color", Type.GetType("System.String"));
                Tbl2.Columns.Add("CountId", Type.GetType("System.Int32"));
                Tbl2.Columns.Add("ColorId", Type.GetType("System.Int32"));
                Tbl2.Columns.Add("Ends", Type.GetType("System.Int32"));
                Tbl2.Columns.Add("YarnWt", Type.GetType("System.Double"));
                Tbl2.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                Tbl2.Columns.Add("NetYarnWt", Type.GetType("System.Double"));
                InnerRepetitiveSum = 0;
                // Component rows are grouped again by ColorId and CountId only. One yarn reached
                // through several groups, components, flags or SSIkatType values therefore
                // collapses into one row with summed Ends.
                for (int l = 0; l <= Tbl1.Rows.Count - 1; l++)
                {
                    // Skips a ColorId and CountId pair already grouped, so each pair appears once,
                    // at its first position.
                    DataRow[] rows = Tbl2.Select("ColorId='" + Tbl1.Rows[l]["ColorId"] + "' and CountId='" + Tbl1.Rows[l]["CountId"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow[] Rows1 = Tbl1.Select("ColorId='" + Tbl1.Rows[l]["ColorId"] + "' and CountId='" + Tbl1.Rows[l]["CountId"] + "'");
                        // Accumulators are reset per group. TotalYarnWt2 sums YarnWtPerMtr,
                        // TotalYarnWt1 sums YarnWt, and TotalYarnWt is the value stored as YarnWt.
                        double TotalYarnWt = 0;
                        double TotalYarnWt1 = 0;
                        double TotalYarnWt2 = 0;
                        for (int k = 0; k <= Rows1.Length - 1; k++)
                        {
                            InnerRepetitiveSum += Convert.ToDouble(Rows1[k]["Ends"]);
                            TotalYarnWt1 += Convert.ToDouble(Rows1[k]["YarnWt"]);
                            TotalYarnWt2 += Convert.ToDouble(Rows1[k]["YarnWtPerMtr"]);
                            // Under INDIVIDUAL the group weight is not the sum of the stored YarnWt
                            // values. It is rebuilt as SizingMeter × the summed per-unit weight,
                            // and line 704 overwrites the running YarnWt sum with it. Under OVERALL
                            // it is the sum of the stored YarnWt values. YarnWt and NetYarnWt
                            // therefore end up equal. For example, per-unit weights 0.02955 and
                            // 0.01 with SizingMeter 1143.3 give 45.16.
                            TotalYarnWt = YarnCalculationType == "INDIVIDUAL" ? SizingMeter * TotalYarnWt2 : TotalYarnWt1;
                            TotalYarnWt1 = TotalYarnWt;
                        }
                        // Under OVERALL, component rows weighing 63.30 and 20.00 give 83.30 for
                        // both YarnWt and NetYarnWt, with the per-unit weights summed alongside.
                        Tbl2.Rows.Add(Tbl1.Rows[l]["CountName"], Tbl1.Rows[l]["Color"], Tbl1.Rows[l]["CountId"], Tbl1.Rows[l]["ColorId"], InnerRepetitiveSum, TotalYarnWt, TotalYarnWt2, TotalYarnWt1);
                        InnerRepetitiveSum = 0;
                    }
                }

                // WarpFinalTable is read back from ds1 by name for the merge and for the
                // ConstructionType 0 entries.
                ds1.Tables.Add(Tbl2);
                // Both buffers are rebuilt, both flags cleared, the running total zeroed and
                // temprowid restarted. Nothing from the warp pass, such as the pattern snapshot or
                // an open block, carries into the weft sequence.
                InnerRepTempTable = new DataTable("InnerTable");
                InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                OuterRepTempTable = new DataTable("OuterTable");
                OuterRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                OuterRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                OuterRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                OuterRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                OuterRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                is_repetitive = false;
                is_outerrepweft = false;
                InnerRepetitiveSum = 0;
                temprowid = 1;
                // Weft rows (ConstructionType 1) go through the same inner and outer expansion as
                // warp, branch for branch, writing into WeftFullTable. No TotalEnds top-up follows
                // this pass.
                for (int j = 0; j <= FabricConstructionDTOs.Count - 1; j++)
                {
                    if (FabricConstructionDTOs[j].ConstructionType == 1)
                    {
                        // Unexpanded weft ends are logged here and later returned as
                        // ConstructionType 4.
                        ColCntCalWeft.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends);
                        // Closes an outer block, exactly as on the warp side.
                        if (FabricConstructionDTOs[j].OuterRepeat > 0)
                        {
                            // Also closes an inner block: the row joins both buffers, and each
                            // inner replay also feeds the outer buffer.
                            if (FabricConstructionDTOs[j].InnerRepeat > 0)
                            {
                                WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                temprowid++;
                                is_repetitive = false;
                                // Writes InnerRepeat - 1 extra copies of the inner buffer, as for
                                // warp.
                                for (int k = 0; k <= FabricConstructionDTOs[j].InnerRepeat - 2; k++)
                                {
                                    for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                                    {
                                        WeftFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                        InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                        temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                        InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);

                                        OuterRepTempTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                       InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                       InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                       InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);

                                        InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                                        temprowid++;
                                    }
                                }
                                // Fresh inner buffer after its replay.
                                InnerRepTempTable = new DataTable("InnerTable");
                                InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                                InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                                InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                                InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));

                            }
                            else
                            {
                                // A standalone row, or one opening or continuing an inner block;
                                // both paths feed the outer buffer here.
                                if (is_repetitive == false && FabricConstructionDTOs[j].InnerRepeatMark == 0)
                                {
                                    WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                }
                                else
                                {
                                    WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                   FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                    is_repetitive = true;
                                }
                            }
                            // The outer buffer is written OuterRepeat - 1 more times, each copy
                            // with a new Slno.
                            for (int k = 0; k <= FabricConstructionDTOs[j].OuterRepeat - 2; k++)
                            {
                                for (int l = 0; l <= OuterRepTempTable.Rows.Count - 1; l++)
                                {
                                    WeftFullTable.Rows.Add(OuterRepTempTable.Rows[l]["CountName"], OuterRepTempTable.Rows[l]["Color"],
                                    OuterRepTempTable.Rows[l]["CountId"], OuterRepTempTable.Rows[l]["ColorId"], OuterRepTempTable.Rows[l]["Ends"],
                                    temprowid, OuterRepTempTable.Rows[l]["IsTwistCount"], OuterRepTempTable.Rows[l]["IsTwistColor"],
                                    OuterRepTempTable.Rows[l]["Count"], OuterRepTempTable.Rows[l]["SSIkatType"]);
                                    InnerRepetitiveSum += Convert.ToDouble(OuterRepTempTable.Rows[l]["Ends"]);
                                    temprowid++;
                                }
                            }
                            // The outer block ends here, and the inner flag and buffer are kept.
                            is_outerrepweft = false;
                            OuterRepTempTable = new DataTable("OuterTable");
                            OuterRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                            OuterRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                            OuterRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                            OuterRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                            OuterRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                        }
                        else
                        {
                            // Outside an outer block and not opening one, rows skip the outer
                            // buffer.
                            if (is_outerrepweft == false && FabricConstructionDTOs[j].OuterRepeatMark == 0)
                            {
                                // Closes an inner block with a replay; nothing enters the outer
                                // buffer.
                                if (FabricConstructionDTOs[j].InnerRepeat > 0)
                                {
                                    WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                   FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                    is_repetitive = false;
                                    for (int k = 0; k <= FabricConstructionDTOs[j].InnerRepeat - 2; k++)
                                    {
                                        for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                                        {
                                            WeftFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                            InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                            temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                            InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);
                                            InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                                            temprowid++;
                                        }
                                    }
                                    InnerRepTempTable = new DataTable("InnerTable");
                                    InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                                }
                                else
                                {
                                    // A standalone weft row goes to WeftFullTable only; otherwise
                                    // the row joins the inner buffer.
                                    if (is_repetitive == false && FabricConstructionDTOs[j].InnerRepeatMark == 0)
                                    {
                                        WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                    }
                                    else
                                    {
                                        WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                       FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                        is_repetitive = true;
                                    }
                                }
                            }
                            else
                            {
                                // Inside or opening an outer block, every row and every inner
                                // replay also goes to the outer buffer.
                                if (FabricConstructionDTOs[j].InnerRepeat > 0)
                                {
                                    WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                    FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                    FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                    InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                    temprowid++;
                                    is_repetitive = false;
                                    for (int k = 0; k <= FabricConstructionDTOs[j].InnerRepeat - 2; k++)
                                    {
                                        for (int l = 0; l <= InnerRepTempTable.Rows.Count - 1; l++)
                                        {
                                            WeftFullTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                            InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                            temprowid, InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                            InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);
                                            OuterRepTempTable.Rows.Add(InnerRepTempTable.Rows[l]["CountName"], InnerRepTempTable.Rows[l]["Color"],
                                           InnerRepTempTable.Rows[l]["CountId"], InnerRepTempTable.Rows[l]["ColorId"], InnerRepTempTable.Rows[l]["Ends"],
                                           InnerRepTempTable.Rows[l]["IsTwistCount"], InnerRepTempTable.Rows[l]["IsTwistColor"],
                                           InnerRepTempTable.Rows[l]["Count"], InnerRepTempTable.Rows[l]["SSIkatType"]);
                                            InnerRepetitiveSum += Convert.ToDouble(InnerRepTempTable.Rows[l]["Ends"]);
                                            temprowid++;
                                        }
                                    }
                                    InnerRepTempTable = new DataTable("InnerTable");
                                    InnerRepTempTable.Columns.Add("CountName", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("Color", Type.GetType("System.String"));
                                    InnerRepTempTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                                    InnerRepTempTable.Columns.Add("Count", Type.GetType("System.Double"));
                                    InnerRepTempTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                                }
                                else
                                {
                                    if (is_repetitive == false && FabricConstructionDTOs[j].InnerRepeatMark == 0)
                                    {
                                        WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                        FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                    }
                                    else
                                    {
                                        WeftFullTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                       FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends, temprowid,
                                       FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                       FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        OuterRepTempTable.Rows.Add(FabricConstructionDTOs[j].CountName, FabricConstructionDTOs[j].ColorName,
                                        FabricConstructionDTOs[j].CountId, FabricConstructionDTOs[j].ColorId, FabricConstructionDTOs[j].Ends,
                                       FabricConstructionDTOs[j].IsTwistCount, FabricConstructionDTOs[j].IsTwistColor, FabricConstructionDTOs[j].SingleCount, FabricConstructionDTOs[j].SSIkatType);
                                        InnerRepetitiveSum += FabricConstructionDTOs[j].Ends;
                                        temprowid++;
                                        is_repetitive = true;
                                    }
                                }
                                // As on the warp side, the row already sits in the outer buffer
                                // when the flag is set.
                                is_outerrepweft = true;
                            }
                        }
                    }
                }
                ds2.Tables.Add(WeftFullTable);
                WeftRepQty = InnerRepetitiveSum;
                InnerRepetitiveSum = 0;
                // WeftTable groups the expanded weft rows with the same six-part key and
                // first-appearance order as WarpTable.
                WeftTable = new DataTable("WeftCombineTable");
                WeftTable.Columns.Add("CountName", Type.GetType("System.String"));
                WeftTable.Columns.Add("Color", Type.GetType("System.String"));
                WeftTable.Columns.Add("CountId", Type.GetType("System.Int32"));
                WeftTable.Columns.Add("ColorId", Type.GetType("System.Int32"));
                WeftTable.Columns.Add("Ends", Type.GetType("System.Int32"));
                WeftTable.Columns.Add("IsTwistCount", Type.GetType("System.Int32"));
                WeftTable.Columns.Add("IsTwistColor", Type.GetType("System.Int32"));
                WeftTable.Columns.Add("Count", Type.GetType("System.Double"));
                WeftTable.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                for (int l = 0; l <= WeftFullTable.Rows.Count - 1; l++)
                {
                    DataRow[] rows = WeftTable.Select("ColorId='" + WeftFullTable.Rows[l]["ColorId"] + "' and CountId='" + WeftFullTable.Rows[l]["CountId"] + "' and IsTwistColor='" + WeftFullTable.Rows[l]["IsTwistColor"] +
                                "' and IsTwistCount='" + WeftFullTable.Rows[l]["IsTwistCount"] + "' and Count='" + WeftFullTable.Rows[l]["Count"] + "' and SSIkatType='" + WeftFullTable.Rows[l]["SSIkatType"] + "'");
                    if (rows.Length == 0)
                    {
                        // All occurrences of the key across the expanded weft are summed.
                        DataRow[] Rows1 = WeftFullTable.Select("ColorId='" + WeftFullTable.Rows[l]["ColorId"] + "' and CountId='" + WeftFullTable.Rows[l]["CountId"] + "' and IsTwistColor='" + WeftFullTable.Rows[l]["IsTwistColor"] +
                                "' and IsTwistCount='" + WeftFullTable.Rows[l]["IsTwistCount"] + "' and Count='" + WeftFullTable.Rows[l]["Count"] + "' and SSIkatType='" + WeftFullTable.Rows[l]["SSIkatType"] + "'");
                        for (int k = 0; k <= Rows1.Length - 1; k++)
                        {
                            InnerRepetitiveSum += Convert.ToDouble(Rows1[k]["Ends"]);
                        }
                        WeftTable.Rows.Add(WeftFullTable.Rows[l]["CountName"], WeftFullTable.Rows[l]["Color"], WeftFullTable.Rows[l]["CountId"], WeftFullTable.Rows[l]["ColorId"], InnerRepetitiveSum, WeftFullTable.Rows[l]["IsTwistCount"], WeftFullTable.Rows[l]["IsTwistColor"], WeftFullTable.Rows[l]["Count"], WeftFullTable.Rows[l]["SSIkatType"]);
                        InnerRepetitiveSum = 0;
                    }
                }

                ds2.Tables.Add(WeftTable);
                // WeftTwistTable lists weft yarns before weights are applied. Component rows get
                // IsTwist 0 and twisted groups IsTwist 1, and the flag picks the wastage terms in
                // the weight loops.
                DataTable Tbl3_1 = new DataTable("WeftTwistTable");
                Tbl3_1.Columns.Add("CountName", Type.GetType("System.String"));
                Tbl3_1.Columns.Add("Color", Type.GetType("System.String"));
                Tbl3_1.Columns.Add("CountId", Type.GetType("System.Int32"));
                Tbl3_1.Columns.Add("ColorId", Type.GetType("System.Int32"));
                Tbl3_1.Columns.Add("Ends", Type.GetType("System.Int32"));
                Tbl3_1.Columns.Add("Count", Type.GetType("System.Double"));
                Tbl3_1.Columns.Add("SSIkatType", Type.GetType("System.Int32"));
                Tbl3_1.Columns.Add("IsTwist", Type.GetType("System.Int32"));
                for (int l = 0; l <= WeftTable.Rows.Count - 1; l++)
                {
                    if (Convert.ToDouble(WeftTable.Rows[l]["IsTwistCount"]) == 0 && Convert.ToDouble(WeftTable.Rows[l]["IsTwistColor"]) == 0)
                    {
                        // Uses the same first-match search over the whole input list as on the
                        // warp side. Each component row keeps the group's Ends and SSIkatType and
                        // takes its own single count.
                        for (int j = 0; j <= FabricConstructionDTOs.Count - 1; j++)
                        {
                            if (Convert.ToDouble(WeftTable.Rows[l]["ColorId"]) == FabricConstructionDTOs[j].ColorId &&
                                Convert.ToDouble(WeftTable.Rows[l]["CountId"]) == FabricConstructionDTOs[j].CountId
                                && Convert.ToDouble(WeftTable.Rows[l]["SSIkatType"]) == FabricConstructionDTOs[j].SSIkatType)
                            {
                                if (FabricConstructionDTOs[j].FirstColorId != -1 && FabricConstructionDTOs[j].FirstCountId != -1)
                                {
                                    Tbl3_1.Rows.Add(FabricConstructionDTOs[j].FirstCountName, FabricConstructionDTOs[j].FirstColorName, FabricConstructionDTOs[j].FirstCountId, FabricConstructionDTOs[j].FirstColorId, WeftTable.Rows[l]["Ends"], FabricConstructionDTOs[j].FirstSingleCount, WeftTable.Rows[l]["SSIkatType"], 0);
                                }
                                if (FabricConstructionDTOs[j].SecondColorId != -1 && FabricConstructionDTOs[j].SecondCountId != -1)
                                {
                                    // Second Color
                                    Tbl3_1.Rows.Add(FabricConstructionDTOs[j].SecondCountName, FabricConstructionDTOs[j].SecondColorName, FabricConstructionDTOs[j].SecondCountId, FabricConstructionDTOs[j].SecondColorId, WeftTable.Rows[l]["Ends"], FabricConstructionDTOs[j].SecondSingleCount, WeftTable.Rows[l]["SSIkatType"], 0);
                                }
                                if (FabricConstructionDTOs[j].ThirdColorId != -1 && FabricConstructionDTOs[j].ThirdCountId != -1)
                                {
                                    // Third Color
                                    Tbl3_1.Rows.Add(FabricConstructionDTOs[j].ThirdCountName, FabricConstructionDTOs[j].ThirdColorName, FabricConstructionDTOs[j].ThirdCountId, FabricConstructionDTOs[j].ThirdColorId, WeftTable.Rows[l]["Ends"], FabricConstructionDTOs[j].ThirdSingleCount, WeftTable.Rows[l]["SSIkatType"], 0);
                                }
                                j = FabricConstructionDTOs.Count;
                            }
                        }
                    }
                    else
                    {
                        // Twisted groups pass through with their grouped Count and IsTwist 1.
                        Tbl3_1.Rows.Add(WeftTable.Rows[l]["CountName"], WeftTable.Rows[l]["Color"], WeftTable.Rows[l]["CountId"], WeftTable.Rows[l]["ColorId"], WeftTable.Rows[l]["Ends"], WeftTable.Rows[l]["Count"], WeftTable.Rows[l]["SSIkatType"], 1);
                    }
                }
                ds2.Tables.Add(Tbl3_1);
                // WeftRepQty is recomputed as the sum of Ends over the rows just built, so a group
                // split into two components counts its ends twice. Each weft row's share is Ends /
                // WeftRepQty; rows with 20 and 20 ends get 0.5 each. With no weft rows the weight
                // loops do not run at all.
                WeftRepQty = 0;


                for (int l = 0; l <= Tbl3_1.Rows.Count - 1; l++)
                {
                    WeftRepQty += Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]);
                }


                // Weft wastage counts use TempEnds, the uplifted quantity, so under both settings
                // they equal the warp counts.
                int SSWeftWastageCalc = Convert.ToInt32((FabricConstructionDTOs[0].SSWastePercentage * TempEnds) / 100);
                int IkatWeftWastageCalc = Convert.ToInt32((FabricConstructionDTOs[0].IkatWastePercentage * TempEnds) / 100);
                int TwistWeftWastageCalc = Convert.ToInt32((FabricConstructionDTOs[0].TwistWastePercentage * TempEnds) / 100d);

                // WeftCalTbl has no SSIkatType or IsTwist column, so the grouping after it merges
                // rows by ColorId and CountId alone.
                DataTable Tbl3_11 = new DataTable("WeftCalTbl");

                Tbl3_11.Columns.Add("CountName", Type.GetType("System.String"));
                Tbl3_11.Columns.Add("Color", Type.GetType("System.String"));
                Tbl3_11.Columns.Add("CountId", Type.GetType("System.Int32"));
                Tbl3_11.Columns.Add("ColorId", Type.GetType("System.Int32"));
                Tbl3_11.Columns.Add("Ends", Type.GetType("System.Int32"));
                Tbl3_11.Columns.Add("YarnWt", Type.GetType("System.Double"));
                Tbl3_11.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                Tbl3_11.Columns.Add("NetYarnWt", Type.GetType("System.Double"));
                // INDIVIDUAL weft: per-unit weight = (Width + FringeWastePercentage) * Pick *
                // CmToInchConst / Lm / KgToLbConst / count * share, with the fringe added as a
                // plain number. For Width 50, fringe 2, Pick 40, count 30 and share 0.5: 2080 *
                // 0.0000197 = 0.04098, halved to 0.02049. With TempEnds 1050 and no wastage,
                // YarnWt is about 21.5.
                if (YarnCalculationType == "INDIVIDUAL")
                {
                    for (int l = 0; l <= Tbl3_1.Rows.Count - 1; l++)
                    {
                        // Component rows (IsTwist 0) add twist wastage and twisted rows do not,
                        // matching the warp rule.
                        if (Convert.ToDouble(Tbl3_1.Rows[l]["IsTwist"]) == 0)
                        {
                            if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 1)
                            {
                                // Weft S/S weight adds into the same SSWarpCal as warp, so the
                                // returned S/S total covers both sides. Ikat weft likewise adds
                                // into IkatWarpCal.
                                SSWarpCal += ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + SSWeftWastageCalc + TwistWeftWastageCalc);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + SSWeftWastageCalc + TwistWeftWastageCalc), ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (1 + SSWeftWastageCalc + TwistWeftWastageCalc));
                            }
                            else if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 2)
                            {
                                IkatWarpCal += ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + IkatWeftWastageCalc + TwistWeftWastageCalc);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + IkatWeftWastageCalc + TwistWeftWastageCalc), ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (1 + IkatWeftWastageCalc + TwistWeftWastageCalc));
                            }
                            else
                            {
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + TwistWeftWastageCalc), ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (1 + TwistWeftWastageCalc));
                            }
                        }
                        else
                        {
                            if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 1)
                            {
                                SSWarpCal += ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + SSWeftWastageCalc);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + SSWeftWastageCalc), ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (1 + SSWeftWastageCalc));
                            }
                            else if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 2)
                            {
                                IkatWarpCal += ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + IkatWeftWastageCalc);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (TempEnds + IkatWeftWastageCalc), ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * (1 + IkatWeftWastageCalc));
                            }
                            else
                            {
                                // No wastage on this path: YarnWt scales by TempEnds, and
                                // YarnWtPerMtr is the bare per-unit value.
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty) * TempEnds, ((FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage) * FabricConstructionDTOs[0].Pick) * (CmToInchConst / Lm / KgToLbConst / Convert.ToDouble(Tbl3_1.Rows[l]["Count"])) * (Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]) / WeftRepQty));
                            }
                        }
                    }
                }
                else if (YarnCalculationType == "OVERALL")
                {
                    // OVERALL weft: YarnWt = Pick * (Width + fringe) / Kg * (TempEnds + wastage) /
                    // 100 / count * Na / WeftRepQty * Ends. For Pick 40, Width 50, fringe 2,
                    // TempEnds 1050, count 30, Ends 20 and WeftRepQty 40: 2080 / 70 * 1050 =
                    // 31200, / 100 = 312, / 30 = 10.4, * 4.5 = 46.8, / 40 = 1.17, * 20 = 23.4.
                    // YarnWtPerMtr puts 1 in place of 1050 and gives 0.0223.
                    for (int l = 0; l <= Tbl3_1.Rows.Count - 1; l++)
                    {
                        // IsTwist again decides whether twist wastage joins the S/S or Ikat
                        // wastage.
                        if (Convert.ToDouble(Tbl3_1.Rows[l]["IsTwist"]) == 0)
                        {
                            if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 1)
                            {
                                SSWarpCal += (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + SSWeftWastageCalc + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + SSWeftWastageCalc + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]), (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (1 + SSWeftWastageCalc + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]));
                            }
                            else if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 2)
                            {
                                IkatWarpCal += (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + IkatWeftWastageCalc + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + IkatWeftWastageCalc + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]), (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (1 + IkatWeftWastageCalc + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]));
                            }
                            else
                            {
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]), (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (1 + TwistWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]));
                            }
                        }
                        else
                        {
                            if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 1)
                            {
                                SSWarpCal += (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + SSWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + SSWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]), (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (1 + SSWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]));
                            }
                            else if ((Convert.ToDouble(Tbl3_1.Rows[l]["SSIkatType"])) == 2)
                            {
                                IkatWarpCal += (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + IkatWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]);
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (TempEnds + IkatWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]), (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * (1 + IkatWeftWastageCalc) / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]));
                            }
                            else
                            {
                                // No wastage here: YarnWt uses TempEnds alone, and YarnWtPerMtr
                                // drops the quantity factor.
                                Tbl3_11.Rows.Add(Tbl3_1.Rows[l]["CountName"], Tbl3_1.Rows[l]["Color"], Tbl3_1.Rows[l]["CountId"], Tbl3_1.Rows[l]["ColorId"], Tbl3_1.Rows[l]["Ends"], (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg * TempEnds / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]), (FabricConstructionDTOs[0].Pick * (FabricConstructionDTOs[0].Width + FabricConstructionDTOs[0].FringeWastePercentage)) / Kg / 100 / Convert.ToDouble(Tbl3_1.Rows[l]["Count"]) * Na / WeftRepQty * Convert.ToDouble(Tbl3_1.Rows[l]["Ends"]));
                            }
                        }
                    }
                }

                ds2.Tables.Add(Tbl3_11);
                DataTable Tbl4_1 = new DataTable("WeftFinalTable");

                Tbl4_1.Columns.Add("CountName", Type.GetType("System.String"));
                Tbl4_1.Columns.Add("Color", Type.GetType("System.String"));
                Tbl4_1.Columns.Add("CountId", Type.GetType("System.Int32"));
                Tbl4_1.Columns.Add("ColorId", Type.GetType("System.Int32"));
                Tbl4_1.Columns.Add("Ends", Type.GetType("System.Int32"));
                Tbl4_1.Columns.Add("YarnWt", Type.GetType("System.Double"));
                Tbl4_1.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                Tbl4_1.Columns.Add("NetYarnWt", Type.GetType("System.Double"));
                InnerRepetitiveSum = 0;
                // Weft weights are grouped by ColorId and CountId with the same three accumulators
                // as on the warp side, so NetYarnWt again equals YarnWt.
                for (int l = 0; l <= Tbl3_11.Rows.Count - 1; l++)
                {
                    DataRow[] rows = Tbl4_1.Select("ColorId='" + Tbl3_11.Rows[l]["ColorId"] + "' and CountId='" + Tbl3_11.Rows[l]["CountId"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow[] Rows1 = Tbl3_11.Select("ColorId='" + Tbl3_11.Rows[l]["ColorId"] + "' and CountId='" + Tbl3_11.Rows[l]["CountId"] + "'");
                        double TotalYarnWt = 0;
                        double TotalYarnWt1 = 0;
                        double TotalYarnWt2 = 0;
                        for (int k = 0; k <= Rows1.Length - 1; k++)
                        {
                            InnerRepetitiveSum += Convert.ToDouble(Rows1[k]["Ends"]);
                            TotalYarnWt1 += Convert.ToDouble(Rows1[k]["YarnWt"]);
                            TotalYarnWt2 += Convert.ToDouble(Rows1[k]["YarnWtPerMtr"]);
                            // Under INDIVIDUAL the weft group weight uses WarpingMeter × the summed
                            // per-unit weight in the same way, not SizingMeter.
                            TotalYarnWt = YarnCalculationType == "INDIVIDUAL" ? WarpingMeter * TotalYarnWt2 : TotalYarnWt1;
                            TotalYarnWt1 = TotalYarnWt;
                        }
                        Tbl4_1.Rows.Add(Tbl3_11.Rows[l]["CountName"], Tbl3_11.Rows[l]["Color"], Tbl3_11.Rows[l]["CountId"], Tbl3_11.Rows[l]["ColorId"], InnerRepetitiveSum, TotalYarnWt, TotalYarnWt2, TotalYarnWt1);
                        InnerRepetitiveSum = 0;
                    }
                }
                // WeftFinalTable is read back from ds2 by name for the merge and for the
                // ConstructionType 1 entries.
                ds2.Tables.Add(Tbl4_1);

                DataTable ColCntWarpEnds = new DataTable("FinalWarpActualColorCountwiseEnds");
                ColCntWarpEnds.Columns.Add("CountName", Type.GetType("System.String"));
                ColCntWarpEnds.Columns.Add("Color", Type.GetType("System.String"));
                ColCntWarpEnds.Columns.Add("CountId", Type.GetType("System.Int32"));
                ColCntWarpEnds.Columns.Add("ColorId", Type.GetType("System.Int32"));
                ColCntWarpEnds.Columns.Add("Ends", Type.GetType("System.Int32"));
                InnerRepetitiveSum = 0;
                // Sums the unexpanded design Ends per ColorId and CountId, in first-appearance
                // order. A row with Ends 10 and InnerRepeat 3 contributes 10 here, though the
                // expanded table holds 30. TotalEnds top-up rows are not counted either.
                for (int l = 0; l <= ColCntCalWarp.Rows.Count - 1; l++)
                {
                    // A pair already in ColCntWarpEnds is skipped; otherwise every design row with
                    // that pair is summed.
                    DataRow[] rows = ColCntWarpEnds.Select("ColorId='" + ColCntCalWarp.Rows[l]["ColorId"] + "' and CountId='" + ColCntCalWarp.Rows[l]["CountId"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow[] Rows1 = ColCntCalWarp.Select("ColorId='" + ColCntCalWarp.Rows[l]["ColorId"] + "' and CountId='" + ColCntCalWarp.Rows[l]["CountId"] + "'");
                        for (int k = 0; k <= Rows1.Length - 1; k++)
                        {
                            InnerRepetitiveSum += Convert.ToDouble(Rows1[k]["Ends"]);
                        }
                        ColCntWarpEnds.Rows.Add(ColCntCalWarp.Rows[l]["CountName"], ColCntCalWarp.Rows[l]["Color"], ColCntCalWarp.Rows[l]["CountId"], ColCntCalWarp.Rows[l]["ColorId"], InnerRepetitiveSum);
                        InnerRepetitiveSum = 0;
                    }
                }
                // Read back by name for the ConstructionType 3 entries.
                ds1.Tables.Add(ColCntWarpEnds);

                DataTable ColCntWeftEnds = new DataTable("FinalWeftActualColorCountwiseEnds");
                ColCntWeftEnds.Columns.Add("CountName", Type.GetType("System.String"));
                ColCntWeftEnds.Columns.Add("Color", Type.GetType("System.String"));
                ColCntWeftEnds.Columns.Add("CountId", Type.GetType("System.Int32"));
                ColCntWeftEnds.Columns.Add("ColorId", Type.GetType("System.Int32"));
                ColCntWeftEnds.Columns.Add("Ends", Type.GetType("System.Int32"));
                InnerRepetitiveSum = 0;
                // Same unexpanded sum for weft rows, read back for ConstructionType 4.
                for (int l = 0; l <= ColCntCalWeft.Rows.Count - 1; l++)
                {
                    DataRow[] rows = ColCntWeftEnds.Select("ColorId='" + ColCntCalWeft.Rows[l]["ColorId"] + "' and CountId='" + ColCntCalWeft.Rows[l]["CountId"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow[] Rows1 = ColCntCalWeft.Select("ColorId='" + ColCntCalWeft.Rows[l]["ColorId"] + "' and CountId='" + ColCntCalWeft.Rows[l]["CountId"] + "'");
                        for (int k = 0; k <= Rows1.Length - 1; k++)
                        {
                            InnerRepetitiveSum += Convert.ToDouble(Rows1[k]["Ends"]);
                        }
                        ColCntWeftEnds.Rows.Add(ColCntCalWeft.Rows[l]["CountName"], ColCntCalWeft.Rows[l]["Color"], ColCntCalWeft.Rows[l]["CountId"], ColCntCalWeft.Rows[l]["ColorId"], InnerRepetitiveSum);
                        InnerRepetitiveSum = 0;
                    }
                }
                ds2.Tables.Add(ColCntWeftEnds);

                DataTable TblFinalTmp = new("TmpTblForCoutColorWt");
                TblFinalTmp.Columns.Add("CountName", Type.GetType("System.String"));
                TblFinalTmp.Columns.Add("Color", Type.GetType("System.String"));
                TblFinalTmp.Columns.Add("CountId", Type.GetType("System.Int32"));
                TblFinalTmp.Columns.Add("ColorId", Type.GetType("System.Int32"));
                TblFinalTmp.Columns.Add("YarnWt", Type.GetType("System.Double"));
                TblFinalTmp.Columns.Add("YarnWtPerMtr", Type.GetType("System.Double"));
                TblFinalTmp.Columns.Add("NetYarnWt", Type.GetType("System.Double"));

                // Warp and weft final rows are stacked into one table so that a yarn used on both
                // sides can be merged. Names are turned into strings, and other values are copied
                // as they are.
                for (int j = 0; j <= ds1.Tables["WarpFinalTable"].Rows.Count - 1; j++)
                {
                    TblFinalTmp.Rows.Add(ds1.Tables["WarpFinalTable"].Rows[j]["CountName"].ToString(), ds1.Tables["WarpFinalTable"].Rows[j]["Color"].ToString(),
                        ds1.Tables["WarpFinalTable"].Rows[j]["CountId"], ds1.Tables["WarpFinalTable"].Rows[j]["ColorId"],
                        ds1.Tables["WarpFinalTable"].Rows[j]["YarnWt"], ds1.Tables["WarpFinalTable"].Rows[j]["YarnWtPerMtr"], ds1.Tables["WarpFinalTable"].Rows[j]["NetYarnWt"]);
                }

                for (int j = 0; j <= ds2.Tables["WeftFinalTable"].Rows.Count - 1; j++)
                {
                    TblFinalTmp.Rows.Add(ds2.Tables["WeftFinalTable"].Rows[j]["CountName"].ToString(), ds2.Tables["WeftFinalTable"].Rows[j]["Color"].ToString(),
                        ds2.Tables["WeftFinalTable"].Rows[j]["CountId"], ds2.Tables["WeftFinalTable"].Rows[j]["ColorId"],
                        ds2.Tables["WeftFinalTable"].Rows[j]["YarnWt"], ds2.Tables["WeftFinalTable"].Rows[j]["YarnWtPerMtr"], ds2.Tables["WeftFinalTable"].Rows[j]["NetYarnWt"]);
                }

                // Merges per ColorId and CountId across warp and weft, keeping first-appearance
                // order with warp yarns first. A yarn present on one side only passes through,
                // still with the dyeing uplift on YarnWt.
                for (int l = 0; l <= TblFinalTmp.Rows.Count - 1; l++)
                {
                    DataRow[] rows = ColCntYarnWeight.Select("ColorId='" + TblFinalTmp.Rows[l]["ColorId"] + "' and CountId='" + TblFinalTmp.Rows[l]["CountId"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow[] Rows1 = TblFinalTmp.Select("ColorId='" + TblFinalTmp.Rows[l]["ColorId"] + "' and CountId='" + TblFinalTmp.Rows[l]["CountId"] + "'");
                        double TotalYarnWt = 0;
                        double TotalYarnWt1 = 0;
                        double TotalYarnWt2 = 0;
                        for (int k = 0; k <= Rows1.Length - 1; k++)
                        {
                            TotalYarnWt1 += Convert.ToDouble(Rows1[k]["YarnWt"]);
                            // Dyeing waste is applied to the combined warp and weft weight. YarnWt
                            // gets the dyeing uplift, while NetYarnWt keeps the plain sum. For
                            // example, 45.16 + 23.05 = 68.21, and 5% dyeing gives 71.62.
                            TotalYarnWt = TotalYarnWt1 + TotalYarnWt1 * (FabricConstructionDTOs[0].DyeingWastePerCentage / 100d);
                            TotalYarnWt2 += Convert.ToDouble(Rows1[k]["YarnWtPerMtr"]);
                        }
                        ColCntYarnWeight.Rows.Add(TblFinalTmp.Rows[l]["CountName"], TblFinalTmp.Rows[l]["Color"], TblFinalTmp.Rows[l]["CountId"],
                           TblFinalTmp.Rows[l]["ColorId"], TotalYarnWt, TotalYarnWt2, TotalYarnWt1);

                    }
                }

                // The output list is built in a fixed order: warp final rows, weft final rows, one
                // totals entry, warp unexpanded ends, weft unexpanded ends, then merged weights.
                // They are tagged ConstructionType 0 to 5 in that order.
                List<FabricConstructionCalculationDTO> fabricConstructionCalculationDTOs = new();
                FabricConstructionCalculationDTO fabricConstructionCalculationDTO = new();
                // Warp final rows become ConstructionType 0 entries in their grouped order.
                for (int j = 0; j <= ds1.Tables["WarpFinalTable"].Rows.Count - 1; j++)
                {
                    // A new DTO is created per row; reusing one instance would add the same object
                    // repeatedly and leave every entry with the last row's values.
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = ds1.Tables["WarpFinalTable"].Rows[j]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = ds1.Tables["WarpFinalTable"].Rows[j]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(ds1.Tables["WarpFinalTable"].Rows[j]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(ds1.Tables["WarpFinalTable"].Rows[j]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(ds1.Tables["WarpFinalTable"].Rows[j]["Ends"]);
                    double yarnWt = Convert.ToDouble(ds1.Tables["WarpFinalTable"].Rows[j]["YarnWt"]);
                    // Rounding is done by formatting and parsing back. YarnWt and NetYarnWt keep
                    // three decimals, so 63.30424 becomes 63.304, and WeightPerMeter keeps six.
                    // Format and parse both use the current culture, so the text parses back.
                    fabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(string.Format("{0:0.000}", yarnWt));
                    double yarnWtPerMtr = Convert.ToDouble(ds1.Tables["WarpFinalTable"].Rows[j]["YarnWtPerMtr"]);
                    fabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(string.Format("{0:0.000000}", yarnWtPerMtr));
                    fabricConstructionCalculationDTO.ConstructionType = 0;
                    double netyarnWt = Convert.ToDouble(ds1.Tables["WarpFinalTable"].Rows[j]["NetYarnWt"]);
                    fabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(string.Format("{0:0.000}", netyarnWt));
                    fabricConstructionCalculationDTOs.Add(fabricConstructionCalculationDTO);
                }
                for (int j = 0; j <= ds2.Tables["WeftFinalTable"].Rows.Count - 1; j++)
                {
                    // Weft weights are built the same way and tagged ConstructionType 1.
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = ds2.Tables["WeftFinalTable"].Rows[j]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = ds2.Tables["WeftFinalTable"].Rows[j]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(ds2.Tables["WeftFinalTable"].Rows[j]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(ds2.Tables["WeftFinalTable"].Rows[j]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(ds2.Tables["WeftFinalTable"].Rows[j]["Ends"]);
                    double yarnWt = Convert.ToDouble(ds2.Tables["WeftFinalTable"].Rows[j]["YarnWt"]);
                    fabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(string.Format("{0:0.000}", yarnWt));
                    double yarnWtPerMtr = Convert.ToDouble(ds2.Tables["WeftFinalTable"].Rows[j]["YarnWtPerMtr"]);
                    fabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(string.Format("{0:0.000000}", yarnWtPerMtr));
                    fabricConstructionCalculationDTO.ConstructionType = 1;
                    double netyarnWt = Convert.ToDouble(ds2.Tables["WeftFinalTable"].Rows[j]["NetYarnWt"]);
                    fabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(string.Format("{0:0.000}", netyarnWt));
                    fabricConstructionCalculationDTOs.Add(fabricConstructionCalculationDTO);
                }
                fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                // The totals entry reuses the waste-percentage fields to carry the accumulated S/S
                // and Ikat weights rather than percentages. It is added even when both are 0.
                fabricConstructionCalculationDTO.SSWastePercentage = SSWarpCal;
                fabricConstructionCalculationDTO.IkatWastePercentage = IkatWarpCal;
                fabricConstructionCalculationDTO.ConstructionType = 2;
                fabricConstructionCalculationDTOs.Add(fabricConstructionCalculationDTO);

                for (int j = 0; j <= ds1.Tables["FinalWarpActualColorCountwiseEnds"].Rows.Count - 1; j++)
                {
                    // Type 3 entries carry unexpanded warp ends per yarn and no weights.
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = ds1.Tables["FinalWarpActualColorCountwiseEnds"].Rows[j]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = ds1.Tables["FinalWarpActualColorCountwiseEnds"].Rows[j]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(ds1.Tables["FinalWarpActualColorCountwiseEnds"].Rows[j]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(ds1.Tables["FinalWarpActualColorCountwiseEnds"].Rows[j]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(ds1.Tables["FinalWarpActualColorCountwiseEnds"].Rows[j]["Ends"]);
                    fabricConstructionCalculationDTO.ConstructionType = 3;
                    fabricConstructionCalculationDTOs.Add(fabricConstructionCalculationDTO);
                }
                for (int j = 0; j <= ds2.Tables["FinalWeftActualColorCountwiseEnds"].Rows.Count - 1; j++)
                {
                    // Type 4 entries do the same for weft.
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = ds2.Tables["FinalWeftActualColorCountwiseEnds"].Rows[j]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = ds2.Tables["FinalWeftActualColorCountwiseEnds"].Rows[j]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(ds2.Tables["FinalWeftActualColorCountwiseEnds"].Rows[j]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(ds2.Tables["FinalWeftActualColorCountwiseEnds"].Rows[j]["ColorId"]);
                    fabricConstructionCalculationDTO.Ends = Convert.ToInt32(ds2.Tables["FinalWeftActualColorCountwiseEnds"].Rows[j]["Ends"]);
                    fabricConstructionCalculationDTO.ConstructionType = 4;
                    fabricConstructionCalculationDTOs.Add(fabricConstructionCalculationDTO);
                }

                for (int j = 0; j <= ColCntYarnWeight.Rows.Count - 1; j++)
                {
                    // Merged weights are copied unrounded, unlike the type 0 and 1 entries.
                    fabricConstructionCalculationDTO = new FabricConstructionCalculationDTO();
                    fabricConstructionCalculationDTO.CountName = ColCntYarnWeight.Rows[j]["CountName"].ToString();
                    fabricConstructionCalculationDTO.ColorName = ColCntYarnWeight.Rows[j]["Color"].ToString();
                    fabricConstructionCalculationDTO.CountId = Convert.ToInt32(ColCntYarnWeight.Rows[j]["CountId"]);
                    fabricConstructionCalculationDTO.ColorId = Convert.ToInt32(ColCntYarnWeight.Rows[j]["ColorId"]);
                    fabricConstructionCalculationDTO.YarnWt = Convert.ToDouble(ColCntYarnWeight.Rows[j]["YarnWt"]);
                    fabricConstructionCalculationDTO.WeightPerMeter = Convert.ToDouble(ColCntYarnWeight.Rows[j]["YarnWtPerMtr"]);
                    fabricConstructionCalculationDTO.NetYarnWt = Convert.ToDouble(ColCntYarnWeight.Rows[j]["NetYarnWt"]);
                    fabricConstructionCalculationDTO.ConstructionType = 5;
                    fabricConstructionCalculationDTOs.Add(fabricConstructionCalculationDTO);
                }

                // 22/02/2021 Included Warping Meter and Sizing Meter
                if (fabricConstructionCalculationDTOs.Count != 0)
                {
                    // The totals entry is always added, so the list is never empty here. The
                    // meters go on whichever entry comes first, a warp row if any exists, and they
                    // are 0 under OVERALL.
                    fabricConstructionCalculationDTOs[0].WarpingMeters = WarpingMeter;
                    fabricConstructionCalculationDTOs[0].SizingMeters = SizingMeter;
                }
                // Only the DTO list is serialized; the DataSets and their tables are discarded.
                return commonFunctionFrameDAL.SerializeJson(fabricConstructionCalculationDTOs);
            }
            // 24/02/2021 Added For Exception
            catch (Exception ex)
            {
                // Any failure, including the index error from an empty input list, propagates to
                // the caller from here.
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                dbLevelSettingDAL = null;
            }
        }
    }
}
