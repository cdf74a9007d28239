/*
 * Holds one branch transfer result row with the same branch, item and SKU strings as
 * BranchTransferInputDTO, plus decimal stock and sales figures. Every member is an auto-property,
 * so no figure is computed from another here.
 */
using System;






namespace TalraVia.DTO.BranchTransfer

{
    public class BranchTransferOutputDTO

    {

        public String FROMBRANCH { get; set; }



        public String TOBRANCH { get; set; }



        public String ITEMCODE { get; set; }

        public String ITEMNAME { get; set; }



        public String SKUCODE { get; set; }

        public String SKUNAME { get; set; }


        public decimal SOURCESTOCK { get; set; }
         public decimal TOTSTKTODISTRIBUTE { get; set; }

        public decimal QTYTOTRANSFER { get; set; }

        public decimal DAYSSALE30 { get; set; }

        public decimal DAYSSALE90 { get; set; }

        public decimal SOH { get; set; }
    }

}
