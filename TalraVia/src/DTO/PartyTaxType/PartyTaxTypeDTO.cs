/*
 * Holds party tax type records as plain data: a header with location type, registration and audit
 * fields, a list of detail rows, and a small value type for pick lists. Each detail row links a
 * business transaction class to a transaction type and a duty transaction type. No property
 * validates or derives anything; each one reads or writes its field directly, so consistency
 * between ids, codes and names is up to the code that fills them.
 */
namespace TalraVia.DTO.PartyTaxType
{
  /// <summary>
  /// One detail line of a party tax type. It repeats the parent's id, code and name, and nothing
  /// ties those copies to the header whose list holds the row.
  /// </summary>
  public class PartyTaxTypeDetailDTO
  {
    private int partytaxtypedetailid;
    private int partytaxtypeid;
    private string partytaxtypecode;
    private string partytaxtypename;
    /// <summary>
    /// The short serial number ranges from -32768 to 32767. Rows are not checked for gaps or
    /// duplicates.
    /// </summary>
    private short partytaxtypedetailslno;
    /// <summary>
    /// The business transaction class, transaction type and duty transaction type are each stored
    /// as id plus code and name. Changing an id leaves the matching code and name as they were.
    /// Every id here starts at 0.
    /// </summary>
    private int biztransactionclassid;
    private string biztransactionclasscode;
    private string biztransactionclassname;
    private int transactiontypeid;
    private string transactiontypecode;
    private string transactiontypename;
    /// <summary>
    /// TransactionTypeType is a raw byte from 0 to 255. The class assigns its values no meaning and
    /// performs no range check.
    /// </summary>
    private byte transactiontypetype;
    /// <summary>
    /// The duty transaction type is a separate reference from the transaction type. Nothing
    /// requires the two to differ or to both be set.
    /// </summary>
    private int dutytransactiontypeid;
    private string dutytransactiontypecode;
    private string dutytransactiontypename;

    public int PartyTaxTypeDetailId
    {
      get
      {
        return this.partytaxtypedetailid;
      }
      set
      {
        this.partytaxtypedetailid = value;
      }
    }

    public int PartyTaxTypeId
    {
      get
      {
        return this.partytaxtypeid;
      }
      set
      {
        this.partytaxtypeid = value;
      }
    }

    public string PartyTaxTypeCode
    {
      get
      {
        return this.partytaxtypecode;
      }
      set
      {
        this.partytaxtypecode = value;
      }
    }

    public string PartyTaxTypeName
    {
      get
      {
        return this.partytaxtypename;
      }
      set
      {
        this.partytaxtypename = value;
      }
    }

    public short PartyTaxTypeDetailSlNo
    {
      get
      {
        return this.partytaxtypedetailslno;
      }
      set
      {
        this.partytaxtypedetailslno = value;
      }
    }

    public int BIZTransactionClassId
    {
      get
      {
        return this.biztransactionclassid;
      }
      set
      {
        this.biztransactionclassid = value;
      }
    }

    public string BIZTransactionClassCode
    {
      get
      {
        return this.biztransactionclasscode;
      }
      set
      {
        this.biztransactionclasscode = value;
      }
    }

    public string BIZTransactionClassName
    {
      get
      {
        return this.biztransactionclassname;
      }
      set
      {
        this.biztransactionclassname = value;
      }
    }

    public int TransactionTypeId
    {
      get
      {
        return this.transactiontypeid;
      }
      set
      {
        this.transactiontypeid = value;
      }
    }

    public string TransactionTypeCode
    {
      get
      {
        return this.transactiontypecode;
      }
      set
      {
        this.transactiontypecode = value;
      }
    }

    public string TransactionTypeName
    {
      get
      {
        return this.transactiontypename;
      }
      set
      {
        this.transactiontypename = value;
      }
    }

    public byte TransactionTypeType
    {
      get
      {
        return this.transactiontypetype;
      }
      set
      {
        this.transactiontypetype = value;
      }
    }

    public int DutyTransactionTypeId
    {
      get
      {
        return this.dutytransactiontypeid;
      }
      set
      {
        this.dutytransactiontypeid = value;
      }
    }

    public string DutyTransactionTypeCode
    {
      get
      {
        return this.dutytransactiontypecode;
      }
      set
      {
        this.dutytransactiontypecode = value;
      }
    }

    public string DutyTransactionTypeName
    {
      get
      {
        return this.dutytransactiontypename;
      }
      set
      {
        this.dutytransactiontypename = value;
      }
    }
  }

  /// <summary>
  /// Header of a party tax type with its detail rows and audit data.
  /// </summary>
  public class PartyTaxTypeDTO
  {
    private int partytaxtypeid;
    private string partytaxtypecode;
    private string partytaxtypename;
    /// <summary>
    /// Location type and registration are raw bytes. Their values carry no meaning inside this
    /// class and are stored exactly as given.
    /// </summary>
    private byte partytaxtypelocationtype;
    private byte partytaxtyperegistration;
    private int partytaxtypecreatedbyid;
    /// <summary>
    /// The audit dates start at DateTime.MinValue until assigned. Unlike the other headers in this
    /// model, this header keeps no created-by or modified-by name strings.
    /// </summary>
    private System.DateTime partytaxtypecreatedon;
    private int partytaxtypemodifiedbyid;
    private System.DateTime partytaxtypemodifiedon;
    /// <summary>
    /// Sort order, status and version are stored unchanged. Nothing here increments the version or
    /// compares it.
    /// </summary>
    private short partytaxtypesortorder;
    private byte partytaxtypestatus;
    private short partytaxtypeversion;

    public int PartyTaxTypeId
    {
      get
      {
        return this.partytaxtypeid;
      }
      set
      {
        this.partytaxtypeid = value;
      }
    }

    public string PartyTaxTypeCode
    {
      get
      {
        return this.partytaxtypecode;
      }
      set
      {
        this.partytaxtypecode = value;
      }
    }

    public string PartyTaxTypeName
    {
      get
      {
        return this.partytaxtypename;
      }
      set
      {
        this.partytaxtypename = value;
      }
    }

    public byte PartyTaxTypeLocationType
    {
      get
      {
        return this.partytaxtypelocationtype;
      }
      set
      {
        this.partytaxtypelocationtype = value;
      }
    }

    public byte PartyTaxTypeRegistration
    {
      get
      {
        return this.partytaxtyperegistration;
      }
      set
      {
        this.partytaxtyperegistration = value;
      }
    }

    /// <summary>
    /// The list starts empty, so detail rows can be added without a null check on a fresh header.
    /// The getter shares the stored instance, and the setter accepts any reference, including null.
    /// </summary>
    private System.Collections.Generic.List<PartyTaxTypeDetailDTO> partytaxtypedetailarray = new System.Collections.Generic.List<PartyTaxTypeDetailDTO>();

    public System.Collections.Generic.List<PartyTaxTypeDetailDTO> PartyTaxTypeDetailArray
    {
      get
      {
        return this.partytaxtypedetailarray;
      }
      set
      {
        this.partytaxtypedetailarray = value;
      }
    }

    public int PartyTaxTypeCreatedById
    {
      get
      {
        return this.partytaxtypecreatedbyid;
      }
      set
      {
        this.partytaxtypecreatedbyid = value;
      }
    }

    public System.DateTime PartyTaxTypeCreatedOn
    {
      get
      {
        return this.partytaxtypecreatedon;
      }
      set
      {
        this.partytaxtypecreatedon = value;
      }
    }

    public int PartyTaxTypeModifiedById
    {
      get
      {
        return this.partytaxtypemodifiedbyid;
      }
      set
      {
        this.partytaxtypemodifiedbyid = value;
      }
    }

    public System.DateTime PartyTaxTypeModifiedOn
    {
      get
      {
        return this.partytaxtypemodifiedon;
      }
      set
      {
        this.partytaxtypemodifiedon = value;
      }
    }

    public short PartyTaxTypeSortOrder
    {
      get
      {
        return this.partytaxtypesortorder;
      }
      set
      {
        this.partytaxtypesortorder = value;
      }
    }

    public byte PartyTaxTypeStatus
    {
      get
      {
        return this.partytaxtypestatus;
      }
      set
      {
        this.partytaxtypestatus = value;
      }
    }

    public short PartyTaxTypeVersion
    {
      get
      {
        return this.partytaxtypeversion;
      }
      set
      {
        this.partytaxtypeversion = value;
      }
    }
  }

  /// <summary>
  /// Pick-list value holding only id, code and name. As a struct it is copied on assignment, and
  /// its default has Id 0 and null strings.
  /// </summary>
  public struct PartyTaxTypePicklistDTO
  {
    private int id;
    private string code;
    private string name;

    public int Id
    {
      get
      {
        return this.id;
      }
      set
      {
        this.id = value;
      }
    }

    public string Code
    {
      get
      {
        return this.code;
      }
      set
      {
        this.code = value;
      }
    }

    public string Name
    {
      get
      {
        return this.name;
      }
      set
      {
        this.name = value;
      }
    }
  }
}
