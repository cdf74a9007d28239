/*
 * Holds a certification type with a code, name, remarks and an int IsValidity value. It derives
 * from StandardFrame rather than the GB4 base classes used by its neighbours.
 */
using Evrenia.FrameworkDAL.Poco.Base;



namespace TalraVia.Poco
{
    public class CertificationType :  StandardFrame	
    {
      
private int id;
          
/// <summary>
/// Code and Name are free strings, null until set, with no length or uniqueness check here.
/// </summary>
private string code;
          
private string name;
          
private string remarks;
          
/// <summary>
/// This value is declared as int, not byte like the flag-style fields elsewhere in this namespace.
/// Any int value is accepted, and nothing limits it to 0 or 1.
/// </summary>
private int isvalidity;
                                                                                          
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
        
  
                                                     
   public virtual string Remarks 
    { 
                                get { return remarks; }
                                    set { remarks = value; }
         }
        

          public virtual int IsValidity 
    { 
                                get { return isvalidity; }
                                    set { isvalidity = value; }
         }
        
  
              
  
           
      
        
        
                      
    } 
}
