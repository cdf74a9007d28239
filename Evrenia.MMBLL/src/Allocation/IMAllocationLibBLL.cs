/*
 * Each method takes one kind of source: an MMHead POCO, an MMHeadDTO, one detail line of a DTO, a
 * CRM call, an indent or an NCR. All of them also take the same last four arguments: the business
 * transaction type, an object type id, the login and the GenericDal the save goes through.
 */
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;

namespace Evrenia.MMBLL.Allocation
{
    /// <summary>
    /// Builds one MAllocation record for a source document and returns its Id.
    /// </summary>
    public interface IMAllocationLibBLL
    {
        /// <summary>
        /// Takes the MMHead POCO, while MAllocationSaveDTONew takes the DTO form of the same
        /// document.
        /// </summary>
        int MAllocationSave(TalraVia.Poco.MMHead MMHead, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        int MAllocationSaveDTONew(MMHeadDTO MMHeadDTO, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        /// <summary>
        /// One record for one detail line (ItemCode, SlNo, DocumentDetailId) of the document.
        /// </summary>
        int MAllocationSaveDTOTailNew(MMHeadDTO MMHeadDTO, string ItemCode, short SlNo, int DocumentDetailId, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        /// <summary>
        /// These three methods differ only in the source type they take: Call comes from the CRM
        /// module, and Indent and NCR come from the TalraVia POCOs.
        /// </summary>
        int MAllocationSaveCall(Evrenia.CRMDAL.Poco.Call Call, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        int MAllocationSaveIndent(TalraVia.Poco.Indent Indent, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        int MAllocationSaveNCR(TalraVia.Poco.NCR NCR, BIZTransactionType BIZTransactionType, int ObjectTypeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
    }
}
