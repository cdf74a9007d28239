/*
 * Flattens one indent detail line into a single row, together with its process, work center,
 * person in charge, item, SKU, nesting plan and document detail. For each of these it keeps an id
 * beside a code and a name or number. There are 29 private fields, each read and written by one
 * matching property with no checks, so the object is mutable and any value is accepted. Unset
 * fields keep language defaults: 0 for numbers, null for strings and 01/01/0001 for dates. No
 * property carries a UIHint attribute.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class WorkOrderResourceAssignedDTO
    {
        int indentid;
        /// <summary>
        /// Both dates are non-nullable, so a row with no indent or reference date reads
        /// default(DateTime) rather than null.
        /// </summary>
        DateTime indentdate;
        string indentnumber;
        string referencenumber;
        DateTime referencedate;
        /// <summary>
        /// Stored as a raw int with no enum or range check. Any integer is accepted, and the
        /// meaning of each value is up to the code that reads it.
        /// </summary>
        int nature;
        /// <summary>
        /// Process, work center and in-charge each come as an id, code and name triple. Nothing
        /// ties the three together, so a stale code or name can sit beside a changed id.
        /// </summary>
        int processid;
        string processcode;
        string processname;
        int workcenterid;
        string workcentercode;
        string workcentername;
        int inchargeid;
        string inchargecode;
        string inchargename;
        /// <summary>
        /// Marks which detail line of the indent this row describes; several rows may share one
        /// indent id and differ only here.
        /// </summary>
        int indentdetailid;
        int itemid;
        string itemcode;
        string itemname;
        /// <summary>
        /// A double, so fractional quantities survive. Nothing rejects negative, NaN or infinite
        /// values.
        /// </summary>
        double plannedquantity;
        DateTime releasedate;
        /// <summary>
        /// A byte, so only 0 to 255 fits, and an unset status reads 0. A caller casting a wider
        /// value must narrow it first.
        /// </summary>
        byte releasestatus;
        /// <summary>
        /// The nesting plan has an id and code but no name, unlike the process, work center and
        /// item groups.
        /// </summary>
        int nestingplanid;
        string nestingplancode;
        /// <summary>
        /// SKU fields sit beside the item fields, and no setter checks one against the other.
        /// </summary>
        int skuid;
        string skucode;
        string skuname;
        /// <summary>
        /// Pairs a document detail id with a document number; no setter checks the id against the
        /// number.
        /// </summary>
        int documentdetailid;
        string documentnumber;

        /// <summary>
        /// All id properties here are plain ints with no UIHint attribute, so an unset id reads 0.
        /// </summary>
        public int IndentId
        {
            get { return indentid; }
            set
            {
                indentid = value;

            }
        }

        public DateTime IndentDate
        {
            get { return indentdate; }
            set
            {
                indentdate = value;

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

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set
            {
                referencenumber = value;

            }
        }
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set
            {
                referencedate = value;

            }
        }
        public int Nature
        {
            get { return nature; }
            set
            {
                nature = value;

            }
        }

        public int ProcessId
        {
            get { return processid; }
            set
            {
                processid = value;

            }
        }

        public string ProcessCode
        {
            get { return processcode; }
            set
            {
                processcode = value;

            }
        }

        public string ProcessName
        {
            get { return processname; }
            set
            {
                processname = value;

            }
        }

        public int WorkCenterId
        {
            get { return workcenterid; }
            set
            {
                workcenterid = value;

            }
        }

        public string WorkCenterCode
        {
            get { return workcentercode; }
            set
            {
                workcentercode = value;

            }
        }

        public string WorkCenterName
        {
            get { return workcentername; }
            set
            {
                workcentername = value;

            }
        }

        public int InchargeId
        {
            get { return inchargeid; }
            set
            {
                inchargeid = value;

            }
        }

        public string InchargeCode
        {
            get { return inchargecode; }
            set
            {
                inchargecode = value;

            }
        }

        public string InchargeName
        {
            get { return inchargename; }
            set
            {
                inchargename = value;

            }
        }

        public int IndentDetailId
        {
            get { return indentdetailid; }
            set
            {
                indentdetailid = value;

            }
        }

        public int ItemId
        {
            get { return itemid; }
            set
            {
                itemid = value;

            }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set
            {
                itemcode = value;

            }
        }

        public string ItemName
        {
            get { return itemname; }
            set
            {
                itemname = value;

            }
        }

        public double PlannedQuantity
        {
            get { return plannedquantity; }
            set
            {
                plannedquantity = value;

            }
        }

        public DateTime ReleaseDate
        {
            get { return releasedate; }
            set
            {
                releasedate = value;

            }
        }

        public byte ReleaseStatus
        {
            get { return releasestatus; }
            set
            {
                releasestatus = value;

            }
        }

        public int NestingPlanId
        {
            get { return nestingplanid; }
            set
            {
                nestingplanid = value;

            }
        }

        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set
            {
                nestingplancode = value;

            }
        }

        public int SKUId
        {
            get { return skuid; }
            set
            {
                skuid = value;

            }
        }

        public string SKUCode
        {
            get { return skucode; }
            set
            {
                skucode = value;

            }
        }

        public string SKUName
        {
            get { return skuname; }
            set
            {
                skuname = value;

            }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set
            {
                documentdetailid = value;

            }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set
            {
                documentnumber = value;

            }
        }
    }
}
