/*
 * Describes a lot as its id plus an open-ended list of code and value string pairs held in
 * LotInfoArrayDTO, so any number of named fields can travel without a property for each.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
namespace TalraVia.DTO.Lot
{
    public class LotSimplifieddDTO
    {
        private int lotid;
        /// <summary>
        /// Each instance gets its own empty list, and the getter hands out that same list, so
        /// changes to it show up in the object; nothing stops two pairs from sharing a FieldCode.
        /// </summary>
        private List<LotInfoArrayDTO> lotinfoarraydtos = new List<LotInfoArrayDTO>();


        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        public List<LotInfoArrayDTO> LotInfoArrayDTOs
        {
            get
            {
                return lotinfoarraydtos;
            }
            set
            {
                lotinfoarraydtos = value;
            }
        }
    }


    /// <summary>
    /// Both strings start null and neither setter checks what is stored.
    /// </summary>
    public class LotInfoArrayDTO
    {
        private string fieldcode;
        private string fieldvalue;

         public string FieldCode 
        {
            get 
            { return fieldcode; }
            set 
            { fieldcode = value; }
        }

        public string FieldValue
        {
            get
            { return fieldvalue; }
            set
            { fieldvalue = value; }
        }
    }
}
