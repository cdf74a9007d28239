/*
 * Carries one row of work-order document data as plain get/set properties over private fields: an
 * id, an indent number and date, a quantity, and names for nature, SKU, process, work center,
 * employee and allocation. Apart from Id, related records are carried as names rather than ids.
 * Nothing here computes or checks any value.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class WorkOrderLoadDocumentDTO
    {
        #region Fields
        private int id;
        private string indentnumber;
        private DateTime indentdate;
        private string nature;
        private string itskuname;
        /// <summary>
        /// Quantity is a decimal that starts at 0 and accepts any sign or fraction without a check.
        /// </summary>
        private decimal quantity;
        private string processname;
        private string workcentername;
        private string employeename;
        private string allocationname;
        #endregion

        #region Properties
        /// <summary>
        /// Id has no -1 initializer, so an unset Id reads 0.
        /// </summary>
        public int Id
        { get { return id; } set { id = value; } }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }
        public string Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        public string ItSKUName
        {
            get { return itskuname; }
            set { itskuname = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string ProcessName
        { get { return processname; } set { processname = value; } }

        public string WorkCenterName
        { get { return workcentername; } set { workcentername = value; } }

        public string EmployeeName
        { get { return employeename; } set { employeename = value; } }

        public string AllocationName
        { get { return allocationname; } set { allocationname = value; } }
        #endregion
    }
}
