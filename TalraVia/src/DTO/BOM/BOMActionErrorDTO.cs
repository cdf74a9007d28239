/*
 * Carries one failed BOM action as plain data: an error message, the item the action was for
 * (ForItemId, ForItemCode, ForItemName), the item at fault with its code and name, its required
 * quantity, and its place in the structure through BOMLevel and LevelCode. Each property only
 * reads or writes its private field, so nothing is checked or derived. A new instance holds zero
 * for numbers and null for strings.
 */
using System;






namespace TalraVia.DTO.BOM

{
    public class BOMActionErrorDTO

    {

        #region Properties 

        private String error;

        public String Error

        {

            get { return this.error; }

            set { this.error = value; }

        }



        private Int32 foritemid;

        public Int32 ForItemId

        {

            get { return this.foritemid; }

            set { this.foritemid = value; }

        }



        private String foritemcode;

        public String ForItemCode

        {

            get { return this.foritemcode; }

            set { this.foritemcode = value; }

        }



        private String foritemname;

        public String ForItemName

        {

            get { return this.foritemname; }

            set { this.foritemname = value; }

        }



        private Decimal requiredqty;

        public Decimal RequiredQty

        {

            get { return this.requiredqty; }

            set { this.requiredqty = value; }

        }



        private Int32 bomlevel;

        /// <summary>
        /// Spelled BOMLevel here but BomLevel in BOMActionSuccessDTO, so code that pairs the two
        /// types by exact member name will not match these.
        /// </summary>
        public Int32 BOMLevel

        {

            get { return this.bomlevel; }

            set { this.bomlevel = value; }

        }



        private String levelcode;

        public String LevelCode

        {

            get { return this.levelcode; }

            set { this.levelcode = value; }

        }



        private Int32 itemid;

        public Int32 ItemId

        {

            get { return this.itemid; }

            set { this.itemid = value; }

        }



        private String itemcode;

        public String ItemCode

        {

            get { return this.itemcode; }

            set { this.itemcode = value; }

        }



        private String itemname;

        public String ItemName

        {

            get { return this.itemname; }

            set { this.itemname = value; }

        }
        #endregion Properties

    }

}
