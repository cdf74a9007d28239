/*
 * Holds one flat row that puts together a lot, a stock ledger number and date, remarks, an item
 * with its category, and three free-text lot attributes, all as plain get/set properties with no
 * initializers. Strings start null, ids and SNo at 0 and StockLedgerDate at DateTime.MinValue, so
 * a field the filler skipped cannot be told from one set to that default. Its KRM, ProductCode and
 * DGSetSlNo match LotInfoDTO by name and type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evrenia.DevadminDAL.DTO.Base;
using System.Xml.Serialization;

namespace TalraVia.DTO.Lot
{
    public class StoreProductionLotDetailDTO
    {
        /// <summary>
        /// SNo is a long, wider than the int ids here; assigning it to an int needs an explicit
        /// cast, which in an unchecked context drops the high bits of any value above 2147483647.
        /// </summary>
        private long sno;
        private int lotid;
        private string lotnumber;
        private string stockledgernumber;
        /// <summary>
        /// A plain DateTime rather than a nullable one, so an unset ledger date reads as year 1
        /// instead of null, and any code that shows or filters these dates has to treat
        /// DateTime.MinValue as not set.
        /// </summary>
        private DateTime stockledgerdate;
        private string remarks;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Category id, code and name are separate fields set independently; nothing here keeps the
        /// code and name in step with the id.
        /// </summary>
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        private string krm;
        private string productcode;
        private string dgsetslno;


        public long SNo 
        {
            get 
            {
                return sno;
            }
            set 
            {
                sno = value;
            }
        }

        public int LotId 
        {
            get 
            {
                return lotid;
            }
            set 
            {
                lotid = value;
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

        public string StockLedgerNumber
        {
            get
            {
                return stockledgernumber;
            }
            set
            {
                stockledgernumber = value;
            }
        }

        public DateTime StockLedgerDate
        {
            get
            {
                return stockledgerdate;
            }
            set
            {
                stockledgerdate = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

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

        public int ItemCategoryId 
        {
            get 
            {
                return itemcategoryid;
            }
            set
            {
                itemcategoryid = value;
            }
        }

        public string ItemCategoryCode
        {
            get
            {
                return itemcategorycode;
            }
            set
            {
                itemcategorycode = value;
            }
        }

        public string ItemCategoryName
        {
            get
            {
                return itemcategoryname;
            }
            set
            {
                itemcategoryname = value;
            }
        }

        public string KRM
        {
            get
            {
                return krm;
            }
            set
            {
                krm = value;
            }
        }

        public string ProductCode
        {
            get
            {
                return productcode;
            }
            set
            {
                productcode = value;
            }
        }

        public string DGSetSlNo
        {
            get
            {
                return dgsetslno;
            }
            set
            {
                dgsetslno = value;
            }
        }
    }
}
