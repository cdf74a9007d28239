/*
 * Carries five independent values: a counter that starts at 1, a length that starts at 8, empty
 * prefix and suffix strings, and an empty pack number. No logic links them.
 */
namespace TalraVia.DTO.Pack
{
    public class PackNumberAttributeDTO
    {
        /// <summary>
        /// Starts at 1, not 0. Changing LastNo, Length, Prefix or Suffix leaves PackNumber
        /// unchanged, because nothing in this class builds one value from the others.
        /// </summary>
        private int lastno = 1;
        public int LastNo
        {
            get { return lastno; }
            set { lastno = value; }
        }

        private int length = 8;
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        private string suffix = "";
        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }

        private string prefix = "";
        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        private string packnumber = "";
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
    }
}
