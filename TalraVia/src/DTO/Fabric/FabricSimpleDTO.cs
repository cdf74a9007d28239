/*
 * Describes a fabric: header data (name, date, reference, party, designer, merchandiser), loom,
 * table and finished reed, pick and width figures, a set of waste and crimp percentages, warp and
 * weft construction text and end counts, and a list of FabricConstructionDTO rows. All properties
 * pass values straight through to their fields, so nothing derives totals, ends or waste from
 * other fields; each figure holds only what was assigned to it.
 */
namespace TalraVia.DTO.Fabric
{
    using System;
    using System.Collections.Generic;
    public class FabricSimpleDTO
    {
        private int fabricid;
        private string fabricname;
        private DateTime fabricdate;
        private string fabricreferenceno;
        private string fabricconstruction;
        private int partyid;
        private string partycode;
        private string partyname;
        private int designerid;
        private string designercode;
        private string designername;
        private int merchandiserid;
        private string merchandisercode;
        private string merchandisername;
        /// <summary>
        /// FabricClothType is a byte code with no meaning in the shown code, while FabricType is
        /// free text; the two are not kept in step.
        /// </summary>
        private byte fabricclothtype;
        private string fabrictype;
        /// <summary>
        /// Held as an int rather than a bool, so any integer is stored; nothing here limits it to
        /// two values.
        /// </summary>
        private int fabricisonlyforcosting;
        /// <summary>
        /// Reed and pick counts are short, up to 32767, while widths are decimal, so widths keep
        /// exact base-ten fractions.
        /// </summary>
        private short fabricfinishedreed;
        private short fabricfinishedpick;
        private decimal fabricfinishedwidth;
        /// <summary>
        /// On-loom figures have a reed and a width but no pick, while table and finished figures
        /// each have reed, pick and width; every one is set independently.
        /// </summary>
        private short fabriconloomreed;
        private short fabricontablepick;
        private decimal fabriconloomwidth;
        private short fabricontablereed;
        private decimal fabricontablewidth;
        /// <summary>
        /// Total ends is decimal while the warp, weft, repeat and balance end counts below are int;
        /// the class does not relate them, so the total is only what was assigned.
        /// </summary>
        private decimal fabrictotalends;
        private string fabriccombo;
        /// <summary>
        /// Each waste percentage is its own decimal; nothing here sums them or bounds them to 0 to
        /// 100, so 150 or -5 is stored as given.
        /// </summary>
        private decimal fabricprocurementwastepercentage;
        private decimal fabricselvedgewastepercentage;
        private decimal fabricdyeingwastepercentage;
        private decimal fabricwarpingsizingwastepercentage;
        private decimal fabricweaverwastepercentage;
        private decimal fabricikatwastepercentage;
        private decimal fabriccountwastepercentage;
        private decimal fabricsswastepercentage;
        private decimal fabrictwistwastepercentage;
        /// <summary>
        /// The first four waste properties are spelled PerCentage and the rest Percentage, and
        /// FabricIsOnlyforCosting uses a lowercase f, so reflection or name-based mapping must use
        /// these exact spellings.
        /// </summary>
        private decimal fabricweavercrimppercentage;
        private decimal fabricfringewastepercentage;
        private string fabricwarpconstruction;
        private string fabricweftconstruction;
        private string fabricremarks;
        /// <summary>
        /// Stored independently; no property computes one of these counts from the others.
        /// </summary>
        private int fabricwarpends;
        private int fabricweftends;
        private int fabricnoofrepeats;
        private int fabricbalanceends;
        /// <summary>
        /// Holds the list exposed as FabricConstructionArray; it starts empty, and its setter keeps
        /// the caller's list, null included, rather than a copy.
        /// </summary>
        private List<FabricConstructionDTO> fabricconstructiondto = new List<FabricConstructionDTO>();
        public int FabricId { get { return fabricid; } set { fabricid = value; } }
        public string FabricName { get { return fabricname; } set { fabricname = value; } }
        public DateTime FabricDate { get { return fabricdate; } set { fabricdate = value; } }
        public string FabricReferenceNo { get { return fabricreferenceno; } set { fabricreferenceno = value; } }
        public string FabricConstruction { get { return fabricconstruction; } set { fabricconstruction = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public string PartyCode { get { return partycode; } set { partycode = value; } }
        public string PartyName { get { return partyname; } set { partyname = value; } }
        public int DesignerId { get { return designerid; } set { designerid = value; } }
        public string DesignerCode { get { return designercode; } set { designercode = value; } }
        public string DesignerName { get { return designername; } set { designername = value; } }
        public int MerchandiserId { get { return merchandiserid; } set { merchandiserid = value; } }
        public string MerchandiserCode { get { return merchandisercode; } set { merchandisercode = value; } }
        public string MerchandiserName { get { return merchandisername; } set { merchandisername = value; } }
        public byte FabricClothType { get { return fabricclothtype; } set { fabricclothtype = value; } }
        public string FabricType { get { return fabrictype; } set { fabrictype = value; } }
        public int FabricIsOnlyforCosting { get { return fabricisonlyforcosting; } set { fabricisonlyforcosting = value; } }
        public short FabricFinishedReed { get { return fabricfinishedreed; } set { fabricfinishedreed = value; } }
        public short FabricFinishedPick { get { return fabricfinishedpick; } set { fabricfinishedpick = value; } }
        public decimal FabricFinishedWidth { get { return fabricfinishedwidth; } set { fabricfinishedwidth = value; } }
        public short FabricOnLoomReed { get { return fabriconloomreed; } set { fabriconloomreed = value; } }
        public short FabricOnTablePick { get { return fabricontablepick; } set { fabricontablepick = value; } }
        public decimal FabricOnLoomWidth { get { return fabriconloomwidth; } set { fabriconloomwidth = value; } }
        public short FabricOnTableReed { get { return fabricontablereed; } set { fabricontablereed = value; } }
        public decimal FabricOnTableWidth { get { return fabricontablewidth; } set { fabricontablewidth = value; } }
        public decimal FabricTotalEnds { get { return fabrictotalends; } set { fabrictotalends = value; } }
        public string FabricCombo { get { return fabriccombo; } set { fabriccombo = value; } }
        public decimal FabricProcurementWastePerCentage { get { return fabricprocurementwastepercentage; } set { fabricprocurementwastepercentage = value; } }
        public decimal FabricSelvedgeWastePerCentage { get { return fabricselvedgewastepercentage; } set { fabricselvedgewastepercentage = value; } }
        public decimal FabricDyeingWastePerCentage { get { return fabricdyeingwastepercentage; } set { fabricdyeingwastepercentage = value; } }
        public decimal FabricWarpingSizingWastePerCentage { get { return fabricwarpingsizingwastepercentage; } set { fabricwarpingsizingwastepercentage = value; } }
        public decimal FabricWeaverWastePercentage { get { return fabricweaverwastepercentage; } set { fabricweaverwastepercentage = value; } }
        public decimal FabricIkatWastePercentage { get { return fabricikatwastepercentage; } set { fabricikatwastepercentage = value; } }
        public decimal FabricCountWastePercentage { get { return fabriccountwastepercentage; } set { fabriccountwastepercentage = value; } }
        public decimal FabricSSWastePercentage { get { return fabricsswastepercentage; } set { fabricsswastepercentage = value; } }
        public decimal FabricTwistWastePercentage { get { return fabrictwistwastepercentage; } set { fabrictwistwastepercentage = value; } }
        public decimal FabricWeaverCrimpPercentage { get { return fabricweavercrimppercentage; } set { fabricweavercrimppercentage = value; } }
        public decimal FabricFringeWastePercentage { get { return fabricfringewastepercentage; } set { fabricfringewastepercentage = value; } }
        public string FabricWarpConstruction { get { return fabricwarpconstruction; } set { fabricwarpconstruction = value; } }
        public string FabricWeftConstruction { get { return fabricweftconstruction; } set { fabricweftconstruction = value; } }
        public string FabricRemarks { get { return fabricremarks; } set { fabricremarks = value; } }
        public int FabricWarpEnds { get { return fabricwarpends; } set { fabricwarpends = value; } }
        public int FabricWeftEnds { get { return fabricweftends; } set { fabricweftends = value; } }
        public int FabricNoOfRepeats { get { return fabricnoofrepeats; } set { fabricnoofrepeats = value; } }
        public int FabricBalanceEnds { get { return fabricbalanceends; } set { fabricbalanceends = value; } }
        public List<FabricConstructionDTO> FabricConstructionArray { get { return fabricconstructiondto; } set { fabricconstructiondto = value; } }
    }
}
