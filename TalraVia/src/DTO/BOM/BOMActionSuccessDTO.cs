/*
 * Carries the result of a successful BOM action as plain data in two groups. The Head fields
 * describe one item with its id, make-or-buy and location type values, code, name, required
 * quantity and level. The remaining fields describe another item with its own ids, codes, quantity
 * and level. No field is linked to another, so setting one never changes another, and every
 * property just reads or writes its backing field. ActionType, DocumentType and the make-or-buy
 * and location values are plain Int32 values with no range kept here.
 */
using System;






namespace TalraVia.DTO.BOM

{
    public class BOMActionSuccessDTO

    {

        #region Properties 

        private Int32 actiontype;

        public Int32 ActionType

        {

            get { return this.actiontype; }

            set { this.actiontype = value; }

        }



        private Int32 headitemid;

        public Int32 HeadItemId

        {

            get { return this.headitemid; }

            set { this.headitemid = value; }

        }



        private Int32 headmakeorbuy;

        public Int32 HeadMakeOrBuy

        {

            get { return this.headmakeorbuy; }

            set { this.headmakeorbuy = value; }

        }



        private Int32 headlocationtype;

        public Int32 HeadLocationType

        {

            get { return this.headlocationtype; }

            set { this.headlocationtype = value; }

        }



        private String headitemcode;

        public String HeadItemCode

        {

            get { return this.headitemcode; }

            set { this.headitemcode = value; }

        }



        private String headitemname;

        public String HeadItemName

        {

            get { return this.headitemname; }

            set { this.headitemname = value; }

        }



        private Decimal headrequiredqty;

        public Decimal HeadRequiredQty

        {

            get { return this.headrequiredqty; }

            set { this.headrequiredqty = value; }

        }



        /// <summary>
        /// Held as a String, while BomLevel below is an Int32, so moving a value between them needs
        /// a parse or ToString, and a non-numeric string will not parse.
        /// </summary>
        private String headbomlevel;

        public String HeadBomLevel

        {

            get { return this.headbomlevel; }

            set { this.headbomlevel = value; }

        }



        private String headlevelcode;

        public String HeadLevelCode

        {

            get { return this.headlevelcode; }

            set { this.headlevelcode = value; }

        }



        private Int32 documenttype;

        public Int32 DocumentType

        {

            get { return this.documenttype; }

            set { this.documenttype = value; }

        }



        private Int32 makeorbuy;

        public Int32 MakeOrBuy

        {

            get { return this.makeorbuy; }

            set { this.makeorbuy = value; }

        }



        private Int32 defaultlocationtype;

        public Int32 DefaultLocationType

        {

            get { return this.defaultlocationtype; }

            set { this.defaultlocationtype = value; }

        }



        /// <summary>
        /// HeaderItemId is a separate field from HeadItemId above; assigning one leaves the other
        /// at its own value, which is zero on a new instance.
        /// </summary>
        private Int32 headeritemid;

        public Int32 HeaderItemId

        {

            get { return this.headeritemid; }

            set { this.headeritemid = value; }

        }



        private Int32 foritemid;

        public Int32 ForItemId

        {

            get { return this.foritemid; }

            set { this.foritemid = value; }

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



        /// <summary>
        /// Decimal, like HeadRequiredQty, so quantities copy between the two without any cast or
        /// rounding.
        /// </summary>
        private Decimal requiredqty;

        public Decimal RequiredQty

        {

            get { return this.requiredqty; }

            set { this.requiredqty = value; }

        }



        /// <summary>
        /// Named BomLevel here and BOMLevel in BOMActionErrorDTO, so mapping by exact name between
        /// the two types will not pair them.
        /// </summary>
        private Int32 bomlevel;

        public Int32 BomLevel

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
        #endregion
    }

}
