/*
 * Holds one row of a two-level stock ledger summary and extends ReportPaginationDTO. A row has two
 * id, code and name groups, opening, inward, outward and closing values, a UOM string and an int
 * Type. Unlike StockLedgerSummaryReportDTO it has no quantity fields, and nothing here computes
 * the closing value from the others.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerSummaryLevel2DTO : ReportPaginationDTO
    {
        /// <summary>
        /// Id1, Code1 and Name1 form the first group, and Id2, Code2 and Name2 form the second. The
        /// class does not link them, so keeping the two levels consistent is up to whoever fills
        /// the row.
        /// </summary>
        private int id1;
        public int Id1
        {
            get { return id1; }
            set { id1 = value; }
        }


        private string code1;

        public string Code1
        {
            get { return code1; }
            set { code1 = value; }
        }

        private string name1;

        public string Name1
        {
            get { return name1; }
            set { name1 = value; }
        }

        private int id2;
        public int Id2
        {
            get { return id2; }
            set { id2 = value; }
        }

        private string code2;

        public string Code2
        {
            get { return code2; }
            set { code2 = value; }
        }

        private string name2;

        public string Name2
        {
            get { return name2; }
            set { name2 = value; }
        }

        private decimal openingvalue;

        public decimal OpeningValue
        {
            get { return openingvalue; }
            set { openingvalue = value; }
        }

        private decimal inwardvalue;

        public decimal InwardValue
        {
            get { return inwardvalue; }
            set { inwardvalue = value; }
        }

        private decimal outwardvalue;

        public decimal OutwardValue
        {
            get { return outwardvalue; }
            set { outwardvalue = value; }
        }

        private decimal closingvalue;

        public decimal ClosingValue
        {
            get { return closingvalue; }
            set { closingvalue = value; }
        }

        private string uom;

        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        /// <summary>
        /// Type is an unchecked int, and no set of allowed values is defined here.
        /// </summary>
        private int type;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
