/*
 * Holds an item's id, code and name with a frequency, and derives from ReportPaginationDTO;
 * Frequency is a double, unlike the decimal amounts in the other item rows.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    public class ItemFrequencyDTO : ReportPaginationDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private double frequency;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public double Frequency { get => frequency; set => frequency = value; }
    }
}
