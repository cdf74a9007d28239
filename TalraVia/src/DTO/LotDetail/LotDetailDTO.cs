/*
 * Holds one lot detail row. It records which business transaction, object header and object the
 * row belongs to, the lot and item it refers to, and quantity fields for good, rejected, rework,
 * other, planned and stock amounts. It also records where the stock sits by OU, store, party
 * branch and bin. It is a plain data holder with a private field behind every property and no
 * logic of its own. Every property is virtual, so a subclass can override any getter or setter one
 * at a time. The defaults matter: most reference ids start at -1, several strings start empty
 * rather than null, and the expiry date starts in the far future.
 */
using System;

namespace TalraVia.DTO.LotDetail
{
   public class LotDetailDTO
    {
       /// <summary>
       /// LotDetailId and the three type ids below start at 0, while lotid, lotitemid, packid,
       /// ouid, storeid, partybranchid, usedinlotid, reasonid and binid start at -1; a test for an
       /// unset id has to use the value that matches that field.
       /// </summary>
       private int lotdetailid;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;

        /// <summary>
        /// Each referenced entity is carried as an id plus a code and a name; the strings are not
        /// tied to the id, so setting ObjectHeaderTypeId alone leaves the code and name unchanged.
        /// </summary>
        private int objectheadertypeid;
        private string objectheadertypecode;
        private string objectheadertypename;


        private int lotdetailobjectheaderid;

        private int objecttypeid;
        private string objecttypecode;
        private string objecttypename;

        private int lotdetailobjectid;
        /// <summary>
        /// The serial number is Int16, so it holds at most 32767; a larger int cast into it wraps
        /// around unless the code runs in a checked context.
        /// </summary>
        private Int16 lotdetailslno;
        /// <summary>
        /// The lot id and lot number start at -1 and an empty string, so a new row reads as having
        /// no lot, and its number needs no null guard.
        /// </summary>
        private int lotid = -1;
        private string lotlotnumber = "";
        private double lotlottypelotnumbersize;
        private string lotlottypeprefix;
        private string lotlottypesuffix;
        private string lotlottypefromnumber;
        private int lotitemid = -1;
        /// <summary>
        /// The quantity fields are independent doubles; nothing here keeps LotDetailQuantity equal
        /// to the sum of the good, rejected, rework and other quantities, so any such relation has
        /// to be kept by whoever sets them.
        /// </summary>
        private double lotdetailquantity;
        private double lotdetailgoodquantity;
        private double lotdetailrejectedquantity;
        private double lotdetailreworkquantity;
        private double lotdetailotherquantity;

        private int packid = -1;
        private string packcode;
        private string packname;
        private double lotdetailpackquantity;

        private int ouid = -1;
        private string oucode;
        private string ouname;

        private int storeid = -1;
        private string storecode;
        private string storename;

        private int partybranchid = -1;
        private string partybranchcode;
        private string partybranchname;

        /// <summary>
        /// These type fields are bytes with no initializer, so they start at 0; nothing here
        /// restricts them to particular values.
        /// </summary>
        private byte lotdetaillocationtype;
        private byte lotdetailstockposttype;
        private byte lotdetailmaterialownershiptype;
        /// <summary>
        /// The reference and stock-ledger dates default to DateTime.MinValue, unlike the expiry
        /// date below.
        /// </summary>
        private DateTime lotdetailreferencedate;
        private DateTime lotdetailstockledgerdate;

        private string lotdetailstockledgernumber;

        private string lotdetailreferencenumber;
        private int usedinlotid = -1;
        private string usedinlotlotnumber = "";
        private int reasonid = -1;
        private string reasoncode;
        private string reasonname;
        /// <summary>
        /// Remarks starts as an empty string while the reason code and name start as null, so code
        /// that concatenates or trims these must handle null for the latter only.
        /// </summary>
        private string remarks = "";
        private double lotdetailmarkedgoodquantity;
        /// <summary>
        /// This default is built directly as a date, so it does not depend on the current
        /// culture. The expiry starts at the last day of year 9999, which is effectively
        /// "no expiry".
        /// </summary>
        private DateTime lotdetailexpirydate = new DateTime(9999, 12, 31);
        private double lotdetaild3;
        private double lotdetaild4;
        private double lotdetailitempostedcost;
        private double lotmrprate;
        private int tmpitemid;
        private int tmpskuid;
        private int tmpslno;
        private double lotdetailplannedquantity;
        /// <summary>
        /// This is the only decimal quantity here, so moving values between it and the double
        /// quantities needs an explicit cast; converting a double outside decimal's range, or NaN,
        /// throws OverflowException.
        /// </summary>
        private decimal lotdetailstockquantity;
        /// <summary>
        /// An int flag defaulting to 1 rather than a bool, so a fresh row starts with the flag set,
        /// and values other than 0 and 1 can still be stored.
        /// </summary>
        private int isplannedquantitytobezeroinlotdetail = 1;
        /// <summary>
        /// The bin id and bin number use the same -1 and empty-string defaults as the lot fields.
        /// </summary>
        private int binid = -1;
        private string binnumber = "";
        private double lotdetaild1;
        private double lotdetaild2;
        private double lotdetaild5;
        /// <summary>
        /// These three info strings start empty, so on a new instance they read as "" rather than
        /// null unless a caller assigns null.
        /// </summary>
        private string lotinfokrm = "";
        private string lotinfoproductcode = "";
        private string lotinfodgsetslno = "";

       /// <summary>
       /// Each property maps one to one onto a field above and adds no checks, so any value,
       /// including null strings and negative quantities, is stored as given.
       /// </summary>
       public virtual int LotDetailId { get { return lotdetailid; } set { lotdetailid = value; } }
       public virtual int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public virtual string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        public virtual string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }

        public virtual int ObjectHeaderTypeId { get { return objectheadertypeid; } set { objectheadertypeid = value; } }
        public virtual string ObjectHeaderTypeCode { get { return objectheadertypecode; } set { objectheadertypecode = value; } }
        public virtual string ObjectHeaderTypeName { get { return objectheadertypename; } set { objectheadertypename = value; } }


        public virtual int LotDetailObjectHeaderId { get { return lotdetailobjectheaderid; } set { lotdetailobjectheaderid = value; } }

        public virtual int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public virtual string ObjectTypeCode { get { return objecttypecode; } set { objecttypecode = value; } }
        public virtual string ObjectTypeName { get { return objecttypename; } set { objecttypename = value; } }

        public virtual int LotDetailObjectId { get { return lotdetailobjectid; } set { lotdetailobjectid = value; } }

        public virtual Int16 LotDetailSlNo { get { return lotdetailslno; } set { lotdetailslno = value; } }

        public virtual int LotId { get { return lotid; } set { lotid = value; } }
        public virtual string LotLotNumber { get { return lotlotnumber; } set { lotlotnumber = value; } }
        public virtual double LotLotTypeLotNumberSize { get { return lotlottypelotnumbersize; } set { lotlottypelotnumbersize = value; } }
        public virtual string LotLotTypePrefix { get { return lotlottypeprefix; } set { lotlottypeprefix = value; } }
        public virtual string LotLotTypeSuffix { get { return lotlottypesuffix; } set { lotlottypesuffix = value; } }
        public virtual string LotLotTypeFromNumber { get { return lotlottypefromnumber; } set { lotlottypefromnumber = value; } }
        public virtual int LotItemId { get { return lotitemid; } set { lotitemid = value; } }
        public virtual double LotDetailQuantity { get { return lotdetailquantity; } set { lotdetailquantity = value; } }
        public virtual double LotDetailGoodQuantity { get { return lotdetailgoodquantity; } set { lotdetailgoodquantity = value; } }
        public virtual double LotDetailRejectedQuantity { get { return lotdetailrejectedquantity; } set { lotdetailrejectedquantity = value; } }
        public virtual double LotDetailReworkQuantity { get { return lotdetailreworkquantity; } set { lotdetailreworkquantity = value; } }
        public virtual double LotDetailOtherQuantity { get { return lotdetailotherquantity; } set { lotdetailotherquantity = value; } }


        public virtual int PackId { get { return packid; } set { packid = value; } }
        public virtual string PackCode { get { return packcode; } set { packcode = value; } }
        public virtual string PackName { get { return packname; } set { packname = value; } }
        public virtual double LotDetailPackQuantity { get { return lotdetailpackquantity; } set { lotdetailpackquantity = value; } }

        public virtual int OUId { get { return ouid; } set { ouid = value; } }
        public virtual string OUCode { get { return oucode; } set { oucode = value; } }
        public virtual string OUName { get { return ouname; } set { ouname = value; } }

        public virtual int StoreId { get { return storeid; } set { storeid = value; } }
        public virtual string StoreCode { get { return storecode; } set { storecode = value; } }
        public virtual string StoreName { get { return storename; } set { storename = value; } }

        public virtual int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public virtual string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public virtual string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }

        public virtual string LotDetailStockLedgerNumber { get { return lotdetailstockledgernumber; } set { lotdetailstockledgernumber = value; } }
        public virtual string LotDetailReferenceNumber { get { return lotdetailreferencenumber; } set { lotdetailreferencenumber = value; } }
        public virtual DateTime LotDetailStockLedgerDate { get { return lotdetailstockledgerdate; } set { lotdetailstockledgerdate = value; } }
        public virtual DateTime LotDetailReferenceDate { get { return lotdetailreferencedate; } set { lotdetailreferencedate = value; } }

        public virtual byte LotDetailLocationType { get { return lotdetaillocationtype; } set { lotdetaillocationtype = value; } }
        public virtual byte LotDetailStockPostType { get { return lotdetailstockposttype; } set { lotdetailstockposttype = value; } }
        public virtual byte LotDetailMaterialOwnerShipType { get { return lotdetailmaterialownershiptype; } set { lotdetailmaterialownershiptype = value; } }
        public virtual int UsedInLotId { get { return usedinlotid; } set { usedinlotid = value; } }
        public virtual string UsedInLotLotNumber { get { return usedinlotlotnumber; } set { usedinlotlotnumber = value; } }
        public virtual int ReasonId { get { return reasonid; } set { reasonid = value; } }
        public virtual string ReasonCode { get { return reasoncode; } set { reasoncode = value; } }
        public virtual string ReasonName { get { return reasonname; } set { reasonname = value; } }
        public virtual string Remarks { get { return remarks; } set { remarks = value; } }
        /// <summary>
        /// DateTime is a value type, so this never returns null; an unset expiry reads as the
        /// far-future default.
        /// </summary>
        public virtual DateTime LotDetailExpiryDate { get { return lotdetailexpirydate; } set { lotdetailexpirydate = value; } }
        public virtual double LotDetailMarkedGoodQuantity { get { return lotdetailmarkedgoodquantity; } set { lotdetailmarkedgoodquantity = value; } }
        public virtual double LotDetailD3 { get { return lotdetaild3; } set { lotdetaild3 = value; } }
        public virtual double LotDetailD4 { get { return lotdetaild4; } set { lotdetaild4 = value; } }
        public virtual double LotDetailItemPostedCost { get { return lotdetailitempostedcost; } set { lotdetailitempostedcost = value; } }
        public virtual double LotMRPRate { get { return lotmrprate; } set { lotmrprate = value; } }

        /// <summary>
        /// These three plain ints start at 0 and are not linked to LotItemId or LotDetailSlNo;
        /// setting one does not change the other.
        /// </summary>
        public virtual int TMPItemId { get { return tmpitemid; } set { tmpitemid = value; } }
        public virtual int TMPSKUId { get { return tmpskuid; } set { tmpskuid = value; } }
        public virtual int TMPSlNo { get { return tmpslno; } set { tmpslno = value; } }

        public virtual double LotDetailPlannedQuantity { get { return lotdetailplannedquantity; } set { lotdetailplannedquantity = value; } }
        public virtual decimal LotDetailStockQuantity { get { return lotdetailstockquantity; } set { lotdetailstockquantity = value; } }
        public virtual int IsPlannedQuantityToBeZeroInLotDetail { get { return isplannedquantitytobezeroinlotdetail; } set { isplannedquantitytobezeroinlotdetail = value; } }

        public virtual int BinId { get { return binid; } set { binid = value; } }
        public virtual string BinNumber { get { return binnumber; } set { binnumber = value; } }

        public virtual double LotDetailD1 { get { return lotdetaild1; } set { lotdetaild1 = value; } }
        public virtual double LotDetailD2 { get { return lotdetaild2; } set { lotdetaild2 = value; } }
        public virtual double LotDetailD5 { get { return lotdetaild5; } set { lotdetaild5 = value; } }
        public virtual string LotInfoKRM { get { return lotinfokrm; } set { lotinfokrm = value; } }
        public virtual string LotInfoProductCode { get { return lotinfoproductcode; } set { lotinfoproductcode = value; } }
        public virtual string LotInfoDgSetSlNo { get { return lotinfodgsetslno; } set { lotinfodgsetslno = value; } }

    }
}
