/*
 * Master record that groups processes under a Code and Name and tags the group with four Byte type
 * codes and a ParameterSet. It derives from GB4Master and adds only plain virtual properties, so
 * all values are set and read by other code.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    public class MProcessGroup : GB4Master
    {
        #region Properties
        private int id;

        public virtual int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        private String code;

        public virtual String Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        private String name;

        public virtual String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        private String remarks;

        public virtual String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }

        /// <summary>
        /// ProductType, ProcessType, ResourceType and PatternType are raw Byte codes from 0 to 255.
        /// This class defines no allowed values and applies no checks.
        /// </summary>
        private Byte producttype;

        public virtual Byte ProductType
        {
            get { return this.producttype; }
            set { this.producttype = value; }
        }

        private Byte processtype;

        public virtual Byte ProcessType
        {
            get { return this.processtype; }
            set { this.processtype = value; }
        }

        private Byte resourcetype;

        public virtual Byte ResourceType
        {
            get { return this.resourcetype; }
            set { this.resourcetype = value; }
        }

        private Byte patterntype;

        public virtual Byte PatternType
        {
            get { return this.patterntype; }
            set { this.patterntype = value; }
        }

        /// <summary>
        /// Holds a reference only. The ParameterSet is null until assigned, and this class neither
        /// creates nor copies it.
        /// </summary>
        private ParameterSet parameterset;

        public virtual ParameterSet ParameterSet
        {
            get { return this.parameterset; }
            set { this.parameterset = value; }
        }
        #endregion Properties
    }
}
