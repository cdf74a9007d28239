using System;

namespace Evrenia.FrameworkDAL.Poco.ReportFormat
{
    /// <summary>
    /// A format of a report: its name and the report file the report server renders.
    /// </summary>
    [Serializable]
    public class ReportFormat
    {
        #region Fields
        private int id;
        private string name;
        private string reportFile;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ReportFile { get { return reportFile; } set { reportFile = value; } }
        #endregion
    }
}
