/*
 * Holds one flattened row that pairs a production entry with an output item and an input item. It
 * carries the production date and number, a reference number and date, three serial numbers, the
 * output item and SKU with a quantity, the input item and SKU, two lot numbers and a record count.
 * Every member is a private field behind a plain get/set property with no validation, so each row
 * holds exactly what its filler put in.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MappedBatchDetailsRegisterDTO
    {
        /// <summary>
        /// Both dates are non-nullable DateTime, so a missing date can only appear as
        /// DateTime.MinValue.
        /// </summary>
        DateTime productiondate;
        string productionnumber;
        string referencenumber;
        DateTime referencedate;
        /// <summary>
        /// These are three independent int serial numbers, with no ordering or uniqueness rule
        /// enforced here.
        /// </summary>
        int prodetailslno;
        int lotdetailslno;
        int inputslno;
        /// <summary>
        /// The output side has item and SKU code and name as separate strings, and no check ties
        /// the SKU to the item.
        /// </summary>
        string outputitemcode;
        string outputitemname;
        string outputskucode;
        string outputskuname;
        string inputitemcode;
        /// <summary>
        /// OutputQuantity is the only quantity and belongs to the output side; the input side
        /// carries codes and names only.
        /// </summary>
        decimal outputquantity;
        string inputitemname;
        string inputskucode;
        string inputskuname;
        /// <summary>
        /// LotNumber and InputLotNumber are separate strings, one per side, and nothing checks
        /// whether they differ or match.
        /// </summary>
        string lotnumber;
        string inputlotnumber;
        /// <summary>
        /// The count is held on each row, so every instance carries its own copy, and the class
        /// does not compute it from anything.
        /// </summary>
        int numberofrecords;

        /// <summary>
        /// The properties mirror the fields one to one, though not in field order.
        /// </summary>
        public DateTime ProductionDate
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
        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }
        public DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }
        public int ProDetailSlno
        {
            get
            {
                return prodetailslno;
            }
            set
            {
                prodetailslno = value;
            }
        }
        public int LotDetailSlno
        {
            get
            {
                return lotdetailslno;
            }
            set
            {
                lotdetailslno = value;
            }
        }
        public int InputSlno
        {
            get
            {
                return inputslno;
            }
            set
            {
                inputslno = value;
            }
        }
        public string OutputItemCode
        {
            get
            {
                return outputitemcode;
            }
            set
            {
                outputitemcode = value;
            }
        }
        public string OutputItemName
        {
            get
            {
                return outputitemname;
            }
            set
            {
                outputitemname = value;
            }
        }
        public string OutputSkuCode
        {
            get
            {
                return outputskucode;
            }
            set
            {
                outputskucode = value;
            }
        }
        public string OutputSkuName
        {
            get
            {
                return outputskuname;
            }
            set
            {
                outputskuname = value;
            }
        }
        public string InputItemCode
        {
            get
            {
                return inputitemcode;
            }
            set
            {
                inputitemcode = value;
            }
        }
        public string InputItemName
        {
            get
            {
                return inputitemname;
            }
            set
            {
                inputitemname = value;
            }
        }
        public string InputSkuCode
        {
            get
            {
                return inputskucode;
            }
            set
            {
                inputskucode = value;
            }
        }
        public string InputSkuName
        {
            get
            {
                return inputskuname;
            }
            set
            {
                inputskuname = value;
            }
        }
        /// <summary>
        /// InputLotNumber is declared before LotNumber here, the reverse of the field order, and
        /// each still reads only its own field.
        /// </summary>
        public string InputLotNumber
        {
            get
            {
                return inputlotnumber;
            }
            set
            {
                inputlotnumber = value;
            }
        }
        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                lotnumber = value;
            }
        }
        public decimal OutputQuantity
        {
            get
            {
                return outputquantity;
            }
            set
            {
                outputquantity = value;
            }
        }
        /// <summary>
        /// This returns whatever count was stored, 0 on a new instance.
        /// </summary>
        public int NumberOfRecords
        {
            get
            {
                return numberofrecords;
            }
            set
            {
                numberofrecords = value;
            }
        }
    }
}
