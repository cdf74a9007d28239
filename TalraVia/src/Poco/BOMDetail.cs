/*
 * Holds the data for one BOM line as private fields behind public virtual get/set properties, with
 * no logic of its own. Each property reads or writes exactly one field, so no call order is
 * required and no setter checks, converts or derives anything. Related values (the quantity steps,
 * the dimensions and their display forms, the parent reference and the stored parent id) stay
 * consistent only if the caller updates them together. Because every property is virtual, a
 * derived type can override any accessor.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;

namespace TalraVia.Poco
{
    /// <summary>
    /// One line of a BOM. It can reference a parent line, a process, an item and SKU, quantity
    /// steps, parameters and five dimension values with display units. It is [Serializable] like
    /// its BOM, so every referenced type must be serializable too.
    /// </summary>
    [Serializable]
    public  class BOMDetail  	
    {
      
/// <summary>
/// LineId is 0 until assigned. The setter accepts any int, so negative ids and two lines with the
/// same id are not caught here.
/// </summary>
private int lineid;
          
/// <summary>
/// This back-reference to the owning BOM is not synchronised with BOM.BOMDetailArray. Setting one
/// side leaves the other unchanged.
/// </summary>
private BOM bomdetailbom;
          
/// <summary>
/// SlNo is a short, so it stops at 32767. A larger int needs an explicit cast, and the cast wraps
/// around (32768 becomes -32768) instead of failing.
/// </summary>
private short slno;
          
/// <summary>
/// ProductionStage and ProductionStep are free-text strings, null until assigned. Nothing here
/// compares them with the Process references or restricts their values.
/// </summary>
private string productionstage;
          
/// <summary>
/// This and BOMDetailProcess are two separate Process references. Setting one leaves the other
/// unchanged, and they may point to the same or different processes.
/// </summary>
private Process bomdetailproductionprocess;
          
private Item bomdetailitem;
          
/// <summary>
/// SubItem is kept apart from BOMDetailItem. Nothing checks that the two differ or that either is
/// set.
/// </summary>
private Item subitem;
          
private Process bomdetailprocess;
          
/// <summary>
/// Quantity is a double, so decimal fractions are approximate. For example, 0.1 + 0.2 gives
/// 0.30000000000000004, so compare within a tolerance. Negative values and NaN are stored as given.
/// </summary>
private double quantity;
          
/// <summary>
/// Percentage has no range check. Nothing in this class fixes whether 5 means 5 % or 500 %, so
/// every reader and writer must use the same scale.
/// </summary>
private double percentage;
          
/// <summary>
/// Changing this unit does not rescale Quantity. Swapping grams for kilograms leaves the stored
/// number as it was, so the caller must convert the value when it changes the unit.
/// </summary>
private UOM bomdetailuom;
          
/// <summary>
/// IsChangeable is a byte rather than a bool, so any value from 0 to 255 is accepted. Code that
/// tests for 1 and code that tests for non-zero can disagree on values such as 2.
/// </summary>
private byte ischangeable;
          
/// <summary>
/// MaterialType and IncludeExcludeType are unvalidated byte codes. The meaning of each value is
/// defined outside this class.
/// </summary>
private byte materialtype;
          
private byte includeexcludetype;
          
/// <summary>
/// Lines can nest through ParentBOMLine. A cycle (a line that is its own ancestor) is not prevented
/// here. Any recursion over parents should guard against it.
/// </summary>
private BOMDetail parentbomline;
          
/// <summary>
/// Level is a byte, so nesting depth is limited to 0..255. Assigning a larger int needs a cast and
/// wraps around, so 256 becomes 0.
/// </summary>
private byte level;
          
private string productionstep;
          
/// <summary>
/// IOType, MakeOrBuy and CalculationType are byte codes stored as given, so each accepts 0 to 255
/// with no check.
/// </summary>
private byte iotype;
          
private byte makeorbuy;
          
/// <summary>
/// SKU is independent of BOMDetailItem. Nothing checks that the SKU belongs to that item, so
/// replacing the item without also replacing the SKU can leave them mismatched.
/// </summary>
private SKU sku;
          
private byte calculationtype;
          
/// <summary>
/// These ids are stored as plain ints, not as references. A missing formula is indicated only by
/// whatever value the caller uses, as no default other than 0 exists.
/// </summary>
private int unitquantityformulaid;
          
/// <summary>
/// This id sits beside PerProductionQuantity, but changing the id does not recompute that quantity.
/// </summary>
private int perproductionquantityformulaid;
          
private double perproductionquantity;
          
/// <summary>
/// ProductionUOM is separate from BOMDetailUOM, and no conversion runs between them when either
/// changes.
/// </summary>
private UOM productionuom;
          
/// <summary>
/// The quantity steps from required through calculated, waste, net, adjust and final are separate
/// stored doubles. Nothing here recomputes one from another, so after changing any input the caller
/// must refresh the dependent values itself. Use a tolerance when comparing them.
/// </summary>
private double requiredproductionquantity;
          
private double calculatedquantity;
          
/// <summary>
/// WastePercentage is stored as given, with no bounds. Like Percentage, its scale is not fixed
/// here.
/// </summary>
private double wastepercentage;
          
private double netquantity;
          
private double adjustquantity;
          
private double finalquantity;
          
/// <summary>
/// IssuedQuantity is not limited by FinalQuantity. Issuing more than the final quantity is stored
/// without complaint.
/// </summary>
private double issuedquantity;
          
private ParameterSet parameterset;
          
/// <summary>
/// Category, SubCategory and ItemGroup are independent references. Nothing checks that the
/// subcategory belongs to the category, or that any of them match BOMDetailItem.
/// </summary>
private ItemCategory category;
          
private ItemSubCategory subcategory;
          
private ItemGroup itemgroup;
          
/// <summary>
/// The parameter list is null until it is assigned. The setter does not set
/// BOMDetailParameter.BOMDetail on the items.
/// </summary>
private IList<BOMDetailParameter> bomdetailparameter;
          
/// <summary>
/// LevelCode is a string kept separately from the byte Level. Changing one does not update the
/// other.
/// </summary>
private string levelcode;
          
/// <summary>
/// DefaultLocationType is a byte code with no validation.
/// </summary>
private byte defaultlocationtype;
          
/// <summary>
/// This holds a line id as an int, separate from the ParentBOMLine reference. Changing one does not
/// update the other.
/// </summary>
private int previousparentbomlineid;
          
/// <summary>
/// D1 to D5 and DisplayD1 to DisplayD5 are stored separately from each other. No conversion through
/// the DnDisplayUnit values happens in this class, so the two sets can disagree unless the caller
/// keeps them aligned.
/// </summary>
private double d1;
          
private double d2;
          
private double d3;
          
private double d4;
          
private double d5;
          
/// <summary>
/// PartNumber, PartName, Particulars and PartDrawingNumber are free-text strings, null until
/// assigned, with no length or format checks.
/// </summary>
private string partnumber;
          
private string partname;
          
private string particulars;
          
private string partdrawingnumber;
          
/// <summary>
/// PartMainItem and PartMainSku are separate from BOMDetailItem and SKU. Setting one pair leaves
/// the other pair unchanged.
/// </summary>
private Item partmainitem;
          
private SKU partmainsku;
          
/// <summary>
/// Each display unit pairs with the matching Dn and DisplayDn by number only. Keep the indexes
/// consistent when adding or moving dimensions.
/// </summary>
private UOM d1displayunit;
          
private UOM d2displayunit;
          
private UOM d3displayunit;
          
private UOM d4displayunit;
          
private UOM d5displayunit;
          
private double displayd1;
          
private double displayd2;
          
private double displayd3;
          
private double displayd4;
          
private double displayd5;
          
/// <summary>
/// WeightPerMeter and VolumePerMeter are stored values. They are not computed from D1 to D5 or from
/// any unit, so a change to the dimensions leaves them stale until the caller updates them.
/// </summary>
private double weightpermeter;
          
private double volumepermeter;
                                                                                          
   /// <summary>
   /// Because the property is virtual, a derived type can change how the id is read or stored.
   /// </summary>
   public virtual int LineId 
    { 
                                get { return lineid; }
                                    set { lineid = value; }
         }
        
  
                                               
                                                     
                                                   
   /// <summary>
   /// The setter stores only the reference. To move a line to another BOM, the caller must also
   /// remove it from the old BOM's detail list and add it to the new one. Binary serialization of a
   /// line also includes the BOM it points to.
   /// </summary>
   public virtual BOM BOMDetailBOM 
    { 
                                get { return bomdetailbom; }
                                    set { bomdetailbom = value; }
         }
                          

          public virtual short SlNo 
    { 
                                get { return slno; }
                                    set { slno = value; }
         }
        
  
                                                     
   public virtual string ProductionStage 
    { 
                                get { return productionstage; }
                                    set { productionstage = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Process BOMDetailProductionProcess 
    { 
                                get { return bomdetailproductionprocess; }
                                    set { bomdetailproductionprocess = value; }
         }
                          
                                               
                                                     
                                                   
   /// <summary>
   /// BOMDetailItem may be null. Nothing in this class requires an item before the line is used.
   /// </summary>
   public virtual Item BOMDetailItem 
    { 
                                get { return bomdetailitem; }
                                    set { bomdetailitem = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual Item SubItem 
    { 
                                get { return subitem; }
                                    set { subitem = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual Process BOMDetailProcess 
    { 
                                get { return bomdetailprocess; }
                                    set { bomdetailprocess = value; }
         }
                          
                                                     
   /// <summary>
   /// Setting Quantity does not update CalculatedQuantity or any later quantity step.
   /// </summary>
   public virtual double Quantity 
    { 
                                get { return quantity; }
                                    set { quantity = value; }
         }
        
  
                                                     
   public virtual double Percentage 
    { 
                                get { return percentage; }
                                    set { percentage = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual UOM BOMDetailUOM 
    { 
                                get { return bomdetailuom; }
                                    set { bomdetailuom = value; }
         }
                          
                                                     
   public virtual byte IsChangeable 
    { 
                                get { return ischangeable; }
                                    set { ischangeable = value; }
         }
        

          public virtual byte MaterialType 
    { 
                                get { return materialtype; }
                                    set { materialtype = value; }
         }
        

          public virtual byte IncludeExcludeType 
    { 
                                get { return includeexcludetype; }
                                    set { includeexcludetype = value; }
         }
        
  
                                               
                                                     
                                                   
   /// <summary>
   /// Assigning a parent does not update PreviousParentBOMLineId or Level. When the hierarchy
   /// changes, the caller must keep them in step. Serializing a line also serializes its chain of
   /// parents.
   /// </summary>
   public virtual BOMDetail ParentBOMLine 
    { 
                                get { return parentbomline; }
                                    set { parentbomline = value; }
         }
                          

          /// <summary>
          /// Level is not derived from the parent chain. A line whose parent is at level 2 keeps
          /// whatever level it was given.
          /// </summary>
          public virtual byte Level 
    { 
                                get { return level; }
                                    set { level = value; }
         }
        
  
                                                     
   public virtual string ProductionStep 
    { 
                                get { return productionstep; }
                                    set { productionstep = value; }
         }
        

          public virtual byte IOType 
    { 
                                get { return iotype; }
                                    set { iotype = value; }
         }
        

          public virtual byte MakeOrBuy 
    { 
                                get { return makeorbuy; }
                                    set { makeorbuy = value; }
         }
        
  
                                               
                                                     
                                                   
   /// <summary>
   /// The property and its type share the name SKU. Inside the class, a bare SKU refers to the
   /// property, not the type.
   /// </summary>
   public virtual SKU SKU 
    { 
                                get { return sku; }
                                    set { sku = value; }
         }
                          

          public virtual byte CalculationType 
    { 
                                get { return calculationtype; }
                                    set { calculationtype = value; }
         }
        

          public virtual int UnitQuantityFormulaId 
    { 
                                get { return unitquantityformulaid; }
                                    set { unitquantityformulaid = value; }
         }
        

          public virtual int PerProductionQuantityFormulaId 
    { 
                                get { return perproductionquantityformulaid; }
                                    set { perproductionquantityformulaid = value; }
         }
        

          public virtual double PerProductionQuantity 
    { 
                                get { return perproductionquantity; }
                                    set { perproductionquantity = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual UOM ProductionUOM 
    { 
                                get { return productionuom; }
                                    set { productionuom = value; }
         }
                          

          /// <summary>
          /// RequiredProductionQuantity is the first of the stored quantity steps. Changing it
          /// leaves the later steps at their old values.
          /// </summary>
          public virtual double RequiredProductionQuantity 
    { 
                                get { return requiredproductionquantity; }
                                    set { requiredproductionquantity = value; }
         }
        

          public virtual double CalculatedQuantity 
    { 
                                get { return calculatedquantity; }
                                    set { calculatedquantity = value; }
         }
        

          public virtual double WastePercentage 
    { 
                                get { return wastepercentage; }
                                    set { wastepercentage = value; }
         }
        

          public virtual double NetQuantity 
    { 
                                get { return netquantity; }
                                    set { netquantity = value; }
         }
        

          public virtual double AdjustQuantity 
    { 
                                get { return adjustquantity; }
                                    set { adjustquantity = value; }
         }
        

          /// <summary>
          /// FinalQuantity is whatever was last assigned, not a value computed from NetQuantity and
          /// AdjustQuantity.
          /// </summary>
          public virtual double FinalQuantity 
    { 
                                get { return finalquantity; }
                                    set { finalquantity = value; }
         }
        

          public virtual double IssuedQuantity 
    { 
                                get { return issuedquantity; }
                                    set { issuedquantity = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual ParameterSet ParameterSet 
    { 
                                get { return parameterset; }
                                    set { parameterset = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual ItemCategory Category 
    { 
                                get { return category; }
                                    set { category = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual ItemSubCategory SubCategory 
    { 
                                get { return subcategory; }
                                    set { subcategory = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual ItemGroup ItemGroup 
    { 
                                get { return itemgroup; }
                                    set { itemgroup = value; }
         }
                          
                                                     
   /// <summary>
   /// The setter keeps the caller's list instance itself. Later additions or removals on that list
   /// show through this property, and assigning null clears it.
   /// </summary>
   public virtual IList<BOMDetailParameter> BOMDetailParameterArray
    { 
                                get { return bomdetailparameter; }
                                    set { bomdetailparameter = value; }
         }
                          
                                                     
   public virtual string LevelCode 
    { 
                                get { return levelcode; }
                                    set { levelcode = value; }
         }
        

          public virtual byte DefaultLocationType 
    { 
                                get { return defaultlocationtype; }
                                    set { defaultlocationtype = value; }
         }
        

          /// <summary>
          /// Assigning this id does not change ParentBOMLine, and assigning ParentBOMLine does not
          /// change this id.
          /// </summary>
          public virtual int PreviousParentBOMLineId 
    { 
                                get { return previousparentbomlineid; }
                                    set { previousparentbomlineid = value; }
         }
        

          /// <summary>
          /// D1 to D5 are plain doubles, with no check for negative or zero sizes.
          /// </summary>
          public virtual double D1 
    { 
                                get { return d1; }
                                    set { d1 = value; }
         }
        

          public virtual double D2 
    { 
                                get { return d2; }
                                    set { d2 = value; }
         }
        

          public virtual double D3 
    { 
                                get { return d3; }
                                    set { d3 = value; }
         }
        

          public virtual double D4 
    { 
                                get { return d4; }
                                    set { d4 = value; }
         }
        

          public virtual double D5 
    { 
                                get { return d5; }
                                    set { d5 = value; }
         }
        
  
                                                     
   public virtual string PartNumber 
    { 
                                get { return partnumber; }
                                    set { partnumber = value; }
         }
        
  
                                                     
   public virtual string PartName 
    { 
                                get { return partname; }
                                    set { partname = value; }
         }
        
  
                                                     
   public virtual string Particulars 
    { 
                                get { return particulars; }
                                    set { particulars = value; }
         }
        
  
                                                     
   public virtual string PartDrawingNumber 
    { 
                                get { return partdrawingnumber; }
                                    set { partdrawingnumber = value; }
         }
        
  
                                               
                                                     
                                             
        
   public virtual Item PartMainItem 
    { 
                                get { return partmainitem; }
                                    set { partmainitem = value; }
         }
                          
                                               
                                                     
                                                   
   public virtual SKU PartMainSku 
    { 
                                get { return partmainsku; }
                                    set { partmainsku = value; }
         }
                          
        
   /// <summary>
   /// Replacing a display unit does not rescale the matching DisplayDn value or Dn value.
   /// </summary>
   public virtual UOM D1DisplayUnit 
    { 
                                get { return d1displayunit; }
                                    set { d1displayunit = value; }
         }
                          
        
   public virtual UOM D2DisplayUnit 
    { 
                                get { return d2displayunit; }
                                    set { d2displayunit = value; }
         }
                          
        
   public virtual UOM D3DisplayUnit 
    { 
                                get { return d3displayunit; }
                                    set { d3displayunit = value; }
         }
                          
        
   public virtual UOM D4DisplayUnit 
    { 
                                get { return d4displayunit; }
                                    set { d4displayunit = value; }
         }
                          
        
   public virtual UOM D5DisplayUnit 
    { 
                                get { return d5displayunit; }
                                    set { d5displayunit = value; }
         }
                          

          /// <summary>
          /// Writing DisplayD1 does not update D1. Writing D1 does not update DisplayD1.
          /// </summary>
          public virtual double DisplayD1 
    { 
                                get { return displayd1; }
                                    set { displayd1 = value; }
         }
        

          public virtual double DisplayD2 
    { 
                                get { return displayd2; }
                                    set { displayd2 = value; }
         }
        

          public virtual double DisplayD3 
    { 
                                get { return displayd3; }
                                    set { displayd3 = value; }
         }
        

          public virtual double DisplayD4 
    { 
                                get { return displayd4; }
                                    set { displayd4 = value; }
         }
        

          public virtual double DisplayD5 
    { 
                                get { return displayd5; }
                                    set { displayd5 = value; }
         }
        
  
                                                     
   /// <summary>
   /// WeightPerMeter is not recomputed when Quantity or the dimensions change.
   /// </summary>
   public virtual double WeightPerMeter 
    { 
                                get { return weightpermeter; }
                                    set { weightpermeter = value; }
         }
        
  
                                                     
   public virtual double VolumePerMeter 
    { 
                                get { return volumepermeter; }
                                    set { volumepermeter = value; }
         }
        
  
              
        
        
                 
                      
    } 
}
