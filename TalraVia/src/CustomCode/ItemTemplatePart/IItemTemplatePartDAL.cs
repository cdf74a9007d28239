/*
 * Declares one delete keyed by an item template part id, returning a string and taking no
 * LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.ItemTemplatePart
{
    public interface IItemTemplatePartDAL
    {
        string DeleteItemTemplatePartVsParameter(int ItemTemplatePartId);
    }
}
