/*
 * Gathers a department and its primary email address together with values describing one document.
 * These cover the transaction type, class and id, the document number and date, party, creator,
 * net value with its currency name, and a reference employee. Every member is a plain field behind
 * a get/set property with no logic.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMHeadDepartmentWiseMailDTO
    {
        private int departmentid;
        private string primaryemailid;
        private string biztransactiontypename;
        private string documentnumber;
        /// <summary>
        /// DocumentDate is a string here, unlike the DateTime dates in MMHeadDTOForNCR, so its
        /// format is whatever the source supplied.
        /// </summary>
        private string documentdate;
        private string partyname;
        private string createdbyname;
        private decimal itemnetvaluefc;
        private string currencyname;
        private string departmentname;
        private int biztransactionclassid;
        private int biztransactiontypeid;
        private int biztransactionid;
        private string referenceemployee;

        /// <summary>
        /// The property is spelt DeparmentId while its field is departmentid; any code that binds
        /// by property name has to use that spelling.
        /// </summary>
        public int DeparmentId { get => departmentid; set => departmentid = value; }
        public string PrimaryEmailId { get => primaryemailid; set => primaryemailid = value; }
        public string BiztransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public string DocumentDate { get => documentdate; set => documentdate = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public string CreatedByName { get => createdbyname; set => createdbyname = value; }
        /// <summary>
        /// ItemNetValueFc is decimal, while the rate and amount fields in the import classes are
        /// double.
        /// </summary>
        public decimal ItemNetValueFc { get => itemnetvaluefc; set => itemnetvaluefc = value; }
        public string CurrencyName { get => currencyname; set => currencyname = value; }
        public string DepartmentName { get => departmentname; set => departmentname = value; }
        public int BiztransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }
        public int BiztransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public int BiztransactionId { get => biztransactionid; set => biztransactionid = value; }
        public string ReferenceEmployee { get => referenceemployee; set => referenceemployee = value; }
    }
}
