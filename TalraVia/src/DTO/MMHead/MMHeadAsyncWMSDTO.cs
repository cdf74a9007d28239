/*
 * Bundles a posting object, a login object and a list of stock rows into one value, while
 * WMSStockTransferDTO holds each stock row in auto-properties.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadAsyncWMSDTO
    {
        private PostToMMFromSimpleDTO posttommfromsimpledto;
        public PostToMMFromSimpleDTO PostToMMFromSimpleDTO
        {
            get { return posttommfromsimpledto; }
            set { posttommfromsimpledto = value; }
        }

        private Evrenia.FrameworkDAL.DTO.Login.LoginDTO logindto;
        public Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }

        /// <summary>
        /// The list field starts null and the setter keeps the reference it is given, so a caller
        /// must assign a list before adding rows, and later changes to that list show through this
        /// property.
        /// </summary>
        private List<WMSStockTransferDTO> wmsstocktransferdtos;
        public List<WMSStockTransferDTO> WMSStockTransferDTOs
        {
            get { return wmsstocktransferdtos; }
            set { wmsstocktransferdtos = value; }
        }
    }


    public class WMSStockTransferDTO
    {
        /// <summary>
        /// StockAson is a string, not a DateTime, so nothing here parses or checks it as a date.
        /// </summary>
        public string StockAson { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string StockUOMCode { get; set; }
        public string QualityStatus { get; set; }
        public string OUCode { get; set; }
        public decimal StockQuantity { get; set; }
    }
}
