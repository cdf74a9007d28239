/*
 * Describes a template part that can sit in a hierarchy through Parent. It has a code, name, byte
 * Type, description, UOM, optional ParameterSet and a list of ItemTemplatePartVsParameter rows
 * that point back to it. It also carries an ItemLinkType code with a plain int LinkItemId, and a
 * byte CalculationMethod. ItemTemplateBOM references this type as the part a bill is for, and
 * ItemTemplateBOMDetail references it as a line's component. It derives from GB4Master, is
 * [Serializable], and its properties only store values.
 */
using Evrenia.DevadminDAL.Poco;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.Parameter;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    [Serializable]
    public class ItemTemplatePart : GB4Master
    {
        #region -Private Declarations-
			private int id; private string code; private string name; private byte type; private ItemTemplatePart parent; private ParameterSet parameterset; private string partdescription; private UOM uom; private byte itemlinktype; private int linkitemid; private byte calculationmethod;private IList<ItemTemplatePartVsParameter> itemtemplatepartvsparameter //Referencing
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
			public virtual string Code
			{
				get 
                { 
                return code;
                }

				set 
                { 
                code = value; 
                }
            }
			public virtual string Name
			{
				get 
                { 
                return name;
                }

				set 
                { 
                name = value; 
                }
            }
			/// <summary>
			/// Type and CalculationMethod are byte codes that the class does not interpret; any
			/// value from 0 to 255 is stored.
			/// </summary>
			public virtual byte Type
			{
				get 
                { 
                return type;
                }

				set 
                { 
                type = value; 
                }
            }
			/// <summary>
			/// Self-reference that forms the hierarchy, where null means no parent. The setter
			/// checks nothing, so code walking up through Parent depends on the assigned chain
			/// ending in null.
			/// </summary>
			public virtual ItemTemplatePart Parent
			{
				get 
                { 
                return parent;
                }

				set 
                { 
                parent = value; 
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
			public virtual string PartDescription
			{
				get 
                { 
                return partdescription;
                }

				set 
                { 
                partdescription = value; 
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
			/// <summary>
			/// LinkItemId is an int, not an Item reference, so no link is resolved or checked here;
			/// ItemLinkType is a byte code stored as given.
			/// </summary>
			public virtual byte ItemLinkType
			{
				get 
                { 
                return itemlinktype;
                }

				set 
                { 
                itemlinktype = value; 
                }
            }
			public virtual int LinkItemId
			{
				get 
                { 
                return linkitemid;
                }

				set 
                { 
                linkitemid = value; 
                }
            }
			public virtual byte CalculationMethod
			{
				get 
                { 
                return calculationmethod;
                }

				set 
                { 
                calculationmethod = value; 
                }
            }
			/// <summary>
			/// Null on a new instance and returned as the same list object. Rows added through it
			/// still need their ItemTemplatePart set to this part.
			/// </summary>
			public virtual IList<ItemTemplatePartVsParameter> ItemTemplatePartVsParameterArray
			{
				get 
                { 
                return itemtemplatepartvsparameter;
                }

				set 
                { 
                itemtemplatepartvsparameter = value; 
                }
            }
        #endregion
    }
}
