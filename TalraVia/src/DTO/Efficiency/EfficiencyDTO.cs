/*
 * Holds an efficiency setting (an id, a type byte and a name) with its list of detail rows, plus a
 * two-field picklist struct.
 */
namespace TalraVia.DTO.Efficiency
{
    using System.Collections.Generic;
    public class EfficiencyDTO
    {
        private int efficiencyid;
        private byte efficiencytype;
        private string efficiencysettingname;
        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check, but the setter stores
        /// whatever list it is given, null included, by reference.
        /// </summary>
        List<EfficiencyDetailDTO> efficiencydetailarray = new List<EfficiencyDetailDTO>();

        public int EfficiencyId { get { return efficiencyid; } set { efficiencyid = value; } }
        public byte EfficiencyType { get { return efficiencytype; } set { efficiencytype = value; } }
        public string EfficiencySettingName { get { return efficiencysettingname; } set { efficiencysettingname = value; } }
        public List<EfficiencyDetailDTO> EfficiencyDetailArray { get { return efficiencydetailarray; } set { efficiencydetailarray = value; } }
    }
    /// <summary>
    /// A struct, so copies are independent: changing Id on a copy leaves the original unchanged.
    /// </summary>
    public struct EfficiencyPicklistDTO
    {
        public int Id { get; set; }
        public string SettingName { get; set; }
    }
}
