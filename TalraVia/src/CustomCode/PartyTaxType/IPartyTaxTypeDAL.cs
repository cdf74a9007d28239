/*
 * Declares a single delete of a party tax type's details by id, returning a string.
 */
using TalraVia.Poco;

namespace TalraVia.CustomCode.PartyTaxType
{
    public interface IPartyTaxTypeDAL
    {
        string DeletePartyTaxTypeDetail(int PartyTaxTypeId);
    }
}
