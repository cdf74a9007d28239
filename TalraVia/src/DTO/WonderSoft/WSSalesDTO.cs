/*
 * Describes a sales response in nested layers. WSSalesResposeDTO wraps a WSSaleResponseDTO that
 * holds Result and a TrasnactionDTO, which in turn holds a page summary and the list of WSSalesDTO
 * rows. Every link starts null, so each step needs a null check.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.WonderSoft
{
    public class WSSalesResposeDTO
    {
        WSSaleResponseDTO response;

        public WSSaleResponseDTO Response
        {
            get { return response; }
            set { response = value; }
        }
    }

    /// <summary>
    /// Unlike the product response, this type has no FailureReason, so Result is the only status a
    /// reader gets.
    /// </summary>
    public class WSSaleResponseDTO
    {
        string result;

        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        TrasnactionDTO wstransaction;

        public TrasnactionDTO WsTransaction
        {
            get { return wstransaction; }
            set { wstransaction = value; }
        }
    }

    public class TrasnactionDTO
    {
        TrasnactionPageSummaryDTO pagesummary;

        public TrasnactionPageSummaryDTO PageSummary
        {
            get { return pagesummary; }
            set { pagesummary = value; }
        }

        List<WSSalesDTO> sales;

        public List<WSSalesDTO> Sales
        {
            get { return sales; }
            set { sales = value; }
        }
    }

    /// <summary>
    /// This has the same three string fields as WSPageSummaryDTO but is a distinct type, so neither
    /// can be assigned to the other.
    /// </summary>
    public class TrasnactionPageSummaryDTO
    {
        string pagecount;

        public string PageCount
        {
            get { return pagecount; }
            set { pagecount = value; }
        }

        string pageno;

        public string PageNo
        {
            get { return pageno; }
            set { pageno = value; }
        }

        string nodecount;

        public string NodeCount
        {
            get { return nodecount; }
            set { nodecount = value; }
        }
    }
}
