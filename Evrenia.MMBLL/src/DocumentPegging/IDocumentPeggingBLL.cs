/*
 * Document pegging upkeep: inserting one pegging, a paged lookup, and delete by id. All three
 * return a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DocumentPegging;

namespace Evrenia.MMBLL.DocumentPegging
{
    public interface IDocumentPeggingBLL
    {
        string SaveDocumentPeggingInsert(DocumentPeggingDTO DocumentPeggingDTO, LoginDTO LoginDTO);//New
        string GetDocumentPegging(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string DeleteDocumentPeggingId(int DocumentPeggingId, LoginDTO LoginDTO);//New
    }
}
