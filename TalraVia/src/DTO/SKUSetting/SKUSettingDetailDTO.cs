/*
 * Describes one detail row of an SKU setting. It holds a serial number, particulars, code and name
 * expression strings, a match filter with a filter type byte, and a process id with that process's
 * code and name copied alongside. The class only stores these values; it neither evaluates the
 * expressions nor looks up the process.
 */
using System;

namespace TalraVia.DTO.SKUSetting
{
    public class SKUSettingDetailDTO
    {
        int skusettingdetailid;
        int skusettingid;
        string skusettingdetailparticulars;
        string skusettingdetailskucodeexpression;
        string skusettingdetailskunameexpression;
        /// <summary>
        /// Starts at -1 rather than the int default of 0, so a row whose ProcessId setter is never
        /// called reports -1.
        /// </summary>
        int processid = -1;
        short skusettingdetailslno;
        string processcode;
        string processname;
        /// <summary>
        /// The filter type is a byte, so only 0 to 255 fit, and the class gives no meaning to any
        /// particular value.
        /// </summary>
        byte skusettingdetailfiltertype;
        string skusettingdetailskumatchfilter;

        
        public int SKUSettingDetailId { get { return skusettingdetailid; } set { skusettingdetailid = value; } }
        /// <summary>
        /// Carries the parent setting's id. Nothing here keeps it in step with the SKUSettingId of
        /// the SKUSettingDTO whose list holds this row.
        /// </summary>
        public int SKUSettingId { get { return skusettingid; } set { skusettingid = value; } }
        public short SKUSettingDetailSlNo { get { return skusettingdetailslno; } set { skusettingdetailslno = value; } }
        public string SKUSettingDetailParticulars { get { return skusettingdetailparticulars; } set { skusettingdetailparticulars = value; } }
        public string SKUSettingDetailSKUCodeExpression { get { return skusettingdetailskucodeexpression; } set { skusettingdetailskucodeexpression = value; } }
        public string SKUSettingDetailSKUNameExpression { get { return skusettingdetailskunameexpression; } set { skusettingdetailskunameexpression = value; } }
        public int ProcessId { get { return processid; } set { processid = value; } }
        public string ProcessCode { get { return processcode; } set { processcode = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public string SKUSettingDetailSKUMatchFilter { get { return skusettingdetailskumatchfilter; } set { skusettingdetailskumatchfilter = value; } }
        public Byte SKUSettingDetailFilterType
        {
            get { return skusettingdetailfiltertype; }
            set { skusettingdetailfiltertype = value; }
        }
    }
}
