/*
 * Carries one flattened row for a document line pending delivery: header fields (document, OU,
 * party, references), the detail line and its item, quantities and weights, and the source store,
 * location and city. It also holds the delivery target, lot, address, route and payment data.
 * Every member is a private field behind a plain get/set property with no validation, conversion
 * or cross-field logic, so each value reads back exactly as last assigned. Totals, weights and
 * quantities are stored independently and never recomputed from one another. Unset members keep C#
 * defaults except SkuId and RouteId, which start at -1.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Header and line identifiers sit side by side in one flat instance, and nothing here groups
    /// or links instances, so any grouping by DocumentId has to be done by the caller.
    /// </summary>
    public class LoadPendingInDeliveryDTO
    {
        /// <summary>
        /// Left at 0 when never assigned; unlike SkuId and RouteId further down, the id fields of
        /// this class have no -1 initialiser, so an explicit 0 cannot be told apart from an unset
        /// id.
        /// </summary>
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int ouid;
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

        /// <summary>
        /// DateTime fields like this one read DateTime.MinValue when never set, so a caller
        /// checking for a missing date has to compare against that value, since a DateTime cannot
        /// be null.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        private DateTime referencedate;
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        /// <summary>
        /// The party reference number and date are a separate pair from ReferenceNumber and
        /// ReferenceDate above; setting one pair leaves the other untouched.
        /// </summary>
        private string partyreferencenumber;
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        private DateTime partyreferencedate;
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        /// <summary>
        /// Party id, code, name, short name and branch id are stored independently; nothing checks
        /// that PartyCode or PartyName match PartyId.
        /// </summary>
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private string partyshortname;
        public string PartyShortName
        {
            get { return partyshortname; }
            set { partyshortname = value; }
        }

        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        /// <summary>
        /// Line-level fields start here; SlNo below is a short, so values above 32767 cannot be
        /// stored and a wider source value must be narrowed before assignment.
        /// </summary>
        private int doucmentdetailid;
        public int DocumentDetailId
        {
            get { return doucmentdetailid; }
            set { doucmentdetailid = value; }
        }

        private short slno;
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private string itemshortname;
        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }

        private string itemdescription;
        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }

        /// <summary>
        /// ActualQuantity and TransactionActualQuantity are two independent decimals; no conversion
        /// factor is applied between them here, so whichever one the caller fills is what reads
        /// back.
        /// </summary>
        private decimal actualquantity;
        public decimal ActualQuantity
        {
            get { return actualquantity; }
            set { actualquantity = value; }
        }

        private decimal transactionactualquantity;
        public decimal TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }

        /// <summary>
        /// Required and planned delivery dates are separate; assigning PlanDeliveryDate does not
        /// touch RequiredDeliveryDate, and both read DateTime.MinValue until set.
        /// </summary>
        private DateTime requireddeliverydate;
        public DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }

        private DateTime plandeliverydate;
        public DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }

        /// <summary>
        /// Per-item weights and the totals below are not linked: TotalGrossWeight and TotalQuantity
        /// are not computed from ItemGrossWeight, GoodQuantity or ActualQuantity, so changing a
        /// line value leaves the totals as they were until the caller sets them too.
        /// </summary>
        private decimal itemnetweight;
        public decimal ItemNetWeight
        {
            get { return itemnetweight; }
            set { itemnetweight = value; }
        }

        private decimal goodquantity;
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        private decimal itemgrossweight;
        public decimal ItemGrossWeight
        {
            get { return itemgrossweight; }
            set { itemgrossweight = value; }
        }

        private decimal totalgrossweight;
        public decimal TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }

        private decimal totalquantity;
        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }

        /// <summary>
        /// Store, location and city each come as an id, code and name triple with no consistency
        /// check among the three.
        /// </summary>
        private int storeid;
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

        private int locationid;
        public int LocationId
        {
            get { return locationid; }
            set { locationid = value; }
        }

        private string locationcode;
        public string LocationCode
        {
            get { return locationcode; }
            set { locationcode = value; }
        }

        private string locationname;
        public string LocationName
        {
            get { return locationname; }
            set { locationname = value; }
        }

        private int cityid;
        public int CityId
        {
            get { return cityid; }
            set { cityid = value; }
        }

        private string citycode;
        public string CityCode
        {
            get { return citycode; }
            set { citycode = value; }
        }

        private string cityname;
        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }

        /// <summary>
        /// Stored as a byte, so any status code must fit 0 to 255; unset it reads 0, which cannot
        /// be told apart from an explicit code 0. DeliveryType, StockPostType and ModeOfPayment
        /// follow the same rule.
        /// </summary>
        private byte deliverystatus;
        public byte DeliveryStatus
        {
            get { return deliverystatus; }
            set { deliverystatus = value; }
        }

        /// <summary>
        /// The delivery OU and delivery store are held apart from OUId and StoreId above, so one
        /// instance can name different source and delivery units.
        /// </summary>
        private int deliveryouid;
        public int DeliveryOUId
        {
            get { return deliveryouid; }
            set { deliveryouid = value; }
        }

        private string deliveryoucode;
        public string DeliveryOUCode
        {
            get { return deliveryoucode; }
            set { deliveryoucode = value; }
        }

        private string deliveryouname;
        public string DeliveryOUName
        {
            get { return deliveryouname; }
            set { deliveryouname = value; }
        }

        private byte deliverytype;
        public byte DeliveryType
        {
            get { return deliverytype; }
            set { deliverytype = value; }
        }

        private int deliverystoreid;
        public int DeliveryStoreId
        {
            get { return deliverystoreid; }
            set { deliverystoreid = value; }
        }

        private string deliverystorecode;
        public string DeliveryStoreCode
        {
            get { return deliverystorecode; }
            set { deliverystorecode = value; }
        }

        private string deliverystorename;
        public string DeliveryStoreName
        {
            get { return deliverystorename; }
            set { deliverystorename = value; }
        }

        /// <summary>
        /// Both backing fields are declared together ahead of their properties; DeliveryQty is
        /// separate from ActualQuantity and the totals, and nothing here keeps them in step.
        /// </summary>
        private decimal deliveryqty;
        private string deliveryinstructions;

        public decimal DeliveryQty
        {
            get { return deliveryqty; }
            set { deliveryqty = value; }
        }

        public string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }

        /// <summary>
        /// Lot number, id and detail id are stored independently; with no lot assigned, LotNumber
        /// reads null while LotId and LotDetailId read 0.
        /// </summary>
        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private int lotdetailid;
        public int LotDetailId
        {
            get { return lotdetailid; }
            set { lotdetailid = value; }
        }

        /// <summary>
        /// The address is held as five free-text lines plus zip, phone and mobile strings further
        /// down; each unset line reads null, so code that concatenates or formats the address must
        /// handle nulls.
        /// </summary>
        private int addressid;
        public int AddressId
        {
            get { return addressid; }
            set { addressid = value; }
        }

        private string addressline1;
        public string AddressLine1
        {
            get { return addressline1; }
            set { addressline1 = value; }
        }

        private string addressline2;
        public string AddressLine2
        {
            get { return addressline2; }
            set { addressline2 = value; }
        }

        private string addressline3;
        public string AddressLine3
        {
            get { return addressline3; }
            set { addressline3 = value; }
        }

        private string addressline4;
        public string AddressLine4
        {
            get { return addressline4; }
            set { addressline4 = value; }
        }

        private string addressline5;
        public string AddressLine5
        {
            get { return addressline5; }
            set { addressline5 = value; }
        }

        private string itemremarks;
        public string ItemRemarks
        {
            get { return itemremarks; }
            set { itemremarks = value; }
        }

        private DateTime createdon;
        public DateTime CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }

        /// <summary>
        /// The explicit 0 matches the short default, so it changes nothing; the field holds values
        /// only within -32768 to 32767.
        /// </summary>
        private short deliverytime = 0;
        public short DeliveryTime
        {
            get { return deliverytime; }
            set { deliverytime = value; }
        }

        private byte stockposttype;
        public byte StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        /// <summary>
        /// Starts at -1 rather than 0, so an instance whose SkuId was never assigned reads -1, not
        /// 0; RouteId below is initialised the same way.
        /// </summary>
        private int skuid = -1;
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        /// <summary>
        /// A plain decimal with no link to ModeOfPayment; nothing here clears it when the payment
        /// mode changes.
        /// </summary>
        private decimal codamount;
        public decimal CODAmount
        {
            get { return codamount; }
            set { codamount = value; }
        }

        private string addresszipcode;
        public string AddressZipCode
        {
            get { return addresszipcode; }
            set { addresszipcode = value; }
        }

        private string addressphonenumber;
        public string AddressPhoneNumber
        {
            get { return addressphonenumber; }
            set { addressphonenumber = value; }
        }

        private string addressmobilenumber;
        public string AddressMobileNumber
        {
            get { return addressmobilenumber; }
            set { addressmobilenumber = value; }
        }

        /// <summary>
        /// Count is a settable int, not a computed count of anything in this object; it reads
        /// whatever the caller stored, 0 by default.
        /// </summary>
        private int count;
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        private decimal packquantity;
        public decimal PackQuantity
        {
            get { return packquantity; }
            set { packquantity = value; }
        }

        private int routeid = -1;
        public int RouteId
        {
            get { return routeid; }
            set { routeid = value; }
        }

        private string routecode;
        public string RouteCode
        {
            get { return routecode; }
            set { routecode = value; }
        }

        private string routename;
        public string RouteName
        {
            get { return routename; }
            set { routename = value; }
        }

        private byte modeofpayment;
        public byte ModeOfPayment
        {
            get { return modeofpayment; }
            set { modeofpayment = value; }
        }

        /// <summary>
        /// TotalNetValue and TotalNetWeight, like the other totals, are stored values and not sums
        /// computed here.
        /// </summary>
        private decimal totalnetvalue;
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }
                
        private decimal totalnetweight;
        public decimal TotalNetWeight
        {
            get { return totalnetweight; }
            set { totalnetweight = value; }
        }

        /// <summary>
        /// StockQuantity is independent of the delivery and actual quantities above; no check
        /// compares them, so a delivery quantity larger than stock is accepted.
        /// </summary>
        private decimal stockquantity;
        public decimal StockQuantity
        {
            get { return stockquantity; }
            set { stockquantity = value; }
        }
        
    }
}
