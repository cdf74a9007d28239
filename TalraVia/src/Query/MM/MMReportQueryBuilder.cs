/*
 * Gives the partial class a public parameterless constructor that does no work.
 */
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL;

namespace TalraVia.Query.MM
{
    public partial class MMReportQueryBuilder
    {
        public MMReportQueryBuilder()
        {
        }
    }
}
