/*
 * Holds one item category record: a code category id, the category's own id, code and name,
 * remarks, byte selection, asset and item flags, creator and modifier fields, a screen operation
 * mode, sort order, status and version. The only logic is in the ItemCategoryIsSelected setter. It
 * also writes ItemCategoryIsSelectedName by casting the byte to an enum from another assembly and
 * taking its ToString, so the name is derived state that follows the flag. Every other property
 * passes values straight through to its field.
 */
using System;

namespace TalraVia.DTO.ItemCategory
{
   public class ItemCategoryDTO
   {
      #region variables

      /// <summary>
      /// Starts at -1 instead of the int default 0, so until assigned it reads -1 and not 0.
      /// </summary>
      private int codecategoryid = -1;
      private int itemcategoryid;
      private string itemcategorycode;
      private string itemcategoryname;
      private byte itemcategoryisselected;
      /// <summary>
      /// Starts as empty rather than null. It stays empty until ItemCategoryIsSelected is set or
      /// the name is assigned directly.
      /// </summary>
      private string itemcategoryisselectedname = "";
      private string itemcategoryremarks;
      private byte itemcategoryisitem;
      private byte itemcategoryisasset;

      private int itemcategorycreatedbyid;
      private DateTime itemcategorycreatedon;
      private string itemcategorycreatedbyname;

      private int itemcategorymodifiedbyid;
      private DateTime itemcategorymodifiedon;
      private string itemcategorymodifiedbyname;
      /// <summary>
      /// Starts at 1 rather than 0, so a new object reports mode 1 until changed.
      /// </summary>
      private int itemcategoryscreenoperationmode = 1;

      private short itemcategorysortorder;
      private byte itemcategorystatus;
      private short itemcategoryversion;

      #endregion

      #region Properties

      public int CodeCategoryId
      {
         get
         {
            return codecategoryid;
         }
         set
         {
            codecategoryid = value;
         }
      }
      public int ItemCategoryId
      {
         get
         {
            return itemcategoryid;
         }
         set
         {
            itemcategoryid = value;
         }
      }
      public string ItemCategoryCode
      {
         get
         {
            return itemcategorycode;
         }
         set
         {
            itemcategorycode = value;
         }
      }
      public string ItemCategoryName
      {
         get
         {
            return itemcategoryname;
         }
         set
         {
            itemcategoryname = value;
         }
      }
      public byte ItemCategoryIsSelected
      {
         get
         {
            return itemcategoryisselected;
         }
         set
         {
            // The raw byte is stored first, and the name is then rebuilt from the property just
            // set. For a byte that matches a defined enum member, ToString gives that member's
            // name; for a byte with no member, it gives the number as text. The name is therefore
            // never null after this setter runs.
            itemcategoryisselected = value;
            ItemCategoryIsSelectedName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ItemCategoryIsSelectedNameStatus)ItemCategoryIsSelected).ToString();
         }
      }
      /// <summary>
      /// The name has its own public setter, so it can be assigned out of step with the flag. It
      /// matches the flag only if ItemCategoryIsSelected is set after any direct assignment to the
      /// name.
      /// </summary>
      public string ItemCategoryIsSelectedName
      {
         get
         {
            return itemcategoryisselectedname;
         }
         set
         {
            itemcategoryisselectedname = value;
         }
      }
      /// <summary>
      /// This setter stores null as given, and the field starts as null, so remarks may read null
      /// here.
      /// </summary>
      public string ItemCategoryRemarks
      {
         get
         {
            return itemcategoryremarks;
         }
         set
         {
            itemcategoryremarks = value;
         }
      }
      /// <summary>
      /// IsAsset and IsItem are virtual, so a subclass can override how these two flags are read or
      /// stored.
      /// </summary>
      public virtual byte ItemCategoryIsAsset
      {
         get
         {
            return itemcategoryisasset;
         }
         set
         {
            itemcategoryisasset = value;
         }
      }
      public virtual byte ItemCategoryIsItem
      {
         get
         {
            return itemcategoryisitem;
         }
         set
         {
            itemcategoryisitem = value;
         }
      }
      public int ItemCategoryCreatedById
      {
         get
         {
            return itemcategorycreatedbyid;
         }
         set
         {
            itemcategorycreatedbyid = value;
         }
      }
      public DateTime ItemCategoryCreatedOn
      {
         get
         {
            return itemcategorycreatedon;
         }
         set
         {
            itemcategorycreatedon = value;
         }
      }
      public string ItemCategoryCreatedByName
      {
         get
         {
            return itemcategorycreatedbyname;
         }
         set
         {
            itemcategorycreatedbyname = value;
         }
      }

      public int ItemCategoryModifiedById
      {
         get
         {
            return itemcategorymodifiedbyid;
         }
         set
         {
            itemcategorymodifiedbyid = value;
         }
      }
      public DateTime ItemCategoryModifiedOn
      {
         get
         {
            return itemcategorymodifiedon;
         }
         set
         {
            itemcategorymodifiedon = value;
         }
      }
      public string ItemCategoryModifiedByName
      {
         get
         {
            return itemcategorymodifiedbyname;
         }
         set
         {
            itemcategorymodifiedbyname = value;
         }
      }
      public int ItemCategoryScreenOperationMode
      {
         get
         {
            return itemcategoryscreenoperationmode;
         }
         set
         {
            itemcategoryscreenoperationmode = value;
         }
      }
      public short ItemCategorySortOrder
      {
         get
         {
            return itemcategorysortorder;
         }
         set
         {
            itemcategorysortorder = value;
         }
      }
      public byte ItemCategoryStatus
      {
         get
         {
            return itemcategorystatus;
         }
         set
         {
            itemcategorystatus = value;
         }
      }
      public short ItemCategoryVersion
      {
         get
         {
            return itemcategoryversion;
         }
         set
         {
            itemcategoryversion = value;
         }
      }
      #endregion
   }
}
