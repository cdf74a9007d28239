/*
 * Holds one pending PO line for the ECR and ECN report: order number and date, store, OU and SKU
 * with their codes and names, and a quantity. All of these are plain properties with no logic.
 */
using System;

namespace TalraVia.DTO.ECR;

public class PendingPODTO
{
    /// <summary>
    /// Unlike the ECR DTOs, the ids here have no -1 initializer. An unset store, OU or SKU id reads
    /// 0, and an unset order date reads DateTime.MinValue.
    /// </summary>
    private string ordernumber;
    private DateTime orderdate;
    private int storeid;
    private string storecode;
    private string storename;
    private int ouid;
    private string oucode;
    private string ouname;
    private int skuid;
    private string skucode;
    private string skuname;
    /// <summary>
    /// The quantity is decimal, so it adds exactly with the decimal quantities of ECRECNReportDTO.
    /// </summary>
    private decimal quantity;

    public string OrderNumber { get => ordernumber; set => ordernumber = value; }

    public DateTime OrderDate { get => orderdate; set => orderdate = value; }

    public int StoreId { get => storeid; set => storeid = value; }

    public string StoreCode { get => storecode; set => storecode = value; }

    public string StoreName { get => storename; set => storename = value; }

    public int OUId { get => ouid; set => ouid = value; }

    public string OUCode { get => oucode; set => oucode = value; }

    public string OUName { get => ouname; set => ouname = value; }

    public int SKUId { get => skuid; set => skuid = value; }

    public string SKUCode { get => skucode; set => skucode = value; }

    public string SKUName { get => skuname; set => skuname = value; }

    public decimal Quantity { get => quantity; set => quantity = value; }
}
