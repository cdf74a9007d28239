/*
 * Declares one delete for item template BOM records by id, returning a string.
 */
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.ItemTemplateBOM
{
    public interface IItemTemplateBOMDAL
    {
        string DeleteItemTemplateBOM(int ItemTemplateBOMId, LoginDTO LoginDTO);
    }
}
