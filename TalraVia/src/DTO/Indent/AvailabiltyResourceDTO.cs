/*
 * Carries one planned time slot for a resource on an indent. It holds ids linking the slot to the
 * indent, the detail line and the resource row, plus the indent number. Start and end are each
 * split into a DateTime date and a short time. Every member is a pass-through property over a
 * private field with no checks, so an unset DateTime stays DateTime.MinValue and unset numbers
 * stay 0.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class AvailabiltyResourceDTO
    {
        private int indentresourceid;
        private int indentdetailid;
        private int indentid;
        private string indentnumber;
        private DateTime indentresourceplanstartdate;
        /// <summary>
        /// Start and end times are short values kept apart from their dates; nothing here combines
        /// them or checks that the end comes after the start.
        /// </summary>
        private short indentresourceplanstarttime;
        private DateTime indentresourceplanenddate;
        private short indentresourceplanendtime;

        public int IndentResourceId
        {
            get { return indentresourceid; }
            set { indentresourceid = value; }
        }

        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        public DateTime IndentResourcePlanStartDate
        {
            get { return indentresourceplanstartdate; }
            set { indentresourceplanstartdate = value; }
        }

        public short IndentResourcePlanStartTime
        {
            get { return indentresourceplanstarttime; }
            set { indentresourceplanstarttime = value; }
        }
        public DateTime IndentResourcePlanEndDate
        {
            get { return indentresourceplanenddate; }
            set { indentresourceplanenddate = value; }
        }

        public short IndentResourcePlanEndTime
        {
            get { return indentresourceplanendtime; }
            set { indentresourceplanendtime = value; }
        }
    }
}
