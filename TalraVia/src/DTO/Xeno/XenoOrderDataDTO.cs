/*
 * Declares two wrappers whose only member is a list named customer_details, one of XenoCustomerDTO
 * items and one of XenoOrderDTO items, each null until assigned.
 */
using Omu.ValueInjecter;
using System.Collections.Generic;
using TalraVia.DTO.Xeno;

namespace TalraVia.DTO.Xeno
{
    public class XenoDataDTO
    {
        public List<XenoCustomerDTO> customer_details
        {
            get;
            set;
        }

    }
    public class XenoOrderDataDTO
    {
        public List<XenoOrderDTO> customer_details
        {
            get;
            set;
        }

    }

}
