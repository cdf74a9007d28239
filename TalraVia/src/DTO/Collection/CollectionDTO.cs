/*
 * Holds one collection record as plain mutable state. It carries header data (number, dates,
 * reference, three totals and remarks) and the organisation unit, period, transaction type,
 * salesman, trip and route it belongs to, each with its code and name. It also holds the list of
 * CollectionDetailDTO lines and the audit and status values. Every property reads and writes its
 * backing field directly, with no validation, computation or change tracking. Callers must
 * therefore keep related values, such as each id and its code and name, consistent themselves.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Collection
{
    public class CollectionDTO
    {
        #region class fields
        private int collectionid;
        private string collectionnumber;
        /// <summary>
        /// DateTime fields that are never set keep DateTime.MinValue, so here an unset date cannot
        /// be told apart from a date set to that value.
        /// </summary>
        private DateTime collectiondate;
        private string collectionreferencenumber;
        private DateTime collectionreferencedate;
        /// <summary>
        /// The three totals are double, while CollectionDetailReportDTO holds the same totals as
        /// decimal. Copying between the two needs an explicit cast in either direction, and going
        /// from decimal to double can lose digits.
        /// </summary>
        private double collectiontotalcashsalesamount;
        private double collectiontotalcreditcollection;
        private double collectiontotalcollection;
        private string collectionremarks;

        /// <summary>
        /// Starts at -1 instead of the int default 0, so a new object with no organisation unit
        /// assigned reads -1. The same holds for salesmanid and tripid, while periodid, routeid and
        /// the other ids start at 0.
        /// </summary>
        private int ouid = -1;

        private string oucode;
        private string ouname;
        private int periodid;
        private string periodcode;
        private string periodname;

        private DateTime periodfromdate;
        private DateTime periodtodate;
        private int biztransactiontypeid;


        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int salesmanid = -1;

        private string salesmancode;
        private string salesmanname;
        private int tripid = -1;


        private string tripnumber;

        /// <summary>
        /// Created empty with the object, so a fresh instance has zero detail lines instead of a
        /// null list and lines can be added at once.
        /// </summary>
        private List<CollectionDetailDTO> collectiondetailarray = new List<CollectionDetailDTO>();
        private int routeid;

        private string routeroutecode;
        private string routeroutename;

        private int collectioncreatedbyid;
        private string collectioncreatedbyname;

        private DateTime collectioncreatedon;
        private int collectionmodifiedbyid;

        private DateTime collectionmodifiedon;
        private string collectionmodifiedbyname;

        /// <summary>
        /// Status and source type are byte (0 to 255) and version is short; nothing here limits
        /// them beyond those type ranges.
        /// </summary>
        private byte collectionstatus;
        private short collectionversion;
        private byte collectionsourcetype;

        #endregion

        #region class properties
        public int CollectionId { get => collectionid; set => collectionid = value; }

        public string CollectionNumber { get => collectionnumber; set => collectionnumber = value; }

        public DateTime CollectionDate { get => collectiondate; set => collectiondate = value; }

        public string CollectionReferenceNumber { get => collectionreferencenumber; set => collectionreferencenumber = value; }

        public DateTime CollectionReferenceDate { get => collectionreferencedate; set => collectionreferencedate = value; }

        public double CollectionTotalCashSalesAmount { get => collectiontotalcashsalesamount; set => collectiontotalcashsalesamount = value; }

        public double CollectionTotalCreditCollection { get => collectiontotalcreditcollection; set => collectiontotalcreditcollection = value; }

        public double CollectionTotalCollection { get => collectiontotalcollection; set => collectiontotalcollection = value; }

        public string CollectionRemarks { get => collectionremarks; set => collectionremarks = value; }

        public int OUId { get => ouid; set => ouid = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }


        public int PeriodId { get => periodid; set => periodid = value; }
        public string PeriodCode { get => periodcode; set => periodcode = value; }
        public string PeriodName { get => periodname; set => periodname = value; }
        public DateTime PeriodFromDate { get => periodfromdate; set => periodfromdate = value; }
        public DateTime PeriodToDate { get => periodtodate; set => periodtodate = value; }
        public int BizTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public string BizTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }
        public string BizTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
        public int SalesManId { get => salesmanid; set => salesmanid = value; }
        public string SalesManCode { get => salesmancode; set => salesmancode = value; }
        public string SalesManName { get => salesmanname; set => salesmanname = value; }
        public int TripId { get => tripid; set => tripid = value; }
        public string TripNumber { get => tripnumber; set => tripnumber = value; }
        public int RouteId { get => routeid; set => routeid = value; }
        public string RouteRouteCode { get => routeroutecode; set => routeroutecode = value; }
        public string RouteRouteName { get => routeroutename; set => routeroutename = value; }

        /// <summary>
        /// The setter stores whatever list it is given, so a caller can swap in a shared list or
        /// null, replacing the empty list created with the object.
        /// </summary>
        public List<CollectionDetailDTO> CollectionDetailArray { get => collectiondetailarray; set => collectiondetailarray = value; }

        /// <summary>
        /// The created-by and modified-by values are kept as separate id and name pairs; setting
        /// one does not update the other.
        /// </summary>
        public int CollectionCreatedById { get => collectioncreatedbyid; set => collectioncreatedbyid = value; }
        public string CollectionCreatedByName { get => collectioncreatedbyname; set => collectioncreatedbyname = value; }
        public DateTime CollectionCreatedOn { get => collectioncreatedon; set => collectioncreatedon = value; }
        public int CollectionModifiedById { get => collectionmodifiedbyid; set => collectionmodifiedbyid = value; }
        public DateTime CollectionModifiedOn { get => collectionmodifiedon; set => collectionmodifiedon = value; }
        public string CollectionModifiedByName { get => collectionmodifiedbyname; set => collectionmodifiedbyname = value; }
        public byte CollectionStatus { get => collectionstatus; set => collectionstatus = value; }
        public short CollectionVersion { get => collectionversion; set => collectionversion = value; }
        public byte CollectionSourceType { get => collectionsourcetype; set => collectionsourcetype = value; }

        #endregion

    }
}
