/*
 * Holds one entry of a select list that pairs indents with combined indents: the combine indent
 * id, the indent id and number, and a serial number, built on ReportPaginationDTO.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    public class IndentAndCombineIndentSelectListDTO : ReportPaginationDTO
    {
        /// <summary>
        /// An int defaulting to 0, like IndentId and SlNo; IndentNumber is null until set.
        /// </summary>
        private int combineindentid;
        public int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }
        private int indentid;
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        private String indentnumber;
        public String IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
    }
}
