/*
 * Holds party price category records as plain data: a header type with audit fields and a list of
 * detail rows, a detail row type that links a price category to purchase, sales and transfer price
 * list types plus payment and credit terms, and a small value type for pick lists. No member
 * validates or computes anything. Every property reads and writes its backing field directly, so
 * all rules about ranges, required values and consistency belong to the code that fills and reads
 * these objects.
 */
namespace TalraVia.DTO.PartyPriceCategory
{
  /// <summary>
  /// One detail line of a party price category. It repeats the parent's id, code and name, so a row
  /// carries its header identity on its own. Nothing here keeps those copies equal to the header
  /// whose list holds the row.
  /// </summary>
  public class PartyPriceCategoryDetailDTO
  {
    /// <summary>
    /// Fields without an initializer start at the type default: ints and numbers at 0, strings at
    /// null. A fresh row therefore reports ids of 0 and no codes or names.
    /// </summary>
    private int partypricecategorydetailid;
    private int partypricecategoryid;
    private string partypricecategorycode;
    private string partypricecategoryname;
    /// <summary>
    /// The serial number is a short, so it holds -32768 to 32767. No ordering or uniqueness among
    /// sibling rows is enforced here.
    /// </summary>
    private short partypricecategorydetailslno;
    /// <summary>
    /// Each referenced entity (the price category, the three price list types and the payment term)
    /// is kept as an id plus code and name strings. Setting an id does not refresh its code or
    /// name, so a caller that changes one must set the other two to keep them matching.
    /// </summary>
    private int pricecategoryid;
    private string pricecategorycode;
    private string pricecategoryname;
    /// <summary>
    /// The purchase, sales and transfer price list type ids are independent fields. The class does
    /// not require them to differ from each other or to be set at all.
    /// </summary>
    private int purchasepricelisttypeid;
    private string purchasepricelisttypecode;
    private string purchasepricelisttypename;
    private int salespricelisttypeid;
    private string salespricelisttypecode;
    private string salespricelisttypename;
    private int transferpricelisttypeid;
    private string transferpricelisttypecode;
    private string transferpricelisttypename;
    /// <summary>
    /// Unlike every other id in this row, which starts at 0, the payment term id starts at -1. A
    /// row never given a payment term therefore reports -1, and a check for 0 will not detect the
    /// unset case.
    /// </summary>
    private int paymenttermid = -1;
    private string paymenttermcode;
    private string paymenttermname;
    /// <summary>
    /// Credit limit is a decimal, so amounts keep exact base-10 fractions. Credit days is a short
    /// (at most 32767) and number of bills is a byte (0 to 255). Narrowing a wider value is the
    /// caller's job, and in an unchecked context it wraps: for example, (byte)300 stores 44.
    /// </summary>
    private decimal partypricecategorydetailcreditlimit;
    private short partypricecategorydetailcreditdays;
    private byte partypricecategorydetailnoofbills;

    public int PartyPriceCategoryDetailId
    {
      get
      {
        return this.partypricecategorydetailid;
      }
      set
      {
        this.partypricecategorydetailid = value;
      }
    }

    public int PartyPriceCategoryId
    {
      get
      {
        return this.partypricecategoryid;
      }
      set
      {
        this.partypricecategoryid = value;
      }
    }

    public string PartyPriceCategoryCode
    {
      get
      {
        return this.partypricecategorycode;
      }
      set
      {
        this.partypricecategorycode = value;
      }
    }

    public string PartyPriceCategoryName
    {
      get
      {
        return this.partypricecategoryname;
      }
      set
      {
        this.partypricecategoryname = value;
      }
    }

    public short PartyPriceCategoryDetailSlNo
    {
      get
      {
        return this.partypricecategorydetailslno;
      }
      set
      {
        this.partypricecategorydetailslno = value;
      }
    }

    public int PriceCategoryId
    {
      get
      {
        return this.pricecategoryid;
      }
      set
      {
        this.pricecategoryid = value;
      }
    }

    public string PriceCategoryCode
    {
      get
      {
        return this.pricecategorycode;
      }
      set
      {
        this.pricecategorycode = value;
      }
    }

    public string PriceCategoryName
    {
      get
      {
        return this.pricecategoryname;
      }
      set
      {
        this.pricecategoryname = value;
      }
    }

    public int PurchasePriceListTypeId
    {
      get
      {
        return this.purchasepricelisttypeid;
      }
      set
      {
        this.purchasepricelisttypeid = value;
      }
    }

    public string PurchasePriceListTypeCode
    {
      get
      {
        return this.purchasepricelisttypecode;
      }
      set
      {
        this.purchasepricelisttypecode = value;
      }
    }

    public string PurchasePriceListTypeName
    {
      get
      {
        return this.purchasepricelisttypename;
      }
      set
      {
        this.purchasepricelisttypename = value;
      }
    }

    public int SalesPriceListTypeId
    {
      get
      {
        return this.salespricelisttypeid;
      }
      set
      {
        this.salespricelisttypeid = value;
      }
    }

    public string SalesPriceListTypeCode
    {
      get
      {
        return this.salespricelisttypecode;
      }
      set
      {
        this.salespricelisttypecode = value;
      }
    }

    public string SalesPriceListTypeName
    {
      get
      {
        return this.salespricelisttypename;
      }
      set
      {
        this.salespricelisttypename = value;
      }
    }

    public int TransferPriceListTypeId
    {
      get
      {
        return this.transferpricelisttypeid;
      }
      set
      {
        this.transferpricelisttypeid = value;
      }
    }

    public string TransferPriceListTypeCode
    {
      get
      {
        return this.transferpricelisttypecode;
      }
      set
      {
        this.transferpricelisttypecode = value;
      }
    }

    public string TransferPriceListTypeName
    {
      get
      {
        return this.transferpricelisttypename;
      }
      set
      {
        this.transferpricelisttypename = value;
      }
    }

    public int PaymentTermId
    {
      get
      {
        return this.paymenttermid;
      }
      set
      {
        this.paymenttermid = value;
      }
    }

    public string PaymentTermCode
    {
      get
      {
        return this.paymenttermcode;
      }
      set
      {
        this.paymenttermcode = value;
      }
    }

    public string PaymentTermName
    {
      get
      {
        return this.paymenttermname;
      }
      set
      {
        this.paymenttermname = value;
      }
    }

    public decimal PartyPriceCategoryDetailCreditLimit
    {
      get
      {
        return this.partypricecategorydetailcreditlimit;
      }
      set
      {
        this.partypricecategorydetailcreditlimit = value;
      }
    }

    public short PartyPriceCategoryDetailCreditDays
    {
      get
      {
        return this.partypricecategorydetailcreditdays;
      }
      set
      {
        this.partypricecategorydetailcreditdays = value;
      }
    }

    public byte PartyPriceCategoryDetailNoOfBills
    {
      get
      {
        return this.partypricecategorydetailnoofbills;
      }
      set
      {
        this.partypricecategorydetailnoofbills = value;
      }
    }
  }

  /// <summary>
  /// Header of a party price category. It holds identity, audit and ordering data and owns the list
  /// of detail rows.
  /// </summary>
  public class PartyPriceCategoryDTO
  {
    private int partypricecategoryid;
    private string partypricecategorycode;
    private string partypricecategoryname;
    private int partypricecategorycreatedbyid;
    /// <summary>
    /// The created-on and modified-on dates have no initializer. They stay DateTime.MinValue, with
    /// Kind Unspecified, until a caller assigns them; nothing here stamps them.
    /// </summary>
    private System.DateTime partypricecategorycreatedon;
    private string partypricecategorycreatedbyname;
    private int partypricecategorymodifiedbyid;
    private System.DateTime partypricecategorymodifiedon;
    private string partypricecategorymodifiedbyname;
    /// <summary>
    /// Sort order, status and version are plain numbers. The class gives no value a meaning and
    /// never changes them itself, so any version check must be done by the caller.
    /// </summary>
    private short partypricecategorysortorder;
    private byte partypricecategorystatus;
    private short partypricecategoryversion;

    public int PartyPriceCategoryId
    {
      get
      {
        return this.partypricecategoryid;
      }
      set
      {
        this.partypricecategoryid = value;
      }
    }

    public string PartyPriceCategoryCode
    {
      get
      {
        return this.partypricecategorycode;
      }
      set
      {
        this.partypricecategorycode = value;
      }
    }

    public string PartyPriceCategoryName
    {
      get
      {
        return this.partypricecategoryname;
      }
      set
      {
        this.partypricecategoryname = value;
      }
    }

    /// <summary>
    /// The detail list starts empty rather than null, so a new header can be enumerated or appended
    /// to straight away. The getter returns the same list instance, so adding through it changes
    /// this header's rows. The setter stores whatever reference it is given, including null.
    /// </summary>
    private System.Collections.Generic.List<PartyPriceCategoryDetailDTO> partypricecategorydetailarray = new System.Collections.Generic.List<PartyPriceCategoryDetailDTO>();

    public System.Collections.Generic.List<PartyPriceCategoryDetailDTO> PartyPriceCategoryDetailArray
    {
      get
      {
        return this.partypricecategorydetailarray;
      }
      set
      {
        this.partypricecategorydetailarray = value;
      }
    }

    public int PartyPriceCategoryCreatedById
    {
      get
      {
        return this.partypricecategorycreatedbyid;
      }
      set
      {
        this.partypricecategorycreatedbyid = value;
      }
    }

    public System.DateTime PartyPriceCategoryCreatedOn
    {
      get
      {
        return this.partypricecategorycreatedon;
      }
      set
      {
        this.partypricecategorycreatedon = value;
      }
    }

    public string PartyPriceCategoryCreatedByName
    {
      get
      {
        return this.partypricecategorycreatedbyname;
      }
      set
      {
        this.partypricecategorycreatedbyname = value;
      }
    }

    public int PartyPriceCategoryModifiedById
    {
      get
      {
        return this.partypricecategorymodifiedbyid;
      }
      set
      {
        this.partypricecategorymodifiedbyid = value;
      }
    }

    public System.DateTime PartyPriceCategoryModifiedOn
    {
      get
      {
        return this.partypricecategorymodifiedon;
      }
      set
      {
        this.partypricecategorymodifiedon = value;
      }
    }

    public string PartyPriceCategoryModifiedByName
    {
      get
      {
        return this.partypricecategorymodifiedbyname;
      }
      set
      {
        this.partypricecategorymodifiedbyname = value;
      }
    }

    public byte PartyPriceCategoryStatus
    {
      get
      {
        return this.partypricecategorystatus;
      }
      set
      {
        this.partypricecategorystatus = value;
      }
    }

    public short PartyPriceCategoryVersion
    {
      get
      {
        return this.partypricecategoryversion;
      }
      set
      {
        this.partypricecategoryversion = value;
      }
    }

    public short PartyPriceCategorySortOrder
    {
      get
      {
        return this.partypricecategorysortorder;
      }
      set
      {
        this.partypricecategorysortorder = value;
      }
    }
  }

  /// <summary>
  /// Lightweight id, code and name value for pick lists. Because it is a struct, assignment copies
  /// it, so changing a copy leaves the original unchanged. Its default value has Id 0 and null Code
  /// and Name.
  /// </summary>
  public struct PartyPriceCategoryPicklistDTO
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
