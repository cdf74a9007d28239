/*
 * A lightweight shift entry for pick lists that pairs an id, code and description with a start and
 * end DateTime. As a struct it is copied on assignment, and an unset one has Id 0, null strings
 * and DateTime.MinValue for both times.
 */
using System;

namespace TalraVia.DTO.Shift
{
    public struct ShiftPicklistDTO
    {
        int id;
        string code;
        string description;
        DateTime startdatetime;
        DateTime enddatetime;

        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Description { get { return description; } set { description = value; } }
        public DateTime StartDateTime { get { return startdatetime; } set { startdatetime = value; } }
        public DateTime EndDateTime { get { return enddatetime; } set { enddatetime = value; } }
    }
}
