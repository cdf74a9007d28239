/*
 * Carries one item code with two batch and expiry pairs, the first batch and the batch actually
 * picked, so both can be reported side by side. Every value is kept as text, including the
 * expiries, and nothing here parses or compares them.
 */
namespace TalraVia.DTO.Pack
{
    public class FIFOViolationDTO
    {
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string firstbatch;
        public string FirstBatch
        {
            get { return firstbatch; }
            set { firstbatch = value; }
        }
        private string firstbatchexpiry;
        public string FirstBatchExpiry
        {
            get { return firstbatchexpiry; }
            set { firstbatchexpiry = value; }
        }
        private string pickedbatch;
        public string PickedBatch
        {
            get { return pickedbatch; }
            set { pickedbatch = value; }
        }
        private string pickedexpiry;
        /// <summary>
        /// The picked expiry is read and written through the property spelled PickedBacthExpiry, so
        /// code that looks members up by name must use that exact spelling.
        /// </summary>
        public string PickedBacthExpiry
        {
            get { return pickedexpiry; }
            set { pickedexpiry = value; }
        }
    }
}
