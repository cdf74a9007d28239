/*
 * Holds one charge line under an ItemPartyDetail. It carries a Formula reference, the value
 * entered for it, the value worked out from it, and separate plus and minus amounts, with SlNo
 * ordering the line within its parent. Every property is a plain virtual get/set over a private
 * field, so no arithmetic, validation or defaulting happens here. Whatever links InputValue,
 * CalculatedValue and the two amounts is done by callers before they set them.
 */
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.Formula;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    public class ItemPartyCharges 
    {        
        #region -Private Declarations-
			/// <summary>
			/// On a new instance Id, SlNo and all doubles start at 0, and the ItemPartyDetail,
			/// Formula and Remarks references start null.
			/// </summary>
			private int id; private ItemPartyDetail itempartydetail; private short slno; private Formula formula; private double inputvalue; private double calculatedvalue; private double amountplus; private double amountminus; private string remarks; 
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
			/// Back-reference to the owning detail. Setting it does not add this charge to that
			/// detail's ItemPartyChargesArray, so callers keep both sides in step.
			/// </summary>
			public virtual ItemPartyDetail ItemPartyDetail
			{
				get 
                { 
                return itempartydetail;
                }

				set 
                { 
                itempartydetail = value; 
                }
            }
			/// <summary>
			/// SlNo is a short, so it holds values from -32768 to 32767, and nothing here makes it
			/// unique within the parent.
			/// </summary>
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
			public virtual Formula Formula
			{
				get 
                { 
                return formula;
                }

				set 
                { 
                formula = value; 
                }
            }
			public virtual double InputValue
			{
				get 
                { 
                return inputvalue;
                }

				set 
                { 
                inputvalue = value; 
                }
            }
			public virtual double CalculatedValue
			{
				get 
                { 
                return calculatedvalue;
                }

				set 
                { 
                calculatedvalue = value; 
                }
            }
			/// <summary>
			/// AmountPlus and AmountMinus are stored separately rather than as one signed figure.
			/// Nothing here stops both being non-zero or either being negative.
			/// </summary>
			public virtual double AmountPlus
			{
				get 
                { 
                return amountplus;
                }

				set 
                { 
                amountplus = value; 
                }
            }
			public virtual double AmountMinus
			{
				get 
                { 
                return amountminus;
                }

				set 
                { 
                amountminus = value; 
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
        #endregion
    }
}
