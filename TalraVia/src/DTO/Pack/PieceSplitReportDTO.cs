/*
 * One row of the piece-split report: a parent pack split into a child pack, with item, SKU and
 * lot. It carries the parent's number, serial and quantity, and the child's document, quantities,
 * store and user. It extends ReportPaginationDTO for the paging members declared there, and like
 * the other DTOs here it only holds values.
 */
namespace TalraVia.DTO.Pack
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base;

    public class PieceSplitReportDTO : ReportPaginationDTO
    {

        public PieceSplitReportDTO()
        { }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        /// <summary>
        /// The parent side has just a number, a serial and a quantity, with no parent id. A row
        /// links to its parent only through ParentPackNumber and ParentSlno.
        /// </summary>
        private string parentpacknumber;
        public string ParentPackNumber
        {
            get { return parentpacknumber; }
            set { parentpacknumber = value; }
        }
        private int parentslno;
        public int ParentSlno
        {
            get { return parentslno; }
            set { parentslno = value; }
        }
        private decimal parentquantity;
        public decimal ParentQuantity
        {
            get { return parentquantity; }
            set { parentquantity = value; }
        }
        private string packnumber;
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        /// <summary>
        /// DocumentId, DocumentDetailId and SlNo locate the row within its document. SlNo is an int
        /// here, whereas PackTempPicklistDTO and PutAwayDTO hold serial numbers as short.
        /// </summary>
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        /// <summary>
        /// Quantity, PieceQuantity and GoodQuantity are independent decimals, and none is derived
        /// from ParentQuantity. If a parent of 10 is split into rows of 4 and 6, each row's numbers
        /// are only what the caller sets.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        private decimal piecequantity;
        public decimal PieceQuantity
        {
            get { return piecequantity; }
            set { piecequantity = value; }
        }
        private decimal goodquantity;
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        /// <summary>
        /// Store and user appear only as code and name, with no ids.
        /// </summary>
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
        private string usercode;
        public string UserCode
        {
            get { return usercode; }
            set { usercode = value; }
        }
        private string username;
        public string UserName
        {
            get { return username; }
            set { username = value; }
        }
        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
    }
}
