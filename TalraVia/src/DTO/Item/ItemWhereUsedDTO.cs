/*
 * Holds one place where an item is used: the entity's id, code and name, a particulars text, and
 * the using object's long id and date. If unset, ObjectDate reads DateTime.MinValue and ObjectId
 * reads 0.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class ItemWhereUsedDTO
    {

        int entityid;

        string entitycode;

        string entityname;

        string particulars;

        long objectid;

        DateTime objectdate;

        public int EntityId { get { return entityid; } set { entityid = value; } }

        public string EntityCode { get { return entitycode; } set { entitycode = value; } }

        public string EntityName { get { return entityname; } set { entityname = value; } }


        public string Particulars { get { return particulars; } set { particulars = value; } }

        public long ObjectId { get { return objectid; } set { objectid = value; } }

        public DateTime ObjectDate { get { return objectdate; } set { objectdate = value; } }
    }
}
