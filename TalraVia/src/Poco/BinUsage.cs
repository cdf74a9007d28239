/*
 * Records how much of one item sits in one bin, identified by bin, SKU, lot, item and pack
 * references. It keeps a total quantity, a split into good, rejected, rework and other quantities,
 * and the last receipt date. All members are plain virtual properties over private fields, with no
 * checks or derived values. The class carries no Serializable attribute, and that attribute is not
 * inherited from a base class, so binary serialization of an instance throws at runtime.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;



namespace TalraVia.Poco
{
    public class BinUsage :  GB4Master	
    {
      
private int id;
          
/// <summary>
/// Bin, SKU, Lot, Item and Pack are each null until assigned and are not checked against one
/// another. A lot belonging to a different item, for example, can be set without error.
/// </summary>
private Bin bin;
          
private SKU sku;
          
private Lot lot;
          
private Item item;
          
private Pack pack;
          
/// <summary>
/// The quantities are decimal, so a value such as 0.1 keeps its exact base-10 form, unlike the
/// double fields in BOM.
/// </summary>
private decimal quantity;
          
/// <summary>
/// The four part quantities are stored separately from Quantity, and nothing here requires them to
/// add up to it. For example, Quantity 10 with GoodQuantity 8 and RejectedQuantity 1 is kept as
/// given, leaving 1 unaccounted for.
/// </summary>
private decimal goodquantity;
          
private decimal rejectedquantity;
          
private decimal reworkquantity;
          
private decimal othersquantity;
          
/// <summary>
/// The date defaults to DateTime.MinValue until set, and a reader cannot tell that default apart
/// from a real value of that date.
/// </summary>
private DateTime lastdateofreceipt;
          
private string remarks;
          
/// <summary>
/// SlNo is a short, with a top value of 32767, and no uniqueness check is made on it.
/// </summary>
private short slno;
                                                                                       
   public virtual int Id 
    { 
                                get { return id; }
                                    set { id = value; }
         }
        

          public virtual short SlNo 
    { 
                                get { return slno; }
                                    set { slno = value; }
         }
        
  
                                               
                                                     
                                                   
   public virtual Bin Bin 
    { 
                                get { return bin; }
                                    set { bin = value; }
         }
                          
                                                       
                                                   
   public virtual SKU Sku 
    { 
                                get { return sku; }
                                    set { sku = value; }
         }
                          
                                                       
                                                   
   public virtual Lot Lot 
    { 
                                get { return lot; }
                                    set { lot = value; }
         }
                          
                                                       
                                                   
   public virtual Item Item 
    { 
                                get { return item; }
                                    set { item = value; }
         }
                          
                                                       
                                                   
   public virtual Pack Pack 
    { 
                                get { return pack; }
                                    set { pack = value; }
         }
                          
                                                     
   public virtual decimal Quantity 
    { 
                                get { return quantity; }
                                    set { quantity = value; }
         }
        
  
                                                     
   public virtual decimal GoodQuantity 
    { 
                                get { return goodquantity; }
                                    set { goodquantity = value; }
         }
        
  
                                                     
   public virtual decimal RejectedQuantity 
    { 
                                get { return rejectedquantity; }
                                    set { rejectedquantity = value; }
         }
        
  
                                                     
   public virtual decimal ReworkQuantity 
    { 
                                get { return reworkquantity; }
                                    set { reworkquantity = value; }
         }
        
  
                                                     
   public virtual decimal OthersQuantity 
    { 
                                get { return othersquantity; }
                                    set { othersquantity = value; }
         }
        
  
                                                     
   public virtual DateTime LastDateofReceipt 
    { 
                                get { return lastdateofreceipt; }
                                    set { lastdateofreceipt = value; }
         }
        
  
                                                     
   public virtual string Remarks 
    { 
                                get { return remarks; }
                                    set { remarks = value; }
         }
        
  
              
  
           
      
        
        
                      
    } 
}
