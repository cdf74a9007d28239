/*
 * Declares a single delete of a party price category's details by id, returning a string.
 */
using TalraVia.Poco;

namespace TalraVia.CustomCode.PartyPriceCategory
{
    public interface IPartyPriceCategoryDAL
    {
        string DeletePartyPriceCategoryDetail(int PartyPriceCategoryId);
    }
}
