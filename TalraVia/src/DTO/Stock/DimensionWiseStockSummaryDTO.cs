/*
 * Carries one row of a stock summary grouped by dimension: the dimension's id, code and name, and
 * its opening, inward, transfer out, transfer in, consumption and closing quantities. It derives
 * from ReportPaginationDTO and only stores assigned values, so ClosingStock is not computed from
 * the other movements here.
 */
using System; //DateTime
namespace TalraVia.DTO.Stock
{
    public class DimensionWiseStockSummaryDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        #region Private Variables
        private int dimensionid;
        private string dimensioncode;
        private string dimensionname;
        private decimal openingstock;
        private decimal inwardquantity;
        /// <summary>
        /// Transfers are kept as two directional fields rather than one net figure; no net value is
        /// stored or derived.
        /// </summary>
        private decimal transferout;
        private decimal transferin;
        private decimal consumption;
        private decimal closingstock;
        #endregion
        #region Public Properties 
       
        public decimal ClosingStock
        {
            get { return this.closingstock; }
            set { this.closingstock = value; }
        }
        
        public int DimensionId
        {
            get{return dimensionid;}
            set{dimensionid = value;}
        }
        public string DimensionCode
        {
            get{return dimensioncode;}
            set{this.dimensioncode = value;}
        }
        public string DimensionName
        {
            get{return dimensionname;}
            set{this.dimensionname = value;}
        }
        public decimal OpeningStock
        {
            get{return openingstock;}
            set{this.openingstock = value;}
        }
        public decimal InwardQuantity
        {
            get{return inwardquantity;}
            set{this.inwardquantity = value;}
        }
        public decimal TransferOut
        {
            get{return transferout;}
            set{this.transferout = value;}
        }
        public decimal TransferIn
        {
            get{return transferin;}
            set{this.transferin = value;}
        }
        public decimal Consumption
        {
            get{return consumption;}
            set{this.consumption = value;}
        }
        #endregion
    }
}
