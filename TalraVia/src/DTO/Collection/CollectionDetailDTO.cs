/*
 * Carries one detail line of a collection as get/set properties over private fields, with no logic
 * beyond storage. It holds instrument data (number, date, drawn-on bank and branch,
 * foreign-currency amount, conversion and local amount), posting links to account and
 * inter-company vouchers, and id, code and name sets for OU, party branch, party, account,
 * instrument, currency and bank account. A nested VoucherDTO can be attached for the posted
 * voucher. The amounts are stored independently, so nothing recomputes the local amount when the
 * foreign amount or the rate changes.
 */
using System;
 
using Evrenia.AccountsDAL.DTO.Voucher;

namespace TalraVia.DTO.Collection
{
    public class CollectionDetailDTO
    {
        #region Variables
        /// <summary>
        /// The serial number is a short, so it holds values from -32768 to 32767. The provisional
        /// and instrument numbers are free strings with no format check.
        /// </summary>
        private int collectiondetailid; private short collectiondetailslno; private string collectiondetailprovisionalnumber; private string collectiondetailinstrumentnumber;
        /// <summary>
        /// The amounts are double, not decimal as in BillDetailDTO, so copying between the two
        /// types needs an explicit conversion. For example, FC amount 100 at conversion 82.5 does
        /// not set the instrument amount to 8250; a caller must assign it.
        /// </summary>
        private DateTime collectiondetailinstrumentdate; private string collectiondetaildrawnonbank; private string collectiondetaildrawnonbranch; private double collectiondetailinstrumentfcamount;
        /// <summary>
        /// The status and posted flag are bytes rather than an enum or a bool, so any value from 0
        /// to 255 is stored without a check.
        /// </summary>
        private double collectiondetailcurrecncyconversion; private double collectiondetailinstrumentamount; private string collectiondetailparticulars; private byte collectiondetaildetailstatus; private byte collectiondetailisaccountposted;
        /// <summary>
        /// These ids start at 0, unlike the lookup ids below, which start at -1.
        /// </summary>
        private int collectiondetailaccountvoucherid; private int collectiondetailintercompanyvoucherid; private int collectionid; private string collectionnumber;
        /// <summary>
        /// The lookup ids from here down start at -1, so a fresh instance reports -1 for them. Code
        /// that tests for an unset reference must compare against -1 here but against 0 for the
        /// detail, collection and voucher ids.
        /// </summary>
        private int ouid = -1; private string oucode; private string ouname;
        private int partybranchid = -1; private string partybranchcode; private string partybranchname;
        /// <summary>
        /// The repeated part of this name is kept as it stands in the matching property, so both
        /// must change together.
        /// </summary>
        private int partybranchpartybranchpartyid = -1; private string partybranchpartybranchpartyname;
        private int partyid = -1; private string partycode; private string partyname;
        private int accountid = -1; private string accountcode; private string accountname;
        private int instrumentid = -1; private string instrumentname;
        private int currencyid = -1; private string currencycode; private string currencyname;
        private int bankaccountid = -1; private string bankaccountcode; private string bankaccountname;
        /// <summary>
        /// This field stays null until a caller assigns it; nothing in this class creates or fills
        /// a voucher.
        /// </summary>
        private VoucherDTO voucherdto;
        #endregion
        #region Properties
        public int CollectionDetailId { get { return collectiondetailid; } set { collectiondetailid = value; } }
        public short CollectionDetailSlNo { get { return collectiondetailslno; } set { collectiondetailslno = value; } }
        public string CollectionDetailProvisionalNumber { get { return collectiondetailprovisionalnumber; } set { collectiondetailprovisionalnumber = value; } }
        public string CollectionDetailInstrumentNumber { get { return collectiondetailinstrumentnumber; } set { collectiondetailinstrumentnumber = value; } }
        public DateTime CollectionDetailInstrumentDate { get { return collectiondetailinstrumentdate; } set { collectiondetailinstrumentdate = value; } }
        public string CollectionDetailDrawnOnBank { get { return collectiondetaildrawnonbank; } set { collectiondetaildrawnonbank = value; } }
        public string CollectionDetailDrawnOnBranch { get { return collectiondetaildrawnonbranch; } set { collectiondetaildrawnonbranch = value; } }
        public double CollectionDetailInstrumentFCAmount { get { return collectiondetailinstrumentfcamount; } set { collectiondetailinstrumentfcamount = value; } }
        public double CollectionDetailCurrecncyConversion { get { return collectiondetailcurrecncyconversion; } set { collectiondetailcurrecncyconversion = value; } }
        public double CollectionDetailInstrumentAmount { get { return collectiondetailinstrumentamount; } set { collectiondetailinstrumentamount = value; } }
        public string CollectionDetailParticulars { get { return collectiondetailparticulars; } set { collectiondetailparticulars = value; } }
        public byte CollectionDetailDetailStatus { get { return collectiondetaildetailstatus; } set { collectiondetaildetailstatus = value; } }
        /// <summary>
        /// IsAccountPosted is a byte, so callers must agree on which values mean posted, since the
        /// type allows 0 to 255.
        /// </summary>
        public byte CollectionDetailIsAccountPosted { get { return collectiondetailisaccountposted; } set { collectiondetailisaccountposted = value; } }
        public int CollectionDetailAccountVoucherId { get { return collectiondetailaccountvoucherid; } set { collectiondetailaccountvoucherid = value; } }
        public int CollectionDetailInterCompanyVoucherId { get { return collectiondetailintercompanyvoucherid; } set { collectiondetailintercompanyvoucherid = value; } }
        public int CollectionId { get { return collectionid; } set { collectionid = value; } }
        public string CollectionNumber { get { return collectionnumber; } set { collectionnumber = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public string PartyBranchCode { get { return partybranchcode; } set { partybranchcode = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        public int PartyBranchPartyBranchPartyId { get { return partybranchpartybranchpartyid; } set { partybranchpartybranchpartyid = value; } }
        public string PartyBranchPartyBranchPartyName { get { return partybranchpartybranchpartyname; } set { partybranchpartybranchpartyname = value; } }


        public int PartyId { get { return partyid; } set { partyid = value; } }
        public string PartyCode { get { return partycode; } set { partycode = value; } }
        public string PartyName { get { return partyname; } set { partyname = value; } }
        public int AccountId { get { return accountid; } set { accountid = value; } }
        public string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public string AccountName { get { return accountname; } set { accountname = value; } }
        public int InstrumentId { get { return instrumentid; } set { instrumentid = value; } }
        public string InstrumentName { get { return instrumentname; } set { instrumentname = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public string CurrencyCode { get { return currencycode; } set { currencycode = value; } }
        public string CurrencyName { get { return currencyname; } set { currencyname = value; } }
        public int BankAccountId { get { return bankaccountid; } set { bankaccountid = value; } }
        public string BankAccountCode { get { return bankaccountcode; } set { bankaccountcode = value; } }
        public string BankAccountName { get { return bankaccountname; } set { bankaccountname = value; } }
        /// <summary>
        /// This property shares its name with its type, which C# allows; inside this class the
        /// simple name VoucherDTO is resolved by context as either the property or the type.
        /// </summary>
        public VoucherDTO VoucherDTO { get { return voucherdto; } set { voucherdto = value; } }

        #endregion
    }
}
