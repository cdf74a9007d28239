/*
 * Carries one inspection area record between layers as a plain bag of values: its key, a work
 * center id with that center's code and name kept beside it, type and area text, remarks, creator
 * and modifier stamps, sort order, status and version. Every property is a get/set pair over a
 * private field, with no checks or conversions. Whatever a caller assigns is read back unchanged,
 * null strings included. Nothing here loads or saves data; other code fills the object and reads
 * it.
 */
using System;

namespace TalraVia.DTO.InspectionArea
{
   public class InspectionAreaDTO
   {
      #region variable
      /// <summary>
      /// Value-type fields start at their defaults: the ints, shorts and byte at 0 and both
      /// DateTime fields at DateTime.MinValue. An object that was never filled therefore reads as
      /// id 0 and a minimum date rather than throwing.
      /// </summary>
      private int inspectionareaid;
      private int workcenterid;
      /// <summary>
      /// The work center code and name sit beside WorkCenterId with nothing tying them together.
      /// Changing the id does not refresh them, so a caller that changes the id sets the code and
      /// name itself.
      /// </summary>
      private string workcentercode;
      private string workcentername;
      private string inspectionareatype;
      private string inspectionareaarea;
      private string inspectionarearemarks;
      /// <summary>
      /// Creator and modifier are each held twice, as an id and as a display name in separate
      /// fields; the object never derives one from the other.
      /// </summary>
      private int inspectionareacreatedbyid;
      private DateTime inspectionareacreatedon;
      private int inspectionareamodifiedbyid;
      private DateTime inspectionareamodifiedon;
      private string inspectionareacreatedbyname;
      private string inspectionareamodifiedbyname;
      /// <summary>
      /// Sort order and version are shorts, limited to -32768..32767, and status is a byte, 0..255.
      /// Assigning a larger int needs an explicit cast, which wraps in an unchecked context, e.g.
      /// (short)40000 gives -25536.
      /// </summary>
      private short inspectionareasortorder;
      private byte inspectionareastatus;
      private short inspectionareaversion;
      #endregion

      #region Properties
      public int InspectionAreaId
      {
         get
         {
            return inspectionareaid;
         }
         set
         {
            inspectionareaid = value;
         }
      }

      public int WorkCenterId
      {
         get
         {
            return workcenterid;
         }
         set
         {
            workcenterid = value;
         }
      }
      public string WorkCenterCode
      {
         get
         {
            return workcentercode;
         }
         set
         {
            workcentercode = value;
         }
      }
      public string WorkCenterName
      {
         get
         {
            return workcentername;
         }
         set
         {
            workcentername = value;
         }
      }
      public string InspectionAreaType
      {
         get
         {
            return inspectionareatype;
         }
         set
         {
            inspectionareatype = value;
         }
      }
      public string InspectionAreaArea
      {
         get
         {
            return inspectionareaarea;
         }
         set
         {
            inspectionareaarea = value;
         }
      }
      public string InspectionAreaRemarks
      {
         get
         {
            return inspectionarearemarks;
         }
         set
         {
            inspectionarearemarks = value;
         }
      }
      public int InspectionAreaCreatedById
      {
         get
         {
            return inspectionareacreatedbyid;
         }
         set
         {
            inspectionareacreatedbyid = value;
         }
      }
      public DateTime InspectionAreaCreatedOn
      {
         get
         {
            return inspectionareacreatedon;
         }
         set
         {
            inspectionareacreatedon = value;
         }
      }
      public int InspectionAreaModifiedById
      {
         get
         {
            return inspectionareamodifiedbyid;
         }
         set
         {
            inspectionareamodifiedbyid = value;
         }
      }
      public DateTime InspectionAreaModifiedOn
      {
         get
         {
            return inspectionareamodifiedon;
         }
         set
         {
            inspectionareamodifiedon = value;
         }
      }
      public string InspectionAreaCreatedByName
      {
         get
         {
            return inspectionareacreatedbyname;
         }
         set
         {
            inspectionareacreatedbyname = value;
         }
      }
      public string InspectionAreaModifiedByName
      {
         get
         {
            return inspectionareamodifiedbyname;
         }
         set
         {
            inspectionareamodifiedbyname = value;
         }
      }
      public short InspectionAreaSortOrder
      {
         get
         {
            return inspectionareasortorder;
         }
         set
         {
            inspectionareasortorder = value;
         }
      }
      public byte InspectionAreaStatus
      {
         get
         {
            return inspectionareastatus;
         }
         set
         {
            inspectionareastatus = value;
         }
      }
      public short InspectionAreaVersion
      {
         get
         {
            return inspectionareaversion;
         }
         set
         {
            inspectionareaversion = value;
         }
      }
      #endregion
   }
}
