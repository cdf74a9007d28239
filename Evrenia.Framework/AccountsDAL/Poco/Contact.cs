/*
 * Keeps one contact person as a serializable bag of name parts, sex and birth date, with no logic
 * tying them together.
 */
using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A contact person of a party.
    /// </summary>
    [Serializable]
    public class Contact
    {
        #region "Class Variables"

        private int id;

        private string salutation;
        /// <summary>
        /// Name is stored beside FirstName, MiddleName and LastName, and nothing here builds it
        /// from them; a caller that changes one part must also update Name for the two to agree.
        /// </summary>
        private string name;
        private string firstname;
        private string middlename;
        private string lastname;
        private byte sex;
        /// <summary>
        /// An unset birth date reads as DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        private DateTime dob;
        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        public virtual string Salutation { get { return salutation; } set { salutation = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string FirstName { get { return firstname; } set { firstname = value; } }
        public virtual string MiddleName { get { return middlename; } set { middlename = value; } }
        public virtual string LastName { get { return lastname; } set { lastname = value; } }
        public virtual byte Sex { get { return sex; } set { sex = value; } }
        public virtual DateTime Dob { get { return dob; } set { dob = value; } }
        #endregion
    }
}
