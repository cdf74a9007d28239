/*
 * Holds one line of a casting: its box number, pattern, Heat and HeatLaddle references, a byte box
 * status, and separate moulding and pouring remarks. The line links back to its parent through
 * Casting. The class has no Serializable attribute and no logic; every member is a virtual
 * property that reads or writes its field.
 */
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public  class CastingDetail  	
    {
      
private int id;
          
/// <summary>
/// This is a back reference to the owning Casting. Setting it does not add the line to that
/// Casting's CastingDetailArray, and adding the line to that list does not set this reference.
/// </summary>
private Casting casting;
          
/// <summary>
/// SlNo and BoxNumber are both shorts with a top value of 32767, and neither is checked for
/// duplicates within one Casting.
/// </summary>
private short slno;
          
private short boxnumber;
          
private Pattern pattern;
          
/// <summary>
/// Heat and HeatLaddle are held as separate references, and nothing here checks that the chosen
/// HeatLaddle matches the chosen Heat.
/// </summary>
private Heat heat;
          
/// <summary>
/// The status is a byte, so any value from 0 to 255 is stored, and the meaning of each value is not
/// defined in this class.
/// </summary>
private byte boxstatus;
          
private string mouldingremarks;
          
private string pouringremarks;
          
private HeatLaddle heatladdle;
                                                                                          
   public virtual int Id 
    { 
                                get { return id; }
                                    set { id = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Casting Casting 
    { 
                                get { return casting; }
                                    set { casting = value; }
         }
                          

          public virtual short SlNo 
    { 
                                get { return slno; }
                                    set { slno = value; }
         }
        

          public virtual short BoxNumber 
    { 
                                get { return boxnumber; }
                                    set { boxnumber = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Pattern Pattern 
    { 
                                get { return pattern; }
                                    set { pattern = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual Heat Heat 
    { 
                                get { return heat; }
                                    set { heat = value; }
         }
                          

          public virtual byte BoxStatus 
    { 
                                get { return boxstatus; }
                                    set { boxstatus = value; }
         }
        
  
                                                     
   public virtual string MouldingRemarks 
    { 
                                get { return mouldingremarks; }
                                    set { mouldingremarks = value; }
         }
        
  
                                                     
   public virtual string PouringRemarks 
    { 
                                get { return pouringremarks; }
                                    set { pouringremarks = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual HeatLaddle HeatLaddle 
    { 
                                get { return heatladdle; }
                                    set { heatladdle = value; }
         }
                          
   
                          
                        
    } 
}
