/*
 * Collects the values of one production import record. It holds indent and production identifiers,
 * period, shift, transaction type, production type and remarks. It also has a produced quantity
 * beside five outcome quantities, start and end dates and times as text, and resource, machine,
 * employee and operation ids. Every property reads and writes its own field with no validation.
 * The field initializers therefore decide what a record holds when a value is never set.
 */
namespace TalraVia.DTO.Production
{
    public class ProductionImportDTO
    {
        private int productionimportid;
        private int indentid;
        private string indentnumber;

        /// <summary>
        /// A fresh instance has OuId and PeriodId at -1. The same goes for ShiftId and the five ids
        /// ResourceTypeId, ResourceId, MachineId, EmployeeId and OperationId. ProductionImportId,
        /// IndentId and ProductionId start at 0, so the two groups use different values for "not
        /// yet set".
        /// </summary>
        private int ouid = -1;
        private int periodid = -1;
        /// <summary>
        /// No initializer, so BIZTransactionTypeId starts at 0, unlike the -1 the neighbouring ids
        /// get.
        /// </summary>
        private int biztransactiontypeid;
        private int productionid;
        private string productionnumber;
        /// <summary>
        /// ProductionDate is text with no initializer, so it is null when unset. StartDate,
        /// StartTime, EndDate and EndTime start as empty strings instead, so a null check alone
        /// won't treat both kinds alike.
        /// </summary>
        private string productiondate;
        /// <summary>
        /// Explicitly 0, the same value an int field would get anyway.
        /// </summary>
        private int productiontype = 0;
        /// <summary>
        /// Starts as an empty string rather than null, so ProductionRemarks can be concatenated or
        /// measured without a null check unless a caller assigns null.
        /// </summary>
        private string productionremarks = "";
        private int shiftid = -1;
        /// <summary>
        /// The outcome quantities are not tied to ProduceQuantity. ProduceQuantity 100 with
        /// GoodQuantity 90, RejectedQuantity 5 and ReworkQuantity 10 is stored as is, even though
        /// the parts total 105. Nothing here checks that they balance.
        /// </summary>
        private decimal producequantity;
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        private decimal excessshortagequantity;
        /// <summary>
        /// Dates and times are held as strings, so no parsing or format check happens on set.
        /// Whatever text arrives is stored unchanged, and a conversion error can only arise where
        /// the text is later converted.
        /// </summary>
        private string startdate = "";
        private string starttime = "";
        private string enddate = "";
        private string endtime = "";
        /// <summary>
        /// ResourceTypeId through OperationId all start at -1, so an import that never sets them
        /// carries -1 for each.
        /// </summary>
        private int resourcetypeid = -1;
        private int resourceid = -1;
        private int machineid = -1;
        private int employeeid = -1;
        private int operationid = -1;
        /// <summary>
        /// Defaults to 1, not 0, so a record that never sets IsDismantlingProduction reports 1.
        /// Being an int, it accepts any number, not just 0 or 1.
        /// </summary>
        private int isdismantlingproduction = 1;

        public int ProductionImportId
        {
            get
            {
                return productionimportid;
            }

            set
            {
                productionimportid = value;
            }
        }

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

        public string IndentNumber
        {
            get
            {
                return indentnumber;
            }

            set
            {
                indentnumber = value;
            }
        }

        public int OuId
        {
            get
            {
                return ouid;
            }

            set
            {
                ouid = value;
            }
        }

        public int PeriodId
        {
            get
            {
                return periodid;
            }

            set
            {
                periodid = value;
            }
        }

        public int BIZTransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }

            set
            {
                biztransactiontypeid = value;
            }
        }

        public int ProductionId
        {
            get
            {
                return productionid;
            }

            set
            {
                productionid = value;
            }
        }

        public string ProductionNumber
        {
            get
            {
                return productionnumber;
            }

            set
            {
                productionnumber = value;
            }
        }

        /// <summary>
        /// Returns the stored text as is, possibly null. No date value is built from it.
        /// </summary>
        public string ProductionDate
        {
            get
            {
                return productiondate;
            }

            set
            {
                productiondate = value;
            }
        }

        public int ProductionType
        {
            get
            {
                return productiontype;
            }

            set
            {
                productiontype = value;
            }
        }

        public string ProductionRemarks
        {
            get
            {
                return productionremarks;
            }

            set
            {
                productionremarks = value;
            }
        }

        public int ShiftId
        {
            get
            {
                return shiftid;
            }

            set
            {
                shiftid = value;
            }
        }

        public decimal ProduceQuantity
        {
            get
            {
                return producequantity;
            }

            set
            {
                producequantity = value;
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

        public decimal ReworkQuantity
        {
            get
            {
                return reworkquantity;
            }

            set
            {
                reworkquantity = value;
            }
        }

        public decimal OtherQuantity
        {
            get
            {
                return otherquantity;
            }

            set
            {
                otherquantity = value;
            }
        }

        public decimal ExcessShortageQuantity
        {
            get
            {
                return excessshortagequantity;
            }

            set
            {
                excessshortagequantity = value;
            }
        }
        public string StartDate
        {
            get
            {
                return startdate;
            }

            set
            {
                startdate = value;
            }
        }
        public string StartTime
        {
            get
            {
                return starttime;
            }

            set
            {
                starttime = value;
            }
        }
        public string EndDate
        {
            get
            {
                return enddate;
            }

            set
            {
                enddate = value;
            }
        }
        public string EndTime
        {
            get
            {
                return endtime;
            }

            set
            {
                endtime = value;
            }
        }

        public int ResourceTypeId
        {
            get
            {
                return resourcetypeid;
            }

            set
            {
                resourcetypeid = value;
            }
        }

        public int ResourceId
        {
            get
            {
                return resourceid;
            }

            set
            {
                resourceid = value;
            }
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

        public int EmployeeId
        {
            get
            {
                return employeeid;
            }

            set
            {
                employeeid = value;
            }
        }

        public int OperationId
        {
            get
            {
                return operationid;
            }

            set
            {
                operationid = value;
            }
        }

        public int IsDismantlingProduction
        {
            get
            {
                return isdismantlingproduction;
            }

            set
            {
                isdismantlingproduction = value;
            }
        }

    }
}
