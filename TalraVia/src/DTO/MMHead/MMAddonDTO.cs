/*
 * Holds one addon entry attached to a document detail: the link ids, a serial number, the chosen
 * parameter, and the input given for it as a date, a text or a number, plus a final value. Every
 * property is virtual over a private backing field, so a derived type can override access. Nothing
 * here validates or computes values.
 */
using System;
using System.Data.SqlClient;

namespace TalraVia.DTO.MMHead
{
    public class MMAddonDTO
    {
        private int mmaddonid;
        public virtual int MMAddonId
        {
            get { return mmaddonid; }
            set { mmaddonid = value; }
        }
        private int documentid;
        public virtual int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private int documentdetailid;
        public virtual int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        /// <summary>
        /// The serial number is a short, so it ranges from -32768 to 32767.
        /// </summary>
        private short mmaddonslno;
        public virtual short MMAddonSlNo
        {
            get { return mmaddonslno; }
            set { mmaddonslno = value; }
        }
        /// <summary>
        /// Starts at -1 rather than 0, so a fresh instance can be told apart from one given
        /// parameter id 0.
        /// </summary>
        private int parameterid = -1;
        public virtual int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }
        private string parametercode;
        public virtual string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }
        private string parametername;
        public virtual string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }
        /// <summary>
        /// The initializer runs for each new instance, so every object is stamped with the UTC time
        /// of its own construction, with Kind set to Utc, until a caller sets another date.
        /// </summary>
        DateTime mmaddoninputdate = DateTime.UtcNow;
        public virtual DateTime MMAddonInputDate
        {
            get { return mmaddoninputdate; }
            set { mmaddoninputdate = value; }
        }
        private string mmaddoninputtext;
        public virtual string MMAddonInputText
        {
            get { return mmaddoninputtext; }
            set { mmaddoninputtext = value; }
        }
        private double mmaddoninputvalue;
        public virtual double MMAddonInputValue
        {
            get { return mmaddoninputvalue; }
            set { mmaddoninputvalue = value; }
        }
        private double mmaddonfinalvalue;
        public virtual double MMAddonFinalValue
        {
            get { return mmaddonfinalvalue; }
            set { mmaddonfinalvalue = value; }
        }
    }
}
