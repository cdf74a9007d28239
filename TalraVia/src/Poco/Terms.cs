/*
 * Holds a single term entry: a section, its description text and an integer type code. It keeps no
 * link back to any TermsSet, so one instance can be referenced by many TermsSetDetail rows.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class Terms : GB4Master
    {
        #region "Class Variables"

        private int id;
        private string section;
        private string description;
        private int type;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Section { get { return section; } set { this.section = value; } }
        public virtual string Description { get { return description; } set { this.description = value; } }
        public virtual int Type { get { return type; } set { this.type = value; } }

        #endregion      
    }
}
