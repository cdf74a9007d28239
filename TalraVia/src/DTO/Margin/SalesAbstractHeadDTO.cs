/*
 * Gathers the lists that make up one sales abstract: party credit and cash rows, item quantity
 * summaries, charges, account totals, cash and credit totals by basic, gross and net value, tax
 * types, stock lines and bill details. No field has an initialiser, so every list is null until it
 * is assigned. Each setter keeps the exact reference it is given, so a caller that later changes a
 * list it handed in also changes what this object exposes.
 */
using System.Collections.Generic;
namespace TalraVia.DTO.Margin
{
    public class SalesAbstractHeadDTO
    {
        /// <summary>
        /// AbstractCreditDTO and AbstractCashDTO both use the SalesAbstractCreditDTO row type
        /// (PartyName, NetValue, CashNetValue, CreditNetValue); nothing here splits rows between
        /// them, so which list a row lands in depends on which property the producer assigns.
        /// </summary>
        private IList<SalesAbstractCreditDTO> abstractcreditdto;
        public IList<SalesAbstractCreditDTO> AbstractCreditDTO
        {
            get { return abstractcreditdto; }
            set { abstractcreditdto = value; }
        }

        private IList<SalesAbstractCreditDTO> abstractcashdto;
        public IList<SalesAbstractCreditDTO> AbstractCashDTO
        {
            get { return abstractcashdto; }
            set { abstractcashdto = value; }
        }

        private IList<SalesAbstractDetailSummaryDTO> detailsummary;
        public IList<SalesAbstractDetailSummaryDTO> DetailSummary
        {
            get { return detailsummary; }
            set { detailsummary = value; }
        }

        private IList<SalesAbstractChargeDTO> salescharges;
        public IList<SalesAbstractChargeDTO> SalesCharges
        {
            get { return salescharges; }
            set { salescharges = value; }
        }

        /// <summary>
        /// Each row carries an account name with net, gross, cash net and credit net values, and
        /// none of these is derived from another.
        /// </summary>
        private IList<SalesAbstractAccountDTO> salesaccount;
        public IList<SalesAbstractAccountDTO> SalesAccount
        {
            get { return salesaccount; }
            set { salesaccount = value; }
        }

        private IList<SalesAbtractMODDTO> salesmod;
        public IList<SalesAbtractMODDTO> SalesMOD
        {
            get { return salesmod; }
            set { salesmod = value; }
        }

        private IList<SalesAbstractTaxTypeDTO> Salestaxtype;
        public IList<SalesAbstractTaxTypeDTO> SalesTaxType
        {
            get { return Salestaxtype; }
            set { Salestaxtype = value; }
        }

        private IList<SalesAbstractStockDTO> salestock;
        public IList<SalesAbstractStockDTO> SaleStock
        {
            get { return salestock; }
            set { salestock = value; }
        }
        private IList<SalesFromToCancelledBillDetailsDTO> salebilldetail;
        public IList<SalesFromToCancelledBillDetailsDTO> SaleBillDetail
        {
            get { return salebilldetail; }
            set { salebilldetail = value; }
        }
    }
}
