/*
 * Holds one casting transaction header: its number, organization unit, period, business
 * transaction type, date and store. The casting lines live in CastingDetailArray. The class
 * derives from GB4Transaction rather than GB4Master, and every member is a plain virtual get/set
 * property over a private field. Each CastingDetail also points back to its Casting, and nothing
 * here keeps that back reference in step with the list.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;



namespace TalraVia.Poco
{
    public class Casting :  GB4Transaction	
    {
      
private int id;
          
/// <summary>
/// The number is a string with no format or uniqueness check, and it stays null until assigned.
/// </summary>
private string number;
          
private OrganizationUnit ou;
          
private Period period;
          
private BIZTransactionType biztransactiontype;
          
/// <summary>
/// The date defaults to DateTime.MinValue until set. Nothing here checks that it falls inside the
/// assigned Period.
/// </summary>
private DateTime date;
          
private Store store;
          
/// <summary>
/// The list is null on a new instance, so callers must create or assign one before adding lines.
/// The setter stores the given list itself rather than a copy.
/// </summary>
private IList<CastingDetail> castingdetailarray;
                                                                                          
   public virtual int Id 
    { 
                                get { return id; }
                                    set { id = value; }
         }
        
  
                                                     
   public virtual string Number 
    { 
                                get { return number; }
                                    set { number = value; }
         }
        
  
                                               
                                                     
                                                   
   /// <summary>
   /// OU, Period, BizTransactionType and Store are independent references, each null until set. No
   /// check ties the store to the organization unit.
   /// </summary>
   public virtual OrganizationUnit OU 
    { 
                                get { return ou; }
                                    set { ou = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual Period Period 
    { 
                                get { return period; }
                                    set { period = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual BIZTransactionType BizTransactionType 
    { 
                                get { return biztransactiontype; }
                                    set { biztransactiontype = value; }
         }
                          
                                                     
   public virtual DateTime Date 
    { 
                                get { return date; }
                                    set { date = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Store Store 
    { 
                                get { return store; }
                                    set { store = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual IList<CastingDetail> CastingDetailArray
    { 
                                get { return castingdetailarray; }
                                    set { castingdetailarray = value; }
         }
                          
   
                          
                        
    } 
}
