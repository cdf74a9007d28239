/*
 * Holds one row of usage export data and rebuilds it from a comma-separated text line. FromCsv
 * splits the line, converts nine fields by position into their property types and returns a new
 * object. The properties are expression-bodied pass-throughs to private fields with no validation.
 */
using System;

namespace TalraVia.DTO.Usage
{
    public class LoadUsageExportDetailDTO
    {
        private long slno;
        private int documentdetailid;
        private string itemname;
        private string contractnumber;
        private DateTime contractdate;
        private string party;
        private string branch;
        private decimal quantity;
        private string uom;

        public long SlNo { get => slno; set => slno = value; }
        public int DocumentDetailId { get => documentdetailid; set => documentdetailid = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ContractNumber { get => contractnumber; set => contractnumber = value; }
        public DateTime ContractDate { get => contractdate; set => contractdate = value; }
        public string Party { get => party; set => party = value; }
        public string Branch { get => branch; set => branch = value; }
        public decimal Quantity { get => quantity; set => quantity = value; }
        public string UOM { get => uom; set => uom = value; }

        /// <summary>
        /// Splits on every comma with no quote handling, so no field may contain a comma. Fewer
        /// than nine values throws IndexOutOfRangeException, extra values are ignored, and a null
        /// line throws NullReferenceException. For example, "3,17,A,C9,&lt;date&gt;,P,B,12.5,U"
        /// yields SlNo 3, DocumentDetailId 17, ItemName "A" and Quantity 12.5.
        /// </summary>
        public static LoadUsageExportDetailDTO FromCsv(string csvLine)
        {
            string[] values = csvLine.Split(',');
            // The local shares the type's name, so inside this method that name refers to the
            // instance being filled.
            LoadUsageExportDetailDTO LoadUsageExportDetailDTO = new LoadUsageExportDetailDTO();
            // Convert.ToInt64 and Convert.ToInt32 throw FormatException on an empty or non-numeric
            // field. They throw OverflowException when the number is out of range, for example
            // 3000000000 in the DocumentDetailId column.
            LoadUsageExportDetailDTO.SlNo = Convert.ToInt64(values[0]);
            LoadUsageExportDetailDTO.DocumentDetailId = Convert.ToInt32(values[1]);
            LoadUsageExportDetailDTO.ItemName = Convert.ToString(values[2]);
            LoadUsageExportDetailDTO.ContractNumber = Convert.ToString(values[3]);
            // Columns are read by fixed position: 0 SlNo, 1 DocumentDetailId, 2 ItemName, 3
            // ContractNumber, 4 ContractDate, 5 Party, 6 Branch, 7 Quantity, 8 UOM.
            LoadUsageExportDetailDTO.ContractDate = Convert.ToDateTime(values[4]);
            LoadUsageExportDetailDTO.Party = Convert.ToString(values[5]);
            LoadUsageExportDetailDTO.Branch = Convert.ToString(values[6]);
            // Convert.ToDecimal and the Convert.ToDateTime call above parse with the current
            // culture. So "12.5" reads as 12.5 only where '.' is the decimal separator, and the
            // date column must match that culture's format.
            LoadUsageExportDetailDTO.Quantity = Convert.ToDecimal(values[7]);
            LoadUsageExportDetailDTO.UOM = Convert.ToString(values[8]);
            return LoadUsageExportDetailDTO;
        }
    }
}
