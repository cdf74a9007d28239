/*
 * Carries the same product fields as ProductSaveDTO except ItCode, so this object alone does not
 * name which product the values apply to. All properties are plain strings that default to null,
 * with no checks.
 */
namespace TalraVia.DTO.SalesForce
{
    public class ProductUpdateDTO
    {
        private string brandcode;
        public string BrandCode
        {
            get { return brandcode; }
            set { brandcode = value; }
        }
        private string catcode;
        public string CatCode
        {
            get { return catcode; }
            set { catcode = value; }
        }
        private string catname;
        public string CatName
        {
            get { return catname; }
            set { catname = value; }
        }
        private string catno;
        /// <summary>
        /// CATNO, CatCode and CatName are independent, so an update can send a code without its
        /// name or the reverse.
        /// </summary>
        public string CATNO
        {
            get { return catno; }
            set { catno = value; }
        }
        private string username;
        /// <summary>
        /// UserName is not set automatically and stays null unless a caller assigns it.
        /// </summary>
        public string UserName
        {
            get { return username; }
            set { username = value; }
        }
        private string groupcode;
        public string GroupCode
        {
            get { return groupcode; }
            set { groupcode = value; }
        }
        private string groupname;
        public string GroupName
        {
            get { return groupname; }
            set { groupname = value; }
        }
        private string hsncode;
        /// <summary>
        /// SOLVOFENCode reads and writes the field hsncode, and the mismatch in names matches
        /// ProductSaveDTO.
        /// </summary>
        public string SOLVOFENCode
        {
            get { return hsncode; }
            set { hsncode = value; }
        }
        private string brandname;
        public string BrandName
        {
            get { return brandname; }
            set { brandname = value; }
        }
        private string itname;
        public string ItName
        {
            get { return itname; }
            set { itname = value; }
        }
        private string subcatcode;
        public string SubCatCode
        {
            get { return subcatcode; }
            set { subcatcode = value; }
        }
        private string subcatname;
        public string SubCatName
        {
            get { return subcatname; }
            set { subcatname = value; }
        }
    }

}
