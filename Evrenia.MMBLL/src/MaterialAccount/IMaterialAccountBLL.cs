/*
 * Material accounts carry the System.ServiceModel ServiceContract attribute. Save returns an int,
 * the select list returns a string, and delete takes one int id and returns a bool.
 */
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MaterialAccount;

namespace Evrenia.MMBLL.MaterialAccount
{
    [ServiceContract]
    public interface IMaterialAccountBLL
    {
        int Save(MaterialAccountDTO MaterialAccountDTO, LoginDTO LoginDTO);

        string GetSelectListMaterialAccount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        bool Delete(int PaymentTermId, LoginDTO LoginDTO);
    }
}
