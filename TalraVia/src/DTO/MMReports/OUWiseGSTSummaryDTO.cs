/*
 * Holds one row of a GST summary for an OU. The row carries the document's id, number and date,
 * the OU name, the taxable and bill values, and paired percent and amount fields for CGST, SGST,
 * IGST and CESS. It also has a second set of IN-suffixed pairs and a set of Sales-prefixed totals.
 * Every member is a plain property over a private field, and no getter or setter computes, rounds
 * or checks anything, so each value is exactly what the caller assigned. Unset numbers read as
 * zero, unset strings as null and an unset DocumentDate as DateTime.MinValue, so a consumer cannot
 * tell a missing value from a real zero.
 */
using System;

namespace TalraVia.DTO.MMReports
{
    public class OUWiseGSTSummaryDTO
    {
        /// <summary>
        /// documentid backs DocumentId. The fields behind BIZTransactionClassId and OUId are
        /// declared further down the class, which C# allows because field order inside a class has
        /// no effect on use.
        /// </summary>
        private int documentid;
        /// <summary>
        /// Plain int with no range check, so a row built without setting it carries class id zero.
        /// </summary>
        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }

        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private string documentnumber;

        /// <summary>
        /// Stored as given. It stays null until assigned.
        /// </summary>
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// DateTime is a non-nullable struct, so a row that never had a date set reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime documentdate;

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        private string ouname;

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        private decimal taxablevalue;

        public decimal TaxableValue
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }
        private decimal cgstpercent;

        /// <summary>
        /// CGSTPercent and CGSTValue are independent. Setting a rate of 9 on a TaxableValue of 1000
        /// leaves CGSTValue at zero until the caller assigns 90 itself. The SGST, IGST and CESS
        /// pairs behave the same way.
        /// </summary>
        public decimal CGSTPercent
        {
            get { return cgstpercent; }
            set { cgstpercent = value; }
        }
        private decimal cgstvalue;

        public decimal CGSTValue
        {
            get { return cgstvalue; }
            set { cgstvalue = value; }
        }
        private decimal sgstpercent;

        public decimal SGSTPercent
        {
            get { return sgstpercent; }
            set { sgstpercent = value; }
        }
        private decimal sgstvalue;

        public decimal SGSTValue
        {
            get { return sgstvalue; }
            set { sgstvalue = value; }
        }
        private decimal billvaluedetail;

        /// <summary>
        /// BillValueDetail is not summed from TaxableValue and the tax amounts; it keeps whatever
        /// total was assigned.
        /// </summary>
        public decimal BillValueDetail
        {
            get { return billvaluedetail; }
            set { billvaluedetail = value; }
        }

        private int biztransactionclassid;

        private int ouid;

        private decimal salesnetvalue;

        /// <summary>
        /// The Sales-prefixed properties are a separate set of totals beside the row's own
        /// TaxableValue and tax amounts, and neither set is derived from the other.
        /// </summary>
        public decimal SalesNetValue
        {
            get { return salesnetvalue; }
            set { salesnetvalue = value; }
        }

        private decimal salescgstvalue;

        public decimal SalesCGSTValue
        {
            get { return salescgstvalue; }
            set { salescgstvalue = value; }
        }

        private decimal salessgstvalue;

        public decimal SalesSGSTValue
        {
            get { return salessgstvalue; }
            set { salessgstvalue = value; }
        }

        private decimal salesigstvalue;

        public decimal SalesIGSTValue
        {
            get { return salesigstvalue; }
            set { salesigstvalue = value; }
        }

        private decimal salestaxablevalue;

        public decimal SalesTaxableValue
        {
            get { return salestaxablevalue; }
            set { salestaxablevalue = value; }
        }

        private decimal salesreturntaxablevalue;

        /// <summary>
        /// Held as its own figure: nothing here subtracts it from SalesTaxableValue, so a
        /// net-of-returns amount has to be worked out by the caller.
        /// </summary>
        public decimal SalesReturnTaxableValue
        {
            get { return salesreturntaxablevalue; }
            set { salesreturntaxablevalue = value; }
        }
        private decimal igstpercent;

        public decimal IGSTPercent
        {
            get { return igstpercent; }
            set { igstpercent = value; }
        }
        private decimal igstvalue;

        public decimal IGSTValue
        {
            get { return igstvalue; }
            set { igstvalue = value; }
        }

        private decimal cessgstpercent;

        /// <summary>
        /// The CESS pair follows the same pattern as the CGST, SGST and IGST pairs: a percent and
        /// an amount with no link between them.
        /// </summary>
        public decimal CESSGSTPercent
        {
            get { return cessgstpercent; }
            set { cessgstpercent = value; }
        }

        private decimal cessgstamount;

        public decimal CESSGSTAmount
        {
            get { return cessgstamount; }
            set { cessgstamount = value; }
        }

        private decimal cgstinpercent;

        /// <summary>
        /// The IN-suffixed pairs repeat the CGST, SGST, IGST and CESS names but keep their own
        /// fields. A caller filling both sets must assign every property, since setting CGSTPercent
        /// does not touch CGSTINPercent.
        /// </summary>
        public decimal CGSTINPercent
        {
            get { return cgstinpercent; }
            set { cgstinpercent = value; }
        }

        private decimal cgstinamount;

        public decimal CGSTINAmount
        {
            get { return cgstinamount; }
            set { cgstinamount = value; }
        }

        private decimal sgstinpercent;

        public decimal SGSTINPercent
        {
            get { return sgstinpercent; }
            set { sgstinpercent = value; }
        }

        private decimal sgstinamount;

        public decimal SGSTINAmount
        {
            get { return sgstinamount; }
            set { sgstinamount = value; }
        }

        private decimal igstinpercent;

        public decimal IGSTINPercent
        {
            get { return igstinpercent; }
            set { igstinpercent = value; }
        }

        private decimal igstinamount;

        public decimal IGSTINAmount
        {
            get { return igstinamount; }
            set { igstinamount = value; }
        }

        private decimal cessgstinpercent;

        public decimal CESSGSTINPercent
        {
            get { return cessgstinpercent; }
            set { cessgstinpercent = value; }
        }

        private decimal cessgstinamount;

        public decimal CESSGSTINAmount
        {
            get { return cessgstinamount; }
            set { cessgstinamount = value; }
        }

    }
}
