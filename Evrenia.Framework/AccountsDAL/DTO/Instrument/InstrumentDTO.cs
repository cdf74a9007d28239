/*
 * Carries one instrument's id, code and name between layers, each property only storing and
 * returning its own field with no checks, so a new object reads 0 for the id and null for both
 * strings.
 */
namespace Evrenia.AccountsDAL.DTO.Instrument
{
    /// <summary>
    /// A payment instrument (cheque, draft, card) as a list row.
    /// </summary>
    public class InstrumentDTO
    {
        int instrumentid;
        public int InstrumentId
        {
            get { return instrumentid; }
            set { instrumentid = value; }
        }

        string instrumentcode;
        public string InstrumentCode
        {
            get { return instrumentcode; }
            set { instrumentcode = value; }
        }

        string instrumentname;
        public string InstrumentName
        {
            get { return instrumentname; }
            set { instrumentname = value; }
        }
    }
}
