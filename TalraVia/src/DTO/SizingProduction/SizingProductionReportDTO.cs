/*
 * A flat report row for sizing production. It joins the production's own number, date, mix type
 * and beam number with indent, shift, design, beam type and machine ids and names, along with
 * sized, warp and waste meters and weights and pickup and rate figures. It derives from
 * ReportPaginationDTO, so each row is also an instance of that base type and carries whatever
 * members the base declares. The class computes nothing, and every figure is stored exactly as
 * given.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.SizingProduction
{
    public class SizingProductionReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Each id field is paired with a name field that is set independently, and nothing here
        /// checks that a name belongs to its id.
        /// </summary>
        int sizingproductionid;
        DateTime sizingproductiondate;
        string sizingproductionnumber;
        string mixtype;
        string sizingbeamnumber;
        int indentdetailid;
        int indentid;
        string indentnumber;
        int shiftid;
        string shiftname;
        int designid;
        string designname;
        string warpcounts;
        /// <summary>
        /// TotalEnds is a double, while the id fields are ints, so fractional values are accepted
        /// here.
        /// </summary>
        double totalends;
        int beamtypeid;
        string beamtypename;
        int machineid;
        string machinename;
        /// <summary>
        /// Meters and weights are plain doubles, and the class does not check how they relate to
        /// one another. For example, WarpMeter 1000 and WasteMeter 20 stored alongside SizedMeter
        /// 950 are kept exactly as given.
        /// </summary>
        double sizedmeter;
        double sizedweight;
        string warpbeamnumber;
        double warpmeter;
        double wastemeter;
        double warpingweight;
        double wasteweight;
        /// <summary>
        /// PickUp and Rate are not computed from the weights above. Because a double field defaults
        /// to 0, a value of 0 cannot tell an unset figure from a real zero.
        /// </summary>
        double pickup;
        double rate;

        public int SizingProductionId { get { return sizingproductionid; } set { sizingproductionid = value; } }
        public DateTime SizingProductionDate { get { return sizingproductiondate; } set { sizingproductiondate = value; } }
        public string SizingProductionNumber { get { return sizingproductionnumber; } set { sizingproductionnumber = value; } }
        public string MixType { get { return mixtype; } set { mixtype = value; } }
        public string SizingBeamNumber { get { return sizingbeamnumber; } set { sizingbeamnumber = value; } }
        public int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public int ShiftId { get { return shiftid; } set { shiftid = value; } }
        public string ShiftName { get { return shiftname; } set { shiftname = value; } }
        public int DesignId { get { return designid; } set { designid = value; } }
        public string DesignName { get { return designname; } set { designname = value; } }
        public string WarpCounts { get { return warpcounts; } set { warpcounts = value; } }
        public double TotalEnds { get { return totalends; } set { totalends = value; } }
        public int BeamTypeId { get { return beamtypeid; } set { beamtypeid = value; } }
        public string BeamTypeName { get { return beamtypename; } set { beamtypename = value; } }
        public int MachineId { get { return machineid; } set { machineid = value; } }
        public string MachineName { get { return machinename; } set { machinename = value; } }
        public double SizedMeter { get { return sizedmeter; } set { sizedmeter = value; } }
        public double SizedWeight { get { return sizedweight; } set { sizedweight = value; } }
        public string WarpBeamNumber { get { return warpbeamnumber; } set { warpbeamnumber = value; } }
        public double WarpMeter { get { return warpmeter; } set { warpmeter = value; } }
        public double WasteMeter { get { return wastemeter; } set { wastemeter = value; } }
        public double WarpingWeight { get { return warpingweight; } set { warpingweight = value; } }
        public double WasteWeight { get { return wasteweight; } set { wasteweight = value; } }
        public double PickUp { get { return pickup; } set { pickup = value; } }
        public double Rate { get { return rate; } set { rate = value; } }
    }
}
