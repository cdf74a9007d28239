/*
 * Holds one production entry as plain get/set properties, each reading and writing its own private
 * field with no checks or conversions, so a caller reads back exactly what it stored. The entry
 * groups an order number and delivery date, a head process and a previous process, a unit of
 * measure, an item with its SKU, a machine, two decimal quantities and two detail ids. Each entity
 * comes as an id plus a code and a name. No property touches another property's field, so changing
 * an id leaves its code and name as they were, and a caller that wants them to match has to set
 * all three.
 */
using System;

namespace TalraVia.DTO.Production
{
    public class ProductionEntryDTO
    {
        /// <summary>
        /// DateTime is a struct, so before any assignment DeliveryDate reads DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                return deliverydate;
            }
            set
            {
                deliverydate = value;
            }
        }

        public string OrderNumber
        {
            get
            {
                return ordernumber;
            }
            set
            {
                ordernumber = value;
            }
        }
        /// <summary>
        /// Unlike ProductionItemsDTO and the process, operation, resource and stoppage DTOs, no int
        /// field in this class has an initializer. A new entry therefore reports 0, not -1, for
        /// HeadProcessId, PreviousProcessId, UOMId, MachineId, ItemId, SKUId, DocumentDetailId and
        /// ProductionPlanDetailId.
        /// </summary>
        public int HeadProcessId
        {
            get { return headprocessid; }
            set { headprocessid = value; }
        }



        public string HeadProcessCode
        {
            get { return headprocesscode; }
            set { headprocesscode = value; }
        }



        public string HeadProcessName
        {
            get { return headprocessname; }
            set { headprocessname = value; }
        }
     
        /// <summary>
        /// The previous process is stored apart from the head process, and nothing compares the
        /// two, so both may hold the same id.
        /// </summary>
        public int PreviousProcessId
        {
            get { return previousprocessid; }
            set { previousprocessid = value; }
        }



        public string PreviousProcessCode
        {
            get { return previousprocesscode; }
            set { previousprocesscode = value; }
        }



        public string PreviousProcessName
        {
            get { return previousprocessname; }
            set { previousprocessname = value; }
        }
     
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }



        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }



        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
    
        /// <summary>
        /// ProductionQty and TotalQuantity are independent decimals that both start at 0. The class
        /// neither derives one from the other nor compares them, so any relation between them is
        /// kept by callers.
        /// </summary>
        public decimal ProductionQty
        {
            get { return productionqty; }
            set { productionqty = value; }
        }



        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
     
        public int MachineId
        {
            get
            {
                return machineid;
            }
            set
            {
                machineid = value;
            }
        }

        public string MachineCode
        {
            get
            {
                return machinecode;
            }
            set
            {
                machinecode = value;
            }
        }

        public string MachineName
        {
            get
            {
                return machinename;
            }
            set
            {
                machinename = value;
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

        /// <summary>
        /// ItemCode and ItemName have no "= null" initializer, but a reference-type field defaults
        /// to null anyway, so they behave exactly like the explicitly initialized strings.
        /// </summary>
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }



        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }



        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }



        public int ProductionPlanDetailId
        {
            get { return productionplandetailid; }
            set { productionplandetailid = value; }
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

        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }


        /// <summary>
        /// The explicit "= null" on some string fields has the same effect as leaving it off, so
        /// every string property in this class reads null until it is set.
        /// </summary>
        private int headprocessid;
        private string headprocesscode = null;
        private string headprocessname = null;
        private decimal productionqty;
        private decimal totalquantity;
        private int machineid;
        private string machinecode = null;
        private string machinename = null;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int documentdetailid;
        private int productionplandetailid;
        private int skuid;
        private string skucode;
        private string skuname;
        private string ordernumber = null;
        private DateTime deliverydate;
        private int previousprocessid;
        private string previousprocesscode = null;
        private string previousprocessname = null;
        private int uomid;
        private string uomcode = null;
        private string uomname = null;
    }
}
