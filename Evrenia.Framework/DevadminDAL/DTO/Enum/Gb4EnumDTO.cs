using System;

namespace Evrenia.DevadminDAL.DTO.Enum
{
    /// <summary>
    /// The byte codes of the ERP tables and their names. Report rows and DTOs cast a stored code
    /// to one of these enums and keep its ToString() as the label, so each member carries the
    /// number the database stores. A code no member names prints as its digits.
    /// Flags follow the ERP rule that 0 is yes and 1 is no.
    /// </summary>
    public class Gb4EnumDTO
    {
        #region Documents
        /// <summary>Row status of masters and documents.</summary>
        public enum Status { Pending = 0, Active = 1, Deleted = 2, Amended = 3, Inactive = 4, Archived = 5 }
        /// <summary>Payment mode of a document (the import takes 0-Cash, 1-Credit, 2-Counter, 3-LC, 4-BOE, 5-EFT).</summary>
        public enum ModeOfPayment { Cash = 0, Credit = 1, Counter = 2, LC = 3, BOE = 4, EFT = 5 }
        public enum ModeOfDelivery { Air = 0, Sea = 1, Road = 2, Train = 3, Person = 4, Courier = 5 }
        public enum ShipmentType { Domestic = 0, Import = 1, Export = 2 }
        /// <summary>Whether the document posts to accounts; 3 marks a voucher built by the posting procedure.</summary>
        public enum IsAccountPost { YES = 0, NO = 1, MANUAL = 3 }
        public enum IsCapitalUse { YES = 0, NO = 1 }
        public enum DocumentNature { Bulk = 0, Sample = 1 }
        /// <summary>How the lorry-receipt freight is paid; the code names none of its values.</summary>
        public enum MMHeadLRPaymentTypeName { }
        /// <summary>Direction of a stock ledger line: receipts (0, 2) add, issues (1, 3) take away.</summary>
        public enum StockLedgerStockPostType { Receipt = 0, Issue = 1, ReceiptReturn = 2, IssueReturn = 3 }
        #endregion

        #region Indent
        public enum IndentNature { Planning = 0, InHouseProduction = 1, JobWork = 2, JobOrder = 3 }
        public enum IndentType { REGULAR = 0, ADDITIONAL = 1, TEMPORARY = 2, PARTIAL = 3 }
        public enum IndentDetailPriority { NONE = 0, NORMAL = 1, REDCARD = 2 }
        public enum IndentBeamType { NONE = 0, LOWER = 1, UPPER = 2, BOTH = 3 }
        #endregion

        #region Transaction type (duty and tax)
        /// <summary>RG1 (excise register) column the clearance goes to.</summary>
        public enum TransactionTypeRg1Category { Home = 2, Rebate = 3, ExportBond = 4, OtherBond = 5, Others = 6 }
        /// <summary>The code names none of the values of these four.</summary>
        public enum TransactionTypeType { }
        public enum TransactionTypeLocationType { }
        public enum TransactionTypeCreditType { }
        public enum TransactionTypeTrackingType { }
        #endregion

        #region Item
        public enum BOMTypeName { NONE = 0, STANDARD = 1, NONSTANDARD = 2, STANDARDPROCESSWISE = 3, RAWMATERIAL = 4, NESTINGPLAN = 5 }
        /// <summary>Where the item rate comes from: item-party rate, price list, or price list less the category discount.</summary>
        public enum RateTypeName { ItemParty = 0, PriceList = 1, DiscountPrice = 2 }
        public enum TolleranceTypeName { NA = 0, Percentage = 1, Amount = 2 }
        /// <summary>Only the average (0) and last purchase (3) methods are named by the code.</summary>
        public enum StockValuationTypeName { Average = 0, LastPurchase = 3 }
        /// <summary>0 takes the safety days as a quantity, 1 multiplies them by the average daily need.</summary>
        public enum SafetyStockMethodName { Quantity = 0, Days = 1 }
        /// <summary>0 is a GST item, which needs a GST tariff.</summary>
        public enum GSTTypeName { GST = 0, NonGST = 1 }
        /// <summary>The code names none of the values of these four.</summary>
        public enum VATClaimTypeName { }
        public enum PriceForTypeName { }
        public enum InspectionTypeName { }
        public enum LotMethodName { }
        #endregion

        #region Yarn count and colour
        /// <summary>The code names none of the values of the count and colour types.</summary>
        public enum CountTypeValue { }
        public enum ColorTypeValue { }
        public enum MCountIsTwistValue { YES = 0, NO = 1 }
        public enum ColorIsTwistColorValue { YES = 0, NO = 1 }
        #endregion

        #region Flags
        public enum YESNO { YES = 0, NO = 1 }
        public enum ItemCategoryIsSelectedNameStatus { YES = 0, NO = 1 }
        public enum IsSaleableItem { YES = 0, NO = 1 }
        public enum IsActivityName { YES = 0, NO = 1 }
        public enum IsDutyApplicableName { YES = 0, NO = 1 }
        public enum IsCENVATApplicaleName { YES = 0, NO = 1 }
        public enum IsTaxTypeChangeableName { YES = 0, NO = 1 }
        public enum IsTransactableName { YES = 0, NO = 1 }
        public enum IsPurchasableName { YES = 0, NO = 1 }
        public enum IsInternalOrderName { YES = 0, NO = 1 }
        public enum IsBuyBackName { YES = 0, NO = 1 }
        public enum IsVariablesizeItemName { YES = 0, NO = 1 }
        public enum IsSpareName { YES = 0, NO = 1 }
        public enum IsBuyWithoutOrderName { YES = 0, NO = 1 }
        public enum IsPackingDetailsRequiredName { YES = 0, NO = 1 }
        public enum IsDiscountApplicableName { YES = 0, NO = 1 }
        public enum IsFreeApplicableName { YES = 0, NO = 1 }
        public enum IsExpirytrackingRequiredName { YES = 0, NO = 1 }
        public enum IsServiceApplicableName { YES = 0, NO = 1 }
        public enum IsWarrantyApplicableName { YES = 0, NO = 1 }
        public enum IsPostToCustomerProductName { YES = 0, NO = 1 }
        public enum IsInstallationTrackingRequiredName { YES = 0, NO = 1 }
        public enum IsDefectiveToBeReturnedName { YES = 0, NO = 1 }
        public enum IsSKUTrackingapplicableName { YES = 0, NO = 1 }
        public enum IsStyleApplicableName { YES = 0, NO = 1 }
        public enum IsColorApplicableName { YES = 0, NO = 1 }
        #endregion
    }
}
