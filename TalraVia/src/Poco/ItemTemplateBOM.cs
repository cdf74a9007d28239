/*
 * Heads a bill of materials for one ItemTemplatePart. It holds a production quantity, a version
 * name, a spreadsheet name and a list of ItemTemplateBOMDetail lines, each of which points back to
 * it. It derives from GB4Master, is [Serializable], and only stores values through virtual
 * properties.
 */
using Evrenia.DevadminDAL.Poco;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    [Serializable]
    public class ItemTemplateBOM : GB4Master
    {
        #region -Private Declarations-
			/// <summary>
			/// The detail list field is null on a new instance. It is exposed as
			/// ItemTemplateBOMDetailArray, which returns the same list object rather than a copy.
			/// </summary>
			private int id; private ItemTemplatePart itemtemplatepart; private int productionqty; private string versionname; private string spreadsheetname;private IList<ItemTemplateBOMDetail> itemtemplatebomdetail //Referencing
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
			/// ProductionQty is an int, so whole units only. Nothing here scales the detail lines'
			/// Quantity values by this figure.
			/// </summary>
			public virtual int ProductionQty
			{
				get 
                { 
                return productionqty;
                }

				set 
                { 
                productionqty = value; 
                }
            }
			public virtual string VersionName
			{
				get 
                { 
                return versionname;
                }

				set 
                { 
                versionname = value; 
                }
            }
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
			public virtual IList<ItemTemplateBOMDetail> ItemTemplateBOMDetailArray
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
        #endregion
    }
}
