using System.Linq.Expressions;
using System.Transactions;
using Oracle.DataAccess.Client;

using Evrenia.ValueInjecter;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Evrenia.FrameworkBLL.GenericClass;
using Evrenia.FrameworkBLL.CustomCode;
using Evrenia.FrameworkDAL.DTO.Defaults;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Tools.Utilities;
using Evrenia.FrameworkDAL.CustomCode.Helper.Utility.ExtensionMethod;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Database;
using Evrenia.FrameworkDAL.CustomCode.Helper.Common;
using Evrenia.FrameworkDAL.DTO.WE.ActionResult;
using Evrenia.FrameworkDAL.CustomCode.Helper.Exception;
using Evrenia.FrameworkDAL.CustomCode.Helper.Exception.Common;

using TalraVia.DTO;
using TalraVia.DTO.BOM;
using TalraVia.DTO.MMHead;




namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
    }
}
