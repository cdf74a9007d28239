/*
 * Tax table deletion contract with two methods keyed by TaxTableId. Each returns a string and
 * accepts an optional IGenericLazyLoadingFrameDAL that defaults to null.
 */
using TalraVia.DTO.TaxTable;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.TaxTable
{
    /// <summary>
    /// Interface class for TaxTableDAL
    /// </summary>
    public interface ITaxTableDAL
    {
        string DeleteTaxTable(int TaxTableId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        string DeleteTaxTableAddon(int TaxTableId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
    }
}
