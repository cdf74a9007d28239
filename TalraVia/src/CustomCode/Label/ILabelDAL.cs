/*
 * Declares label operations keyed by a label id, a label name or a party id. Every member takes
 * LoginDTO. The deletes and detail reads return strings, and the party lookup returns LabelDTO
 * rows.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Label;

namespace TalraVia.CustomCode.Label
{
    public interface ILabelDAL
    {
        #region Delete
        string DeleteLabelDetail(int LabelId, LoginDTO LoginDTO);
        string GetLabelDetails(int LabelId, LoginDTO LoginDTO);
        string GetItemDetail(string LabelName, LoginDTO LoginDTO);

        #endregion Delete

        List<LabelDTO> GetCodeNoBasedOnParty(int PartyId, LoginDTO LoginDTO);

        #region Delete
        string DeleteFullLabelDetail(int LabelId, LoginDTO LoginDTO);
        #endregion Delete
    }
}
