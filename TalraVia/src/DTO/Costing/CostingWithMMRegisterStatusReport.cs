/*
 * Carries one row of a costing status report that follows a document through two further levels.
 * For the document and for its next and second levels it holds a number, a date, a serial number,
 * a version and a status. It adds the costing's number, date and version, an allocation name, a
 * transaction type id and a period id. It derives from ReportPaginationDTO, so each row also
 * carries whatever that base declares. All members here are plain get/set properties, and no value
 * is derived from another.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Costing
{
	/// <summary>
	/// SerializableAttribute is not inherited, so it covers only this class; for the whole object
	/// to serialize at runtime, ReportPaginationDTO needs its own mark.
	/// </summary>
	[Serializable()]
	public class CostingWithMMRegisterStatusReport: ReportPaginationDTO
	{
        #region Variables

        private int documentid;
        private string documentnumber;
        /// <summary>
        /// DocumentDate is the only DateTime among the dates; the reference, next-level,
        /// second-level and costing dates are strings, which sort as text rather than as dates
        /// unless parsed. DocumentDate reads DateTime.MinValue when it was never set.
        /// </summary>
        private DateTime documentdate;
        private string referencenumber;
        private string referencedate;
        /// <summary>
        /// The version fields are shorts with a maximum of 32767, while the serial numbers such as
        /// AmendmentSlno, NextLevelSlno and SecondLevelSlno are strings.
        /// </summary>
        private short version;
        private string amendmentslno;
        private string nextleveldocumentnumber;
        private string nextleveldocumentdate;
        private string nextlevelslno;
        private short nextlevelversion;
        private string secondleveldocumentnumber;
        private string secondleveldocumentdate;
        private string secondlevelslno;
        private short secondlevelversion;

        /// <summary>
        /// CostingNumber and CostingDate are strings, and CostingVersion is a short, like the
        /// document versions.
        /// </summary>
        private string costingnumber;
        private string costingdate;
        private short costingversion;
        private string allocationname;
        private int biztransactiontypeid;
        private int periodid;
        /// <summary>
        /// Each of the three levels has its own status string. A null status means only that the
        /// object was filled without one, because nothing here sets a default.
        /// </summary>
        private string documentnumberstatus;
        private string nextdocnumberstatus;
        private string secondleveldocnumberstatus;

        #endregion

        #region Constructor

        public CostingWithMMRegisterStatusReport()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// BiztransactionTypeId and PeriodId use the same names and types as on CostingPicklistDTO.
        /// </summary>
        public int BiztransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }

        public int PeriodId
        {
            get
            {
                return periodid;
            }
            set
            {
                periodid = value;
            }
        }
        public string AllocationName
        {
            get
            {
                return allocationname;
            }
            set
            {
                allocationname = value;
            }
        }

        public string DocumentNumberStatus
        {
            get
            {
                return documentnumberstatus;
            }
            set
            {
                documentnumberstatus = value;
            }
        }


        public string NextDocNumberStatus
        {
            get
            {
                return nextdocnumberstatus;
            }
            set
            {
                nextdocnumberstatus = value;
            }
        }

        public string SecondLevelDocNumberStatus
        {
            get
            {
                return secondleveldocnumberstatus;
            }
            set
            {
                secondleveldocnumberstatus = value;
            }
        }

        public short CostingVersion
        {
            get
            {
                return costingversion;
            }
            set
            {
                costingversion = value;
            }
        }
        public int DocumentId
        {
            get
            {
                return documentid;
            }
            set
            {
                documentid = value;
            }
        }

        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }

        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }

        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }


        public string ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }


        public short Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        public string AmendmentSlno
        {
            get
            {
                return amendmentslno;
            }
            set
            {
                amendmentslno = value;
            }
        }

        public string NextLevelDocumentNumber
        {
            get
            {
                return nextleveldocumentnumber;
            }
            set
            {
                nextleveldocumentnumber = value;
            }
        }

        public string NextLevelDocumentDate
        {
            get
            {
                return nextleveldocumentdate;
            }
            set
            {
                nextleveldocumentdate = value;
            }
        }

        public string NextLevelSlno
        {
            get
            {
                return nextlevelslno;
            }
            set
            {
                nextlevelslno = value;
            }
        }

        public short NextLevelVersion
        {
            get
            {
                return nextlevelversion;
            }
            set
            {
                nextlevelversion = value;
            }
        }

        public string SecondLevelDocumentNumber
        {
            get
            {
                return secondleveldocumentnumber;
            }
            set
            {
                secondleveldocumentnumber = value;
            }
        }

        public string SecondLevelDocumentDate
        {
            get
            {
                return secondleveldocumentdate;
            }
            set
            {
                secondleveldocumentdate = value;
            }
        }

        public string SecondLevelSlno
        {
            get
            {
                return secondlevelslno;
            }
            set
            {
                secondlevelslno = value;
            }
        }

        public short SecondLevelVersion
        {
            get
            {
                return secondlevelversion;
            }
            set
            {
                secondlevelversion = value;
            }
        }

        public string CostingNumber
        {
            get
            {
                return costingnumber;
            }
            set
            {
                costingnumber = value;
            }
        }

        public string CostingDate
        {
            get
            {
                return costingdate;
            }
            set
            {
                costingdate = value;
            }
        }

        #endregion
    }
}
