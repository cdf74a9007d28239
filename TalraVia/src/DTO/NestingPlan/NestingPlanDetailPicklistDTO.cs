/*
 * Holds an id, a code and a short quantity as a plain class; Quantity spans -32768 to 32767, the
 * same type as NestingPlanDetailDTO's quantity.
 */
#region

using Evrenia.DevadminDAL.DTO.Base;

#endregion

namespace TalraVia.DTO.NestingPlan
{
    public class NestingPlanDetailPicklistDTO
    {
        private int id;
        private string code;
        private short quantity;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public short Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
    }
}
