/*
 * Holds one parameter entry attached to a BOM detail line: the parameter, its position, two
 * byte-coded kinds, an entered value and a final value. Each is exposed through a plain virtual
 * get/set property with no checks. The class is marked Serializable, so binary serialization also
 * writes the referenced BOMDetail and Parameter objects, which must be serializable themselves.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    [Serializable]
    public  class BOMDetailParameter  	
    {
      
private int id;
          
/// <summary>
/// This is a back reference to the owning detail line. Setting it does not add the entry to any
/// list on that line, so updating one side leaves the other unchanged.
/// </summary>
private BOMDetail bomdetail;
          
/// <summary>
/// SlNo is a short, so values run from -32768 to 32767. Nothing here checks for duplicate numbers
/// among entries on the same detail line.
/// </summary>
private short slno;
          
private Parameter parameter;
          
private byte parametertype;
          
private byte parameterinputtype;
          
/// <summary>
/// FinalValue is stored independently of ParaMeterValue. No calculation in this class derives one
/// from the other, so changing one leaves the other as it was.
/// </summary>
private double parametervalue;
          
private double finalvalue;
                                                                                          
   public virtual int Id 
    { 
                                get { return id; }
                                    set { id = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual BOMDetail BOMDetail 
    { 
                                get { return bomdetail; }
                                    set { bomdetail = value; }
         }
                          

          public virtual short SlNo 
    { 
                                get { return slno; }
                                    set { slno = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Parameter Parameter 
    { 
                                get { return parameter; }
                                    set { parameter = value; }
         }
                          

          public virtual byte ParaMeterType 
    { 
                                get { return parametertype; }
                                    set { parametertype = value; }
         }
        

          public virtual byte ParaMeterInputType 
    { 
                                get { return parameterinputtype; }
                                    set { parameterinputtype = value; }
         }
        

          public virtual double ParaMeterValue 
    { 
                                get { return parametervalue; }
                                    set { parametervalue = value; }
         }
        

          public virtual double FinalValue 
    { 
                                get { return finalvalue; }
                                    set { finalvalue = value; }
         }
        
  
              
        
        
                 
                      
    } 
}
