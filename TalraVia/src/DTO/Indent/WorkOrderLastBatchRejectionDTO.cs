/*
 * Carries one work order's production and rejection figures, together with indent, item, SKU and
 * process ids, as plain get/set properties over private fields. The class computes nothing.
 * GoodQuantity, ProductionQuantity, RejectedQuantity and RejectionPercent are each stored as
 * given, so whether they agree depends entirely on the caller.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class WorkOrderLastBatchRejectionDTO
    {
        #region Field
        /// <summary>
        /// These ids have no -1 initializer, so an unset id reads 0, unlike the ids in
        /// TempIndentDTO.
        /// </summary>
        private int indentid;
        private int indentdetailid;
        private DateTime indentdate;
        private int itemid;
        private int skuid;
        private int processid;
        private decimal goodquantity;
        private decimal productionquantity;
        private decimal rejectedquantity;
        /// <summary>
        /// RejectionPercent is stored, not derived. With ProductionQuantity 200 and
        /// RejectedQuantity 10 it still reads 0 until set, and because the class does no division,
        /// a ProductionQuantity of zero raises no error here.
        /// </summary>
        private decimal rejectionpercent;
        /// <summary>
        /// A string that is null until set, and not linked to IndentId or IndentDetailId.
        /// </summary>
        private string previndentnumber;
        #endregion

        #region Properties
        public int IndentId
        {
            get
            {
                return indentid;
            }
            set
            {
                indentid = value;
            }
        }
        public int IndentDetailId
        {
            get
            {
                return indentdetailid;
            }
            set
            {
                indentdetailid = value;
            }
        }
        /// <summary>
        /// Reads DateTime.MinValue when never set, since DateTime cannot be null.
        /// </summary>
        public DateTime IndentDate
        {
            get
            {
                return indentdate;
            }
            set
            {
                indentdate = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }
        public decimal GoodQuantity
        {
            get
            {
                return goodquantity;
            }
            set
            {
                goodquantity = value;
            }
        }
        public decimal ProductionQuantity
        {
            get
            {
                return productionquantity;
            }
            set
            {
                productionquantity = value;
            }
        }
        public decimal RejectedQuantity
        {
            get
            {
                return rejectedquantity;
            }
            set
            {
                rejectedquantity = value;
            }
        }
        public decimal RejectionPercent
        {
            get
            {
                return rejectionpercent;
            }
            set
            {
                rejectionpercent = value;
            }
        }
        public string PrevIndentNumber
        {
            get
            {
                return previndentnumber;
            }
            set
            {
                previndentnumber = value;
            }
        }
        #endregion
    }
}
