/*
 * Carries one flat record of inspection values as private fields behind plain get/set properties:
 * transaction type, inspection number and dates, work center, the from and to stores, load ids,
 * totals, item, SKU, lot, parameter set and quantity figures. It extends ReportPaginationDTO, so
 * an instance also carries whatever members that base type declares. No property validates,
 * converts or derives anything, so a value set is the value read back. Unset fields keep their C#
 * defaults: ids and quantities read 0, strings read null and dates read DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Inspection
{
    /// <summary>
    /// Every field is independent, so building a record means setting each property that is needed.
    /// None is filled in from another, such as a name from its id.
    /// </summary>
    public class SeparateInspectionDTO : ReportPaginationDTO
    {
        #region Variables

        /// <summary>
        /// The transaction type id, code and name are three separate fields, so changing the id
        /// leaves the code and name as they were until they are set too.
        /// </summary>
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int inspectionid;
        private string inspectionnumber;
        /// <summary>
        /// InspectionDate and ReferenceDate are non-nullable DateTime, so an unset date reads
        /// DateTime.MinValue, never null, and any test for "no date" has to compare against that
        /// value.
        /// </summary>
        private DateTime inspectiondate;
        private string inspectiontype;
        private int inspectionareaid;
        private int ouid;
        private int periodid;
        private string referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// The work center is also kept as id, code and name with no link between them, the same as
        /// the transaction type and both stores.
        /// </summary>
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        /// <summary>
        /// Nothing here checks that FromStoreId and ToStoreId differ, or that either is non-zero.
        /// </summary>
        private int fromstoreid;
        private string fromstorecode;
        private string fromstorename;
        private int tostoreid;
        private string tostorecode;
        private string tostorename;
        /// <summary>
        /// The three load ids are plain ints and read 0 when unset.
        /// </summary>
        private int loadbiztransactiontypeid;
        private int loadheaderobjecttypeid;
        private int loadheaderobjectid;
        /// <summary>
        /// TotalPackQuantity and TotalQuantity are stored values, not sums taken from the per-item
        /// quantities further down this class.
        /// </summary>
        private decimal totalpackquantity;
        private decimal totalquantity;
        private string remarks;
        /// <summary>
        /// Status is an unrestricted int, and any meaning of its values is defined outside this
        /// class.
        /// </summary>
        private int status;
        /// <summary>
        /// InspectionDetailId and SlNo sit beside InspectionId as separate ints, and nothing here
        /// checks that SlNo is unique or ordered.
        /// </summary>
        private int inspectiondetailid;
        private int slno;
        private int loadobjecttypeid;
        private int loadobjectid;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string itemdescription;
        private int skuid;
        private string skucode;
        private string skuname;
        private int lotid;
        private string lotnumber;
        /// <summary>
        /// Nothing checks that LotExpiryDate falls after LotDate; both default to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime lotdate;
        private DateTime lotexpirydate;
        private string lotremarks;
        /// <summary>
        /// MRPRate and ItemPostedCost are decimal, which holds base-10 fractions exactly, so a rate
        /// such as 12.35 is stored without binary rounding.
        /// </summary>
        private decimal mrprate;
        private decimal itempostedcost;
        private int parametersetid;
        private string paramtersetcode;
        private string parametersetname;
        private string parameterremarks;
        /// <summary>
        /// NoofSamples is a byte and so holds only 0 to 255. Assigning an int needs a cast, and an
        /// unchecked cast of 300 wraps to 44.
        /// </summary>
        private byte noofsamples;
        /// <summary>
        /// The quantities are not tied to each other here. For example, with DocumentQuantity 10
        /// and InspectedQuantity 8, ShortageQuantity still reads 0 unless a caller sets it to 2.
        /// </summary>
        private decimal documentquantity;
        private decimal inspectedquantity;
        private decimal shortagequantity;
        private decimal excessquantity;
        /// <summary>
        /// TotalPoints and TotalPointsAfter are two independent decimals, and neither is computed
        /// from the other.
        /// </summary>
        private decimal totalpoints;
        private decimal totalpointsafter;
        /// <summary>
        /// QCComparisonStatus is a byte with the same 0 to 255 range as NoofSamples, and no values
        /// are defined here.
        /// </summary>
        private byte qccomparisonstatus;
        /// <summary>
        /// Good, rejected, rework and other quantities are not checked to add up to
        /// InspectedQuantity or to any other figure.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;

        #endregion

        #region Public Properties        

        /// <summary>
        /// Property names differ from their fields only in case, as with BiztransactionTypeId over
        /// biztransactiontypeid. Anything that binds columns or members by name therefore sees the
        /// property spelling.
        /// </summary>
        public int BiztransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public string BiztransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        public string BiztransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        public int InspectionId
        {
            get { return inspectionid; }
            set { inspectionid = value; }
        }

        public string InspectionNumber
        {
            get { return inspectionnumber; }
            set { inspectionnumber = value; }
        }

        public DateTime InspectionDate
        {
            get { return inspectiondate; }
            set { inspectiondate = value; }
        }

        public string InspectionType
        {
            get { return inspectiontype; }
            set { inspectiontype = value; }
        }

        public int InspectionAreaId
        {
            get { return inspectionareaid; }
            set { inspectionareaid = value; }
        }

        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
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

        public int LoadBiztransactionTypeId
        {
            get { return loadbiztransactiontypeid; }
            set { loadbiztransactiontypeid = value; }
        }

        public int LoadHeaderObjectTypeId
        {
            get { return loadheaderobjecttypeid; }
            set { loadheaderobjecttypeid = value; }
        }

        public int LoadHeaderObjectId
        {
            get { return loadheaderobjectid; }
            set { loadheaderobjectid = value; }
        }

        public decimal TotalPackQuantity
        {
            get { return totalpackquantity; }
            set { totalpackquantity = value; }
        }

        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public int InspectionDetailId
        {
            get { return inspectiondetailid; }
            set { inspectiondetailid = value; }
        }

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public int LoadObjectTypeId
        {
            get { return loadobjecttypeid; }
            set { loadobjecttypeid = value; }
        }

        public int LoadObjectId
        {
            get { return loadobjectid; }
            set { loadobjectid = value; }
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

        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }

        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }

        public int SKUId
        {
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

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        public DateTime LotDate
        {
            get { return lotdate; }
            set { lotdate = value; }
        }

        public DateTime LotExpiryDate
        {
            get { return lotexpirydate; }
            set { lotexpirydate = value; }
        }

        public string LotRemarks
        {
            get { return lotremarks; }
            set { lotremarks = value; }
        }

        public decimal ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }

        public decimal MRPRate
        {
            get { return mrprate; }
            set { mrprate = value; }
        }

        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }

        public string ParamterSetCode
        {
            get { return paramtersetcode; }
            set { paramtersetcode = value; }
        }

        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }

        public string ParameterRemarks
        {
            get { return parameterremarks; }
            set { parameterremarks = value; }
        }

        /// <summary>
        /// The setter takes a byte, so the 0 to 255 limit is enforced by the type itself rather
        /// than by a check.
        /// </summary>
        public byte NoofSamples
        {
            get { return noofsamples; }
            set { noofsamples = value; }
        }

        public decimal DocumentQuantity
        {
            get { return documentquantity; }
            set { documentquantity = value; }
        }

        public decimal InspectedQuantity
        {
            get { return inspectedquantity; }
            set { inspectedquantity = value; }
        }

        public decimal ShortageQuantity
        {
            get { return shortagequantity; }
            set { shortagequantity = value; }
        }

        public decimal ExcessQuantity
        {
            get { return excessquantity; }
            set { excessquantity = value; }
        }

        public decimal TotalPoints
        {
            get { return totalpoints; }
            set { totalpoints = value; }
        }

        public decimal TotalPointsAfter
        {
            get { return totalpointsafter; }
            set { totalpointsafter = value; }
        }

        public byte QCComparisonStatus
        {
            get { return qccomparisonstatus; }
            set { qccomparisonstatus = value; }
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

        /// <summary>
        /// Each setter writes only its own field, so setting OtherQuantity changes no other
        /// property and no total.
        /// </summary>
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }

        #endregion
    }
}
