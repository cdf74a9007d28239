
/*
 * Holds one parameter line of an item's detail report: the item, one parameter with its code, name
 * and unit code, and an input text alongside a standard text. Both texts are strings, so any
 * comparison between them is left to the code that reads this object.
 */
namespace TalraVia.DTO.Item
{
    public class ItemDetailReportDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int parameterid;
        private string parametername;
        private string parametercode;
        private string uomcode;
        /// <summary>
        /// The input and standard values are free text rather than numbers, and an unset one reads
        /// null.
        /// </summary>
        private string inputtext;
        private string standardtext;
        private int itemdetailid;

        public int ItemDetailId { get => itemdetailid; set => itemdetailid = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int ParameterId { get => parameterid; set => parameterid = value; }
        public string ParameterCode { get => parametercode; set => parametercode = value; }
        public string ParameterName { get => parametername; set => parametername = value; }
        public string InputText { get => inputtext; set => inputtext = value; }
        public string StandardText { get => standardtext; set => standardtext = value; }
        
    }
}
