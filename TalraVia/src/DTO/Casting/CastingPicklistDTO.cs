/*
 * Holds an id and number for one casting pick-list entry as a struct, so each copy is independent
 * and the default has Id 0 and a null Number.
 */
using System;






namespace TalraVia.DTO.Casting

{
    public struct CastingPicklistDTO

    {

        #region Properties 

        private Int32 id;

        public Int32 Id

        {

            get { return this.id; }

            set { this.id = value; }

        }



        private String number;

        public String Number

        {

            get { return this.number; }

            set { this.number = value; }

        }
        #endregion Properties

    }

}
