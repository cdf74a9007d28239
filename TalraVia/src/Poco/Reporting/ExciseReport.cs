/*
 * Holds excise report data: ExciseReport carries an id, name, GcmReport register type, two byte
 * codes and a list of ExciseDetailReport rows. Each row holds integer ids, a page number and
 * references to organization unit, period and item report objects. Neither class computes
 * anything, and all reference members start null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    public class ExciseDetailReport
    {
        public ExciseDetailReport() { }
        int id;
        int exciseregisterid;
        OrganizationUnitReport ou;
        PeriodReport period;
        int lastnumber;
        int tariffid;
        ItemReport item;
        int documentid;
        int pageno;
        #region Public Accessibility

        public virtual int Id { get => id; set => id = value; }
        public virtual int ExciseRegisterId { get => exciseregisterid; set => exciseregisterid = value; }
        public virtual OrganizationUnitReport OU { get => ou; set => ou = value; }
        public virtual PeriodReport Period { get => period; set => period = value; }
        public virtual int LastNumber { get => lastnumber; set => lastnumber = value; }
        public virtual int TariffId { get => tariffid; set => tariffid = value; }
        public virtual ItemReport Item { get => item; set => item = value; }
        public virtual int DocumentId { get => documentid; set => documentid = value; }
        public virtual int PageNo { get => pageno; set => pageno = value; }
        #endregion

    }
    public class ExciseReport
    {
        public ExciseReport() { }
        int id;
        String name;
        GcmReport registertype;
        /// <summary>
        /// As bytes, these codes range from 0 to 255; assigning an int needs an explicit cast,
        /// which wraps 256 to 0 in an unchecked context.
        /// </summary>
        byte pagetype;
        byte entrytype;

        /// <summary>
        /// The constructor creates no list, so this field stays null until a list is assigned, and
        /// reading Count before then throws NullReferenceException.
        /// </summary>
        IList<ExciseDetailReport> excisedetailarray;
        #region Public Accessibility
        public virtual int Id { get => id; set => id = value; }
        public virtual string Name { get => name; set => name = value; }
        public virtual GcmReport RegisterType { get => registertype; set => registertype = value; }

        public virtual byte PageType { get => pagetype; set => pagetype = value; }
        public virtual byte EntryType { get => entrytype; set => entrytype = value; }
        public virtual IList<ExciseDetailReport> ExciseDetailArray { get => excisedetailarray; set => excisedetailarray = value; }
        #endregion

    }
}
