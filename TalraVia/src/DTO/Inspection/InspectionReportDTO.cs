/*
 * Holds one flattened row of an inspection report. The row combines header values (number, date,
 * transaction type, stores, reference, users), detail values (item, SKU, lot, pack, quantities,
 * points) and one defect's id, code and name. It inherits ReportPaginationDTO, so it carries
 * whatever paging members that base class defines alongside these fields. Quantities and points
 * are decimal here, while InspectionDetailDTO keeps the matching values as double, so copying
 * between the two needs explicit conversion.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Inspection
{
    public class InspectionReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Transaction class, subclass and transaction ids are separate ints; nothing here relates
        /// them to BIZTransactionTypeId.
        /// </summary>
        private int biztransactionclassid;
        private int biztransactionsubclassid;
        private int biztransactionid;
        private int inspectiondetailid;
        private string inspectionnumber;
        /// <summary>
        /// Exposed through the property spelt InsPectionDate. The property name differs from the
        /// other DTOs only in letter case, so code that binds by name has to use that exact
        /// spelling.
        /// </summary>
        private DateTime inspectiondate;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private string itemcode;
        private string itemname;
        private string packnumber;
        /// <summary>
        /// The party branch is carried as a code and a name only, with no id field.
        /// </summary>
        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// Defect id, code and name hold a single defect per row.
        /// </summary>
        private int defectid;
        private string defectcode;
        private string defectname;
        /// <summary>
        /// Decimal quantities: an explicit (decimal) cast from a double converts a value such as
        /// 12.5 to 12.5m. The cast throws OverflowException for NaN, infinities or magnitudes
        /// beyond decimal's range of about 7.9e28.
        /// </summary>
        private decimal documentquantity;
        private decimal inspectionquantity;
        private decimal shortagequantity;
        /// <summary>
        /// TotalPoints, Mark, PointPerDefect, TotalPointsAfter and QuantityMark are independent
        /// decimals; none is computed from the others in this class.
        /// </summary>
        private decimal totalpoints;
        private decimal mark;
        private decimal totalpointsafter;
        private decimal pointperdefect;
        /// <summary>
        /// PointsAfter is a short, unlike the decimal TotalPointsAfter, so it cannot hold a
        /// fractional value. Casting 12.5m to short truncates it to 12.
        /// </summary>
        private short pointsafter;
        /// <summary>
        /// The detail serial number is an int here, while InspectionDetailDTO stores
        /// InspectionDetailSlNo as a short. Widening short to int is implicit, but the reverse
        /// needs a cast.
        /// </summary>
        private int detailslno;
        private decimal quantitymark;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Good, rejected, rework and other quantities are stored as given; their sum is not
        /// checked against InspectionQuantity.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        private string lotnumber;
        private string referencenumber;
        /// <summary>
        /// The reference date is DateTime.MinValue until set, and there is no reference id field
        /// alongside it.
        /// </summary>
        private DateTime referencedate;
        private string fromstorename;
        private string tostorename;
        /// <summary>
        /// Stores, unit of measure and users are carried by name only; CreatedByName and
        /// ModifiedByName stand where InspectionDTO holds user ids.
        /// </summary>
        private string uomname;
        private string createdbyname;
        private string modifiedbyname;
        /// <summary>
        /// Property names here use their own casing (BIZ..., SKU..., UOM...) rather than the Biz,
        /// Sku and Uom casing of the other inspection DTOs, so a case-sensitive name match between
        /// them fails.
        /// </summary>
        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }
        public int BIZTransactionSubClassId
        {
            get { return biztransactionsubclassid; }
            set { biztransactionsubclassid = value; }
        }
        public int BIZTransactionId
        {
            get { return biztransactionid; }
            set { biztransactionid = value; }
        }
        public int InspectionDetailId
        {
            get { return inspectiondetailid; }
            set { inspectiondetailid = value; }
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
        public string InspectionNumber
        {
            get { return inspectionnumber; }
            set { inspectionnumber = value; }
        }
        public DateTime InsPectionDate
        {
            get { return inspectiondate; }
            set { inspectiondate = value; }
        }
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        public int DefectId
        {
            get { return defectid; }
            set { defectid = value; }
        }
        public string DefectCode
        {
            get { return defectcode; }
            set { defectcode = value; }
        }
        public string DefectName
        {
            get { return defectname; }
            set { defectname = value; }
        }
        public decimal DocumentQuantity
        {
            get { return documentquantity; }
            set { documentquantity = value; }
        }
        public decimal InspectionQuantity
        {
            get { return inspectionquantity; }
            set { inspectionquantity = value; }
        }
        public decimal ShortageQuantity
        {
            get { return shortagequantity; }
            set { shortagequantity = value; }
        }
        public decimal TotalPoints
        {
            get { return totalpoints; }
            set { totalpoints = value; }
        }
        public decimal Mark
        {
            get { return mark; }
            set { mark = value; }
        }
        public decimal PointPerDefect
        {
            get { return pointperdefect; }
            set { pointperdefect = value; }
        }
        public decimal TotalPointsAfter
        {
            get { return totalpointsafter; }
            set { totalpointsafter = value; }
        }
        public short PointsAfter
        {
            get { return pointsafter; }
            set { pointsafter = value; }
        }
        public int DetailSLNO
        {
            get { return detailslno; }
            set { detailslno = value; }
        }
        public decimal QuantityMark
        {
            get { return quantitymark; }
            set { quantitymark = value; }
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
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        public string FromStoreName
        {
            get { return fromstorename; }
            set { fromstorename = value; }
        }
        public string ToStoreName
        {
            get { return tostorename; }
            set { tostorename = value; }
        }
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }
        public string ModifiedByName
        {
            get { return modifiedbyname; }
            set { modifiedbyname = value; }
        }
    }
}
