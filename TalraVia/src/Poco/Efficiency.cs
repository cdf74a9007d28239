/*
 * Names an efficiency setting with a type byte and a list of EfficiencyDetail rows. It derives
 * from BaseTenant rather than GB4Master and only stores values.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Base;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    public class Efficiency : BaseTenant
    {
        private System.Int32 id;
        private System.Byte type;
        private System.String settingname;
        //Aggregation
        private IList<EfficiencyDetail> efficiencydetailarray;

        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }
        public virtual System.Byte Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        public virtual System.String SettingName
        {
            get { return this.settingname; }
            set { this.settingname = value; }
        }

        /// <summary>
        /// The detail list is null until it is assigned, so callers must set a list before adding
        /// rows to it.
        /// </summary>
        public virtual IList<EfficiencyDetail> EfficiencyDetailArray
        {
            get { return this.efficiencydetailarray; }
            set { this.efficiencydetailarray = value; }
        }

        public Efficiency()
            : base() { }
    }
}
