/*
 * Defines two row shapes for item dimensions. ItemDimensionPostDTO carries one numbered row:
 * shape, material, item, project and party ids, plus up to five dimension values D1 to D5, each
 * paired with a display unit id. ItemDimensionOutPutDTO carries one named variable with a phase
 * number and a decimal calculated value. RowSlNo is the only field the two types share.
 */
namespace TalraVia.DTO.Item
{
    public class ItemDimensionPostDTO
    {
       
        private int rowslno = 0;
        private int shapeid;
        /// <summary>
        /// Material, project and party ids start at -1 rather than the int default 0, so any of
        /// them the caller never sets reads -1; shapeid and itemid have no initializer and read 0.
        /// </summary>
        private int materialid = -1;
        private int itemid;
        private int projectid = -1;
        private int partyid = -1;

        /// <summary>
        /// Each dimension starts at 0 and its display unit id at -1. For example, setting D1 to
        /// 12.5 while leaving D1DisplayUnitId alone gives a value whose unit id still reads -1.
        /// </summary>
        private decimal d1 = 0;
        private int d1displayunitid = -1;
        private decimal d2 = 0;
        private int d2displayunitid = -1;
        private decimal d3 = 0;
        private int d3displayunitid = -1;
        private decimal d4 = 0;
        private int d4displayunitid = -1;
        private decimal d5 = 0;
        private int d5displayunitid = -1;

        public int RowSlNo { get => rowslno; set => rowslno = value; }
        public int ShapeId { get => shapeid; set => shapeid = value; }
        public int MaterialId { get => materialid; set => materialid = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public int ProjectId { get => projectid; set => projectid = value; }
        public int PartyId { get => partyid; set => partyid = value; }
        public decimal D1 { get => d1; set => d1 = value; }
        public int D1DisplayUnitId { get => d1displayunitid; set => d1displayunitid = value; }
        public decimal D2 { get => d2; set => d2 = value; }
        public int D2DisplayUnitId { get => d2displayunitid; set => d2displayunitid = value; }
        public decimal D3 { get => d3; set => d3 = value; }
        public int D3DisplayUnitId { get => d3displayunitid; set => d3displayunitid = value; }
        public decimal D4 { get => d4; set => d4 = value; }
        public int D4DisplayUnitId { get => d4displayunitid; set => d4displayunitid = value; }
        public decimal D5 { get => d5; set => d5 = value; }
        public int D5DisplayUnitId { get => d5displayunitid; set => d5displayunitid = value; }
    }
}

namespace TalraVia.DTO.Item
{
    public class ItemDimensionOutPutDTO
    {
        private int rowslno;
        private int phaseno;
        private string variablename;
        private decimal calculatedvalue;
        public int RowSlNo { get => rowslno; set => rowslno = value; }
        public int PhaseNo { get => phaseno; set => phaseno = value; }
        public string VariableName { get => variablename; set => variablename = value; }
        public decimal CalculatedValue { get => calculatedvalue; set => calculatedvalue = value; }
    } 
    
}
