/*
 * Holds one row of a pending allocation summary that follows a chain of stages: Indent, SCDC,
 * SCMIN, SCInspection and SCBillPassing, each with a text value, a number and a date. It derives
 * from ReportPaginationDTO and so carries that base class's members. The properties are plain
 * pass-throughs, and nothing enforces that a later stage is filled only when an earlier one is.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class PendingAllocationSummaryReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Indent is a string separate from IndentNumber; nothing here requires the two to agree or
        /// to be set together.
        /// </summary>
        private string indent;

        public string Indent
        {
            get { return indent; }
            set { indent = value; }
        }

        private string indentnumber;

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        /// <summary>
        /// Every stage date is a non-nullable DateTime. A stage that was never filled in reads
        /// DateTime.MinValue and cannot be told apart from one carrying that value.
        /// </summary>
        private DateTime indentdate;

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        /// <summary>
        /// SCDC, DCNumber and DCDate form one stage's trio; like the others, each is assigned on
        /// its own.
        /// </summary>
        private string scdc;

        public string SCDC
        {
            get { return scdc; }
            set { scdc = value; }
        }

        private string dcnumber;

        public string DCNumber
        {
            get { return dcnumber; }
            set { dcnumber = value; }
        }

        private DateTime dcdate;

        public DateTime DCDate
        {
            get { return dcdate; }
            set { dcdate = value; }
        }
        /// <summary>
        /// SCMIN pairs with MINNumber and MINDate in the same way, with no link kept between the
        /// three.
        /// </summary>
        private string scmin;

        public string SCMIN
        {
            get { return scmin; }
            set { scmin = value; }
        }


        private string minnumber;

        public string MINNumber
        {
            get { return minnumber; }
            set { minnumber = value; }
        }
        private DateTime mindate;

        public DateTime MINDate
        {
            get { return mindate; }
            set { mindate = value; }
        }
        /// <summary>
        /// SCInspection, InspectionNumber and InspectionDate are held independently.
        /// </summary>
        private string scinspection;

        public string SCInspection
        {
            get { return scinspection; }
            set { scinspection = value; }
        }

        private string inspectionnumber;

        public string InspectionNumber
        {
            get { return inspectionnumber; }
            set { inspectionnumber = value; }
        }
        private DateTime inspectiondate;

        public DateTime InspectionDate
        {
            get { return inspectiondate; }
            set { inspectiondate = value; }
        }

        /// <summary>
        /// SCBillPassing, BillPassingNumber and BillPassingDate are the last stage's trio;
        /// BillPassingDate defaults to DateTime.MinValue like the other stage dates.
        /// </summary>
        private string scbillpassing;

        public string SCBillPassing
        {
            get { return scbillpassing; }
            set { scbillpassing = value; }
        }
        private string billpassingnumber;

        public string BillPassingNumber
        {
            get { return billpassingnumber; }
            set { billpassingnumber = value; }
        }

        private DateTime billpassingdate;

        public DateTime BillPassingDate
        {
            get { return billpassingdate; }
            set { billpassingdate = value; }
        }


    }
}
