/*
 * Holds a scheduled job's code and name, the WebService it calls and the time it last ran.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Job
{
    /// <summary>
    /// A scheduled job (MJOBDEFINE): the web service it calls and when it last ran.
    /// </summary>
    [Serializable]
    public class Jobdefine
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        private WebService webservice;
        /// <summary>
        /// Nullable, unlike the other DateTime fields, so a job with no stored run time reads null
        /// instead of DateTime.MinValue.
        /// </summary>
        private DateTime? lastruntime;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual WebService WebService { get { return webservice; } set { webservice = value; } }
        public virtual DateTime? LastRunTime { get { return lastruntime; } set { lastruntime = value; } }
        #endregion
    }
}
