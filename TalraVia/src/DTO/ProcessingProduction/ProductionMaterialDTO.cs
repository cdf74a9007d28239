/*
 * Holds one material row under a production item: its links to the item and to a job card
 * material, job card and production weights and quantities, lot, store, pack number and six
 * Alloted* ids. Rows live in ProductionItemDTO.ProductionMaterialArray. The link back is only the
 * ProductionItemId value a caller assigns. Ids start at -1 and quantities at 0, and every property
 * only stores and returns its value.
 */
namespace TalraVia.DTO.ProcessingProduction
{
    /// <summary>
    /// A class with no constructor logic, so all defaults come from the field initializers below.
    /// </summary>
    public class ProductionMaterialDTO
    {
        private int productionmaterialid;
        public int ProductionMaterialId
        {
            get { return productionmaterialid; }
            set { productionmaterialid = value; }
        }

        /// <summary>
        /// Starts at -1, and adding the row to an item's ProductionMaterialArray does not fill it.
        /// </summary>
        private int productionitemid = -1;
        public int ProductionItemId
        {
            get { return productionitemid; }
            set { productionitemid = value; }
        }

        private int jobcardmaterialid = -1;
        public int JobCardMaterialId
        {
            get { return jobcardmaterialid; }
            set { jobcardmaterialid = value; }
        }

        /// <summary>
        /// The job card weight and quantity sit beside this row's own ProductionMaterialWeight and
        /// piece quantities. No field is copied into or checked against another.
        /// </summary>
        private double jobcardmaterialweight;
        public double JobCardMaterialWeight
        {
            get { return jobcardmaterialweight; }
            set { jobcardmaterialweight = value; }
        }

        private double jobcardmaterialquantity;
        public double JobCardMaterialQuantity
        {
            get { return jobcardmaterialquantity; }
            set { jobcardmaterialquantity = value; }
        }

        /// <summary>
        /// A short serial number, ranging from -32768 to 32767, assigned by the caller.
        /// </summary>
        private short productionmaterialslno;
        public short ProductionMaterialSlNo
        {
            get { return productionmaterialslno; }
            set { productionmaterialslno = value; }
        }

        /// <summary>
        /// Starts at -1. LotLotNumber is a separate string that is not derived from this id.
        /// </summary>
        private int lotid = -1;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotlotnumber;
        public string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        /// <summary>
        /// Piece input and output quantities are doubles. Counts held this way can come out
        /// non-integral after arithmetic, for example 0.1 * 3 gives 0.30000000000000004.
        /// </summary>
        private double productionmaterialpieceinputquantity;
        public double ProductionMaterialPieceInputQuantity
        {
            get { return productionmaterialpieceinputquantity; }
            set { productionmaterialpieceinputquantity = value; }
        }

        private double productionmaterialpieceoutputquantity;
        public double ProductionMaterialPieceOutputQuantity
        {
            get { return productionmaterialpieceoutputquantity; }
            set { productionmaterialpieceoutputquantity = value; }
        }

        private double productionmaterialweight;
        public double ProductionMaterialWeight
        {
            get { return productionmaterialweight; }
            set { productionmaterialweight = value; }
        }

        /// <summary>
        /// The store id, code and name are independent. Changing StoreId leaves StoreCode and
        /// StoreName as they were.
        /// </summary>
        private int storeid = -1;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        /// <summary>
        /// The pack id starts at -1 and its PackNumber string at null. Neither is filled from the
        /// other.
        /// </summary>
        private int packnumberid = -1;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        private string packnumber;
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
    
        /// <summary>
        /// These six ids start at -1, matching the Alloted* ids of ProcessGroupDetailDTO and
        /// ProductionItemDTO in name and default.
        /// </summary>
        private int allotedbiztransactiontypeid = -1;
        public int AllotedBizTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }

        private int allotedbiztransactionclassid = -1;
        public int AllotedBizTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }

        private int allotedheadertypeid = -1;
        public int AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }

        private int allotedheaderobjectid = -1;
        public int AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }

        private int allotedobjecttypeid = -1;
        public int AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }

        private int allotedobjectid = -1;
        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }
    }
}
