/*
 * Carries one row of a DCR bill summary. The row has a day as key and DateTime, the organisational
 * unit, branch, class and division, and a bill amount split by payment method. It also has credit,
 * advance, balance and cash movement figures, budget and total figures, and an M-prefixed
 * counterpart of each amount. Every property is a plain getter and setter over a private field, so
 * the class neither sums, derives nor validates anything. DCRHeaderReportDTO holds lists of this
 * type for both its bill summary and its division summary.
 */
using System;

namespace TalraVia.DTO.MMReports
{
    public class DCRBillSummaryDTO
    {
        private int datekey;
        private DateTime date;
        private string oucode;
        private string ouname;
        private string classname;
        private decimal billamount;
        private decimal cashcollected;
        private decimal chequecollected;
        private decimal dd;
        /// <summary>
        /// Diff is stored like the payment amounts. Nothing here computes it from BillAmount and
        /// the collected amounts, so it reads 0 unless a filler sets it.
        /// </summary>
        private decimal diff;
        private decimal eft;
        private decimal creditcard;
        private decimal debitcard;
        private decimal other;
        private decimal icollection;
        private decimal monthicollection;


        private decimal credit;
        private decimal advance;

        /// <summary>
        /// BillBalance is likewise stored, not derived from BillAmount, Credit or Advance in this
        /// class.
        /// </summary>
        private decimal billbalance;

        private decimal receiptforcredit;
        private decimal cashpayment;
        private decimal cashdrawn;
        private decimal cashdeposited;

        private string branchshortname;
        private decimal budget;
        /// <summary>
        /// TotalICollection, TotalBudget and TotalMonthICollection are per-row fields. The class
        /// sums nothing across rows, so a total appears on a row only if the filler puts it there.
        /// </summary>
        private decimal totalicollection;
        private decimal totalbudget;
        private decimal totalmonthicollection;
        private string divisionname;
        /// <summary>
        /// Each M-prefixed field from here down matches an unprefixed field above in name and type.
        /// The pairs share no storage, so setting one leaves its partner unchanged.
        /// </summary>
        private decimal mbillamount;
        private decimal mcashcollected;
        private decimal mchequecollected;
        private decimal mdd;
        private decimal mdiff;
        private decimal meft;
        private decimal mcreditcard;
        private decimal mdebitcard;
        private decimal mother;
        private decimal micollection;
        private decimal mcredit;
        private decimal madvance;

        private decimal mbillbalance;

        private decimal mreceiptforcredit;
        private decimal mcashpayment;
        private decimal mcashdrawn;
        private decimal mcashdeposited;

        public string BranchShortName
        {
            get => branchshortname;
            set  => branchshortname = value;
        }
        /// <summary>
        /// As in DCRBillDetailReportDTO, DateKey and Date are set independently and must be kept
        /// consistent by the filler.
        /// </summary>
        public int DateKey
        {
            get => datekey;
            set => datekey = value;
        }

        public DateTime Date
        {
            get => date;
            set => date = value;
        }

        public string OUCode
        {
            get => oucode;
            set => oucode = value;
        }

        public string OUName
        {
            get => ouname;
            set => ouname = value;
        }

        public string ClassName
        {
            get => classname;
            set  => classname = value;
        }

        public decimal BillAmount
        {
            get => billamount;
            set => billamount = value;
        }

        public decimal CashCollected
        {
            get => cashcollected;
            set  => cashcollected = value;
        }

        public decimal ChequeCollected
        {
            get => chequecollected;
            set => chequecollected = value;
        }

        public decimal DD
        {
            get => dd;
            set => dd = value;
        }
         
        public decimal EFT
        {
            get => eft;
            set => eft = value;
        }

        public decimal CreditCard
        {
            get => creditcard;
            set  => creditcard = value;
        }

        public decimal DebitCard
        {
            get => debitcard;
            set  => debitcard = value;
        }

        public decimal Other
        {
            get => other;
            set => other = value;
        }

        /// <summary>
        /// Named like the System.Collections.ICollection interface. This file imports only System,
        /// so inside the class the name resolves to this decimal property.
        /// </summary>
        public decimal ICollection
        {
            get => icollection;
            set => icollection = value;
        }
        /// <summary>
        /// MonthICollection is separate from MICollection. The class has both, and nothing ties
        /// their values together.
        /// </summary>
        public decimal MonthICollection
        {
            get => monthicollection;
            set  => monthicollection = value;
        }
        public decimal Diff
        {
            get => diff;
            set => diff = value;
        }
        
        public decimal Credit
        {
            get => credit;
            set  => credit = value;
        }

        public decimal Advance
        {
            get => advance;
            set => advance = value;
        }


        public decimal BillBalance { get => billbalance; set => billbalance = value; }



        /// <summary>
        /// Spelled with a lowercase 'for', as is MReceiptforCredit. References by name must keep
        /// this spelling.
        /// </summary>
        public decimal ReceiptforCredit { get => receiptforcredit; set  => receiptforcredit = value; }
        public decimal CashPayment
        {
            get  =>  cashpayment;
            set => cashpayment = value;
        }

        public decimal CashDrawn
        {
            get => cashdrawn;
            set => cashdrawn = value;
        }

        public decimal CashDeposited
        {
            get => cashdeposited;
            set => cashdeposited = value;
        }

        public decimal MBillAmount
        {
            get => mbillamount;
            set => mbillamount = value;
        }

        public decimal MCashCollected
        {
            get => mcashcollected;
            set => mcashcollected = value;
        }

        public decimal MChequeCollected
        {
            get => mchequecollected;
            set  => mchequecollected = value;
        }

        public decimal MDD
        {
            get => mdd;
            set => mdd = value;
        }

        public decimal MEFT
        {
            get => meft;
            set  => meft = value;
        }

        public decimal MCreditCard
        {
            get => mcreditcard;
            set => mcreditcard = value;
        }

        public decimal MDebitCard
        {
            get  => mdebitcard;
            set => mdebitcard = value;
        }

        public decimal MOther
        {
            get => mother;
            set => mother = value;
        }

        public decimal MICollection
        {
            get => micollection;
            set => micollection = value;
        }
        public decimal MDiff
        {
            get => mdiff;
            set => mdiff = value;
        }

        public decimal MCredit { get => mcredit; set => mcredit = value; }


        public decimal MAdvance { get => madvance; set => madvance = value; }

        public decimal MBillBalance { get => mbillbalance; set => mbillbalance = value; } 

        public decimal MReceiptforCredit { get => mreceiptforcredit; set => mreceiptforcredit = value; }

        public decimal MCashPayment { get => mcashpayment; set => mcashpayment = value; }

        public decimal MCashDrawn { get => mcashdrawn; set => mcashdrawn = value; }

        public decimal MCashDeposited { get => mcashdeposited; set  => mcashdeposited = value; }
        public decimal Budget { get => budget; set  => budget = value; }
        public decimal TotalICollection { get => totalicollection; set  => totalicollection = value; }
        public decimal TotalBudget { get => totalbudget; set => totalbudget = value; }
        public decimal TotalMonthICollection { get => totalmonthicollection; set => totalmonthicollection = value; }
        public string DivisionName { get => divisionname; set => divisionname = value; }
    }
}
