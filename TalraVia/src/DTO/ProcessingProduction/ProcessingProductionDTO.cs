/*
 * Holds one processing production header together with its child collections: a list of
 * ProcessingDetailDTO and a list of ProductionItemDTO. Each ProductionItemDTO in turn holds its
 * own ProductionMaterialDTO list, which forms a three-level tree of header, items and materials.
 * Every member is a plain get/set property. Nothing here computes totals from the children or
 * fills a child's ProcessingProductionId when it is added. Most reference ids start at -1, two
 * dates are stamped with DateTime.UtcNow at construction, and the child lists start empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.ProcessingProduction
{
    /// <summary>
    /// Because this is a class, the instance and the lists it holds are shared by reference with
    /// anyone given the object.
    /// </summary>
    public class ProcessingProductionDTO
    {
        private int processingproductionid;
        public int ProcessingProductionId
        {
            get { return processingproductionid; }
            set { processingproductionid = value; }
        }

        /// <summary>
        /// The initializer runs when each instance is constructed. A new object therefore carries
        /// its own creation time, with Kind Utc, until a caller assigns a date. Other dates in this
        /// class, such as JobCardJobCardDate, stay at DateTime.MinValue instead.
        /// </summary>
        private DateTime processingproductionprocessingproductiondate = DateTime.UtcNow;
        public DateTime ProcessingProductionProcessingProductionDate
        {
            get { return processingproductionprocessingproductiondate; }
            set { processingproductionprocessingproductiondate = value; }
        }

        /// <summary>
        /// Starts at -1. The related OUCode and OUName start as null and are not looked up from
        /// this id.
        /// </summary>
        private int ouid = -1;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        private int biztransactiontypeid = -1;
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private string biztransactiontypecode;
        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        private string biztransactiontypename;
        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        /// <summary>
        /// Starts at 0, although BizTransactionTypeId starts at -1. An unset class id and an unset
        /// type id therefore read differently.
        /// </summary>
        private int biztransactiontypebiztransactiontypeclassid;
        public int BizTransactionTypeBIZTransactionTypeClassId
        {
            get { return biztransactiontypebiztransactiontypeclassid; }
            set { biztransactiontypebiztransactiontypeclassid = value; }
        }

        /// <summary>
        /// Held as a byte, so values range from 0 to 255. The class does not limit it to any
        /// narrower set.
        /// </summary>
        private byte biztransactiontypenogenerationtype;
        public byte BizTransactionTypeNOGenerationType
        {
            get { return biztransactiontypenogenerationtype; }
            set { biztransactiontypenogenerationtype = value; }
        }

        private string processingproductionproductionnumber;
        public string ProcessingProductionProductionNumber
        {
            get { return processingproductionproductionnumber; }
            set { processingproductionproductionnumber = value; }
        }

        private string processingproductionreferencenumber;
        public string ProcessingProductionReferenceNumber
        {
            get { return processingproductionreferencenumber; }
            set { processingproductionreferencenumber = value; }
        }

        /// <summary>
        /// Like the production date, this field is stamped with DateTime.UtcNow at construction. A
        /// header built without an explicit reference date reports its creation time.
        /// </summary>
        private DateTime processingproductionreferencedate = DateTime.UtcNow;
        public DateTime ProcessingProductionReferenceDate
        {
            get { return processingproductionreferencedate; }
            set { processingproductionreferencedate = value; }
        }

        private int workcenterid = -1;
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        private string workcentercode;
        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        private string workcentername;
        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        private int storeid = -1;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        /// <summary>
        /// A byte with no restriction here. Any value from 0 to 255 can be stored.
        /// </summary>
        private byte processingproductiontype;
        public byte ProcessingProductionType
        {
            get { return processingproductiontype; }
            set { processingproductiontype = value; }
        }

        private int jobcardid = -1;
        public int JobCardId
        {
            get { return jobcardid; }
            set { jobcardid = value; }
        }

        /// <summary>
        /// No initializer, so this holds DateTime.MinValue until set. The same applies to
        /// JobCardLotLotDate.
        /// </summary>
        private DateTime jobcardjobcarddate;
        public DateTime JobCardJobCardDate
        {
            get { return jobcardjobcarddate; }
            set { jobcardjobcarddate = value; }
        }

        private string jobcardjobcardnumber;
        public string JobCardJobCardNumber
        {
            get { return jobcardjobcardnumber; }
            set { jobcardjobcardnumber = value; }
        }

        /// <summary>
        /// JobCardLotId and LotId further down are separate fields, both starting at -1. Setting
        /// one does not update the other, nor their lot number strings.
        /// </summary>
        private int jobcardlotid = -1;
        public int JobCardLotId
        {
            get { return jobcardlotid; }
            set { jobcardlotid = value; }
        }

        private string jobcardlotlotnumber;
        public string JobCardLotLotNumber
        {
            get { return jobcardlotlotnumber; }
            set { jobcardlotlotnumber = value; }
        }

        private DateTime jobcardlotlotdate;
        public DateTime JobCardLotLotDate
        {
            get { return jobcardlotlotdate; }
            set { jobcardlotlotdate = value; }
        }

        private int jobcardstoreid = -1;
        public int JobCardStoreId
        {
            get { return jobcardstoreid; }
            set { jobcardstoreid = value; }
        }

        private string jobcardstorename;
        public string JobCardStoreName
        {
            get { return jobcardstorename; }
            set { jobcardstorename = value; }
        }

        private int jobcardbiztransactiontypeid = -1;
        public int JobCardBizTransactionTypeId
        {
            get { return jobcardbiztransactiontypeid; }
            set { jobcardbiztransactiontypeid = value; }
        }

        /// <summary>
        /// The first-lot and last-lot markers are bytes, not bools. The type accepts any value from
        /// 0 to 255, and the two fields are independent, so both can be set at once.
        /// </summary>
        private byte processingproductionisfirstlot;
        public byte ProcessingProductionIsFirstLot
        {
            get { return processingproductionisfirstlot; }
            set { processingproductionisfirstlot = value; }
        }

        private byte processingproductionislastlot;
        public byte ProcessingProductionIsLastLot
        {
            get { return processingproductionislastlot; }
            set { processingproductionislastlot = value; }
        }

        private int lotid = -1;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotlotnumber;
        public string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        private int processid = -1;
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private string processcode;
        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private string processname;
        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        /// <summary>
        /// Stored apart from LotLotNumber and JobCardLotLotNumber. The three lot number strings are
        /// never synchronised with each other.
        /// </summary>
        private string processingproductionlotnumber;
        public string ProcessingProductionLotNumber
        {
            get { return processingproductionlotnumber; }
            set { processingproductionlotnumber = value; }
        }

        /// <summary>
        /// The header totals are stored values. They are not summed from ProductionItemArray, so
        /// they reflect only what a caller assigned.
        /// </summary>
        private double processingproductiontotalinputquantity;
        public double ProcessingProductionTotalInputQuantity
        {
            get { return processingproductiontotalinputquantity; }
            set { processingproductiontotalinputquantity = value; }
        }

        private double processingproductiontotaloutputquantity;
        public double ProcessingProductionTotalOutputQuantity
        {
            get { return processingproductiontotaloutputquantity; }
            set { processingproductiontotaloutputquantity = value; }
        }

        private string processingproductionremarks;
        public string ProcessingProductionRemarks
        {
            get { return processingproductionremarks; }
            set { processingproductionremarks = value; }
        }

        /// <summary>
        /// The created and modified audit fields have no initializers. Their ids start at 0 and
        /// their dates at DateTime.MinValue until set.
        /// </summary>
        private int processingproductioncreatedbyid;
        public int ProcessingProductionCreatedById
        {
            get { return processingproductioncreatedbyid; }
            set { processingproductioncreatedbyid = value; }
        }

        private DateTime processingproductioncreatedon;
        public DateTime ProcessingProductionCreatedOn
        {
            get { return processingproductioncreatedon; }
            set { processingproductioncreatedon = value; }
        }

        private int processingproductionmodifiedbyid;
        public int ProcessingProductionModifiedById
        {
            get { return processingproductionmodifiedbyid; }
            set { processingproductionmodifiedbyid = value; }
        }

        private DateTime processingproductionmodifiedon;
        public DateTime ProcessingProductionModifiedOn
        {
            get { return processingproductionmodifiedon; }
            set { processingproductionmodifiedon = value; }
        }

        private byte processingproductionstatus;
        public byte ProcessingProductionStatus
        {
            get { return processingproductionstatus; }
            set { processingproductionstatus = value; }
        }

        /// <summary>
        /// Held as short, so the version ranges from -32768 to 32767. Nothing here increments it
        /// automatically.
        /// </summary>
        private short processingproductionversion;
        public short ProcessingProductionVersion
        {
            get { return processingproductionversion; }
            set { processingproductionversion = value; }
        }

        /// <summary>
        /// Starts as an empty list, so reading it on a fresh instance never yields null. The setter
        /// stores the caller's list reference itself, so later changes to that list show through
        /// this property, and assigning null makes the getter return null.
        /// </summary>
        private List<ProcessingDetailDTO> processingdetail = new List<ProcessingDetailDTO>();
        public List<ProcessingDetailDTO> ProcessingDetailArray
        {
            get { return processingdetail; }
            set { processingdetail = value; }
        }

        /// <summary>
        /// Behaves like ProcessingDetailArray. Adding a ProductionItemDTO here does not set that
        /// item's ProcessingProductionId.
        /// </summary>
        private List<ProductionItemDTO> productionitem = new List<ProductionItemDTO>();
        public List<ProductionItemDTO> ProductionItemArray
        {
            get { return productionitem; }
            set { productionitem = value; }
        }
    }
}
