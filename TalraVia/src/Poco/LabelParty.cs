/*
 * Links one Party to one Label, with a short Slno for ordering, through virtual pass-through
 * properties. Nothing stops the same Party from being linked to a label twice. The caller must set
 * Label, because it is not filled in when the row is added to Label.LabelPartyDetailArray.
 */
using Omu.ValueInjecter;
using Evrenia.AccountsDAL.Poco;

namespace TalraVia.Poco
{
    public class LabelParty
    {
        int id;
        Label label;
        Party party;
        short slno;
        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual Label Label
        {
            set
            {
                label = value;
            }
            get
            {
                return label;
            }
        }
        public virtual Party Party
        {
            set
            {
                party = value;
            }
            get
            {
                return party;
            }
        }
        public virtual short Slno
        {
            set
            {
                slno = value;
            }
            get
            {
                return slno;
            }
        }
    }
}
