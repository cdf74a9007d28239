/*
 * Describes a sub-category under an ItemCategory, with a code, a name, remarks and three byte
 * flags: IsSelected, IsItem and IsAsset. It derives from GB4Master and is [Serializable]. Its own
 * members are virtual get/set pairs over private fields that validate nothing, so an empty or
 * duplicate Code is stored as given.
 */
using Evrenia.DevadminDAL.Poco;
using System;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;

namespace TalraVia.Poco
{
    [Serializable]
    public class ItemSubCategory : GB4Master
    {
        #region -Private Declarations-
			/// <summary>
			/// The parent category field is exposed as ItemSubCategoryItemCategory and is null on a
			/// new instance; the flag bytes start at 0.
			/// </summary>
			private int id; private string code; private string name; private ItemCategory itemsubcategoryitemcategory //Referencing
            ;private byte isselected; private string remarks; private byte isitem; private byte isasset;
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
			public virtual ItemCategory ItemSubCategoryItemCategory
			{
				get 
                { 
                return itemsubcategoryitemcategory;
                }

				set 
                { 
                itemsubcategoryitemcategory = value; 
                }
            }
			/// <summary>
			/// The flags are bytes, so 0 to 255 fit. Nothing here restricts them to 0 and 1 or
			/// makes IsItem and IsAsset exclusive of each other.
			/// </summary>
			public virtual byte IsSelected
			{
				get 
                { 
                return isselected;
                }

				set 
                { 
                isselected = value; 
                }
            }
			public virtual string Remarks
			{
				get 
                { 
                return remarks;
                }

				set 
                { 
                remarks = value; 
                }
            }
			public virtual byte IsAsset
			{
				get 
                { 
                return isasset;
                }

				set 
                { 
                isasset = value; 
                }
            }
			public virtual byte IsItem
			{
				get 
                { 
                return isitem;
                }

				set 
                { 
                isitem = value; 
                }
            }
        #endregion
    }
}
