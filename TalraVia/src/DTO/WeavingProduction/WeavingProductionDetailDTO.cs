/*
 * Carries one detail row of a weaving production entry as a plain data object. It holds ids with
 * display codes and names for a machine, a beam gaiting and two weavers, speed and pick-per-inch,
 * initial and final readings with calculated picks, meters and efficiency, stoppage totals, and
 * child lists of stoppages and workers. It holds no logic: each public property reads or writes
 * one private field, so values stay exactly as the filling code set them.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.WeavingProduction
{
    public class WeavingProductionDetailDTO
    {
        /// <summary>
        /// All fields are declared in one statement with no access modifier, so each is private and
        /// reachable only through its property. Both lists are created empty here, so a new object
        /// returns an empty list rather than null from WeavingStoppageArray and WeavingWorkerArray.
        /// A setter can still store null.
        /// </summary>
        int weavingproductiondetailid; int weavingid; short weavingproductiondetailslno; int machineid; string machinecode; string machinename; int beamgaitingid; string beamgaitingnumber; short weavingproductiondetailspeed; double weavingproductiondetailpickperinch; int indentdetailid; double weavingproductiondetailinitialreading; double weavingproductiondetailfinalreading; double weavingproductiondetailcalculatedpicks; double weavingproductiondetailcalculatedmeters; double weavingproductiondetailefficiencypercentage; short weavingproductiondetailtotalstoppageminutes; short weavingproductiondetailtotalnumberofwarpstoppage; short weavingproductiondetailtotalnumberofweftstoppage; int weaveroneid; string weaveronecode; string weaveronename; int weavertwoid; string weavertwocode; string weavertwoname; List<WeavingStoppageDTO> weavingstoppage = new List<WeavingStoppageDTO>(); List<WeavingWorkerDTO> weavingworker = new List<WeavingWorkerDTO>();

        public int WeavingProductionDetailId { get { return weavingproductiondetailid; } set { weavingproductiondetailid = value; } }

        public int WeavingId { get { return weavingid; } set { weavingid = value; } }

        /// <summary>
        /// Serial number, speed and the stoppage totals are short, so they hold at most 32767.
        /// Storing an int needs an explicit cast, which is not range-checked outside a checked
        /// context.
        /// </summary>
        public short WeavingProductionDetailSlNo { get { return weavingproductiondetailslno; } set { weavingproductiondetailslno = value; } }

        public int MachineId { get { return machineid; } set { machineid = value; } }

        public string MachineCode { get { return machinecode; } set { machinecode = value; } }

        public string MachineName { get { return machinename; } set { machinename = value; } }

        /// <summary>
        /// The id and the text number of the same beam gaiting are separate fields, and nothing
        /// here keeps them in step, so callers must set both.
        /// </summary>
        public int BeamGaitingId { get { return beamgaitingid; } set { beamgaitingid = value; } }

        public string BeamGaitingNumber { get { return beamgaitingnumber; } set { beamgaitingnumber = value; } }

        public short WeavingProductionDetailSpeed { get { return weavingproductiondetailspeed; } set { weavingproductiondetailspeed = value; } }

        public double WeavingProductionDetailPickPerInch { get { return weavingproductiondetailpickperinch; } set { weavingproductiondetailpickperinch = value; } }

        public int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }

        /// <summary>
        /// The readings and the calculated picks, meters and efficiency are independent doubles.
        /// This class derives none of them from the others, so each holds whatever the caller
        /// stored.
        /// </summary>
        public double WeavingProductionDetailInitialReading { get { return weavingproductiondetailinitialreading; } set { weavingproductiondetailinitialreading = value; } }

        public double WeavingProductionDetailFinalReading { get { return weavingproductiondetailfinalreading; } set { weavingproductiondetailfinalreading = value; } }

        public double WeavingProductionDetailCalculatedPicks { get { return weavingproductiondetailcalculatedpicks; } set { weavingproductiondetailcalculatedpicks = value; } }

        public double WeavingProductionDetailCalculatedMeters { get { return weavingproductiondetailcalculatedmeters; } set { weavingproductiondetailcalculatedmeters = value; } }

        public double WeavingProductionDetailEfficiencyPercentage { get { return weavingproductiondetailefficiencypercentage; } set { weavingproductiondetailefficiencypercentage = value; } }

        /// <summary>
        /// These totals are not summed from WeavingStoppageArray here and can differ from the list
        /// unless the caller keeps them matched.
        /// </summary>
        public short WeavingProductionDetailTotalStoppageMinutes { get { return weavingproductiondetailtotalstoppageminutes; } set { weavingproductiondetailtotalstoppageminutes = value; } }

        public short WeavingProductionDetailTotalNumberOfWarpStoppage { get { return weavingproductiondetailtotalnumberofwarpstoppage; } set { weavingproductiondetailtotalnumberofwarpstoppage = value; } }

        public short WeavingProductionDetailTotalNumberOfWeftStoppage { get { return weavingproductiondetailtotalnumberofweftstoppage; } set { weavingproductiondetailtotalnumberofweftstoppage = value; } }

        public int WeaverOneId { get { return weaveroneid; } set { weaveroneid = value; } }

        public string WeaverOneCode { get { return weaveronecode; } set { weaveronecode = value; } }

        public string WeaverOneName { get { return weaveronename; } set { weaveronename = value; } }

        public int WeaverTwoId { get { return weavertwoid; } set { weavertwoid = value; } }

        public string WeaverTwoCode { get { return weavertwocode; } set { weavertwocode = value; } }

        public string WeaverTwoName { get { return weavertwoname; } set { weavertwoname = value; } }

        /// <summary>
        /// Getter and setter pass the list reference itself. Adding to the returned list changes
        /// this object, and after a set the object shares the caller's list rather than a copy.
        /// </summary>
        public List<WeavingStoppageDTO> WeavingStoppageArray { get { return weavingstoppage; } set { weavingstoppage = value; } }

        public List<WeavingWorkerDTO> WeavingWorkerArray { get { return weavingworker; } set { weavingworker = value; } }
    }
}
