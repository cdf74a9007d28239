/*
 * Holds a cash-discount scheme: code, name, a Formula reference in BasedOn, remarks, and its
 * detail rows in CashDiscountDetailArray. Each is exposed through a plain virtual get/set
 * property.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Formula;

namespace TalraVia.Poco
{
    public class CashDiscount :  GB4Master	
    {
      
private int id;
          
private string code;
          
private string name;
          
/// <summary>
/// Only the reference to the Formula object is stored; nothing in this class evaluates it.
/// </summary>
private Formula basedon;
          
private string remarks;
          
/// <summary>
/// The list is null until assigned. Each CashDiscountDetail also holds its own CashDiscount
/// reference, and setting this list does not update those back references, so the two sides can
/// disagree unless the caller sets both.
/// </summary>
private IList<CashDiscountDetail> cashdiscountdetailarray;
                                                                                          
   public virtual int Id 
    { 
                                get { return id; }
                                    set { id = value; }
         }
        
  
                                                     
   public virtual string Code 
    { 
                                get { return code; }
                                    set { code = value; }
         }
        
  
                                                     
   public virtual string Name 
    { 
                                get { return name; }
                                    set { name = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Formula BasedOn 
    { 
                                get { return basedon; }
                                    set { basedon = value; }
         }
                          
                                                     
   public virtual string Remarks 
    { 
                                get { return remarks; }
                                    set { remarks = value; }
         }
        
  
                                               
                                                     
                                                   
   /// <summary>
   /// The getter returns the stored list itself, not a copy, so adding or removing items through it
   /// changes this scheme's rows directly.
   /// </summary>
   public virtual IList<CashDiscountDetail> CashDiscountDetailArray
    { 
                                get { return cashdiscountdetailarray; }
                                    set { cashdiscountdetailarray = value; }
         }
                          
   
                          
                        
    } 
}
