/*
 * Describes one row of a cash discount: a serial number, a day range from FromDays to ToDays, a
 * percentage, a type byte, and the id, code and name of the owning discount. Setters store values
 * as given, so nothing keeps FromDays at or below ToDays or the percentage inside any range.
 */
using System;






namespace TalraVia.DTO.CashDiscount

{
    public class CashDiscountDetailDTO

    {

        public CashDiscountDetailDTO()

        {

        }

        #region Properties 

        private Int32 cashdiscountdetailid;

        public Int32 CashDiscountDetailId

        {

            get { return this.cashdiscountdetailid; }

            set { this.cashdiscountdetailid = value; }

        }



        private Int16 cashdiscountdetailslno;

        public Int16 CashDiscountDetailSlNo

        {

            get { return this.cashdiscountdetailslno; }

            set { this.cashdiscountdetailslno = value; }

        }



        /// <summary>
        /// Both day bounds are Int16, so each tops out at 32767; a row covering 0 to 30 days stores
        /// just those two numbers.
        /// </summary>
        private Int16 cashdiscountdetailfromdays;

        public Int16 CashDiscountDetailFromDays

        {

            get { return this.cashdiscountdetailfromdays; }

            set { this.cashdiscountdetailfromdays = value; }

        }



        private Int16 cashdiscountdetailtodays;

        public Int16 CashDiscountDetailToDays

        {

            get { return this.cashdiscountdetailtodays; }

            set { this.cashdiscountdetailtodays = value; }

        }



        /// <summary>
        /// A Double, so a value such as 0.1 is stored as the nearest binary fraction rather than
        /// exactly.
        /// </summary>
        private Double cashdiscountdetailpercentage;

        public Double CashDiscountDetailPercentage

        {

            get { return this.cashdiscountdetailpercentage; }

            set { this.cashdiscountdetailpercentage = value; }

        }



        private Byte cashdiscountdetailtype;

        public Byte CashDiscountDetailType

        {

            get { return this.cashdiscountdetailtype; }

            set { this.cashdiscountdetailtype = value; }

        }



        /// <summary>
        /// Repeats the header's id, code and name; the caller fills these, since CashDiscountDTO
        /// does not copy them in.
        /// </summary>
        private Int32 cashdiscountid;

        public Int32 CashDiscountId

        {

            get { return this.cashdiscountid; }

            set { this.cashdiscountid = value; }

        }



        private String cashdiscountcode;

        public String CashDiscountCode

        {

            get { return this.cashdiscountcode; }

            set { this.cashdiscountcode = value; }

        }



        private String cashdiscountname;

        public String CashDiscountName

        {

            get { return this.cashdiscountname; }

            set { this.cashdiscountname = value; }

        }

        #endregion Properties



    }

}
