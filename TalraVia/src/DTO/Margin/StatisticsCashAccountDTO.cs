/*
 * Holds one cash account line: a serial number, particulars, code, name, and received and paid
 * amounts.
 */
namespace TalraVia.DTO.Margin
{
    public class StatisticsCashAccountDTO
    {
        /// <summary>
        /// Each field here sits next to a property that uses a different field. C# resolves members
        /// regardless of declaration order, so every property still reads and writes its own
        /// matching field.
        /// </summary>
        private int slno;
        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }
        private string particulars;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string code;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string name;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// Received and Paid are kept apart, and no balance is derived from them here.
        /// </summary>
        public decimal Received
        {
            get { return received; }
            set { received = value; }
        }
        private decimal received;
        public decimal Paid
        {
            get { return paid; }
            set { paid = value; }
        }
        private decimal paid;
    }
}
