/*
 * Carries a cost analysis's id, code and name as a flat list row with plain get/set properties and
 * no checks; unlike CostAnalysis it has no base class and no audit fields.
 */
namespace Evrenia.CostingDAL.DTO
{
    /// <summary>
    /// A cost analysis as a list row.
    /// </summary>
    public class CostAnalysisDTO
    {
        int costanalysisid;
        public int CostAnalysisId
        {
            get { return costanalysisid; }
            set { costanalysisid = value; }
        }

        string costanalysiscode;
        public string CostAnalysisCode
        {
            get { return costanalysiscode; }
            set { costanalysiscode = value; }
        }

        string costanalysisname;
        public string CostAnalysisName
        {
            get { return costanalysisname; }
            set { costanalysisname = value; }
        }
    }
}
