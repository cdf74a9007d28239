/*
 * Carries the inputs for an asynchronous price-list import: a file name, the caller's LoginDTO, a
 * web URI and a from/to date range. Each is a plain get/set property over a private field, with no
 * checks.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.PriceList
{
    public class PriceListAsyncImportDTO
    {
        private string filename;

        private string secondfilename = "";

        /// <summary>
        /// Starts null until LoginDTO is assigned, and nothing here checks that it has been.
        /// </summary>
        private LoginDTO logindto;
        private string weburi;
        /// <summary>
        /// An unset date stays at DateTime.MinValue, the default for a DateTime. Nothing keeps
        /// FromDate at or before ToDate.
        /// </summary>
        private DateTime fromdate;

        private DateTime todate;

        public string FileName { get => filename; set => filename = value; }
        public LoginDTO LoginDTO { get => logindto; set => logindto = value; }
        public string WebUri { get => weburi; set => weburi = value; }
        public DateTime FromDate { get => fromdate; set => fromdate = value; }
        public DateTime ToDate { get => todate; set => todate = value; }
    }
}
