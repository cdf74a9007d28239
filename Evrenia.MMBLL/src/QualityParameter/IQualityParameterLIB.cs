/*
 * Declares the WCF contract for saving and reading quality parameters carried as MMParameterDTO
 * lists. Every operation takes an IGenericLazyLoadingFrameDAL; QualitySave requires it, while the
 * other two default it to null.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using Oracle.DataAccess.Client;
using System.Linq.Expressions;
using Evrenia.MMBLL.MMHead;
using Evrenia.MMBLL.Production;
using Evrenia.MMBLL.Indent;
using Evrenia.MMBLL.Stock;
using TalraVia.CustomCode;
using TalraVia.DTO.Stock;

namespace Evrenia.MMBLL.QualityParameter
{
    [ServiceContract]
    public interface IQualityParameterLIB
    {
        /// <summary>
        /// DTO and POCO are typed as object, so the compiler checks nothing about what callers pass
        /// for them.
        /// </summary>
        [OperationContract]
        bool QualitySave(object DTO, object POCO, int EntityId, int QualityTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);

        [OperationContract]
        bool QualityParameterSave(List<MMParameterDTO> MMParameterDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary>
        /// The attribute still applies to the method below despite the blank line. Five int ids
        /// come in a row, and reordering them compiles silently.
        /// </summary>
        [OperationContract]

        List<MMParameterDTO> GetQualityParameterList(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Genericlazy = null);
    }
}
