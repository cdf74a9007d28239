/*
 * Holds one line of an ItemTemplateBOM. It carries the component ItemTemplatePart, its quantity
 * and UOM, a byte MaterialType, an optional ParameterSet and a list of
 * ItemTemplateBOMDetailParameter values. Lines are ordered by SlNo within their parent and point
 * back to it through ItemTemplateBOM. Each property is a virtual get/set with no checks.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    [Serializable]
    public class ItemTemplateBOMDetail
    {
        #region -Private Declarations-
			private int id; private ItemTemplateBOM itemtemplatebom; private short slno; private byte materialtype; private ItemTemplatePart itemtemplatepart;private int quantity;private UOM uom;private ParameterSet parameterset;private IList<ItemTemplateBOMDetailParameter> itemtemplatebomdetailparameter //Referencing
            ; 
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
			/// Setting this back-reference does not add the line to the parent's
			/// ItemTemplateBOMDetailArray, so callers set both sides.
			/// </summary>
			public virtual ItemTemplateBOM ItemTemplateBOM
			{
				get 
                { 
                return itemtemplatebom;
                }

				set 
                { 
                itemtemplatebom = value; 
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
			/// <summary>
			/// A byte code with no enum here, so any value from 0 to 255 is stored, and the class
			/// gives it no meaning.
			/// </summary>
			public virtual byte MaterialType
			{
				get 
                { 
                return materialtype;
                }

				set 
                { 
                materialtype = value; 
                }
            }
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
			/// <summary>
			/// Quantity is an int, so a fractional amount such as 2.5 cannot be held. Assigning a
			/// double needs an explicit cast, which drops the fraction and stores 2.
			/// </summary>
			public virtual int Quantity
			{
				get 
                { 
                return quantity;
                }

				set 
                { 
                quantity = value; 
                }
            }
			public virtual UOM UOM
			{
				get 
                { 
                return uom;
                }

				set 
                { 
                uom = value; 
                }
            }
			public virtual ParameterSet ParameterSet
			{
				get 
                { 
                return parameterset;
                }

				set 
                { 
                parameterset = value; 
                }
            }
			/// <summary>
			/// Null on a new instance. The list is returned as the same object, so edits made
			/// through it affect this line, and rows added still need their ItemTemplateBOMDetail
			/// set.
			/// </summary>
			public virtual IList<ItemTemplateBOMDetailParameter> ItemTemplateBOMDetailParameterArray
			{
				get 
                { 
                return itemtemplatebomdetailparameter;
                }

				set 
                { 
                itemtemplatebomdetailparameter = value; 
                }
            }
        #endregion
    }
}
