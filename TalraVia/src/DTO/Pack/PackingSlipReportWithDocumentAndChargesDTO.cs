/*
 * Bundles a list of packing-slip report rows with a DocPrint string. The list field has no
 * initializer, so it stays null until assigned and readers must check before iterating.
 */
namespace TalraVia.DTO.Pack
{
    using System.Collections.Generic;
    using TalraVia.DTO.PackingSlip;

    public class PackingSlipReportWithDocumentAndChargesDTO
    {
        public PackingSlipReportWithDocumentAndChargesDTO()
        { }
        private List<PackingSlipReportDTO> packingslipreportdtos;


        public List<PackingSlipReportDTO> PackingSlipReportDTOs
        {
            get { return packingslipreportdtos; }
            set { packingslipreportdtos = value; }
        }
        private string docprint;

        public string DocPrint
        {
            get { return docprint; }
            set { docprint = value; }
        }

    }
}
