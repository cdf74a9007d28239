/*
 * Holds one line of a drug sales report: document date and number, a code, patient, item, batch
 * and lot expiry date, doctor, quantity and organisational unit name. It extends
 * ReportPaginationDTO and adds only plain pass-through properties.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class DrugSalesDTO : ReportPaginationDTO
    {
        private DateTime documentdate;
        private string documentnumber;
        private string code;
        private string patientname;
        private string itemname;
        private string batch;
        /// <summary>
        /// Non-nullable DateTime, so an unset expiry reads as DateTime.MinValue. A reader never
        /// gets null for a lot with no expiry.
        /// </summary>
        private DateTime lotexpirydate;
        private string doctorname;
        private decimal qty;
        private string ouname;

        public string OUName { get => ouname; set => ouname = value; }
        public DateTime DocumentDate
        {
            get => documentdate;
            set => documentdate = value;
        }

        public string DocumentNumber
        {
            get  => documentnumber;
            set => documentnumber = value;
        }

        public string Code
        {
            get => code;
            set => code = value;
        }

        public string PatientName
        {
            get => patientname;
            set => patientname = value;
        }
             
        public DateTime LotExpiryDate
        {
            get => lotexpirydate;
            set => lotexpirydate = value;
        }

        public string Batch
        {
            get => batch;
            set => batch = value;
        }

        public string ItemName
        {
            get => itemname;
            set => itemname = value;
        }

        /// <summary>
        /// Uses a lowercase 'name', unlike PatientName and ItemName. References by name must keep
        /// that casing.
        /// </summary>
        public string Doctorname
        {
            get => doctorname;
            set => doctorname = value;
        }

        /// <summary>
        /// Decimal, so fractional quantities are kept exactly. Neither the sign nor the range is
        /// checked.
        /// </summary>
        public decimal Qty
        {
            get => qty;
            set => qty = value;
        }
    }
}
