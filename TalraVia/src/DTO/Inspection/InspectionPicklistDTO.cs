/*
 * Holds one pick-list entry as an id, a date and a number string, through pass-through properties
 * with no checks.
 */
using System;

namespace TalraVia.DTO.Inspection
{
    public class InspectionPicklistDTO
    {
        private int id;
        private DateTime date;
        private string number;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public string Number
        {
            get { return number; }
            set { number = value; }
        }
    }
}
