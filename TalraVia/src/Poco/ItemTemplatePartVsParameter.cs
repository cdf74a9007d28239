/*
 * Attaches one parameter to an ItemTemplatePart. It records the Parameter, the byte codes
 * ParameterType and ParameterInputType, an int ParameterValue, a ParameterTextValue, and a
 * SpreadSheetName with a CellNumber. Rows are ordered by SlNo under their part and point back to
 * it. The class is [Serializable], and every property is a virtual get/set with no logic.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    [Serializable]
    public class ItemTemplatePartVsParameter
    {
        #region -Private Declarations-
			private int id; private ItemTemplatePart itemtemplatepart; private short slno; private Parameter parameter; private byte parametertype; private byte parameterinputtype; private int parametervalue; private string parametertextvalue; private string spreadsheetname; private string cellnumber;
        #endregion
        #region -Public properties Delarations-
			public virtual int Id 
			{
				get 
                { 
                return id;
                }

				set 
                { 
                id = value; 
                }
            }
			/// <summary>
			/// Back-reference only; setting it does not add this row to the part's
			/// ItemTemplatePartVsParameterArray.
			/// </summary>
			public virtual ItemTemplatePart ItemTemplatePart
			{
				get 
                { 
                return itemtemplatepart;
                }

				set 
                { 
                itemtemplatepart = value; 
                }
            }
			public virtual short SlNo
			{
				get 
                { 
                return slno;
                }

				set 
                { 
                slno = value; 
                }
            }
			public virtual Parameter Parameter
			{
				get 
                { 
                return parameter;
                }

				set 
                { 
                parameter = value; 
                }
            }
			/// <summary>
			/// The two type codes are bytes that the class does not interpret. They do not decide
			/// whether ParameterValue or ParameterTextValue is used.
			/// </summary>
			public virtual byte ParameterType
			{
				get 
                { 
                return parametertype;
                }

				set 
                { 
                parametertype = value; 
                }
            }
			public virtual byte ParameterInputType
			{
				get 
                { 
                return parameterinputtype;
                }

				set 
                { 
                parameterinputtype = value; 
                }
            }
			/// <summary>
			/// An int, so whole numbers only, and negative values are not rejected.
			/// ItemTemplateBOMDetailParameter keeps the same-named value as a double, so moving a
			/// value from there to here needs a cast that drops the fraction.
			/// </summary>
			public virtual int ParameterValue
			{
				get 
                { 
                return parametervalue;
                }

				set 
                { 
                parametervalue = value; 
                }
            }
			public virtual string ParameterTextValue
			{
				get 
                { 
                return parametertextvalue;
                }

				set 
                { 
                parametertextvalue = value; 
                }
            }
			/// <summary>
			/// SpreadSheetName and CellNumber are free strings. Nothing here checks their format or
			/// that both are set together, and both are null on a new instance.
			/// </summary>
			public virtual string SpreadSheetName
			{
				get 
                { 
                return spreadsheetname;
                }

				set 
                { 
                spreadsheetname = value; 
                }
            }
			public virtual string CellNumber
			{
				get 
                { 
                return cellnumber;
                }

				set 
                { 
                cellnumber = value; 
                }
            }
        #endregion
    }
}
