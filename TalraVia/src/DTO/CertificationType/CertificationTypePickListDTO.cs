/*
 * Holds an id, code and name for one certification type pick-list entry. Unlike the struct pick
 * lists for cash discounts and castings, this is a class, so a variable can be null and assigned
 * copies share one instance.
 */
using System;






namespace TalraVia.DTO.CertificationType

{
    public class CertificationTypePickListDTO

    {

        public CertificationTypePickListDTO()

        {

        }

        #region Properties

        private Int32 id;

        public Int32 Id

        {

            get { return id; }

            set { id = value; }

        }



        private String code;

        public String Code

        {

            get { return code; }

            set { code = value; }

        }



        private String name;

        public String Name

        {

            get { return name; }

            set { name = value; }

        }

        #endregion Properties

    }

}
