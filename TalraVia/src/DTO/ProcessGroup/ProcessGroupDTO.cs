/*
 * Holds a process group record as plain data: numbering and reference details, links to a business
 * transaction type, an OU, a period, a process and a grouped-by entry, input and output totals,
 * type, priority, audit fields, and a list of detail rows. A struct carries only the id and number
 * for pick lists. Several link ids start at -1 and several dates start at the UTC time of
 * construction, so a fresh object differs from one built with all defaults. No property validates
 * values or derives them from others.
 */
namespace TalraVia.DTO.ProcessGroup
{
  /// <summary>
  /// Full process group record. Its fields are declared in two places: some at the top and others
  /// beside the properties that use them.
  /// </summary>
  public class ProcessGroupDTO
  {
    /// <summary>
    /// These top fields have no initializer. Their numbers start at 0, their strings at null, and
    /// the created-on and modified-on dates at DateTime.MinValue.
    /// </summary>
    private int processgroupid;
    private string processgroupnumber;
    private string processgroupreferencenumber;
    private string processgroupremarks;
    /// <summary>
    /// The totals are doubles, so they are binary floating point. Adding values such as 0.1 and 0.2
    /// gives 0.30000000000000004, not 0.3, and exact comparisons can fail. Nothing here sums the
    /// detail rows into these totals; callers set them directly.
    /// </summary>
    private double processgrouptotalgroupinputquantity;
    private double processgrouptotalgroupoutputquantity;
    private byte processgrouptype;
    private byte processgrouppriority;
    private int processgroupcreatedbyid;
    private System.DateTime processgroupcreatedon;
    private int processgroupmodifiedbyid;
    private System.DateTime processgroupmodifiedon;
    private byte processgroupstatus;
    private short processgroupversion;

    public int ProcessGroupId
    {
      get
      {
        return this.processgroupid;
      }
      set
      {
        this.processgroupid = value;
      }
    }

    /// <summary>
    /// The business transaction type id starts at -1, as do the OU, period, process and grouped-by
    /// ids. An instance never given one of these links reports -1, not 0.
    /// </summary>
    private int biztransactiontypeid = -1;

    public int BizTransactionTypeId
    {
      get
      {
        return this.biztransactiontypeid;
      }
      set
      {
        this.biztransactiontypeid = value;
      }
    }

    private string biztransactiontypecode;

    public string BizTransactionTypeCode
    {
      get
      {
        return this.biztransactiontypecode;
      }
      set
      {
        this.biztransactiontypecode = value;
      }
    }

    private string biztransactiontypename;

    public string BizTransactionTypeName
    {
      get
      {
        return this.biztransactiontypename;
      }
      set
      {
        this.biztransactiontypename = value;
      }
    }

    /// <summary>
    /// Unlike the other link ids, the transaction type class id has no initializer and starts at 0.
    /// </summary>
    private int biztransactiontypebiztransactiontypeclassid;

    public int BizTransactionTypeBIZTransactionTypeClassId
    {
      get
      {
        return this.biztransactiontypebiztransactiontypeclassid;
      }
      set
      {
        this.biztransactiontypebiztransactiontypeclassid = value;
      }
    }

    /// <summary>
    /// Starts at -1 for the same reason as the other link ids. The matching code and name stay null
    /// until set and are not updated when the id changes.
    /// </summary>
    private int ouid = -1;

    public int OUId
    {
      get
      {
        return this.ouid;
      }
      set
      {
        this.ouid = value;
      }
    }

    private string oucode;

    public string OUCode
    {
      get
      {
        return this.oucode;
      }
      set
      {
        this.oucode = value;
      }
    }

    private string ouname;

    public string OUName
    {
      get
      {
        return this.ouname;
      }
      set
      {
        this.ouname = value;
      }
    }

    private int periodid = -1;

    public int PeriodId
    {
      get
      {
        return this.periodid;
      }
      set
      {
        this.periodid = value;
      }
    }

    private string periodcode;

    public string PeriodCode
    {
      get
      {
        return this.periodcode;
      }
      set
      {
        this.periodcode = value;
      }
    }

    private string periodname;

    public string PeriodName
    {
      get
      {
        return this.periodname;
      }
      set
      {
        this.periodname = value;
      }
    }

    /// <summary>
    /// The period dates are read from the clock when the object is constructed, so each instance
    /// gets its own UTC moment with Kind Utc. For example, objects built one second apart hold
    /// different defaults. The from-date and to-date come from separate UtcNow calls, so they can
    /// differ by a tick.
    /// </summary>
    private System.DateTime periodfromdate = System.DateTime.UtcNow;

    public System.DateTime PeriodFromDate
    {
      get
      {
        return this.periodfromdate;
      }
      set
      {
        this.periodfromdate = value;
      }
    }

    private System.DateTime periodtodate = System.DateTime.UtcNow;

    public System.DateTime PeriodToDate
    {
      get
      {
        return this.periodtodate;
      }
      set
      {
        this.periodtodate = value;
      }
    }

    /// <summary>
    /// The property name doubles "ProcessGroup", but it maps to the processgroupnumber field
    /// declared at the top of the class.
    /// </summary>
    public string ProcessGroupProcessGroupNumber
    {
      get
      {
        return this.processgroupnumber;
      }
      set
      {
        this.processgroupnumber = value;
      }
    }

    /// <summary>
    /// Like the period dates, the process group date and the reference date default to UtcNow at
    /// construction. The created-on and modified-on dates, by contrast, start at DateTime.MinValue.
    /// </summary>
    private System.DateTime processgroupdate = System.DateTime.UtcNow;

    public System.DateTime ProcessGroupProcessGroupDate
    {
      get
      {
        return this.processgroupdate;
      }
      set
      {
        this.processgroupdate = value;
      }
    }

    public string ProcessGroupReferenceNumber
    {
      get
      {
        return this.processgroupreferencenumber;
      }
      set
      {
        this.processgroupreferencenumber = value;
      }
    }

    private System.DateTime processgroupreferencedate = System.DateTime.UtcNow;

    public System.DateTime ProcessGroupReferenceDate
    {
      get
      {
        return this.processgroupreferencedate;
      }
      set
      {
        this.processgroupreferencedate = value;
      }
    }

    private int processid = -1;

    public int ProcessId
    {
      get
      {
        return this.processid;
      }
      set
      {
        this.processid = value;
      }
    }

    private string processcode;

    public string ProcessCode
    {
      get
      {
        return this.processcode;
      }
      set
      {
        this.processcode = value;
      }
    }

    private string processname;

    public string ProcessName
    {
      get
      {
        return this.processname;
      }
      set
      {
        this.processname = value;
      }
    }

    /// <summary>
    /// The grouped-by reference is an id that starts at -1, plus code and name strings. Nothing
    /// keeps the three consistent with one another.
    /// </summary>
    private int groupedbyid = -1;

    public int GroupedById
    {
      get
      {
        return this.groupedbyid;
      }
      set
      {
        this.groupedbyid = value;
      }
    }

    private string groupedbycode;

    public string GroupedByCode
    {
      get
      {
        return this.groupedbycode;
      }
      set
      {
        this.groupedbycode = value;
      }
    }

    private string groupedbyname;

    public string GroupedByName
    {
      get
      {
        return this.groupedbyname;
      }
      set
      {
        this.groupedbyname = value;
      }
    }

    /// <summary>
    /// The property name differs from its field: ProcessGroupGroupType reads and writes
    /// processgrouptype, which is a raw byte with no meaning assigned here.
    /// </summary>
    public byte ProcessGroupGroupType
    {
      get
      {
        return this.processgrouptype;
      }
      set
      {
        this.processgrouptype = value;
      }
    }

    public string ProcessGroupRemarks
    {
      get
      {
        return this.processgroupremarks;
      }
      set
      {
        this.processgroupremarks = value;
      }
    }

    public double ProcessGroupTotalGroupInputQuantity
    {
      get
      {
        return this.processgrouptotalgroupinputquantity;
      }
      set
      {
        this.processgrouptotalgroupinputquantity = value;
      }
    }

    public double ProcessGroupTotalGroupOutputQuantity
    {
      get
      {
        return this.processgrouptotalgroupoutputquantity;
      }
      set
      {
        this.processgrouptotalgroupoutputquantity = value;
      }
    }

    /// <summary>
    /// Priority is a byte from 0 to 255. Nothing here orders groups by it or limits its range.
    /// </summary>
    public byte ProcessGroupPriority
    {
      get
      {
        return this.processgrouppriority;
      }
      set
      {
        this.processgrouppriority = value;
      }
    }

    public int ProcessGroupCreatedById
    {
      get
      {
        return this.processgroupcreatedbyid;
      }
      set
      {
        this.processgroupcreatedbyid = value;
      }
    }

    public System.DateTime ProcessGroupCreatedOn
    {
      get
      {
        return this.processgroupcreatedon;
      }
      set
      {
        this.processgroupcreatedon = value;
      }
    }

    public int ProcessGroupModifiedById
    {
      get
      {
        return this.processgroupmodifiedbyid;
      }
      set
      {
        this.processgroupmodifiedbyid = value;
      }
    }

    public System.DateTime ProcessGroupModifiedOn
    {
      get
      {
        return this.processgroupmodifiedon;
      }
      set
      {
        this.processgroupmodifiedon = value;
      }
    }

    public byte ProcessGroupStatus
    {
      get
      {
        return this.processgroupstatus;
      }
      set
      {
        this.processgroupstatus = value;
      }
    }

    /// <summary>
    /// The version is stored as given, and this class never increments it.
    /// </summary>
    public short ProcessGroupVersion
    {
      get
      {
        return this.processgroupversion;
      }
      set
      {
        this.processgroupversion = value;
      }
    }

    /// <summary>
    /// The detail list starts empty, so rows can be added at once. The getter returns the same
    /// stored instance, and the setter accepts any reference, including null.
    /// </summary>
    private System.Collections.Generic.List<ProcessGroupDetailDTO> processgroupdetail = new System.Collections.Generic.List<ProcessGroupDetailDTO>();

    public System.Collections.Generic.List<ProcessGroupDetailDTO> ProcessGroupDetailArray
    {
      get
      {
        return this.processgroupdetail;
      }
      set
      {
        this.processgroupdetail = value;
      }
    }
  }

  /// <summary>
  /// Pick-list struct with only the group id and number. It has no code or name, unlike the other
  /// pick-list types, and its default has id 0 and a null number.
  /// </summary>
  public struct ProcessGroupPicklistDTO
  {
    private int processgrouppicklistid;
    private string processgrouppicklistprocessgroupnumber;

    public int ProcessGroupPicklistId
    {
      get
      {
        return this.processgrouppicklistid;
      }
      set
      {
        this.processgrouppicklistid = value;
      }
    }

    public string ProcessGroupPicklistProcessGroupNumber
    {
      get
      {
        return this.processgrouppicklistprocessgroupnumber;
      }
      set
      {
        this.processgrouppicklistprocessgroupnumber = value;
      }
    }
  }
}
