/*
 * Defines three plain carriers for item group data. ItemGroupDTO holds a full group record: a
 * parent id, code and name, a level count, creator and modifier fields, and a screen operation
 * mode. Its setters for code, name, remarks, parent code and parent name replace null with an
 * empty string, and those fields start empty, so they never read as null. ItemGroupStockDTO holds
 * only id, code and name with pass-through setters. ItemGroupImportDTO pairs map header values
 * with one detail row naming a source field and a destination field. The three classes do not
 * reference one another.
 */
using System;

namespace TalraVia.DTO.ItemGroup
{
   public class ItemGroupDTO
   {
      #region variables

      private int itemgroupid;
      private string itemgroupcode = "";
      private string itemgroupname = "";
      /// <summary>
      /// Levels is a short with no range check, and nothing here computes it from the parent chain;
      /// it holds whatever the caller sets.
      /// </summary>
      private short itemgrouplevels;
      /// <summary>
      /// Selection starts at 1 here, while the byte selection flags in the brand, category and
      /// sub-category objects start at 0. A new group therefore reads flag value 1 until changed.
      /// </summary>
      private byte itemgroupisselected = 1;
      private string itemgroupremarks = "";
      /// <summary>
      /// The parent is referenced by an id plus a copied code and name, with nothing linking the
      /// three. ParentId defaults to 0, while the code and name default to empty.
      /// </summary>
      private int parentid;
      private string parentcode = "";
      private string parentname = "";
      private byte itemgroupstatus;
      private short itemgroupsortorder;
      private short itemgroupversion;

      private int itemgroupcreatedbyid;
      private DateTime itemgroupcreatedon;
      /// <summary>
      /// The created-by and modified-by names have no null guard, unlike the code and name fields
      /// above, so they start as null and can be set to null.
      /// </summary>
      private string itemgroupcreatedbyname;

      private int itemgroupmodifiedbyid;
      private DateTime itemgroupmodifiedon;
      private string itemgroupmodifiedbyname;
      /// <summary>
      /// Starts at 1 rather than 0, so a new group reports mode 1 until a caller changes it.
      /// </summary>
      private int itemgroupscreenoperationmode = 1;

      #endregion

      #region Properties

      public int ItemGroupId
      {
         get
         {
            return itemgroupid;
         }
         set
         {
            itemgroupid = value;
         }
      }
      public string ItemGroupCode
      {
         get
         {
            return itemgroupcode;
         }
         set
         {
            // Assigning null stores "" and any other value is stored unchanged. The name, remarks,
            // parent code and parent name setters below follow the same rule.
            if (value == null)
            {
               itemgroupcode = "";
            }
            else
            {
               itemgroupcode = value;
            }
         }
      }
      public string ItemGroupName
      {
         get
         {
            return itemgroupname;
         }
         set
         {
            if (value == null)
            {
               itemgroupname = "";
            }
            else
            {
               itemgroupname = value;
            }
         }
      }
      public short ItemGroupLevels
      {
         get
         {
            return itemgrouplevels;
         }
         set
         {
            itemgrouplevels = value;
         }
      }
      public byte ItemGroupIsSelected
      {
         get
         {
            return itemgroupisselected;
         }
         set
         {
            itemgroupisselected = value;
         }
      }
      public string ItemGroupRemarks
      {
         get
         {
            return itemgroupremarks;
         }
         set
         {
            if (value == null)
            {
               itemgroupremarks = "";
            }
            else
            {
               itemgroupremarks = value;
            }
         }
      }
      public int ParentId
      {
         get
         {
            return parentid;
         }
         set
         {
            parentid = value;
         }
      }
      public string ParentCode
      {
         get
         {
            return parentcode;
         }
         set
         {
            if (value == null)
            {
               parentcode = "";
            }
            else
            {
               parentcode = value;
            }
         }
      }
      public string ParentName
      {
         get
         {
            return parentname;
         }
         set
         {
            if (value == null)
            {
               parentname = "";
            }
            else
            {
               parentname = value;
            }
         }
      }
      public byte ItemGroupStatus
      {
         get
         {
            return itemgroupstatus;
         }
         set
         {
            itemgroupstatus = value;
         }
      }
      public short ItemGroupSortOrder
      {
         get
         {
            return itemgroupsortorder;
         }
         set
         {
            itemgroupsortorder = value;
         }
      }
      public short ItemGroupVersion
      {
         get
         {
            return itemgroupversion;
         }
         set
         {
            itemgroupversion = value;
         }
      }

      public int ItemGroupCreatedById
      {
         get
         {
            return itemgroupcreatedbyid;
         }
         set
         {
            itemgroupcreatedbyid = value;
         }
      }
      public DateTime ItemGroupCreatedOn
      {
         get
         {
            return itemgroupcreatedon;
         }
         set
         {
            itemgroupcreatedon = value;
         }
      }
      public string ItemGroupCreatedByName
      {
         get
         {
            return itemgroupcreatedbyname;
         }
         set
         {
            itemgroupcreatedbyname = value;
         }
      }

      public int ItemGroupModifiedById
      {
         get
         {
            return itemgroupmodifiedbyid;
         }
         set
         {
            itemgroupmodifiedbyid = value;
         }
      }
      public DateTime ItemGroupModifiedOn
      {
         get
         {
            return itemgroupmodifiedon;
         }
         set
         {
            itemgroupmodifiedon = value;
         }
      }
      public string ItemGroupModifiedByName
      {
         get
         {
            return itemgroupmodifiedbyname;
         }
         set
         {
            itemgroupmodifiedbyname = value;
         }
      }

      public int ItemGroupScreenOperationMode
      {
         get
         {
            return itemgroupscreenoperationmode;
         }
         set
         {
            itemgroupscreenoperationmode = value;
         }
      }
      #endregion
   }
   /// <summary>
   /// A reduced group shape with just id, code and name. Its strings start as null and accept null,
   /// since no setter here guards against it.
   /// </summary>
   public class ItemGroupStockDTO
   {
      #region variables
      private int itemgroupid;
      private string itemgroupcode;
      private string itemgroupname;
      #endregion

      #region Properties
      public int ItemGroupId
      {
         get
         {
            return itemgroupid;
         }
         set
         {
            itemgroupid = value;
         }
      }
      public string ItemGroupCode
      {
         get
         {
            return itemgroupcode;
         }
         set
         {
            itemgroupcode = value;
         }
      }
      public string ItemGroupName
      {
         get
         {
            return itemgroupname;
         }
         set
         {
            itemgroupname = value;
         }
      }
      #endregion
   }
   /// <summary>
   /// One object stands for a single mapping row. The map's id, code and name repeat on each row,
   /// while the detail id pairs a source field name with a destination field name. All fields start
   /// at 0 or null and have no checks.
   /// </summary>
   public class ItemGroupImportDTO
   {
      private int icemapid;
      private string icemapcode;
      private string icemapname;
      private int icemapdetailid;
      private string destinationfieldname;
      private string sourcefieldname;

      public int IceMapId
      {
         get
         {
            return icemapid;
         }
         set
         {
            icemapid = value;
         }
      }
      public string IceMapCode
      {
         get
         {
            return icemapcode;
         }
         set
         {
            icemapcode = value;
         }
      }
      public string IceMapName
      {
         get
         {
            return icemapname;
         }
         set
         {
            icemapname = value;
         }
      }
      public int IceMapDetailId
      {
         get
         {
            return icemapdetailid;
         }
         set
         {
            icemapdetailid = value;
         }
      }
      public string DestinationFieldName
      {
         get
         {
            return destinationfieldname;
         }
         set
         {
            destinationfieldname = value;
         }
      }
      public string SourceFieldName
      {
         get
         {
            return sourcefieldname;
         }
         set
         {
            sourcefieldname = value;
         }
      }
   }
}
