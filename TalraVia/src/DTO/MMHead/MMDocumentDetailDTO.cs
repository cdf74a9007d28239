/*
 * Holds one detail line of a document as a flat, mutable record. Several hundred private fields
 * are each exposed through a public property whose getter returns the field and whose setter
 * overwrites it, with no validation, conversion or derived value anywhere. The line carries copies
 * of related data: item, SKU, unit, pack, rate and tax columns, four stacked levels of
 * predecessor-document columns, two levels of next-adjustment columns and a large block of
 * debit/credit note columns. It also holds List properties of child DTOs. Because no property
 * reads another, callers must write every total, converted amount and calculated value themselves.
 * Only four fields start with a non-default value; lists start null and dates start at
 * DateTime.MinValue.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using TalraVia.DTO.PackingSlip;
using TalraVia.DTO.Item;
using System.Xml.Serialization;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Declares no base class, constructor or attributes, so instances come only from the
    /// compiler-supplied public parameterless constructor, which runs the four field initializers
    /// below. A few properties are virtual, so a derived class can replace their get/set behaviour
    /// while every other property stays fixed. Instances are reference objects: handing one to
    /// another method shares the same state, and a later setter call is seen by every holder of the
    /// reference.
    /// </summary>
    public class MMDocumentDetailDTO
    {
        /// <summary>
        /// Line identity. It starts at 0 on a new instance, so MMDetailId reports 0 for a line that
        /// has never been assigned an id; nothing here allocates or checks ids.
        /// </summary>
        private int mmdetailid;
        /// <summary>
        /// Header-level document columns repeated on each line. They are plain copies with no link
        /// back to any header object, so changing DocumentPartyId here leaves DocumentPartyName,
        /// the branch columns and every other line's copy untouched.
        /// </summary>
        private int documentid;
        private int documentbiztransactiontypeid;
        private int documentpartyid;
        /// <summary>
        /// The branch id and branch name are declared between the party id and the party name;
        /// declaration order has no effect because each property names its own field.
        /// </summary>
        private int documentpartybranchid;
        private string documentpartybranchname;
        private string documentpartyname;
        private int documentmerchandiserid;
        private string documentmerchandisername;
        /// <summary>
        /// The duty-paid bill is stored as a free-text number plus a DateTime. On a new instance
        /// the date is DateTime.MinValue, which callers must tell apart from a real bill date.
        /// </summary>
        private string documentdutypaidbillnumber;
        private DateTime documentdutypaidbilldate;
        /// <summary>
        /// Each address is an int id followed by three free-text lines. They are separate fields,
        /// so assigning a new DocumentBillToAddressId leaves the previous address lines in place
        /// until those setters are called too; the same holds for the ship-to block starting at
        /// documentshiptoaddressid.
        /// </summary>
        private int documentbilltoaddressid;
        private string documentbilltoaddressline1;
        private string documentbilltoaddressline2;
        private string documentbilltoaddressline3;
        private int documentshiptoaddressid;
        private string documentshiptoaddressline1;
        private string documentshiptoaddressline2;
        private string documentshiptoaddressline3;
        /// <summary>
        /// Document number as text; no format or length rule is applied on assignment.
        /// </summary>
        private string documentnumber;
        /// <summary>
        /// Serial number of the line held as a short, so it ranges from -32768 to 32767. Assigning
        /// an int needs an explicit cast, and an unchecked (short)40000 wraps to -25536. The
        /// predecessor serial-number fields further down are int, so copying one of them back into
        /// this field needs the same cast.
        /// </summary>
        private short mmdetailslno;
        /// <summary>
        /// Item master columns copied onto the line; id, code, names and description are
        /// independent and nothing here checks that they refer to the same item.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string drawingnumber;
        private string itemdescription;
        /// <summary>
        /// Two revision columns with different types: itemrevisionnumber is free text, while
        /// drawingrevisionnumber is a byte limited to 0–255. Comparing or copying one into the
        /// other needs an explicit conversion.
        /// </summary>
        private string itemrevisionnumber;
        private byte drawingrevisionnumber;
        /// <summary>
        /// Held as decimal, while packconversionfactor, mmdetailquantityconversion and
        /// mmdetailrateconversion are double. C# has no implicit conversion between decimal and
        /// double, so combining them needs a cast, e.g. (double)ConversionFactor *
        /// PackConversionFactor.
        /// </summary>
        private decimal conversionfactor;
        /// <summary>
        /// Duty tariff and duty drawback columns, each an int id with code, name and, for the
        /// tariff, remarks text. The GST tariff and GST drawback columns further down are separate
        /// fields with parallel names; setting one set does not fill the other.
        /// </summary>
        private int itemdutytariffid;
        private string itemdutytariffcode;
        private string itemdutytariffname;
        private string itemdutytariffremarks;
        private int itemdutydrawbackid;
        private string itemdutydrawbackcode;
        private string itemdutydrawbackname;
        private int itemdutydrawbacktypeid;
        /// <summary>
        /// Item classification as three id/code/name triples: group, category and subcategory. No
        /// parent-child consistency is enforced between them.
        /// </summary>
        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        private int itemsubcategoryid;
        private string itemsubcategorycode;
        private string itemsubcategoryname;
        /// <summary>
        /// Revision validity window as two DateTimes. Both default to DateTime.MinValue, and
        /// nothing checks that itemrevisedfrom is not after itemrevisedto.
        /// </summary>
        private DateTime itemrevisedfrom;
        private DateTime itemrevisedto;
        /// <summary>
        /// Lead time, MRP rate and weight as doubles. itemmrprate is a different field from mrprate
        /// further down, and itemweight is different from skuweight and from the per-line weights;
        /// each holds only what was last assigned to it.
        /// </summary>
        private double processingleadtime;
        private double itemmrprate;
        private double itemweight;
        /// <summary>
        /// Brand and model columns. The model carries its own default CMS id and image URL, which
        /// are separate from the item-level itemdefaultcmsid and itemimageviewurl.
        /// </summary>
        private int itembrandid;
        private string itembrandcode;
        private string itembrandname;
        private int itemmodelid;
        private string itemmodelcode;
        private string itemmodelname;
        private string itemmodelshortname;
        private string itemmodeldefaultcmsid;
        private string itemmodelimageviewurl;
        /// <summary>
        /// The tolerance is split into a byte type code and a double value. The class does not
        /// interpret the type, so the same value (e.g. 5) is stored unchanged whatever type
        /// accompanies it.
        /// </summary>
        private byte itemtollerancetype;
        private double itemtollerancevalue;
        /// <summary>
        /// Material account, material group and process group, each as an id/code/name triple
        /// copied from elsewhere.
        /// </summary>
        private int itemmaterialaccountid;
        private string itemmaterialaccountcode;
        private string itemmaterialaccountname;
        private int itemmaterialgroupid;
        private string itemmaterialgroupcode;
        private string itemmaterialgroupname;
        private int itemprocessgroupid;
        private string itemprocessgroupcode;
        private string itemprocessgroupname;
        /// <summary>
        /// Item switches stored as bytes rather than bool. Any value from 0 to 255 is accepted, so
        /// the class itself does not hold them to 0 and 1; code that tests for == 1 and code that
        /// tests for != 0 disagree on a value such as 2.
        /// </summary>
        private byte itemisfreeapplicable;
        private byte itemisbatchstock;
        private byte itemisuniquebatch;
        private byte itemispackingsdetailsrequired;
        /// <summary>
        /// Id of the item's UOM set; the individual transaction, rate, purchase and stock UOMs are
        /// stored separately and are not derived from it.
        /// </summary>
        private int itemuomsetid;
        /// <summary>
        /// Lead time as a short (-32768 to 32767), unlike processingleadtime above, which is a
        /// double; the two cannot be assigned to each other without a cast.
        /// </summary>
        private short itemleadtime;
        private string itemdefaultcmsid;
        private string itemimageviewurl;
        /// <summary>
        /// Stock-posting switch for the item, another byte flag with the full 0–255 range.
        /// </summary>
        private byte itemisstockposting;
        private double itemlastpurchaserate;
        /// <summary>
        /// GST item columns: byte type codes for GST, ITC and tariff type, a tariff
        /// id/code/name/remarks set, a GST drawback id/code/name/type set and a GST table
        /// id/code/name set. All are stored as given; no lookup happens here.
        /// </summary>
        private byte itemgsttype;
        private byte itemitctype;
        private int itemgsttariffid;
        private string itemgsttariffcode;
        private string itemgsttariffname;
        private string itemgsttariffremarks;
        private int itemgstdutydrawbackid;
        private string itemgstdutydrawbackcode;
        private string itemgstdutydrawbackname;
        private int itemgstdutydrawbacktypeid;
        private byte itemgsttarifftype;
        private int itemgsttableid;
        private string itemgsttablecode;
        private string itemgsttablename;
        /// <summary>
        /// Item type as id, code, name and remarks.
        /// </summary>
        private int itemtypeid;
        private string itemtypecode;
        private string itemtypename;
        private string itemtyperemarks;
        private string qualityplanreferenceno;
        /// <summary>
        /// Held as decimal, unlike the SKU dimensions below, which are double; mixing them in one
        /// expression needs a cast.
        /// </summary>
        private decimal itembreath;
        /// <summary>
        /// Size set attached to the item. It is distinct from the sizesetid, sizesetcode and
        /// sizesetname fields near the end of the class, so the two sets can hold different values
        /// at once.
        /// </summary>
        private int itemsizesetid;
        private string itemsizesetcode;
        private string itemsizesetname;
        /// <summary>
        /// SKU columns. Count, colour, process and brand each come as id/code/name, followed by
        /// free-text price point, grade, season and specs.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;
        private int skucountid;
        private string skucountcode;
        private string skucountname;
        private int skucolorid;
        private string skucolorcode;
        private string skucolorname;
        private int skuprocessid;
        private string skuprocesscode;
        private string skuprocessname;
        private string skuprocessremarks;
        private int skuitembrandid;
        private string skuitembrandcode;
        private string skuitembrandname;
        private string skupricepoint;
        private string skugrade;
        private string skuseason;
        private string skuspecs;
        /// <summary>
        /// SKU physical measures as doubles. They do not feed any weight or size total in this
        /// class.
        /// </summary>
        private double skureed;
        private double skupick;
        private double skuends;
        private double skuwidth;
        private double skuheight;
        private double skulength;
        private double skuweight;
        private double skuthickness;
        /// <summary>
        /// Free-text product description for the line, separate from itemdescription and from the
        /// alias description.
        /// </summary>
        private string mmdetailproductdescription;
        /// <summary>
        /// Quantity columns here are double, while NextAdjQuantity, FreeQuantity,
        /// TotalPendingQuantity, LastPurchaseQty and CurrentStock are decimal. Moving a value
        /// between the two families needs an explicit cast, and double can carry binary rounding
        /// such as 0.1 + 0.2 giving 0.30000000000000004.
        /// </summary>
        private double mmdetailtransactionquantity;
        /// <summary>
        /// Transaction unit. transactionuomnoofdecimals is a byte count and does not round any
        /// quantity held in this class.
        /// </summary>
        private int transactionuomid;
        private string transactionuomcode;
        private string transactionuomname;
        private byte transactionuomnoofdecimals;
        /// <summary>
        /// Excess allowance as a byte type and a double percentage; no quantity is adjusted by it
        /// here.
        /// </summary>
        private byte mmdetailitemexcesstype;
        private double mmdetailitemexcesspercentage;
        /// <summary>
        /// Quantity conversion chain: transaction-actual quantity, conversion type, conversion
        /// factor and the actual quantity. Each is a separate field, so setting transaction
        /// quantity 10 and conversion 2.5 leaves mmdetailactualquantity at whatever it held before,
        /// 0 on a new instance.
        /// </summary>
        private double mmdetailtransactionactualquantity;
        private byte mmdetailquantityconversiontype;
        private double mmdetailquantityconversion;
        private double mmdetailactualquantity;
        /// <summary>
        /// Stock-posting type and the quantity actually posted, both stored independently of the
        /// actual quantity above.
        /// </summary>
        private byte mmdetailstockposttype;
        private double mmdetailitempostedquantity;
        /// <summary>
        /// Pack columns: pack quantity, pack id/code/name and a double conversion factor.
        /// mmdetailtransactionrate sits between them but belongs to the rate group;
        /// packconversiontype follows it.
        /// </summary>
        private double mmdetailpackquantity;
        private int packid;
        private string packcode;
        private string packname;
        private double packconversionfactor;
        private double mmdetailtransactionrate;
        private byte packconversiontype;
        /// <summary>
        /// Rate unit, which can differ from the transaction unit because each has its own
        /// id/code/name/decimals fields.
        /// </summary>
        private int transactionrateuomid;
        private string transactionrateuomcode;
        private string transactionrateuomname;
        private byte transactionrateuomnoofdecimals;
        /// <summary>
        /// Rate conversion type and factor, then the rate in FC. No property multiplies them out;
        /// the result, if any, has to be written to another field by the caller.
        /// </summary>
        private byte mmdetailrateconversiontype;
        private double mmdetailrateconversion;
        private double mmdetailratefc;
        /// <summary>
        /// Transaction currency columns. The currency decimal setting is kept as a string, so
        /// numeric use requires parsing by the caller.
        /// </summary>
        private int transactioncurrencyid;
        private string transactioncurrencycode;
        private string transactioncurrencyname;
        private string transactioncurrencysymbol;
        private string transactioncurrencyfull;
        private string transactioncurrencycurrencydecimal;
        /// <summary>
        /// Currency conversion factor for the line. Setting MMDetailRateFC to 10 and this to 80
        /// does not make MMDetailRate 800; MMDetailRate keeps its own assigned value.
        /// </summary>
        private double mmdetailtransactioncurrencyconversion;
        /// <summary>
        /// Rate, discount and cost columns. The discount percentage and discount amount are
        /// separate fields, so a 10% percentage on a rate of 50 does not fill a discount amount of
        /// 5.
        /// </summary>
        private double mmdetailrate;
        private double mmdetaildiscountpercentage;
        private double mmdetaildiscountamount;
        private double mmdetailitembasiccost;
        private double mmdetailitemminus;
        /// <summary>
        /// Plus/minus adjustments, the "mother" plus/minus pair, and the net, realisation, net-cost
        /// and posted-cost values; every one is stored, none is computed.
        /// </summary>
        private double mmdetailitemplus;
        private double mmdetailitemmotherminus;
        private double mmdetailitemmotherplus;
        private double mmdetailitemnetvalue;
        private double mmdetailitemrealisationvalue;
        private double mmdetailitemnetcost;
        private double mmdetailitempostedcost;
        private string mmdetailremarks;
        /// <summary>
        /// Account columns, including a byte bill-allocation type and a byte TDS switch with the
        /// usual 0–255 byte range.
        /// </summary>
        private int accountid;
        private string accountcode;
        private string accountname;
        private int accountaccountgroupid;
        private byte accountbillallocationtype;
        private byte accountistdsapplicable;
        /// <summary>
        /// Kit columns: byte kit type, int kit id and a byte generated-line switch.
        /// </summary>
        private byte mmdetailkittype;
        private int mmdetailkitid;
        private byte mmdetailisgeneratedline;
        /// <summary>
        /// Gross weight and basic value for the line, both double and both unrelated to the item or
        /// SKU weights above.
        /// </summary>
        private double mmdetailitemgrossweight;
        private double mmdetailitembasicvalue;
        /// <summary>
        /// Loading slip id, grace days as a short, required and planned delivery dates, routing id
        /// and detail-charges id. Neither date is checked against the other, and both start at
        /// DateTime.MinValue.
        /// </summary>
        private int mmdetailloadingslipid;
        private short mmdetailgracedays;
        private DateTime mmdetailrequireddeliverydate;
        private DateTime mmdetailplandeliverydate;
        private int mmdetailroutingid;
        private int mmdetaildetailchargesid;
        /// <summary>
        /// Already-procured, good, rejected, rework and other quantities. These are line-level
        /// fields, distinct from stockrejectedquantity, stockreworkquantity and stockotherquantity
        /// further down.
        /// </summary>
        private double mmdetailalreadyprocuredquantity;
        private double mmdetailgoodquantity;
        private double mmdetailrejectedquantity;
        private double mmdetailreworkquantity;
        private double mmdetailotherquantity;
        /// <summary>
        /// First predecessor level: 15 fields covering number, id, date, reference and party
        /// reference with dates, detail id, modified-by and modified-on, four quantities and a
        /// detail serial number. The next three levels repeat the same 15 names with an extra Pre
        /// prefix each time and hold fully separate values.
        /// </summary>
        private string predocumentnumber;
        private int predocumentid;
        private DateTime predocumentdate;
        private string predocumentreferencenumber;
        private DateTime predocumentreferencedate;
        private string predocumentpartyreferencenumber;
        private DateTime predocumentpartyreferencedate;
        private int predocumentdetailid;
        private string predocumentmodifiedby;
        private DateTime predocumentmodifiedon;
        /// <summary>
        /// The four quantities of this level are allocation, transaction, transaction-actual and
        /// actual; none is derived from the line's own quantities.
        /// </summary>
        private double preallocationquantity;
        private double pretransactionquantity;
        private double pretransactionactualquantity;
        private double preactualquantity;
        /// <summary>
        /// Detail serial number at this level is int, not short like mmdetailslno, so values above
        /// 32767 fit here but need a narrowing cast to go into MMDetailSlNo.
        /// </summary>
        private int predocumentdetailslno;
        /// <summary>
        /// Second predecessor level: the same 15 fields as the first level with a PrePre prefix.
        /// </summary>
        private string prepredocumentnumber;
        private int prepredocumentid;
        private DateTime prepredocumentdate;
        private string prepredocumentreferencenumber;
        private DateTime prepredocumentreferencedate;
        private string prepredocumentpartyreferencenumber;
        private DateTime prepredocumentpartyreferencedate;
        private int prepredocumentdetailid;
        private string prepredocumentmodifiedby;
        private DateTime prepredocumentmodifiedon;
        private double prepreallocationquantity;
        private double prepretransactionquantity;
        private double prepretransactionactualquantity;
        private double prepreactualquantity;
        private int prepredocumentdetailslno;
        /// <summary>
        /// Third predecessor level: the same 15 fields with a PrePrePre prefix.
        /// </summary>
        private string preprepredocumentnumber;
        private int preprepredocumentid;
        private DateTime preprepredocumentdate;
        private string preprepredocumentreferencenumber;
        private DateTime preprepredocumentreferencedate;
        private string preprepredocumentpartyreferencenumber;
        private DateTime preprepredocumentpartyreferencedate;
        private int preprepredocumentdetailid;
        private string preprepredocumentmodifiedby;
        private DateTime preprepredocumentmodifiedon;
        private double preprepreallocationquantity;
        private double preprepretransactionquantity;
        private double preprepretransactionactualquantity;
        private double preprepreactualquantity;
        private int preprepredocumentdetailslno;
        /// <summary>
        /// Fourth and deepest predecessor level: the same 15 fields with a PrePrePrePre prefix. No
        /// further level exists in this class.
        /// </summary>
        private string prepreprepredocumentnumber;
        private int prepreprepredocumentid;
        private DateTime prepreprepredocumentdate;
        private string prepreprepredocumentreferencenumber;
        private DateTime prepreprepredocumentreferencedate;
        private string prepreprepredocumentpartyreferencenumber;
        private DateTime prepreprepredocumentpartyreferencedate;
        private int prepreprepredocumentdetailid;
        private string prepreprepredocumentmodifiedby;
        private DateTime prepreprepredocumentmodifiedon;
        private double prepreprepreallocationquantity;
        private double prepreprepretransactionquantity;
        private double prepreprepretransactionactualquantity;
        private double prepreprepreactualquantity;
        private int prepreprepredocumentdetailslno;
        /// <summary>
        /// Variance type code and the allocation id the line was loaded from.
        /// </summary>
        private byte mmdetailvariancetype;
        private int loadfromallocationid;
        /// <summary>
        /// Duty amount, balance quantity and balance duty as doubles. None of them is reduced
        /// automatically when quantities change.
        /// </summary>
        private double mmdetaildutyamount;
        private double mmdetailbalancequantity;
        private double mmdetailbalanceduty;
        /// <summary>
        /// Detail id of the allotted document line; it is separate from the alloted* object columns
        /// further down.
        /// </summary>
        private int alloteddocumentdetailid;
        /// <summary>
        /// Gross, basic, plus/minus and other plus/minus values in FC, plus cost value, weights and
        /// realisation and net values. The FC and non-FC versions are independent fields, so
        /// neither is converted from the other.
        /// </summary>
        private double mmdetailitemgrossvalue;
        private double mmdetailitemgrossvaluefc;
        private double mmdetailitembasicvaluefc;
        private double mmdetailitemamountplusfc;
        private double mmdetailitemamountminusfc;
        private double mmdetailitemotheramountplusfc;
        private double mmdetailitemotheramountminusfc;
        private double mmdetailitemcostvalue;
        /// <summary>
        /// Net and tare weights for the line. They sit among the value fields but are unrelated to
        /// them; gross weight is mmdetailitemgrossweight above.
        /// </summary>
        private double mmdetailitemnetweight;
        private double mmdetailitemtareweight;
        private double mmdetailitemcostvaluefc;
        private double mmdetailitemrealisationvaluefc;
        private double mmdetailitemnetvaluefc;
        /// <summary>
        /// Pack and lot switches held as int rather than byte, so byte flags assign to them
        /// implicitly, but assigning them back to a byte field needs a cast.
        /// </summary>
        private int packyes;
        private int lotrequired;
        /// <summary>
        /// Previous quantity of the line as a double; the class keeps it only as a stored value and
        /// never compares it with the current quantity.
        /// </summary>
        private double oldquantity;
        /// <summary>
        /// Quality columns: record type, sample count and status as bytes, debit and credit rates
        /// as doubles, and free-text remarks.
        /// </summary>
        private byte mmdetailqualityrecordtype;
        private byte mmdetailnumberofsamples;
        private byte mmdetailqualitystatus;
        private double mmdetailqualitydebitrate;
        private double mmdetailqualitycreditrate;
        private string mmdetailqualityremarks;
        /// <summary>
        /// Debit/credit status as a byte; the drcr* fields that follow are not cleared or filled
        /// according to it.
        /// </summary>
        private byte mmdetaildrcrstatus;
        /// <summary>
        /// Debit/credit note block: note id and number, then the note's organisational unit with
        /// its company, branch, division and currency. All are stored flat on the line rather than
        /// as a nested object.
        /// </summary>
        private int drcrnoteid;
        private string drcrnotenumber;
        private int drcrouid;
        private string drcroucode;
        private string drcrouname;
        private string drcroushortname;
        /// <summary>
        /// Over-lock date of the debit/credit OU, a DateTime that defaults to DateTime.MinValue.
        /// </summary>
        private DateTime drcrouoverlockdate;
        private int drcroucompanyid;
        private string drcroucompanycode;
        private string drcroucompanyname;
        private string drcroucompanyshortname;
        private int drcroubranchid;
        private string drcroubranchcode;
        private string drcroubranchname;
        private string drcroubranchshortname;
        private int drcroudivisionid;
        private string drcroudivisioncode;
        private string drcroudivisionname;
        private string drcroudivisionshortname;
        /// <summary>
        /// The OU's currency columns, with the decimal setting stored as a string, as for the
        /// transaction currency.
        /// </summary>
        private int drcroucurrencyid;
        private string drcroucurrencycode;
        private string drcroucurrencyname;
        private string drcroucurrencysymbol;
        private string drcroucurrencyfull;
        private string drcroucurrencydecimal;
        /// <summary>
        /// Period id/code/name with from and to dates; nothing checks that drcrdate falls inside
        /// them.
        /// </summary>
        private int drcrperiodid;
        private string drcrperiodcode;
        private string drcrperiodname;
        private DateTime drcrperiodfrom;
        private DateTime drcrperiodto;
        /// <summary>
        /// Business transaction type for the debit/credit note with its class, subclass and
        /// transaction id/code/name triples, a byte delivery-tracking switch and a store id.
        /// </summary>
        private int drcrbiztransactiontypeid;
        private string drcrbiztransactiontypecode;
        private string drcrbiztransactiontypename;
        private int drcrbiztransactiontypeclassid;
        private string drcrbiztransactiontypeclasscode;
        private string drcrbiztransactiontypeclassname;
        private int drcrbiztransactiontypesubclassid;
        private string drcrbiztransactiontypesubclasscode;
        private string drcrbiztransactiontypesubclassname;
        private int drcrbiztransactiontypebiztransactionid;
        private string drcrbiztransactiontypebiztransactioncode;
        private string drcrbiztransactiontypebiztransactionname;
        private byte drcrbiztransactiontypeisdeliverytracking;
        private int drcrbiztransactiontypestoreid;
        /// <summary>
        /// Note date, amounts in base and FC, note and reference numbers, and reference date. The
        /// two amounts are independent doubles, and neither is converted from the other.
        /// </summary>
        private DateTime drcrdate;
        private double drcramount;
        private double drcrfcamount;
        private string drcrnumber;
        private string drcrreferencenumber;
        private DateTime drcrreferencedate;
        /// <summary>
        /// Main account and its parent account as two id/code/name triples, then narration and
        /// valid-till date.
        /// </summary>
        private int drcrmainaccountid;
        private string drcrmainaccountcode;
        private string drcrmainaccountname;
        private int drcrmainparentaccountid;
        private string drcrmainparentaccountcode;
        private string drcrmainparentaccountname;
        private string drcrnarration;
        private DateTime drcrvalidtilldate;
        /// <summary>
        /// Currency of the note itself, distinct from the OU's currency fields above, so the two
        /// can hold different currencies.
        /// </summary>
        private int drcrcurrencyid;
        private string drcrcurrencycode;
        private string drcrcurrencyname;
        private string drcrcurrencysymbol;
        private string drcrcurrencyfull;
        private string drcrcurrencydecimal;
        /// <summary>
        /// Address of the debit/credit OU: id, five lines, byte nature and type codes, excise
        /// registration strings, contact and tax-number strings, object ids, zip, city, country,
        /// region, GSTIN and state with its country.
        /// </summary>
        private int drcrouaddressid;
        private string drcrouaddressline1;
        private string drcrouaddressline2;
        private string drcrouaddressline3;
        private string drcrouaddressline4;
        private string drcrouaddressline5;
        private byte drcrouaddressaddressnature;
        private byte drcrouaddressaddresstype;
        private string drcrouaddressexcisecircle;
        /// <summary>
        /// This field name mixes cases (codeNumber), unlike its neighbours; C# names are
        /// case-sensitive, so code that refers to the field must use this exact spelling.
        /// </summary>
        private string drcrouaddressexcisecodeNumber;
        private string drcrouaddressexcisecollectrate;
        private string drcrouaddressexcisedivision;
        private string drcrouaddressexcisenotification;
        private string drcrouaddressexciserange;
        private string drcrouaddressexciseregisternumber;
        private string drcrouaddressfax;
        private string drcrouaddressgeocode;
        private string drcrouaddressmail;
        private string drcrouaddressmobile;
        private int drcrouaddressobjecttypeid;
        private string drcrouaddresspan;
        private string drcrouaddressphone;
        private string drcrouaddressservicetaxnumber;
        private string drcrouaddresstan;
        private string drcrouaddressvatcstnumber;
        private string drcrouaddressvattinnumber;
        private string drcrouaddressweb;
        private int drcrouaddressobjectid;
        private string drcrouaddresszipcode;
        private string drcrouaddresscityname;
        private int drcrouaddresscityid;
        private string drcrouaddresscitycode;
        private string drcrouaddresscountryname;
        private string drcrouaddresscountrycode;
        private int drcrouaddresscountryid;
        private int drcrouaddressstandardregionid;
        private string drcrouaddressstandardregionname;
        private string drcrouaddressstandardregioncode;
        private string drcrouaddressgstin;
        private int drcrouaddressstateid;
        private string drcrouaddressstatecode;
        private string drcrouaddressstatename;
        private string drcrouaddressstategststatecode;
        private string drcrouaddressstatetinstart;
        private int drcrouaddressstatecountryid;
        private string drcrouaddressstatecountrycode;
        private string drcrouaddressstatecountryname;
        /// <summary>
        /// Created-by user columns for the note: id, code, name, primary mail, mobile and phone,
        /// and the created-on time.
        /// </summary>
        private int drcrcreatedbyid;
        private string drcrcreatedbycode;
        private string drcrcreatedbyname;
        private string drcrcreatedbyprimarymail;
        private string drcrcreatedbyprimarymobile;
        private string drcrcreatedbyprimaryphone;
        private DateTime drcrcreatedon;
        /// <summary>
        /// Modified-by columns. The code and name fields omit "by" in their names
        /// (drcrmodifiedcode, drcrmodifiedname), though they pair with drcrmodifiedbyid.
        /// </summary>
        private int drcrmodifiedbyid;
        private string drcrmodifiedcode;
        private string drcrmodifiedname;
        private string drcrmodifiedprimarymail;
        private string drcrmodifiedprimarymobile;
        private string drcrmodifiedprimaryphone;
        private DateTime drcrmodifiedon;
        /// <summary>
        /// Gate entry id and number carried on the line.
        /// </summary>
        private int gateentryid;
        private string gateentrynumber;
        /// <summary>
        /// Forecast-consume switch as a byte and the consumed quantity as a double; the switch does
        /// not zero or fill the quantity.
        /// </summary>
        private byte mmdetailisforecastconsume;
        private double mmdetailforecastconsumedquantity;
        /// <summary>
        /// Excise register id and name plus the register's last number and page number, all plain
        /// values.
        /// </summary>
        private int exciseregisterid;
        private string exciseregistername;
        private int mmdetailexciseregisterlastno;
        private int mmdetailexciseregisterpageno;
        /// <summary>
        /// Allotment target: business transaction type and class, header type and object, object
        /// type and object, and a byte process-or-despatch code. The allotedcontract* group that
        /// follows repeats the same seven shapes for a separate contract allotment.
        /// </summary>
        private int allotedbiztransactiontypeid;
        private int allotedbiztransactionclassid;
        private int allotedheadertypeid;
        private int allotedheaderobjectid;
        private int allotedobjecttypeid;
        private int allotedobjectid;
        private byte allotedforprocessordespatch;
        private int allotedcontractbiztransactiontypeid;
        private int allotedcontractbiztransactionclassid;
        private int allotedcontractheadertypeid;
        private int allotedcontractheaderobjectid;
        private int allotedcontractobjecttypeid;
        private int allotedcontractobjectid;
        private byte allotedcontractforprocessordespatch;
        /// <summary>
        /// Stock-side rejected, rework and other quantities, kept apart from the mmdetail*
        /// quantities of the same names above.
        /// </summary>
        private double stockrejectedquantity;
        private double stockreworkquantity;
        private double stockotherquantity;
        /// <summary>
        /// Allocation id and name, separate from loadfromallocationid.
        /// </summary>
        private int allocationid;
        private string allocationname;
        /// <summary>
        /// Applicability window and processed-till date as DateTimes, followed by byte billing
        /// type, frequency, price type, pre/post type, partial-period code, an int price plan id
        /// and a byte price-fix type.
        /// </summary>
        private DateTime mmdetailapplicablefrom;
        private DateTime mmdetailapplicableto;
        private DateTime mmdetailprocessedtill;
        private byte mmdetailbillingtype;
        private byte mmdetailfrequency;
        private byte mmdetailpricetype;
        private byte mmdetailpreposttype;
        private byte mmdetailpartialperiod;
        private int mmdetailpriceplanid;
        private byte mmdetailpricefixtype;
        /// <summary>
        /// Store where the line is held; the delivery store further down is a separate id/code/name
        /// triple.
        /// </summary>
        private int storeid;
        private string storecode;
        private string storename;
        /// <summary>
        /// Single batch number as text; batchnumbers further down is a separate string field, and
        /// nothing splits or joins one into the other.
        /// </summary>
        private string mmdetailbatchnumber;
        /// <summary>
        /// Final rate in FC, VIP rate and price-list rates, discounts and net rate, plus the
        /// discount-master percentage. Each is stored as given; the net rate is not computed from
        /// rate minus discount.
        /// </summary>
        private double mmdetailfinalratefc;
        private double viprate;
        private double pricelistpurchaserate;
        private double pricelistsalesrate;
        private double pricelistrate;
        private double pricelistdiscountpercent;
        private double pricelistdiscountamount;
        private double pricelistnetrate;
        private double discountmasterpercentage;
        /// <summary>
        /// Delivery store and delivery OU as id/code/name triples, then byte delivery type and
        /// status, a double quantity and a short time.
        /// </summary>
        private int deliverystoreid;
        private string deliverystorecode;
        private string deliverystorename;
        private int deliveryouid;
        private string deliveryoucode;
        private string deliveryouname;
        private byte deliverytype;
        private byte deliverystatus;
        private double deliveryqty;
        private short deliverytime;
        /// <summary>
        /// Stock on hand as a double, separate from the decimal currentstock field further down.
        /// </summary>
        private double stockonhand;
        /// <summary>
        /// Bin number, an image URL separate from the item and model image URLs, and the previous
        /// UOM id.
        /// </summary>
        private string binnumber;
        private string imageurl;
        private int olduomid;
        /// <summary>
        /// Contract document number and pack/lot identifiers, including the highest lot id and
        /// number; the "max" values are stored, not worked out from any list here.
        /// </summary>
        private string contractdocumentnumber;
        private string packnumber;
        private int lotid;
        private string lotnumber;
        private int maxlotid;
        private string maxlotnumber;
        /// <summary>
        /// Pack dimension, tare weight and pack-detail gross and net weights as stored values; the
        /// totals are not summed from docpackdetaildto.
        /// </summary>
        private string packdimension;
        private double tareweight;
        private double packdetailtotalgrossweight;
        private double packdetailtotalnetweight;
        /// <summary>
        /// Numeric minimum and maximum CEX numbers as int, followed by minimum and maximum pack
        /// numbers as strings. The two pairs are separate and have different types.
        /// </summary>
        private int cexminnumber;
        private int cexmaxnumber;
        private string minpacknumber;
        private string maxpacknumber;
        private string packlotnumber;
        /// <summary>
        /// Pack count held as a long, so assigning it to an int needs an explicit cast that
        /// truncates values above 2147483647.
        /// </summary>
        private long numberofpacks;
        /// <summary>
        /// Maximum pack dimension and total tare weight, separate from packdimension and tareweight
        /// above.
        /// </summary>
        private string maxpackdimension;
        private double totaltareweight;
        /// <summary>
        /// Product total cost as a double, then total, average and per-day average consumption as
        /// decimals. None of the averages is divided out here, so a total of 30 with an average of
        /// 0 stays that way until the average is set.
        /// </summary>
        private double productcosttotalcost;
        private decimal totalconsumption;
        private decimal avgconsumption;
        private decimal dayavgconsumption;
        /// <summary>
        /// Party reference number and date for the item, plus the party's code and name for the
        /// item.
        /// </summary>
        private string itempartyreferencenumber;
        private DateTime itempartyreferencedate;
        private string itempartycode;
        private string itempartyname;
        /// <summary>
        /// Discount percentage and amount, each as an input value and a calculated value. The four
        /// fields are independent, so writing one input never refreshes its calculated twin.
        /// </summary>
        private double discountpercentageinputvalue;
        private double discountpercentagecalculatedvalue;
        private double discountamountinputvalue;
        private double discountamountcalculatedvalue;
        /// <summary>
        /// Assessable value for the line (the field is spelled assesablevalue), stored as given.
        /// </summary>
        private double assesablevalue;
        /// <summary>
        /// Tax columns in calculated/input pairs for CGST, SGST, IGST and CESS, then the same four
        /// taxes with IN, ITC and TCS variants. Each pair is two unrelated doubles, so a calculated
        /// value is never derived from its input value.
        /// </summary>
        private double cgstcalculatedvalue;
        private double cgstinputvalue;
        private double sgstcalculatedvalue;
        private double sgstinputvalue;
        private double igstcalculatedvalue;
        /// <summary>
        /// The IGST input field is spelled igsttinputvalue with a doubled t, and its property
        /// IGSTInputValue reads this name. A search for "igstinputvalue" finds the IN-variant field
        /// at igstininputvalue instead.
        /// </summary>
        private double igsttinputvalue;
        private double cessgstcalculatedvalue;
        private double cessgsttinputvalue;
        private double cgstincalculatedvalue;
        private double cgstininputvalue;
        private double sgstincalculatedvalue;
        private double sgstininputvalue;
        private double igstincalculatedvalue;
        private double igstininputvalue;
        private double cessgstincalculatedvalue;
        private double cessgstininputvalue;
        private double cgstitccalculatedvalue;
        private double cgstitcinputvalue;
        private double sgstitccalculatedvalue;
        private double sgstitcinputvalue;
        private double igstitccalculatedvalue;
        private double igstitcinputvalue;
        /// <summary>
        /// The CESS field in the ITC run is named cessgstinc*, one letter away from the cessgstin*
        /// fields above. They are separate storage, so setting CESSGSTINCalculatedValue leaves
        /// CESSGSTINCCalculatedValue unchanged.
        /// </summary>
        private double cessgstinccalculatedvalue;
        private double cessgstincinputvalue;
        private double cgsttcscalculatedvalue;
        private double cgsttcsinputvalue;
        private double sgsttcscalculatedvalue;
        private double sgsttcsinputvalue;
        private double igsttcscalculatedvalue;
        private double igsttcsinputvalue;
        private double cessgsttcscalculatedvalue;
        private double cessgsttcsinputvalue;
        /// <summary>
        /// Several batch numbers as one string. Any separator between them is chosen by the caller,
        /// since nothing here parses the text.
        /// </summary>
        private string batchnumbers;
        /// <summary>
        /// Freight and P-and-F charges as percentage and amount, each with calculated and input
        /// values. GST tax value and insurance have only a calculated field, and UGST has both
        /// calculated and input fields.
        /// </summary>
        private double freightpercalculatedvalue;
        private double freightperinputvalue;
        private double freightamtcalculatedvalue;
        private double freightamtinputvalue;
        private double pandfpercalculatedvalue;
        private double pandfperinputvalue;
        private double pandfamtcalculatedvalue;
        private double pandfamtinputvalue;
        private double gsttaxvalcalculatedvalue;
        private double insurancecalculatedvalue;
        private double ugstcalculatedvalue;
        private double ugstinputvalue;
        /// <summary>
        /// MRP rate and detail bill value, distinct from itemmrprate and from billvaluedetailgc.
        /// </summary>
        private double mrprate;
        private double billvaluedetail;
        /// <summary>
        /// First next-adjustment level: 8 fields covering header id, object type id, object id,
        /// document date and number, quantity as a decimal, and reference number and date. The
        /// nextnextadj* group repeats these 8 fields for a second, independent level.
        /// </summary>
        private int nextadjobjectheaderid;
        private int nextadjobjecttypeid;
        private int nextadjobjectid;
        private DateTime nextadjdocumentdate;
        private string nextadjdocumentnumber;
        private decimal nextadjquantity;
        private string nextadjreferencenumber;
        private DateTime nextadjreferencedate;
        private int nextnextadjobjectheaderid;
        private int nextnextadjobjecttypeid;
        private int nextnextadjobjectid;
        private DateTime nextnextadjdocumentdate;
        private string nextnextadjdocumentnumber;
        private decimal nextnextadjquantity;
        private string nextnextadjreferencenumber;
        private DateTime nextnextadjreferencedate;
        /// <summary>
        /// Child collections of other DTO types. None is initialised here, so every one is null on
        /// a new instance; code that calls Add or iterates without first assigning a list throws
        /// NullReferenceException.
        /// </summary>
        private List<ItemDetailReportDTO> itemdetailreportarray;
        private List<MMDocumentProcessDTO> mmdetailprocess;
        private List<MMDocumentChargesDTO> mmchargesdetails;
        private List<MMDocumentCostCenterAllocationDTO> mmcostcenterallocation;
        /// <summary>
        /// Two separate lists of the same DocPackDetailDTO type; assigning one leaves the other as
        /// it was, so code must pick the right property for each use.
        /// </summary>
        private List<DocPackDetailDTO> docpackdetaildto;
        private List<DocPackDetailDTO> newdocpackdetaildtos;
        private List<MMDocumentScheduleDTO> mmschedule;
        private List<MMDocumentLotDetailDTO> mmdocumentlotdetail;
        private List<MMDocumentParameterDTO> documentparameter;
        private List<MMDocumentLotInProductionParameterDTO> lotbasedproductionparameter;
        /// <summary>
        /// ProductionPackingParameterDTO appears in two lists, this one and mmpackingparameterarray
        /// further down. They are separate fields, so data put in one is not visible through the
        /// other.
        /// </summary>
        private List<ProductionPackingParameterDTO> productionpackingparameter;
        private List<MMDocumentDetailPackSetDetailDTO> packsetdetails;
        private List<MMDocumentLotDetailWithQtyDTO> mmdocumentlotdetailwithqty;
        /// <summary>
        /// Pending quantity as a decimal, not a double like the line quantities above.
        /// </summary>
        private decimal totalpendingquantity;
        /// <summary>
        /// Starts at -1 instead of 0, so a new instance reports CostCenterId -1 until assigned. A
        /// check for 0 therefore does not detect an unassigned cost center.
        /// </summary>
        private int costcenterid = -1;
        /// <summary>
        /// Starts as an empty string rather than null, so calling Length or Trim on CostCenterCode
        /// of a new instance returns normally, unlike most string properties here, which start
        /// null.
        /// </summary>
        private string costcentercode = "";
        /// <summary>
        /// Also starts as an empty string, for the same reason as costcentercode.
        /// </summary>
        private string costcentername = "";
        /// <summary>
        /// Case count, cases and pieces as decimals; no one of them is multiplied or divided out of
        /// the others.
        /// </summary>
        private decimal casecount;
        private decimal cases;
        private decimal pcs;
        /// <summary>
        /// Backing field for the property SOLVOFENCode; the field name and the property name
        /// differ, so searching for one does not find the other.
        /// </summary>
        private string hsncode;
        private List<MMDocumentItemFeatureDTO> mmdocumentitemfeature;
        /// <summary>
        /// Reference employee code and name, then detail-level reference document number and date,
        /// reference number and date, and party reference number and date. The date fields are
        /// spelled with "tdate".
        /// </summary>
        private String referenceemployeecode;
        private String referenceemployeename;
        private String detailreferencedocumentnumber;
        private DateTime detailreferencedocumentdate;
        private String detailreferencenumber;
        private DateTime detailreferencetdate;
        private String detailpartyreferencenumber;
        private DateTime detailpartyreferencetdate;
        /// <summary>
        /// Next process id, code and name; their properties are declared first in the property list
        /// even though the fields appear here.
        /// </summary>
        private int nextprocessid;
        private string nextprocesscode;
        private string nextprocessname;
        /// <summary>
        /// Purchase and stock units as id/code/name triples, separate from the transaction and rate
        /// units.
        /// </summary>
        private int purchaseuomid;
        private string purchaseuomcode;
        private string purchaseuomname;
        private int stockuomid;
        private string stockuomcode;
        private string stockuomname;
        /// <summary>
        /// Last purchase date and quantity; the matching rate is itemlastpurchaserate, which is a
        /// double while this quantity is a decimal.
        /// </summary>
        private DateTime lastpurchasedate;
        private decimal lastpurchaseqty;
        private string cataloguenumber;
        /// <summary>
        /// Starts at -1 as a short, so MaxSeason reports -1 until assigned; a check for 0 does not
        /// catch an unassigned value.
        /// </summary>
        private short maxseason = -1;
        /// <summary>
        /// Inspection number, date, reference number and remarks at detail level.
        /// </summary>
        private string detailinspectionnumber;
        private DateTime detailinspectiondate;
        private string detailinspectionreferencenumber;
        private string detailinspectionremarks;
        /// <summary>
        /// GC conversion factor and GC versions of rate and values. Like the FC values, they are
        /// stored as given; ItemNetValueGC is not computed from MMDetailItemNetValue and
        /// gccurrencyconversion.
        /// </summary>
        private double gccurrencyconversion;
        private double rategc;
        private double itembasicvaluegc;
        private double itemamountplusgc;
        private double itemamountminusgc;
        private double itemotheramountplusgc;
        private double itemotheramountminusgc;
        private double itemgrossvaluegc;
        private double itemcostvaluegc;
        private double itemrealisationvaluegc;
        private double itemnetvaluegc;
        private double billvaluedetailgc;
        /// <summary>
        /// Manufacturing and expiry dates as independent DateTimes; nothing checks that expiry
        /// comes after manufacture.
        /// </summary>
        private DateTime mfgdate;
        private DateTime expirydate;
        /// <summary>
        /// Five decimal fields exposed as D1 to D5; each stores and returns exactly the decimal
        /// last assigned.
        /// </summary>
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        /// <summary>
        /// Size set detail id, size set id/code/name, a short serial number within the set, and the
        /// size value as text.
        /// </summary>
        private int sizesetdetailid;
        private int sizesetid;
        private string sizesetcode;
        private string sizesetname;
        private short sizesetdetailslno;
        private string sizevalue;
        /// <summary>
        /// Free quantity as a decimal, separate from the int isfree switch and from the free-for
        /// link fields below.
        /// </summary>
        private decimal freequantity;
        /// <summary>
        /// Bill-of-materials id, code and name for the line.
        /// </summary>
        private int bomid;
        private string bomcode;
        private string bomname;
        /// <summary>
        /// Bin ledger child list; like the other lists, it is null until assigned.
        /// </summary>
        private List<MMDocumentDetailBinLedgerDTO> binledger;
        /// <summary>
        /// Links a free line to another detail line by id, with a text label, and an int free
        /// switch. Nothing checks that the id points to a real line.
        /// </summary>
        private int freefordocumentdetailid;
        private string freefortext;
        private int isfree;
        /// <summary>
        /// Alias columns: id, description, name, drawing and catalogue numbers, a decimal
        /// quantity-per, and the alias group id/code/name.
        /// </summary>
        private int itemaliasid;
        private string itemaliasdescription;
        private string itemaliasname;
        private string aliasdrawingnumber;
        private string aliascataloguenumber;
        private decimal aliasquantityper;
        private int aliasitemgroupid;
        private string itemaliasgroupcode;
        private string itemaliasgroupname;
        /// <summary>
        /// Packing net and gross weights, separate from packdetailtotalnetweight and
        /// packdetailtotalgrossweight above.
        /// </summary>
        private double packingtotalnetweight;
        private double packingtotalgrossweight;
        /// <summary>
        /// Current stock as a decimal, kept apart from the double stockonhand.
        /// </summary>
        private decimal currentstock;
        /// <summary>
        /// Make-applicable switch stored as an int, unlike the byte item flags.
        /// </summary>
        private int ismakeapplicable;
        private List<MMItemReasonDetailDTO> mmitemreasondetaildtos;
        /// <summary>
        /// Merge rate and merge value as decimals; the value is not rate times quantity here.
        /// </summary>
        private decimal mergerate;
        private decimal mergevalue;
        /// <summary>
        /// Thumbnail text, separate from every image URL field.
        /// </summary>
        private string thumbnail;
        /// <summary>
        /// Free-text columns for chassis, engine and VIN numbers, model group and variant, seating,
        /// colour and OEM model code.
        /// </summary>
        private string chassisnumber;
        private string enginenumber;
        private string vinnumber;
        private string modelgroup;
        private string modelvariant;
        private string seating;
        private string color;
        private string oemmodelcode;
        /// <summary>
        /// Finance party columns: code, name, branch code and name, five address lines, zip code,
        /// mail, phone and GSTIN. The mail field is spelled financmail.
        /// </summary>
        private string financepartycode;
        private string financepartyname;
        private string financepartybranchcode;
        private string financepartybranchname;
        private string financepartyaddressline1;
        private string financepartyaddressline2;
        private string financepartyaddressline3;
        private string financepartyaddressline4;
        private string financepartyaddressline5;
        private string financepartyzipcode;
        private string financmail;
        private string financephone;
        private string financegstin;
        /// <summary>
        /// Two further child lists. Like the others they start null, and mmpackingparameterarray is
        /// separate from productionpackingparameter even though both hold
        /// ProductionPackingParameterDTO.
        /// </summary>
        private List<ProductionPackingParameterDTO> mmpackingparameterarray;
        private List<MMItemPackDetailDTO> mmitempackdetailarray;
        /// <summary>
        /// The first declared property; it appears ahead of MMDetailId even though its field comes
        /// late, so property order does not follow field order, and maintainers should search by
        /// name rather than by position.
        /// </summary>
        public int NextProcessId
        {
            get
            {
                return nextprocessid;
            }
            set
            {
                nextprocessid = value;
            }
        }
        public string NextProcessCode
        {
            get
            {
                return nextprocesscode;
            }
            set
            {
                nextprocesscode = value;
            }
        }
        public string NextProcessName
        {
            get
            {
                return nextprocessname;
            }
            set
            {
                nextprocessname = value;
            }
        }

        /// <summary>
        /// Returns the line id as stored; 0 means it was never assigned, since nothing here sets
        /// it.
        /// </summary>
        public int MMDetailId
        {
            get
            {
                return mmdetailid;
            }
            set
            {
                mmdetailid = value;
            }
        }

        /// <summary>
        /// Document id copied onto the line; changing it does not move the line or update
        /// DocumentNumber.
        /// </summary>
        public int DocumentId
        {
            get
            {
                return documentid;
            }
            set
            {
                documentid = value;
            }
        }

        public int DocumentBizTransactionTypeId
        {
            get
            {
                return documentbiztransactiontypeid;
            }
            set
            {
                documentbiztransactiontypeid = value;
            }
        }

        public int DocumentPartyId
        {
            get
            {
                return documentpartyid;
            }
            set
            {
                documentpartyid = value;
            }
        }

        /// <summary>
        /// Party name set independently of DocumentPartyId, so the two can disagree if only one is
        /// assigned.
        /// </summary>
        public string DocumentPartyName
        {
            get
            {
                return documentpartyname;
            }
            set
            {
                documentpartyname = value;
            }
        }

        public int DocumentPartyBranchId
        {
            get
            {
                return documentpartybranchid;
            }
            set
            {
                documentpartybranchid = value;
            }
        }

        public string DocumentPartyBranchName
        {
            get
            {
                return documentpartybranchname;
            }
            set
            {
                documentpartybranchname = value;
            }
        }

        public int DocumentMerchandiserId
        {
            get
            {
                return documentmerchandiserid;
            }
            set
            {
                documentmerchandiserid = value;
            }
        }

        public string DocumentMerchandiserName
        {
            get
            {
                return documentmerchandisername;
            }
            set
            {
                documentmerchandisername = value;
            }
        }

        public string DocumentDutyPaidBillNumber
        {
            get
            {
                return documentdutypaidbillnumber;
            }
            set
            {
                documentdutypaidbillnumber = value;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue until assigned, which some callers may need to treat as "no
        /// date".
        /// </summary>
        public DateTime DocumentDutyPaidBillDate
        {
            get
            {
                return documentdutypaidbilldate;
            }
            set
            {
                documentdutypaidbilldate = value;
            }
        }

        public int DocumentBillToAddressId
        {
            get
            {
                return documentbilltoaddressid;
            }
            set
            {
                documentbilltoaddressid = value;
            }
        }

        /// <summary>
        /// First of three bill-to lines; each line has its own setter, and none of them is updated
        /// when DocumentBillToAddressId changes.
        /// </summary>
        public string DocumentBillToAddressLine1
        {
            get
            {
                return documentbilltoaddressline1;
            }
            set
            {
                documentbilltoaddressline1 = value;
            }
        }

        public string DocumentBillToAddressLine2
        {
            get
            {
                return documentbilltoaddressline2;
            }
            set
            {
                documentbilltoaddressline2 = value;
            }
        }

        public string DocumentBillToAddressLine3
        {
            get
            {
                return documentbilltoaddressline3;
            }
            set
            {
                documentbilltoaddressline3 = value;
            }
        }

        public int DocumentShipToAddressId
        {
            get
            {
                return documentshiptoaddressid;
            }
            set
            {
                documentshiptoaddressid = value;
            }
        }

        /// <summary>
        /// First of three ship-to lines, stored independently of the bill-to lines and of
        /// DocumentShipToAddressId.
        /// </summary>
        public string DocumentShipToAddressLine1
        {
            get
            {
                return documentshiptoaddressline1;
            }
            set
            {
                documentshiptoaddressline1 = value;
            }
        }

        public string DocumentShipToAddressLine2
        {
            get
            {
                return documentshiptoaddressline2;
            }
            set
            {
                documentshiptoaddressline2 = value;
            }
        }

        public string DocumentShipToAddressLine3
        {
            get
            {
                return documentshiptoaddressline3;
            }
            set
            {
                documentshiptoaddressline3 = value;
            }
        }

        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }

        /// <summary>
        /// A short-typed serial number. Callers holding an int must cast, and an unchecked
        /// (short)40000 is stored as -25536.
        /// </summary>
        public short MMDetailSlNo
        {
            get
            {
                return mmdetailslno;
            }
            set
            {
                mmdetailslno = value;
            }
        }

        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        public string ItemShortName
        {
            get
            {
                return itemshortname;
            }
            set
            {
                itemshortname = value;
            }
        }

        public string DrawingNumber
        {
            get
            {
                return drawingnumber;
            }
            set
            {
                drawingnumber = value;
            }
        }

        public string ItemDescription
        {
            get
            {
                return itemdescription;
            }
            set
            {
                itemdescription = value;
            }
        }

        public string ItemRevisionNumber
        {
            get
            {
                return itemrevisionnumber;
            }
            set
            {
                itemrevisionnumber = value;
            }
        }

        /// <summary>
        /// Byte-typed, so revisions above 255 cannot be stored; an unchecked (byte)300 becomes 44.
        /// </summary>
        public byte DrawingRevisionNumber
        {
            get
            {
                return drawingrevisionnumber;
            }
            set
            {
                drawingrevisionnumber = value;
            }
        }

        /// <summary>
        /// Decimal, unlike the double conversion properties; multiplying it by PackConversionFactor
        /// needs a cast on one side.
        /// </summary>
        public decimal ConversionFactor
        {
            get
            {
                return conversionfactor;
            }
            set
            {
                conversionfactor = value;
            }
        }

        public int ItemDutyTariffId
        {
            get
            {
                return itemdutytariffid;
            }
            set
            {
                itemdutytariffid = value;
            }
        }

        public string ItemDutyTariffCode
        {
            get
            {
                return itemdutytariffcode;
            }
            set
            {
                itemdutytariffcode = value;
            }
        }

        public string ItemDutyTariffName
        {
            get
            {
                return itemdutytariffname;
            }
            set
            {
                itemdutytariffname = value;
            }
        }

        public string ItemDutyTariffRemarks
        {
            get
            {
                return itemdutytariffremarks;
            }
            set
            {
                itemdutytariffremarks = value;
            }
        }

        public int ItemDutyDrawBackId
        {
            get
            {
                return itemdutydrawbackid;
            }
            set
            {
                itemdutydrawbackid = value;
            }
        }

        public string ItemDutyDrawBackCode
        {
            get
            {
                return itemdutydrawbackcode;
            }
            set
            {
                itemdutydrawbackcode = value;
            }
        }

        public string ItemDutyDrawBackName
        {
            get
            {
                return itemdutydrawbackname;
            }
            set
            {
                itemdutydrawbackname = value;
            }
        }

        public int ItemDutyDrawBackTypeId
        {
            get
            {
                return itemdutydrawbacktypeid;
            }
            set
            {
                itemdutydrawbacktypeid = value;
            }
        }

        public int ItemGroupId
        {
            get
            {
                return itemgroupid;
            }
            set
            {
                itemgroupid = value;
            }
        }

        public string ItemGroupCode
        {
            get
            {
                return itemgroupcode;
            }
            set
            {
                itemgroupcode = value;
            }
        }

        public string ItemGroupName
        {
            get
            {
                return itemgroupname;
            }
            set
            {
                itemgroupname = value;
            }
        }

        public int ItemCategoryId
        {
            get
            {
                return itemcategoryid;
            }
            set
            {
                itemcategoryid = value;
            }
        }

        public string ItemCategoryCode
        {
            get
            {
                return itemcategorycode;
            }
            set
            {
                itemcategorycode = value;
            }
        }

        public string ItemCategoryName
        {
            get
            {
                return itemcategoryname;
            }
            set
            {
                itemcategoryname = value;
            }
        }

        public int ItemSubCategoryId
        {
            get
            {
                return itemsubcategoryid;
            }
            set
            {
                itemsubcategoryid = value;
            }
        }

        public string ItemSubCategoryCode
        {
            get
            {
                return itemsubcategorycode;
            }
            set
            {
                itemsubcategorycode = value;
            }
        }

        public string ItemSubCategoryName
        {
            get
            {
                return itemsubcategoryname;
            }
            set
            {
                itemsubcategoryname = value;
            }
        }

        /// <summary>
        /// Start of the revision window. It is not checked against ItemRevisedTo, and a new
        /// instance returns DateTime.MinValue for both.
        /// </summary>
        public DateTime ItemRevisedFrom
        {
            get
            {
                return itemrevisedfrom;
            }
            set
            {
                itemrevisedfrom = value;
            }
        }

        public DateTime ItemRevisedTo
        {
            get
            {
                return itemrevisedto;
            }
            set
            {
                itemrevisedto = value;
            }
        }

        public double ProcessingLeadTime
        {
            get
            {
                return processingleadtime;
            }
            set
            {
                processingleadtime = value;
            }
        }

        public double ItemMrpRate
        {
            get
            {
                return itemmrprate;
            }
            set
            {
                itemmrprate = value;
            }
        }

        public double ItemWeight
        {
            get
            {
                return itemweight;
            }
            set
            {
                itemweight = value;
            }
        }

        public int ItemBrandId
        {
            get
            {
                return itembrandid;
            }
            set
            {
                itembrandid = value;
            }
        }

        public string ItemBrandCode
        {
            get
            {
                return itembrandcode;
            }
            set
            {
                itembrandcode = value;
            }
        }

        public string ItemBrandName
        {
            get
            {
                return itembrandname;
            }
            set
            {
                itembrandname = value;
            }
        }

        public int ItemModelId
        {
            get
            {
                return itemmodelid;
            }
            set
            {
                itemmodelid = value;
            }
        }

        public string ItemModelCode
        {
            get
            {
                return itemmodelcode;
            }
            set
            {
                itemmodelcode = value;
            }
        }

        public string ItemModelName
        {
            get
            {
                return itemmodelname;
            }
            set
            {
                itemmodelname = value;
            }
        }

        public string ItemModelShortName
        {
            get
            {
                return itemmodelshortname;
            }
            set
            {
                itemmodelshortname = value;
            }
        }

        public string ItemModelDefaultCMSId
        {
            get
            {
                return itemmodeldefaultcmsid;
            }
            set
            {
                itemmodeldefaultcmsid = value;
            }
        }

        public string ItemModelImageViewUrl
        {
            get
            {
                return itemmodelimageviewurl;
            }
            set
            {
                itemmodelimageviewurl = value;
            }
        }

        /// <summary>
        /// Tolerance type as a raw byte; ItemTolleranceValue is stored as given whatever type
        /// accompanies it.
        /// </summary>
        public byte ItemTolleranceType
        {
            get
            {
                return itemtollerancetype;
            }
            set
            {
                itemtollerancetype = value;
            }
        }

        public double ItemTolleranceValue
        {
            get
            {
                return itemtollerancevalue;
            }
            set
            {
                itemtollerancevalue = value;
            }
        }

        public int ItemMaterialAccountId
        {
            get
            {
                return itemmaterialaccountid;
            }
            set
            {
                itemmaterialaccountid = value;
            }
        }

        public string ItemMaterialAccountCode
        {
            get
            {
                return itemmaterialaccountcode;
            }
            set
            {
                itemmaterialaccountcode = value;
            }
        }

        public string ItemMaterialAccountName
        {
            get
            {
                return itemmaterialaccountname;
            }
            set
            {
                itemmaterialaccountname = value;
            }
        }

        public int ItemMaterialGroupId
        {
            get
            {
                return itemmaterialgroupid;
            }
            set
            {
                itemmaterialgroupid = value;
            }
        }

        public string ItemMaterialGroupCode
        {
            get
            {
                return itemmaterialgroupcode;
            }
            set
            {
                itemmaterialgroupcode = value;
            }
        }

        public string ItemMaterialGroupName
        {
            get
            {
                return itemmaterialgroupname;
            }
            set
            {
                itemmaterialgroupname = value;
            }
        }

        public int ItemProcessGroupId
        {
            get
            {
                return itemprocessgroupid;
            }
            set
            {
                itemprocessgroupid = value;
            }
        }

        public string ItemProcessGroupCode
        {
            get
            {
                return itemprocessgroupcode;
            }
            set
            {
                itemprocessgroupcode = value;
            }
        }

        public string ItemProcessGroupName
        {
            get
            {
                return itemprocessgroupname;
            }
            set
            {
                itemprocessgroupname = value;
            }
        }

        /// <summary>
        /// First of four byte switches for the item. They accept any byte, so tests for 1 and tests
        /// for non-zero can give different answers on a value such as 2.
        /// </summary>
        public byte ItemIsFreeApplicable
        {
            get
            {
                return itemisfreeapplicable;
            }
            set
            {
                itemisfreeapplicable = value;
            }
        }

        public byte ItemIsBatchStock
        {
            get
            {
                return itemisbatchstock;
            }
            set
            {
                itemisbatchstock = value;
            }
        }

        public byte ItemIsUniqueBatch
        {
            get
            {
                return itemisuniquebatch;
            }
            set
            {
                itemisuniquebatch = value;
            }
        }

        public byte ItemIsPackingsDetailsRequired
        {
            get
            {
                return itemispackingsdetailsrequired;
            }
            set
            {
                itemispackingsdetailsrequired = value;
            }
        }

        public int ItemUOMSetId
        {
            get
            {
                return itemuomsetid;
            }
            set
            {
                itemuomsetid = value;
            }
        }

        /// <summary>
        /// Short-typed lead time; assigning ProcessingLeadTime to it needs an explicit cast that
        /// drops the fraction, so 2.7 becomes 2.
        /// </summary>
        public short ItemLeadTime
        {
            get
            {
                return itemleadtime;
            }
            set
            {
                itemleadtime = value;
            }
        }

        public string ItemDefaultCmsId
        {
            get
            {
                return itemdefaultcmsid;
            }
            set
            {
                itemdefaultcmsid = value;
            }
        }

        public string ItemImageViewUrl
        {
            get
            {
                return itemimageviewurl;
            }
            set
            {
                itemimageviewurl = value;
            }
        }

        /// <summary>
        /// Byte switch for stock posting; it does not change MMDetailItemPostedQuantity or any
        /// other posting field.
        /// </summary>
        public byte ItemIsStockPosting
        {
            get
            {
                return itemisstockposting;
            }
            set
            {
                itemisstockposting = value;
            }
        }

        public double ItemLastPurchaseRate
        {
            get
            {
                return itemlastpurchaserate;
            }
            set
            {
                itemlastpurchaserate = value;
            }
        }

        /// <summary>
        /// GST and ITC type codes as bytes, returned exactly as assigned.
        /// </summary>
        public byte ItemGSTType
        {
            get
            {
                return itemgsttype;
            }
            set
            {
                itemgsttype = value;
            }
        }

        public byte ItemITCType
        {
            get
            {
                return itemitctype;
            }
            set
            {
                itemitctype = value;
            }
        }

        public int ItemGSTTariffId
        {
            get
            {
                return itemgsttariffid;
            }
            set
            {
                itemgsttariffid = value;
            }
        }

        public string ItemGSTTariffCode
        {
            get
            {
                return itemgsttariffcode;
            }
            set
            {
                itemgsttariffcode = value;
            }
        }

        public string ItemGSTTariffName
        {
            get
            {
                return itemgsttariffname;
            }
            set
            {
                itemgsttariffname = value;
            }
        }

        public string ItemGSTTariffRemarks
        {
            get
            {
                return itemgsttariffremarks;
            }
            set
            {
                itemgsttariffremarks = value;
            }
        }

        public int ItemGSTDutyDrawbackId
        {
            get
            {
                return itemgstdutydrawbackid;
            }
            set
            {
                itemgstdutydrawbackid = value;
            }
        }

        public string ItemGSTDutyDrawbackCode
        {
            get
            {
                return itemgstdutydrawbackcode;
            }
            set
            {
                itemgstdutydrawbackcode = value;
            }
        }

        public string ItemGSTDutyDrawbackName
        {
            get
            {
                return itemgstdutydrawbackname;
            }
            set
            {
                itemgstdutydrawbackname = value;
            }
        }

        public int ItemGSTDutyDrawbackTypeId
        {
            get
            {
                return itemgstdutydrawbacktypeid;
            }
            set
            {
                itemgstdutydrawbacktypeid = value;
            }
        }

        public byte ItemGSTTariffType
        {
            get
            {
                return itemgsttarifftype;
            }
            set
            {
                itemgsttarifftype = value;
            }
        }

        public int ItemGSTTableId
        {
            get
            {
                return itemgsttableid;
            }
            set
            {
                itemgsttableid = value;
            }
        }

        public string ItemGSTTableCode
        {
            get
            {
                return itemgsttablecode;
            }
            set
            {
                itemgsttablecode = value;
            }
        }

        public string ItemGSTTableName
        {
            get
            {
                return itemgsttablename;
            }
            set
            {
                itemgsttablename = value;
            }
        }

        public int ItemTypeId
        {
            get
            {
                return itemtypeid;
            }
            set
            {
                itemtypeid = value;
            }
        }

        public string ItemTypeCode
        {
            get
            {
                return itemtypecode;
            }
            set
            {
                itemtypecode = value;
            }
        }

        public string ItemTypeName
        {
            get
            {
                return itemtypename;
            }
            set
            {
                itemtypename = value;
            }
        }

        public string ItemTypeRemarks
        {
            get
            {
                return itemtyperemarks;
            }
            set
            {
                itemtyperemarks = value;
            }
        }

        public string QualityPlanReferenceNo
        {
            get
            {
                return qualityplanreferenceno;
            }
            set
            {
                qualityplanreferenceno = value;
            }
        }

        /// <summary>
        /// Decimal-typed, while the SKU dimensions are double, so mixing them in one expression
        /// needs a cast.
        /// </summary>
        public decimal ItemBreath
        {
            get
            {
                return itembreath;
            }
            set
            {
                itembreath = value;
            }
        }

        /// <summary>
        /// Item-level size set; the separate SizeSetId, SizeSetCode and SizeSetName properties near
        /// the end of the class hold their own values.
        /// </summary>
        public int ItemSizeSetId
        {
            get
            {
                return itemsizesetid;
            }
            set
            {
                itemsizesetid = value;
            }
        }

        public string ItemSizeSetCode
        {
            get
            {
                return itemsizesetcode;
            }
            set
            {
                itemsizesetcode = value;
            }
        }

        public string ItemSizeSetName
        {
            get
            {
                return itemsizesetname;
            }
            set
            {
                itemsizesetname = value;
            }
        }

        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }

        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }

        public int SKUCountId
        {
            get
            {
                return skucountid;
            }
            set
            {
                skucountid = value;
            }
        }

        public string SKUCountCode
        {
            get
            {
                return skucountcode;
            }
            set
            {
                skucountcode = value;
            }
        }

        public string SKUCountName
        {
            get
            {
                return skucountname;
            }
            set
            {
                skucountname = value;
            }
        }

        public int SKUColorId
        {
            get
            {
                return skucolorid;
            }
            set
            {
                skucolorid = value;
            }
        }

        public string SKUColorCode
        {
            get
            {
                return skucolorcode;
            }
            set
            {
                skucolorcode = value;
            }
        }

        public string SKUColorName
        {
            get
            {
                return skucolorname;
            }
            set
            {
                skucolorname = value;
            }
        }

        public int SKUProcessId
        {
            get
            {
                return skuprocessid;
            }
            set
            {
                skuprocessid = value;
            }
        }

        public string SKUProcessCode
        {
            get
            {
                return skuprocesscode;
            }
            set
            {
                skuprocesscode = value;
            }
        }

        public string SKUProcessName
        {
            get
            {
                return skuprocessname;
            }
            set
            {
                skuprocessname = value;
            }
        }

        public string SKUProcessRemarks
        {
            get
            {
                return skuprocessremarks;
            }
            set
            {
                skuprocessremarks = value;
            }
        }

        public int SKUItemBrandId
        {
            get
            {
                return skuitembrandid;
            }
            set
            {
                skuitembrandid = value;
            }
        }

        public string SKUItemBrandCode
        {
            get
            {
                return skuitembrandcode;
            }
            set
            {
                skuitembrandcode = value;
            }
        }

        public string SKUItemBrandName
        {
            get
            {
                return skuitembrandname;
            }
            set
            {
                skuitembrandname = value;
            }
        }

        /// <summary>
        /// SKU price point, grade, season and specs are free text; no parsing or ordering is
        /// applied here.
        /// </summary>
        public string SKUPricePoint
        {
            get
            {
                return skupricepoint;
            }
            set
            {
                skupricepoint = value;
            }
        }

        public string SKUGrade
        {
            get
            {
                return skugrade;
            }
            set
            {
                skugrade = value;
            }
        }

        public string SKUSeason
        {
            get
            {
                return skuseason;
            }
            set
            {
                skuseason = value;
            }
        }

        public string SKUSpecs
        {
            get
            {
                return skuspecs;
            }
            set
            {
                skuspecs = value;
            }
        }

        /// <summary>
        /// SKU measures are doubles that do not feed any weight or value property.
        /// </summary>
        public double SKUReed
        {
            get
            {
                return skureed;
            }
            set
            {
                skureed = value;
            }
        }

        public double SKUPick
        {
            get
            {
                return skupick;
            }
            set
            {
                skupick = value;
            }
        }

        public double SKUEnds
        {
            get
            {
                return skuends;
            }
            set
            {
                skuends = value;
            }
        }

        public double SKUWidth
        {
            get
            {
                return skuwidth;
            }
            set
            {
                skuwidth = value;
            }
        }

        public double SKUHeight
        {
            get
            {
                return skuheight;
            }
            set
            {
                skuheight = value;
            }
        }

        public double SKULength
        {
            get
            {
                return skulength;
            }
            set
            {
                skulength = value;
            }
        }

        public double SKUWeight
        {
            get
            {
                return skuweight;
            }
            set
            {
                skuweight = value;
            }
        }

        public double SKUThickness
        {
            get
            {
                return skuthickness;
            }
            set
            {
                skuthickness = value;
            }
        }

        public string MMDetailProductDescription
        {
            get
            {
                return mmdetailproductdescription;
            }
            set
            {
                mmdetailproductdescription = value;
            }
        }

        /// <summary>
        /// Stores the transaction quantity only. Setting it does not update
        /// MMDetailTransactionActualQuantity, MMDetailActualQuantity, pack quantity or any value
        /// field.
        /// </summary>
        public double MMDetailTransactionQuantity
        {
            get
            {
                return mmdetailtransactionquantity;
            }
            set
            {
                mmdetailtransactionquantity = value;
            }
        }

        public int TransactionUOMId
        {
            get
            {
                return transactionuomid;
            }
            set
            {
                transactionuomid = value;
            }
        }

        public string TransactionUOMCode
        {
            get
            {
                return transactionuomcode;
            }
            set
            {
                transactionuomcode = value;
            }
        }

        public string TransactionUOMName
        {
            get
            {
                return transactionuomname;
            }
            set
            {
                transactionuomname = value;
            }
        }

        /// <summary>
        /// Holds a decimal-places count for the transaction unit but rounds nothing: after setting
        /// it to 2, MMDetailTransactionQuantity still returns 2.34567 if that was assigned.
        /// </summary>
        public byte TransactionUOMNoOfDecimals
        {
            get
            {
                return transactionuomnoofdecimals;
            }
            set
            {
                transactionuomnoofdecimals = value;
            }
        }

        public byte MMDetailItemExcessType
        {
            get
            {
                return mmdetailitemexcesstype;
            }
            set
            {
                mmdetailitemexcesstype = value;
            }
        }

        public double MMDetailItemExcessPercentage
        {
            get
            {
                return mmdetailitemexcesspercentage;
            }
            set
            {
                mmdetailitemexcesspercentage = value;
            }
        }

        /// <summary>
        /// Independent of MMDetailTransactionQuantity and MMDetailItemExcessPercentage; a quantity
        /// of 100 with a 5% excess does not turn this into 105.
        /// </summary>
        public double MMDetailTransactionActualQuantity
        {
            get
            {
                return mmdetailtransactionactualquantity;
            }
            set
            {
                mmdetailtransactionactualquantity = value;
            }
        }

        public byte MMDetailQuantityConversionType
        {
            get
            {
                return mmdetailquantityconversiontype;
            }
            set
            {
                mmdetailquantityconversiontype = value;
            }
        }

        /// <summary>
        /// Conversion factor as a double. With 10 in transaction quantity and 2.5 here,
        /// MMDetailActualQuantity still returns its own stored value rather than 25.
        /// </summary>
        public double MMDetailQuantityConversion
        {
            get
            {
                return mmdetailquantityconversion;
            }
            set
            {
                mmdetailquantityconversion = value;
            }
        }

        /// <summary>
        /// Actual quantity as last assigned; it is not derived from the transaction quantity and
        /// the conversion.
        /// </summary>
        public double MMDetailActualQuantity
        {
            get
            {
                return mmdetailactualquantity;
            }
            set
            {
                mmdetailactualquantity = value;
            }
        }

        public byte MMDetailStockPostType
        {
            get
            {
                return mmdetailstockposttype;
            }
            set
            {
                mmdetailstockposttype = value;
            }
        }

        /// <summary>
        /// Posted quantity, held apart from MMDetailActualQuantity; a posting elsewhere has to set
        /// it explicitly.
        /// </summary>
        public double MMDetailItemPostedQuantity
        {
            get
            {
                return mmdetailitempostedquantity;
            }
            set
            {
                mmdetailitempostedquantity = value;
            }
        }

        /// <summary>
        /// Pack quantity, not derived from quantity and PackConversionFactor.
        /// </summary>
        public double MMDetailPackQuantity
        {
            get
            {
                return mmdetailpackquantity;
            }
            set
            {
                mmdetailpackquantity = value;
            }
        }

        public int PackId
        {
            get
            {
                return packid;
            }
            set
            {
                packid = value;
            }
        }

        public string PackCode
        {
            get
            {
                return packcode;
            }
            set
            {
                packcode = value;
            }
        }

        public string PackName
        {
            get
            {
                return packname;
            }
            set
            {
                packname = value;
            }
        }

        /// <summary>
        /// Double-typed, unlike the decimal ConversionFactor; the two cannot be combined without a
        /// cast.
        /// </summary>
        public double PackConversionFactor
        {
            get
            {
                return packconversionfactor;
            }
            set
            {
                packconversionfactor = value;
            }
        }

        public byte PackConversionType
        {
            get
            {
                return packconversiontype;
            }
            set
            {
                packconversiontype = value;
            }
        }

        /// <summary>
        /// Transaction rate as last assigned; MMDetailRate, MMDetailRateFC and MMDetailFinalRateFC
        /// are separate properties with their own fields.
        /// </summary>
        public double MMDetailTransactionRate
        {
            get
            {
                return mmdetailtransactionrate;
            }
            set
            {
                mmdetailtransactionrate = value;
            }
        }

        public int TransactionRateUOMId
        {
            get
            {
                return transactionrateuomid;
            }
            set
            {
                transactionrateuomid = value;
            }
        }

        public string TransactionRateUOMCode
        {
            get
            {
                return transactionrateuomcode;
            }
            set
            {
                transactionrateuomcode = value;
            }
        }

        public string TransactionRateUOMName
        {
            get
            {
                return transactionrateuomname;
            }
            set
            {
                transactionrateuomname = value;
            }
        }

        /// <summary>
        /// Decimal-places count for the rate unit as a byte; it does not round
        /// MMDetailTransactionRate.
        /// </summary>
        public byte TransactionRateUOMNoOfDecimals
        {
            get
            {
                return transactionrateuomnoofdecimals;
            }
            set
            {
                transactionrateuomnoofdecimals = value;
            }
        }

        /// <summary>
        /// Purchase and stock unit properties are declared here, between the rate unit and the rate
        /// conversion, though their fields come much later in the field list.
        /// </summary>
        public int PurchaseUOMId
        {
            get
            {
                return purchaseuomid;
            }
            set
            {
                purchaseuomid = value;
            }
        }

        public string PurchaseUOMCode
        {
            get
            {
                return purchaseuomcode;
            }
            set
            {
                purchaseuomcode = value;
            }
        }

        public string PurchaseUOMName
        {
            get
            {
                return purchaseuomname;
            }
            set
            {
                purchaseuomname = value;
            }
        }

        public int StockUOMId
        {
            get
            {
                return stockuomid;
            }
            set
            {
                stockuomid = value;
            }
        }

        public string StockUOMCode
        {
            get
            {
                return stockuomcode;
            }
            set
            {
                stockuomcode = value;
            }
        }

        public string StockUOMName
        {
            get
            {
                return stockuomname;
            }
            set
            {
                stockuomname = value;
            }
        }

        /// <summary>
        /// Rate conversion type and factor are stored but applied to nothing inside this class.
        /// </summary>
        public byte MMDetailRateConversionType
        {
            get
            {
                return mmdetailrateconversiontype;
            }
            set
            {
                mmdetailrateconversiontype = value;
            }
        }

        public double MMDetailRateConversion
        {
            get
            {
                return mmdetailrateconversion;
            }
            set
            {
                mmdetailrateconversion = value;
            }
        }

        /// <summary>
        /// Rate in FC, independent of MMDetailRate and of the currency conversion factor.
        /// </summary>
        public double MMDetailRateFC
        {
            get
            {
                return mmdetailratefc;
            }
            set
            {
                mmdetailratefc = value;
            }
        }

        public int TransactionCurrencyId
        {
            get
            {
                return transactioncurrencyid;
            }
            set
            {
                transactioncurrencyid = value;
            }
        }

        public string TransactionCurrencyCode
        {
            get
            {
                return transactioncurrencycode;
            }
            set
            {
                transactioncurrencycode = value;
            }
        }

        public string TransactionCurrencyName
        {
            get
            {
                return transactioncurrencyname;
            }
            set
            {
                transactioncurrencyname = value;
            }
        }

        public string TransactionCurrencySymbol
        {
            get
            {
                return transactioncurrencysymbol;
            }
            set
            {
                transactioncurrencysymbol = value;
            }
        }

        public string TransactionCurrencyFull
        {
            get
            {
                return transactioncurrencyfull;
            }
            set
            {
                transactioncurrencyfull = value;
            }
        }

        /// <summary>
        /// Decimal setting held as a string; numeric use requires parsing, and a null value is
        /// returned on a new instance.
        /// </summary>
        public string TransactionCurrencyCurrencyDecimal
        {
            get
            {
                return transactioncurrencycurrencydecimal;
            }
            set
            {
                transactioncurrencycurrencydecimal = value;
            }
        }

        /// <summary>
        /// Conversion factor between transaction currency and base values. Setting it to 80 with an
        /// FC rate of 10 leaves MMDetailRate unchanged rather than 800.
        /// </summary>
        public double MMDetailTransactionCurrencyConversion
        {
            get
            {
                return mmdetailtransactioncurrencyconversion;
            }
            set
            {
                mmdetailtransactioncurrencyconversion = value;
            }
        }

        /// <summary>
        /// Base rate, stored on its own; nothing keeps it in line with the FC rate or the
        /// conversion factor.
        /// </summary>
        public double MMDetailRate
        {
            get
            {
                return mmdetailrate;
            }
            set
            {
                mmdetailrate = value;
            }
        }

        /// <summary>
        /// Percentage and amount are independent. A 10% discount on a rate of 50 does not make
        /// MMDetailDiscountAmount 5.
        /// </summary>
        public double MMDetailDiscountPercentage
        {
            get
            {
                return mmdetaildiscountpercentage;
            }
            set
            {
                mmdetaildiscountpercentage = value;
            }
        }

        public double MMDetailDiscountAmount
        {
            get
            {
                return mmdetaildiscountamount;
            }
            set
            {
                mmdetaildiscountamount = value;
            }
        }

        /// <summary>
        /// First of the cost and value properties, each backed by its own field; a net value is not
        /// basic cost plus MMDetailItemPlus minus MMDetailItemMinus unless a caller writes that
        /// result.
        /// </summary>
        public double MMDetailItemBasicCost
        {
            get
            {
                return mmdetailitembasiccost;
            }
            set
            {
                mmdetailitembasiccost = value;
            }
        }

        public double MMDetailItemMinus
        {
            get
            {
                return mmdetailitemminus;
            }
            set
            {
                mmdetailitemminus = value;
            }
        }

        public double MMDetailItemPlus
        {
            get
            {
                return mmdetailitemplus;
            }
            set
            {
                mmdetailitemplus = value;
            }
        }

        public double MMDetailItemMotherMinus
        {
            get
            {
                return mmdetailitemmotherminus;
            }
            set
            {
                mmdetailitemmotherminus = value;
            }
        }

        public double MMDetailItemMotherPlus
        {
            get
            {
                return mmdetailitemmotherplus;
            }
            set
            {
                mmdetailitemmotherplus = value;
            }
        }

        /// <summary>
        /// Net value as stored; the FC and GC net values are separate properties and are not
        /// converted from this one.
        /// </summary>
        public double MMDetailItemNetValue
        {
            get
            {
                return mmdetailitemnetvalue;
            }
            set
            {
                mmdetailitemnetvalue = value;
            }
        }

        public double MMDetailItemRealisationValue
        {
            get
            {
                return mmdetailitemrealisationvalue;
            }
            set
            {
                mmdetailitemrealisationvalue = value;
            }
        }

        public double MMDetailItemNetCost
        {
            get
            {
                return mmdetailitemnetcost;
            }
            set
            {
                mmdetailitemnetcost = value;
            }
        }

        public double MMDetailItemPostedCost
        {
            get
            {
                return mmdetailitempostedcost;
            }
            set
            {
                mmdetailitempostedcost = value;
            }
        }

        public string MMDetailRemarks
        {
            get
            {
                return mmdetailremarks;
            }
            set
            {
                mmdetailremarks = value;
            }
        }

        public int AccountId
        {
            get
            {
                return accountid;
            }
            set
            {
                accountid = value;
            }
        }

        public string AccountCode
        {
            get
            {
                return accountcode;
            }
            set
            {
                accountcode = value;
            }
        }

        public string AccountName
        {
            get
            {
                return accountname;
            }
            set
            {
                accountname = value;
            }
        }

        public int AccountAccountGroupId
        {
            get
            {
                return accountaccountgroupid;
            }
            set
            {
                accountaccountgroupid = value;
            }
        }

        /// <summary>
        /// Bill-allocation type as a raw byte, with no range check.
        /// </summary>
        public byte AccountBillAllocationType
        {
            get
            {
                return accountbillallocationtype;
            }
            set
            {
                accountbillallocationtype = value;
            }
        }

        public byte AccountIsTDSApplicable
        {
            get
            {
                return accountistdsapplicable;
            }
            set
            {
                accountistdsapplicable = value;
            }
        }

        /// <summary>
        /// Kit type and kit id are separate; setting MMDetailKitType does not assign or clear
        /// MMDetailKitId.
        /// </summary>
        public byte MMDetailKitType
        {
            get
            {
                return mmdetailkittype;
            }
            set
            {
                mmdetailkittype = value;
            }
        }

        public int MMDetailKitId
        {
            get
            {
                return mmdetailkitid;
            }
            set
            {
                mmdetailkitid = value;
            }
        }

        /// <summary>
        /// Byte switch marking a generated line; nothing in this class sets it.
        /// </summary>
        public byte MMDetailIsGeneratedLine
        {
            get
            {
                return mmdetailisgeneratedline;
            }
            set
            {
                mmdetailisgeneratedline = value;
            }
        }

        public double MMDetailItemGrossWeight
        {
            get
            {
                return mmdetailitemgrossweight;
            }
            set
            {
                mmdetailitemgrossweight = value;
            }
        }

        public double MMDetailItemBasicValue
        {
            get
            {
                return mmdetailitembasicvalue;
            }
            set
            {
                mmdetailitembasicvalue = value;
            }
        }

        public int MMDetailLoadingSlipId
        {
            get
            {
                return mmdetailloadingslipid;
            }
            set
            {
                mmdetailloadingslipid = value;
            }
        }

        /// <summary>
        /// Grace days as a short; it does not shift MMDetailRequiredDeliveryDate or
        /// MMDetailPlanDeliveryDate.
        /// </summary>
        public short MMDetailGraceDays
        {
            get
            {
                return mmdetailgracedays;
            }
            set
            {
                mmdetailgracedays = value;
            }
        }

        /// <summary>
        /// Required delivery date, not compared with MMDetailPlanDeliveryDate anywhere in this
        /// class.
        /// </summary>
        public DateTime MMDetailRequiredDeliveryDate
        {
            get
            {
                return mmdetailrequireddeliverydate;
            }
            set
            {
                mmdetailrequireddeliverydate = value;
            }
        }

        public DateTime MMDetailPlanDeliveryDate
        {
            get
            {
                return mmdetailplandeliverydate;
            }
            set
            {
                mmdetailplandeliverydate = value;
            }
        }

        public int MMDetailRoutingId
        {
            get
            {
                return mmdetailroutingid;
            }
            set
            {
                mmdetailroutingid = value;
            }
        }

        public int MMDetailDetailChargesId
        {
            get
            {
                return mmdetaildetailchargesid;
            }
            set
            {
                mmdetaildetailchargesid = value;
            }
        }

        public double MMDetailAlreadyProcuredQuantity
        {
            get
            {
                return mmdetailalreadyprocuredquantity;
            }
            set
            {
                mmdetailalreadyprocuredquantity = value;
            }
        }

        /// <summary>
        /// Good, rejected, rework and other quantities are stored separately, so their sum is not
        /// checked against MMDetailActualQuantity.
        /// </summary>
        public double MMDetailGoodQuantity
        {
            get
            {
                return mmdetailgoodquantity;
            }
            set
            {
                mmdetailgoodquantity = value;
            }
        }

        public double MMDetailRejectedQuantity
        {
            get
            {
                return mmdetailrejectedquantity;
            }
            set
            {
                mmdetailrejectedquantity = value;
            }
        }

        public double MMDetailReworkQuantity
        {
            get
            {
                return mmdetailreworkquantity;
            }
            set
            {
                mmdetailreworkquantity = value;
            }
        }

        public double MMDetailOtherQuantity
        {
            get
            {
                return mmdetailotherquantity;
            }
            set
            {
                mmdetailotherquantity = value;
            }
        }

        /// <summary>
        /// First property of the first predecessor level. Its 15 properties mirror the fields
        /// declared in the same order, and each deeper level exposes the same 15 with one more Pre
        /// prefix.
        /// </summary>
        public string PreDocumentNumber
        {
            get
            {
                return predocumentnumber;
            }
            set
            {
                predocumentnumber = value;
            }
        }

        public int PreDocumentId
        {
            get
            {
                return predocumentid;
            }
            set
            {
                predocumentid = value;
            }
        }

        public DateTime PreDocumentDate
        {
            get
            {
                return predocumentdate;
            }
            set
            {
                predocumentdate = value;
            }
        }

        public string PreDocumentReferenceNumber
        {
            get
            {
                return predocumentreferencenumber;
            }
            set
            {
                predocumentreferencenumber = value;
            }
        }

        public DateTime PreDocumentReferenceDate
        {
            get
            {
                return predocumentreferencedate;
            }
            set
            {
                predocumentreferencedate = value;
            }
        }

        public string PreDocumentPartyReferenceNumber
        {
            get
            {
                return predocumentpartyreferencenumber;
            }
            set
            {
                predocumentpartyreferencenumber = value;
            }
        }

        public DateTime PreDocumentPartyReferenceDate
        {
            get
            {
                return predocumentpartyreferencedate;
            }
            set
            {
                predocumentpartyreferencedate = value;
            }
        }

        public int PreDocumentDetailId
        {
            get
            {
                return predocumentdetailid;
            }
            set
            {
                predocumentdetailid = value;
            }
        }

        public string PreDocumentModifiedBy
        {
            get
            {
                return predocumentmodifiedby;
            }
            set
            {
                predocumentmodifiedby = value;
            }
        }

        public DateTime PreDocumentModifiedOn
        {
            get
            {
                return predocumentmodifiedon;
            }
            set
            {
                predocumentmodifiedon = value;
            }
        }

        /// <summary>
        /// Allocation quantity at the first predecessor level; the three quantities that follow are
        /// stored alongside it with no arithmetic between them.
        /// </summary>
        public double PreAllocationQuantity
        {
            get
            {
                return preallocationquantity;
            }
            set
            {
                preallocationquantity = value;
            }
        }

        public double PreTransactionQuantity
        {
            get
            {
                return pretransactionquantity;
            }
            set
            {
                pretransactionquantity = value;
            }
        }

        /// <summary>
        /// Not virtual, unlike the PrePre and PrePrePre versions of this property, so a derived
        /// class cannot override the transaction-actual quantity at this level.
        /// </summary>
        public double PreTransactionActualQuantity
        {
            get
            {
                return pretransactionactualquantity;
            }
            set
            {
                pretransactionactualquantity = value;
            }
        }

        public double PreActualQuantity
        {
            get
            {
                return preactualquantity;
            }
            set
            {
                preactualquantity = value;
            }
        }

        /// <summary>
        /// Int serial number, wider than the short MMDetailSlNo, so copying it into MMDetailSlNo
        /// can need a cast and wrap for values above 32767.
        /// </summary>
        public int PreDocumentDetailSlNo
        {
            get
            {
                return predocumentdetailslno;
            }
            set
            {
                predocumentdetailslno = value;
            }
        }

        /// <summary>
        /// Second predecessor level, fully separate storage; assigning PreDocumentNumber does not
        /// shift its value down into this property.
        /// </summary>
        public string PrePreDocumentNumber
        {
            get
            {
                return prepredocumentnumber;
            }
            set
            {
                prepredocumentnumber = value;
            }
        }

        public int PrePreDocumentId
        {
            get
            {
                return prepredocumentid;
            }
            set
            {
                prepredocumentid = value;
            }
        }

        public DateTime PrePreDocumentDate
        {
            get
            {
                return prepredocumentdate;
            }
            set
            {
                prepredocumentdate = value;
            }
        }

        public string PrePreDocumentReferenceNumber
        {
            get
            {
                return prepredocumentreferencenumber;
            }
            set
            {
                prepredocumentreferencenumber = value;
            }
        }

        public DateTime PrePreDocumentReferenceDate
        {
            get
            {
                return prepredocumentreferencedate;
            }
            set
            {
                prepredocumentreferencedate = value;
            }
        }

        public string PrePreDocumentPartyReferenceNumber
        {
            get
            {
                return prepredocumentpartyreferencenumber;
            }
            set
            {
                prepredocumentpartyreferencenumber = value;
            }
        }

        public DateTime PrePreDocumentPartyReferenceDate
        {
            get
            {
                return prepredocumentpartyreferencedate;
            }
            set
            {
                prepredocumentpartyreferencedate = value;
            }
        }

        public int PrePreDocumentDetailId
        {
            get
            {
                return prepredocumentdetailid;
            }
            set
            {
                prepredocumentdetailid = value;
            }
        }

        public string PrePreDocumentModifiedBy
        {
            get
            {
                return prepredocumentmodifiedby;
            }
            set
            {
                prepredocumentmodifiedby = value;
            }
        }

        public DateTime PrePreDocumentModifiedOn
        {
            get
            {
                return prepredocumentmodifiedon;
            }
            set
            {
                prepredocumentmodifiedon = value;
            }
        }

        public double PrePreAllocationQuantity
        {
            get
            {
                return prepreallocationquantity;
            }
            set
            {
                prepreallocationquantity = value;
            }
        }

        public double PrePreTransactionQuantity
        {
            get
            {
                return prepretransactionquantity;
            }
            set
            {
                prepretransactionquantity = value;
            }
        }

        /// <summary>
        /// Virtual, so a derived class may replace this getter and setter; code reading it through
        /// a base reference then runs the override, not the plain field access shown.
        /// </summary>
        public virtual double PrePreTransactionActualQuantity
        {
            get
            {
                return prepretransactionactualquantity;
            }
            set
            {
                prepretransactionactualquantity = value;
            }
        }

        public double PrePreActualQuantity
        {
            get
            {
                return prepreactualquantity;
            }
            set
            {
                prepreactualquantity = value;
            }
        }

        public int PrePreDocumentDetailSlNo
        {
            get
            {
                return prepredocumentdetailslno;
            }
            set
            {
                prepredocumentdetailslno = value;
            }
        }

        /// <summary>
        /// Third predecessor level, holding its own 15 values with no link to the levels above or
        /// below.
        /// </summary>
        public string PrePrePreDocumentNumber
        {
            get
            {
                return preprepredocumentnumber;
            }
            set
            {
                preprepredocumentnumber = value;
            }
        }

        public int PrePrePreDocumentId
        {
            get
            {
                return preprepredocumentid;
            }
            set
            {
                preprepredocumentid = value;
            }
        }

        public DateTime PrePrePreDocumentDate
        {
            get
            {
                return preprepredocumentdate;
            }
            set
            {
                preprepredocumentdate = value;
            }
        }

        public string PrePrePreDocumentReferenceNumber
        {
            get
            {
                return preprepredocumentreferencenumber;
            }
            set
            {
                preprepredocumentreferencenumber = value;
            }
        }

        public DateTime PrePrePreDocumentReferenceDate
        {
            get
            {
                return preprepredocumentreferencedate;
            }
            set
            {
                preprepredocumentreferencedate = value;
            }
        }

        public string PrePrePreDocumentPartyReferenceNumber
        {
            get
            {
                return preprepredocumentpartyreferencenumber;
            }
            set
            {
                preprepredocumentpartyreferencenumber = value;
            }
        }

        public DateTime PrePrePreDocumentPartyReferenceDate
        {
            get
            {
                return preprepredocumentpartyreferencedate;
            }
            set
            {
                preprepredocumentpartyreferencedate = value;
            }
        }

        public int PrePrePreDocumentDetailId
        {
            get
            {
                return preprepredocumentdetailid;
            }
            set
            {
                preprepredocumentdetailid = value;
            }
        }

        public string PrePrePreDocumentModifiedBy
        {
            get
            {
                return preprepredocumentmodifiedby;
            }
            set
            {
                preprepredocumentmodifiedby = value;
            }
        }

        public DateTime PrePrePreDocumentModifiedOn
        {
            get
            {
                return preprepredocumentmodifiedon;
            }
            set
            {
                preprepredocumentmodifiedon = value;
            }
        }

        public double PrePrePreAllocationQuantity
        {
            get
            {
                return preprepreallocationquantity;
            }
            set
            {
                preprepreallocationquantity = value;
            }
        }

        public double PrePrePreTransactionQuantity
        {
            get
            {
                return preprepretransactionquantity;
            }
            set
            {
                preprepretransactionquantity = value;
            }
        }

        /// <summary>
        /// Virtual, like the PrePre counterpart; these two levels are the only ones whose
        /// transaction-actual quantity a derived class can override.
        /// </summary>
        public virtual double PrePrePreTransactionActualQuantity
        {
            get
            {
                return preprepretransactionactualquantity;
            }
            set
            {
                preprepretransactionactualquantity = value;
            }
        }

        public double PrePrePreActualQuantity
        {
            get
            {
                return preprepreactualquantity;
            }
            set
            {
                preprepreactualquantity = value;
            }
        }

        public int PrePrePreDocumentDetailSlNo
        {
            get
            {
                return preprepredocumentdetailslno;
            }
            set
            {
                preprepredocumentdetailslno = value;
            }
        }

        /// <summary>
        /// Fourth predecessor level, the deepest one this class holds.
        /// </summary>
        public string PrePrePrePreDocumentNumber
        {
            get
            {
                return prepreprepredocumentnumber;
            }
            set
            {
                prepreprepredocumentnumber = value;
            }
        }

        public int PrePrePrePreDocumentId
        {
            get
            {
                return prepreprepredocumentid;
            }
            set
            {
                prepreprepredocumentid = value;
            }
        }

        public DateTime PrePrePrePreDocumentDate
        {
            get
            {
                return prepreprepredocumentdate;
            }
            set
            {
                prepreprepredocumentdate = value;
            }
        }

        public string PrePrePrePreDocumentReferenceNumber
        {
            get
            {
                return prepreprepredocumentreferencenumber;
            }
            set
            {
                prepreprepredocumentreferencenumber = value;
            }
        }

        public DateTime PrePrePrePreDocumentReferenceDate
        {
            get
            {
                return prepreprepredocumentreferencedate;
            }
            set
            {
                prepreprepredocumentreferencedate = value;
            }
        }

        public string PrePrePrePreDocumentPartyReferenceNumber
        {
            get
            {
                return prepreprepredocumentpartyreferencenumber;
            }
            set
            {
                prepreprepredocumentpartyreferencenumber = value;
            }
        }

        public DateTime PrePrePrePreDocumentPartyReferenceDate
        {
            get
            {
                return prepreprepredocumentpartyreferencedate;
            }
            set
            {
                prepreprepredocumentpartyreferencedate = value;
            }
        }

        public int PrePrePrePreDocumentDetailId
        {
            get
            {
                return prepreprepredocumentdetailid;
            }
            set
            {
                prepreprepredocumentdetailid = value;
            }
        }

        public string PrePrePrePreDocumentModifiedBy
        {
            get
            {
                return prepreprepredocumentmodifiedby;
            }
            set
            {
                prepreprepredocumentmodifiedby = value;
            }
        }

        public DateTime PrePrePrePreDocumentModifiedOn
        {
            get
            {
                return prepreprepredocumentmodifiedon;
            }
            set
            {
                prepreprepredocumentmodifiedon = value;
            }
        }

        public double PrePrePrePreAllocationQuantity
        {
            get
            {
                return prepreprepreallocationquantity;
            }
            set
            {
                prepreprepreallocationquantity = value;
            }
        }

        public double PrePrePrePreTransactionQuantity
        {
            get
            {
                return prepreprepretransactionquantity;
            }
            set
            {
                prepreprepretransactionquantity = value;
            }
        }

        /// <summary>
        /// Not virtual, matching the first level and unlike the two middle levels.
        /// </summary>
        public double PrePrePrePreTransactionActualQuantity
        {
            get
            {
                return prepreprepretransactionactualquantity;
            }
            set
            {
                prepreprepretransactionactualquantity = value;
            }
        }

        public double PrePrePrePreActualQuantity
        {
            get
            {
                return prepreprepreactualquantity;
            }
            set
            {
                prepreprepreactualquantity = value;
            }
        }

        public int PrePrePrePreDocumentDetailSlNo
        {
            get
            {
                return prepreprepredocumentdetailslno;
            }
            set
            {
                prepreprepredocumentdetailslno = value;
            }
        }

        /// <summary>
        /// Variance type as a raw byte.
        /// </summary>
        public byte MMDetailVarianceType
        {
            get
            {
                return mmdetailvariancetype;
            }
            set
            {
                mmdetailvariancetype = value;
            }
        }

        public int LoadFromAllocationId
        {
            get
            {
                return loadfromallocationid;
            }
            set
            {
                loadfromallocationid = value;
            }
        }

        public double MMDetailDutyAmount
        {
            get
            {
                return mmdetaildutyamount;
            }
            set
            {
                mmdetaildutyamount = value;
            }
        }

        /// <summary>
        /// Balance quantity as stored; it is not reduced when quantities elsewhere on the line
        /// change.
        /// </summary>
        public double MMDetailBalanceQuantity
        {
            get
            {
                return mmdetailbalancequantity;
            }
            set
            {
                mmdetailbalancequantity = value;
            }
        }

        public double MMDetailBalanceDuty
        {
            get
            {
                return mmdetailbalanceduty;
            }
            set
            {
                mmdetailbalanceduty = value;
            }
        }

        /// <summary>
        /// Detail id of the allotted line, independent of the AllotedObjectId properties further
        /// down.
        /// </summary>
        public int AllotedDocumentDetailId
        {
            get
            {
                return alloteddocumentdetailid;
            }
            set
            {
                alloteddocumentdetailid = value;
            }
        }

        /// <summary>
        /// Image URL for the line, separate from ItemImageViewUrl, ItemModelImageViewUrl and
        /// ThumbNail.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return imageurl;
            }
            set
            {
                imageurl = value;
            }
        }

        /// <summary>
        /// Gross value as stored, with an FC counterpart next; the two are independent fields.
        /// </summary>
        public double MMDetailItemGrossValue
        {
            get
            {
                return mmdetailitemgrossvalue;
            }
            set
            {
                mmdetailitemgrossvalue = value;
            }
        }

        /// <summary>
        /// First FC value property. The FC values are not converted from the base values via
        /// MMDetailTransactionCurrencyConversion; each returns only what was assigned to it.
        /// </summary>
        public double MMDetailItemGrossValueFC
        {
            get
            {
                return mmdetailitemgrossvaluefc;
            }
            set
            {
                mmdetailitemgrossvaluefc = value;
            }
        }

        public double MMDetailItemBasicValueFC
        {
            get
            {
                return mmdetailitembasicvaluefc;
            }
            set
            {
                mmdetailitembasicvaluefc = value;
            }
        }

        public double MMDetailItemAmountPlusFC
        {
            get
            {
                return mmdetailitemamountplusfc;
            }
            set
            {
                mmdetailitemamountplusfc = value;
            }
        }

        public double MMDetailItemAmountMinusFC
        {
            get
            {
                return mmdetailitemamountminusfc;
            }
            set
            {
                mmdetailitemamountminusfc = value;
            }
        }

        public double MMDetailItemOtherAmountPlusFC
        {
            get
            {
                return mmdetailitemotheramountplusfc;
            }
            set
            {
                mmdetailitemotheramountplusfc = value;
            }
        }

        public double MMDetailItemOtherAmountMinusFC
        {
            get
            {
                return mmdetailitemotheramountminusfc;
            }
            set
            {
                mmdetailitemotheramountminusfc = value;
            }
        }

        public double MMDetailItemCostValue
        {
            get
            {
                return mmdetailitemcostvalue;
            }
            set
            {
                mmdetailitemcostvalue = value;
            }
        }

        /// <summary>
        /// Net and tare weights for the line; neither is gross weight minus the other.
        /// </summary>
        public double MMDetailItemNetWeight
        {
            get
            {
                return mmdetailitemnetweight;
            }
            set
            {
                mmdetailitemnetweight = value;
            }
        }

        public double MMDetailItemTareWeight
        {
            get
            {
                return mmdetailitemtareweight;
            }
            set
            {
                mmdetailitemtareweight = value;
            }
        }

        public double MMDetailItemCostValueFC
        {
            get
            {
                return mmdetailitemcostvaluefc;
            }
            set
            {
                mmdetailitemcostvaluefc = value;
            }
        }

        public double MMDetailItemRealisationValueFC
        {
            get
            {
                return mmdetailitemrealisationvaluefc;
            }
            set
            {
                mmdetailitemrealisationvaluefc = value;
            }
        }

        public double MMDetailItemNetValueFC
        {
            get
            {
                return mmdetailitemnetvaluefc;
            }
            set
            {
                mmdetailitemnetvaluefc = value;
            }
        }

        /// <summary>
        /// Int-typed switch, so values outside 0 and 1 are accepted as they are.
        /// </summary>
        public int Packyes
        {
            get
            {
                return packyes;
            }
            set
            {
                packyes = value;
            }
        }

        public int LotRequired
        {
            get
            {
                return lotrequired;
            }
            set
            {
                lotrequired = value;
            }
        }

        /// <summary>
        /// Previous quantity, kept only as a stored value; nothing here compares it with the
        /// current quantities.
        /// </summary>
        public double OldQuantity
        {
            get
            {
                return oldquantity;
            }
            set
            {
                oldquantity = value;
            }
        }

        public byte MMDetailQualityRecordType
        {
            get
            {
                return mmdetailqualityrecordtype;
            }
            set
            {
                mmdetailqualityrecordtype = value;
            }
        }

        /// <summary>
        /// Sample count as a byte, so at most 255; an unchecked (byte)300 is stored as 44.
        /// </summary>
        public byte MMDetailNumberOfSamples
        {
            get
            {
                return mmdetailnumberofsamples;
            }
            set
            {
                mmdetailnumberofsamples = value;
            }
        }

        public byte MMDetailQualityStatus
        {
            get
            {
                return mmdetailqualitystatus;
            }
            set
            {
                mmdetailqualitystatus = value;
            }
        }

        /// <summary>
        /// Debit and credit rates for quality, stored separately and not applied to any value here.
        /// </summary>
        public double MMDetailQualityDebitRate
        {
            get
            {
                return mmdetailqualitydebitrate;
            }
            set
            {
                mmdetailqualitydebitrate = value;
            }
        }

        public double MMDetailQualityCreditRate
        {
            get
            {
                return mmdetailqualitycreditrate;
            }
            set
            {
                mmdetailqualitycreditrate = value;
            }
        }

        public string MMDetailQualityRemarks
        {
            get
            {
                return mmdetailqualityremarks;
            }
            set
            {
                mmdetailqualityremarks = value;
            }
        }

        /// <summary>
        /// Debit/credit status byte; it does not clear or fill the DrCr properties that follow.
        /// </summary>
        public byte MMDetailDrCrStatus
        {
            get
            {
                return mmdetaildrcrstatus;
            }
            set
            {
                mmdetaildrcrstatus = value;
            }
        }

        /// <summary>
        /// First of the debit/credit note properties. Each maps to the field of the same name, and
        /// together they form a flat copy of the note with no nested object.
        /// </summary>
        public int DrCrNoteId
        {
            get
            {
                return drcrnoteid;
            }
            set
            {
                drcrnoteid = value;
            }
        }

        public string DrCrNoteNumber
        {
            get
            {
                return drcrnotenumber;
            }
            set
            {
                drcrnotenumber = value;
            }
        }

        public int DrCrOUId
        {
            get
            {
                return drcrouid;
            }
            set
            {
                drcrouid = value;
            }
        }

        public string DrCrOUCode
        {
            get
            {
                return drcroucode;
            }
            set
            {
                drcroucode = value;
            }
        }

        public string DrCrOUName
        {
            get
            {
                return drcrouname;
            }
            set
            {
                drcrouname = value;
            }
        }

        public string DrCrOUShortName
        {
            get
            {
                return drcroushortname;
            }
            set
            {
                drcroushortname = value;
            }
        }

        /// <summary>
        /// Over-lock date of the note's OU; it is DateTime.MinValue until assigned.
        /// </summary>
        public DateTime DrCrOUOverLockDate
        {
            get
            {
                return drcrouoverlockdate;
            }
            set
            {
                drcrouoverlockdate = value;
            }
        }

        public int DrCrOUCompanyId
        {
            get
            {
                return drcroucompanyid;
            }
            set
            {
                drcroucompanyid = value;
            }
        }

        public string DrCrOUCompanyCode
        {
            get
            {
                return drcroucompanycode;
            }
            set
            {
                drcroucompanycode = value;
            }
        }

        public string DrCrOUCompanyName
        {
            get
            {
                return drcroucompanyname;
            }
            set
            {
                drcroucompanyname = value;
            }
        }

        public string DrCrOUCompanyShortName
        {
            get
            {
                return drcroucompanyshortname;
            }
            set
            {
                drcroucompanyshortname = value;
            }
        }

        public int DrCrOUBranchId
        {
            get
            {
                return drcroubranchid;
            }
            set
            {
                drcroubranchid = value;
            }
        }

        public string DrCrOUBranchCode
        {
            get
            {
                return drcroubranchcode;
            }
            set
            {
                drcroubranchcode = value;
            }
        }

        public string DrCrOUBranchName
        {
            get
            {
                return drcroubranchname;
            }
            set
            {
                drcroubranchname = value;
            }
        }

        public string DrCrOUBranchShortName
        {
            get
            {
                return drcroubranchshortname;
            }
            set
            {
                drcroubranchshortname = value;
            }
        }

        public int DrCrOUDivisionId
        {
            get
            {
                return drcroudivisionid;
            }
            set
            {
                drcroudivisionid = value;
            }
        }

        public string DrCrOUDivisionCode
        {
            get
            {
                return drcroudivisioncode;
            }
            set
            {
                drcroudivisioncode = value;
            }
        }

        public string DrCrOUDivisionName
        {
            get
            {
                return drcroudivisionname;
            }
            set
            {
                drcroudivisionname = value;
            }
        }

        public string DrCrOUDivisionShortName
        {
            get
            {
                return drcroudivisionshortname;
            }
            set
            {
                drcroudivisionshortname = value;
            }
        }

        public int DrCrOUCurrencyId
        {
            get
            {
                return drcroucurrencyid;
            }
            set
            {
                drcroucurrencyid = value;
            }
        }

        public string DrCrOUCurrencyCode
        {
            get
            {
                return drcroucurrencycode;
            }
            set
            {
                drcroucurrencycode = value;
            }
        }

        public string DrCrOUCurrencyName
        {
            get
            {
                return drcroucurrencyname;
            }
            set
            {
                drcroucurrencyname = value;
            }
        }

        public string DrCrOUCurrencySymbol
        {
            get
            {
                return drcroucurrencysymbol;
            }
            set
            {
                drcroucurrencysymbol = value;
            }
        }

        public string DrCrOUCurrencyFull
        {
            get
            {
                return drcroucurrencyfull;
            }
            set
            {
                drcroucurrencyfull = value;
            }
        }

        /// <summary>
        /// Currency decimal setting held as a string for the OU's currency, matching
        /// TransactionCurrencyCurrencyDecimal in type.
        /// </summary>
        public string DrCrOUCurrencyDecimal
        {
            get
            {
                return drcroucurrencydecimal;
            }
            set
            {
                drcroucurrencydecimal = value;
            }
        }

        public int DrCrPeriodId
        {
            get
            {
                return drcrperiodid;
            }
            set
            {
                drcrperiodid = value;
            }
        }

        public string DrCrPeriodCode
        {
            get
            {
                return drcrperiodcode;
            }
            set
            {
                drcrperiodcode = value;
            }
        }

        public string DrCrPeriodName
        {
            get
            {
                return drcrperiodname;
            }
            set
            {
                drcrperiodname = value;
            }
        }

        /// <summary>
        /// Period start; DrCrDate is not checked against DrCrPeriodFrom and DrCrPeriodTo.
        /// </summary>
        public DateTime DrCrPeriodFrom
        {
            get
            {
                return drcrperiodfrom;
            }
            set
            {
                drcrperiodfrom = value;
            }
        }

        public DateTime DrCrPeriodTo
        {
            get
            {
                return drcrperiodto;
            }
            set
            {
                drcrperiodto = value;
            }
        }

        public int DrCrBiztransactionTypeId
        {
            get
            {
                return drcrbiztransactiontypeid;
            }
            set
            {
                drcrbiztransactiontypeid = value;
            }
        }

        public string DrCrBiztransactionTypeCode
        {
            get
            {
                return drcrbiztransactiontypecode;
            }
            set
            {
                drcrbiztransactiontypecode = value;
            }
        }

        public string DrCrBiztransactionTypeName
        {
            get
            {
                return drcrbiztransactiontypename;
            }
            set
            {
                drcrbiztransactiontypename = value;
            }
        }

        public int DrCrBiztransactionTypeClassId
        {
            get
            {
                return drcrbiztransactiontypeclassid;
            }
            set
            {
                drcrbiztransactiontypeclassid = value;
            }
        }

        public string DrCrBiztransactionTypeClassCode
        {
            get
            {
                return drcrbiztransactiontypeclasscode;
            }
            set
            {
                drcrbiztransactiontypeclasscode = value;
            }
        }

        public string DrCrBiztransactionTypeClassName
        {
            get
            {
                return drcrbiztransactiontypeclassname;
            }
            set
            {
                drcrbiztransactiontypeclassname = value;
            }
        }

        public int DrCrBiztransactionTypeSubClassId
        {
            get
            {
                return drcrbiztransactiontypesubclassid;
            }
            set
            {
                drcrbiztransactiontypesubclassid = value;
            }
        }

        public string DrCrBiztransactionTypeSubClassCode
        {
            get
            {
                return drcrbiztransactiontypesubclasscode;
            }
            set
            {
                drcrbiztransactiontypesubclasscode = value;
            }
        }

        public string DrCrBiztransactionTypeSubClassName
        {
            get
            {
                return drcrbiztransactiontypesubclassname;
            }
            set
            {
                drcrbiztransactiontypesubclassname = value;
            }
        }

        public int DrCrBiztransactionTypeBiztransactionId
        {
            get
            {
                return drcrbiztransactiontypebiztransactionid;
            }
            set
            {
                drcrbiztransactiontypebiztransactionid = value;
            }
        }

        public string DrCrBiztransactionTypeBiztransactionCode
        {
            get
            {
                return drcrbiztransactiontypebiztransactioncode;
            }
            set
            {
                drcrbiztransactiontypebiztransactioncode = value;
            }
        }

        public string DrCrBiztransactionTypeBiztransactionName
        {
            get
            {
                return drcrbiztransactiontypebiztransactionname;
            }
            set
            {
                drcrbiztransactiontypebiztransactionname = value;
            }
        }

        /// <summary>
        /// Delivery-tracking switch of the note's transaction type, as a byte.
        /// </summary>
        public byte DrCrBiztransactionTypeIsDeliveryTracking
        {
            get
            {
                return drcrbiztransactiontypeisdeliverytracking;
            }
            set
            {
                drcrbiztransactiontypeisdeliverytracking = value;
            }
        }

        public int DrCrBiztransactionTypeStoreId
        {
            get
            {
                return drcrbiztransactiontypestoreid;
            }
            set
            {
                drcrbiztransactiontypestoreid = value;
            }
        }

        public DateTime DrCrDate
        {
            get
            {
                return drcrdate;
            }
            set
            {
                drcrdate = value;
            }
        }

        /// <summary>
        /// Base-currency amount of the note; DrCrFCAmount is stored separately and neither is
        /// derived from the other.
        /// </summary>
        public double DrCrAmount
        {
            get
            {
                return drcramount;
            }
            set
            {
                drcramount = value;
            }
        }

        public double DrCrFCAmount
        {
            get
            {
                return drcrfcamount;
            }
            set
            {
                drcrfcamount = value;
            }
        }

        public string DrCrNumber
        {
            get
            {
                return drcrnumber;
            }
            set
            {
                drcrnumber = value;
            }
        }

        public string DrCrReferenceNumber
        {
            get
            {
                return drcrreferencenumber;
            }
            set
            {
                drcrreferencenumber = value;
            }
        }

        public DateTime DrCrReferenceDate
        {
            get
            {
                return drcrreferencedate;
            }
            set
            {
                drcrreferencedate = value;
            }
        }

        public int DrCrMainAccountId
        {
            get
            {
                return drcrmainaccountid;
            }
            set
            {
                drcrmainaccountid = value;
            }
        }

        public string DrCrMainAccountCode
        {
            get
            {
                return drcrmainaccountcode;
            }
            set
            {
                drcrmainaccountcode = value;
            }
        }

        public string DrCrMainAccountName
        {
            get
            {
                return drcrmainaccountname;
            }
            set
            {
                drcrmainaccountname = value;
            }
        }

        public int DrCrMainParentAccountId
        {
            get
            {
                return drcrmainparentaccountid;
            }
            set
            {
                drcrmainparentaccountid = value;
            }
        }

        public string DrCrMainParentAccountCode
        {
            get
            {
                return drcrmainparentaccountcode;
            }
            set
            {
                drcrmainparentaccountcode = value;
            }
        }

        public string DrCrMainParentAccountName
        {
            get
            {
                return drcrmainparentaccountname;
            }
            set
            {
                drcrmainparentaccountname = value;
            }
        }

        public string DrCrNarration
        {
            get
            {
                return drcrnarration;
            }
            set
            {
                drcrnarration = value;
            }
        }

        /// <summary>
        /// Valid-till date of the note, not compared with DrCrDate.
        /// </summary>
        public DateTime DrCrValidTillDate
        {
            get
            {
                return drcrvalidtilldate;
            }
            set
            {
                drcrvalidtilldate = value;
            }
        }

        /// <summary>
        /// Currency of the note itself, which can differ from the DrCrOUCurrency properties because
        /// each set has its own fields.
        /// </summary>
        public int DrCrCurrencyId
        {
            get
            {
                return drcrcurrencyid;
            }
            set
            {
                drcrcurrencyid = value;
            }
        }

        public string DrCrCurrencyCode
        {
            get
            {
                return drcrcurrencycode;
            }
            set
            {
                drcrcurrencycode = value;
            }
        }

        public string DrCrCurrencyName
        {
            get
            {
                return drcrcurrencyname;
            }
            set
            {
                drcrcurrencyname = value;
            }
        }

        public string DrCrCurrencySymbol
        {
            get
            {
                return drcrcurrencysymbol;
            }
            set
            {
                drcrcurrencysymbol = value;
            }
        }

        public string DrCrCurrencyFull
        {
            get
            {
                return drcrcurrencyfull;
            }
            set
            {
                drcrcurrencyfull = value;
            }
        }

        public string DrCrCurrencyDecimal
        {
            get
            {
                return drcrcurrencydecimal;
            }
            set
            {
                drcrcurrencydecimal = value;
            }
        }

        /// <summary>
        /// First of the OU address properties; the id and every address column are set one by one,
        /// so changing the id alone leaves the other columns as they were.
        /// </summary>
        public int DrCrOUAddressId
        {
            get
            {
                return drcrouaddressid;
            }
            set
            {
                drcrouaddressid = value;
            }
        }

        public string DrCrOUAddressLine1
        {
            get
            {
                return drcrouaddressline1;
            }
            set
            {
                drcrouaddressline1 = value;
            }
        }

        public string DrCrOUAddressLine2
        {
            get
            {
                return drcrouaddressline2;
            }
            set
            {
                drcrouaddressline2 = value;
            }
        }

        public string DrCrOUAddressLine3
        {
            get
            {
                return drcrouaddressline3;
            }
            set
            {
                drcrouaddressline3 = value;
            }
        }

        public string DrCrOUAddressLine4
        {
            get
            {
                return drcrouaddressline4;
            }
            set
            {
                drcrouaddressline4 = value;
            }
        }

        public string DrCrOUAddressLine5
        {
            get
            {
                return drcrouaddressline5;
            }
            set
            {
                drcrouaddressline5 = value;
            }
        }

        /// <summary>
        /// Nature and type codes of the address as bytes.
        /// </summary>
        public byte DrCrOUAddressAddressNature
        {
            get
            {
                return drcrouaddressaddressnature;
            }
            set
            {
                drcrouaddressaddressnature = value;
            }
        }

        public byte DrCrOUAddressAddressType
        {
            get
            {
                return drcrouaddressaddresstype;
            }
            set
            {
                drcrouaddressaddresstype = value;
            }
        }

        public string DrCrOUAddressExciseCircle
        {
            get
            {
                return drcrouaddressexcisecircle;
            }
            set
            {
                drcrouaddressexcisecircle = value;
            }
        }

        /// <summary>
        /// Reads and writes the field drcrouaddressexcisecodeNumber, whose mixed-case name differs
        /// from its all-lowercase neighbours.
        /// </summary>
        public string DrCrOUAddressExciseCodeNumber
        {
            get
            {
                return drcrouaddressexcisecodeNumber;
            }
            set
            {
                drcrouaddressexcisecodeNumber = value;
            }
        }

        public string DrCrOUAddressExciseCollectrate
        {
            get
            {
                return drcrouaddressexcisecollectrate;
            }
            set
            {
                drcrouaddressexcisecollectrate = value;
            }
        }

        public string DrCrOUAddressExciseDivision
        {
            get
            {
                return drcrouaddressexcisedivision;
            }
            set
            {
                drcrouaddressexcisedivision = value;
            }
        }

        public string DrCrOUAddressExciseNotification
        {
            get
            {
                return drcrouaddressexcisenotification;
            }
            set
            {
                drcrouaddressexcisenotification = value;
            }
        }

        public string DrCrOUAddressExciseRange
        {
            get
            {
                return drcrouaddressexciserange;
            }
            set
            {
                drcrouaddressexciserange = value;
            }
        }

        public string DrCrOUAddressExciseRegisterNumber
        {
            get
            {
                return drcrouaddressexciseregisternumber;
            }
            set
            {
                drcrouaddressexciseregisternumber = value;
            }
        }

        public string DrCrOUAddressFax
        {
            get
            {
                return drcrouaddressfax;
            }
            set
            {
                drcrouaddressfax = value;
            }
        }

        public string DrCrOUAddressGeoCode
        {
            get
            {
                return drcrouaddressgeocode;
            }
            set
            {
                drcrouaddressgeocode = value;
            }
        }

        public string DrCrOUAddressMail
        {
            get
            {
                return drcrouaddressmail;
            }
            set
            {
                drcrouaddressmail = value;
            }
        }

        public string DrCrOUAddressMobile
        {
            get
            {
                return drcrouaddressmobile;
            }
            set
            {
                drcrouaddressmobile = value;
            }
        }

        public int DrCrOUAddressObjectTypeId
        {
            get
            {
                return drcrouaddressobjecttypeid;
            }
            set
            {
                drcrouaddressobjecttypeid = value;
            }
        }

        public string DrCrOUAddressPAN
        {
            get
            {
                return drcrouaddresspan;
            }
            set
            {
                drcrouaddresspan = value;
            }
        }

        public string DrCrOUAddressPhone
        {
            get
            {
                return drcrouaddressphone;
            }
            set
            {
                drcrouaddressphone = value;
            }
        }

        public string DrCrOUAddressServiceTaxNumber
        {
            get
            {
                return drcrouaddressservicetaxnumber;
            }
            set
            {
                drcrouaddressservicetaxnumber = value;
            }
        }

        public string DrCrOUAddressTAN
        {
            get
            {
                return drcrouaddresstan;
            }
            set
            {
                drcrouaddresstan = value;
            }
        }

        public string DrCrOUAddressVATCSTNumber
        {
            get
            {
                return drcrouaddressvatcstnumber;
            }
            set
            {
                drcrouaddressvatcstnumber = value;
            }
        }

        public string DrCrOUAddressVATTINNumber
        {
            get
            {
                return drcrouaddressvattinnumber;
            }
            set
            {
                drcrouaddressvattinnumber = value;
            }
        }

        public string DrCrOUAddressWeb
        {
            get
            {
                return drcrouaddressweb;
            }
            set
            {
                drcrouaddressweb = value;
            }
        }

        public int DrCrOUAddressObjectId
        {
            get
            {
                return drcrouaddressobjectid;
            }
            set
            {
                drcrouaddressobjectid = value;
            }
        }

        public string DrCrOUAddressZipCode
        {
            get
            {
                return drcrouaddresszipcode;
            }
            set
            {
                drcrouaddresszipcode = value;
            }
        }

        public string DrCrOUAddressCityName
        {
            get
            {
                return drcrouaddresscityname;
            }
            set
            {
                drcrouaddresscityname = value;
            }
        }

        public int DrCrOUAddressCityId
        {
            get
            {
                return drcrouaddresscityid;
            }
            set
            {
                drcrouaddresscityid = value;
            }
        }

        public string DrCrOUAddressCityCode
        {
            get
            {
                return drcrouaddresscitycode;
            }
            set
            {
                drcrouaddresscitycode = value;
            }
        }

        public string DrCrOUAddressCountryName
        {
            get
            {
                return drcrouaddresscountryname;
            }
            set
            {
                drcrouaddresscountryname = value;
            }
        }

        public string DrCrOUAddressCountryCode
        {
            get
            {
                return drcrouaddresscountrycode;
            }
            set
            {
                drcrouaddresscountrycode = value;
            }
        }

        public int DrCrOUAddressCountryId
        {
            get
            {
                return drcrouaddresscountryid;
            }
            set
            {
                drcrouaddresscountryid = value;
            }
        }

        public int DrCrOUAddressStandardRegionId
        {
            get
            {
                return drcrouaddressstandardregionid;
            }
            set
            {
                drcrouaddressstandardregionid = value;
            }
        }

        public string DrCrOUAddressStandardRegionName
        {
            get
            {
                return drcrouaddressstandardregionname;
            }
            set
            {
                drcrouaddressstandardregionname = value;
            }
        }

        public string DrCrOUAddressStandardRegionCode
        {
            get
            {
                return drcrouaddressstandardregioncode;
            }
            set
            {
                drcrouaddressstandardregioncode = value;
            }
        }

        /// <summary>
        /// GSTIN of the note's OU address, separate from FinanceGSTIN.
        /// </summary>
        public string DrCrOUAddressGSTIN
        {
            get
            {
                return drcrouaddressgstin;
            }
            set
            {
                drcrouaddressgstin = value;
            }
        }

        public int DrCrOUAddressStateId
        {
            get
            {
                return drcrouaddressstateid;
            }
            set
            {
                drcrouaddressstateid = value;
            }
        }

        public string DrCrOUAddressStateCode
        {
            get
            {
                return drcrouaddressstatecode;
            }
            set
            {
                drcrouaddressstatecode = value;
            }
        }

        public string DrCrOUAddressStateName
        {
            get
            {
                return drcrouaddressstatename;
            }
            set
            {
                drcrouaddressstatename = value;
            }
        }

        public string DrCrOUAddressStateGSTStateCode
        {
            get
            {
                return drcrouaddressstategststatecode;
            }
            set
            {
                drcrouaddressstategststatecode = value;
            }
        }

        public string DrCrOUAddressStateTINStart
        {
            get
            {
                return drcrouaddressstatetinstart;
            }
            set
            {
                drcrouaddressstatetinstart = value;
            }
        }

        public int DrCrOUAddressStateCountryId
        {
            get
            {
                return drcrouaddressstatecountryid;
            }
            set
            {
                drcrouaddressstatecountryid = value;
            }
        }

        public string DrCrOUAddressStateCountryCode
        {
            get
            {
                return drcrouaddressstatecountrycode;
            }
            set
            {
                drcrouaddressstatecountrycode = value;
            }
        }

        public string DrCrOUAddressStateCountryName
        {
            get
            {
                return drcrouaddressstatecountryname;
            }
            set
            {
                drcrouaddressstatecountryname = value;
            }
        }

        /// <summary>
        /// Created-by columns for the note, ending with DrCrCreatedOn.
        /// </summary>
        public int DrCrCreatedById
        {
            get
            {
                return drcrcreatedbyid;
            }
            set
            {
                drcrcreatedbyid = value;
            }
        }

        public string DrCrCreatedByCode
        {
            get
            {
                return drcrcreatedbycode;
            }
            set
            {
                drcrcreatedbycode = value;
            }
        }

        public string DrCrCreatedByName
        {
            get
            {
                return drcrcreatedbyname;
            }
            set
            {
                drcrcreatedbyname = value;
            }
        }

        public string DrCrCreatedByPrimaryMail
        {
            get
            {
                return drcrcreatedbyprimarymail;
            }
            set
            {
                drcrcreatedbyprimarymail = value;
            }
        }

        public string DrCrCreatedByPrimaryMobile
        {
            get
            {
                return drcrcreatedbyprimarymobile;
            }
            set
            {
                drcrcreatedbyprimarymobile = value;
            }
        }

        public string DrCrCreatedByPrimaryPhone
        {
            get
            {
                return drcrcreatedbyprimaryphone;
            }
            set
            {
                drcrcreatedbyprimaryphone = value;
            }
        }

        public DateTime DrCrCreatedOn
        {
            get
            {
                return drcrcreatedon;
            }
            set
            {
                drcrcreatedon = value;
            }
        }

        public int DrCrModifiedById
        {
            get
            {
                return drcrmodifiedbyid;
            }
            set
            {
                drcrmodifiedbyid = value;
            }
        }

        /// <summary>
        /// Maps to drcrmodifiedcode; the matching id property is DrCrModifiedById, so "By" appears
        /// only on the id.
        /// </summary>
        public string DrCrModifiedCode
        {
            get
            {
                return drcrmodifiedcode;
            }
            set
            {
                drcrmodifiedcode = value;
            }
        }

        public string DrCrModifiedName
        {
            get
            {
                return drcrmodifiedname;
            }
            set
            {
                drcrmodifiedname = value;
            }
        }

        public string DrCrModifiedPrimaryMail
        {
            get
            {
                return drcrmodifiedprimarymail;
            }
            set
            {
                drcrmodifiedprimarymail = value;
            }
        }

        public string DrCrModifiedPrimaryMobile
        {
            get
            {
                return drcrmodifiedprimarymobile;
            }
            set
            {
                drcrmodifiedprimarymobile = value;
            }
        }

        public string DrCrModifiedPrimaryPhone
        {
            get
            {
                return drcrmodifiedprimaryphone;
            }
            set
            {
                drcrmodifiedprimaryphone = value;
            }
        }

        public DateTime DrCrModifiedOn
        {
            get
            {
                return drcrmodifiedon;
            }
            set
            {
                drcrmodifiedon = value;
            }
        }

        /// <summary>
        /// Gate entry id and number, stored without any lookup.
        /// </summary>
        public int GateEntryId
        {
            get
            {
                return gateentryid;
            }
            set
            {
                gateentryid = value;
            }
        }

        public string GateEntryNumber
        {
            get
            {
                return gateentrynumber;
            }
            set
            {
                gateentrynumber = value;
            }
        }

        /// <summary>
        /// Forecast-consume switch; it does not set MMDetailForecastConsumedQuantity.
        /// </summary>
        public byte MMDetailIsForecastConsume
        {
            get
            {
                return mmdetailisforecastconsume;
            }
            set
            {
                mmdetailisforecastconsume = value;
            }
        }

        public double MMDetailForecastConsumedQuantity
        {
            get
            {
                return mmdetailforecastconsumedquantity;
            }
            set
            {
                mmdetailforecastconsumedquantity = value;
            }
        }

        public int ExciseRegisterId
        {
            get
            {
                return exciseregisterid;
            }
            set
            {
                exciseregisterid = value;
            }
        }

        public string ExciseRegisterName
        {
            get
            {
                return exciseregistername;
            }
            set
            {
                exciseregistername = value;
            }
        }

        /// <summary>
        /// Last number and page number in the excise register, plain ints that nothing here
        /// increments.
        /// </summary>
        public int MMDetailExciseRegisterLastNo
        {
            get
            {
                return mmdetailexciseregisterlastno;
            }
            set
            {
                mmdetailexciseregisterlastno = value;
            }
        }

        public int MMDetailExciseRegisterPageNo
        {
            get
            {
                return mmdetailexciseregisterpageno;
            }
            set
            {
                mmdetailexciseregisterpageno = value;
            }
        }

        /// <summary>
        /// First of seven allotment properties; the AllotedContract set further down has the same
        /// seven shapes with separate storage.
        /// </summary>
        public int AllotedBizTransactionTypeId
        {
            get
            {
                return allotedbiztransactiontypeid;
            }
            set
            {
                allotedbiztransactiontypeid = value;
            }
        }

        public int AllotedBizTransactionClassId
        {
            get
            {
                return allotedbiztransactionclassid;
            }
            set
            {
                allotedbiztransactionclassid = value;
            }
        }

        public int AllotedHeaderTypeId
        {
            get
            {
                return allotedheadertypeid;
            }
            set
            {
                allotedheadertypeid = value;
            }
        }

        public int AllotedHeaderObjectId
        {
            get
            {
                return allotedheaderobjectid;
            }
            set
            {
                allotedheaderobjectid = value;
            }
        }

        public int AllotedObjectTypeId
        {
            get
            {
                return allotedobjecttypeid;
            }
            set
            {
                allotedobjecttypeid = value;
            }
        }

        public int AllotedObjectId
        {
            get
            {
                return allotedobjectid;
            }
            set
            {
                allotedobjectid = value;
            }
        }

        /// <summary>
        /// Process-or-despatch code as a raw byte.
        /// </summary>
        public byte AllotedForProcessOrDespatch
        {
            get
            {
                return allotedforprocessordespatch;
            }
            set
            {
                allotedforprocessordespatch = value;
            }
        }

        /// <summary>
        /// Stock-side rejected quantity, separate from MMDetailRejectedQuantity.
        /// </summary>
        public double StockRejectedQuantity
        {
            get
            {
                return stockrejectedquantity;
            }
            set
            {
                stockrejectedquantity = value;
            }
        }

        public double StockReworkQuantity
        {
            get
            {
                return stockreworkquantity;
            }
            set
            {
                stockreworkquantity = value;
            }
        }

        public double StockOtherQuantity
        {
            get
            {
                return stockotherquantity;
            }
            set
            {
                stockotherquantity = value;
            }
        }

        public int AllocationId
        {
            get
            {
                return allocationid;
            }
            set
            {
                allocationid = value;
            }
        }

        public string AllocationName
        {
            get
            {
                return allocationname;
            }
            set
            {
                allocationname = value;
            }
        }

        /// <summary>
        /// Applicability window start; it is not checked against MMDetailApplicableTo or
        /// MMDetailProcessedTill.
        /// </summary>
        public DateTime MMDetailApplicableFrom
        {
            get
            {
                return mmdetailapplicablefrom;
            }
            set
            {
                mmdetailapplicablefrom = value;
            }
        }

        public DateTime MMDetailApplicableTo
        {
            get
            {
                return mmdetailapplicableto;
            }
            set
            {
                mmdetailapplicableto = value;
            }
        }

        public DateTime MMDetailProcessedTill
        {
            get
            {
                return mmdetailprocessedtill;
            }
            set
            {
                mmdetailprocessedtill = value;
            }
        }

        /// <summary>
        /// Billing, frequency, price, pre/post and partial-period codes as raw bytes.
        /// </summary>
        public byte MMDetailBillingType
        {
            get
            {
                return mmdetailbillingtype;
            }
            set
            {
                mmdetailbillingtype = value;
            }
        }

        public byte MMDetailFrequency
        {
            get
            {
                return mmdetailfrequency;
            }
            set
            {
                mmdetailfrequency = value;
            }
        }

        public byte MMDetailPriceType
        {
            get
            {
                return mmdetailpricetype;
            }
            set
            {
                mmdetailpricetype = value;
            }
        }

        public byte MMDetailPrePostType
        {
            get
            {
                return mmdetailpreposttype;
            }
            set
            {
                mmdetailpreposttype = value;
            }
        }

        public byte MMDetailPartialPeriod
        {
            get
            {
                return mmdetailpartialperiod;
            }
            set
            {
                mmdetailpartialperiod = value;
            }
        }

        public int MMDetailPricePlanId
        {
            get
            {
                return mmdetailpriceplanid;
            }
            set
            {
                mmdetailpriceplanid = value;
            }
        }

        public byte MMDetailPriceFixType
        {
            get
            {
                return mmdetailpricefixtype;
            }
            set
            {
                mmdetailpricefixtype = value;
            }
        }

        /// <summary>
        /// Contract allotment set, mirroring the plain allotment set with its own fields.
        /// </summary>
        public int AllotedContractBizTransactionTypeId
        {
            get
            {
                return allotedcontractbiztransactiontypeid;
            }
            set
            {
                allotedcontractbiztransactiontypeid = value;
            }
        }

        public int AllotedContractBizTransactionClassId
        {
            get
            {
                return allotedcontractbiztransactionclassid;
            }
            set
            {
                allotedcontractbiztransactionclassid = value;
            }
        }

        public int AllotedContractHeaderTypeId
        {
            get
            {
                return allotedcontractheadertypeid;
            }
            set
            {
                allotedcontractheadertypeid = value;
            }
        }

        public int AllotedContractHeaderObjectId
        {
            get
            {
                return allotedcontractheaderobjectid;
            }
            set
            {
                allotedcontractheaderobjectid = value;
            }
        }

        public int AllotedContractObjectTypeId
        {
            get
            {
                return allotedcontractobjecttypeid;
            }
            set
            {
                allotedcontractobjecttypeid = value;
            }
        }

        public int AllotedContractObjectId
        {
            get
            {
                return allotedcontractobjectid;
            }
            set
            {
                allotedcontractobjectid = value;
            }
        }

        public byte AllotedContractForProcessOrDespatch
        {
            get
            {
                return allotedcontractforprocessordespatch;
            }
            set
            {
                allotedcontractforprocessordespatch = value;
            }
        }

        /// <summary>
        /// Contract document number for the line.
        /// </summary>
        public string ContractDocumentNumber
        {
            get
            {
                return contractdocumentnumber;
            }
            set
            {
                contractdocumentnumber = value;
            }
        }

        /// <summary>
        /// Previous UOM id, stored separately from TransactionUOMId, so a UOM change does not fill
        /// it.
        /// </summary>
        public int OldUOMId
        {
            get
            {
                return olduomid;
            }
            set
            {
                olduomid = value;
            }
        }

        public int StoreId
        {
            get
            {
                return storeid;
            }
            set
            {
                storeid = value;
            }
        }

        public string StoreCode
        {
            get
            {
                return storecode;
            }
            set
            {
                storecode = value;
            }
        }

        public string StoreName
        {
            get
            {
                return storename;
            }
            set
            {
                storename = value;
            }
        }

        /// <summary>
        /// Single batch number, separate from the multi-value BatchNumbers string.
        /// </summary>
        public string MMDetailBatchNumber
        {
            get
            {
                return mmdetailbatchnumber;
            }
            set
            {
                mmdetailbatchnumber = value;
            }
        }

        /// <summary>
        /// Final FC rate, stored apart from MMDetailRateFC.
        /// </summary>
        public double MMDetailFinalRateFC
        {
            get
            {
                return mmdetailfinalratefc;
            }
            set
            {
                mmdetailfinalratefc = value;
            }
        }

        /// <summary>
        /// VIP rate, not used in any other property here.
        /// </summary>
        public double VIPRate
        {
            get
            {
                return viprate;
            }
            set
            {
                viprate = value;
            }
        }

        public double PriceListPurchaseRate
        {
            get
            {
                return pricelistpurchaserate;
            }
            set
            {
                pricelistpurchaserate = value;
            }
        }

        public double PriceListSalesRate
        {
            get
            {
                return pricelistsalesrate;
            }
            set
            {
                pricelistsalesrate = value;
            }
        }

        /// <summary>
        /// Price-list rate; PriceListNetRate is not rate minus PriceListDiscountAmount unless the
        /// caller sets it so.
        /// </summary>
        public double PriceListRate
        {
            get
            {
                return pricelistrate;
            }
            set
            {
                pricelistrate = value;
            }
        }

        public double PriceListDiscountPercent
        {
            get
            {
                return pricelistdiscountpercent;
            }
            set
            {
                pricelistdiscountpercent = value;
            }
        }

        public double PriceListDiscountAmount
        {
            get
            {
                return pricelistdiscountamount;
            }
            set
            {
                pricelistdiscountamount = value;
            }
        }

        public double PriceListNetRate
        {
            get
            {
                return pricelistnetrate;
            }
            set
            {
                pricelistnetrate = value;
            }
        }

        public double DiscountMasterPercentage
        {
            get
            {
                return discountmasterpercentage;
            }
            set
            {
                discountmasterpercentage = value;
            }
        }

        /// <summary>
        /// Delivery store, separate from StoreId, StoreCode and StoreName.
        /// </summary>
        public int DeliveryStoreId
        {
            get
            {
                return deliverystoreid;
            }
            set
            {
                deliverystoreid = value;
            }
        }

        public string DeliveryStoreCode
        {
            get
            {
                return deliverystorecode;
            }
            set
            {
                deliverystorecode = value;
            }
        }

        public string DeliveryStoreName
        {
            get
            {
                return deliverystorename;
            }
            set
            {
                deliverystorename = value;
            }
        }

        public int DeliveryOuId
        {
            get
            {
                return deliveryouid;
            }
            set
            {
                deliveryouid = value;
            }
        }

        public string DeliveryOuCode
        {
            get
            {
                return deliveryoucode;
            }
            set
            {
                deliveryoucode = value;
            }
        }

        public string DeliveryOuName
        {
            get
            {
                return deliveryouname;
            }
            set
            {
                deliveryouname = value;
            }
        }

        /// <summary>
        /// Backed by the field deliverytype, whose name lacks the MMDetail prefix the property has.
        /// </summary>
        public byte MMDetailDeliveryType
        {
            get
            {
                return deliverytype;
            }
            set
            {
                deliverytype = value;
            }
        }

        /// <summary>
        /// Backed by deliverystatus, also without the MMDetail prefix.
        /// </summary>
        public byte MMDetailDeliveryStatus
        {
            get
            {
                return deliverystatus;
            }
            set
            {
                deliverystatus = value;
            }
        }

        public double DeliveryQty
        {
            get
            {
                return deliveryqty;
            }
            set
            {
                deliveryqty = value;
            }
        }

        /// <summary>
        /// Delivery time as a short; it does not move any delivery date.
        /// </summary>
        public short DeliveryTime
        {
            get
            {
                return deliverytime;
            }
            set
            {
                deliverytime = value;
            }
        }

        /// <summary>
        /// Double-typed stock figure, while CurrentStock is decimal; copying between them needs a
        /// cast.
        /// </summary>
        public double StockOnHand
        {
            get
            {
                return stockonhand;
            }
            set
            {
                stockonhand = value;
            }
        }

        public string BinNumber
        {
            get
            {
                return binnumber;
            }
            set
            {
                binnumber = value;
            }
        }
        /// <summary>
        /// Pack number, separate from MINPackNumber and MAXPackNumber.
        /// </summary>
        public string PackNumber
        {
            get
            {
                return packnumber;
            }
            set
            {
                packnumber = value;
            }
        }
        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }
        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                lotnumber = value;
            }
        }
        /// <summary>
        /// Highest lot id, stored as given and not worked out from MMDocumentLotDetailArray.
        /// </summary>
        public int MaxLotId
        {
            get
            {
                return maxlotid;
            }
            set
            {
                maxlotid = value;
            }
        }
        public string MaxLotNumber
        {
            get
            {
                return maxlotnumber;
            }
            set
            {
                maxlotnumber = value;
            }
        }
        /// <summary>
        /// Largest pack dimension, separate from PackDimension.
        /// </summary>
        public string MAXPackDimension
        {
            get
            {
                return maxpackdimension;
            }
            set
            {
                maxpackdimension = value;
            }
        }
        /// <summary>
        /// Total tare weight, separate from TareWeight and MMDetailItemTareWeight; none is summed
        /// from the others.
        /// </summary>
        public double TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }

        public string PackDimension
        {
            get { return packdimension; }
            set { packdimension = value; }
        }

        public double TareWeight
        {
            get { return tareweight; }
            set { tareweight = value; }
        }

        /// <summary>
        /// Pack-detail totals as stored; they are not summed from DocPackDetailDTOs.
        /// </summary>
        public double PackDetailTotalGrossWeight
        {
            get { return packdetailtotalgrossweight; }
            set { packdetailtotalgrossweight = value; }
        }

        public double PackDetailTotalNetWeight
        {
            get { return packdetailtotalnetweight; }
            set { packdetailtotalnetweight = value; }
        }

        /// <summary>
        /// Int CEX range bounds; the pack-number bounds that follow are strings, so the two ranges
        /// differ in type.
        /// </summary>
        public int CEXMinNumber
        {
            get { return cexminnumber; }
            set { cexminnumber = value; }
        }

        public int CEXMaxNumber
        {
            get { return cexmaxnumber; }
            set { cexmaxnumber = value; }
        }
        /// <summary>
        /// Minimum pack number held as text, so comparisons with MAXPackNumber are string
        /// comparisons unless the caller parses them; as strings, "10" sorts before "9".
        /// </summary>
        public String MINPackNumber

        {
            get { return minpacknumber; }
            set { minpacknumber = value; }

        }

        public String MAXPackNumber

        {
            get { return maxpacknumber; }
            set { maxpacknumber = value; }

        }

        /// <summary>
        /// Long-typed pack count; assigning it to an int needs an explicit cast.
        /// </summary>
        public long NumberOfPacks
        {
            get { return numberofpacks; }
            set { numberofpacks = value; }

        }
        /// <summary>
        /// Lot number for the packs, separate from LotNumber.
        /// </summary>
        public String PackLotNumber
        {
            get { return packlotnumber; }
            set { packlotnumber = value; }

        }

       

        /// <summary>
        /// Decimal consumption totals; AvgConsumption and DayAvgConsumption are not divided out
        /// from TotalConsumption.
        /// </summary>
        public decimal TotalConsumption
        {
            get
            {
                return totalconsumption;
            }
            set
            {
                totalconsumption = value;
            }
        }
        public decimal AvgConsumption
        {
            get
            {
                return avgconsumption;
            }
            set
            {
                avgconsumption = value;
            }
        }
        public decimal DayAvgConsumption
        {
            get
            {
                return dayavgconsumption;
            }
            set
            {
                dayavgconsumption = value;
            }
        }
        /// <summary>
        /// Product total cost as a double.
        /// </summary>
        public double ProductCostTotalCost
        {
            get { return productcosttotalcost; }
            set { productcosttotalcost = value; }
        }

        /// <summary>
        /// Virtual, so a derived class can override how the item party reference is read and
        /// written.
        /// </summary>
        public virtual string ItemPartyReferenceNumber
        {
            get
            {
                return itempartyreferencenumber;
            }
            set
            {
                itempartyreferencenumber = value;
            }
        }
        /// <summary>
        /// Virtual date counterpart of ItemPartyReferenceNumber; it returns DateTime.MinValue until
        /// assigned unless overridden.
        /// </summary>
        public virtual DateTime ItemPartyReferenceDate
        {
            get
            {
                return itempartyreferencedate;
            }
            set
            {
                itempartyreferencedate = value;
            }
        }

        public string ItemPartyCode
        {
            get
            {
                return itempartycode;
            }
            set
            {
                itempartycode = value;
            }
        }

        public string ItemPartyName
        {
            get
            {
                return itempartyname;
            }
            set
            {
                itempartyname = value;
            }
        }

        /// <summary>
        /// Input and calculated discount properties are independent pairs; setting the input does
        /// not update the calculated value.
        /// </summary>
        public double DiscountPercentageInputValue
        {
            get
            {
                return discountpercentageinputvalue;
            }
            set
            {
                discountpercentageinputvalue = value;
            }
        }

        public double DiscountPercentageCalculatedValue
        {
            get
            {
                return discountpercentagecalculatedvalue;
            }
            set
            {
                discountpercentagecalculatedvalue = value;
            }
        }

        public double DiscountAmountInputValue
        {
            get
            {
                return discountamountinputvalue;
            }
            set
            {
                discountamountinputvalue = value;
            }
        }

        public double DiscountAmountCalculatedValue
        {
            get
            {
                return discountamountcalculatedvalue;
            }
            set
            {
                discountamountcalculatedvalue = value;
            }
        }

        /// <summary>
        /// Assessable value, backed by assesablevalue, and not derived from basic value or
        /// discounts here.
        /// </summary>
        public double AssesableValue
        {
            get
            {
                return assesablevalue;
            }
            set
            {
                assesablevalue = value;
            }
        }

        /// <summary>
        /// First tax pair: calculated and input values are separate fields, so they can disagree
        /// until a caller reconciles them.
        /// </summary>
        public double CGSTCalculatedValue
        {
            get
            {
                return cgstcalculatedvalue;
            }
            set
            {
                cgstcalculatedvalue = value;
            }
        }

        public double CGSTInputValue
        {
            get
            {
                return cgstinputvalue;
            }
            set
            {
                cgstinputvalue = value;
            }
        }

        public double SGSTCalculatedValue
        {
            get
            {
                return sgstcalculatedvalue;
            }
            set
            {
                sgstcalculatedvalue = value;
            }
        }

        public double SGSTInputValue
        {
            get
            {
                return sgstinputvalue;
            }
            set
            {
                sgstinputvalue = value;
            }
        }

        public double IGSTCalculatedValue
        {
            get
            {
                return igstcalculatedvalue;
            }
            set
            {
                igstcalculatedvalue = value;
            }
        }

        /// <summary>
        /// Reads and writes igsttinputvalue, spelled with a doubled t, not igstininputvalue.
        /// </summary>
        public double IGSTInputValue
        {
            get
            {
                return igsttinputvalue;
            }
            set
            {
                igsttinputvalue = value;
            }
        }

        public double CESSGSTCalculatedValue
        {
            get
            {
                return cessgstcalculatedvalue;
            }
            set
            {
                cessgstcalculatedvalue = value;
            }
        }

        /// <summary>
        /// Property name ends in "TinputValue" with a lower-case i; code must use this exact
        /// spelling.
        /// </summary>
        public double CESSGSTTinputValue
        {
            get
            {
                return cessgsttinputvalue;
            }
            set
            {
                cessgsttinputvalue = value;
            }
        }

        /// <summary>
        /// IN-variant tax pairs, each separate from the plain CGST/SGST/IGST/CESS pairs above.
        /// </summary>
        public double CGSTINCalculatedValue
        {
            get
            {
                return cgstincalculatedvalue;
            }
            set
            {
                cgstincalculatedvalue = value;
            }
        }

        public double CGSTINInputValue
        {
            get
            {
                return cgstininputvalue;
            }
            set
            {
                cgstininputvalue = value;
            }
        }

        public double SGSTINCalculatedValue
        {
            get
            {
                return sgstincalculatedvalue;
            }
            set
            {
                sgstincalculatedvalue = value;
            }
        }

        public double SGSTINInputValue
        {
            get
            {
                return sgstininputvalue;
            }
            set
            {
                sgstininputvalue = value;
            }
        }

        public double IGSTINCalculatedValue
        {
            get
            {
                return igstincalculatedvalue;
            }
            set
            {
                igstincalculatedvalue = value;
            }
        }

        public double IGSTINInputValue
        {
            get
            {
                return igstininputvalue;
            }
            set
            {
                igstininputvalue = value;
            }
        }

        /// <summary>
        /// One letter away from CESSGSTINCCalculatedValue further down; the two are separate
        /// fields, so writing one leaves the other unchanged.
        /// </summary>
        public double CESSGSTINCalculatedValue
        {
            get
            {
                return cessgstincalculatedvalue;
            }
            set
            {
                cessgstincalculatedvalue = value;
            }
        }

        public double CESSGSTINInputValue
        {
            get
            {
                return cessgstininputvalue;
            }
            set
            {
                cessgstininputvalue = value;
            }
        }

        /// <summary>
        /// ITC-variant tax pairs with their own storage.
        /// </summary>
        public double CGSTITCCalculatedValue
        {
            get
            {
                return cgstitccalculatedvalue;
            }
            set
            {
                cgstitccalculatedvalue = value;
            }
        }

        public double CGSTITCInputValue
        {
            get
            {
                return cgstitcinputvalue;
            }
            set
            {
                cgstitcinputvalue = value;
            }
        }

        public double SGSTITCCalculatedValue
        {
            get
            {
                return sgstitccalculatedvalue;
            }
            set
            {
                sgstitccalculatedvalue = value;
            }
        }

        public double SGSTITCInputValue
        {
            get
            {
                return sgstitcinputvalue;
            }
            set
            {
                sgstitcinputvalue = value;
            }
        }

        public double IGSTITCCalculatedValue
        {
            get
            {
                return igstitccalculatedvalue;
            }
            set
            {
                igstitccalculatedvalue = value;
            }
        }

        public double IGSTITCInputValue
        {
            get
            {
                return igstitcinputvalue;
            }
            set
            {
                igstitcinputvalue = value;
            }
        }

        /// <summary>
        /// Backed by cessgstinccalculatedvalue, distinct from the CESSGSTINCalculatedValue property
        /// above.
        /// </summary>
        public double CESSGSTINCCalculatedValue
        {
            get
            {
                return cessgstinccalculatedvalue;
            }
            set
            {
                cessgstinccalculatedvalue = value;
            }
        }

        public double CESSGSTINCInputValue
        {
            get
            {
                return cessgstincinputvalue;
            }
            set
            {
                cessgstincinputvalue = value;
            }
        }

        /// <summary>
        /// TCS-variant tax pairs with their own storage.
        /// </summary>
        public double CGSTTCSCalculatedValue
        {
            get
            {
                return cgsttcscalculatedvalue;
            }
            set
            {
                cgsttcscalculatedvalue = value;
            }
        }

        public double CGSTTCSInputValue
        {
            get
            {
                return cgsttcsinputvalue;
            }
            set
            {
                cgsttcsinputvalue = value;
            }
        }

        public double SGSTTCSCalculatedValue
        {
            get
            {
                return sgsttcscalculatedvalue;
            }
            set
            {
                sgsttcscalculatedvalue = value;
            }
        }

        public double SGSTTCSInputValue
        {
            get
            {
                return sgsttcsinputvalue;
            }
            set
            {
                sgsttcsinputvalue = value;
            }
        }

        public double IGSTTCSCalculatedValue
        {
            get
            {
                return igsttcscalculatedvalue;
            }
            set
            {
                igsttcscalculatedvalue = value;
            }
        }

        public double IGSTTCSInputValue
        {
            get
            {
                return igsttcsinputvalue;
            }
            set
            {
                igsttcsinputvalue = value;
            }
        }

        public double CESSGSTTCSCalculatedValue
        {
            get
            {
                return cessgsttcscalculatedvalue;
            }
            set
            {
                cessgsttcscalculatedvalue = value;
            }
        }

        public double CESSGSTTCSInputValue
        {
            get
            {
                return cessgsttcsinputvalue;
            }
            set
            {
                cessgsttcsinputvalue = value;
            }
        }

        /// <summary>
        /// Several batch numbers in one string; any separator is chosen by the caller, since no
        /// parsing happens here.
        /// </summary>
        public string BatchNumbers
        {
            get
            {
                return batchnumbers;
            }
            set
            {
                batchnumbers = value;
            }
        }

        /// <summary>
        /// Freight percentage and amount, each as calculated and input values with no arithmetic
        /// between them.
        /// </summary>
        public double FREIGHTPERCalculatedValue
        {
            get
            {
                return freightpercalculatedvalue;
            }
            set
            {
                freightpercalculatedvalue = value;
            }
        }

        public double FREIGHTPERInputValue
        {
            get
            {
                return freightperinputvalue;
            }
            set
            {
                freightperinputvalue = value;
            }
        }

        public double FREIGHTAMTCalculatedValue
        {
            get
            {
                return freightamtcalculatedvalue;
            }
            set
            {
                freightamtcalculatedvalue = value;
            }
        }

        public double FREIGHTAMTInputValue
        {
            get
            {
                return freightamtinputvalue;
            }
            set
            {
                freightamtinputvalue = value;
            }
        }

        /// <summary>
        /// P-and-F percentage and amount pairs, stored like the freight ones.
        /// </summary>
        public double PANDFPERCalculatedValue
        {
            get
            {
                return pandfpercalculatedvalue;
            }
            set
            {
                pandfpercalculatedvalue = value;
            }
        }

        public double PANDFPERInputValue
        {
            get
            {
                return pandfperinputvalue;
            }
            set
            {
                pandfperinputvalue = value;
            }
        }

        public double PANDFAMTCalculatedValue
        {
            get
            {
                return pandfamtcalculatedvalue;
            }
            set
            {
                pandfamtcalculatedvalue = value;
            }
        }

        public double PANDFAMTInputValue
        {
            get
            {
                return pandfamtinputvalue;
            }
            set
            {
                pandfamtinputvalue = value;
            }
        }

        /// <summary>
        /// GST tax value and insurance have only calculated properties, without input counterparts.
        /// </summary>
        public double GSTTAXVALCalculatedValue
        {
            get
            {
                return gsttaxvalcalculatedvalue;
            }
            set
            {
                gsttaxvalcalculatedvalue = value;
            }
        }

        public double INSURANCECalculatedValue
        {
            get
            {
                return insurancecalculatedvalue;
            }
            set
            {
                insurancecalculatedvalue = value;
            }
        }

        /// <summary>
        /// UGST calculated and input values, separate from the CGST/SGST/IGST pairs.
        /// </summary>
        public double UGSTCalculatedValue
        {
            get
            {
                return ugstcalculatedvalue;
            }
            set
            {
                ugstcalculatedvalue = value;
            }
        }

        public double UGSTInputValue
        {
            get
            {
                return ugstinputvalue;
            }
            set
            {
                ugstinputvalue = value;
            }
        }



        /// <summary>
        /// MRP rate, separate from ItemMrpRate, so the two can hold different values.
        /// </summary>
        public double MRPRate
        {
            get { return mrprate; }
            set { mrprate = value; }
        }

        /// <summary>
        /// Detail bill value, independent of BillValueDetailGC.
        /// </summary>
        public double BillValueDetail
        {
            get { return billvaluedetail; }
            set { billvaluedetail = value; }
        }

        /// <summary>
        /// First of the 8 next-adjustment properties; the NextNext set further down has the same 8
        /// with separate storage.
        /// </summary>
        public int NextAdjObjectHeaderId
        {
            get
            {
                return nextadjobjectheaderid;
            }
            set
            {
                nextadjobjectheaderid = value;
            }
        }
        public int NextAdjObjectTypeId
        {
            get
            {
                return nextadjobjecttypeid;
            }
            set
            {
                nextadjobjecttypeid = value;
            }
        }
        public int NextAdjObjectId
        {
            get
            {
                return nextadjobjectid;
            }
            set
            {
                nextadjobjectid = value;
            }
        }
        public DateTime NextAdjDocumentDate
        {
            get { return nextadjdocumentdate; }
            set { nextadjdocumentdate = value; }
        }
        public String NextAdjDocumentNumber
        {
            get { return nextadjdocumentnumber; }
            set { nextadjdocumentnumber = value; }
        }
        /// <summary>
        /// Decimal-typed, unlike the double predecessor quantities; copying between them needs a
        /// cast.
        /// </summary>
        public decimal NextAdjQuantity
        {
            get
            {
                return nextadjquantity;
            }
            set
            {
                nextadjquantity = value;
            }
        }
        public String NextAdjReferenceNumber
        {
            get { return nextadjreferencenumber; }
            set { nextadjreferencenumber = value; }
        }
        public DateTime NextAdjReferenceDate
        {
            get { return nextadjreferencedate; }
            set { nextadjreferencedate = value; }
        }

        /// <summary>
        /// Second next-adjustment level, unaffected by assignments to the first.
        /// </summary>
        public int NextNextAdjObjectHeaderId
        {
            get
            {
                return nextnextadjobjectheaderid;
            }
            set
            {
                nextnextadjobjectheaderid = value;
            }
        }
        public int NextNextAdjObjectTypeId
        {
            get
            {
                return nextnextadjobjecttypeid;
            }
            set
            {
                nextnextadjobjecttypeid = value;
            }
        }
        public int NextNextAdjObjectId
        {
            get
            {
                return nextnextadjobjectid;
            }
            set
            {
                nextnextadjobjectid = value;
            }
        }
        public DateTime NextNextAdjDocumentDate
        {
            get { return nextnextadjdocumentdate; }
            set { nextnextadjdocumentdate = value; }
        }
        public String NextNextAdjDocumentNumber
        {
            get { return nextnextadjdocumentnumber; }
            set { nextnextadjdocumentnumber = value; }
        }
        public decimal NextNextAdjQuantity
        {
            get
            {
                return nextnextadjquantity;
            }
            set
            {
                nextnextadjquantity = value;
            }
        }
        public String NextNextAdjReferenceNumber
        {
            get { return nextnextadjreferencenumber; }
            set { nextnextadjreferencenumber = value; }
        }
        public DateTime NextNextAdjReferenceDate
        {
            get { return nextnextadjreferencedate; }
            set { nextnextadjreferencedate = value; }
        }
        /// <summary>
        /// Returns the stored list reference or null. The setter stores the caller's list itself,
        /// so later changes made through either reference are seen by both.
        /// </summary>
        public List<ItemDetailReportDTO> ItemDetailReportArray
        {
            get { return itemdetailreportarray; }
            set { itemdetailreportarray = value; }
        }
        /// <summary>
        /// Backed by mmdetailprocess; the property name ends in Array while the field does not.
        /// </summary>
        public List<MMDocumentProcessDTO> MMDetailProcessArray
        {
            get { return mmdetailprocess; }
            set { mmdetailprocess = value; }
        }
        /// <summary>
        /// Backed by mmchargesdetails.
        /// </summary>
        public List<MMDocumentChargesDTO> MMChargesDetailArray
        {
            get { return mmchargesdetails; }
            set { mmchargesdetails = value; }
        }
        public List<MMDocumentCostCenterAllocationDTO> MMCostCenterAllocationArray
        {
            get { return mmcostcenterallocation; }
            set { mmcostcenterallocation = value; }
        }
        /// <summary>
        /// Pack details; NewDocPackDetailDTOs is a separate list of the same type.
        /// </summary>
        public List<DocPackDetailDTO> DocPackDetailDTOs
        {
            get { return docpackdetaildto; }
            set { docpackdetaildto = value; }
        }
        /// <summary>
        /// Separate from DocPackDetailDTOs; nothing copies or merges between the two.
        /// </summary>
        public List<DocPackDetailDTO> NewDocPackDetailDTOs
        {
            get { return newdocpackdetaildtos; }
            set { newdocpackdetaildtos = value; }
        }
        public List<MMDocumentScheduleDTO> MMScheduleArray
        {
            get { return mmschedule; }
            set { mmschedule = value; }
        }
        /// <summary>
        /// Lot details without quantity; MMDocumentLotDetailWithQtyArray holds a different element
        /// type and separate data.
        /// </summary>
        public List<MMDocumentLotDetailDTO> MMDocumentLotDetailArray
        {
            get
            {
                return mmdocumentlotdetail;
            }
            set
            {
                mmdocumentlotdetail = value;
            }
        }
        public List<MMDocumentParameterDTO> DocumentParameterArray
        {
            get
            {
                return documentparameter;
            }
            set
            {
                documentparameter = value;
            }
        }
        public List<MMDocumentLotInProductionParameterDTO> DocumentLotBasedProductionParameterArray
        {
            get
            {
                return lotbasedproductionparameter;
            }
            set
            {
                lotbasedproductionparameter = value;
            }
        }
        /// <summary>
        /// Packing parameters; MMPackingParameterArray holds the same element type but a different
        /// list.
        /// </summary>
        public List<ProductionPackingParameterDTO> ProductionPackingParameterArray
        {
            get
            {
                return productionpackingparameter;
            }
            set
            {
                productionpackingparameter = value;
            }
        }
        /// <summary>
        /// Pack-set detail list, null until assigned.
        /// </summary>
        public List<MMDocumentDetailPackSetDetailDTO> PackSetDetailsArray
        {
            get { return packsetdetails; }
            set { packsetdetails = value; }
        }

        public List<MMDocumentLotDetailWithQtyDTO> MMDocumentLotDetailWithQtyArray
        {
            get
            {
                return mmdocumentlotdetailwithqty;
            }
            set
            {
                mmdocumentlotdetailwithqty = value;
            }
        }
        /// <summary>
        /// Separate from ProductionPackingParameterArray even though both hold
        /// ProductionPackingParameterDTO.
        /// </summary>
        public List<ProductionPackingParameterDTO> MMPackingParameterArray
        {
            get { return mmpackingparameterarray; }
            set { mmpackingparameterarray = value; }
        }
        /// <summary>
        /// Item pack detail list, null until assigned.
        /// </summary>
        public List<MMItemPackDetailDTO> MMItemPackDetailArray
        {
            get
            {
                return mmitempackdetailarray;
            }
            set
            {
                mmitempackdetailarray = value;
            }
        }
        /// <summary>
        /// Decimal pending quantity, not computed from the balance or the predecessor quantities.
        /// </summary>
        public decimal TotalPendingQuantity
        {
            get { return totalpendingquantity; }
            set { totalpendingquantity = value; }
        }
        /// <summary>
        /// Case count, cases and pieces as decimals; Cases is not PCS divided by CaseCount here,
        /// e.g. 24 pieces with a case count of 12 leave Cases at its own stored value.
        /// </summary>
        public decimal CaseCount
        {
            get
            {
                return casecount;
            }
            set { casecount = value; }
        }
        public decimal Cases
        {
            get
            {
                return cases;
            }
            set { cases = value; }
        }
        public decimal PCS
        {
            get
            {
                return pcs;
            }
            set { pcs = value; }
        }
        /// <summary>
        /// Reads and writes the field hsncode; the property name and field name differ.
        /// </summary>
        public string SOLVOFENCode
        {
            get { return hsncode; }
            set { hsncode = value; }
        }
        /// <summary>
        /// Item feature list, null until assigned.
        /// </summary>
        public List<MMDocumentItemFeatureDTO> MMDocumentItemFeatureArray
        {
            get { return mmdocumentitemfeature; }
            set { mmdocumentitemfeature = value; }
        }
        /// <summary>
        /// Reference employee code and name as free text.
        /// </summary>
        public String ReferenceEmployeeCode
        {
            get { return referenceemployeecode; }
            set { referenceemployeecode = value; }
        }
        public String ReferenceEmployeeName
        {
            get { return referenceemployeename; }
            set { referenceemployeename = value; }
        }
        

         /// <summary>
         /// Detail-level reference document number, separate from DocumentNumber and from the
         /// predecessor numbers.
         /// </summary>
         public String DetailReferenceDocumentNumber
        {
            get { return detailreferencedocumentnumber; }
            set { detailreferencedocumentnumber = value; }
        }
        public DateTime DetailReferenceDocumentDate
        {
            get { return detailreferencedocumentdate; }
            set { detailreferencedocumentdate = value; }
        }
        public String DetailReferenceNumber
        {
            get { return detailreferencenumber; }
            set { detailreferencenumber = value; }
        }
        /// <summary>
        /// Property name spelled "ReferencetDate", matching its field.
        /// </summary>
        public DateTime DetailReferencetDate
        {
            get { return detailreferencetdate; }
            set { detailreferencetdate = value; }
        }
        public String DetailPartyReferenceNumber
        {
            get { return detailpartyreferencenumber; }
            set { detailpartyreferencenumber = value; }
        }
        public DateTime DetailPartyReferencetDate
        {
            get { return detailpartyreferencetdate; }
            set { detailpartyreferencetdate = value; }
        }
        /// <summary>
        /// Catalogue number, separate from AliasCatalogueNumber.
        /// </summary>
        public string CatalogueNumber
        {
            get
            {
                return cataloguenumber;
            }
            set
            {
                cataloguenumber = value;
            }
        }

        /// <summary>
        /// Inspection number, date, reference number and remarks at detail level.
        /// </summary>
        public String DetailInspectionNumber
        {
            get { return detailinspectionnumber; }
            set { detailinspectionnumber = value; }
        }
        public DateTime DetailInspectionDate
        {
            get { return detailinspectiondate; }
            set { detailinspectiondate = value; }
        }
        public String DetailInspectionReferenceNumber
        {
            get { return detailinspectionreferencenumber; }
            set { detailinspectionreferencenumber = value; }
        }
        public String DetailInspectionRemarks
        {
            get { return detailinspectionremarks; }
            set { detailinspectionremarks = value; }
        }
        /// <summary>
        /// Manufacturing date; ExpiryDate is not checked against it.
        /// </summary>
        public DateTime MFGDate
        {
            get { return mfgdate; }
            set { mfgdate = value; }
        }
        public DateTime ExpiryDate
        {
            get { return expirydate; }
            set { expirydate = value; }
        }
        /// <summary>
        /// Stores and returns a decimal with no conversion; D2 to D5 are identical in shape.
        /// </summary>
        public decimal D1
        {
            get { return d1; }
            set { d1 = value; }
        }
        public decimal D2
        {
            get { return d2; }
            set { d2 = value; }
        }
        public decimal D3
        {
            get { return d3; }
            set { d3 = value; }
        }
        public decimal D4
        {
            get { return d4; }
            set { d4 = value; }
        }
        public decimal D5
        {
            get { return d5; }
            set { d5 = value; }
        }
        /// <summary>
        /// Size set detail properties, separate from ItemSizeSetId and its code and name.
        /// </summary>
        public int SizeSetDetailId
        {
            get
            {
                return sizesetdetailid;
            }
            set
            {
                sizesetdetailid = value;
            }
        }
        public int SizeSetId
        {
            get
            {
                return sizesetid;
            }
            set
            {
                sizesetid = value;
            }
        }
        public string SizeSetCode
        {
            get
            {
                return sizesetcode;
            }
            set
            {
                sizesetcode = value;
            }
        }
        public string SizeSetName
        {
            get
            {
                return sizesetname;
            }
            set
            {
                sizesetname = value;
            }
        }
        /// <summary>
        /// Short-typed serial within the size set.
        /// </summary>
        public short SizeSetDetailSlNo
        {
            get
            {
                return sizesetdetailslno;
            }
            set
            {
                sizesetdetailslno = value;
            }
        }
        public string SizeValue
        {
            get
            {
                return sizevalue;
            }
            set
            {
                sizevalue = value;
            }
        }
        /// <summary>
        /// Decimal free quantity, independent of IsFree and FreeForDocumentDetailId.
        /// </summary>
        public decimal FreeQuantity
        {
            get
            {
                return freequantity;
            }
            set
            {
                freequantity = value;
            }
        }
        /// <summary>
        /// Bill-of-materials id, code and name.
        /// </summary>
        public int BomId
        {
            get
            {
                return bomid;
            }
            set
            {
                bomid = value;
            }
        }
        public string BomCode
        {
            get
            {
                return bomcode;
            }
            set
            {
                bomcode = value;
            }
        }
        public string BomName
        {
            get
            {
                return bomname;
            }
            set
            {
                bomname = value;
            }
        }
        /// <summary>
        /// Bin ledger list, null until assigned, stored by reference.
        /// </summary>
        public List<MMDocumentDetailBinLedgerDTO> BinLedgerArray
        {
            get { return binledger; }
            set { binledger = value; }
        }
        /// <summary>
        /// Last purchase quantity as a decimal; LastPurchaseDate and ItemLastPurchaseRate are
        /// separate.
        /// </summary>
        public decimal LastPurchaseQty
        {
            get { return lastpurchaseqty; }
            set { lastpurchaseqty = value; }
        }
        public DateTime LastPurchaseDate
        {
            get { return lastpurchasedate; }
            set { lastpurchasedate = value; }
        }
        /// <summary>
        /// Virtual GC conversion factor. This and the GC value properties below are virtual, so a
        /// derived class could compute them, but here each just returns its field.
        /// </summary>
        public virtual double GCCurrencyConversion
        {
            get
            {
                return gccurrencyconversion;
            }
            set
            {
                gccurrencyconversion = value;
            }
        }
        /// <summary>
        /// GC rate, not worked out from MMDetailRate and GCCurrencyConversion here.
        /// </summary>
        public virtual double RateGC
        {
            get
            {
                return rategc;
            }
            set
            {
                rategc = value;
            }
        }
        public virtual double ItemBasicValueGC
        {
            get
            {
                return itembasicvaluegc;
            }
            set
            {
                itembasicvaluegc = value;
            }
        }
        public virtual double ItemAmountPlusGC
        {
            get
            {
                return itemamountplusgc;
            }
            set
            {
                itemamountplusgc = value;
            }
        }
        public virtual double ItemAmountMinusGC
        {
            get
            {
                return itemamountminusgc;
            }
            set
            {
                itemamountminusgc = value;
            }
        }
        public virtual double ItemOtherAmountPlusGC
        {
            get
            {
                return itemotheramountplusgc;
            }
            set
            {
                itemotheramountplusgc = value;
            }
        }
        public virtual double ItemOtherAmountMinusGC
        {
            get
            {
                return itemotheramountminusgc;
            }
            set
            {
                itemotheramountminusgc = value;
            }
        }
        /// <summary>
        /// GC gross value as stored; the base and FC gross values are separate.
        /// </summary>
        public virtual double ItemGrossValueGC
        {
            get
            {
                return itemgrossvaluegc;
            }
            set
            {
                itemgrossvaluegc = value;
            }
        }
        public virtual double ItemCostValueGC
        {
            get
            {
                return itemcostvaluegc;
            }
            set
            {
                itemcostvaluegc = value;
            }
        }
        public virtual double ItemRealisationValueGC
        {
            get
            {
                return itemrealisationvaluegc;
            }
            set
            {
                itemrealisationvaluegc = value;
            }
        }
        public virtual double ItemNetValueGC
        {
            get
            {
                return itemnetvaluegc;
            }
            set
            {
                itemnetvaluegc = value;
            }
        }
        /// <summary>
        /// Virtual GC bill value, independent of BillValueDetail.
        /// </summary>
        public virtual double BillValueDetailGC
        {
            get
            {
                return billvaluedetailgc;
            }
            set
            {
                billvaluedetailgc = value;
            }
        }
        /// <summary>
        /// Id of the detail line this free line is for; nothing checks that such a line exists.
        /// </summary>
        public int FreeForDocumentDetailId
        {
            get
            {
                return freefordocumentdetailid;
            }
            set
            {
                freefordocumentdetailid = value;
            }
        }
        public string FreeForText
        {
            get
            {
                return freefortext;
            }
            set
            {
                freefortext = value;
            }

        }
        /// <summary>
        /// Int switch, while ItemIsFreeApplicable is a byte; assigning this one to the byte needs a
        /// cast.
        /// </summary>
        public int IsFree
        {
            get
            {
                return isfree;
            }
            set
            {
                isfree = value;
            }
        }
        /// <summary>
        /// Alias id for the item; the alias description, name, drawing and catalogue numbers are
        /// separate properties.
        /// </summary>
        public int ItemAliasId
        {
            get
            {
                return itemaliasid;
            }
            set
            {
                itemaliasid = value;
            }
        }
        public String ItemAliasDescription
        {
            get
            {
                return itemaliasdescription;
            }
            set
            {
                itemaliasdescription = value;
            }
        }

        public String ItemAliasName
        {
            get
            {
                return itemaliasname;
            }
            set
            {
                itemaliasname = value;
            }
        }

        public String AliasDrawingNumber
        {
            get
            {
                return aliasdrawingnumber;
            }
            set
            {
                aliasdrawingnumber = value;
            }
        }
        public String AliasCatalogueNumber
        {
            get
            {
                return aliascataloguenumber;
            }
            set
            {
                aliascataloguenumber = value;
            }
        }
        /// <summary>
        /// Decimal quantity-per for the alias.
        /// </summary>
        public decimal AliasQuantityPer
        {
            get
            {
                return aliasquantityper;
            }
            set
            {
                aliasquantityper = value;
            }
        }
        /// <summary>
        /// Alias item group id with its code and name properties.
        /// </summary>
        public int AliasItemGroupId
        {
            get
            {
                return aliasitemgroupid;
            }
            set
            {
                aliasitemgroupid = value;
            }
        }
        public String ItemAliasGroupCode
        {
            get
            {
                return itemaliasgroupcode;
            }
            set
            {
                itemaliasgroupcode = value;
            }
        }

        public String ItemAliasGroupName
        {
            get
            {
                return itemaliasgroupname;
            }
            set
            {
                itemaliasgroupname = value;
            }
        }
        /// <summary>
        /// Packing totals, separate from the PackDetailTotal weights and from the line weights.
        /// </summary>
        public double PackingTotalNetWeight
        {
            get
            {
                return packingtotalnetweight;
            }
            set
            {
                packingtotalnetweight = value;
            }
        }
        public double PackingTotalGrossWeight
        {
            get
            {
                return packingtotalgrossweight;
            }
            set
            {
                packingtotalgrossweight = value;
            }
        }
        /// <summary>
        /// Decimal current stock, separate from the double StockOnHand.
        /// </summary>
        public decimal CurrentStock
        {
            get
            {
                return currentstock;
            }
            set
            {
                currentstock = value;
            }
        }
        /// <summary>
        /// Returns -1 on a new instance because of its field initializer, not 0.
        /// </summary>
        public int CostCenterId
        {
            get
            {
                return costcenterid;
            }
            set
            {
                costcenterid = value;
            }
        }
        /// <summary>
        /// Returns an empty string rather than null on a new instance, so string calls on it do not
        /// throw until someone assigns null.
        /// </summary>
        public string CostCenterCode
        {
            get
            {
                return costcentercode;
            }
            set
            {
                costcentercode = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, like CostCenterCode.
        /// </summary>
        public string CostCenterName
        {
            get
            {
                return costcentername;
            }
            set
            {
                costcentername = value;
            }
        }
        /// <summary>
        /// Int switch for make-applicability.
        /// </summary>
        public int IsMakeApplicable
        {
            get
            {
                return ismakeapplicable;
            }
            set
            {
                ismakeapplicable = value;
            }
        }
        /// <summary>
        /// Reason detail list, null until assigned.
        /// </summary>
        public List<MMItemReasonDetailDTO> MMItemReasonDetailDTOs
        {
            get { return mmitemreasondetaildtos; }
            set { mmitemreasondetaildtos = value; }
        }
        /// <summary>
        /// Returns -1 on a new instance because of its field initializer.
        /// </summary>
        public short MaxSeason
        {
            get { return maxseason; }
            set { maxseason = value; }
        }
        /// <summary>
        /// Merge rate and value as decimals; MergeValue is not rate times quantity here.
        /// </summary>
        public decimal MergeRate
        {
            get
            {
                return mergerate;
            }
            set
            {
                mergerate = value;
            }
        }
        public decimal MergeValue
        {
            get
            {
                return mergevalue;
            }
            set
            {
                mergevalue = value;
            }
        }
        /// <summary>
        /// Thumbnail text, separate from the image URL properties.
        /// </summary>
        public string ThumbNail
        {
            get
            {
                return thumbnail;
            }
            set
            {
                thumbnail = value;
            }
        }

        /// <summary>
        /// Free-text identifier, stored without any format check; the engine, VIN, model group,
        /// variant, seating and colour properties that follow are the same.
        /// </summary>
        public String ChassisNumber
        {
            get
            {
                return chassisnumber;
            }
            set
            {
                chassisnumber = value;
            }
        }

        public String EngineNumber
        {
            get
            {
                return enginenumber;
            }
            set
            {
                enginenumber = value;
            }
        }

        public String VINNumber
        {
            get
            {
                return vinnumber;
            }
            set
            {
                vinnumber = value;
            }
        }

        public String ModelGroup
        {
            get
            {
                return modelgroup;
            }
            set
            {
                modelgroup = value;
            }
        }

        public String ModelVariant
        {
            get
            {
                return modelvariant;
            }
            set
            {
                modelvariant = value;
            }
        }

        public String Seating
        {
            get
            {
                return seating;
            }
            set
            {
                seating = value;
            }
        }

        public String Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// OEM model code as text.
        /// </summary>
        public string OEMModelCode
        {
            get
            {
                return oemmodelcode;
            }
            set
            {
                oemmodelcode = value;
            }
        }


        /// <summary>
        /// Finance party code; the party's name, branch, address, contact and GSTIN properties
        /// follow and are set one by one.
        /// </summary>
        public string FinancePartyCode
        {
            get
            {
                return financepartycode;
            }
            set
            {
                financepartycode = value;
            }
        }
        public string FinancePartyName
        {
            get
            {
                return financepartyname;
            }
            set
            {
                financepartyname = value;
            }
        }
        public string FinancePartyBranchCode
        {
            get
            {
                return financepartybranchcode;
            }
            set
            {
                financepartybranchcode = value;
            }
        }
        public string FinancePartyBranchName
        {
            get
            {
                return financepartybranchname;
            }
            set
            {
                financepartybranchname = value;
            }
        }
        public string FinancePartyAddressLine1
        {
            get
            {
                return financepartyaddressline1;
            }
            set
            {
                financepartyaddressline1 = value;
            }
        }
        public string FinancePartyAddressLine2
        {
            get
            {
                return financepartyaddressline2;
            }
            set
            {
                financepartyaddressline2 = value;
            }
        }
        public string FinancePartyAddressLine3
        {
            get
            {
                return financepartyaddressline3;
            }
            set
            {
                financepartyaddressline3 = value;
            }
        }
        public string FinancePartyAddressLine4
        {
            get
            {
                return financepartyaddressline4;
            }
            set
            {
                financepartyaddressline4 = value;
            }
        }
        public string FinancePartyAddressLine5
        {
            get
            {
                return financepartyaddressline5;
            }
            set
            {
                financepartyaddressline5 = value;
            }
        }
        public string FinancePartyZipCode
        {
            get
            {
                return financepartyzipcode;
            }
            set
            {
                financepartyzipcode = value;
            }
        }

        /// <summary>
        /// Backed by financmail; the property name omits the "e" of Finance.
        /// </summary>
        public string FinancMail
        {
            get
            {
                return financmail;
            }
            set
            {
                financmail = value;
            }
        }
        public string FinancePhone
        {
            get
            {
                return financephone;
            }
            set
            {
                financephone = value;
            }
        }
        /// <summary>
        /// Finance party GSTIN, independent of DrCrOUAddressGSTIN.
        /// </summary>
        public string FinanceGSTIN
        {
            get
            {
                return financegstin;
            }
            set
            {
                financegstin = value;
            }
        }
    }
}
