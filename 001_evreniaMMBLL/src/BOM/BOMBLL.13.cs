using System.Linq.Expressions;
using System.Transactions;
using Oracle.DataAccess.Client;

using Evrenia.ValueInjecter;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO;
using TalraVia.RepoInterface;
using TalraVia.DTO.BOM;
using TalraVia.DTO.General;
using TalraVia.DTO.MMHead;

using Evrenia.MMTransactionReferenceHelper;
using TalraVia.DTO.Transaction.MDD;
using TalraVia.DTO.Transaction.MRS;
using TalraVia.DTO.Transaction.MIV;



namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
    }
}
