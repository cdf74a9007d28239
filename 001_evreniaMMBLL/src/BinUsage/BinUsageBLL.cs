using System.Linq.Expressions;
using System.Transactions;
using Oracle.DataAccess.Client;

using Evrenia.ValueInjecter;
using Evrenia.FrameworkBLL.CustomCode;
using Evrenia.FrameworkDAL.DTO.Defaults;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Tools.Utilities;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Database;
using Evrenia.FrameworkDAL.CustomCode.Helper.Common;
using Evrenia.FrameworkDAL.DTO.WE.ActionResult;
using Evrenia.FrameworkDAL.CustomCode.Helper.Exception;
using Evrenia.FrameworkDAL.CustomCode.Helper.Exception.Common;

using TalraVia.Poco;
using TalraVia.DTO;
using TalraVia.DTO.BinUsage;

using Evrenia.FrameworkBLL.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.Helper.Utility.ExtensionMethod;
using Newtonsoft.Json;

namespace Evrenia.MMBLL.BinUsage
{
    /// <summary>
    /// Bin-usage business service behind IBinUsageBLL. The body shown declares no members, so
    /// anything the interface requires has to be provided elsewhere before this compiles. Add new
    /// bin-usage operations here rather than in callers.
    /// </summary>
    public class BinUsageBLL : IBinUsageBLL
    {
    }
}
