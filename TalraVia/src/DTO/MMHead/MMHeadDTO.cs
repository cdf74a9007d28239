/*
 * Builds an object tree shaped like a purchase order request: GetMMHeadXMLDTO wraps a request,
 * which wraps one purchase order holding an ID, a buyer posting date-time string, a list of items
 * and a separate single item. Each item has a product, a schedule line with delivery period and
 * quantity, and a price whose net unit price holds a base quantity unit code. All leaf values are
 * strings behind property wrappers, and every nested object is null until assigned.
 */
using System;
using System.Collections.Generic;
namespace TalraVia.DTO.MMHead
{
    public class GetMMHeadXMLDTO
    {
        GetMMHeadXMLPurchaseOrderRequest purchaseorderrequest;
        public GetMMHeadXMLPurchaseOrderRequest PurchaseOrderRequest { get { return purchaseorderrequest; } set { purchaseorderrequest = value; } }
    }
    public class GetMMHeadXMLPurchaseOrderRequest
    {
        GetMMHeadXMLPurchaseOrder purchaseorder;
        public GetMMHeadXMLPurchaseOrder PurchaseOrder { get { return purchaseorder; } set { purchaseorder = value; } }
    }
    public class GetMMHeadXMLPurchaseOrder
    {
        GetMMHeadXMLPurcaheOrder id;
        string buyerpostingdatetime;
        /// <summary>
        /// Item and SingleItem are independent: filling one does not populate the other, so code
        /// reading the order has to know which one was set.
        /// </summary>
        List<GetMMHeadXMLITEM> item;
        GetMMHeadXMLITEM singleitem;
        public GetMMHeadXMLPurcaheOrder ID { get { return id; } set { id = value; } }
        public string BuyerPostingDateTime { get { return buyerpostingdatetime; } set { buyerpostingdatetime = value; } }
        public List<GetMMHeadXMLITEM> Item { get { return item; } set { item = value; } }
        public GetMMHeadXMLITEM SingleItem { get { return singleitem; } set { singleitem = value; } }
    }
    public class GetMMHeadXMLITEM
    {
        GetMMHeadXMLProduct product;
        GetMMHeadXMLScheduleLine scheduleline;
        GetMMHeadXMLPrice price;
        public GetMMHeadXMLProduct Product { get { return product; } set { product = value; } }
        public GetMMHeadXMLScheduleLine ScheduleLine { get { return scheduleline; } set { scheduleline = value; } }
        public GetMMHeadXMLPrice Price { get { return price; } set { price = value; } }
    }
    public class GetMMHeadXMLProduct
    {
        string buyerid;
        string typecode;
        public string BuyerID { get { return buyerid; } set { buyerid = value; } }
        public string TypeCode { get { return typecode; } set { typecode = value; } }
        string note;
        public string Note { get { return note; } set { note = value; } }
    }
    public class GetMMHeadXMLScheduleLine
    {
        GetMMHeadXMDeliveryPeriod deliveryperiod;
        GetMMHeadXMLQuantity quantity;
        public GetMMHeadXMDeliveryPeriod DeliveryPeriod { get { return deliveryperiod; } set { deliveryperiod = value; } }
        public GetMMHeadXMLQuantity Quantity { get { return quantity; } set { quantity = value; } }
    }
    public class GetMMHeadXMDeliveryPeriod
    {
        string startdatetime;
        string enddatetime;
        public string StartDateTime { get { return startdatetime; } set { startdatetime = value; } }
        public string EndDateTime { get { return enddatetime; } set { enddatetime = value; } }
    }
    public class GetMMHeadXMLQuantity
    {
        /// <summary>
        /// Here the backing fields are upper-case and the properties lower-case (unitCode, text),
        /// the reverse of the other classes; the quantity itself is a string in text beside its
        /// unit code.
        /// </summary>
        string UNITCODE;
        string TEXT;
        public string unitCode { get { return UNITCODE; } set { UNITCODE = value; } }
        public string text { get { return TEXT; } set { TEXT = value; } }
    }
    /// <summary>
    /// The ID type holds only a text value, so the purchase order's ID is reached as
    /// PurchaseOrder.ID.text.
    /// </summary>
    public class GetMMHeadXMLPurcaheOrder
    {
        string TEXT;
        public string text { get { return TEXT; } set { TEXT = value; } }
    }
    public class GetMMHeadXMLPrice
    {
        GetMMHeadXMLNetUnitPrice netunitprice;
        public GetMMHeadXMLNetUnitPrice NetUnitPrice { get { return netunitprice; } set { netunitprice = value; } }
    }
    public class GetMMHeadXMLNetUnitPrice
    {
        GetMMHeadXMLBaseQuantity basequantity;
        public GetMMHeadXMLBaseQuantity BaseQuantity { get { return basequantity; } set { basequantity = value; } }
    }
    /// <summary>
    /// BaseQuantity carries only a unit code and no amount; the price value itself has no field
    /// anywhere in this tree.
    /// </summary>
    public class GetMMHeadXMLBaseQuantity
    {
        string UNITCODE;
        public string unitCode { get { return UNITCODE; } set { UNITCODE = value; } }
    }
}
