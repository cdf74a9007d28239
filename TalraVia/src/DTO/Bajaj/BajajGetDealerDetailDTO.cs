/*
 * Shapes a nested reply: status and message strings plus a data object whose list holds entries of
 * four string fields. Data is a public field, not a property.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Bajaj
{
    public class BajajGetDealerDetailDTO
    {
        public data data;

        public string status { get; set; }
        public string message { get; set; }
    }

    public class data
    {
        public List<Parent_Child> Parent_child { get; set; }
    }
    public class Parent_Child
    {
        public string SUPPLIERID { get; set; }
        public string SUPPLIERDESC { get; set; }
        public string CITYID { get; set; }
        public string ADDRESS { get; set; }
    }
}
