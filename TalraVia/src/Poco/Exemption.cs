/*
 * Holds an exemption transaction that derives from GB4Transaction: its organisational and period
 * context, its own and the party's reference numbers and dates, the party and branch, a Gcm
 * exemption type, a validity window, and five money figures. Every property is a virtual get/set
 * over a private field. None of the amounts is computed from the others, so whoever loads or edits
 * an Exemption keeps the opening, availed and balance figures consistent.
 */
namespace TalraVia.Poco
{
    using System;
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;

    public class Exemption : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        private int id;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private Evrenia.AdminDAL.Poco.Period period;
        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;
        private string number;
        /// <summary>
        /// Date and the two reference dates below are DateTime values. When they are never set they
        /// read as DateTime.MinValue rather than null, so an absent date cannot be told apart from
        /// that value.
        /// </summary>
        private DateTime date;
        private string referencenumber;
        private DateTime referencedate;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        /// <summary>
        /// Party and PartyBranch are separate references, and nothing here checks that the branch
        /// belongs to the party.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.Party party;
        private Evrenia.AccountsDAL.Poco.PartyBranch partybranch;
        private Evrenia.FrameworkDAL.Poco.Gcm.Gcm exemptiontype;
        /// <summary>
        /// Nothing checks that ValidFrom falls on or before ValidTo, and no property tests whether
        /// a given date lies inside the window.
        /// </summary>
        private DateTime validfrom;
        private DateTime validto;
        /// <summary>
        /// ExemptionAmount and the four figures after it are independent doubles. For example,
        /// setting Availed to 500 on a record with ExemptionAmount 2000 leaves Balance at whatever
        /// it held before. Because they are doubles, sums can carry binary rounding: 0.1 + 0.2
        /// gives 0.30000000000000004.
        /// </summary>
        private double exemptionamount;
        private double openingavailed;
        /// <summary>
        /// OpeningAvailed and OpeningBalance are stored apart from Availed and Balance, and no
        /// property combines an opening figure with a current one.
        /// </summary>
        private double openingbalance;
        private double availed;
        private double balance;
        private string remarks;

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get
            {
                return ou;
            }
            set
            {
                ou = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.Period Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType
        {
            get
            {
                return biztransactiontype;
            }
            set
            {
                biztransactiontype = value;
            }
        }

        public virtual string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        public virtual DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        public virtual string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }

        public virtual DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }

        public virtual string PartyReferenceNumber
        {
            get
            {
                return partyreferencenumber;
            }
            set
            {
                partyreferencenumber = value;
            }
        }

        public virtual DateTime PartyReferenceDate
        {
            get
            {
                return partyreferencedate;
            }
            set
            {
                partyreferencedate = value;
            }
        }

        public virtual Evrenia.AccountsDAL.Poco.Party Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }

        public virtual Evrenia.AccountsDAL.Poco.PartyBranch PartyBranch
        {
            get
            {
                return partybranch;
            }
            set
            {
                partybranch = value;
            }
        }

        public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm ExemptionType
        {
            get
            {
                return exemptiontype;
            }
            set
            {
                exemptiontype = value;
            }
        }

        public virtual DateTime ValidFrom
        {
            get
            {
                return validfrom;
            }
            set
            {
                validfrom = value;
            }
        }

        public virtual DateTime ValidTo
        {
            get
            {
                return validto;
            }
            set
            {
                validto = value;
            }
        }

        public virtual double ExemptionAmount
        {
            get
            {
                return exemptionamount;
            }
            set
            {
                exemptionamount = value;
            }
        }

        public virtual double OpeningAvailed
        {
            get
            {
                return openingavailed;
            }
            set
            {
                openingavailed = value;
            }
        }

        public virtual double OpeningBalance
        {
            get
            {
                return openingbalance;
            }
            set
            {
                openingbalance = value;
            }
        }

        public virtual double Availed
        {
            get
            {
                return availed;
            }
            set
            {
                availed = value;
            }
        }   

        public virtual double Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }
    }
}
