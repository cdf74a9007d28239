using Omu.ValueInjecter;
using Evrenia.Sys.Data;
using Evrenia.AccountsDAL.Query.Accounts;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Logger;

namespace TalraVia.Query.MM
{
    public partial class MMReportQueryBuilder
    {
        /// <summary>
        /// Parameterless constructor with an empty body, so creating a builder sets no state here.
        /// </summary>
        public MMReportQueryBuilder()
        {
        }
    }
}
