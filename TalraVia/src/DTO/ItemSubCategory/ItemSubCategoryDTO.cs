/*
 * Holds one item sub-category record together with its parent category's id, code and name, plus
 * selection, asset and item flags, remarks, creator and modifier fields, sort order, status and
 * version. The ItemSubCategoryIsSelected setter also rewrites ItemSubCategoryIsSelectedName. It
 * casts the byte to the same enum the item category object uses and takes its ToString, so the
 * name tracks the flag whenever the flag is set. Every other property stores exactly what it is
 * given.
 */
using System;


namespace TalraVia.DTO.ItemSubCategory
{
   public class ItemSubCategoryDTO
   {
      #region variables

      /// <summary>
      /// Starts at -1 instead of the int default 0, so until assigned it reads -1.
      /// </summary>
      private int codecategoryid = -1;
      private int itemsubcategoryid;
      private string itemsubcategorycode;
      private string itemsubcategoryname;
      /// <summary>
      /// The parent category is carried as an id, code and name side by side. Changing the id
      /// leaves the code and name as they were.
      /// </summary>
      private int itemsubcategoryitemcategoryid;
      private string itemsubcategoryitemcategorycode;
      private string itemsubcategoryitemcategoryname;
      private byte itemsubcategoryisselected;
      /// <summary>
      /// Unlike the item category object, this name starts as null. It reads null until the flag or
      /// the name itself is assigned.
      /// </summary>
      private string itemsubcategoryisselectedname;
      /// <summary>
      /// Starts as empty, but the setter has no null check, so assigning null makes it read null
      /// afterwards.
      /// </summary>
      private string itemsubcategoryremarks = "";
      private byte itemsubcategoryisasset;
      private byte itemsubcategoryisitem;

      private int itemsubcategorycreatedbyid;
      private DateTime itemsubcategorycreatedon;
      private string itemsubcategorycreatedbyname;

      private int itemsubcategorymodifiedbyid;
      private DateTime itemsubcategorymodifiedon;
      private string itemsubcategorymodifiedbyname;

      /// <summary>
      /// Sort order and version are shorts (-32768..32767) and status is a byte (0..255); none is
      /// range-checked beyond its type.
      /// </summary>
      private short itemsubcategorysortorder;
      private byte itemsubcategorystatus;
      private short itemsubcategoryversion;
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
      public int ItemSubCategoryId
      {
         get
         {
            return itemsubcategoryid;
         }
         set
         {
            itemsubcategoryid = value;
         }
      }
      public string ItemSubCategoryCode
      {
         get
         {
            return itemsubcategorycode;
         }
         set
         {
            itemsubcategorycode = value;
         }
      }
      public string ItemSubCategoryName
      {
         get
         {
            return itemsubcategoryname;
         }
         set
         {
            itemsubcategoryname = value;
         }
      }
      public int ItemSubCategoryItemCategoryId
      {
         get
         {
            return itemsubcategoryitemcategoryid;
         }
         set
         {
            itemsubcategoryitemcategoryid = value;
         }
      }
      public string ItemSubCategoryItemCategoryCode
      {
         get
         {
            return itemsubcategoryitemcategorycode;
         }
         set
         {
            itemsubcategoryitemcategorycode = value;
         }
      }
      public string ItemSubCategoryItemCategoryName
      {
         get
         {
            return itemsubcategoryitemcategoryname;
         }
         set
         {
            itemsubcategoryitemcategoryname = value;
         }
      }
      public byte ItemSubCategoryIsSelected
      {
         get
         {
            return itemsubcategoryisselected;
         }
         set
         {
            // The byte is stored before the name is derived from it. A byte matching a defined
            // enum member yields that member's name; any other byte yields its digits as text, so
            // the name is never null after this setter.
            itemsubcategoryisselected = value;
            ItemSubCategoryIsSelectedName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ItemCategoryIsSelectedNameStatus)ItemSubCategoryIsSelected).ToString();
         }
      }
      /// <summary>
      /// The name can be set directly, out of step with the flag. It matches the flag again only
      /// once ItemSubCategoryIsSelected is set after that.
      /// </summary>
      public string ItemSubCategoryIsSelectedName
      {
         get
         {
            return itemsubcategoryisselectedname;
         }
         set
         {
            itemsubcategoryisselectedname = value;
         }
      }
      public string ItemSubCategoryRemarks
      {
         get
         {
            return itemsubcategoryremarks;
         }
         set
         {
            itemsubcategoryremarks = value;
         }
      }
      /// <summary>
      /// IsAsset and IsItem are virtual, so a subclass can override how these two flags are read or
      /// stored.
      /// </summary>
      public virtual byte ItemSubCategoryIsAsset
      {
         get
         {
            return itemsubcategoryisasset;
         }
         set
         {
            itemsubcategoryisasset = value;
         }
      }
      public virtual byte ItemSubCategoryIsItem
      {
         get
         {
            return itemsubcategoryisitem;
         }
         set
         {
            itemsubcategoryisitem = value;
         }
      }
      public int ItemSubCategoryCreatedById
      {
         get
         {
            return itemsubcategorycreatedbyid;
         }
         set
         {
            itemsubcategorycreatedbyid = value;
         }
      }
      public DateTime ItemSubCategoryCreatedOn
      {
         get
         {
            return itemsubcategorycreatedon;
         }
         set
         {
            itemsubcategorycreatedon = value;
         }
      }
      public string ItemSubCategoryCreatedByName
      {
         get
         {
            return itemsubcategorycreatedbyname;
         }
         set
         {
            itemsubcategorycreatedbyname = value;
         }
      }

      public int ItemSubCategoryModifiedById
      {
         get
         {
            return itemsubcategorymodifiedbyid;
         }
         set
         {
            itemsubcategorymodifiedbyid = value;
         }
      }
      public DateTime ItemSubCategoryModifiedOn
      {
         get
         {
            return itemsubcategorymodifiedon;
         }
         set
         {
            itemsubcategorymodifiedon = value;
         }
      }
      public string ItemSubCategoryModifiedByName
      {
         get
         {
            return itemsubcategorymodifiedbyname;
         }
         set
         {
            itemsubcategorymodifiedbyname = value;
         }
      }
      public short ItemSubCategorySortOrder
      {
         get
         {
            return itemsubcategorysortorder;
         }
         set
         {
            itemsubcategorysortorder = value;
         }
      }
      public byte ItemSubCategoryStatus
      {
         get
         {
            return itemsubcategorystatus;
         }
         set
         {
            itemsubcategorystatus = value;
         }
      }
      public short ItemSubCategoryVersion
      {
         get
         {
            return itemsubcategoryversion;
         }
         set
         {
            itemsubcategoryversion = value;
         }
      }
      #endregion
   }
}
