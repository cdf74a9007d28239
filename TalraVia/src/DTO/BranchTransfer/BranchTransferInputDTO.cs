/*
 * Holds one branch transfer request row as plain data: source and target branch, the item and SKU
 * codes and names, a quantity and remarks. Property names are upper case while the backing fields
 * are lower case, so anything that binds by name must use the upper-case form. Each property
 * stores what it is given without checks, so a quantity may be zero or negative and any string may
 * be null.
 */
using System;






namespace TalraVia.DTO.BranchTransfer

{
    public class BranchTransferInputDTO

    {

        private String frombranch;

        public String FROMBRANCH

        {

            get { return this.frombranch; }

            set { this.frombranch = value; }

        }



        private String tobranch;

        public String TOBRANCH

        {

            get { return this.tobranch; }

            set { this.tobranch = value; }

        }



        private String itemcode;

        public String ITEMCODE

        {

            get { return this.itemcode; }

            set { this.itemcode = value; }

        }

        private String itemname;

        public String ITEMNAME

        {

            get { return this.itemname; }

            set { this.itemname = value; }

        }



        private String skucode;

        public String SKUCODE

        {

            get { return this.skucode; }

            set { this.skucode = value; }

        }

        private String skuname;

        public String SKUNAME

        {

            get { return this.skuname; }

            set { this.skuname = value; }

        }
        private decimal quantity;

        public decimal QUANTITY

        {

            get { return this.quantity; }

            set { this.quantity = value; }

        }



        private String remarks;

        public String REMARKS

        {

            get { return this.remarks; }

            set { this.remarks = value; }

        }

    }

}
