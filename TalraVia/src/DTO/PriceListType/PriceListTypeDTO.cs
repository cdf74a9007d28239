/*
 * Holds price list type data as plain fields: a full record with purchase, sales and transfer
 * flags, a charge, a currency, a source type, a transfer cost type and audit fields, plus a struct
 * for pick lists. No member computes or validates anything; each property reads or writes one
 * field, so any rule between the flags or the references lives in the calling code.
 */
namespace TalraVia.DTO.PriceListType
{
  /// <summary>
  /// Full price list type record. Apart from the transfer cost type, which is explicitly set to 0,
  /// every field starts at its type default.
  /// </summary>
  public class PriceListTypeDTO
  {
    private int pricelisttypeid;
    private string pricelisttypecode;
    private string pricelisttypename;
    /// <summary>
    /// The charge is kept as an id and a name only, with no code string. Setting ChargeId does not
    /// update ChargeName.
    /// </summary>
    private int chargeid;
    private string chargename;
    private string pricelisttyperemarks;
    /// <summary>
    /// The purchase, sales and transfer markers are three independent bytes, so all, none or any
    /// mix can be nonzero at once. Nothing here keeps them exclusive or limits them to 0 and 1.
    /// </summary>
    private byte pricelisttypeispurchase;
    private byte pricelisttypeissales;
    private byte pricelisttypeistransfer;
    /// <summary>
    /// The currency is an id plus code and name, starting at 0 and null. Changing the id leaves the
    /// code and name unchanged.
    /// </summary>
    private int currencyid;
    private string currencycode;
    private string currencyname;
    private int pricelisttypecreatedbyid;
    private string pricelisttypecreatedbyname;
    /// <summary>
    /// Audit dates stay DateTime.MinValue until assigned. The matching by-name strings are also
    /// only what the caller sets.
    /// </summary>
    private System.DateTime pricelisttypecreatedon;
    private int pricelisttypemodifiedbyid;
    private string pricelisttypemodifiedbyname;
    private System.DateTime pricelisttypemodifiedon;
    /// <summary>
    /// Sort order, status and version are stored unchanged. The class never increments the version
    /// itself.
    /// </summary>
    private short pricelisttypesortorder;
    private byte pricelisttypestatus;
    private short pricelisttypeversion;
    /// <summary>
    /// The source type is a raw byte with no meaning assigned in this class.
    /// </summary>
    private byte pricelisttypesourcetype;

    public int PriceListTypeId
    {
      get
      {
        return this.pricelisttypeid;
      }
      set
      {
        this.pricelisttypeid = value;
      }
    }

    public string PriceListTypeCode
    {
      get
      {
        return this.pricelisttypecode;
      }
      set
      {
        this.pricelisttypecode = value;
      }
    }

    public string PriceListTypeName
    {
      get
      {
        return this.pricelisttypename;
      }
      set
      {
        this.pricelisttypename = value;
      }
    }

    public int ChargeId
    {
      get
      {
        return this.chargeid;
      }
      set
      {
        this.chargeid = value;
      }
    }

    public string ChargeName
    {
      get
      {
        return this.chargename;
      }
      set
      {
        this.chargename = value;
      }
    }

    public string PriceListTypeRemarks
    {
      get
      {
        return this.pricelisttyperemarks;
      }
      set
      {
        this.pricelisttyperemarks = value;
      }
    }

    public byte PriceListTypeIsPurchase
    {
      get
      {
        return this.pricelisttypeispurchase;
      }
      set
      {
        this.pricelisttypeispurchase = value;
      }
    }

    public byte PriceListTypeIsSales
    {
      get
      {
        return this.pricelisttypeissales;
      }
      set
      {
        this.pricelisttypeissales = value;
      }
    }

    public byte PriceListTypeIsTransfer
    {
      get
      {
        return this.pricelisttypeistransfer;
      }
      set
      {
        this.pricelisttypeistransfer = value;
      }
    }

    public int CurrencyId
    {
      get
      {
        return this.currencyid;
      }
      set
      {
        this.currencyid = value;
      }
    }

    public string CurrencyCode
    {
      get
      {
        return this.currencycode;
      }
      set
      {
        this.currencycode = value;
      }
    }

    public string CurrencyName
    {
      get
      {
        return this.currencyname;
      }
      set
      {
        this.currencyname = value;
      }
    }

    public int PriceListTypeCreatedById
    {
      get
      {
        return this.pricelisttypecreatedbyid;
      }
      set
      {
        this.pricelisttypecreatedbyid = value;
      }
    }

    public string PriceListTypeCreatedByName
    {
      get
      {
        return this.pricelisttypecreatedbyname;
      }
      set
      {
        this.pricelisttypecreatedbyname = value;
      }
    }

    public System.DateTime PriceListTypeCreatedOn
    {
      get
      {
        return this.pricelisttypecreatedon;
      }
      set
      {
        this.pricelisttypecreatedon = value;
      }
    }

    public int PriceListTypeModifiedById
    {
      get
      {
        return this.pricelisttypemodifiedbyid;
      }
      set
      {
        this.pricelisttypemodifiedbyid = value;
      }
    }

    public string PriceListTypeModifiedByName
    {
      get
      {
        return this.pricelisttypemodifiedbyname;
      }
      set
      {
        this.pricelisttypemodifiedbyname = value;
      }
    }

    public System.DateTime PriceListTypeModifiedOn
    {
      get
      {
        return this.pricelisttypemodifiedon;
      }
      set
      {
        this.pricelisttypemodifiedon = value;
      }
    }

    public short PriceListTypeSortOrder
    {
      get
      {
        return this.pricelisttypesortorder;
      }
      set
      {
        this.pricelisttypesortorder = value;
      }
    }

    public byte PriceListTypeStatus
    {
      get
      {
        return this.pricelisttypestatus;
      }
      set
      {
        this.pricelisttypestatus = value;
      }
    }

    public short PriceListTypeVersion
    {
      get
      {
        return this.pricelisttypeversion;
      }
      set
      {
        this.pricelisttypeversion = value;
      }
    }

    public byte PriceListTypeSourceType
    {
      get
      {
        return this.pricelisttypesourcetype;
      }
      set
      {
        this.pricelisttypesourcetype = value;
      }
    }

    /// <summary>
    /// The explicit 0 is the same as the byte default, so a fresh record reports 0 here just as it
    /// would without the initializer.
    /// </summary>
    private byte pricelisttypetransfercosttype = 0;

    public byte PriceListTypeTransferCostType
    {
      get
      {
        return this.pricelisttypetransfercosttype;
      }
      set
      {
        this.pricelisttypetransfercosttype = value;
      }
    }
  }

  /// <summary>
  /// Pick-list struct holding id, code and name. It is copied on assignment, and its default has Id
  /// 0 and null strings.
  /// </summary>
  public struct PriceListTypePicklistDTO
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
