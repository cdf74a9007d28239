/*
 * Groups a DCR report for one branch and day. It has branch, division and date header fields, plus
 * three lists: one of DCRBillDetailReportDTO rows and two of DCRBillSummaryDTO rows. The header's
 * date and branch are not copied into or checked against the rows, and each list is null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.MMReports
{
    public class DCRHeaderReportDTO
    {
        private string branchshortname;
        private string divisionname;
        private int datekey;
        private DateTime date;  
        private IList<DCRBillDetailReportDTO> dcrbilldetailarray;
        private IList<DCRBillSummaryDTO> dcrbillsummaryarray;
        /// <summary>
        /// Has the same element type as DCRBillSummaryArray. Which list a DCRBillSummaryDTO sits in
        /// is the only thing that marks it as a division summary row.
        /// </summary>
        private IList<DCRBillSummaryDTO> dcrdivsummaryarray;


        public string BranchShortName
        {
            get => branchshortname;
            set => branchshortname = value;
        }

        public int DateKey
        {
            get => datekey;
            set => datekey = value;
        }

        public DateTime Date
        {
            get  => date;
            set => date = value;
        }

        public IList<DCRBillDetailReportDTO> DCRBillDetailArray { get => dcrbilldetailarray; set => dcrbilldetailarray = value; }

        public IList<DCRBillSummaryDTO> DCRBillSummaryArray { get => dcrbillsummaryarray; set => dcrbillsummaryarray = value; }

        public IList<DCRBillSummaryDTO> DCRDivSummaryArray { get => dcrdivsummaryarray; set => dcrdivsummaryarray = value; }

        public string DivisionName { get => divisionname; set  => divisionname = value; }
    }
}
