using System;

namespace Evrenia.CostingDAL.Poco
{
    /// <summary>
    /// A head of cost analysis that product costs are grouped under.
    /// </summary>
    [Serializable]
    public class CostAnalysis
    {
        #region "Class Variables"

        private int id;
        private DateTime periodto;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual DateTime PeriodTo { get { return periodto; } set { this.periodto = value; } }

        #endregion
    }
}
