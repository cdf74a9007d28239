/*
 * Describes one cash discount header and its detail rows. The header has an id, code, name and
 * remarks, a based-on reference given as id, code and name, audit fields for who created and last
 * modified it and when, and a sort order, status, version and source type. Detail rows sit in
 * CashDiscountDetailArray, which starts as an empty list, so a new header can take rows through
 * Add without creating a list first. Every other property reads or writes its own field with no
 * checks, and the header does not push its id, code or name into the detail rows.
 */
using System;

using System.Collections.Generic;





namespace TalraVia.DTO.CashDiscount

{
    public class CashDiscountDTO

    {

        /// <summary>
        /// Does nothing beyond the field initialisers, so the detail list is the only member not
        /// left at its type default.
        /// </summary>
        public CashDiscountDTO()

        {

        }

        #region Properties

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



        private String cashdiscountremarks;

        public String CashDiscountRemarks

        {

            get { return this.cashdiscountremarks; }

            set { this.cashdiscountremarks = value; }

        }



        /// <summary>
        /// The setter replaces the whole list and accepts null; after that, reading the property
        /// returns null and Add would throw a NullReferenceException.
        /// </summary>
        private List<CashDiscountDetailDTO> cashdiscountdetailarray = new List<CashDiscountDetailDTO>();

        public List<CashDiscountDetailDTO> CashDiscountDetailArray

        {

            get { return cashdiscountdetailarray; }

            set { cashdiscountdetailarray = value; }

        }

        private Int32 basedonid;

        public Int32 BasedOnId

        {

            get { return this.basedonid; }

            set { this.basedonid = value; }

        }



        private String basedoncode;

        public String BasedOnCode

        {

            get { return this.basedoncode; }

            set { this.basedoncode = value; }

        }



        private String basedonname;

        public String BasedOnName

        {

            get { return this.basedonname; }

            set { this.basedonname = value; }

        }



        private Int32 cashdiscountcreatedbyid;

        public Int32 CashDiscountCreatedById

        {

            get { return this.cashdiscountcreatedbyid; }

            set { this.cashdiscountcreatedbyid = value; }

        }



        private String cashdiscountcreatedbyname;

        public String CashDiscountCreatedByName

        {

            get { return this.cashdiscountcreatedbyname; }

            set { this.cashdiscountcreatedbyname = value; }

        }



        /// <summary>
        /// Not set by the constructor, so it reads DateTime.MinValue until assigned; the same holds
        /// for CashDiscountModifiedOn.
        /// </summary>
        private DateTime cashdiscountcreatedon;

        public DateTime CashDiscountCreatedOn

        {

            get { return this.cashdiscountcreatedon; }

            set { this.cashdiscountcreatedon = value; }

        }



        private Int32 cashdiscountmodifiedbyid;

        public Int32 CashDiscountModifiedById

        {

            get { return this.cashdiscountmodifiedbyid; }

            set { this.cashdiscountmodifiedbyid = value; }

        }



        private String cashdiscountmodifiedbyname;

        public String CashDiscountModifiedByName

        {

            get { return this.cashdiscountmodifiedbyname; }

            set { this.cashdiscountmodifiedbyname = value; }

        }



        private DateTime cashdiscountmodifiedon;

        public DateTime CashDiscountModifiedOn

        {

            get { return this.cashdiscountmodifiedon; }

            set { this.cashdiscountmodifiedon = value; }

        }



        /// <summary>
        /// Int16, so the sort order runs from -32768 to 32767.
        /// </summary>
        private Int16 cashdiscountsortorder;

        public Int16 CashDiscountSortOrder

        {

            get { return this.cashdiscountsortorder; }

            set { this.cashdiscountsortorder = value; }

        }



        /// <summary>
        /// Byte fields take 0 to 255, the same range as CashDiscountSourceType, and no value within
        /// that range is checked here.
        /// </summary>
        private Byte cashdiscountstatus;

        public Byte CashDiscountStatus

        {

            get { return this.cashdiscountstatus; }

            set { this.cashdiscountstatus = value; }

        }



        /// <summary>
        /// Int16 like the sort order; nothing here increases it, so any change of version must be
        /// made by the caller.
        /// </summary>
        private Int16 cashdiscountversion;

        public Int16 CashDiscountVersion

        {

            get { return this.cashdiscountversion; }

            set { this.cashdiscountversion = value; }

        }



        private Byte cashdiscountsourcetype;

        public Byte CashDiscountSourceType

        {

            get { return this.cashdiscountsourcetype; }

            set { this.cashdiscountsourcetype = value; }

        }
        #endregion Properties
    }

}
