/*
 * Holds one row of NCR summary data as a value type: seven private fields, each behind a get/set
 * property that stores and returns the value unchanged.
 */
using System;

namespace TalraVia.DTO.NCR
{
    /// <summary>
    /// As a struct, each assignment copies all seven fields, and default(NCRPicklistDTO) has Id 0,
    /// null strings and NCDate equal to DateTime.MinValue. A row in a List&lt;NCRPicklistDTO&gt;
    /// must be read out, changed and stored back, because setting a property through the list
    /// indexer does not compile.
    /// </summary>
    public struct NCRPicklistDTO
    {
        private int id;
        private string number;
        private string documentnumber;
        private string itemcode;
        private string itemname;
        private string ncrstatusname;
        private DateTime ncdate;
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public string Number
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

        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }

            set
            {
                documentnumber = value;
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

        public string NCRStatusName
        {
            get
            {
                return ncrstatusname;
            }

            set
            {
                ncrstatusname = value;
            }
        }

        public DateTime NCDate
        {
            get
            {
                return ncdate;
            }

            set
            {
                ncdate = value;
            }
        }
    }
}
