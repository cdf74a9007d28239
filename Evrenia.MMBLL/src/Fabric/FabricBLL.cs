/*
 * Saves a fabric together with a matching item record, deletes both by their shared id, and reads
 * fabric pick lists and construction data. Save converts the incoming DTO to entities and numbers
 * the fabric and every child row from one block obtained from GetNumber. It checks that the repeat
 * open and close markers on construction rows pair up, then derives per-row calculated ends plus
 * warp, weft, repeat and balance totals. It builds the item with the fabric's id and version and
 * writes both through one GenericNhibernateLazyLoadingFrameDAL instance, which is committed once
 * or rolled back when a step throws. The read methods call FabricDAL and either serialize its rows
 * to JSON or hand them to GetFabricConstructionCalulation.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using TalraVia.CustomCode.Fabric;
using TalraVia.Poco;
using TalraVia.DTO.Fabric;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.DBLevelSetting;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.DTO;

namespace Evrenia.MMBLL.Fabric
{
    public partial class FabricBLL : IFabricBLL
    {
        /// <summary>
        /// Returns the fabric id: a new id on insert, the unchanged id on edit. The caller's
        /// FabricDTO is changed in place, since its child rows receive FabricId and fresh row ids
        /// and its FabricId is set after commit. A null child array throws NullReferenceException
        /// inside the try, which triggers Rollback and a rethrow.
        /// </summary>
        public int Save(FabricDTO FabricDTO, LoginDTO LoginDTO)
        {
            // Declared null before the try so the catch block can tell whether the DAL was
            // created, and only then call Rollback.
            IGenericLazyLoadingFrameDAL GenericNHibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFabricDAL FabricDAL = new FabricDAL();
            IDBLevelSettingDAL DBLevelSettingDAL = new DBLevelSettingDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                int AutoNumber = 1;   /* Minimum 1 number Considered*/
                GenericNHibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.Fabric Fabric = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Fabric>(FabricDTO);


                // The converted child lists are replaced with empty ones because every child row
                // is rebuilt below from the DTO arrays after its ids are set; anything the
                // conversion placed in these lists is dropped.
                Fabric.FabricDetailArray = new List<FabricDetail>();
                Fabric.FabricConstructionArray = new List<FabricConstruction>();
                Fabric.FabricProcessArray = new List<FabricProcess>();

                // Captures the incoming id before it can be overwritten at the next steps; 0
                // selects the insert branch near the end, any other value selects the edit branch.
                int Mode = Fabric.Id;

                // Example: 2 details, 3 constructions and 1 process row give 1 + 2 + 3 + 1 = 7
                // numbers, one for the fabric and one for each child row.
                AutoNumber = AutoNumber + FabricDTO.FabricDetailArray.Count;
                AutoNumber = AutoNumber + FabricDTO.FabricConstructionArray.Count;
                AutoNumber = AutoNumber + FabricDTO.FabricProcessArray.Count;

                // The block is requested on every save, including edits, because child rows always
                // receive new ids; on an edit the first number of the block is simply not given to
                // the fabric.
                AutoNumberDTO GetMasterId = GenericNHibernateLazyLoadingFrameDAL.GetNumber(AutoNumber, "ITEM", LoginDTO);
                // Only a new fabric takes the first number of the block; an existing fabric keeps
                // its id, so the item saved later under the same id stays linked to it.
                if (Fabric.Id == 0)
                {
                    Fabric.Id = GetMasterId.StartNumber;
                }

                // The returned object replaces Fabric, so all later changes are made on what
                // StandardFieldAssiging returns rather than on the converted instance.
                Fabric = GenericNHibernateLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.Fabric>("FABRIC", Fabric, LoginDTO, true);



                /*Fabric Detail */
                int GetCount = 0;
                // Reused as a counter of rows handled by the previous loop; after each loop it
                // equals that loop's row count, or 0 when the array is empty, and it is added to
                // GetCount.
                int FabricDetailId = 0;
                for (int iFabricDetail = 0; iFabricDetail < FabricDTO.FabricDetailArray.Count; iFabricDetail++)
                {

                    // Setting FabricId on the DTO before conversion makes each converted child
                    // carry the parent id, which on insert is the id just taken from the block.
                    FabricDTO.FabricDetailArray[iFabricDetail].FabricId = Fabric.Id;
                    // Detail ids follow the fabric's number. With StartNumber 500 and two details
                    // they get 501 and 502, while a new fabric itself is 500.
                    FabricDTO.FabricDetailArray[iFabricDetail].FabricDetailId = GetMasterId.StartNumber + GetCount + iFabricDetail + 1;


                    FabricDetail FabricDetailPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<FabricDetail>(FabricDTO.FabricDetailArray[iFabricDetail]);
                    Fabric.FabricDetailArray.Add(FabricDetailPoco);
                    FabricDetailId = iFabricDetail + 1;
                }
                // GetCount now skips past the detail ids. Continuing the example, GetCount becomes
                // 2, so the first construction id is 500 + 2 + 0 + 1 = 503.
                GetCount = GetCount + FabricDetailId;
                FabricDetailId = 0;
                for (int iFabricConstruction = 0; iFabricConstruction < FabricDTO.FabricConstructionArray.Count; iFabricConstruction++)
                {
                    FabricDTO.FabricConstructionArray[iFabricConstruction].FabricId = Fabric.Id;
                    // With three construction rows the ids are 503, 504 and 505.
                    FabricDTO.FabricConstructionArray[iFabricConstruction].FabricConstructionId = GetMasterId.StartNumber + GetCount + iFabricConstruction + 1;
                    FabricConstruction FabricConstructionPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<FabricConstruction>(FabricDTO.FabricConstructionArray[iFabricConstruction]);

                    Fabric.FabricConstructionArray.Add(FabricConstructionPoco);

                    FabricDetailId = iFabricConstruction + 1;
                }

                // GetCount becomes 2 + 3 = 5, so the single process row gets 506, the last of the
                // 7 reserved numbers; the running offset keeps every child id inside the block and
                // distinct from the others.
                GetCount = GetCount + FabricDetailId;

                for (int iFabricProcess = 0; iFabricProcess < FabricDTO.FabricProcessArray.Count; iFabricProcess++)
                {
                    FabricDTO.FabricProcessArray[iFabricProcess].FabricId = Fabric.Id;
                    FabricDTO.FabricProcessArray[iFabricProcess].FabricProcessId = GetMasterId.StartNumber + GetCount + iFabricProcess + 1;
                    FabricProcess FabricProcessPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<FabricProcess>(FabricDTO.FabricProcessArray[iFabricProcess]);
                    Fabric.FabricProcessArray.Add(FabricProcessPoco);
                }

                // First pass over construction rows. A mark of 1 opens a group and a mark of 2
                // closes it, separately for OuterRepeatMark and InnerRepeatMark. The flags track
                // which group is open, and iInnerRepeat and iOuterRepeat hold the repeat count
                // read from the closing row, applied to every row until that group closes. Opening
                // a group that is already open, or closing one that is not open, throws UNIB0069.
                bool bInnerRepeatFlag = false;
                bool bOuterRepeatFlag = false;
                int iInnerRepeat = 0, iOuterRepeat = 0;

                for (int iFabricConstruction = 0; iFabricConstruction < Fabric.FabricConstructionArray.Count; iFabricConstruction++)
                {
                    if (Fabric.FabricConstructionArray[iFabricConstruction].OuterRepeatMark == 1)
                    {
                        if (bOuterRepeatFlag)
                        {
                            throw new Exception(ExceptionMessages.UNIB0069);
                        }
                        bOuterRepeatFlag = true;
                        // Scans forward, starting at this row, for the first row with
                        // OuterRepeatMark 2 and takes its OuterRepeat as the group's count. If no
                        // closing row exists the count keeps its previous value and the outer flag
                        // stays set, so the check after the loop throws.
                        for (int iConstructionCalc = iFabricConstruction; iConstructionCalc < Fabric.FabricConstructionArray.Count; iConstructionCalc++)
                        {
                            if (Fabric.FabricConstructionArray[iConstructionCalc].OuterRepeatMark == 2)
                            {
                                iOuterRepeat = Fabric.FabricConstructionArray[iConstructionCalc].OuterRepeat;
                                break;
                            }
                        }

                        // The inner mark is checked on the same row, so one row can open the outer
                        // group and also open or close the inner group.
                        if (Fabric.FabricConstructionArray[iFabricConstruction].InnerRepeatMark == 1)
                        {
                            if (bInnerRepeatFlag)
                            {
                                throw new Exception(ExceptionMessages.UNIB0069);
                            }

                            bInnerRepeatFlag = true;
                            // Same forward scan for the inner group, taking InnerRepeat from the
                            // first row with InnerRepeatMark 2.
                            for (int iConstructionCalc = iFabricConstruction; iConstructionCalc < Fabric.FabricConstructionArray.Count; iConstructionCalc++)
                            {
                                if (Fabric.FabricConstructionArray[iConstructionCalc].InnerRepeatMark == 2)
                                {
                                    iInnerRepeat = Fabric.FabricConstructionArray[iConstructionCalc].InnerRepeat;
                                    break;
                                }
                            }

                            // Inner ends multiply by the inner count, outer ends by the inner
                            // count (read as 1 when 0) times the outer count, and total ends by
                            // both counts with 0 read as 1. Example: Ends 4, inner 3, outer 2 give
                            // 12, 24 and 24; a row outside any group gives 0, 0 and 4.
                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);

                        }
                        else if (Fabric.FabricConstructionArray[iFabricConstruction].InnerRepeatMark == 2)
                        {

                            // An inner close without an open inner group is rejected.
                            if (!bInnerRepeatFlag)
                            {
                                throw new Exception(ExceptionMessages.UNIB0069);
                            }
                            // The closing row is still multiplied by the current inner count,
                            // which is reset to 0 only afterwards, so the rows that follow are no
                            // longer multiplied by it.
                            bInnerRepeatFlag = false;
                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);
                            iInnerRepeat = 0;

                        }
                        else
                        {

                            // A row with no inner mark uses whatever counts are active from
                            // enclosing groups.
                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);
                        }

                    }
                    else if (Fabric.FabricConstructionArray[iFabricConstruction].OuterRepeatMark == 2)
                    {
                        // A closing outer mark without an open outer group is rejected.
                        if (!bOuterRepeatFlag)
                        {
                            throw new Exception(ExceptionMessages.UNIB0069);
                        }
                        bOuterRepeatFlag = false;
                        // The closing outer row handles its own inner mark with the same rules,
                        // and its ends still use the outer count, because iOuterRepeat is cleared
                        // only at the end of this branch.
                        if (Fabric.FabricConstructionArray[iFabricConstruction].InnerRepeatMark == 1)
                        {
                            if (bInnerRepeatFlag)
                            {
                                throw new Exception(ExceptionMessages.UNIB0069);
                            }

                            bInnerRepeatFlag = true;
                            for (int iConstructionCalc = iFabricConstruction; iConstructionCalc < Fabric.FabricConstructionArray.Count; iConstructionCalc++)
                            {
                                if (Fabric.FabricConstructionArray[iConstructionCalc].InnerRepeatMark == 2)
                                {
                                    iInnerRepeat = Fabric.FabricConstructionArray[iConstructionCalc].InnerRepeat;
                                    break;
                                }
                            }

                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);

                        }
                        else if (Fabric.FabricConstructionArray[iFabricConstruction].InnerRepeatMark == 2)
                        {

                            if (!bInnerRepeatFlag)
                            {
                                throw new Exception(ExceptionMessages.UNIB0069);
                            }
                            bInnerRepeatFlag = false;
                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);
                            iInnerRepeat = 0;

                        }
                        else
                        {

                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);
                        }
                        // Cleared after the closing row's ends are computed, so rows after the
                        // outer group are no longer multiplied by its count.
                        iOuterRepeat = 0;

                    }
                    else
                    {
                        // A row with no outer mark applies only the inner group rules; the outer
                        // count in its formulas is that of an enclosing outer group, or 0.
                        if (Fabric.FabricConstructionArray[iFabricConstruction].InnerRepeatMark == 1)
                        {
                            if (bInnerRepeatFlag)
                            {
                                throw new Exception(ExceptionMessages.UNIB0069);
                            }

                            bInnerRepeatFlag = true;
                            for (int iConstructionCalc = iFabricConstruction; iConstructionCalc < Fabric.FabricConstructionArray.Count; iConstructionCalc++)
                            {
                                if (Fabric.FabricConstructionArray[iConstructionCalc].InnerRepeatMark == 2)
                                {
                                    iInnerRepeat = Fabric.FabricConstructionArray[iConstructionCalc].InnerRepeat;
                                    break;
                                }
                            }

                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);

                        }
                        else if (Fabric.FabricConstructionArray[iFabricConstruction].InnerRepeatMark == 2)
                        {

                            if (!bInnerRepeatFlag)
                            {
                                throw new Exception(ExceptionMessages.UNIB0069);
                            }
                            bInnerRepeatFlag = false;
                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);
                            iInnerRepeat = 0;

                        }
                        else
                        {
                            Fabric.FabricConstructionArray[iFabricConstruction].InnerCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * iInnerRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].OuterCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * iOuterRepeat;
                            Fabric.FabricConstructionArray[iFabricConstruction].TotalCalculatedEnds = Fabric.FabricConstructionArray[iFabricConstruction].Ends * (iInnerRepeat == 0 ? 1 : iInnerRepeat) * (iOuterRepeat == 0 ? 1 : iOuterRepeat);
                        }


                    }

                }
                // A group still open after the last row, or a count left non-zero, means the
                // markers did not pair up, and the save fails with UNIB0069. Example: a row opens
                // the inner group and no later row has InnerRepeatMark 2.
                if (iInnerRepeat != 0 || iOuterRepeat != 0 || bInnerRepeatFlag || bOuterRepeatFlag)
                {
                    throw new Exception(ExceptionMessages.UNIB0069);
                }
                // The second pass computes the length of one warp pattern from rows with
                // ConstructionType 0, expanding repeats. The counters are reset and reused with a
                // different meaning: iInnerRepeat and iOuterRepeat now accumulate the ends of the
                // open group, not repeat counts.
                int iWarpEnds = 0;
                int iWeftEnds = 0;
                int iTotalEnds = 0;
                int NoOfRepeat = 0;
                iInnerRepeat = 0;
                iOuterRepeat = 0;
                bInnerRepeatFlag = false;
                bOuterRepeatFlag = false;
                for (int iFabricCal = 0; iFabricCal < Fabric.FabricConstructionArray.Count; iFabricCal++)
                {
                    if (Fabric.FabricConstructionArray[iFabricCal].ConstructionType == 0)
                    {
                        // A positive OuterRepeat ends the outer group; the value is tested, not
                        // the mark. The row's ends are added, then (OuterRepeat - 1) extra copies
                        // of the group's accumulated ends. Example: row A with 2 ends opens the
                        // group and row B with 1 end has OuterRepeat 3, so the group holds 3 ends
                        // and iWarpEnds becomes 3 + 2 × 3 = 9.
                        if (Fabric.FabricConstructionArray[iFabricCal].OuterRepeat > 0)
                        {
                            // A positive InnerRepeat ends the inner group. (InnerRepeat - 1) extra
                            // copies of its accumulated ends are added both to the warp total and
                            // to the outer accumulation, so a later outer expansion includes the
                            // expanded inner group.
                            if (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat > 0)
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                // iInnerRepeat already includes this row's ends, so the closing
                                // row is part of the copied group.
                                iWarpEnds = iWarpEnds + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iOuterRepeat = iOuterRepeat + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iInnerRepeat = 0;
                                bInnerRepeatFlag = false;
                            }
                            else if (bInnerRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].InnerRepeatMark == 0)
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                            }
                            else
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = true;
                            }

                            // Adds the remaining copies of the whole outer group, then closes it.
                            iWarpEnds = iWarpEnds + (Fabric.FabricConstructionArray[iFabricCal].OuterRepeat - 1) * iOuterRepeat;

                            bOuterRepeatFlag = false;
                            iOuterRepeat = 0;
                        }
                        else if (bOuterRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].OuterRepeatMark == 0)
                        {
                            if (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat > 0)
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iWarpEnds = iWarpEnds + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iInnerRepeat = 0;
                                bInnerRepeatFlag = false;
                            }
                            else if (bInnerRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].InnerRepeatMark == 0)
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                            }
                            else
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = true;
                            }
                        }
                        else
                        {
                            if (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat > 0)
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = false;
                                iWarpEnds = iWarpEnds + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iOuterRepeat = iOuterRepeat + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iInnerRepeat = 0;
                            }
                            else if (bInnerRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].InnerRepeatMark == 0)
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                            }
                            else
                            {
                                iWarpEnds = iWarpEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = true;
                            }
                            bOuterRepeatFlag = true;
                        }
                    }

                }

                // Guards the division: with no type 0 rows, or only zero ends, NoOfRepeat and
                // BalanceEnds stay 0. Otherwise TotalEnds is split into whole pattern repeats and
                // a remainder; TotalEnds 100 with iWarpEnds 9 gives 11 repeats and 1 balance end.
                if (iWarpEnds > 0)
                {
                    NoOfRepeat = Convert.ToInt32(Math.Floor(Fabric.TotalEnds / Convert.ToDouble(iWarpEnds)));
                    iTotalEnds = Convert.ToInt32(Fabric.TotalEnds % Convert.ToDouble(iWarpEnds));
                }


                // Resets the shared state so that nothing left from the warp pass leaks into the
                // weft pass.
                iInnerRepeat = 0;
                iOuterRepeat = 0;
                bInnerRepeatFlag = false;
                bOuterRepeatFlag = false;
                // The weft pass follows the same rules for rows with ConstructionType 1. Its total
                // is only stored in WeftEnds, while repeats and balance come from the warp pass
                // alone.
                for (int iFabricCal = 0; iFabricCal < Fabric.FabricConstructionArray.Count; iFabricCal++)
                {
                    if (Fabric.FabricConstructionArray[iFabricCal].ConstructionType == 1)
                    {
                        if (Fabric.FabricConstructionArray[iFabricCal].OuterRepeat > 0)
                        {
                            if (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat > 0)
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iWeftEnds = iWeftEnds + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iOuterRepeat = iOuterRepeat + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iInnerRepeat = 0;
                                bInnerRepeatFlag = false;
                            }
                            else if (bInnerRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].InnerRepeatMark == 0)
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                            }
                            else
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = true;
                            }

                            // Mirrors the warp pass: adds the remaining copies of the outer weft
                            // group, then closes it.
                            iWeftEnds = iWeftEnds + (Fabric.FabricConstructionArray[iFabricCal].OuterRepeat - 1) * iOuterRepeat;

                            bOuterRepeatFlag = false;
                            iOuterRepeat = 0;
                        }
                        else if (bOuterRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].OuterRepeatMark == 0)
                        {
                            if (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat > 0)
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iWeftEnds = iWeftEnds + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iInnerRepeat = 0;
                                bInnerRepeatFlag = false;
                            }
                            else if (bInnerRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].InnerRepeatMark == 0)
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                            }
                            else
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = true;
                            }
                        }
                        else
                        {
                            if (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat > 0)
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = false;
                                iWeftEnds = iWeftEnds + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iOuterRepeat = iOuterRepeat + (Fabric.FabricConstructionArray[iFabricCal].InnerRepeat - 1) * iInnerRepeat;
                                iInnerRepeat = 0;
                            }
                            else if (bInnerRepeatFlag == false && Fabric.FabricConstructionArray[iFabricCal].InnerRepeatMark == 0)
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                            }
                            else
                            {
                                iWeftEnds = iWeftEnds + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iInnerRepeat += Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                iOuterRepeat = iOuterRepeat + Convert.ToInt32(Fabric.FabricConstructionArray[iFabricCal].Ends);
                                bInnerRepeatFlag = true;
                            }
                            bOuterRepeatFlag = true;
                        }
                    }


                }

                // The totals are placed on the fabric before it is written.
                Fabric.WarpEnds = iWarpEnds;
                Fabric.WeftEnds = iWeftEnds;
                Fabric.BalanceEnds = iTotalEnds;
                Fabric.NoOfRepeats = NoOfRepeat;

                // The item is derived from the fabric name. Code and short name keep at most its
                // first 15 characters, so a 20-character name is cut to 15, while name and
                // description keep it whole. A null name throws here and the save rolls back.
                ItemDTO itemDTO = new ItemDTO();
                itemDTO.ItemCode = Fabric.Name.Length > 15 ? Fabric.Name.Substring(0, 15) : Fabric.Name;
                itemDTO.ItemName = Fabric.Name;
                itemDTO.ItemDescription = Fabric.Name;
                itemDTO.VatCommodityId = -1;
                itemDTO.ItemShortName = Fabric.Name.Length > 15 ? Fabric.Name.Substring(0, 15) : Fabric.Name;
                itemDTO.ItemStatus = 1;

                TalraVia.Poco.Item ItemPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Item>(itemDTO);

                // Exactly one settings row is required; none or more than one throws
                // NotAcceptableException with UNIB0068. The FabricCodeDefineId of that row becomes
                // the item's code category.
                List<Evrenia.FrameworkDAL.DTO.DBLevelSetting.DBLevelSettingDTO> DBLevelSetting = DBLevelSettingDAL.GetYarnCalculationType(LoginDTO);


                if (DBLevelSetting.Count != 1)
                {
                    throw new NotAcceptableException(ExceptionMessages.UNIB0068);
                }
                ItemPoco.CodeCategoryId = DBLevelSetting[0].FabricCodeDefineId;


                // CodeCategoryId is set before this call and ShortName is copied from Code after
                // it, so ShortName matches whatever Code the call leaves on the item.
                ItemPoco = GenericNHibernateLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.Item>("ITEM", ItemPoco, LoginDTO, true);

                ItemPoco.ShortName = ItemPoco.Code;
                // The item shares the fabric's id and version, which is how Delete removes both
                // with one id.
                ItemPoco.Id = Fabric.Id;
                ItemPoco.Version = Fabric.Version;

                // These assignments write through the nested Category and MaterialAccount objects.
                // If either is null after the preceding steps, a NullReferenceException is thrown
                // and the save rolls back.
                ItemPoco.Category.Id = -1;
                ItemPoco.MaterialAccount.Id = -1;
                ItemPoco.ItemType = GenericNHibernateLazyLoadingFrameDAL.Get<Evrenia.FrameworkDAL.Poco.Gcm.Gcm>(-1799999988, LoginDTO);
                ItemPoco.IsProcessApplicable = 0;
                ItemPoco.IsStyleApplicable = 1;
                ItemPoco.IsColorApplicable = 1;
                ItemPoco.IsSizeApplicable = 1;
                ItemPoco.IsMakeApplicable = 1;
                ItemPoco.IsPricePointApplicable = 1;
                ItemPoco.IsGradeApplicable = 1;
                ItemPoco.IsSeasonApplicable = 1;
                ItemPoco.ConversionFactor = 1;
                ItemPoco.Status = 1;

                // Both log entries carry the fabric id. They are passed only in the insert branch,
                // because SaveOrUpdateGeneric takes no log.
                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save Fabric For Fabric Name>>" + FabricDTO.FabricName, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999874, -1, -1, Fabric.Id, -1, -1, LoginDTO);
                EventLogDTO EventLogDTO1 = FillFrameDLLEventLogDTO.FillEventLog("Save Item", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999631, -1, -1, Fabric.Id, -1, -1, LoginDTO);
                // A Mode of 0 means a new fabric, and the item is written before the fabric.
                if (Mode == 0)
                {
                    /* To Save Item*/
                    GenericNHibernateLazyLoadingFrameDAL.Save(ItemPoco, LoginDTO, EventLogDTO1);
                    /* To Save Fabric*/
                    GenericNHibernateLazyLoadingFrameDAL.Save(Fabric, LoginDTO, EventLogDTO);
                }
                else
                {
                    /* To Delete Fabric Detail,FabricConstruction and FabricProcess while editing Fabric*/
                    FabricDAL = new FabricDAL();
                    // The delete statement runs before the updates, so the rebuilt child rows with
                    // their new ids take the place of the stored ones. It goes through the same
                    // DAL instance that later commits or rolls back.
                    string strDelete = FabricDAL.DeleteFabricDetails(Fabric.Id);
                    GenericNHibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(strDelete, LoginDTO);

                    // As on insert, the item is written before the fabric.
                    GenericNHibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemPoco, LoginDTO);
                    /* To Save Fabric*/
                    GenericNHibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(Fabric, LoginDTO);
                }


                // Commit is called once, after all writes. SKUNumber and PostEventTrigger run
                // after it, so an exception from either still reaches the catch block, which then
                // calls Rollback after Commit has already run.
                GenericNHibernateLazyLoadingFrameDAL.Commit();


                // Writes the saved id back to the caller's DTO, so SKUNumber and PostEventTrigger
                // see the new id on insert.
                FabricDTO.FabricId = Fabric.Id;

                /*For SKU Number*/
                bool SKUNo = SKUNumber(FabricDTO, LoginDTO);


                // Runs after the commit and after SKUNumber, passing the DTO that now carries the
                // saved id.
                CommonFunctionFrameDAL.PostEventTrigger(FabricDTO, -1399999874, LoginDTO, -1, -1, -1);


                return Fabric.Id;

            }
            catch (Exception ExceptionalObject)
            {
                // If the DAL constructor itself threw, the reference is still null and Rollback is
                // not called.
                if (GenericNHibernateLazyLoadingFrameDAL != null)
                {
                    GenericNHibernateLazyLoadingFrameDAL.Rollback();
                }
                // Rethrows to the caller after the rollback.
                throw ExceptionalObject;
            }
            finally
            {
                // Runs on every exit path, including the normal return of the id.
                GenericNHibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                FabricDAL = null;
                DBLevelSettingDAL = null;
                FillFrameDLLEventLogDTO = null;

            }
        }
        /// <summary>
        /// Removes a fabric and its item by one id, which works because Save gives the item the
        /// fabric's id. The fabric is deleted first, then the item, followed by a single Commit.
        /// Returns true only when no exception occurs; otherwise it rolls back and rethrows.
        /// </summary>
        public bool Delete(int FabricId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNHibernateLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                GenericNHibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Both log entries use the same event code and the fabric id.
                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Delete Fabric", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999549, -1, -1, FabricId, -1, -1, LoginDTO);
                EventLogDTO EventLogDTO1 = FillFrameDLLEventLogDTO.FillEventLog("Delete Item", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999549, -1, -1, FabricId, -1, -1, LoginDTO);

                GenericNHibernateLazyLoadingFrameDAL.Delete<TalraVia.Poco.Fabric>(FabricId, LoginDTO, EventLogDTO);
                GenericNHibernateLazyLoadingFrameDAL.Delete<TalraVia.Poco.Item>(FabricId, LoginDTO, EventLogDTO1);
                GenericNHibernateLazyLoadingFrameDAL.Commit();

            }
            catch (Exception ex)
            {
                // Null here means the DAL constructor threw, so Rollback is skipped.
                if (GenericNHibernateLazyLoadingFrameDAL != null)
                {
                    GenericNHibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericNHibernateLazyLoadingFrameDAL = null;
                FillFrameDLLEventLogDTO = null;

            }
            return true;
        }
        /// <summary>
        /// Fetches pick-list rows matching the criteria and returns them serialized as a JSON
        /// string; errors are rethrown to the caller.
        /// </summary>
        public string GetSelectListFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IFabricDAL FabricDAL = new FabricDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {

                List<FabricPicklistDTO> FabricPicklistDTO = FabricDAL.GetSelectListFabric(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<FabricPicklistDTO>>(FabricPicklistDTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                FabricDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Loads the construction rows for one fabric and passes them, with OrderQty, to
        /// GetFabricConstructionCalulation, returning its string. When the fabric has no
        /// construction rows it returns the literal text "Construction Fields Not Found", so
        /// callers receive that text instead of a calculation result.
        /// </summary>
        public string GetFabricConstruction(int OrderQty, int FabricId, LoginDTO LoginDTO)
        {
            IFabricDAL FabricDAL = new FabricDAL();

            try
            {
                FabricDAL = new FabricDAL();
                List<FabricConstructionCalculationDTO> fabricConstructionCalculationDTO = FabricDAL.GetFabricConstruction(FabricId, LoginDTO);

                if (fabricConstructionCalculationDTO.Count > 0)
                {
                    return GetFabricConstructionCalulation(OrderQty, fabricConstructionCalculationDTO, LoginDTO);
                }
                return "Construction Fields Not Found";

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                FabricDAL = null;
            }
        }
    }

}
