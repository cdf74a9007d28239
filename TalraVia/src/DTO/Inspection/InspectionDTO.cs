/*
 * Holds one inspection header and its child rows as a single object graph. Scalar header values
 * sit alongside id, code and name copies for OU, period, transaction type, work center, the from
 * and to stores and the load header object type. It also has audit fields and two lists of child
 * DTOs, one for detail lines and one for workers. The properties are pass-through accessors with
 * no validation or derived values, so any agreement between, say, header totals and detail lines
 * is up to the code that fills the object. Both lists start empty, so a freshly constructed header
 * can be iterated without null checks.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Inspection
{
    public class InspectionDTO
    {
        private int inspectionid;
        private DateTime inspectiondate;
        /// <summary>
        /// Each related entity is carried as an id plus code and name copies. Setting one of them
        /// does not update the others, so the caller must assign all three together to keep them
        /// consistent.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;
        private int periodid;
        private string periodcode;
        private string periodname;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// Holds the class id of the transaction type next to its id, code and name; the property
        /// exposing it is named BizTransactionTypeBIZTransactionTypeClassId.
        /// </summary>
        private int biztransactiontypebiztransactiontypeclassid;
        private string inspectionreferencenumber;
        private DateTime inspectionreferencedate;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        /// <summary>
        /// From and to store ids are independent ints; nothing here requires them to differ or to
        /// be set at all.
        /// </summary>
        private int fromstoreid;
        private string fromstorecode;
        private string fromstorename;
        private int tostoreid;
        private string tostorecode;
        private string tostorename;
        private string inspectionnumber;
        private int inspectionareaid;
        private string inspectionareaarea;
        private string inspectioninspectiontype;
        /// <summary>
        /// The load header object is stored as an id and a name, and its type separately as an id,
        /// code and name, so both groups have to be filled for a complete header.
        /// </summary>
        private int loadbiztransactiontypeid;
        private int loadheaderobjecttypeid;
        private string loadheaderobjecttypecode;
        private string loadheaderobjecttypename;
        private int inspectionloadheaderobjectid;
        private string inspectionloadheaderobjectname;
        /// <summary>
        /// Totals are doubles set by the caller, not sums over InspectionDetailArray. After detail
        /// rows are edited, these totals keep their old values until they are assigned again.
        /// </summary>
        private double inspectiontotalpackquantity;
        private double inspectiontotalquantity;
        private string inspectionremarks;
        /// <summary>
        /// Audit fields hold the creating and modifying user ids and their DateTime stamps. They
        /// stay 0 or DateTime.MinValue until assigned.
        /// </summary>
        private int inspectioncreatedbyid;
        private DateTime inspectioncreatedon;
        private int inspectionmodifiedbyid;
        private DateTime inspectionmodifiedon;
        /// <summary>
        /// Sort order is a short (-32768 to 32767), status a byte (0 to 255) and version a short;
        /// the meaning of the status values is not defined in this class.
        /// </summary>
        private short inspectionsortorder;
        private byte inspectionstatus;
        private short inspectionversion;
        /// <summary>
        /// Both child lists are created together with the object, so the getters return an empty
        /// list rather than null; only a setter call passing null can make them null.
        /// </summary>
        private List<InspectionDetailDTO> inspectiondetail = new List<InspectionDetailDTO>();
        private List<InspectionWorkerDetailDTO> inspectionworkerdetail = new List<InspectionWorkerDetailDTO>();

        /// <summary>
        /// Zero until assigned. Detail and worker rows carry their own InspectionId, which is not
        /// synced from this value.
        /// </summary>
        public int InspectionId
        {
            get { return inspectionid; }
            set { inspectionid = value; }
        }

        public DateTime InspectionDate
        {
            get { return inspectiondate; }
            set { inspectiondate = value; }
        }

        /// <summary>
        /// OUId and the other id fields default to 0 when never set; the class gives 0 no special
        /// meaning.
        /// </summary>
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        public string PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }
        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public int BizTransactionTypeBIZTransactionTypeClassId
        {
            get { return biztransactiontypebiztransactiontypeclassid; }
            set { biztransactiontypebiztransactiontypeclassid = value; }
        }
        public string InspectionReferenceNumber
        {
            get { return inspectionreferencenumber; }
            set { inspectionreferencenumber = value; }
        }

        public DateTime InspectionReferenceDate
        {
            get { return inspectionreferencedate; }
            set { inspectionreferencedate = value; }
        }

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }
        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }
        public int FromStoreId
        {
            get { return fromstoreid; }
            set { fromstoreid = value; }
        }

        public string FromStoreCode
        {
            get { return fromstorecode; }
            set { fromstorecode = value; }
        }
        public string FromStoreName
        {
            get { return fromstorename; }
            set { fromstorename = value; }
        }
        public int ToStoreId
        {
            get { return tostoreid; }
            set { tostoreid = value; }
        }
        public string ToStoreCode
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }
        public string ToStoreName
        {
            get { return tostorename; }
            set { tostorename = value; }
        }
        /// <summary>
        /// The inspection number is null until set; nothing in this class generates it.
        /// </summary>
        public string InspectionNumber
        {
            get { return inspectionnumber; }
            set { inspectionnumber = value; }
        }

        public int InspectionAreaId
        {
            get { return inspectionareaid; }
            set { inspectionareaid = value; }
        }

        /// <summary>
        /// Area text and inspection type are free strings; no fixed set of values is checked here.
        /// </summary>
        public string InspectionAreaArea
        {
            get { return inspectionareaarea; }
            set { inspectionareaarea = value; }
        }
        public string InspectionInspectionType
        {
            get { return inspectioninspectiontype; }
            set { inspectioninspectiontype = value; }
        }
        public int LoadBizTransactionTypeId
        {
            get { return loadbiztransactiontypeid; }
            set { loadbiztransactiontypeid = value; }
        }

        public int LoadHeaderObjectTypeId
        {
            get { return loadheaderobjecttypeid; }
            set { loadheaderobjecttypeid = value; }
        }

        public string LoadHeaderObjectTypeCode
        {
            get { return loadheaderobjecttypecode; }
            set { loadheaderobjecttypecode = value; }
        }

        public string LoadHeaderObjectTypeName
        {
            get { return loadheaderobjecttypename; }
            set { loadheaderobjecttypename = value; }
        }
        public int InspectionLoadHeaderObjectId
        {
            get { return inspectionloadheaderobjectid; }
            set { inspectionloadheaderobjectid = value; }
        }

        public string InspectionLoadHeaderObjectName
        {
            get { return inspectionloadheaderobjectname; }
            set { inspectionloadheaderobjectname = value; }
        }
        public double InspectionTotalPackQuantity
        {
            get { return inspectiontotalpackquantity; }
            set { inspectiontotalpackquantity = value; }
        }

        public double InspectionTotalQuantity
        {
            get { return inspectiontotalquantity; }
            set { inspectiontotalquantity = value; }
        }

        public string InspectionRemarks
        {
            get { return inspectionremarks; }
            set { inspectionremarks = value; }
        }
        public int InspectionCreatedById
        {
            get { return inspectioncreatedbyid; }
            set { inspectioncreatedbyid = value; }
        }

        public DateTime InspectionCreatedOn
        {
            get { return inspectioncreatedon; }
            set { inspectioncreatedon = value; }
        }

        public int InspectionModifiedById
        {
            get { return inspectionmodifiedbyid; }
            set { inspectionmodifiedbyid = value; }
        }

        public DateTime InspectionModifiedOn
        {
            get { return inspectionmodifiedon; }
            set { inspectionmodifiedon = value; }
        }
        public short InspectionSortOrder
        {
            get { return inspectionsortorder; }
            set { inspectionsortorder = value; }
        }
        public byte InspectionStatus
        {
            get { return inspectionstatus; }
            set { inspectionstatus = value; }
        }
        public short InspectionVersion
        {
            get { return inspectionversion; }
            set { inspectionversion = value; }
        }

        /// <summary>
        /// The setter stores the given list reference itself rather than a copy, so later changes
        /// made through either the caller's reference or this property are visible through both.
        /// </summary>
        public List<InspectionDetailDTO> InspectionDetailArray
        {
            get { return inspectiondetail; }
            set { inspectiondetail = value; }
        }
        /// <summary>
        /// The same reference-sharing rule as for InspectionDetailArray applies to the worker list.
        /// </summary>
        public List<InspectionWorkerDetailDTO> InspectionWorkerDetailArray
        {
            get { return inspectionworkerdetail; }
            set { inspectionworkerdetail = value; }
        }
    }
}
