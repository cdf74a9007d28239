/*
 * Holds one row of a three-level stock ledger summary and extends ReportPaginationDTO. A row has
 * three id, code and name groups, opening, inward, outward and closing values, a UOM string and
 * two int fields, Type and WIP. It matches StockLedgerSummaryLevel2DTO plus a third group and WIP,
 * and it stores values only, with no quantities and no calculation.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerSummaryLevel3DTO : ReportPaginationDTO
    {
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
        /// <summary>
        /// Id3, Code3 and Name3 add the third group; as with the first two, an unset id reads 0,
        /// and the class does not tell that apart from a real id of 0.
        /// </summary>
        private int id3;
        public int Id3
        {
            get { return id3; }
            set { id3 = value; }
        }

        private string code3;

        public string Code3
        {
            get { return code3; }
            set { code3 = value; }
        }

        private string name3;

        public string Name3
        {
            get { return name3; }
            set { name3 = value; }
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

        /// <summary>
        /// ClosingValue is stored as given; opening 100, inward 40 and outward 25 do not make it
        /// 115 unless a caller sets it.
        /// </summary>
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

        private int type;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// WIP is an int, not a bool, so any integer is accepted, and the class gives no meaning to
        /// particular values.
        /// </summary>
        private int wip;

        public int WIP
        {
            get { return wip; }
            set { wip = value; }
        }
    }
}
