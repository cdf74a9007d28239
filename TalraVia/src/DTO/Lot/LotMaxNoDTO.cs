/*
 * Holds a Prefix string, a MaxLot string and a LastNo integer as plain get/set properties with no
 * initializers, so a new instance reads null, null and 0.
 */
using System.ComponentModel.DataAnnotations;
using Evrenia.DevadminDAL.DTO.Base;
using System.Xml.Serialization;

namespace TalraVia.DTO.Lot
{
    /// <summary>
    /// MaxLot is text while LastNo is an int; the class neither derives one from the other nor
    /// checks that they agree.
    /// </summary>
    public class LotMaxNoDTO
    {
        private string prefix;
        private string maxlot;
        private int lastno;

        public string Prefix
        {  
            get
            {
                return prefix;
            }
            set
            {
                prefix = value;
            }
        }
        
        public string MaxLot
        {  
            get
            {
                return maxlot;
            }
            set
            {
                maxlot = value;
            }
        }
        
        public int LastNo
        {  
            get
            {
                return lastno;
            }
            set
            {
                lastno = value;
            }
        }
        
    }
}
