/*
 * Groups SalesDetailDTO rows and OULevelDTO rows in two lists that start empty, so Add works at
 * once; a setter can replace either list, including with null.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.SalesDB
{
    public class SalesSummaryDTO
    {
        private List<SalesDetailDTO> salesdetaildto = new List<SalesDetailDTO>();
        public List<SalesDetailDTO> SalesDetailDTOs
        {
            get { return salesdetaildto; }
            set { salesdetaildto = value; }
        }

        private List<OULevelDTO> ouleveldto = new List<OULevelDTO>();
        public List<OULevelDTO> OULevelDTOs
        {
            get { return ouleveldto; }
            set { ouleveldto = value; }
        }
    }
}
