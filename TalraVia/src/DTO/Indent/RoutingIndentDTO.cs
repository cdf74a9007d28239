/*
 * Holds one routing row tied to an indent and one of its detail lines, in private fields behind
 * pass-through properties. Setters store values unchanged, so unset ints read 0 and unset strings
 * read null. Only the three id properties carry the UIHint marker.
 */
using Evrenia.DevadminDAL.EntityValidator.ValidatorAttributes.Base;

namespace TalraVia.DTO.Indent
{
    public class RoutingIndentDTO
    {
        int indentid;
        string indentnumber;
        int indentdetailid;
        int routingid;
        string routingcode;
        string routingname;

        /// <summary>
        /// No setter cross-checks another, so a routing id, code and name can disagree; the caller
        /// that fills the object keeps them consistent.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int IndentId
        {
            get { return indentid; }
            set
            {
                indentid = value;

            }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set
            {
                indentnumber = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set
            {
                indentdetailid = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int RoutingId
        {
            get { return routingid; }
            set
            {
                routingid = value;

            }
        }
        public string RoutingCode
        {
            get { return routingcode; }
            set
            {
                routingcode = value;

            }
        }

        public string RoutingName
        {
            get { return routingname; }
            set
            {
                routingname = value;

            }
        }
        
    }
}
