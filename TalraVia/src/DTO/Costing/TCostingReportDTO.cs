/*
 * Holds one costing record's header (a number, a date and the item id, code and name) together
 * with three lists of rows: details, processes (TCostingProcessReportDTO, defined in this
 * document) and expenses. Properties read and write one field each, and all three lists start null
 * until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Costing
{
    public class TCostingReportDTO
    {
        /// <summary>
        /// CostingNumber is a string, not a numeric type, so leading zeros in a value such as "007"
        /// are kept, and sorting by it is by text.
        /// </summary>
        string costingnumber;
        /// <summary>
        /// CostingDate defaults to DateTime.MinValue and is stored with whatever Kind the caller
        /// gives it; no time zone conversion takes place.
        /// </summary>
        DateTime costingdate;
        int itemid;
        string itemcode;
        string itemname;        

        IList<TCostingDetailReportDTO> costingdetailarray;
        IList<TCostingProcessReportDTO> costingprocessarray;
        /// <summary>
        /// CostingExpenseArray is backed by the field costinexpensearray. Each list setter keeps
        /// the caller's list reference, so rows added to that list later appear through the
        /// property, and assigning null clears it.
        /// </summary>
        IList<TCostingExpenseReportDTO> costinexpensearray;
       
        public string CostingNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.costingnumber;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.costingnumber = value;
            }
        }
        public DateTime CostingDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.costingdate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.costingdate = value;
            }
        }
        public int ItemId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemid = value;
            }
        }
        public string ItemCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemcode = value;
            }
        }
        public string ItemName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemname = value;
            }
        }
        public IList<TCostingDetailReportDTO> CostingDetailArray
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.costingdetailarray;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.costingdetailarray = value;
            }
        }
        public IList<TCostingProcessReportDTO> CostingProcessArray
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.costingprocessarray;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.costingprocessarray = value;
            }
        }
        public IList<TCostingExpenseReportDTO> CostingExpenseArray
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.costinexpensearray;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.costinexpensearray = value;
            }
        }
       
    }
}
