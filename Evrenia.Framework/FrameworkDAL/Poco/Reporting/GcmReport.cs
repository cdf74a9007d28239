/*
 * Carries a general code master entry for reports as an Id, a Code and a Name with a GcmType link;
 * that link is null until set, and its report class holds only an Id.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// A general code master entry as reports show it.
    /// </summary>
    [Serializable]
    public class GcmReport
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        private GcmTypeReport gcmType;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual GcmTypeReport GcmType { get { return gcmType; } set { gcmType = value; } }
        #endregion
    }
}
