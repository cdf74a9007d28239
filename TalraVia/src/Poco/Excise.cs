/*
 * Defines a named excise register record that derives from GB4Master and owns a list of
 * ExciseDetail rows. Its properties are virtual pass-throughs to private fields. The register type
 * is a Gcm reference, and the page and entry types are bytes whose codes are not defined here.
 */
namespace TalraVia.Poco
{
    using System.Collections.Generic;
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;

    public class Excise : Evrenia.DevadminDAL.Poco.GB4Master
    {
        private int id;
        private string name;
        private Evrenia.FrameworkDAL.Poco.Gcm.Gcm registertype;
        /// <summary>
        /// PageType and EntryType are bytes, so each accepts any value from 0 to 255 without a
        /// check.
        /// </summary>
        private byte pagetype;
        private byte entrytype;
        /// <summary>
        /// Stays null until something assigns a list. ExciseDetail.ExciseRegister points back here,
        /// but setting one side leaves the other unchanged, so adding a detail to this list does
        /// not set its ExciseRegister.
        /// </summary>
        private IList<ExciseDetail> excisedetailarray;

        public virtual int Id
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

        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm RegisterType
        {
            get
            {
                return registertype;
            }
            set
            {
                registertype = value;
            }
        }

        public virtual byte PageType
        {
            get
            {
                return pagetype;
            }
            set
            {
                pagetype = value;
            }
        }

        public virtual byte EntryType
        {
            get
            {
                return entrytype;
            }
            set
            {
                entrytype = value;
            }
        }

        public virtual IList<ExciseDetail> ExciseDetailArray
        {
            get
            {
                return excisedetailarray;
            }
            set
            {
                excisedetailarray = value;
            }
        }
    }
}
