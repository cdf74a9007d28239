/*
 * Represents a charge for reporting with its code, name, type, an optional reverse formula and its
 * list of ChargeDetailReport lines. Every property simply stores and returns what it is given.
 */
namespace TalraVia.Poco.Reporting
{
    using System;
    using System.Collections.Generic;
    using Evrenia.FrameworkDAL.Poco.Reporting;

    public class ChargeReport
    {
        int id;             //CrId
        string code;        //CrCode
        string name;        //CrName
        byte type;
        FormulaReport reverseformula;   //CrReverseFormula
        /// <summary>
        /// Null until a list is assigned, so callers must check before iterating. The getter hands
        /// back the same list object, so adding or removing items through it changes this report's
        /// contents.
        /// </summary>
        IList<ChargeDetailReport> chargedetailarray;

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual string Code
        {
            get { return code; }
            set { this.code = value; }
        }
        public virtual string Name
        {
            get { return name; }
            set { this.name = value; }
        }
        public virtual byte Type
        {
            get { return type; }
            set { this.type = value; }
        }
        public virtual FormulaReport ReverseFormula
        {
            get { return reverseformula; }
            set { this.reverseformula = value; }
        }
        public virtual IList<ChargeDetailReport> ChargeDetailArray
        {
            get
            {
                return chargedetailarray;
            }
            set 
            {
                chargedetailarray = value;
            }
        }
    }
}
