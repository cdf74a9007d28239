/*
 * A struct, so Id and Code are copied on assignment; a List element must be reassigned whole,
 * because list[i].Id = 1 does not compile.
 */
#region

using Evrenia.DevadminDAL.DTO.Base;

#endregion

namespace TalraVia.DTO.NestingPlan
{
    public struct NestingPlanPicklistDTO
    {
        private int id;
        private string code;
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
    }
}
