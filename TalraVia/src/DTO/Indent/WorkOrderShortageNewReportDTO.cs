/*
 * Holds one row of the work-order shortage and stock-position report. Each property reads and
 * writes one private field unchanged, so the class does no arithmetic: shortage, pending, totals,
 * differences and available stock are only stored and must be set by whoever fills the row. The
 * members fall into groups for the work order and document, the item and SKU with unit and bin,
 * the work center, process and output item, earlier production, reservations and a separate
 * stock-position set, plus a per-item tolerance. An instance is filled property by property in any
 * order and read back, and only four of its id properties carry the ID hint.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.DevadminDAL.EntityValidator.ValidatorAttributes.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Report row for the work-order shortage and stock-position screens. Paging comes from
    /// ReportPaginationDTO, so one instance carries both a data row and the page it belongs to.
    /// </summary>
    public class WorkOrderShortageNewReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Every field starts at its type default: ids 0, quantities 0m, dates DateTime.MinValue
        /// and strings null. No setter here checks or converts anything, so a zero means either
        /// "not filled" or a real zero.
        /// </summary>
        int allocationid;
        string allocationname;

        /// <summary>
        /// indentid sits beside workordernumber and workorderdate here, while documentid,
        /// documentnumber and documentdate further down form a separate reference that is set on
        /// its own.
        /// </summary>
        int indentid;
        string allocationdescription;
        string workordernumber;
        /// <summary>
        /// workorderdate, firstdeliverydate and documentdate are set independently; no ordering
        /// among them is checked.
        /// </summary>
        DateTime workorderdate;
        DateTime firstdeliverydate;
        /// <summary>
        /// The item and SKU each keep id, code and name; nothing here checks that the SKU belongs
        /// to the item.
        /// </summary>
        string itemcode;
        int itemid;
        string itemname;
        string skucode;
        int skuid;
        string skuname;
        string ismakeorbuy;
        /// <summary>
        /// The quantity fields are plain stores. Pending, shortage and the totals are not worked
        /// out from required, issued or stock in this class, so whoever fills the row must keep
        /// them consistent.
        /// </summary>
        decimal requiredquantity;
        /// <summary>
        /// issuedquantity, pendingquantity and stockquantity each hold a figure exactly as given,
        /// which keeps full decimal precision, such as 0.125, with no rounding.
        /// </summary>
        decimal issuedquantity;
        decimal pendingquantity;
        decimal stockquantity;
        decimal plannedquantity;
        decimal totalpending;
        decimal shortage;
        /// <summary>
        /// The unit has id, code and name here, while ResourceActivityRegisterDTO keeps only id and
        /// name for its unit.
        /// </summary>
        string uomcode;
        int uomid;
        string uomname;
        /// <summary>
        /// binnumber is plain text with no id beside it.
        /// </summary>
        string binnumber;
        int workcenterid;
        string workcentername;
        /// <summary>
        /// The output item is a second item on the row, stored apart from itemid, itemcode and
        /// itemname; setting one group never touches the other.
        /// </summary>
        int outputitemid;
        string outputitemname;
        string outputitemcode;
        /// <summary>
        /// processid starts at 0 here, as it does in WorkOrderRegisterDTO.
        /// </summary>
        int processid;
        string processcode;
        string processname;
        /// <summary>
        /// These values are carried as given. This class never relates them to PlannedQuantity or
        /// RequiredQuantity.
        /// </summary>
        decimal previousproduced;
        /// <summary>
        /// previousindentid and previousindentnumber are a second indent reference beside indentid;
        /// nothing checks that they differ from it.
        /// </summary>
        int previousindentid;
        string previousindentnumber;
        decimal alreadyproduced;
        decimal perrequiredquantity;
        /// <summary>
        /// documentid and documentdetailid are stored separately; nothing checks that the detail
        /// belongs to the document.
        /// </summary>
        int documentid;
        string documentnumber;
        DateTime documentdate;
        /// <summary>
        /// consolidatedtype and transferstockposttype are plain ints with no enum hint, so the UI
        /// gets no name mapping for them from this class.
        /// </summary>
        int consolidatedtype;
        int transferstockposttype;
        /// <summary>
        /// ReservationFor, ReservedOthers and StockReserved are separate from the StockPosition*
        /// group below. Neither group is copied into the other here.
        /// </summary>
        decimal reservationfor;
        decimal reserveothers;
        decimal stockreserved;
        decimal popensoh;
        /// <summary>
        /// combineindentid starts at 0, so an unset value reads the same as id 0.
        /// </summary>
        int combineindentid;
        /// <summary>
        /// totalrequiredquantity and totalrequired are distinct fields; setting
        /// TotalRequiredQuantity to 50 leaves TotalRequired at 0 until it is set too.
        /// </summary>
        decimal totalrequiredquantity;
        decimal totalotherrequired;
        decimal totalrequired;
        /// <summary>
        /// stockdifference and plandifference are decimals that may hold negative values; for
        /// example stock 30 against a requirement of 50 reads whatever the caller set, not -20.
        /// </summary>
        decimal stockdifference;
        decimal totalplanned;
        decimal plandifference;
        /// <summary>
        /// slno is only stored; nothing in this class assigns it or ties it to the inherited paging
        /// members.
        /// </summary>
        int slno;
        /// <summary>
        /// ouid and documentdetailid carry no ID hint on their properties.
        /// </summary>
        int ouid;
        int documentdetailid;

        /// <summary>
        /// This group has its own total, reserved, open and available figures. AvailableQuantity is
        /// not derived from the others in this class.
        /// </summary>
        decimal stockpositiontotalquantity;
        decimal stockpositionreservedquantity;
        decimal stockpositionreservedfor;
        decimal stockpositionreservedothers;
        decimal stockpositionopenquantity;
        decimal stockpositionavailablequantity;

        /// <summary>
        /// The field name is spelled "tollerance" and matches the property TolleranceValueForItem.
        /// Renaming either one changes the public member name that callers bind to.
        /// </summary>
        decimal tollerancevalueforitem;
        /// <summary>
        /// Marked with the ID hint, like the other ID-hinted members of this file.
        /// ConsolidatedType, DocumentId and IndentId carry no attribute.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int CombineIndentId { get { return combineindentid; } set { combineindentid = value; } }
        public int ConsolidatedType { get { return consolidatedtype; } set { consolidatedtype = value; } }
        public int DocumentId
        {
            get { return documentid; }
            set
            {
                documentid = value;

            }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set
            {
                documentnumber = value;

            }
        }

        /// <summary>
        /// DocumentDate keeps the time part and Kind the caller passes.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set
            {
                documentdate = value;

            }
        }

        public int IndentId
        {
            get { return indentid; }
            set
            {
                indentid = value;

            }
        }

        public string WorkOrderNumber
        {
            get { return workordernumber; }
            set
            {
                workordernumber = value;

            }
        }

        public DateTime WorkOrderDate
        {
            get { return workorderdate; }
            set
            {
                workorderdate = value;

            }
        }
        /// <summary>
        /// FirstDeliveryDate reads DateTime.MinValue until set, which sorts before any later date
        /// if rows are ordered on it.
        /// </summary>
        public DateTime FirstDeliveryDate
        {
            get { return firstdeliverydate; }
            set
            {
                firstdeliverydate = value;

            }
        }
 
        /// <summary>
        /// AllocationId, ItemId, SKUId and UOMId carry no ID hint here, though WorkOrderRegisterDTO
        /// hints its AllocationId, ItemId and SKUId.
        /// </summary>
        public int AllocationId
        {
            get { return allocationid; }
            set
            {
                allocationid = value;

            }
        }
        public string AllocationName
        {
            get { return allocationname; }
            set
            {
                allocationname = value;

            }
        }
        /// <summary>
        /// AllocationDescription is a third allocation string beside AllocationName; neither is
        /// filled from AllocationId.
        /// </summary>
        public string AllocationDescription
        {
            get { return allocationdescription; }
            set
            {
                allocationdescription = value;

            }
        }
        public int ItemId
        {
            get { return itemid; }
            set
            {
                itemid = value;

            }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set
            {
                itemcode = value;

            }
        }
        public string ItemName
        {
            get { return itemname; }
            set
            {
                itemname = value;

            }
        }
        public int SKUId
        {
            get { return skuid; }
            set
            {
                skuid = value;

            }
        }
        public string SKUCode
        {
            get { return skucode; }
            set
            {
                skucode = value;

            }
        }
        public string SKUName
        {
            get { return skuname; }
            set
            {
                skuname = value;

            }
        }
        /// <summary>
        /// This is a string, not a bool or an enum. No allowed values are enforced here.
        /// </summary>
        public string ISMakeOrBuy
        {
            get { return ismakeorbuy; }
            set
            {
                ismakeorbuy = value;

            }
        }
        /// <summary>
        /// RequiredQuantity, StockQuantity, IssuedQuantity and PendingQuantity each store one
        /// decimal and start at 0m.
        /// </summary>
        public decimal RequiredQuantity
        {
            get { return requiredquantity; }
            set
            {
                requiredquantity = value;

            }
        }
        public decimal StockQuantity
        {
            get { return stockquantity; }
            set
            {
                stockquantity = value;

            }
        }
        /// <summary>
        /// UOMId, UOMCode and UOMName are set independently; setting the id does not fill the code
        /// or name.
        /// </summary>
        public int UOMId
        {
            get { return uomid; }
            set
            {
                uomid = value;

            }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set
            {
                uomcode = value;

            }
        }
        public string UOMName
        {
            get { return uomname; }
            set
            {
                uomname = value;

            }
        }
        public decimal IssuedQuantity
        {
            get { return issuedquantity; }
            set
            {
                issuedquantity = value;

            }
        }
        /// <summary>
        /// For example, required 100 and issued 70 still leave PendingQuantity at 0 until the
        /// caller sets 30; the setter stores whatever it gets.
        /// </summary>
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set
            {
                pendingquantity = value;

            }
        }
        /// <summary>
        /// TotalPending is a separate figure from PendingQuantity; setting one leaves the other as
        /// it was.
        /// </summary>
        public decimal TotalPending
        {
            get { return totalpending; }
            set
            {
                totalpending = value;

            }
        }
        /// <summary>
        /// The value is stored exactly as set. A negative or zero shortage is not rejected.
        /// </summary>
        public decimal Shortage
        {
            get { return shortage; }
            set
            {
                shortage = value;

            }
        }
        /// <summary>
        /// BINNumber returns the text as set; there is no bin id member.
        /// </summary>
        public string BINNumber
        {
            get { return binnumber; }
            set
            {
                binnumber = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int WorkCenterId
        {
            get { return workcenterid; }
            set
            {
                workcenterid = value;

            }
        }
        public string WorkCenterName
        {
            get { return workcentername; }
            set
            {
                workcentername = value;

            }
        }
        /// <summary>
        /// PlannedQuantity and TotalPlanned are separate decimals; for example PlannedQuantity 40
        /// leaves TotalPlanned at 0 until it is set.
        /// </summary>
        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set
            {
                plannedquantity = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int ProcessId
        {
            get { return processid; }
            set
            {
                processid = value;

            }
        }
        public string ProcessName
        {
            get { return processname; }
            set
            {
                processname = value;

            }
        }
        public string ProcessCode
        {
            get { return processcode; }
            set
            {
                processcode = value;

            }
        }
        /// <summary>
        /// OutputItemId carries the ID hint while ItemId does not, so the two item ids on a row are
        /// hinted differently.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int OutputItemId
        {
            get { return outputitemid; }
            set
            {
                outputitemid = value;

            }
        }
        public string OutputItemCode
        {
            get { return outputitemcode; }
            set
            {
                outputitemcode = value;

            }
        }
        public string OutputItemName
        {
            get { return outputitemname; }
            set
            {
                outputitemname = value;

            }
        }
        /// <summary>
        /// PreviousProduced and AlreadyProduced are independent decimals; neither adds to the other
        /// when set.
        /// </summary>
        public decimal PreviousProduced
        {
            get { return previousproduced; }
            set
            {
                previousproduced = value;

            }
        }
        public int PreviousIndentId
        {
            get { return previousindentid; }
            set
            {
                previousindentid = value;

            }
        }
        public string PreviousIndentNumber
        {
            get { return previousindentnumber; }
            set
            {
                previousindentnumber = value;

            }
        }
        public decimal AlreadyProduced
        {
            get { return alreadyproduced; }
            set
            {
                alreadyproduced = value;

            }
        }
        /// <summary>
        /// PerRequiredQuantity is stored as given; nothing multiplies it by PlannedQuantity to fill
        /// RequiredQuantity.
        /// </summary>
        public decimal PerRequiredQuantity
        {
            get { return perrequiredquantity; }
            set
            {
                perrequiredquantity = value;

            }
        }
        public decimal TotalRequiredQuantity
        {
            get { return totalrequiredquantity; }
            set
            {
                totalrequiredquantity = value;

            }
        }
        public decimal TotalOtherRequired
        {
            get { return totalotherrequired; }
            set
            {
                totalotherrequired = value;

            }
        }
        /// <summary>
        /// TotalRequired, TotalRequiredQuantity and TotalOtherRequired are three stored figures;
        /// for example 30 and 20 in the last two do not make TotalRequired 50.
        /// </summary>
        public decimal TotalRequired
        {
            get { return totalrequired; }
            set
            {
                totalrequired = value;

            }
        }
        public decimal StockDifference
        {
            get { return stockdifference; }
            set
            {
                stockdifference = value;

            }
        }

        public decimal TotalPlanned
        {
            get { return totalplanned; }
            set
            {
                totalplanned = value;

            }
        }
        public decimal PlanDifference
        {
            get { return plandifference; }
            set
            {
                plandifference = value;

            }
        }
        /// <summary>
        /// SlNo accepts any int, including 0 and negatives; duplicates across rows are not detected
        /// here.
        /// </summary>
        public int SlNo
        {
            get { return slno; }
            set
            {
                slno = value;

            }
        }
        /// <summary>
        /// DocumentDetailId starts at 0 and has no ID hint.
        /// </summary>
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set
            {
                documentdetailid = value;

            }
        }
        public int OUId
        {
            get { return ouid; }
            set
            {
                ouid = value;

            }
        }
        /// <summary>
        /// The property casing "Stockpost" differs from the field. Binding goes by the property
        /// name.
        /// </summary>
        public int TransferStockpostType
        {
            get { return transferstockposttype; }
            set
            {
                transferstockposttype = value;

            }
        }
               
        public decimal StockPositionTotalQuantity
        {
            get { return stockpositiontotalquantity; }
            set
            {
                stockpositiontotalquantity = value;

            }
        }
        /// <summary>
        /// StockPositionReservedQuantity sits beside StockPositionReservedFor and
        /// StockPositionReservedOthers; no rule here keeps it equal to their sum, so 10 and 5 can
        /// sit beside a reserved quantity of 0.
        /// </summary>
        public decimal StockPositionReservedQuantity
        {
            get { return stockpositionreservedquantity; }
            set
            {
                stockpositionreservedquantity = value;

            }
        }
        public decimal StockPositionReservedFor
        {
            get { return stockpositionreservedfor; }
            set
            {
                stockpositionreservedfor = value;

            }
        }
        public decimal StockPositionReservedOthers
        {
            get { return stockpositionreservedothers; }
            set
            {
                stockpositionreservedothers = value;

            }
        }
        public decimal StockPositionOpenQuantity
        {
            get { return stockpositionopenquantity; }
            set
            {
                stockpositionopenquantity = value;

            }
        }
        /// <summary>
        /// StockPositionAvailableQuantity accepts a negative value as set.
        /// </summary>
        public decimal StockPositionAvailableQuantity
        {
            get { return stockpositionavailablequantity; }
            set
            {
                stockpositionavailablequantity = value;

            }
        }
        /// <summary>
        /// ReservationFor, ReservedOthers and StockReserved each store one decimal with no check
        /// against StockQuantity.
        /// </summary>
        public decimal ReservationFor
        {
            get { return reservationfor; }
            set
            {
                reservationfor = value;

            }
        }
        /// <summary>
        /// The backing field is named reserveothers, while the property is ReservedOthers.
        /// </summary>
        public decimal ReservedOthers
        {
            get { return reserveothers; }
            set
            {
                reserveothers = value;

            }
        }
        public decimal StockReserved
        {
            get { return stockreserved; }
            set
            {
                stockreserved = value;

            }
        }
        public decimal POpenSOH
        {
            get { return popensoh; }
            set
            {
                popensoh = value;

            }
        }
        /// <summary>
        /// The tolerance is a decimal with no range check; a negative or zero value is stored as
        /// set.
        /// </summary>
        public decimal TolleranceValueForItem
        {
            get { return tollerancevalueforitem; }
            set
            {
                tollerancevalueforitem = value;

            }
        }
        
    }
}
