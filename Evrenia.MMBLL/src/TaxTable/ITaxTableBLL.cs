/*
 * Declares tax table save, select list, fetch by id and addon delete. It is the only interface
 * here marked ServiceContract, which makes its OperationContract members a WCF service contract.
 */
using TalraVia.DTO.TaxTable;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.ServiceModel;

namespace Evrenia.MMBLL.TaxTable
{
    [ServiceContract]
    public interface ITaxTableBLL
    {
        [OperationContract]
        int Save(TaxTableDTO TaxTableDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetSelectListTaxTable(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetTaxTable(int TaxTableId, LoginDTO LoginDTO);

        [OperationContract]
        bool DeleteTaxTableAddon(int TaxTableId, LoginDTO LoginDTO);
    }
}
