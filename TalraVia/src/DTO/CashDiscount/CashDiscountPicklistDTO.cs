/*
 * Holds an id, code and name for one pick-list entry as a struct, so assigning or passing it
 * copies all three fields, and default(CashDiscountPicklistDTO) gives Id 0 with null Code and
 * Name.
 */
using System;






namespace TalraVia.DTO.CashDiscount

{
    public struct CashDiscountPicklistDTO

    {

        #region Properties

        private Int32 id;

        public Int32 Id

        {

            get { return this.id; }

            set { this.id = value; }

        }



        private String code;

        public String Code

        {

            get { return this.code; }

            set { this.code = value; }

        }



        private String name;

        public String Name

        {

            get { return this.name; }

            set { this.name = value; }

        }

        #endregion Properties

    }

}
