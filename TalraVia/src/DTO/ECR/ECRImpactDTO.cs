/*
 * Describes one impact line of an ECR: the item, SKU, store, work center or party branch affected,
 * a quantity, and the document and transaction type involved. Most reference ids start at -1 and
 * the expected date is taken when the object is built, while the other fields take type defaults.
 * All properties simply pass values through.
 */
using System;

namespace TalraVia.DTO.ECR;

public class ECRImpactDTO

{
    private int ecrimpactid;
    /// <summary>
    /// This id and the other ids initialized to -1 read -1 until assigned, while ecrimpactid starts
    /// at 0.
    /// </summary>
    private int ecrid = -1;
    private byte ecrimpactisecrecn;
    private short ecrimpactslno;
    private byte ecrimpacttype;
    private int itemid = -1;
    private string itemcode;
    private string itemname;
    private int skuid = -1;
    private string skucode;
    private string skuname;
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
    /// Both quantities are double, so decimal fractions are approximate: 0.1 + 0.2 stored here
    /// reads as 0.30000000000000004.
    /// </summary>
    private double ecrimpactquantity;
    private double ecrimpactecritemquantity;
    /// <summary>
    /// The object header type, object type, header and object ids have no initializer, so they read
    /// 0 when unset.
    /// </summary>
    private int ecrimpactobjectheadertypeid;
    private int ecrimpactobjecttypeid;
    private int ecrimpactobjectheaderid;
    private int ecrimpactobjectid;
    private int biztransactiontypeid = -1;
    private string biztransactiontypecode;
    private string biztransactiontypename;
    private string ecrimpactdocumentnumber;
    /// <summary>
    /// The document date has no initializer and reads DateTime.MinValue until it is set.
    /// </summary>
    private DateTime ecrimpactdocumentdate;
    /// <summary>
    /// DateTime.Now is read separately for each new instance, in local time, so two objects built a
    /// moment apart get different expected dates rather than one shared value.
    /// </summary>
    private DateTime ecrimpactexpecteddate = DateTime.Now;
    /// <summary>
    /// Action and type are byte codes; nothing here checks their range or meaning.
    /// </summary>
    private byte ecrimpactecraction;
    private string ecrimpactremarks;

    public int ECRImpactId { get => ecrimpactid; set => ecrimpactid = value; }

    public int ECRId { get => ecrid; set => ecrid = value; }

    public byte ECRImpactIsECRECN { get => ecrimpactisecrecn; set => ecrimpactisecrecn = value; }

    public short ECRImpactSlno { get => ecrimpactslno; set => ecrimpactslno = value; }

    public byte ECRImpactType { get => ecrimpacttype; set => ecrimpacttype = value; }

    public int ItemId { get => itemid; set => itemid = value; }

    public string ItemCode { get => itemcode; set => itemcode = value; }

    public string ItemName { get => itemname; set => itemname = value; }

    public int SkuId { get => skuid; set => skuid = value; }

    public string SkuCode { get => skucode; set => skucode = value; }

    public string SkuName { get => skuname; set => skuname = value; }

    public int StoreId { get => storeid; set => storeid = value; }

    public string StoreCode { get => storecode; set => storecode = value; }

    public string StoreName { get => storename; set => storename = value; }

    public int WorkCenterId { get => workcenterid; set => workcenterid = value; }

    public string WorkCenterCode { get => workcentercode; set => workcentercode = value; }

    public string WorkCenterName { get => workcentername; set => workcentername = value; }

    public int PartyBranchId { get => partybranchid; set => partybranchid = value; }

    public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }

    public string PartyBranchName { get => partybranchname; set => partybranchname = value; }

    public double ECRImpactQuantity { get => ecrimpactquantity; set => ecrimpactquantity = value; }

    public double ECRImpactECRItemQuantity { get => ecrimpactecritemquantity; set => ecrimpactecritemquantity = value; }

    public int ECRImpactObjectHeaderTypeId { get => ecrimpactobjectheadertypeid; set => ecrimpactobjectheadertypeid = value; }

    public int ECRImpactObjectTypeId { get => ecrimpactobjecttypeid; set => ecrimpactobjecttypeid = value; }

    public int ECRImpactObjectHeaderId { get => ecrimpactobjectheaderid; set => ecrimpactobjectheaderid = value; }

    public int ECRImpactObjectId { get => ecrimpactobjectid; set => ecrimpactobjectid = value; }

    public int BIZTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }

    public string BIZTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }

    public string BIZTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }

    public string ECRImpactDocumentNumber { get => ecrimpactdocumentnumber; set => ecrimpactdocumentnumber = value; }

    public DateTime ECRImpactDocumentDate { get => ecrimpactdocumentdate; set => ecrimpactdocumentdate = value; }

    public byte ECRImpactECRAction { get => ecrimpactecraction; set => ecrimpactecraction = value; }

    public string ECRImpactRemarks { get => ecrimpactremarks; set => ecrimpactremarks = value; }
    /// <summary>
    /// This property is backed by the field initialized with DateTime.Now, so unlike the document
    /// date it never starts at DateTime.MinValue.
    /// </summary>
    public DateTime ECRImpactExpectedDate { get => ecrimpactexpecteddate; set => ecrimpactexpecteddate = value; }
}
