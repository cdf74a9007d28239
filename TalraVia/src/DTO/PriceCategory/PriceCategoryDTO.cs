/*
 * Holds price category data as plain fields: a full record with a selection flag and audit
 * information, plus a struct with only id, code and name for pick lists. Properties pass values
 * straight through to their fields with no checks or derived values.
 */
namespace TalraVia.DTO.PriceCategory
{
  /// <summary>
  /// Full price category record. Every field starts at its type default because none has an
  /// initializer.
  /// </summary>
  public class PriceCategoryDTO
  {
    private int pricecategoryid;
    private string pricecategorycode;
    private string pricecategoryname;
    /// <summary>
    /// The selection flag is a byte, not a bool, so it can hold any value from 0 to 255. No code
    /// here limits it to 0 and 1.
    /// </summary>
    private byte pricecategoryisselected;
    private int pricecategorycreatedbyid;
    /// <summary>
    /// The created-on and modified-on dates stay DateTime.MinValue until set, since no initializer
    /// or setter logic stamps them.
    /// </summary>
    private System.DateTime pricecategorycreatedon;
    private string pricecategorycreatedbyname;
    private int pricecategorymodifiedbyid;
    private System.DateTime pricecategorymodifiedon;
    private string pricecategorymodifiedbyname;
    /// <summary>
    /// Sort order, status and version are plain stored numbers. Nothing here changes them or
    /// attaches a meaning to particular values.
    /// </summary>
    private short pricecategorysortorder;
    private byte pricecategorystatus;
    private short pricecategoryversion;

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

    public byte PriceCategoryIsSelected
    {
      get
      {
        return this.pricecategoryisselected;
      }
      set
      {
        this.pricecategoryisselected = value;
      }
    }

    public int PriceCategoryCreatedById
    {
      get
      {
        return this.pricecategorycreatedbyid;
      }
      set
      {
        this.pricecategorycreatedbyid = value;
      }
    }

    public System.DateTime PriceCategoryCreatedOn
    {
      get
      {
        return this.pricecategorycreatedon;
      }
      set
      {
        this.pricecategorycreatedon = value;
      }
    }

    public string PriceCategoryCreatedByName
    {
      get
      {
        return this.pricecategorycreatedbyname;
      }
      set
      {
        this.pricecategorycreatedbyname = value;
      }
    }

    public int PriceCategoryModifiedById
    {
      get
      {
        return this.pricecategorymodifiedbyid;
      }
      set
      {
        this.pricecategorymodifiedbyid = value;
      }
    }

    public System.DateTime PriceCategoryModifiedOn
    {
      get
      {
        return this.pricecategorymodifiedon;
      }
      set
      {
        this.pricecategorymodifiedon = value;
      }
    }

    public string PriceCategoryModifiedByName
    {
      get
      {
        return this.pricecategorymodifiedbyname;
      }
      set
      {
        this.pricecategorymodifiedbyname = value;
      }
    }

    public short PriceCategorySortOrder
    {
      get
      {
        return this.pricecategorysortorder;
      }
      set
      {
        this.pricecategorysortorder = value;
      }
    }

    public byte PriceCategoryStatus
    {
      get
      {
        return this.pricecategorystatus;
      }
      set
      {
        this.pricecategorystatus = value;
      }
    }

    public short PriceCategoryVersion
    {
      get
      {
        return this.pricecategoryversion;
      }
      set
      {
        this.pricecategoryversion = value;
      }
    }
  }

  /// <summary>
  /// Pick-list value type. Assignment copies it, and its default has Id 0 and null Code and Name.
  /// </summary>
  public struct PriceCategoryPicklistDTO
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
