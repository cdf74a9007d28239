using System.Linq.Expressions;
using System.Transactions;
using Oracle.DataAccess.Client;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO;
using TalraVia.DTO.BOM;
using TalraVia.DTO.MMHead;




namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
    }
}
