/*
 * Holds a period's id and code through get/set wrappers; an unset PeriodId reads 0 and an unset
 * PeriodCode reads null.
 */
using System;

namespace Evrenia.AdminDAL.DTO.Period
{
    /// <summary>
    /// A period (MPERIOD) as SQL reads it.
    /// </summary>
    public class PeriodDTO
    {
        #region Private Variables

        private int periodid;
        private string periodcode;
        #endregion

        #region Public Properties

        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public string PeriodCode { get { return periodcode; } set { periodcode = value; } }
        #endregion
    }
}
