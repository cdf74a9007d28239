/*
 * Holds one bill-of-materials record as private fields behind virtual get/set properties. The
 * class has no logic of its own. The record links to the item it produces, a unit, a routing, a
 * link detail, its link types, and another BOM held in DefaultBOM. It owns its lines through the
 * BOMDetailArray list. Each property reads or writes its backing field directly, so nothing is
 * validated, copied or kept in step, and callers must set and check values themselves.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    /// <summary>
    /// Binary serialization writes every object this one references, so each of those types has to
    /// be serializable too. A DefaultBOM pointing back to this same instance is written once as
    /// part of the object graph, not followed round in a loop.
    /// </summary>
    [Serializable]
    public class BOM :  GB4Master	
    {
      
private int id;
          
private int type;
          
/// <summary>
/// This number is stored apart from the LinkType and LinkDetail references, and nothing here keeps
/// it consistent with either of them.
/// </summary>
private int linkid;
          
private Item bomproductionitem;
          
private string versionname;
          
/// <summary>
/// The value is held as a byte, so anything from 0 to 255 is accepted. No code here stops several
/// BOM records from carrying a nonzero value at the same time.
/// </summary>
private byte isdefaultversion;
          
/// <summary>
/// The quantity is a double, so fractional values fit but arithmetic on them can pick up binary
/// rounding. For example, 0.1 + 0.2 gives 0.30000000000000004 rather than 0.3.
/// </summary>
private double productionqty;
          
private byte ischangeable;
          
private Entity linktype;
          
private UOM uom;
          
/// <summary>
/// FromDate and ToDate both default to DateTime.MinValue until set. Nothing checks that FromDate
/// falls on or before ToDate.
/// </summary>
private DateTime fromdate;
          
private DateTime todate;
          
private byte isprocesslevel;
          
private Routing routing;
          
/// <summary>
/// Any double is accepted, including negatives and values over 100. No formula here relates it to
/// ProductionQty or RequiredProductionQuantity.
/// </summary>
private double wastepercentage;
          
private double requiredproductionquantity;
          
private string remarks;
          
/// <summary>
/// The list is null on a new instance, so code that iterates BOMDetailArray must check for null
/// first.
/// </summary>
private IList<BOMDetail> bomdetail;
          
private string code;
          
private string name;
          
private MMDetail linkdetail;
          
private Entity linkdetailtype;
          
/// <summary>
/// This field has the same type as the class, so a BOM can point to another BOM or to itself.
/// Nothing prevents a chain of DefaultBOM references from looping back.
/// </summary>
private BOM defaultbom;
                                                                                          
   /// <summary>
   /// Every property is virtual, so a subclass can override the getter or setter. The ones here
   /// only read or write the backing field.
   /// </summary>
   public virtual int Id 
    { 
                                get { return id; }
                                    set { id = value; }
         }
        

          public virtual int Type 
    { 
                                get { return type; }
                                    set { type = value; }
         }
        

          public virtual int LinkId 
    { 
                                get { return linkid; }
                                    set { linkid = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Item BOMProductionItem 
    { 
                                get { return bomproductionitem; }
                                    set { bomproductionitem = value; }
         }
                          
                                                     
   public virtual string VersionName 
    { 
                                get { return versionname; }
                                    set { versionname = value; }
         }
        

          public virtual byte IsDefaultVersion 
    { 
                                get { return isdefaultversion; }
                                    set { isdefaultversion = value; }
         }
        

          public virtual double ProductionQty 
    { 
                                get { return productionqty; }
                                    set { productionqty = value; }
         }
        

          public virtual byte IsChangeable 
    { 
                                get { return ischangeable; }
                                    set { ischangeable = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Entity LinkType 
    { 
                                get { return linktype; }
                                    set { linktype = value; }
         }
                          
                                               
                                                     
                                                   
   /// <summary>
   /// The property and its type share the name UOM. C# resolves each use by context, so here the
   /// first UOM names the type and the second names the property.
   /// </summary>
   public virtual UOM UOM 
    { 
                                get { return uom; }
                                    set { uom = value; }
         }
                          
                                                     
   public virtual DateTime FromDate 
    { 
                                get { return fromdate; }
                                    set { fromdate = value; }
         }
        
  
                                                     
   public virtual DateTime ToDate 
    { 
                                get { return todate; }
                                    set { todate = value; }
         }
        

          public virtual byte IsProcessLevel 
    { 
                                get { return isprocesslevel; }
                                    set { isprocesslevel = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Routing Routing 
    { 
                                get { return routing; }
                                    set { routing = value; }
         }
                          
                                                     
   public virtual double WastePercentage 
    { 
                                get { return wastepercentage; }
                                    set { wastepercentage = value; }
         }
        

          public virtual double RequiredProductionQuantity 
    { 
                                get { return requiredproductionquantity; }
                                    set { requiredproductionquantity = value; }
         }
        
  
                                                     
   public virtual string Remarks 
    { 
                                get { return remarks; }
                                    set { remarks = value; }
         }
        
  
                                               
                                                     
                                                   
   /// <summary>
   /// The getter hands back the stored list itself, not a copy, so edits through it change this
   /// BOM's lines. The setter replaces the reference without copying or merging entries.
   /// </summary>
   public virtual IList<BOMDetail> BOMDetailArray
    { 
                                get { return bomdetail; }
                                    set { bomdetail = value; }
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
        
  
                                               
                                                     
                                                   
   public virtual MMDetail LinkDetail 
    { 
                                get { return linkdetail; }
                                    set { linkdetail = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual Entity LinkDetailType 
    { 
                                get { return linkdetailtype; }
                                    set { linkdetailtype = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual BOM DefaultBOM 
    { 
                                get { return defaultbom; }
                                    set { defaultbom = value; }
         }
                          
   
                          
                        
    } 
}
