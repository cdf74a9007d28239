/*
 * Carries an id, a date and a number for one weaving production entry as a struct, so assigning or
 * storing it copies all three values. Changing a copy taken from a list leaves the stored element
 * unchanged.
 */
using System;

namespace TalraVia.DTO.WeavingProduction
{
    public struct WeavingProductionPicklistDTO
    {
        #region Weaving Production Members

        private int id;
        private DateTime date;
        private string number;

        #endregion Weaving Production Members

        #region Weaving Production Properties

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

        #endregion Weaving Production Properties
    }
}
