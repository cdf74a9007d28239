/*
 * Holds one ECR record as plain mutable state. Each private field is read and written through a
 * property of the same type, with no checks, so callers can store any value, including null
 * strings. Besides the header values it carries four child lists (details, items, impacts, stock),
 * and every new instance starts each list empty. Nothing here is computed, and no call order is
 * required: the object only carries data from whatever fills it to whatever reads it.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.ECR;

public class ECRDTO
{
    #region Field Declaration
    /// <summary>
    /// Backing fields without an initializer start at their type defaults: 0 for int, byte and
    /// short, null for string, and DateTime.MinValue for DateTime. An unset date therefore reads as
    /// 0001-01-01 rather than as missing.
    /// </summary>
    private int ecrid;
    private int ecrbiztransactiontypeid;
    private string ecrbiztransactiontypecode;
    private string ecrbiztransactiontypename;
    private string ecrecrnumber;
    private DateTime ecrecrdate;
    private string ecrecrreferencenumber;
    private DateTime ecrecrreferencedate;
    private byte ecrecrtype;
    private int departmentid;
    private string departmentcode;
    private string departmentname;
    private int requestedbyid;
    private string requestedbycode;
    private string requestedbyname;
    private int approvedbyid;
    private string approvedbycode;
    private string approvedbyname;
    private int itemid;
    private string itemcode;
    private string itemname;
    /// <summary>
    /// Unlike most ids here, this starts at -1 rather than 0, so a freshly built object reports
    /// ToItemId as -1 until it is set.
    /// </summary>
    private int toitemid = -1;
    private string toitemcode;
    private string toitemname;
    private byte ecrlevel;
    /// <summary>
    /// This field is separate from toitemcode, and nothing here copies between them, so
    /// ECRToItemCode and ToItemCode can hold different codes.
    /// </summary>
    private string ecrtoitemcode;
    private int bomid;
    private string bomversionname;
    private int productionitemid;
    private string productionitemcode;
    private string productionitemname;
    private string ecrchangedetails;
    private int reasonid;
    private string reasoncode;
    private string reasonname;
    private string ecrremarks;
    private string ecrdiscussion;
    /// <summary>
    /// ecrecrstatus and ecrstatus further down are two independent byte fields, exposed as
    /// ECRECRStatus and ECRStatus, and neither is derived from the other.
    /// </summary>
    private byte ecrecrstatus;
    private int ecnbiztransactiontypeid;
    private string ecnbiztransactiontypecode;
    private string ecnbiztransactiontypename;
    private string ecrecnnumber;
    private DateTime ecrecndate;
    /// <summary>
    /// The explicit 0 equals the int default, so IsECR reads 0 on a new object. It is an int rather
    /// than a bool, so any integer can be stored.
    /// </summary>
    private int isecr = 0;
    private int ouid;
    private string oucode;
    private string ouname;
    private int periodid;
    private string periodcode;
    private string periodname;
    /// <summary>
    /// Like ToItemId, WorkTypeId begins at -1 on each new instance.
    /// </summary>
    private int worktypeid = -1;
    private string worktypecode;
    private string worktypename;
    private DateTime ecreffectivefromdate;
    private int ecrbiztransactiontypebiztransactiontypeclassid;
    private byte ecrstatus;
    /// <summary>
    /// Stored as a short, so ECRVersion can hold only values from -32768 to 32767.
    /// </summary>
    private short ecrversion;
    private int ecrcreatedbyid;
    private DateTime ecrcreatedon;
    private int ecrmodifiedbyid;
    private DateTime ecrmodifiedon;
    #endregion

    #region Properties

    /// <summary>
    /// Every property here simply reads or writes its backing field; no setter validates, trims or
    /// signals a change.
    /// </summary>
    public int ECRId { get => ecrid; set => ecrid = value; }

    public int ECRBIZTransactionTypeId { get => ecrbiztransactiontypeid; set => ecrbiztransactiontypeid = value; }

    public string ECRBIZTransactionTypeCode { get => ecrbiztransactiontypecode; set => ecrbiztransactiontypecode = value; }

    public string ECRBIZTransactionTypeName { get => ecrbiztransactiontypename; set => ecrbiztransactiontypename = value; }

    public string ECRECRNumber { get => ecrecrnumber; set => ecrecrnumber = value; }

    public DateTime ECRECRDate { get => ecrecrdate; set => ecrecrdate = value; }

    public string ECRECRReferenceNumber { get => ecrecrreferencenumber; set => ecrecrreferencenumber = value; }

    public DateTime ECRECRReferenceDate { get => ecrecrreferencedate; set => ecrecrreferencedate = value; }

    public byte ECRECRType { get => ecrecrtype; set => ecrecrtype = value; }

    public int DepartmentId { get => departmentid; set => departmentid = value; }

    public string DepartmentCode { get => departmentcode; set => departmentcode = value; }

    public string DepartmentName { get => departmentname; set => departmentname = value; }

    public int RequestedById { get => requestedbyid; set => requestedbyid = value; }

    public string RequestedByCode { get => requestedbycode; set => requestedbycode = value; }

    public string RequestedByName { get => requestedbyname; set => requestedbyname = value; }

    public int ApprovedById { get => approvedbyid; set => approvedbyid = value; }

    public string ApprovedByCode { get => approvedbycode; set => approvedbycode = value; }

    public string ApprovedByName { get => approvedbyname; set => approvedbyname = value; }

    public int ItemId { get => itemid; set => itemid = value; }

    public string ItemCode { get => itemcode; set => itemcode = value; }

    public string ItemName { get => itemname; set => itemname = value; }

    public int ToItemId { get => toitemid; set => toitemid = value; }

    public string ToItemCode { get => toitemcode; set => toitemcode = value; }

    public string ToItemName { get => toitemname; set => toitemname = value; }

    public string ECRToItemCode { get => ecrtoitemcode; set => ecrtoitemcode = value; }

    public byte ECRLevel { get => ecrlevel; set => ecrlevel = value; }

    public int BOMId { get => bomid; set => bomid = value; }

    public string BOMVersionName { get => bomversionname; set => bomversionname = value; }

    public int ProductionItemId { get => productionitemid; set => productionitemid = value; }

    public string ProductionItemCode { get => productionitemcode; set => productionitemcode = value; }

    public string ProductionItemName { get => productionitemname; set => productionitemname = value; }

    public string ECRChangeDetails { get => ecrchangedetails; set => ecrchangedetails = value; }

    public int ReasonId { get => reasonid; set => reasonid = value; }

    public string ReasonCode { get => reasoncode; set => reasoncode = value; }

    public string ReasonName { get => reasonname; set => reasonname = value; }

    public string ECRRemarks { get => ecrremarks; set => ecrremarks = value; }

    public string ECRDiscussion { get => ecrdiscussion; set => ecrdiscussion = value; }

    public byte ECRECRStatus { get => ecrecrstatus; set => ecrecrstatus = value; }

    public int ECNBIZTransactionTypeId { get => ecnbiztransactiontypeid; set => ecnbiztransactiontypeid = value; }

    public string ECNBIZTransactionTypeCode { get => ecnbiztransactiontypecode; set => ecnbiztransactiontypecode = value; }

    public string ECNBIZTransactionTypeName { get => ecnbiztransactiontypename; set => ecnbiztransactiontypename = value; }

    public string ECRECNNumber { get => ecrecnnumber; set => ecrecnnumber = value; }

    public DateTime ECRECNDate { get => ecrecndate; set => ecrecndate = value; }

    public int IsECR { get => isecr; set => isecr = value; }

    public int OUId { get => ouid; set => ouid = value; }

    public string OUCode { get => oucode; set => oucode = value; }

    public string OUName { get => ouname; set => ouname = value; }

    public int PeriodId { get => periodid; set => periodid = value; }

    public string PeriodCode { get => periodcode; set => periodcode = value; }

    public string PeriodName { get => periodname; set => periodname = value; }

    public int WorkTypeId { get => worktypeid; set => worktypeid = value; }

    public string WorkTypeCode { get => worktypecode; set => worktypecode = value; }

    public string WorkTypeName { get => worktypename; set => worktypename = value; }

    public byte ECRStatus { get => ecrstatus; set => ecrstatus = value; }

    public short ECRVersion { get => ecrversion; set => ecrversion = value; }

    /// <summary>
    /// The created and modified ids and dates are plain values that the caller sets; nothing in the
    /// class fills them in.
    /// </summary>
    public int ECRCreatedById { get => ecrcreatedbyid; set => ecrcreatedbyid = value; }

    public DateTime ECRCreatedOn { get => ecrcreatedon; set => ecrcreatedon = value; }

    public int ECRModifiedById { get => ecrmodifiedbyid; set => ecrmodifiedbyid = value; }

    public DateTime ECRModifiedOn { get => ecrmodifiedon; set => ecrmodifiedon = value; }
    /// <summary>
    /// The four list properties return the list objects themselves, so adding to ECRDetailArray
    /// changes this record's own list. Assigning through a setter replaces the list, and assigning
    /// null makes the getter return null.
    /// </summary>
    public List<ECRDetailDTO> ECRDetailArray { get => ecrdetailarray; set => ecrdetailarray = value; }
    public List<ECRItemDTO> ECRItemArray { get => ecritemarray; set => ecritemarray = value; }
    public List<ECRImpactDTO> ECRImpactArray { get => ecrimpactarray; set => ecrimpactarray = value; }
    public List<ECRStockDTO> ECRStockArray { get => ecrstockarray; set => ecrstockarray = value; }

    public DateTime ECREffectiveFromDate { get => ecreffectivefromdate; set => ecreffectivefromdate = value; }
    public int ECRBIZTransactionTypeBIZTransactionTypeClassId { get => ecrbiztransactiontypebiztransactiontypeclassid; set => ecrbiztransactiontypebiztransactiontypeclassid = value; }

    /// <summary>
    /// C# allows these list fields to be declared after the properties that use them. Their
    /// initializers still run when each object is created, before any constructor body, so each
    /// instance gets its own empty lists.
    /// </summary>
    private List<ECRDetailDTO> ecrdetailarray = new List<ECRDetailDTO>();
    private List<ECRItemDTO> ecritemarray = new List<ECRItemDTO>();
    private List<ECRImpactDTO> ecrimpactarray = new List<ECRImpactDTO>();
    private List<ECRStockDTO> ecrstockarray = new List<ECRStockDTO>();
    #endregion
}
