/*
 * Root object that groups a report's rows. It holds a gstin string, a GSTId and IList properties
 * whose element types are all defined in this namespace. Several lists share one row class: ten
 * hold GSTR1ReportRevereseDTO, four hold GSTR1Section7SummaryDTO and four hold
 * GSTR1OriginalInvoiceDTO. No constructor creates the lists, so each stays null until assigned,
 * and readers must handle null as well as empty.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1ReportHeadDTO
    {
        private string GSTTINUMBER;

        public string gstin
        {
            get { return GSTTINUMBER; }
            set { GSTTINUMBER = value; }
        }
        private string FP;
        private decimal GT;
        private int gstid;

        /// <summary>
        /// GSTId here is a separate int from the GSTId on each row. Nothing in this class copies it
        /// into the rows or checks that the two match.
        /// </summary>
        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        /// <summary>
        /// return2 is a list, so several gstin, fp and gt entries can be attached. Nothing limits
        /// it to one.
        /// </summary>
        IList<GSTR1ReturnDTO> RETURN2;

        public IList<GSTR1ReturnDTO> return2
        {
            get { return RETURN2; }
            set { RETURN2 = value; }
        }
        /// <summary>
        /// inv and invn share a row class that has no member naming its section. The list a row
        /// sits in is therefore the only thing telling these rows apart, and moving a row between
        /// lists changes its meaning without changing the row.
        /// </summary>
        IList<GSTR1ReportRevereseDTO> INV;

        public IList<GSTR1ReportRevereseDTO> inv
        {
            get { return INV; }
            set { INV = value; }
        }
        IList<GSTR1ReportRevereseDTO> INVN;

        public IList<GSTR1ReportRevereseDTO> invn
        {
            get { return INVN; }
            set { INVN = value; }
        }
        IList<GSTR1ReportETINSummaryDTO> ETINSUM;

        public IList<GSTR1ReportETINSummaryDTO> etinsum
        {
            get { return ETINSUM; }
            set { ETINSUM = value; }
        }
        /// <summary>
        /// inv5a through inv6c reuse the same invoice row class as inv. Members a given list does
        /// not use stay null or 0 on its rows.
        /// </summary>
        IList<GSTR1ReportRevereseDTO> INV5A;

        public IList<GSTR1ReportRevereseDTO> inv5a
        {
            get { return INV5A; }
            set { INV5A = value; }
        }
        IList<GSTR1ReportRevereseDTO> INV5B;

        public IList<GSTR1ReportRevereseDTO> inv5b
        {
            get { return INV5B; }
            set { INV5B = value; }
        }
        IList<GSTR1ReportRevereseDTO> INV6A;

        public IList<GSTR1ReportRevereseDTO> inv6a
        {
            get { return INV6A; }
            set { INV6A = value; }
        }
        IList<GSTR1ReportRevereseDTO> INV6B;

        public IList<GSTR1ReportRevereseDTO> inv6b
        {
            get { return INV6B; }
            set { INV6B = value; }
        }
        IList<GSTR1ReportRevereseDTO> INV6C;

        public IList<GSTR1ReportRevereseDTO> inv6c
        {
            get { return INV6C; }
            set { INV6C = value; }
        }

        /// <summary>
        /// Section 7 rows have no ctin or invoice number, only pos, etin, txval, rt and the
        /// amounts.
        /// </summary>
        IList<GSTR1Section7SummaryDTO> INV7A1;

        public IList<GSTR1Section7SummaryDTO> inv7a1
        {
            get { return INV7A1; }
            set { INV7A1 = value; }
        }
        IList<GSTR1Section7SummaryDTO> INV7A2;

        public IList<GSTR1Section7SummaryDTO> inv7a2
        {
            get { return INV7A2; }
            set { INV7A2 = value; }
        }
        IList<GSTR1Section7SummaryDTO> INV7B1;

        public IList<GSTR1Section7SummaryDTO> inv7b1
        {
            get { return INV7B1; }
            set { INV7B1 = value; }
        }
        IList<GSTR1Section7SummaryDTO> INV7B2;

        public IList<GSTR1Section7SummaryDTO> inv7b2
        {
            get { return INV7B2; }
            set { INV7B2 = value; }
        }

        /// <summary>
        /// gstr18 holds GSTR1SummaryDTO rows, each with four decimal totals.
        /// </summary>
        IList<GSTR1SummaryDTO> GSTR18;

        public IList<GSTR1SummaryDTO> gstr18
        {
            get { return GSTR18; }
            set { GSTR18 = value; }
        }

        /// <summary>
        /// inv9a to inv9c also hold GSTR1ReportRevereseDTO, which carries onum and odt alongside
        /// inum and idt.
        /// </summary>
        IList<GSTR1ReportRevereseDTO> INV9A;

        public IList<GSTR1ReportRevereseDTO> inv9a
        {
            get { return INV9A; }
            set { INV9A = value; }
        }
        IList<GSTR1ReportRevereseDTO> INV9B;

        public IList<GSTR1ReportRevereseDTO> inv9b
        {
            get { return INV9B; }
            set { INV9B = value; }
        }
        IList<GSTR1ReportRevereseDTO> INV9C;

        public IList<GSTR1ReportRevereseDTO> inv9c
        {
            get { return INV9C; }
            set { INV9C = value; }
        }

        /// <summary>
        /// The four inv10 lists hold GSTR1OriginalInvoiceDTO rows, which carry operiod and pos but
        /// no invoice number.
        /// </summary>
        IList<GSTR1OriginalInvoiceDTO> INV10A1;

        public IList<GSTR1OriginalInvoiceDTO> inv10a1
        {
            get { return INV10A1; }
            set { INV10A1 = value; }
        }

        IList<GSTR1OriginalInvoiceDTO> INV10A2;

        public IList<GSTR1OriginalInvoiceDTO> inv10a2
        {
            get { return INV10A2; }
            set { INV10A2 = value; }
        }

        IList<GSTR1OriginalInvoiceDTO> INV10B1;

        public IList<GSTR1OriginalInvoiceDTO> inv10b1
        {
            get { return INV10B1; }
            set { INV10B1 = value; }
        }

        IList<GSTR1OriginalInvoiceDTO> INV10B2;

        public IList<GSTR1OriginalInvoiceDTO> inv10b2
        {
            get { return INV10B2; }
            set { INV10B2 = value; }
        }

        IList<GSTR1AdvanceDTO> ADV;

        public IList<GSTR1AdvanceDTO> adv
        {
            get { return ADV; }
            set { ADV = value; }
        }

        /// <summary>
        /// solvofen holds GSTR1HSNSUMDTO rows, each with quantity, value and per-tax amounts.
        /// </summary>
        IList<GSTR1HSNSUMDTO> SOLVOFEN;

        public IList<GSTR1HSNSUMDTO> solvofen
        {
            get { return SOLVOFEN; }
            set { SOLVOFEN = value; }
        }

        /// <summary>
        /// num here is a list of GSTR1NUMSUMTO, unlike the int num on the row classes. Code
        /// searching by the name num must tell the two apart.
        /// </summary>
        IList<GSTR1NUMSUMTO> NUM;

        public IList<GSTR1NUMSUMTO> num
        {
            get { return NUM; }
            set { NUM = value; }
        }

    }

}
