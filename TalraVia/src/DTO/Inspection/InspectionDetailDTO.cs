/*
 * Describes one inspected line of an inspection. It records what was checked (load object, item,
 * SKU, colour, lot, parameter set, pack and bin) and the quantities and points recorded for it. It
 * holds list-valued children for results, defects, measured parameters and MMParameterDTO entries,
 * plus a list of item reasons. Like the header it is a plain field-and-property holder; its only
 * link to the header is the InspectionId int, with no back-reference. All lists start empty, and
 * the pack and bin fields start at -1, an empty string or "NONE" rather than the type defaults.
 */
using System.Collections.Generic;
using TalraVia.DTO.ItemReason;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.Inspection
{
    public class InspectionDetailDTO
    {
        private int inspectiondetailid;
        private int inspectionid;
        /// <summary>
        /// Serial number within the parent inspection, stored as a short; the class neither assigns
        /// it nor checks that it is unique.
        /// </summary>
        private short inspectiondetailslno;
        private int loadobjecttypeid;
        private string loadobjecttypecode;
        private string loadobjecttypename;
        private int inspectiondetailloadobjectid;
        private string inspectiondetailloadobjectname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int skucolorid;
        private string skucolorname;
        private int lotid;
        private string lotlotnumber;
        private int parametersetid;
        private string parametersetcode;
        private string parametersetname;
        /// <summary>
        /// The sample count is a byte, so it holds 0 to 255. Assigning a larger int needs an
        /// explicit cast, which wraps in an unchecked context (300 becomes 44) and throws in a
        /// checked one.
        /// </summary>
        private byte inspectiondetailnumberofsamples;
        /// <summary>
        /// Quantity fields are stored independently and none is derived from another. For example,
        /// with document 100 and inspected 95, shortage and excess keep whatever values the caller
        /// assigned, or 0 if none.
        /// </summary>
        private double inspectiondetaildocumentquantity;
        private double inspectiondetailinspectedquantity;
        private double inspectiondetailshortagequantity;
        private double inspectiondetailexcessquantity;
        /// <summary>
        /// Points before and after are separate doubles; TotalPointsAfter is not computed from
        /// TotalPoints here.
        /// </summary>
        private double inspectiondetailtotalpoints;
        private double inspectiondetailtotalpointsafter;
        /// <summary>
        /// QC comparison status is a byte code whose values are not defined in this class.
        /// </summary>
        private byte inspectiondetailqccomparisonstatus;
        /// <summary>
        /// Starts at -1 rather than 0, so a detail that is never given a pack reads PackNumberId as
        /// -1 while PackNumber stays null.
        /// </summary>
        private int packnumberid = -1;
        private string packnumber;
        /// <summary>
        /// Pick is a double with no rule here tying it to the other quantities.
        /// </summary>
        private double inspectiondetailpick;
        /// <summary>
        /// These four lists are created with the object, so a new detail returns empty lists rather
        /// than null. Their setters replace the reference without copying the list.
        /// </summary>
        private List<InspectionResultDTO> inspectionresult = new List<InspectionResultDTO>();
        private List<InspectionDefectDTO> inspectiondefect = new List<InspectionDefectDTO>();
        private List<InspectionParameterDTO> inspectionparameter = new List<InspectionParameterDTO>();
        /// <summary>
        /// Holds MMParameterDTO entries alongside the InspectionParameterDTO rows of
        /// InspectionParameterArray; the two lists are filled independently of each other.
        /// </summary>
        private List<MMParameterDTO> parameterarray = new List<MMParameterDTO>();
        /// <summary>
        /// The routing parameter set id is stored apart from ParameterSetId and defaults to 0.
        /// </summary>
        private int routingparametersetid;
        /// <summary>
        /// Good, rejected, rework and other quantities are separate doubles; their sum is not
        /// checked against InspectionDetailInspectedQuantity.
        /// </summary>
        private double inspectiondetailgoodquantity;
        private double inspectiondetailrejectedquantity;
        private double inspectiondetailreworkquantity;
        private double inspectiondetailotherquantity;
        /// <summary>
        /// Declared as IList but initialised to a List. The setter accepts any IList
        /// implementation, including a read-only one, on which Add throws NotSupportedException.
        /// </summary>
        private IList<ItemReasonDTO> itemreasondtoarray = new List<ItemReasonDTO>();

        /// <summary>
        /// Zero until assigned. InspectionResultDTO and InspectionParameterDTO rows refer back to
        /// it through their own InspectionDetailId.
        /// </summary>
        public int InspectionDetailId
        {
            get { return inspectiondetailid; }
            set { inspectiondetailid = value; }
        }

        public int InspectionId
        {
            get { return inspectionid; }
            set { inspectionid = value; }
        }
        public short InspectionDetailSlNo
        {
            get { return inspectiondetailslno; }
            set { inspectiondetailslno = value; }
        }
        public int LoadObjectTypeId
        {
            get { return loadobjecttypeid; }
            set { loadobjecttypeid = value; }
        }
        public string LoadObjectTypeCode
        {
            get { return loadobjecttypecode; }
            set { loadobjecttypecode = value; }
        }
        public string LoadObjectTypeName
        {
            get { return loadobjecttypename; }
            set { loadobjecttypename = value; }
        }
        public int InspectionDetailLoadObjectId
        {
            get { return inspectiondetailloadobjectid; }
            set { inspectiondetailloadobjectid = value; }
        }
        public string InspectionDetailLoadObjectName
        {
            get { return inspectiondetailloadobjectname; }
            set { inspectiondetailloadobjectname = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int SkuColorId
        {
            get { return skucolorid; }
            set { skucolorid = value; }
        }
        public string SkuColorName
        {
            get { return skucolorname; }
            set { skucolorname = value; }
        }
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }
        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }
        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }
        public byte InspectionDetailNumberOfSamples
        {
            get { return inspectiondetailnumberofsamples; }
            set { inspectiondetailnumberofsamples = value; }
        }
        public double InspectionDetailDocumentQuantity
        {
            get { return inspectiondetaildocumentquantity; }
            set { inspectiondetaildocumentquantity = value; }
        }
        public double InspectionDetailInspectedQuantity
        {
            get { return inspectiondetailinspectedquantity; }
            set { inspectiondetailinspectedquantity = value; }
        }
        public double InspectionDetailShortageQuantity
        {
            get { return inspectiondetailshortagequantity; }
            set { inspectiondetailshortagequantity = value; }
        }
        public double InspectionDetailExcessQuantity
        {
            get { return inspectiondetailexcessquantity; }
            set { inspectiondetailexcessquantity = value; }
        }
        public double InspectionDetailTotalPoints
        {
            get { return inspectiondetailtotalpoints; }
            set { inspectiondetailtotalpoints = value; }
        }
        public double InspectionDetailTotalPointsAfter
        {
            get { return inspectiondetailtotalpointsafter; }
            set { inspectiondetailtotalpointsafter = value; }
        }
        public byte InspectionDetailQcComparisonStatus
        {
            get { return inspectiondetailqccomparisonstatus; }
            set { inspectiondetailqccomparisonstatus = value; }
        }
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        public double InspectionDetailPick
        {
            get { return inspectiondetailpick; }
            set { inspectiondetailpick = value; }
        }
        public List<InspectionResultDTO> InspectionResultArray
        {
            get { return inspectionresult; }
            set { inspectionresult = value; }
        }
        public List<InspectionDefectDTO> InspectionDefectArray
        {
            get { return inspectiondefect; }
            set { inspectiondefect = value; }
        }
        public List<InspectionParameterDTO> InspectionParameterArray
        {
            get { return inspectionparameter; }
            set { inspectionparameter = value; }
        }

        public List<MMParameterDTO> ParameterArray
        {
            get { return parameterarray; }
            set { parameterarray = value; }
        }
        public int RoutingParameterSetId
        {
            get { return routingparametersetid; }
            set { routingparametersetid = value; }
        }
        public double InspectionDetailGoodQuantity
        {
            get { return inspectiondetailgoodquantity; }
            set { inspectiondetailgoodquantity = value; }
        }
        public double InspectionDetailRejectedQuantity
        {
            get { return inspectiondetailrejectedquantity; }
            set { inspectiondetailrejectedquantity = value; }
        }

        public double InspectionDetailReworkQuantity
        {
            get { return inspectiondetailreworkquantity; }
            set { inspectiondetailreworkquantity = value; }
        }

        public double InspectionDetailOtherQuantity
        {
            get { return inspectiondetailotherquantity; }
            set { inspectiondetailotherquantity = value; }
        }
        /// <summary>
        /// Virtual, so a subclass can override how the item reason list is stored or fetched; the
        /// other list properties are not virtual.
        /// </summary>
        public virtual IList<ItemReasonDTO> ItemReasonDTOArray
        {
            get { return itemreasondtoarray; }
            set { itemreasondtoarray = value; }
        }
        /// <summary>
        /// Bin id defaults to -1 and bin number to an empty string, in line with the -1 default of
        /// PackNumberId.
        /// </summary>
        public int BinId { get; set; } = -1;
        public string BinNumber { get; set; } = "";
        /// <summary>
        /// Bin ids and bin names are single strings, initialised to an empty string and to "NONE";
        /// the class does not define how several bins would be written into them.
        /// </summary>
        private string InspectionDetailbinids = "";
        private string InspectionDetailbinnames = "NONE";
        public string InspectionDetailBinIds
        {
            get => InspectionDetailbinids;
            set => InspectionDetailbinids = value;
        }
        public string InspectionDetailBinNames
        {
            get => InspectionDetailbinnames;
            set => InspectionDetailbinnames = value;
        }
    }
}
