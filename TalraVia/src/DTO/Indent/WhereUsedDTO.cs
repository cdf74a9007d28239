/*
 * Holds one row that names an object by type text, id, number and date, with a second reference
 * number and date, in fields behind pass-through properties. No setter checks its value: unset
 * strings read null and the unset id reads 0.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class WhereUsedDTO
    {
        string objecttype;
        int objectid;
        string objectnumber;
        /// <summary>
        /// Both dates are non-nullable DateTime, so an unset date reads default(DateTime),
        /// 01/01/0001. A caller can only tell "never set" apart by comparing with that value.
        /// </summary>
        DateTime objectdate;
        string objectreferencenumber;
        DateTime objectreferencedate;

        public string ObjectType
        {
            get { return objecttype; }
            set
            {
                objecttype = value;

            }
        }

        public int ObjectId
        {
            get { return objectid; }
            set
            {
                objectid = value;

            }
        }

        public string ObjectNumber
        {
            get { return objectnumber; }
            set
            {
                objectnumber = value;

            }
        }

        public DateTime ObjectDate
        {
            get { return objectdate; }
            set
            {
                objectdate = value;

            }
        }

        public string ObjectReferenceNumber
        {
            get { return objectreferencenumber; }
            set
            {
                objectreferencenumber = value;

            }
        }

        public DateTime ObjectReferenceDate
        {
            get { return objectreferencedate; }
            set
            {
                objectreferencedate = value;

            }
        }
    }
}
