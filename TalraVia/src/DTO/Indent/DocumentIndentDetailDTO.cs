/*
 * Holds a large set of ids, codes, names, dates, measures, quantities and child lists for one
 * record, each behind a public property that reads or writes one private field. The class declares
 * no constructor and no computed member, so a new object starts with every field at its type's
 * default, and values stay consistent only as far as the code filling them keeps them so. Data
 * flows in through the setters and out through the getters in any order, with no call needing to
 * come before another. The child lists are held by reference, so whoever sets a list shares it
 * with this object rather than handing over a copy.
 */
#region NameSpaces

using System;
using System.Collections.Generic;

using TalraVia.DTO.Fabric;
using TalraVia.DTO.NestingPlan;
using TalraVia.DTO.Routing;

using Evrenia.DevadminDAL.DTO.Enum;

#endregion

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// This class defines the Document Indent Detail Detail
    /// Class for TBLMMDocumentIndentDetail
    /// File Created on 10-June-2013
    /// This class is used for Transaction of Document Indent Detail Details.
    /// </summary>
    public class DocumentIndentDetailDTO
    {
        #region Variables
        /// <summary>
        /// Numeric id fields start at zero, and nothing here checks their range or sign. Zero is
        /// the only sign that an id was never assigned.
        /// </summary>
        private int indentdetailid;
        /// <summary>
        /// IndentId and IndentDetailId are two separate ints, and nothing here checks one against
        /// the other; a row that only has IndentDetailId set still reports IndentId as 0.
        /// </summary>
        private int indentid;
        /// <summary>
        /// The line number is a short, so it holds values from -32768 to 32767.
        /// </summary>
        private short slno;

        /// <summary>
        /// This id and the indent id, date, numbers and quantity after it form a second block, held
        /// next to the row's own ids; nothing copies IndentId into indentdetaildocumentindentid or
        /// the other way.
        /// </summary>
        private int indentdetaildocumentid;
        private int indentdetaildocumentindentid;
        /// <summary>
        /// DateTime fields are value types and start at DateTime.MinValue, not null. A date that
        /// was never set cannot be told apart from a real MinValue date.
        /// </summary>
        private DateTime indentdetaildocumentindentdate;
        /// <summary>
        /// Number strings such as this start as null rather than empty, so calling a string method
        /// on them before they are set throws NullReferenceException; string.IsNullOrEmpty tests
        /// both states at once.
        /// </summary>
        private string indentdetaildocumentindentnumber;
        /// <summary>
        /// The reference date and the indent date are not compared, so a reference date before or
        /// after the indent date is kept exactly as given.
        /// </summary>
        private DateTime indentdetaildocumentindentreferencedate;
        private string indentdetaildocumentindentreferencenumber;
        /// <summary>
        /// Quantities, rates and measures are doubles. They can carry binary rounding, such as 0.1
        /// + 0.2 giving 0.30000000000000004, so compare them with a tolerance, not for exact
        /// equality.
        /// </summary>
        private double indentdetaildocumentplannedquantity;
        /// <summary>
        /// This item id is separate from ItemId and IndentDetailMMDetailItemId further down; the
        /// three are set one by one and none is kept equal to another.
        /// </summary>
        private int indentdetaildocumentitemid;
        /// <summary>
        /// This id and mmdetaildocumentdetailid below are two separate fields with no link kept
        /// between them.
        /// </summary>
        private int indentdetailmmdetaildocumentdetailid;

        /// <summary>
        /// This group mirrors the indent document group above, with its own id, date and number,
        /// each set on its own.
        /// </summary>
        private int indentdetailmmdetaildocumentid;
        private DateTime indentdetailmmdetaildocumentdate;
        private string indentdetailmmdetaildocumentnumber;

        /// <summary>
        /// Like the other id, code and name triples in this class, these are set one at a time, so
        /// changing the id leaves the old code and name in place until they are set as well.
        /// </summary>
        private int indentdetailmmdetailitemid;
        private string indentdetailmmdetailitemcode;
        private string indentdetailmmdetailitemname;
        private int mmdetaildocumentdetailid;
        /// <summary>
        /// The process group holds two date and number pairs; both dates start at the same default
        /// value, so an unset ProcessGroupDate and an unset ProcessGroupReferenceDate compare
        /// equal.
        /// </summary>
        private int processgroupid;
        private string processgroupnumber;
        private DateTime processgroupdate;
        private string processgroupreferencenumber;
        private DateTime processgroupreferencedate;
        private int workplandetailid;

        /// <summary>
        /// The SKU block runs from here to the count name, with ids, codes, names, free text and
        /// measures side by side; a caller that changes SKUId must reset each of the others itself
        /// or they keep describing the old one.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;
        private int skucolorid;
        private string skucolorcode;
        private string skucolorname;
        private int skuprocessid;
        private string skuprocesscode;
        private string skuprocessname;
        private string skuprocessremarks;
        /// <summary>
        /// Only the id is held for the process GST tariff. The code, name and remarks that follow
        /// belong to the duty tariff.
        /// </summary>
        private int skuprocessgsttariffid;
        private string skuprocessdutytariffcode;
        private string skuprocessdutytariffname;
        private string skuprocessdutytariffremarks;
        /// <summary>
        /// The drawback id and the drawback type id are separate ints; setting one leaves the other
        /// holding whatever it had before.
        /// </summary>
        private int skuprocessdutytariffdutydrawbackid;
        private string skuprocessdutytariffdutydrawbackcode;
        private string skuprocessdutytariffdutydrawbackname;
        private int skuprocessdutytariffdutydrawbacktypeid;
        /// <summary>
        /// The tariff type, GST type, ITC type, release status and beam type are held as raw bytes,
        /// from 0 to 255. No check ties them to defined values.
        /// </summary>
        private byte skuprocessdutytarifftype;
        private int skubrandid;
        private string skubrandcode;
        private string skubrandname;
        /// <summary>
        /// Price point, grade, season and specs are strings, so any number in them compares as
        /// text: under an ordinal comparison "10" sorts before "9".
        /// </summary>
        private string skupricepoint;
        private string skugrade;
        private string skuseason;
        private string skuspecs;
        /// <summary>
        /// Reed, pick, ends and the size and weight measures start at 0.0. A caller that divides by
        /// one of them while it is still 0.0 gets Infinity or NaN rather than an exception; 10.0 /
        /// 0.0 gives PositiveInfinity.
        /// </summary>
        private double skureed;
        private double skupick;
        private double skuends;
        private double skuwidth;
        private double skuheight;
        private double skulength;
        private double skuweight;
        private double skuthickness;
        private int skucountid;
        private string skucountcode;
        private string skucountname;
        /// <summary>
        /// RoutingId and RoutingDetailId, further down, are separate ints; neither is derived from
        /// the other, and the Routing list is not filtered by either one.
        /// </summary>
        private int routingid;
        /// <summary>
        /// The link type id, entity code and entity name sit together with no rule tying the code
        /// or name to the type id.
        /// </summary>
        private int linktypeid;
        private string entitycode;
        private string entityname;
        /// <summary>
        /// This planned quantity is separate from indentdetaildocumentplannedquantity. Neither one
        /// is copied from the other here.
        /// </summary>
        private double plannedquantity;
        /// <summary>
        /// Rate is a double like the quantities; a caller multiplying it by a quantity gets a
        /// product that can carry rounding, for example 0.1 * 3 yields 0.30000000000000004.
        /// </summary>
        private double rate;
        /// <summary>
        /// An int must be cast to set this byte, and in an unchecked context the cast wraps:
        /// (byte)256 becomes 0 and (byte)300 becomes 44.
        /// </summary>
        private byte priority;
        /// <summary>
        /// This enum field is separate from priority. Setting one never updates the other, so
        /// whoever fills this object must keep both in step.
        /// </summary>
        private Gb4EnumDTO.IndentDetailPriority priorityname;
        private string remarks;
        /// <summary>
        /// The same wrap applies here as for priority; a beam type computed as an int must fit 0 to
        /// 255 before the cast or it lands on a different value.
        /// </summary>
        private byte indentbeamtype;
        /// <summary>
        /// This enum field is separate from indentbeamtype. Setting one never updates the other.
        /// </summary>
        private Gb4EnumDTO.IndentBeamType indentbeamtypename;
        /// <summary>
        /// RevisedWidth is held apart from SKUWidth and WeaveWidth; none of the three is derived
        /// from another, so setting one leaves the other two unchanged.
        /// </summary>
        private double revisedwidth;
        /// <summary>
        /// The machine type and machine triples are set independently; nothing here ensures the
        /// machine id matches the machine type id held above it.
        /// </summary>
        private int machinetypeid;
        private string machinetypecode;
        private string machinetypename;
        private int machineid;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// The beam lot id and number are not linked, so the number can be set while the id is
        /// still 0.
        /// </summary>
        private int beamlotid;
        private string beamlotnumber;
        /// <summary>
        /// These three are plain doubles with no lower bound, so zero or negative values are kept
        /// as given.
        /// </summary>
        private double metersperpiece;
        private double weavepick;
        private double weavewidth;
        /// <summary>
        /// ItemId through ItemDescription form the item block; DrawingNumber and ItemDescription
        /// are strings that start as null and keep any length they are given.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string drawingnumber;
        private string itemdescription;
        private int itemdutytariffid;
        private string itemdutytariffcode;
        private string itemdutytariffname;
        private string itemdutytariffremarks;
        /// <summary>
        /// For the item duty tariff only the drawback id is held, with no code, name or type id as
        /// the SKU process tariff has.
        /// </summary>
        private int itemdutytariffdutydrawbackid;
        /// <summary>
        /// ItemDutyTariffType and SKUProcessDutyTariffType are separate bytes; setting one tariff
        /// type never changes the other.
        /// </summary>
        private byte itemdutytarifftype;
        /// <summary>
        /// The item group and item category are independent ids; nothing here checks that they
        /// agree with each other.
        /// </summary>
        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        /// <summary>
        /// ItemLastPurchaseRate and ItemMRPRate are separate doubles with no cap between them, so
        /// the last purchase rate can be larger than ItemMRPRate.
        /// </summary>
        private double itemlastpurchaserate;
        /// <summary>
        /// The revised-from and revised-to dates are not checked against each other, so from can be
        /// later than to.
        /// </summary>
        private DateTime itemrevisedfrom;
        private DateTime itemrevisedto;
        /// <summary>
        /// Lead time is a short here, while the processing lead time below is a double, so the two
        /// cannot be mixed without a conversion.
        /// </summary>
        private short itemleadtime;
        /// <summary>
        /// Moving this into the short lead time needs a cast, which truncates toward zero: 2.9
        /// becomes 2 and -2.9 becomes -2, while Math.Round first gives 3.
        /// </summary>
        private double itemprocessingleadtime;
        private double itemmrprate;
        /// <summary>
        /// The VAT commodity id, code and name are another triple set one by one with no lookup
        /// between them.
        /// </summary>
        private int itemvatcommodityid;
        private string itemvatcommoditycode;
        private string itemvatcommodityname;
        /// <summary>
        /// ItemWeight is held apart from SKUWeight; the two are neither compared nor copied.
        /// </summary>
        private double itemweight;
        /// <summary>
        /// The default CMS ids are strings, not ints like the other ids in this class.
        /// </summary>
        private string itemdefaultcmsid;
        /// <summary>
        /// The item model carries its own category id, code and name, separate from ItemCategoryId,
        /// so the two categories can hold different values.
        /// </summary>
        private int itemmodelid;
        private string itemmodelcode;
        private string itemmodelname;
        private string itemmodelshortname;
        private int itemmodelitemcategoryid;
        private string itemmodelitemcategorycode;
        private string itemmodelitemcategoryname;
        /// <summary>
        /// The item brand is held apart from the SKU brand; setting ItemBrandId leaves SKUBrandId
        /// unchanged.
        /// </summary>
        private int itembrandid;
        private string itembrandcode;
        private string itembrandname;
        /// <summary>
        /// Being a string, this id must be parsed before any comparison with an int; int.TryParse
        /// returns false for null or for text that is not a number.
        /// </summary>
        private string modeldefaultcmsid;
        /// <summary>
        /// GSTType and ITCType are separate bytes set independently, with no check that a given
        /// pair makes sense together.
        /// </summary>
        private byte gsttype;
        private byte itctype;
        /// <summary>
        /// GSTTariffId is held apart from SKUProcessGSTTariffId; the two can carry different ids,
        /// and nothing here reconciles them.
        /// </summary>
        private int gsttariffid;
        private string gsttariffcode;
        private string gsttariffname;
        /// <summary>
        /// The GST table triple is independent of the GST tariff triple above it.
        /// </summary>
        private int gsttableid;
        private string gsttablecode;
        private string gsttablename;
        /// <summary>
        /// ReleaseDate and ReleaseStatus are set independently, so a status can be set while the
        /// date still holds DateTime.MinValue.
        /// </summary>
        private DateTime releasedate;
        private byte releasestatus;
        /// <summary>
        /// NestingPlanId is a single id kept apart from the NestingPlan list; the list is not
        /// checked against it, and the id can stay 0 while the list holds entries.
        /// </summary>
        private int nestingplanid;

        /// <summary>
        /// The allocation block holds its own type and party triples; changing AllocationId leaves
        /// every other allocation field as it was.
        /// </summary>
        private int allocationid;
        private string allocationname;
        private string allocationdescription;
        private string allocationshortname;
        private int allocationtypeid;
        private string allocationtypecode;
        private string allocationtypename;
        private int allocationpartyid;
        private string allocationpartycode;
        private string allocationpartyname;
        /// <summary>
        /// CallId and TaskId are plain ints with no code or name beside them and no check between
        /// them.
        /// </summary>
        private int callid;
        private int taskid;
        // ReSharper disable once InconsistentNaming
        private int generateallocationid;

        /// <summary>
        /// RoutingDetailId and RoutingDetailRemarks are set apart, so remarks can be present while
        /// this id is still 0.
        /// </summary>
        private int routingdetailid;

        /// <summary>
        /// The list fields start as null, not empty, and nothing in this class creates them, so
        /// callers must set a list or check for null before adding or enumerating.
        /// </summary>
        private List<DocumentNestingPlanDTO> nestingplan;
        private List<DocumentRoutingDTO> routing;
        private List<FabricSimpleDTO> fabricitem;
        private List<DocumentIndentMaterialDTO> indentmaterial;
        private List<DocumentIndentResourceDTO> indentresource;
        private List<DocumentIndentReferenceDTO> indentreferencedto;
        private List<IndentRoutingParameterDTO> indentroutingparameter;
        private List<DocumentIndentResourceParameterDTO> indentresourceparameter;

        /// <summary>
        /// This list has no shorter twin among the fields. Its property name matches the field
        /// name.
        /// </summary>
        private List<WorkOrderLastBatchRejectionDTO> workorderlastbatchrejectionarray;

        /// <summary>
        /// Current stock is a double with no lower bound, so it can hold a negative value.
        /// </summary>
        private double currentstock;
        /// <summary>
        /// The BOM code and name are strings with no id held beside them in this class.
        /// </summary>
        private string bomcode;
        private string bomname;
        private string routingdetailremarks;

        #endregion

        #region Properties

        /// <summary>
        /// Every property below only reads or writes its backing field. None of them validates
        /// input, raises change events or trims strings.
        /// </summary>
        public int IndentDetailId
        {
            // With no constructor declared, the language supplies a public parameterless one, so
            // new DocumentIndentDetailDTO() gives an object with IndentDetailId 0, SKUCode null,
            // Rate 0.0 and every list null.
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        public int IndentId
        {
            // The class overrides neither Equals nor GetHashCode, so two objects that both hold
            // IndentId 5 and identical other values still compare unequal and hash apart in a
            // dictionary.
            get { return indentid; }
            set { indentid = value; }
        }
        public short SlNo
        {
            get { return slno; }
            // A caller holding an int line number must cast it; unchecked, (short)40000 becomes
            // -25536, so a large count wraps to a negative line number here.
            set { slno = value; }
        }

        public int IndentDetailDocumentId
        {
            get { return indentdetaildocumentid; }
            set { indentdetaildocumentid = value; }
        }
        public int IndentDetailDocumentIndentId
        {
            get { return indentdetaildocumentindentid; }
            set { indentdetaildocumentindentid = value; }
        }
        public DateTime IndentDetailDocumentIndentDate
        {
            // The setter keeps the DateTime with its Kind, and DateTime equality compares ticks
            // only, so a Utc value and a Local value for the same instant differ unless the local
            // offset is zero.
            get { return indentdetaildocumentindentdate; }
            set { indentdetaildocumentindentdate = value; }
        }
        public string IndentDetailDocumentIndentNumber
        {
            get { return indentdetaildocumentindentnumber; }
            set { indentdetaildocumentindentnumber = value; }
        }
        public DateTime IndentDetailDocumentIndentReferenceDate
        {
            get { return indentdetaildocumentindentreferencedate; }
            set { indentdetaildocumentindentreferencedate = value; }
        }
        public string IndentDetailDocumentIndentReferenceNumber
        {
            get { return indentdetaildocumentindentreferencenumber; }
            set { indentdetaildocumentindentreferencenumber = value; }
        }
        public double IndentDetailDocumentPlannedQuantity
        {
            // A NaN set here stays NaN, and NaN == NaN is false, so equality tests on this value
            // fail for it; double.IsNaN detects that case.
            get { return indentdetaildocumentplannedquantity; }
            set { indentdetaildocumentplannedquantity = value; }
        }
        public int IndentDetailDocumentItemId
        {
            get { return indentdetaildocumentitemid; }
            set { indentdetaildocumentitemid = value; }
        }
        public int IndentDetailMMDetailDocumentDetailId
        {
            get { return indentdetailmmdetaildocumentdetailid; }
            set { indentdetailmmdetaildocumentdetailid = value; }
        }

        public int IndentDetailMMDetailDocumentId
        {
            get { return indentdetailmmdetaildocumentid; }
            set { indentdetailmmdetaildocumentid = value; }
        }
        public DateTime IndentDetailMMDetailDocumentDate
        {
            get { return indentdetailmmdetaildocumentdate; }
            set { indentdetailmmdetaildocumentdate = value; }
        }
        public string IndentDetailMMDetailDocumentNumber
        {
            get { return indentdetailmmdetaildocumentnumber; }
            set { indentdetailmmdetaildocumentnumber = value; }
        }

        public int IndentDetailMMDetailItemId
        {
            get { return indentdetailmmdetailitemid; }
            set { indentdetailmmdetailitemid = value; }
        }
        public string IndentDetailMMDetailItemCode
        {
            get { return indentdetailmmdetailitemcode; }
            set { indentdetailmmdetailitemcode = value; }
        }
        public string IndentDetailMMDetailItemName
        {
            get { return indentdetailmmdetailitemname; }
            set { indentdetailmmdetailitemname = value; }
        }

        /// <summary>
        /// This is independent of IndentDetailMMDetailDocumentDetailId; the two can hold different
        /// values.
        /// </summary>
        public int MMDetailDocumentDetailId
        {
            get { return mmdetaildocumentdetailid; }
            set { mmdetaildocumentdetailid = value; }
        }
        public int ProcessGroupId
        {
            get { return processgroupid; }
            set { processgroupid = value; }
        }
        public string ProcessGroupNumber
        {
            get { return processgroupnumber; }
            set { processgroupnumber = value; }
        }
        public DateTime ProcessGroupDate
        {
            get { return processgroupdate; }
            set { processgroupdate = value; }
        }
        public string ProcessGroupReferenceNumber
        {
            get { return processgroupreferencenumber; }
            set { processgroupreferencenumber = value; }
        }
        public DateTime ProcessGroupReferenceDate
        {
            get { return processgroupreferencedate; }
            set { processgroupreferencedate = value; }
        }
        public int WorkPlanDetailId
        {
            get { return workplandetailid; }
            set { workplandetailid = value; }
        }

        public int SKUId
        {
            // Setting SKUId does not touch SKUCode, SKUName or any other SKU field, so a reader
            // sees whatever was last set on each.
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int SKUColorId
        {
            get { return skucolorid; }
            set { skucolorid = value; }
        }
        public string SKUColorCode
        {
            get { return skucolorcode; }
            set { skucolorcode = value; }
        }
        public string SKUColorName
        {
            get { return skucolorname; }
            set { skucolorname = value; }
        }
        public int SKUProcessId
        {
            get { return skuprocessid; }
            set { skuprocessid = value; }
        }
        public string SKUProcessCode
        {
            get { return skuprocesscode; }
            set { skuprocesscode = value; }
        }
        public string SKUProcessName
        {
            get { return skuprocessname; }
            set { skuprocessname = value; }
        }
        public string SKUProcessRemarks
        {
            get { return skuprocessremarks; }
            set { skuprocessremarks = value; }
        }
        public int SKUProcessGSTTariffId
        {
            // This id can be set while the duty tariff code and name below stay null, since the
            // setters are unrelated.
            get { return skuprocessgsttariffid; }
            set { skuprocessgsttariffid = value; }
        }
        public string SKUProcessDutyTariffCode
        {
            get { return skuprocessdutytariffcode; }
            set { skuprocessdutytariffcode = value; }
        }
        public string SKUProcessDutyTariffName
        {
            get { return skuprocessdutytariffname; }
            set { skuprocessdutytariffname = value; }
        }
        public string SKUProcessDutyTariffRemarks
        {
            get { return skuprocessdutytariffremarks; }
            set { skuprocessdutytariffremarks = value; }
        }
        public int SKUProcessDutyTariffDutyDrawBackId
        {
            get { return skuprocessdutytariffdutydrawbackid; }
            set { skuprocessdutytariffdutydrawbackid = value; }
        }
        public string SKUProcessDutyTariffDutyDrawBackCode
        {
            get { return skuprocessdutytariffdutydrawbackcode; }
            set { skuprocessdutytariffdutydrawbackcode = value; }
        }
        public string SKUProcessDutyTariffDutyDrawBackName
        {
            get { return skuprocessdutytariffdutydrawbackname; }
            set { skuprocessdutytariffdutydrawbackname = value; }
        }
        public int SKUProcessDutyTariffDutyDrawBackTypeId
        {
            get { return skuprocessdutytariffdutydrawbacktypeid; }
            set { skuprocessdutytariffdutydrawbacktypeid = value; }
        }
        public byte SKUProcessDutyTariffType
        {
            get { return skuprocessdutytarifftype; }
            set { skuprocessdutytarifftype = value; }
        }
        public int SKUBrandId
        {
            get { return skubrandid; }
            set { skubrandid = value; }
        }
        public string SKUBrandCode
        {
            get { return skubrandcode; }
            set { skubrandcode = value; }
        }
        public string SKUBrandName
        {
            get { return skubrandname; }
            set { skubrandname = value; }
        }
        public string SKUPricePoint
        {
            get { return skupricepoint; }
            set { skupricepoint = value; }
        }
        public string SKUGrade
        {
            get { return skugrade; }
            set { skugrade = value; }
        }
        public string SKUSeason
        {
            get { return skuseason; }
            set { skuseason = value; }
        }
        public string SKUSpecs
        {
            get { return skuspecs; }
            set { skuspecs = value; }
        }
        public double SKUReed
        {
            get { return skureed; }
            // Measures read here are returned exactly as stored, with no unit conversion or
            // rounding.
            set { skureed = value; }
        }
        public double SKUPick
        {
            get { return skupick; }
            set { skupick = value; }
        }
        public double SKUEnds
        {
            get { return skuends; }
            set { skuends = value; }
        }
        public double SKUWidth
        {
            get { return skuwidth; }
            set { skuwidth = value; }
        }
        public double SKUHeight
        {
            get { return skuheight; }
            set { skuheight = value; }
        }
        public double SKULength
        {
            get { return skulength; }
            set { skulength = value; }
        }
        public double SKUWeight
        {
            get { return skuweight; }
            set { skuweight = value; }
        }
        public double SKUThickness
        {
            get { return skuthickness; }
            set { skuthickness = value; }
        }
        public int SKUCountId
        {
            get { return skucountid; }
            set { skucountid = value; }
        }
        public string SKUCountCode
        {
            get { return skucountcode; }
            set { skucountcode = value; }
        }
        public string SKUCountName
        {
            get { return skucountname; }
            set { skucountname = value; }
        }

        public int RoutingId
        {
            get { return routingid; }
            // RoutingId is not used to select entries of the Routing list; that list keeps
            // whatever it was given.
            set { routingid = value; }
        }
        public int LinkTypeId
        {
            get { return linktypeid; }
            set { linktypeid = value; }
        }
        public string EntityCode
        {
            get { return entitycode; }
            set { entitycode = value; }
        }
        public string EntityName
        {
            get { return entityname; }
            set { entityname = value; }
        }
        public double PlannedQuantity
        {
            get { return plannedquantity; }
            // Summing this value over many rows builds up rounding; adding 0.1 ten times gives
            // 0.9999999999999999, not 1.0.
            set { plannedquantity = value; }
        }
        public double Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public byte Priority
        {
            get { return priority; }
            // No clamp is applied, so any byte from 0 to 255 is stored and read back unchanged.
            set { priority = value; }
        }
        /// <summary>
        /// This is stored apart from Priority and is not computed from it. A value set on one is
        /// not seen on the other.
        /// </summary>
        public Gb4EnumDTO.IndentDetailPriority PriorityName
        {
            // Before any set, this returns (IndentDetailPriority)0, since an enum field defaults
            // to zero whether or not the enum names a member with that value.
            get { return priorityname; }
            set { priorityname = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public byte IndentBeamType
        {
            get { return indentbeamtype; }
            // Reading IndentBeamType never looks at IndentBeamTypeName; each returns its own
            // field.
            set { indentbeamtype = value; }
        }
        /// <summary>
        /// This is stored apart from IndentBeamType and is not derived from it, so both must be set
        /// together.
        /// </summary>
        public Gb4EnumDTO.IndentBeamType IndentBeamTypeName
        {
            // Before any set, this returns (IndentBeamType)0, for the same reason as PriorityName.
            get { return indentbeamtypename; }
            set { indentbeamtypename = value; }
        }
        public double RevisedWidth
        {
            get { return revisedwidth; }
            // A RevisedWidth of 0.0 looks the same as one never set, since 0.0 is the field's
            // default.
            set { revisedwidth = value; }
        }
        public int MachineTypeId
        {
            get { return machinetypeid; }
            set { machinetypeid = value; }
        }
        public string MachineTypeCode
        {
            get { return machinetypecode; }
            set { machinetypecode = value; }
        }
        public string MachineTypeName
        {
            get { return machinetypename; }
            set { machinetypename = value; }
        }
        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }
        public string MachineCode
        {
            get { return machinecode; }
            set { machinecode = value; }
        }
        public string MachineName
        {
            get { return machinename; }
            set { machinename = value; }
        }
        public int BeamLotId
        {
            get { return beamlotid; }
            set { beamlotid = value; }
        }
        public string BeamLotNumber
        {
            get { return beamlotnumber; }
            set { beamlotnumber = value; }
        }
        public double MetersPerPiece
        {
            get { return metersperpiece; }
            set { metersperpiece = value; }
        }
        public double WeavePick
        {
            get { return weavepick; }
            set { weavepick = value; }
        }
        public double WeaveWidth
        {
            get { return weavewidth; }
            set { weavewidth = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            // ItemId set here does not update IndentDetailDocumentItemId or
            // IndentDetailMMDetailItemId.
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
        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }
        public string DrawingNumber
        {
            get { return drawingnumber; }
            set { drawingnumber = value; }
        }
        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }
        public int ItemDutyTariffId
        {
            get { return itemdutytariffid; }
            // ItemDutyTariffId is independent of ItemDutyTariffDutyDrawbackId; each holds its own
            // value.
            set { itemdutytariffid = value; }
        }
        public string ItemDutyTariffCode
        {
            get { return itemdutytariffcode; }
            set { itemdutytariffcode = value; }
        }
        public string ItemDutyTariffName
        {
            get { return itemdutytariffname; }
            set { itemdutytariffname = value; }
        }
        public string ItemDutyTariffRemarks
        {
            get { return itemdutytariffremarks; }
            set { itemdutytariffremarks = value; }
        }
        /// <summary>
        /// The property spells Drawback with a lowercase b, unlike the
        /// SKUProcessDutyTariffDutyDrawBack members.
        /// </summary>
        public int ItemDutyTariffDutyDrawbackId
        {
            get { return itemdutytariffdutydrawbackid; }
            set { itemdutytariffdutydrawbackid = value; }
        }
        public byte ItemDutyTariffType
        {
            get { return itemdutytarifftype; }
            set { itemdutytarifftype = value; }
        }
        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }
        public double ItemLastPurchaseRate
        {
            get { return itemlastpurchaserate; }
            // This rate is stored as given, including negative or NaN values.
            set { itemlastpurchaserate = value; }
        }
        public DateTime ItemRevisedFrom
        {
            get { return itemrevisedfrom; }
            set { itemrevisedfrom = value; }
        }
        public DateTime ItemRevisedTo
        {
            get { return itemrevisedto; }
            set { itemrevisedto = value; }
        }
        public short ItemLeadTime
        {
            get { return itemleadtime; }
            // The value is a short, so anything above 32767 must be handled before the cast or it
            // wraps to a negative lead time.
            set { itemleadtime = value; }
        }
        public double ItemProcessingLeadTime
        {
            get { return itemprocessingleadtime; }
            set { itemprocessingleadtime = value; }
        }
        public double ItemMRPRate
        {
            get { return itemmrprate; }
            set { itemmrprate = value; }
        }
        public int ItemVatCommodityId
        {
            get { return itemvatcommodityid; }
            set { itemvatcommodityid = value; }
        }
        public string ItemVatCommodityCode
        {
            get { return itemvatcommoditycode; }
            set { itemvatcommoditycode = value; }
        }
        public string ItemVatCommodityName
        {
            get { return itemvatcommodityname; }
            set { itemvatcommodityname = value; }
        }
        public double ItemWeight
        {
            get { return itemweight; }
            set { itemweight = value; }
        }
        public string ItemDefaultCmsId
        {
            get { return itemdefaultcmsid; }
            // Null and an empty string are both accepted and kept as different values.
            set { itemdefaultcmsid = value; }
        }
        public int ItemModelId
        {
            get { return itemmodelid; }
            set { itemmodelid = value; }
        }
        public string ItemModelCode
        {
            get { return itemmodelcode; }
            set { itemmodelcode = value; }
        }
        public string ItemModelName
        {
            get { return itemmodelname; }
            set { itemmodelname = value; }
        }
        public string ItemModelShortName
        {
            get { return itemmodelshortname; }
            set { itemmodelshortname = value; }
        }
        public int ItemModelItemCategoryId
        {
            get { return itemmodelitemcategoryid; }
            set { itemmodelitemcategoryid = value; }
        }
        public string ItemModelItemCategoryCode
        {
            get { return itemmodelitemcategorycode; }
            set { itemmodelitemcategorycode = value; }
        }
        public string ItemModelItemCategoryName
        {
            get { return itemmodelitemcategoryname; }
            set { itemmodelitemcategoryname = value; }
        }
        public int ItemBrandId
        {
            get { return itembrandid; }
            set { itembrandid = value; }
        }
        public string ItemBrandCode
        {
            get { return itembrandcode; }
            set { itembrandcode = value; }
        }
        public string ItemBrandName
        {
            get { return itembrandname; }
            set { itembrandname = value; }
        }
        public string ModelDefaultCmsId
        {
            get { return modeldefaultcmsid; }
            set { modeldefaultcmsid = value; }
        }

        public byte GSTType
        {
            get { return gsttype; }
            // The byte is returned exactly as stored; no mapping to a name or enum is done here.
            set { gsttype = value; }
        }
        public byte ITCType
        {
            get { return itctype; }
            set { itctype = value; }
        }
        public int GSTTariffId
        {
            get { return gsttariffid; }
            set { gsttariffid = value; }
        }
        public string GSTTariffCode
        {
            get { return gsttariffcode; }
            set { gsttariffcode = value; }
        }
        public string GSTTariffName
        {
            get { return gsttariffname; }
            set { gsttariffname = value; }
        }
        public int GSTTableId
        {
            get { return gsttableid; }
            set { gsttableid = value; }
        }
        public string GSTTableCode
        {
            get { return gsttablecode; }
            set { gsttablecode = value; }
        }
        public string GSTTableName
        {
            get { return gsttablename; }
            set { gsttablename = value; }
        }
        public DateTime ReleaseDate
        {
            get { return releasedate; }
            // Setting ReleaseDate does not change ReleaseStatus, and ReleaseStatus does not clear
            // ReleaseDate.
            set { releasedate = value; }
        }
        public byte ReleaseStatus
        {
            get { return releasestatus; }
            set { releasestatus = value; }
        }
        public int NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        public string AllocationDescription
        {
            get { return allocationdescription; }
            set { allocationdescription = value; }
        }
        public string AllocationShortName
        {
            get { return allocationshortname; }
            set { allocationshortname = value; }
        }
        public int AllocationTypeId
        {
            get { return allocationtypeid; }
            set { allocationtypeid = value; }
        }
        public string AllocationTypeCode
        {
            get { return allocationtypecode; }
            set { allocationtypecode = value; }
        }
        public string AllocationTypeName
        {
            get { return allocationtypename; }
            set { allocationtypename = value; }
        }
        public int AllocationPartyId
        {
            get { return allocationpartyid; }
            set { allocationpartyid = value; }
        }
        public string AllocationPartyCode
        {
            get { return allocationpartycode; }
            set { allocationpartycode = value; }
        }
        public string AllocationPartyName
        {
            get { return allocationpartyname; }
            set { allocationpartyname = value; }
        }
        public int CallId
        {
            get { return callid; }
            // CallId and TaskId can hold any int, including negatives and 0.
            set { callid = value; }
        }
        public int TaskId
        {
            get { return taskid; }
            set { taskid = value; }
        }

        public int GenerateAllocationId
        {
            get { return generateallocationid; }
            // GenerateAllocationId is separate from AllocationId; setting one never fills the
            // other.
            set { generateallocationid = value; }
        }

        public int RoutingDetailId
        {
            get { return routingdetailid; }
            set { routingdetailid = value; }
        }

        /// <summary>
        /// The getter hands back the stored list itself, so changes made through it show up in this
        /// object; the setter keeps the caller's list rather than a copy.
        /// </summary>
        public List<DocumentNestingPlanDTO> NestingPlan
        {
            get { return nestingplan; }
            set { nestingplan = value; }
        }
        public List<DocumentRoutingDTO> Routing
        {
            // Assigning one object's Routing list to another object's Routing property makes both
            // hold the same list, so a later Add through either is seen by both; new
            // List<DocumentRoutingDTO>(source) keeps them apart.
            get { return routing; }
            set { routing = value; }
        }
        public List<FabricSimpleDTO> FabricItem
        {
            // Setting FabricItem to null is accepted, after which the getter returns null again.
            get { return fabricitem; }
            set { fabricitem = value; }
        }
        /// <summary>
        /// The property name ends in Array but the type is a List; the backing field is
        /// indentmaterial.
        /// </summary>
        public List<DocumentIndentMaterialDTO> IndentMaterialArray
        {
            get { return indentmaterial; }
            set { indentmaterial = value; }
        }
        public List<DocumentIndentResourceDTO> IndentResourceArray
        {
            get { return indentresource; }
            // Replacing this list through the setter drops the old reference from this object, but
            // anyone still holding that old list keeps it and its entries.
            set { indentresource = value; }
        }

        /// <summary>
        /// The backing field is indentreferencedto, not indentreference.
        /// </summary>
        public List<DocumentIndentReferenceDTO> IndentReferenceArray
        {
            get { return indentreferencedto; }
            set { indentreferencedto = value; }
        }

        public List<IndentRoutingParameterDTO> IndentRoutingParameterArray
        {
            get { return indentroutingparameter; }
            // Entries in this list are stored as given, so null entries or duplicates stay in the
            // list.
            set { indentroutingparameter = value; }
        }

        public List<WorkOrderLastBatchRejectionDTO> WorkOrderLastBatchRejectionArray
        {
            get { return workorderlastbatchrejectionarray; }
            // This list can be read while another part of the code is still adding to the same
            // instance, since no copy is taken on get or set.
            set { workorderlastbatchrejectionarray = value; }
        }

        public double CurrentStock
        {
            get { return currentstock; }
            // CurrentStock and the quantities are raw doubles, so a stock of 9.999999999 counts as
            // below a quantity of 10 in a direct comparison.
            set { currentstock = value; }
        }
        public string BOMCode
        {
            get { return bomcode; }
            // BOMCode and BOMName are set one by one; a new code leaves the old name in place
            // until it is set too.
            set { bomcode = value; }
        }
        public string BOMName
        {
            get { return bomname; }
            set { bomname = value; }
        }


        /// <summary>
        /// This property is declared after the BOM members, apart from the other lists, but it
        /// still reads and writes indentresourceparameter.
        /// </summary>
        public List<DocumentIndentResourceParameterDTO> IndentResourceParameterArray
        {
            get { return indentresourceparameter; }
            // Like the other lists, this one starts null and is returned as the same instance it
            // was given.
            set { indentresourceparameter = value; }
        }

        public string RoutingDetailRemarks
        {
            // This getter has no space before the closing brace, but it behaves like every other
            // getter in the class.
            get { return routingdetailremarks;}
            // Remarks of any length, including null, are stored unchanged.
            set { routingdetailremarks = value; }
        }
        #endregion
    }

}
