/*
 * Carries a picklist header as five plain properties: an id, a number with its date, and a
 * reference number with its date.
 */
using System;

namespace TalraVia.DTO.Production
{
    public class ProductionPicklistDTO
    {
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

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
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

        /// <summary>
        /// Until they are set, id reads 0, both dates read DateTime.MinValue and both strings read
        /// null.
        /// </summary>
        private int id;
        private DateTime date;
        private string number;
        private DateTime referencedate;
        private string referencenumber;
    }
}
