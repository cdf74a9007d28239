/*
 * Carries the link between an item template part and a parameter. It holds the link's id, the part
 * and parameter ids with their codes and names, a short serial number, byte type and input-type
 * codes, a numeric and a text value, and a spreadsheet name with a cell number. Both classes are
 * plain property bags with no logic, and the picklist class holds only its own id. Nothing here
 * decides whether the numeric or the text value applies.
 */
namespace TalraVia.DTO.ItemTemplate
{
   public class ItemTemplatePartVsParameterDTO
   {
      #region variable
      private int itemtemplatepartvsparameterid;
      private int itemtemplatepartid;
      /// <summary>
      /// The serial number is a short, so it holds -32768..32767 and defaults to 0.
      /// </summary>
      private short itemtemplatepartvsparameterslno;
      private int parameterid;
      /// <summary>
      /// Type and input type are raw bytes, 0..255, with no enum attached here. Reading meaning
      /// into them is left to the code that uses this object.
      /// </summary>
      private byte itemtemplatepartvsparameterparametertype;
      private byte itemtemplatepartvsparameterparameterinputtype;
      /// <summary>
      /// The numeric value is an int, so it cannot hold fractions. The text value sits beside it,
      /// and both can be set at the same time.
      /// </summary>
      private int itemtemplatepartvsparameterparametervalue;
      private string itemtemplatepartvsparameterparametertextvalue;
      /// <summary>
      /// The spreadsheet name and cell number are plain strings with no format check, so a cell
      /// reference is kept exactly as assigned.
      /// </summary>
      private string itemtemplatepartvsparameterspreadsheetname;
      private string itemtemplatepartvsparametercellnumber;
      /// <summary>
      /// Part and parameter codes and names are copied text kept next to their ids. Changing an id
      /// does not update them.
      /// </summary>
      private string itemtemplatepartcode;
      private string itemtemplatepartname;
      private string parametercode;
      private string parametername;
      #endregion

      #region Properties


      public int ItemTemplatePartVsParameterId
      {
         get
         {
            return itemtemplatepartvsparameterid;
         }
         set
         {
            itemtemplatepartvsparameterid = value;
         }
      }
      public int ItemTemplatePartId
      {
         get
         {
            return itemtemplatepartid;
         }
         set
         {
            itemtemplatepartid = value;
         }
      }
      public string ItemTemplatePartCode
      {
         get
         {
            return itemtemplatepartcode;
         }
         set
         {
            itemtemplatepartcode = value;
         }
      }
      public string ItemTemplatePartName
      {
         get
         {
            return itemtemplatepartname;
         }
         set
         {
            itemtemplatepartname = value;
         }
      }
      public short ItemTemplatePartVsParameterSlNo
      {
         get
         {
            return itemtemplatepartvsparameterslno;
         }
         set
         {
            itemtemplatepartvsparameterslno = value;
         }
      }
      public int ParameterId
      {
         get
         {
            return parameterid;
         }
         set
         {
            parameterid = value;
         }
      }

      public string ParameterCode
      {
         get
         {
            return parametercode;
         }
         set
         {
            parametercode = value;
         }
      }
      public string ParameterName
      {
         get
         {
            return parametername;
         }
         set
         {
            parametername = value;
         }
      }
      public  byte ItemTemplatePartVsParameterParameterType
      {
         get
         {
            return itemtemplatepartvsparameterparametertype;
         }
         set
         {
            itemtemplatepartvsparameterparametertype = value;
         }
      }
      public  byte ItemTemplatePartVsParameterParameterInputType
      {
         get
         {
            return itemtemplatepartvsparameterparameterinputtype;
         }
         set
         {
            itemtemplatepartvsparameterparameterinputtype = value;
         }
      }
      public int ItemTemplatePartVsParameterParameterValue
      {
         get
         {
            return itemtemplatepartvsparameterparametervalue;
         }
         set
         {
            itemtemplatepartvsparameterparametervalue = value;
         }
      }
      public string ItemTemplatePartVsParameterParameterTextValue
      {
         get
         {
            return itemtemplatepartvsparameterparametertextvalue;
         }
         set
         {
            itemtemplatepartvsparameterparametertextvalue = value;
         }
      }
      public  string ItemTemplatePartVsParameterSpreadSheetName
      {
         get
         {
            return itemtemplatepartvsparameterspreadsheetname;
         }
         set
         {
            itemtemplatepartvsparameterspreadsheetname = value;
         }
      }
      public string ItemTemplatePartVsParameterCellNumber
      {
         get
         {
            return itemtemplatepartvsparametercellnumber;
         }
         set
         {
            itemtemplatepartvsparametercellnumber = value;
         }
      }
      #endregion
   }
   /// <summary>
   /// Holds only an id, which is 0 until assigned.
   /// </summary>
   public class ItemTemplatePartVsParameterPicklistDTO
   {
      #region variable
      private int itemtemplatepartvsparameterpicklistid;
      #endregion
      #region Properties
      public int ItemTemplatePartVsParameterPicklistId
      {
         get
         {
            return itemtemplatepartvsparameterpicklistid;
         }
         set
         {
            itemtemplatepartvsparameterpicklistid = value;
         }
      }
      #endregion
   }
}
