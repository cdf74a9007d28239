/*
 * Stores one detail line of an Excise register. It links the register to an OU, a Period, an Item,
 * an MMHead document and a Gcm tariff, and it carries two integer counters. Each virtual property
 * only gets or sets its field, and no numbering or paging logic lives here.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;

    public class ExciseDetail
    {
        private int id;
        /// <summary>
        /// Links back to the owning Excise. It is not kept in step with Excise.ExciseDetailArray,
        /// so the caller has to set both sides.
        /// </summary>
        private Excise exciseregister;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private Evrenia.AdminDAL.Poco.Period period;
        /// <summary>
        /// LastNumber is a plain int with no increment logic here; moving it from 41 to 42, for
        /// example, has to be written by the caller.
        /// </summary>
        private int lastnumber;
        private Item item;
        private MMHead document;
        /// <summary>
        /// PageNo reads as 0 until it is set, and it has no link to Excise.PageType.
        /// </summary>
        private int pageno;
        private Evrenia.FrameworkDAL.Poco.Gcm.Gcm tariff;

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

        public virtual Excise ExciseRegister
        {
            get
            {
                return exciseregister;
            }
            set
            {
                exciseregister = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get
            {
                return ou;
            }
            set
            {
                ou = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.Period Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
            }
        }

        public virtual int LastNumber
        {
            get
            {
                return lastnumber;
            }
            set
            {
                lastnumber = value;
            }
        }

        public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm Tariff
        {
            get
            {
                return tariff;
            }
            set
            {
                tariff = value;
            }
        }

        public virtual Item Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public virtual MMHead Document
        {
            get
            {
                return document;
            }
            set
            {
                document = value;
            }
        }

        public virtual int PageNo
        {
            get
            {
                return pageno;
            }
            set
            {
                pageno = value;
            }
        }
    }
}
