/*
 * Declares a single delete of a payment term's details by id, returning a string.
 */
using TalraVia.Poco;

namespace TalraVia.CustomCode.PaymentTerm
{
    public interface IPaymentTermDAL
    {
        string DeletePaymentTermDetail(int PaymentTermId);
    }
}
