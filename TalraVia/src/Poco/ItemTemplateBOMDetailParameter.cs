/*
 * Holds one parameter value for an ItemTemplateBOMDetail line. It records the Parameter, two byte
 * codes (ParameterType and ParameterInputType), a numeric ParameterValue and a ParameterTextValue.
 * Rows are ordered by SlNo under their line. The class is [Serializable], and every property only
 * stores and returns its field.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    [Serializable]
    public class ItemTemplateBOMDetailParameter 
    {
        #region -Private Declarations-
			private int id; private ItemTemplateBOMDetail itemtemplatebomdetail; private short slno; private Parameter parameter; private byte parametertype; private byte parameterinputtype; private double parametervalue; private string parametertextvalue;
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
			/// Back-reference to the owning line; setting it does not add this row to that line's
			/// ItemTemplateBOMDetailParameterArray.
			/// </summary>
			public virtual ItemTemplateBOMDetail ItemTemplateBOMDetail
			{
				get 
                { 
                return itemtemplatebomdetail;
                }

				set 
                { 
                itemtemplatebomdetail = value; 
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
			/// Both type codes are bytes that the class does not interpret. They are not used here
			/// to choose between ParameterValue and ParameterTextValue, so both may hold values at
			/// once.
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
			/// A double here, unlike the int ParameterValue of ItemTemplatePartVsParameter. Copying
			/// a value from this class into that one needs an explicit cast that drops any
			/// fraction, so 3.75 becomes 3.
			/// </summary>
			public virtual double ParameterValue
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
        #endregion
    }
}
