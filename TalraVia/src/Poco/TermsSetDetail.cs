/*
 * Links a TermsSet to one Terms entry at a given serial number, with a reference number string.
 * Both references are null until set, and adding the row to the set's list does not fill in
 * TermsSet.
 */
namespace TalraVia.Poco
{
    public class TermsSetDetail
    {   
        #region "Class Variables"

        private int id;
        private TermsSet termsset;
        private short slno;
        private Terms terms;
        private string referenceno;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual TermsSet TermsSet { get { return termsset; } set { this.termsset = value; } }
        public virtual short SlNo { get { return slno; } set { this.slno = value; } }
        public virtual Terms Terms { get { return terms; } set { this.terms = value; } }
        public virtual string ReferenceNo { get { return referenceno; } set { this.referenceno = value; } }

        #endregion      
    }
}
