/*
 * Wraps a single string result in a read-write property over a private field and passes values
 * through unchanged.
 */
namespace TalraVia.DTO.Bajaj
{
    public class BajajGetDTO
    {
        private string get_do_details_for_dealersresult;

        public string Get_Do_Details_For_DealersResult
        {
            get { return get_do_details_for_dealersresult; }
            set { get_do_details_for_dealersresult = value; }
        }

    }
}
