/*
 * Gathers the lists that make up one statistics report: per-class document counts, summaries of
 * cash, charges, cash accounts, petty cash and collections, bill summaries and bill details. Every
 * list is null until it is assigned, and each setter keeps the exact reference it is given, so the
 * object holds no copies of its own.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Margin
{
    public class StatisticsReportHeadDTO
    {
        private IList<StatisticsBIZTypeDTO> statisticsbiztype;
        public IList<StatisticsBIZTypeDTO> StatisticsBIZType
        {
            get { return statisticsbiztype; }
            set { statisticsbiztype = value; }
        }

        /// <summary>
        /// CashSummary uses StatisticsCashSummaryDTO rather than the collection summary type, even
        /// though both carry the same members, so a list of one cannot be assigned to the other
        /// property.
        /// </summary>
        private IList<StatisticsCashSummaryDTO> cashsummary;
        public IList<StatisticsCashSummaryDTO> CashSummary
        {
            get { return cashsummary; }
            set { cashsummary = value; }
        }

        private IList<StatisticsChargeSummaryDTO> chargesummary;
        public IList<StatisticsChargeSummaryDTO> ChargeSummary
        {
            get { return chargesummary; }
            set { chargesummary = value; }
        }

        private IList<StatisticsCashAccountDTO> cashaccount;
        public IList<StatisticsCashAccountDTO> CashAccount
        {
            get { return cashaccount; }
            set { cashaccount = value; }
        }
        private IList<StatisticsPettyCashDTO> pettycash;
        public IList<StatisticsPettyCashDTO> PettyCash
        {
            get { return pettycash; }
            set { pettycash = value; }
        }

        /// <summary>
        /// CollectionSummary and CollectionSummaryReturn share the StatisticsCollectionSummaryDTO
        /// row type. No row is marked as a return, so the split rests on which property a producer
        /// assigns.
        /// </summary>
        private IList<StatisticsCollectionSummaryDTO> collectionsummary;
        public IList<StatisticsCollectionSummaryDTO> CollectionSummary
        {
            get { return collectionsummary; }
            set { collectionsummary = value; }
        }
        private IList<StatisticsCollectionSummaryDTO> collectionsummaryreturn;
        public IList<StatisticsCollectionSummaryDTO> CollectionSummaryReturn
        {
            get { return collectionsummaryreturn; }
            set { collectionsummaryreturn = value; }
        }

        /// <summary>
        /// BillSummary and BillSummaryReturn likewise share StatisticsBillDTO, so both use the same
        /// count and value fields.
        /// </summary>
        private IList<StatisticsBillDTO> billsummary;
        public IList<StatisticsBillDTO> BillSummary
        {
            get { return billsummary; }
            set { billsummary = value; }
        }
        private IList<StatisticsBillDTO> billsummaryreturn;
        public IList<StatisticsBillDTO> BillSummaryReturn
        {
            get { return billsummaryreturn; }
            set { billsummaryreturn = value; }
        }
        private IList<StatisticsBillDetailDTO> billdetail;
        public IList<StatisticsBillDetailDTO> BillDetail
        {
            get { return billdetail; }
            set { billdetail = value; }
        }   
        
    }
}
