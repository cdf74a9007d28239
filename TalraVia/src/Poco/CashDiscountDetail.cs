/*
 * Holds one row of a cash discount: a day range from FromDays to ToDays, a percentage and a byte
 * type. The row is tied to its parent scheme through the CashDiscount reference.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public  class CashDiscountDetail  	
    {
      
private int id;
          
private CashDiscount cashdiscount;
          
private short slno;
          
/// <summary>
/// Both ends of the range are shorts, so days run up to 32767. Nothing checks that FromDays is not
/// above ToDays, or that the ranges of sibling rows do not overlap, so rows 0–10 and 5–15 can both
/// be stored.
/// </summary>
private short fromdays;
          
private short todays;
          
/// <summary>
/// Any double is accepted, including negatives and values over 100. This class does not apply the
/// percentage to any amount.
/// </summary>
private double percentage;
          
/// <summary>
/// The type is a byte with no range check beyond 0 to 255, and the meaning of each value is not
/// defined here.
/// </summary>
private byte type;
                                                                                          
   public virtual int Id 
    { 
                                get { return id; }
                                    set { id = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual CashDiscount CashDiscount 
    { 
                                get { return cashdiscount; }
                                    set { cashdiscount = value; }
         }
                          

          public virtual short SlNo 
    { 
                                get { return slno; }
                                    set { slno = value; }
         }
        

          public virtual short FromDays 
    { 
                                get { return fromdays; }
                                    set { fromdays = value; }
         }
        

          public virtual short ToDays 
    { 
                                get { return todays; }
                                    set { todays = value; }
         }
        

          public virtual double Percentage 
    { 
                                get { return percentage; }
                                    set { percentage = value; }
         }
        

          public virtual byte Type 
    { 
                                get { return type; }
                                    set { type = value; }
         }
        
  
              
        
        
                 
                      
    } 
}
