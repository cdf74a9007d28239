/*
 * Carries one stock lot row, with OU, party, item category and item identifiers, codes and names,
 * plus the lot number, lot date, expiry date, stock quantity and a day count. It also inherits
 * ReportPaginationDTO. The class does not derive Days from the dates or compare LotExpiryDate with
 * any current date, so every value comes from whoever fills the object.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    public class ItemsNearingExpiryDTO : ReportPaginationDTO
    {
        private int ouid;
        private string oucode;
        private string ouname;
        private int partyid;
        private string partycode;
        private string partyname;
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string lotnumber;
        /// <summary>
        /// Lot dates that are never assigned read DateTime.MinValue.
        /// </summary>
        private DateTime lotdate;
        private DateTime lotexpirydate;
        /// <summary>
        /// LotStock is decimal, so fractional stock quantities are held exactly.
        /// </summary>
        private decimal lotstock;
        /// <summary>
        /// Days is stored independently of LotDate and LotExpiryDate, so changing a date does not
        /// update it, and negative values are accepted.
        /// </summary>
        private int days;

        public int OUId { get => ouid; set => ouid = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }
        public int PartyId { get => partyid; set => partyid = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public int ItemCategoryId { get => itemcategoryid; set => itemcategoryid = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }

        public string LotNumber { get => lotnumber; set => lotnumber = value; }
        public DateTime LotDate { get => lotdate; set => lotdate = value; }
        public DateTime LotExpiryDate { get => lotexpirydate; set => lotexpirydate = value; }
        public decimal LotStock { get => lotstock; set => lotstock = value; }
        public int Days { get => days; set => days = value; }
    }
}
