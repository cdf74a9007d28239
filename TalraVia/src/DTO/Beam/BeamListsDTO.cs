/*
 * Carries one beam-list row as plain properties with default starting values: a sticker number, an
 * indent number, an indent detail id with its planned quantity, balance meters, a machine id and a
 * sizing-production beam lot id.
 */
namespace TalraVia.DTO.Beam
{
    public class BeamListsDTO
    {
        private string stickernumber;
        private int indentdetailid;
        /// <summary>
        /// Both meter-style values are doubles stored as given. BalanceMeters is not derived from
        /// the planned quantity here.
        /// </summary>
        private double indentdetailplannedquantity;
        private string indentnumber;
        private double balancemeters;
        private int machineid;
        private int sizingproductionbeamlotid;

        public string StickerNumber { get => stickernumber; set => stickernumber = value; }
        public int IndentDetailId { get => indentdetailid; set => indentdetailid = value; }
        public double IndentDetailPlannedQuantity { get => indentdetailplannedquantity; set => indentdetailplannedquantity = value; }
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        public double BalanceMeters { get => balancemeters; set => balancemeters = value; }
        public int MachineId { get => machineid; set => machineid = value; }
        public int SizingProductionBeamLotId { get => sizingproductionbeamlotid; set => sizingproductionbeamlotid = value; }
    }

}
