/*
 * Holds the start and end time and the name and period of a cost analysis as four string
 * properties, with no parsing or checks.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Costing
{
    [Serializable()]
    public class CostPostingDTO
    {
        #region Variables

        /// <summary>
        /// Both times are strings, so nothing here checks their format or that EndTime comes after
        /// StartTime; all four fields stay null until set.
        /// </summary>
        private string starttime;
        private string endtime;
        private string costanalysisname;
        private string costanalysisperiod;

        #endregion

        #region Constructor

        public CostPostingDTO()
        {
        }

        #endregion

        #region Properties

        public string StartTime
        {
            get
            {
                return starttime;
            }
            set
            {
                starttime = value;
            }
        }

        public string EndTime
        {
            get
            {
                return endtime;
            }
            set
            {
                endtime = value;
            }
        }


        public string CostAnalysisName
        {
            get
            {
                return costanalysisname;
            }
            set
            {
                costanalysisname = value;
            }
        }


        public string CostAnalysisPeriod
        {
            get
            {
                return costanalysisperiod;
            }
            set
            {
                costanalysisperiod = value;
            }
        }

        #endregion

    }
}
