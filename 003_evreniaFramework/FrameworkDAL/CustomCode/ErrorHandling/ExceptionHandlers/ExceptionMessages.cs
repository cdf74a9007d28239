namespace Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers
{
    /// <summary>
    /// The texts of the exceptions the data calls throw, one constant a message code; the code
    /// leads the text so that the caller can tell the cases apart.
    /// </summary>
    public static class ExceptionMessages
    {
        public const string UNIB0113 = "UNIB0113: The cost analysis is required.";
        public const string UNIB0126 = "UNIB0126: Both ends of the period are required.";
        public const string UNIB0127 = "UNIB0127: The organisation unit is required.";
        public const string UNIB0129 = "UNIB0129: The pending status must be 0, 1 or 2.";
        public const string UNID0068 = "UNID0068: No records found.";
        public const string UNID0077 = "UNID0077: The criteria are required.";
        public const string UNID0078 = "UNID0078: The criteria hold no section.";
        public const string UNID0094 = "UNID0094: The organisation unit is required.";
        public const string UNID0132 = "UNID0132: The period from date is required.";
        public const string UNID0133 = "UNID0133: The period to date is required.";
        public const string UNID0135 = "UNID0135: The organisation unit is missing or not a list of ids.";
        public const string UNID0136 = "UNID0136: The item is required.";
        public const string UNID0137 = "UNID0137: The process is required.";
        public const string UNID0139 = "UNID0139: The item is required.";
        public const string UNID0140 = "UNID0140: The BOM is required.";
        public const string UNID0141 = "UNID0141: No GST records found.";
        public const string UNID0142 = "UNID0142: No item details found.";
        public const string UNID0143 = "UNID0143: No item routing found.";
        public const string UNID0144 = "UNID0144: No BOM details found.";
        public const string UNID0145 = "UNID0145: No indent material found.";
        public const string UNID0146 = "UNID0146: The item code is required.";
        public const string UNID0147 = "UNID0147: No item stock to delete.";
        public const string UNID0148 = "UNID0148: The period to date is required.";
        public const string UNID0150 = "UNID0150: Unknown report type.";
        public const string UNID0151 = "UNID0151: Unknown quantity type.";
        public const string UNID0152 = "UNID0152: Unknown report type.";
        public const string UNID0153 = "UNID0153: Unknown report type.";
        public const string UNID0154 = "UNID0154: Both the from date and the to date are required.";
        public const string UNID0179 = "UNID0179: The MRP run is required.";
        public const string UNID0180 = "UNID0180: The inspection number or the party branch is required.";
        public const string UNID0182 = "UNID0182: The parent item is required.";
        public const string UNID0183 = "UNID0183: The period or its dates are required.";
        public const string UNID0187 = "UNID0187: The MRP run is required.";
        public const string UNID0188 = "UNID0188: The ids are required.";
        public const string UNID0189 = "UNID0189: Nothing found for the party.";
        public const string UNID0190 = "UNID0190: Nothing found.";
        public const string UNID0191 = "UNID0191: More than 20000 records match; narrow the criteria.";
        public const string UNID0192 = "UNID0192: Give only one item.";
        public const string UNID0193 = "UNID0193: Give only one BOM.";
        public const string UNID0202 = "UNID0202: The criteria are required.";
        public const string UNID0205 = "UNID0205: The GST is required.";
        public const string UNID0206 = "UNID0206: No GSTR1 records found.";
        public const string UNID0208 = "UNID0208: The business transaction type is required.";
    }
}
