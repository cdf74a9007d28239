/*
 * Holds one flat record of account, amount, reference, narration and id values, plus five L ids.
 * Every property only stores and returns its field, with no totals, balancing or checks between
 * values.
 */
using System;

namespace TalraVia.DTO.StockToAccount
{
    public class StockToAccountDTO
    {

        /// <summary>
        /// Number and SlNo are long, the only 64-bit fields among these DTOs, so values beyond
        /// 2147483647 fit here but not in an int.
        /// </summary>
        private long number;
        /// <summary>
        /// StockAccountBiztransactionTypeId is a lone id with no code or name beside it.
        /// </summary>
        private int stockaccountbiztransactiontypeid;
        private string referencenumber;
        /// <summary>
        /// ReferenceDate is DateTime.MinValue until a caller sets it.
        /// </summary>
        private DateTime referencedate;
        private long slno;
        /// <summary>
        /// The account id, code and name are separate, so changing AccountId leaves AccountCode and
        /// AccountName as they were.
        /// </summary>
        private int accountid;
        private string accountcode;
        private string accountname;
        /// <summary>
        /// VoucherAmount, InValue and OutValue are independent decimals. Setting InValue to 50 and
        /// OutValue to 20 leaves VoucherAmount at 0 on a new instance, since nothing sums or nets
        /// them.
        /// </summary>
        private decimal voucheramount;
        /// <summary>
        /// DetailType is an int with no range or allowed values checked here.
        /// </summary>
        private int detailtype;
        private decimal invalue;
        private decimal outvalue;
        /// <summary>
        /// CostCenterId, BizDimensionSetId, ObjectHeaderId and ObjectHeaderTypeId are ints that
        /// default to 0 and are not looked up here.
        /// </summary>
        private int costcenterid;
        private int bizdimensionsetid;
        private int objectheaderid;
        private int objectheadertypeid;
        /// <summary>
        /// Narration and DetailNarration are both plain strings that start null, and neither falls
        /// back to the other.
        /// </summary>
        private string narration;
        private string detailnarration;
        /// <summary>
        /// L1Id to L5Id are five separate ints. No order or dependency between them is enforced, so
        /// L3Id may be set while L1Id stays 0.
        /// </summary>
        private int l1id;
        private int l2id;
        private int l3id;
        private int l4id;
        private int l5id;

        public long Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        public int StockAccountBiztransactionTypeId
        {
            get
            {
                return stockaccountbiztransactiontypeid;
            }
            set
            {
                stockaccountbiztransactiontypeid = value;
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
        public long SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }
        public int AccountId
        {
            get
            {
                return accountid;
            }
            set
            {
                accountid = value;
            }
        }
        public string AccountCode
        {
            get
            {
                return accountcode;
            }
            set
            {
                accountcode = value;
            }
        }
        public string AccountName
        {
            get
            {
                return accountname;
            }
            set
            {
                accountname = value;
            }
        }
        /// <summary>
        /// Decimal here is the same System.Decimal type as the decimal keyword used for the fields.
        /// </summary>
        public Decimal VoucherAmount
        {
            get
            {
                return voucheramount;
            }
            set
            {
                voucheramount = value;
            }
        }
        public int DetailType
        {
            get
            {
                return detailtype;
            }
            set
            {
                detailtype = value;
            }
        }
        public Decimal InValue
        {
            get
            {
                return invalue;
            }
            set
            {
                invalue = value;
            }
        }
        public Decimal OutValue
        {
            get
            {
                return outvalue;
            }
            set
            {
                outvalue = value;
            }
        }
        public int CostCenterId
        {
            get
            {
                return costcenterid;
            }
            set
            {
                costcenterid = value;
            }
        }
        public int BizDimensionSetId
        {
            get
            {
                return bizdimensionsetid;
            }
            set
            {
                bizdimensionsetid = value;
            }
        }
        public int ObjectHeaderId
        {
            get
            {
                return objectheaderid;
            }
            set
            {
                objectheaderid = value;
            }
        }
        public int ObjectHeaderTypeId
        {
            get
            {
                return objectheadertypeid;
            }
            set
            {
                objectheadertypeid = value;
            }
        }
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
            }
        }
        public string DetailNarration
        {
            get
            {
                return detailnarration;
            }
            set
            {
                detailnarration = value;
            }
        }
        public int L1Id
        {
            get
            {
                return l1id;
            }
            set
            {
                l1id = value;
            }
        }
        public int L2Id
        {
            get
            {
                return l2id;
            }
            set
            {
                l2id = value;
            }
        }
        public int L3Id
        {
            get
            {
                return l3id;
            }
            set
            {
                l3id = value;
            }
        }
        public int L4Id
        {
            get
            {
                return l4id;
            }
            set
            {
                l4id = value;
            }
        }
        public int L5Id
        {
            get
            {
                return l5id;
            }
            set
            {
                l5id = value;
            }
        }
    }
}
