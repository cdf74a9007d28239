/*
 * Holds one picklist row of values from an indent, nesting plan, detail, SKU, item, process and
 * transaction type, along with production quantities, as plain get/set properties with no base
 * class and no logic. None of its ids has an initializer, so every id, including CombineIndentId,
 * starts at 0, unlike the -1 defaults in the other indent DTOs. Strings start as null and dates at
 * DateTime.MinValue, and quantities start at 0 and are not derived from one another here.
 */
using System;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Base;
namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Has no base class, so it carries none of FinalRootFrame's members.
    /// </summary>
    public class IndentPicklistDTO
    {
        #region Common Characteristics

        /// <summary>
        /// Id and every other id here start at 0, so within this class a 0 cannot be told apart
        /// from an unset value.
        /// </summary>
        private Int32 id;

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        private String indentnumber;

        public String IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        /// <summary>
        /// IndentDate and ReferenceDate have no initializer and start at DateTime.MinValue, not at
        /// the construction time as in IndentDTO.
        /// </summary>
        private DateTime indentdate;

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        private String referencenumber;

        public String ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        private DateTime referencedate;

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        private Int32 nestingplanid;

        public Int32 NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }

        private String nestingplancode;

        public String NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }

        private Int32 indentdetailid;

        public Int32 IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }

        private Int32 mmdetailid;

        public Int32 MMDetailId
        {
            get { return mmdetailid; }
            set { mmdetailid = value; }
        }

        private String documentnumber;

        public String DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private Int32 skuid;

        public Int32 SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private String skucode;

        public String SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private String skuname;

        public String SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private Int32 itemid;

        public Int32 ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private String itemcode;

        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private String itemname;

        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private Int32 processid;

        public Int32 ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private String processcode;

        public String ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private String processname;

        public String ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }


        /// <summary>
        /// PlannedQuantity, ProductionQuantity, GoodQuantity, RejectedQuantity and BalanceQuantity
        /// are stored independently. BalanceQuantity is not computed from the others, so a caller
        /// that changes planned or produced figures must set it too.
        /// </summary>
        private Double plannedquantity = 0;

        public Double PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        private Double productionquantity = 0;

        public Double ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
        }

        private Double goodquantity = 0;

        public Double GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        private Double rejectedquantity = 0;

        public Double RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        private Double balancequantity = 0;

        public Double BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }

        /// <summary>
        /// An Int32 starting at 0; nothing in this class limits which values can be stored.
        /// </summary>
        private Int32 resourcepunchstatus = 0;

        public Int32 ResourcePunchStatus
        {
            get { return resourcepunchstatus; }
            set { resourcepunchstatus = value; }
        }

        private Int32 biztypeid;

        public Int32 BiztypeId
        {
            get { return biztypeid; }
            set { biztypeid = value; }
        }

        private String biztypecode;

        public String BiztypeCode
        {
            get { return biztypecode; }
            set { biztypecode = value; }
        }

        private String biztypename;

        public String BiztypeName
        {
            get { return biztypename; }
            set { biztypename = value; }
        }

        /// <summary>
        /// A decimal, while PlannedQuantity is Double. Setting one does not update the other, and
        /// converting between them needs an explicit cast.
        /// </summary>
        private decimal tempplannedquantity = 0;

        public decimal TempPlannedQuantity
        {
            get { return tempplannedquantity; }
            set { tempplannedquantity = value; }
        }

        /// <summary>
        /// Double starting at 0 and separate from ProductionQuantity; it is not added to or checked
        /// against it here.
        /// </summary>
        private double prevproduced = 0;

        public double PrevProduced
        {
            get { return prevproduced; }
            set { prevproduced = value; }
        }

        /// <summary>
        /// No initializer, so it starts at 0, whereas IndentDTO's CombineIndentId starts at -1;
        /// code mapping between the two must convert the unset value.
        /// </summary>
        private Int32 combineindentid;

        public Int32 CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }
        #endregion
    }
}
