/*
 * Represents a whole fabric record as get/set properties that only store and return their fields.
 * It holds header values such as name, date and reference number, plus the party, designer and
 * merchandiser, each as id, code and name. It also keeps reed, pick and width settings, waste
 * percentages, end counts and audit fields. Three child lists hold detail, construction and
 * process objects. The lists start empty rather than null, so code can add children to a new
 * instance at once. Their setters accept any list, including null, and store the reference given.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Fabric
{
    public class FabricDTO
    {
        private int fabricid;
        private string fabricname;
        /// <summary>
        /// DateTime fields that are never set hold DateTime.MinValue, not null, so callers needing
        /// to know whether a date was given must check for that value.
        /// </summary>
        private DateTime fabricdate;
        private string fabricreferenceno;
        /// <summary>
        /// FabricConstruction is a single string kept apart from FabricConstructionArray; nothing
        /// here builds one from the other, so they can disagree.
        /// </summary>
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
        /// FabricClothType is a byte and FabricType a string; the class does not tie one to the
        /// other, so each must be set on its own.
        /// </summary>
        private byte fabricclothtype;
        private string fabrictype;
        /// <summary>
        /// Held as an int, not a bool, so any integer is accepted; nothing here limits it to 0 and
        /// 1.
        /// </summary>
        private int fabricisonlyforcosting;
        /// <summary>
        /// Reed and pick values are shorts, up to 32767, while widths are doubles. An int result
        /// stored here needs a cast, which wraps in an unchecked context, so 40000 becomes -25536.
        /// </summary>
        private short fabricfinishedreed;
        private short fabricfinishedpick;
        private double fabricfinishedwidth;
        private short fabriconloomreed;
        private short fabricontablepick;
        private double fabriconloomwidth;
        private short fabricontablereed;
        private double fabricontablewidth;
        /// <summary>
        /// Total ends are a double, while the warp, weft, repeat and balance end counts below are
        /// ints. Assigning the total to one of them needs a cast that drops the fraction, so 1234.7
        /// becomes 1234.
        /// </summary>
        private double fabrictotalends;
        private string fabriccombo;
        /// <summary>
        /// These waste percentages match those of FabricConstructionCalculationDTO with a Fabric
        /// prefix, including the split between PerCentage and Percentage spellings; values are not
        /// copied between the two classes here.
        /// </summary>
        private double fabricprocurementwastepercentage;
        private double fabricselvedgewastepercentage;
        private double fabricdyeingwastepercentage;
        private double fabricwarpingsizingwastepercentage;
        private double fabricweaverwastepercentage;
        private double fabricikatwastepercentage;
        private double fabriccountwastepercentage;
        private double fabricsswastepercentage;
        private double fabrictwistwastepercentage;
        private double fabricweavercrimppercentage;
        private double fabricfringewastepercentage;
        private string fabricwarpconstruction;
        private string fabricweftconstruction;
        private string fabricremarks;
        private int fabricwarpends;
        private int fabricweftends;
        private int fabricnoofrepeats;
        private int fabricbalanceends;
        /// <summary>
        /// The created and modified ids and times are ordinary settable properties. Nothing here
        /// fills them in or stops them being changed after creation.
        /// </summary>
        private int fabriccreatedbyid;
        private DateTime fabriccreatedon;
        private int fabricmodifiedbyid;
        private DateTime fabricmodifiedon;
        /// <summary>
        /// Sort order and version are shorts and status a byte; the class sets no rule for what
        /// values mean or how they change.
        /// </summary>
        private short fabricsortorder;
        private byte fabricstatus;
        private short fabricversion;





        public int FabricId
        {
            get { return fabricid; }
            set { fabricid = value; }
        }
        public string FabricName
        {
            get { return fabricname; }
            set { fabricname = value; }
        }

        public DateTime FabricDate
        {
            get { return fabricdate; }
            set { fabricdate = value; }
        }

        public string FabricReferenceNo
        {
            get { return fabricreferenceno; }
            set { fabricreferenceno = value; }
        }
        public string FabricConstruction
        {
            get { return fabricconstruction; }
            set { fabricconstruction = value; }
        }

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        public int DesignerId
        {
            get { return designerid; }
            set { designerid = value; }
        }

        public string DesignerCode
        {
            get { return designercode; }
            set { designercode = value; }
        }

        public string DesignerName
        {
            get { return designername; }
            set { designername = value; }
        }


        public int MerchandiserId
        {
            get { return merchandiserid; }
            set { merchandiserid = value; }
        }

        public string MerchandiserCode
        {
            get { return merchandisercode; }
            set { merchandisercode = value; }
        }

        public string MerchandiserName
        {
            get { return merchandisername; }
            set { merchandisername = value; }
        }


        public byte FabricClothType
        {
            get { return fabricclothtype; }
            set { fabricclothtype = value; }
        }


        public string FabricType
        {
            get { return fabrictype; }
            set { fabrictype = value; }
        }

        public int FabricIsOnlyforCosting
        {
            get { return fabricisonlyforcosting; }
            set { fabricisonlyforcosting = value; }
        }


        public short FabricFinishedReed
        {
            get { return fabricfinishedreed; }
            set { fabricfinishedreed = value; }
        }

        public short FabricFinishedPick
        {
            get { return fabricfinishedpick; }
            set { fabricfinishedpick = value; }
        }

        public double FabricFinishedWidth
        {
            get { return fabricfinishedwidth; }
            set { fabricfinishedwidth = value; }
        }

        public short FabricOnLoomReed
        {
            get { return fabriconloomreed; }
            set { fabriconloomreed = value; }
        }

        public short FabricOnTablePick
        {
            get { return fabricontablepick; }
            set { fabricontablepick = value; }
        }

        public double FabricOnLoomWidth
        {
            get { return fabriconloomwidth; }
            set { fabriconloomwidth = value; }
        }

        public short FabricOnTableReed
        {
            get { return fabricontablereed; }
            set { fabricontablereed = value; }
        }

        public double FabricOnTableWidth
        {
            get { return fabricontablewidth; }
            set { fabricontablewidth = value; }
        }

        public double FabricTotalEnds
        {
            get { return fabrictotalends; }
            set { fabrictotalends = value; }
        }

        public string FabricCombo
        {
            get { return fabriccombo; }
            set { fabriccombo = value; }
        }

        public double FabricProcurementWastePerCentage
        {
            get { return fabricprocurementwastepercentage; }
            set { fabricprocurementwastepercentage = value; }
        }

        public double FabricSelvedgeWastePerCentage
        {
            get { return fabricselvedgewastepercentage; }
            set { fabricselvedgewastepercentage = value; }
        }

        public double FabricDyeingWastePerCentage
        {
            get { return fabricdyeingwastepercentage; }
            set { fabricdyeingwastepercentage = value; }
        }

        public double FabricWarpingSizingWastePerCentage
        {
            get { return fabricwarpingsizingwastepercentage; }
            set { fabricwarpingsizingwastepercentage = value; }
        }

        public double FabricWeaverWastePercentage
        {
            get { return fabricweaverwastepercentage; }
            set { fabricweaverwastepercentage = value; }
        }

        public double FabricIkatWastePercentage
        {
            get { return fabricikatwastepercentage; }
            set { fabricikatwastepercentage = value; }
        }

        public double FabricCountWastePercentage
        {
            get { return fabriccountwastepercentage; }
            set { fabriccountwastepercentage = value; }
        }

        public double FabricSSWastePercentage
        {
            get { return fabricsswastepercentage; }
            set { fabricsswastepercentage = value; }
        }

        public double FabricTwistWastePercentage
        {
            get { return fabrictwistwastepercentage; }
            set { fabrictwistwastepercentage = value; }
        }

        public double FabricWeaverCrimpPercentage
        {
            get { return fabricweavercrimppercentage; }
            set { fabricweavercrimppercentage = value; }
        }

        public double FabricFringeWastePercentage
        {
            get { return fabricfringewastepercentage; }
            set { fabricfringewastepercentage = value; }
        }

        public string FabricWarpConstruction
        {
            get { return fabricwarpconstruction; }
            set { fabricwarpconstruction = value; }
        }
        public string FabricWeftConstruction
        {
            get { return fabricweftconstruction; }
            set { fabricweftconstruction = value; }
        }

        public string FabricRemarks
        {
            get { return fabricremarks; }
            set { fabricremarks = value; }
        }

        public int FabricWarpEnds
        {
            get { return fabricwarpends; }
            set { fabricwarpends = value; }
        }

        public int FabricWeftEnds
        {
            get { return fabricweftends; }
            set { fabricweftends = value; }
        }

        public int FabricNoOfRepeats
        {
            get { return fabricnoofrepeats; }
            set { fabricnoofrepeats = value; }
        }

        public int FabricBalanceEnds
        {
            get { return fabricbalanceends; }
            set { fabricbalanceends = value; }
        }

        public int FabricCreatedById
        {
            get { return fabriccreatedbyid; }
            set { fabriccreatedbyid = value; }
        }

        public DateTime FabricCreatedOn
        {
            get { return fabriccreatedon; }
            set { fabriccreatedon = value; }
        }

        public int FabricModifiedById
        {
            get { return fabricmodifiedbyid; }
            set { fabricmodifiedbyid = value; }
        }

        public DateTime FabricModifiedOn
        {
            get { return fabricmodifiedon; }
            set { fabricmodifiedon = value; }
        }

        public short FabricSortOrder
        {
            get { return fabricsortorder; }
            set { fabricsortorder = value; }
        }

        public byte FabricStatus
        {
            get { return fabricstatus; }
            set { fabricstatus = value; }
        }

        public short FabricVersion
        {
            get { return fabricversion; }
            set { fabricversion = value; }
        }

        /// <summary>
        /// These fields have no access modifier, so they are private. Each gets a new empty list
        /// when a FabricDTO is constructed, so a list property on a fresh instance is never null
        /// unless a caller sets it to null.
        /// </summary>
        List<FabricDetailDTO> fabricdetail=new List<FabricDetailDTO>();
        List<FabricConstructionDTO> fabricconstructiondto = new List<FabricConstructionDTO>();
        List<FabricProcessDTO> fabricprocess=new List<FabricProcessDTO>();
        

        /// <summary>
        /// The setter stores the caller's list itself, not a copy. Later adds or removes made
        /// through the caller's variable therefore show up in this object, and the reverse.
        /// </summary>
        public List<FabricDetailDTO> FabricDetailArray
        { 
            get { return fabricdetail; }
            set { fabricdetail = value; }
        }
        public List<FabricConstructionDTO> FabricConstructionArray
        {
            get { return fabricconstructiondto; }
            set { fabricconstructiondto = value; }
        }
        /// <summary>
        /// Process children are held the same way as details and constructions; item order is just
        /// list order, and nothing here sorts them by FabricProcessSlNo.
        /// </summary>
        public List<FabricProcessDTO> FabricProcessArray
        {
            get { return fabricprocess; }
            set { fabricprocess = value; }
        }



    }
}
