/*
 * Collects the values for one ECR and ECN report entry in fields behind pass-through properties,
 * with no logic of its own. Type and status are held as text, quantities as decimal, and the WIP
 * stock, actual stock and pending PO lists start empty, while the work-type detail list starts
 * null. Callers may fill the fields in any order before a reader consumes them.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.ECR;

public class ECRECNReportDTO
{
    private int ecrid;
    private DateTime ecrdate;
    private string ecrnumber;
    private string ecrreferencenumber;
    /// <summary>
    /// ECRReferenceDate reads and writes this ecn-named field; there is no other reference-date
    /// field in the class.
    /// </summary>
    private DateTime ecnreferencedate;
    /// <summary>
    /// ECR type and status are strings here, so any text can be stored, unlike the byte fields of
    /// ECRDTO.
    /// </summary>
    private string ecrtype;
    private int itemid;
    private string itemcode;
    private string itemname;
    private int bomversionname;
    private string changedetails;
    private string remarks;
    private string ecrstatus;
    private string reasoncode;
    private string reasonname;
    private string employeecode;
    private string employeename;
    private string departmentcode;
    private string departmentname;
    private string approvedpersoncode;
    private string approvedpersonname;
    private string ecnnumber;
    private DateTime ecndate;
    /// <summary>
    /// Each of these three lists is created empty for every new report object, so callers can add
    /// entries without first assigning a list.
    /// </summary>
    private List<WIPStockDTO> wipstockarray = new List<WIPStockDTO>();
    private List<ActualStockDTO> stockarray = new List<ActualStockDTO>();
    private List<PendingPODTO> pendingpoarray = new List<PendingPODTO>();
    private int employeeid;
    private int approvedemployeeid;
    private string uomcode;
    private string detailitemcode;
    private string detailitemname;
    private string stage;
    /// <summary>
    /// Quantities use decimal, so 0.1 + 0.2 stored here is exactly 0.3, unlike the double
    /// quantities in the impact and stock DTOs.
    /// </summary>
    private decimal quantity;
    private decimal oldfinalquantity;
    private decimal revisedquantity;
    /// <summary>
    /// ChangeType is a bare int; no values are defined or checked here.
    /// </summary>
    private int changetype;
    private int worktypeid;
    private string worktypecode;
    private string worktypename;
    /// <summary>
    /// This field has no initializer, so it is null on a new object. A list must be assigned before
    /// items are added, or the add throws a NullReferenceException.
    /// </summary>
    private List<WorkTypeDetailReportDTO> worktypedetailreportdto;

    public List<WorkTypeDetailReportDTO> WorkTypeDetailReportDTO { get => worktypedetailreportdto; set => worktypedetailreportdto = value; }

    public int WorkTypeId { get => worktypeid; set => worktypeid = value; }

    public string WorkTypeCode { get => worktypecode; set => worktypecode = value; }

    public string WorkTypeName { get => worktypename; set => worktypename = value; }

    public int ChangeType { get => changetype; set => changetype = value; }

    public string DetailItemCode { get => detailitemcode; set => detailitemcode = value; }

    public string DetailItemName { get => detailitemname; set => detailitemname = value; }

    public string Stage { get => stage; set => stage = value; }

    public decimal Quantity { get => quantity; set => quantity = value; }

    public decimal OldFinalQuantity { get => oldfinalquantity; set => oldfinalquantity = value; }

    public decimal RevisedQuantity { get => revisedquantity; set => revisedquantity = value; }

    public string UOMCode { get => uomcode; set => uomcode = value; }

    public int ECRId { get => ecrid; set => ecrid = value; }

    public DateTime ECRDate { get => ecrdate; set => ecrdate = value; }

    public string ECRNumber { get => ecrnumber; set => ecrnumber = value; }

    public string ECRReferenceNumber { get => ecrreferencenumber; set => ecrreferencenumber = value; }

    public DateTime ECRReferenceDate { get => ecnreferencedate; set => ecnreferencedate = value; }

    public string ECRType { get => ecrtype; set => ecrtype = value; }

    public int ItemId { get => itemid; set => itemid = value; }

    public string ItemCode { get => itemcode; set => itemcode = value; }

    public string ItemName { get => itemname; set => itemname = value; }

    public int BomVersionName { get => bomversionname; set => bomversionname = value; }

    public string ChangeDetails { get => changedetails; set => changedetails = value; }

    public string Remarks { get => remarks; set => remarks = value; }

    public string ECRStatus { get => ecrstatus; set => ecrstatus = value; }

    public string ReasonCode { get => reasoncode; set => reasoncode = value; }

    public string ReasonName { get => reasonname; set => reasonname = value; }

    public string EmployeeCode { get => employeecode; set => employeecode = value; }

    public string EmployeeName { get => employeename; set => employeename = value; }

    public string DepartmentCode { get => departmentcode; set => departmentcode = value; }

    public string DepartmentName { get => departmentname; set => departmentname = value; }

    public string ApprovedPersonCode { get => approvedpersoncode; set => approvedpersoncode = value; }

    public string ApprovedPersonName { get => approvedpersonname; set => approvedpersonname = value; }

    public string ECNNumber { get => ecnnumber; set => ecnnumber = value; }

    public DateTime ECNDate { get => ecndate; set => ecndate = value; }

    /// <summary>
    /// These getters return the stored list objects themselves, so entries added through them land
    /// in this report object.
    /// </summary>
    public List<WIPStockDTO> WIPStockArray { get => wipstockarray; set => wipstockarray = value; }

    public List<ActualStockDTO> StockArray { get => stockarray; set => stockarray = value; }

    public List<PendingPODTO> PendingPOArray { get => pendingpoarray; set => pendingpoarray = value; }

    /// <summary>
    /// EmployeeId and ApprovedEmployeeId are plain ints defaulting to 0. Nothing here ties them to
    /// the employee or approved-person code and name fields.
    /// </summary>
    public int EmployeeId { get => employeeid; set => employeeid = value; }
    public int ApprovedEmployeeId { get => approvedemployeeid; set => approvedemployeeid = value; }
}
