/*
 * Pairs a current indent detail id with a previous one and carries that earlier indent's number,
 * dates, nesting plan and status bytes. Each property only reads or writes its own field.
 */
using System;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Unlike the report rows in this folder, it has no base class.
    /// </summary>
    public class PreviousWorkOrderDTO
    {
        /// <summary>
        /// The misspelled names are the public member names callers use. Changing them changes the
        /// class's public surface.
        /// </summary>
        private int currectindentdetailid;
        private int previousindentdetailid;
        private string indentnumber;
        private int indentid;
        private DateTime indentdate;
        private string referencenumber;
        /// <summary>
        /// ReferenceDate and IndentDate are non-nullable, so a missing date appears as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime referencedate;
        private int nestingplanid;
        private byte nature;
        /// <summary>
        /// Status, Nature and ReleseStatus are bytes that range over 0 to 255 and default to 0.
        /// </summary>
        private byte status;
        private byte relesestatus;

        public int CurrectIndentDetailId { get { return currectindentdetailid; } set { currectindentdetailid = value; } }
        public int PreviousIndentDetailId { get { return previousindentdetailid; } set { previousindentdetailid = value; } }
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public string IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }
        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public int NestingPlanId { get { return nestingplanid; } set { nestingplanid = value; } }
        public byte Nature { get { return nature; } set { nature = value; } }
        public byte Status { get { return status; } set { status = value; } }
        public byte ReleseStatus { get { return relesestatus; } set { relesestatus = value; } }

    }
    
}
