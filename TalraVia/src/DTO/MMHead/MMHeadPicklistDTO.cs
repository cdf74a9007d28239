/*
 * Holds one picklist entry as stored values. These include a generic Id and Name pair, the
 * picklist's own id, date, number and reference, and the party and item. It also holds quantities
 * and amendment serial numbers, status, transporter and driver, a party reference, totals,
 * allocation, the last modifier and a business type id. Every property just reads and writes its
 * field, and none is derived from another. None has a default other than 0, null or
 * DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadPicklistDTO
    {
         private int id;
         /// <summary>
         /// Id and Name are separate from MMHeadPicklistId and MMHeadPicklistNumber, so setting one
         /// pair leaves the other untouched.
         /// </summary>
         public int Id
        {
            get { return id; }
            set
            { id = value; }
         }

         private string name;
         public string Name
        {
            get { return name; }
            set
            { name = value; }
         }

         private int mmheadpicklistid;
         public int MMHeadPicklistId
         {
             get { return mmheadpicklistid; }
             set { mmheadpicklistid = value; }
         }


         //Transaction Date
         private DateTime mmheadpicklistdate;
         public DateTime MMHeadPicklistDate
         {
             get { return mmheadpicklistdate; }
             set { mmheadpicklistdate = value; }
         }

         //Document Number
         private string mmheadpicklistnumber;
         public string MMHeadPicklistNumber
         {
             get { return mmheadpicklistnumber; }
             set { mmheadpicklistnumber = value; }
         }

         //MMHeadPartyReferenceNumber
         private string mmheadpicklistreferencenumber;
         /// <summary>
         /// MMHeadPicklistReferenceNumber and MMHeadPicklistReferenceDate are stored apart from
         /// PartyReferenceNumber and PartyReferenceDate further down, so the two reference pairs
         /// can hold different values.
         /// </summary>
         public string MMHeadPicklistReferenceNumber
         {
             get { return mmheadpicklistreferencenumber; }
             set { mmheadpicklistreferencenumber = value; }
         }

         //MMHeadPartyReferenceDate
         private DateTime mmheadpicklistreferencedate;
         public DateTime MMHeadPicklistReferenceDate
         {
             get { return mmheadpicklistreferencedate; }
             set { mmheadpicklistreferencedate = value; }
         }


         private int mmheadpartyid;
         public int MMHeadPartyId
         {
             get { return mmheadpartyid; }
             set { mmheadpartyid = value; }
         }

         //MMHeadPartyCode
         private string mmheadpartycode;
         public string MMHeadPartyCode
         {
             get { return mmheadpartycode; }
             set { mmheadpartycode = value; }
         }

         //MMHeadPartyName
         private string mmheadpartyname;
         public string MMHeadPartyName
         {
             get { return mmheadpartyname; }
             set { mmheadpartyname = value; }
         }

         private int mmheaditemid;
         public int MMHeadItemId
         {
             get { return mmheaditemid; }
             set { mmheaditemid = value; }
         }

         private string mmheaditemcode;
         public string MMHeadItemCode
         {
             get { return mmheaditemcode; }
             set { mmheaditemcode = value; }
         }


         //MMHeadItemName
         private string mmheaditemname;
         public string MMHeadItemName
         {
             get { return mmheaditemname; }
             set { mmheaditemname = value; }
         }

         /// <summary>
         /// A double, while MMHeadTotalQuantity1 holds a decimal. They are separate fields, so
         /// writing one does not update the other.
         /// </summary>
         private double mmheadtotalquantity;
         public double MMHeadTotalQuantity
         {
             get { return mmheadtotalquantity; }
             set { mmheadtotalquantity = value; }
         }

         /// <summary>
         /// Nothing links this to MMHeadTotalQuantity, so the caller must work out any difference
         /// between the total and actual quantity.
         /// </summary>
         private double mmheadtransactionactualquantity;
         public double MMHeadTransactionActualQuantity
         {
             get { return mmheadtransactionactualquantity; }
             set { mmheadtransactionactualquantity = value; }
         }

         private decimal mmheadtotalquantity1;
         public decimal MMHeadTotalQuantity1
         {
             get { return mmheadtotalquantity1; }
             set { mmheadtotalquantity1 = value; }
         }


         /// <summary>
         /// A short holds -32768 to 32767. MMHeadAmendmentSlNo1 stores an int instead, and the two
         /// are not kept in step, so a value of 40000 fits only in MMHeadAmendmentSlNo1.
         /// </summary>
         private short mmheadamendmentslno;
         public short MMHeadAmendmentSlNo
         {
             get { return mmheadamendmentslno; }
             set { mmheadamendmentslno = value; }
         }

         private int mmheadamendmentslno1;
         public int MMHeadAmendmentSlNo1
         {
             get { return mmheadamendmentslno1; }
             set
             {
                 mmheadamendmentslno1 = value;
             }
         }

         private string status;
         public string Status
         {
             get { return status; }
             set { status = value; }
         }

         /// <summary>
         /// TransporterId and TransporterName, and DriverId and DriverName, are separate pairs, and
         /// nothing checks that a name matches its id.
         /// </summary>
         private int transporterid;
         public int TransporterId
         {
             get { return transporterid; }
             set { transporterid = value; }
         }

         private string transportername;
         public string TransporterName
         {
             get { return transportername; }
             set { transportername = value; }
         }

         private int driverid;
         public int DriverId
         {
             get { return driverid; }
             set { driverid = value; }
         }

         private string drivername;
         public string DriverName
         {
             get { return drivername; }
             set { drivername = value; }
         }

        private string partyreferencenumber;
         public string PartyReferenceNumber
         {
             get { return partyreferencenumber; }
             // The extra braces inside this setter only form a nested block, and the setter stores
             // the value as the others do. PartyReferenceDate's setter has the same form.
             set
             {
                 { partyreferencenumber = value; }
             }
         }

        private DateTime partyreferencedate;
         public DateTime PartyReferenceDate
         {
             get { return partyreferencedate; }
             set
             {
                 { partyreferencedate = value; }
             }
         }

        private decimal totalnetvalue;
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set
            { totalnetvalue = value; }
        }

        /// <summary>
        /// AllocationId and AllocationName are stored apart, and nothing fills the name from the
        /// id.
        /// </summary>
        private int allocationid;
        public int AllocationId
        {
            get { return allocationid; }
            set
            { allocationid = value; }
        }


        private string allocationname;
        public string AllocationName
        {
            get { return allocationname; }
            set
            { allocationname = value; }
        }


        /// <summary>
        /// A string, so it holds whatever identifier the caller supplies, not a numeric user id.
        /// </summary>
        private string modifiedby;
        public string ModifiedBy
        {
            get { return modifiedby; }
            set
            { modifiedby = value; }
        }

        /// <summary>
        /// TotalBillValue and TotalNetValue are independent decimals, and neither is computed from
        /// the quantities or from the other.
        /// </summary>
        private decimal totalbillvalue;
        public decimal TotalBillValue
        {
            get { return totalbillvalue; }
            set
            { totalbillvalue = value; }
        }

         /// <summary>
         /// No -1 default here, so an instance never given a type reads 0.
         /// </summary>
         private int biztypeid;
         public int BizTypeId
         {
             get { return biztypeid; }
             set { biztypeid = value; }
         }
    }
}
