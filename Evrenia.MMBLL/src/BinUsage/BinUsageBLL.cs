/*
 * Declares the bin usage business-logic class for its interface; the class body is empty, so it
 * adds no behavior of its own.
 */
using System.Linq.Expressions;
using System.Transactions;
using Oracle.DataAccess.Client;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.Poco;
using TalraVia.DTO;
using TalraVia.DTO.BinUsage;

using Newtonsoft.Json;

namespace Evrenia.MMBLL.BinUsage
{
    public class BinUsageBLL : IBinUsageBLL
    {
    }
}
