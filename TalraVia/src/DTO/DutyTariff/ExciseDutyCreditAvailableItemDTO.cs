/*
 * Carries one item-level line of available excise duty credit. It holds document and reference
 * dates and numbers, the account with its short name, the item with its unit of measure and
 * tariff, the duty-paid branch and bill, and the quantity, balance and duty figures. It has the
 * same duty and cess fields as ExciseDutyCreditAvailableDTO but no document id, party id, serial
 * number or Type. Neither class derives from the other, so values move between them one property
 * at a time. Each property is a bare get/set with no validation or derivation.
 */
using System;

namespace TalraVia.DTO.DutyTariff
{
    public class ExciseDutyCreditAvailableItemDTO
    {
         private DateTime documentdate;
         private string documentnumber;
         private DateTime referencedate;
         private string referencenumber;
         private string accountcode;
         private string accountname;
         /// <summary>
         /// Only this item variant carries a short account name; like the other strings it stays
         /// null until assigned.
         /// </summary>
         private string accountshortname;
         private Int32 itemid;
         private string itemcode;
         private string itemname;
         /// <summary>
         /// Unit of measure held as text; nothing here checks it against the quantity fields.
         /// </summary>
         private string uom;
         private Int32 dutytariffid;
         private string dutytariffcode;
         /// <summary>
         /// The branch id is held apart from its code and name, so setting one does not update the
         /// others.
         /// </summary>
         private Int32 dutypaidpartybranchid;
         private string partybranchcode;
         private string partybranchname;
         private string dutypaidbillnumber;
         /// <summary>
         /// Unassigned DateTime fields read as DateTime.MinValue, because DateTime is a value type
         /// and cannot be null.
         /// </summary>
         private DateTime dutypaidbilldate;
         /// <summary>
         /// Quantity and its balance are independent decimals, and no code here keeps the balance
         /// between zero and the quantity. For example, a quantity of 50 with a balance of 80 is
         /// stored unchanged.
         /// </summary>
         private Decimal quantity;
         private Decimal balancequantity;
         private Decimal dutyamount;
         private Decimal balancedutyamount;
         /// <summary>
         /// Each percentage sits beside its amount without derivation. With AssesableValue 2000 and
         /// AddlDutyPercentage 5, AddlDutyAmount still reads 0 until a caller stores 100.
         /// </summary>
         private Decimal assesablevalue;
         private Decimal dutypercentage;
         private Decimal assesabledutyamount;
         private Decimal addldutypercentage;
         private Decimal addldutyamount;
         private Decimal servicetaxpercentage;
         private Decimal servicetaxamount;
         /// <summary>
         /// These field names differ from the CESSPercentage-style property names only in case,
         /// which C# keeps as separate identifiers.
         /// </summary>
         private Decimal CESSpercentage;
         private Decimal CESSamount;
         private Decimal HECESSpercentage;
         private Decimal HECESSdutyamount;
         /// <summary>
         /// An Int64 field behind a long property, which is the same type, so totals beyond the
         /// Int32 range fit.
         /// </summary>
         private Int64 numberofrecords;

        public DateTime DocumentDate 
        { 
            get{return this.documentdate ;}
            set{this.documentdate =value;}
        }
        public string DocumentNumber 
        { 
            get{return this.documentnumber ;}
            set{this.documentnumber =value;}
        }
        public DateTime ReferenceDate 
        { 
            get{return this.referencedate ;}
            set{this.referencedate =value;}
        }
        public string ReferenceNumber 
        { 
            get{return this.referencenumber ;}
            set{this.referencenumber =value;}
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
        public string AccountShortName 
        { 
            get{return this.accountshortname ;}
            set{this.accountshortname =value;}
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
        public string Uom 
        { 
            get{return this.uom ;}
            set{this.uom =value;}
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

         public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

        /// <summary>
        /// Initialised to an empty string, so a fresh object's Label is not null unless a caller
        /// assigns null.
        /// </summary>
        private string label = "";
        /// <summary>
        /// Virtual, letting a derived class override it; here it only reads and writes label.
        /// </summary>
        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }
    }
}
