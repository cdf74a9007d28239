/*
 * Pairs an indent's id and number with a combine indent id as three plain properties, defaulting
 * to 0, null and 0.
 */
using Evrenia.FrameworkDAL;

namespace TalraVia.DTO.Indent
{
    public class MultiProcessPicklistDTO
    {
        private int indentid;
        private string indentnumber;
        private int combineindentid;

        public int IndentId { get => indentid; set => indentid = value; }
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        public int CombineIndentId { get => combineindentid; set => combineindentid = value; }

    }
}
