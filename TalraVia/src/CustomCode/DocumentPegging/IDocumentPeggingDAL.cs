/*
 * Declares document pegging access: an insert of one DTO that returns a bool, and a load that
 * takes FirstNumber and MaxResult with criteria.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.DocumentPegging;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.DocumentPegging
{
    public interface IDocumentPeggingDAL
    {
        bool SaveDocumentPeggingInsert(DocumentPeggingDTO DocumentPeggingDTO, LoginDTO LoginDTO);
        List<DocumentPeggingDTO> GetDocumentPegging(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
