/*
 * Holds one item line of an ECR, linking an item to a parent or child item with conversion
 * factors, a linked ECR id, a reason, remarks and flags. Fields pass straight through their
 * properties, and several ids start at -1 instead of 0.
 */
namespace TalraVia.DTO.ECR;

public class ECRItemDTO
{
    private int ecritemid;
    /// <summary>
    /// ecrid, itemid, the parent/child id, linkecrid and reasonid all start at -1 on each new
    /// object, while ecritemid starts at 0.
    /// </summary>
    private int ecrid = -1;
    private short ecritemslno;
    private byte ecritemlevel;
    private int itemid = -1;
    /// <summary>
    /// The ItemCode and ItemName properties read and write these ecritem-prefixed fields.
    /// </summary>
    private string ecritemitemcode;
    private string ecritemitemname;
    private int ecritemparentchildid = -1;
    private string ecritemparentchildcode;
    private string ecritemparentchildname;
    /// <summary>
    /// Both conversions are double and read 0 when they have not been set.
    /// </summary>
    private double ecritemconversion;
    private double ecritemecrconversion;
    /// <summary>
    /// ECRItemIsRaiseECR and ECRItemIsLock are bytes rather than bools, so values other than 0 and
    /// 1 can be stored.
    /// </summary>
    private byte ecritemisraiseecr;
    private int linkecrid = -1;
    private int reasonid = -1;
    private string reasoncode;
    private string reasonname;
    private string ecritemremarks;
    private byte ecritemislock;

    public int ECRItemId { get => ecritemid; set => ecritemid = value; }

    public int ECRId { get => ecrid; set => ecrid = value; }

    public short ECRItemSlno { get => ecritemslno; set => ecritemslno = value; }

    public byte ECRItemLevel { get => ecritemlevel; set => ecritemlevel = value; }

    public int ItemId { get => itemid; set => itemid = value; }

    public string ItemCode { get => ecritemitemcode; set => ecritemitemcode = value; }

    public string ItemName { get => ecritemitemname; set => ecritemitemname = value; }

    public int ParentChildId { get => ecritemparentchildid; set => ecritemparentchildid = value; }

    public string ParentChildCode { get => ecritemparentchildcode; set => ecritemparentchildcode = value; }

    public string ParentChildName { get => ecritemparentchildname; set => ecritemparentchildname = value; }

    public double ECRItemConversion { get => ecritemconversion; set => ecritemconversion = value; }

    public double ECRItemECRConversion { get => ecritemecrconversion; set => ecritemecrconversion = value; }

    public byte ECRItemIsRaiseECR { get => ecritemisraiseecr; set => ecritemisraiseecr = value; }

    public int LinkECRId { get => linkecrid; set => linkecrid = value; }

    public int ReasonId { get => reasonid; set => reasonid = value; }

    public string ReasonCode { get => reasoncode; set => reasoncode = value; }

    public string ReasonName { get => reasonname; set => reasonname = value; }

    public string ECRItemRemarks { get => ecritemremarks; set => ecritemremarks = value; }

    public byte ECRItemIsLock { get => ecritemislock; set => ecritemislock = value; }
}
