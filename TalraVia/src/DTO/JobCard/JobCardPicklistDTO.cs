/*
 * Carries the id, number, date and reference number and date of a job card as a compact record.
 */
using System;

namespace TalraVia.DTO.JobCard
{
    /// <summary>
    /// This is a struct, so assignment copies every field. Changing a copy taken from a
    /// List&lt;JobCardPicklistDTO&gt; element leaves the list unchanged, and the compiler rejects
    /// setting a property directly on list[i]. default(JobCardPicklistDTO) has id 0, null strings
    /// and DateTime.MinValue dates, with no -1 defaults.
    /// </summary>
    public struct JobCardPicklistDTO
    {
        #region Members
        private int jobcardpicklistid;
        private DateTime jobcardpicklistjobcarddate;
        private string jobcardpicklistjobcardnumber;
        private string jobcardpicklistreferencenumber;
        private DateTime jobcardpicklistreferencedate;
        #endregion

        #region Properties

        public int JobCardPicklistId
        {
            get { return jobcardpicklistid; }
            set { jobcardpicklistid = value; }
        }

        public string JobCardPicklistJobCardNumber
        { 
            get { return jobcardpicklistjobcardnumber; }
            set { jobcardpicklistjobcardnumber = value; }
        }

        public DateTime JobCardPicklistJobCardDate
        { 
            get { return jobcardpicklistjobcarddate; }
            set { jobcardpicklistjobcarddate = value; }
        }

        public string JobCardPicklistReferenceNumber
        { 
            get { return jobcardpicklistreferencenumber; }
            set { jobcardpicklistreferencenumber = value; }
        }

        public DateTime JobCardPicklistReferenceDate
        { 
            get { return jobcardpicklistreferencedate; }
            set { jobcardpicklistreferencedate = value; }
        }
        #endregion
    }
}
