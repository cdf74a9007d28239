/*
 * Holds one row of WIP stock: identifiers, codes and names for a store, an OU and a SKU, plus a
 * quantity, each kept in a private field behind a plain get/set property. It has no base class and
 * no logic, so whatever the caller assigns is returned unchanged.
 */
namespace TalraVia.DTO.ECR
{
    public class WIPStockDTO
    {
        #region Property

        /// <summary>
        /// Every int id in this class reads 0 when never assigned, which is the same as an explicit
        /// 0.
        /// </summary>
        private int wipstoreid;
        public int WIPStoreId
        {
            get { return wipstoreid; }
            set { wipstoreid = value; }
        }



        private string wipstorecode;
        public string WIPStoreCode
        {
            get { return wipstorecode; }
            set { wipstorecode = value; }
        }



        private string wipstorename;
        public string WIPStoreName
        {
            get { return wipstorename; }
            set { wipstorename = value; }
        }



        private int wipouid;
        public int WIPOUId
        {
            get { return wipouid; }
            set { wipouid = value; }
        }



        private string wipoucode;
        public string WIPOUCode
        {
            get { return wipoucode; }
            set { wipoucode = value; }
        }



        private string wipouname;
        public string WIPOUName
        {
            get { return wipouname; }
            set { wipouname = value; }
        }



        private int wipskuid;
        public int WIPSKUId
        {
            get { return wipskuid; }
            set { wipskuid = value; }
        }



        private string wipskucode;
        public string WIPSKUCode
        {
            get { return wipskucode; }
            set { wipskucode = value; }
        }



        private string wipskuname;
        public string WIPSKUName
        {
            get { return wipskuname; }
            set { wipskuname = value; }
        }



        /// <summary>
        /// WIPQuantity is a decimal with no sign or range check. Left unset, it reads 0m and cannot
        /// be told apart from an assigned zero.
        /// </summary>
        private decimal wipquantity;
        public decimal WIPQuantity
        {
            get { return wipquantity; }
            set { wipquantity = value; }
        }

        #endregion
    }
}
