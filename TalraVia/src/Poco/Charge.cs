/*
 * Holds a charge definition: a code, name, byte type, a Formula held as ReverseFormula, and the
 * charge's detail rows in ChargeDetailArray. The class is marked Serializable, so binary
 * serialization also writes the Formula and every ChargeDetail in the list, and those types must
 * be serializable too.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Formula;

namespace TalraVia.Poco
{
    [Serializable]
    public class Charge :  GB4Master	
    {
      
private int id;
          
private string code;
          
private string name;
          
/// <summary>
/// The type is a byte with no range check beyond 0 to 255.
/// </summary>
private byte type;
          
/// <summary>
/// Only the Formula reference is stored; this class never evaluates it.
/// </summary>
private Formula reverseformula;
          
/// <summary>
/// The list is null until assigned. The getter returns the stored list itself, so changes made
/// through it alter this charge's rows, and assigning a new list replaces the reference without
/// copying.
/// </summary>
private IList<ChargeDetail> chargedetailarray;
                                                                                          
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
        

          public virtual byte Type 
    { 
                                get { return type; }
                                    set { type = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Formula ReverseFormula 
    { 
                                get { return reverseformula; }
                                    set { reverseformula = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual IList<ChargeDetail> ChargeDetailArray
    { 
                                get { return chargedetailarray; }
                                    set { chargedetailarray = value; }
         }
                          
   
                          
                        
    } 
}
