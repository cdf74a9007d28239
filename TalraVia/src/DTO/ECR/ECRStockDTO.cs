/*
 * Describes one stock line of an ECR: the item and SKU, the store, work center or party branch
 * holding it, location and ownership types, quantities, an action code and remarks. Values pass
 * straight through properties, and the reference ids start at -1.
 */
namespace TalraVia.DTO.ECR;

public class ECRStockDTO
{
    private int ecrstockid;
    /// <summary>
    /// The ids initialized to -1 stay -1 until they are set, while ecrstockid starts at 0.
    /// </summary>
    private int ecrid = -1;
    private byte ecrstockisecrecn;
    private short ecrstockslno;
    private byte ecrstocktype;
    private int itemid = -1;
    private string itemcode;
    private string itemname;
    private int skuid = -1;
    private string skucode;
    private string skuname;
    /// <summary>
    /// Location and ownership types are byte codes with no range check. The property for the first
    /// one is named ECRStocklocationtype.
    /// </summary>
    private byte ecrstocklocationtype;
    private byte ecrstockownershiptype;
    private int storeid = -1;
    private string storecode;
    private string storename;
    private int workcenterid = -1;
    private string workcentercode;
    private string workcentername;
    private int partybranchid = -1;
    private string partybranchcode;
    private string partybranchname;
    /// <summary>
    /// Quantities are double, matching ECRImpactDTO rather than the decimal quantities of the
    /// report DTOs, so fractional values are approximate.
    /// </summary>
    private double ecrstockquantity;
    private double ecrstockecritemquantity;
    /// <summary>
    /// The action is a byte code that is stored exactly as given.
    /// </summary>
    private byte ecrstockecraction;
    private string ecrstockremarks;

    public int ECRStockId { get => ecrstockid; set => ecrstockid = value; }

    public int ECRId { get => ecrid; set => ecrid = value; }

    public byte ECRStockIsECRECN { get => ecrstockisecrecn; set => ecrstockisecrecn = value; }

    public short ECRStockSlno { get => ecrstockslno; set => ecrstockslno = value; }

    public byte ECRStockType { get => ecrstocktype; set => ecrstocktype = value; }

    public int ItemId { get => itemid; set => itemid = value; }

    public string ItemCode { get => itemcode; set => itemcode = value; }

    public string ItemName { get => itemname; set => itemname = value; }

    public int SkuId { get => skuid; set => skuid = value; }

    public string SkuCode { get => skucode; set => skucode = value; }

    public string SkuName { get => skuname; set => skuname = value; }

    public byte ECRStocklocationtype { get => ecrstocklocationtype; set => ecrstocklocationtype = value; }

    public byte ECRStockOwnershipType { get => ecrstockownershiptype; set => ecrstockownershiptype = value; }

    public int StoreId { get => storeid; set => storeid = value; }

    public string StoreCode { get => storecode; set => storecode = value; }

    public string StoreName { get => storename; set => storename = value; }

    public int WorkCenterId { get => workcenterid; set => workcenterid = value; }

    public string WorkCenterCode { get => workcentercode; set => workcentercode = value; }

    public string WorkCenterName { get => workcentername; set => workcentername = value; }

    public int PartyBranchId { get => partybranchid; set => partybranchid = value; }

    public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }

    public string PartyBranchName { get => partybranchname; set => partybranchname = value; }

    public double ECRStockQuantity { get => ecrstockquantity; set => ecrstockquantity = value; }

    public double ECRStockECRItemQuantity { get => ecrstockecritemquantity; set => ecrstockecritemquantity = value; }

    public byte ECRStockECRAction { get => ecrstockecraction; set => ecrstockecraction = value; }

    public string ECRStockRemarks { get => ecrstockremarks; set => ecrstockremarks = value; }
}
