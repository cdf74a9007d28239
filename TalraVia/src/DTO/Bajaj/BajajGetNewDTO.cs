/*
 * Carries a response code, a response message and a DoDetails object. Each is a plain get/set
 * property over its own private field, with no validation or conversion.
 */
namespace TalraVia.DTO.Bajaj
{
    public class BajajGetNewDTO
    {
        private string responsecode;

        public string ResponseCode
        {
            get { return responsecode; }
            set { responsecode = value; }
        }

        private string responsemessage;

        public string ResponseMessage
        {
            get { return responsemessage; }
            set { responsemessage = value; }
        }

        private DoDetails dodetails;

        public DoDetails DoDetails
        {
            get { return dodetails; }
            set { dodetails = value; }
        }

    }
}
