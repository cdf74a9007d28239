/*
 * Holds one item brand record as settable properties: code, name, a byte selection flag, remarks,
 * byte asset and item flags, creator and modifier ids, names and times, sort order, status,
 * version and a screen operation mode. Most properties pass values straight through to their
 * fields. ItemBrandRemarks is the exception: it turns null into an empty string, so it never reads
 * as null. Two fields start at non-default values, remarks at empty and the screen operation mode
 * at 1, so a freshly constructed object already carries them.
 */
using System;

namespace TalraVia.DTO.ItemBrand
{
   public class ItemBrandDTO
   {
      #region variables

      private int itembrandid;
      private string itembrandcode;
      private string itembrandname;
      /// <summary>
      /// Flag-like values are stored as bytes, not bools, so any value from 0 to 255 is accepted;
      /// nothing here limits them to 0 and 1.
      /// </summary>
      private byte itembrandisselected;
      /// <summary>
      /// Starts as an empty string rather than null, and the setter of ItemBrandRemarks keeps it
      /// that way for the object's whole life.
      /// </summary>
      private string itembrandremarks = "";
      private byte itembrandisasset;
      private byte itembrandisitem;

      private int itembrandcreatedbyid;
      private DateTime itembrandcreatedon;
      private string itembrandcreatedbyname;

      private int itembrandmodifiedbyid;
      private DateTime itembrandmodifiedon;
      private string itembrandmodifiedbyname;
      /// <summary>
      /// Starts at 1 rather than 0, so a new object reports mode 1 until a caller assigns another
      /// value.
      /// </summary>
      private int itembrandscreenoperationmode = 1;

      private short itembrandsortorder;
      private byte itembrandstatus;
      private short itembrandversion;

      #endregion

      #region Properies

      public int ItemBrandId
      {
         get
         {
            return itembrandid;
         }
         set
         {
            itembrandid = value;
         }
      }
      public string ItemBrandCode
      {
         get
         {
            return itembrandcode;
         }
         set
         {
            itembrandcode = value;
         }
      }
      public string ItemBrandName
      {
         get
         {
            return itembrandname;
         }
         set
         {
            itembrandname = value;
         }
      }
      public byte ItemBrandIsSelected
      {
         get
         {
            return itembrandisselected;
         }
         set
         {
            itembrandisselected = value;
         }
      }
      public string ItemBrandRemarks
      {
         get
         {
            return itembrandremarks;
         }
         set
         {
            // Null is swapped for an empty string, so setting null and then reading gives "". Any
            // other string, including whitespace, is stored as given.
            if (value == null)
            {
               itembrandremarks = "";
            }
            else
            {
               itembrandremarks = value;
            }
         }
      }
      /// <summary>
      /// IsAsset and IsItem are virtual, so a subclass can override how these two flags are read or
      /// stored; the other properties here are not virtual.
      /// </summary>
      public virtual byte ItemBrandIsAsset
      {
         get
         {
            return itembrandisasset;
         }
         set
         {
            itembrandisasset = value;
         }
      }
      public virtual byte ItemBrandIsItem
      {
         get
         {
            return itembrandisitem;
         }
         set
         {
            itembrandisitem = value;
         }
      }
      public int ItemBrandCreatedById
      {
         get
         {
            return itembrandcreatedbyid;
         }
         set
         {
            itembrandcreatedbyid = value;
         }
      }
      public DateTime ItemBrandCreatedOn
      {
         get
         {
            return itembrandcreatedon;
         }
         set
         {
            itembrandcreatedon = value;
         }
      }
      public string ItemBrandCreatedByName
      {
         get
         {
            return itembrandcreatedbyname;
         }
         set
         {
            itembrandcreatedbyname = value;
         }
      }

      public int ItemBrandModifiedById
      {
         get
         {
            return itembrandmodifiedbyid;
         }
         set
         {
            itembrandmodifiedbyid = value;
         }
      }
      public DateTime ItemBrandModifiedOn
      {
         get
         {
            return itembrandmodifiedon;
         }
         set
         {
            itembrandmodifiedon = value;
         }
      }
      public string ItemBrandModifiedByName
      {
         get
         {
            return itembrandmodifiedbyname;
         }
         set
         {
            itembrandmodifiedbyname = value;
         }
      }
      public short ItemBrandSortOrder
      {
         get
         {
            return itembrandsortorder;
         }
         set
         {
            itembrandsortorder = value;
         }
      }
      public byte ItemBrandStatus
      {
         get
         {
            return itembrandstatus;
         }
         set
         {
            itembrandstatus = value;
         }
      }
      public short ItemBrandVersion
      {
         get
         {
            return itembrandversion;
         }
         set
         {
            itembrandversion = value;
         }
      }
      public int ItemBrandScreenOperationMode
      {
         get
         {
            return itembrandscreenoperationmode;
         }
         set
         {
            itembrandscreenoperationmode = value;
         }
      }
      #endregion
   }
}
