/*
 * Carries one line of available excise duty credit: the source document and its reference, the
 * party, account and duty-paid branch, the duty-paid bill, the item and its tariff, and the
 * quantities and duty figures for that line. Every property is a bare get/set over its own field.
 * Nothing here computes an amount from a percentage or a balance from its original, so each figure
 * is only as consistent as whatever fills it. NumberOfRecords and Label are per-object values
 * carried alongside the line data.
 */
using System;

namespace TalraVia.DTO.DutyTariff
{
    public class ExciseDutyCreditAvailableDTO
    {
         private Int32 documentid;
         private string documentnumber;
         private DateTime documentdate;
         private string referencenumber;
         private DateTime referencedate;
         private Int32 partyid;
         private string accountcode;
         private string accountname;
         private Int32 dutypaidpartybranchid;
         private string partybranchcode;
         private string partybranchname;
         private string dutypaidbillnumber;
         /// <summary>
         /// DateTime is a value type, so an unassigned date such as this reads as
         /// DateTime.MinValue, never null.
         /// </summary>
         private DateTime dutypaidbilldate;
         private Int16 slno;
         private Int32 itemid;
         private string itemcode;
         private string itemname;
         private Int32 dutytariffid;
         private string dutytariffcode;
         private Decimal quantity;
         /// <summary>
         /// Kept separately from quantity with no link between them, so a balance above the
         /// quantity or below zero is stored as given.
         /// </summary>
         private Decimal balancequantity;
         private Decimal dutyamount;
         /// <summary>
         /// Likewise independent of dutyamount; changing one leaves the other as it was.
         /// </summary>
         private Decimal balancedutyamount;
         /// <summary>
         /// The percentage and amount pairs below are stored side by side without derivation. For
         /// example, setting DutyPercentage to 10 on an AssesableValue of 1000 leaves
         /// AssesableDutyAmount at 0 until it is set to 100 separately.
         /// </summary>
         private Decimal assesablevalue;
         private Decimal dutypercentage;
         private Decimal assesabledutyamount;
         private Decimal addldutypercentage;
         private Decimal addldutyamount;
         private Decimal servicetaxpercentage;
         private Decimal servicetaxamount;
         /// <summary>
         /// These fields differ from their properties only in letter case (CESSpercentage versus
         /// CESSPercentage). C# treats them as separate identifiers, so a rename must keep the pair
         /// distinct.
         /// </summary>
         private Decimal CESSpercentage;
         private Decimal CESSamount;
         private Decimal HECESSpercentage;
         private Decimal HECESSdutyamount;
         /// <summary>
         /// Plain int with no range check; any value, negative included, is accepted.
         /// </summary>
         private Int32 type;
         /// <summary>
         /// Stored as Int64 and exposed as long, which are the same type, so counts above
         /// Int32.MaxValue fit.
         /// </summary>
         private Int64 numberofrecords;

        public Int32 DocumentId 
        { 
            get{return this.documentid ;}
            set{this.documentid =value;}
        }
        public string DocumentNumber 
        { 
            get{return this.documentnumber ;}
            set{this.documentnumber =value;}
        }
        public DateTime DocumentDate 
        { 
            get{return this.documentdate ;}
            set{this.documentdate =value;}
        }
        public string ReferenceNumber 
        { 
            get{return this.referencenumber ;}
            set{this.referencenumber =value;}
        }
        public DateTime ReferenceDate 
        { 
            get{return this.referencedate ;}
            set{this.referencedate =value;}
        }
        public Int32 PartyId 
        { 
            get{return this.partyid ;}
            set{this.partyid =value;}
        }
        public string AccountCode 
        { 
            get{return this.accountcode ;}
            set{this.accountcode =value;}
        }
        public string AccountName 
        { 
            get{return this.accountname ;}
            set{this.accountname =value;}
        }
        public Int32 DutyPaidPartyBranchId 
        { 
            get{return this.dutypaidpartybranchid ;}
            set{this.dutypaidpartybranchid =value;}
        }
        public string PartyBranchCode 
        { 
            get{return this.partybranchcode ;}
            set{this.partybranchcode =value;}
        }
        public string PartyBranchName 
        { 
            get{return this.partybranchname ;}
            set{this.partybranchname =value;}
        }
        public string DutyPaidBillNumber 
        { 
            get{return this.dutypaidbillnumber ;}
            set{this.dutypaidbillnumber =value;}
        }
        public DateTime DutyPaidBillDate 
        { 
            get{return this.dutypaidbilldate ;}
            set{this.dutypaidbilldate =value;}
        }
        /// <summary>
        /// Int16, so serial numbers above 32767 do not fit, and assigning a wider int needs an
        /// explicit cast.
        /// </summary>
        public Int16 SlNo 
        { 
            get{return this.slno ;}
            set{this.slno =value;}
        }
        public Int32 ItemId 
        { 
            get{return this.itemid ;}
            set{this.itemid =value;}
        }
        public string ItemCode 
        { 
            get{return this.itemcode ;}
            set{this.itemcode =value;}
        }
        public string ItemName 
        { 
            get{return this.itemname ;}
            set{this.itemname =value;}
        }
        public Int32 DutyTariffId 
        { 
            get{return this.dutytariffid ;}
            set{this.dutytariffid =value;}
        }
        public string DutyTariffCode 
        { 
            get{return this.dutytariffcode ;}
            set{this.dutytariffcode =value;}
        }
        public Decimal Quantity 
        { 
            get{return this.quantity ;}
            set{this.quantity =value;}
        }
        public Decimal BalanceQuantity 
        { 
            get{return this.balancequantity ;}
            set{this.balancequantity =value;}
        }
        public Decimal DutyAmount 
        { 
            get{return this.dutyamount ;}
            set{this.dutyamount =value;}
        }
        public Decimal BalanceDutyAmount 
        { 
            get{return this.balancedutyamount ;}
            set{this.balancedutyamount =value;}
        }
        public Decimal AssesableValue 
        { 
            get{return this.assesablevalue ;}
            set{this.assesablevalue =value;}
        }
        public Decimal DutyPercentage 
        { 
            get{return this.dutypercentage ;}
            set{this.dutypercentage =value;}
        }
        public Decimal AssesableDutyAmount 
        { 
            get{return this.assesabledutyamount ;}
            set{this.assesabledutyamount =value;}
        }
        public Decimal AddlDutyPercentage 
        { 
            get{return this.addldutypercentage ;}
            set{this.addldutypercentage =value;}
        }
        public Decimal AddlDutyAmount 
        { 
            get{return this.addldutyamount ;}
            set{this.addldutyamount =value;}
        }
        public Decimal ServiceTaxPercentage 
        { 
            get{return this.servicetaxpercentage ;}
            set{this.servicetaxpercentage =value;}
        }
        public Decimal ServiceTaxAmount 
        { 
            get{return this.servicetaxamount ;}
            set{this.servicetaxamount =value;}
        }
        public Decimal CESSPercentage 
        { 
            get{return this.CESSpercentage ;}
            set{this.CESSpercentage =value;}
        }
        public Decimal CESSAmount 
        { 
            get{return this.CESSamount ;}
            set{this.CESSamount =value;}
        }
        public Decimal HECESSPercentage 
        { 
            get{return this.HECESSpercentage ;}
            set{this.HECESSpercentage =value;}
        }
        public Decimal HECESSDutyAmount 
        { 
            get{return this.HECESSdutyamount ;}
            set{this.HECESSdutyamount =value;}
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

         public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so reading Label on a fresh object yields
        /// text that can be concatenated or compared without a null check.
        /// </summary>
        private string label = "";
        /// <summary>
        /// Virtual, so a derived class can replace how Label is read and stored; this getter and
        /// setter only use the label field.
        /// </summary>
        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }
    }
}
