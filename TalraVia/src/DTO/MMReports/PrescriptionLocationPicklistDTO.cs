/*
 * Wraps a single Location string with a plain getter and setter; an unassigned instance holds
 * null.
 */
namespace TalraVia.DTO.MMReports
{
    public class PrescriptionLocationPicklistDTO
    {
        private string location;

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

    }
}
