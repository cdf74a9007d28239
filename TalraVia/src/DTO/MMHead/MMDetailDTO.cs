/*
 * Defines a detail-line record whose state lives entirely in private fields, each reached through
 * a get/set property whose accessors touch that one field and nothing else. No accessor reads or
 * writes a second field, so quantities, rates, local, FC and GC amounts, dates and flags never
 * update one another. A caller that changes one figure must work out and store every dependent
 * figure itself. A new instance starts from the field initialisers alone, and setters may then be
 * called in any order. Child rows from the imported DTO namespaces sit in lists that the
 * properties hand out and replace by reference, not by copy.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.PreVoucher;
using Evrenia.FrameworkDAL.DTO.Alfresco;
using TalraVia.DTO.CostCenterAllocation;
using TalraVia.DTO.ItemReason;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.Pack;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Carries one line of a stock, purchase or sales document between layers. It is a plain
    /// property bag with no validation: every setter stores what it is given, so ranges, sign and
    /// consistency between related fields are the caller's rules. Every property is virtual, so a
    /// subclass or runtime proxy can override any accessor without changing callers. The field
    /// initialisers below are the only defaults a new line gets.
    /// </summary>
    public class MMDetailDTO
    {
        /// <summary>
        /// The line's own id has no initialiser and starts at 0, not -1 like the lookup keys
        /// further down. Code that tests whether MMDetailId has been assigned must compare with 0,
        /// because a test against -1 is false for every new instance.
        /// </summary>
        private int mmdetailid;
        private int documentid;
        /// <summary>
        /// The business transaction type id starts at 0, while the alloted and contract transaction
        /// type ids further down start at -1. The two groups therefore need different tests for
        /// "not set".
        /// </summary>
        private int documentbiztransactiontypeid;
        /// <summary>
        /// Party and party-branch ids both start at 0, and the branch id is never checked against
        /// the party id, so a branch belonging to another party is stored as given.
        /// recoverypartybranchid further down is a separate key that starts at -1.
        /// </summary>
        private int documentpartyid;
        private int documentpartybranchid;
        /// <summary>
        /// Party and branch names start at null and are not looked up from the ids above. Changing
        /// DocumentPartyId leaves the old names in place until they are written too.
        /// </summary>
        private string documentpartybranchname;
        private string documentpartyname;
        /// <summary>
        /// The merchandiser id starts at 0 and its name at null. The pair is stored independently,
        /// like the party fields, so each half must be set on its own.
        /// </summary>
        private int documentmerchandiserid;
        private string documentmerchandisername;
        /// <summary>
        /// The duty-paid bill number stays null until set, while its date already holds the
        /// construction time. A new line therefore has a bill date but no bill number, so a test
        /// for a filled-in bill should look at the number, not the date.
        /// </summary>
        private string documentdutypaidbillnumber;
        /// <summary>
        /// Defaults to the local time at construction, with DateTimeKind.Local. The required and
        /// planned delivery dates and the applicable-from, applicable-to and processed-till dates
        /// default to DateTime.UtcNow instead. Comparing or subtracting dates from the two groups
        /// without converting one side mixes local and UTC clock values.
        /// </summary>
        private DateTime documentdutypaidbilldate = DateTime.Now;
        /// <summary>
        /// The bill-to address is an id plus three free-text lines. The id starts at 0 and the
        /// lines at null, and nothing here joins the lines or fills them from the id.
        /// </summary>
        private int documentbilltoaddressid;
        private string documentbilltoaddressline1;
        private string documentbilltoaddressline2;
        private string documentbilltoaddressline3;
        /// <summary>
        /// The ship-to block has the same shape as the bill-to block but is wholly separate
        /// storage. Making ship-to equal bill-to means copying all four values, because setting the
        /// id does not bring the lines across.
        /// </summary>
        private int documentshiptoaddressid;
        private string documentshiptoaddressline1;
        private string documentshiptoaddressline2;
        private string documentshiptoaddressline3;
        /// <summary>
        /// The party's material and reference numbers are null until set. Calling a string member
        /// such as Length or Trim on them before then throws NullReferenceException.
        /// </summary>
        private string documentpartymaterialnumber;
        private string documentpartyreferencenumber;
        /// <summary>
        /// The document number is null until set and is not read from DocumentId. The previous,
        /// previous-previous, contract, EXW and reference document numbers below are all stored
        /// apart from it.
        /// </summary>
        private string documentnumber;
        /// <summary>
        /// The serial number is a short, with a range of -32768 to 32767, and starts at 0, while
        /// mmdetailsequencenumber starts at 1. Storing an int here needs a cast. An int variable
        /// holding 32768 becomes -32768 in an unchecked context and throws OverflowException in a
        /// checked one.
        /// </summary>
        private short mmdetailslno;
        /// <summary>
        /// A value of -1 marks "no item chosen"; the int default of 0 would look like a real key.
        /// Many id fields below start at -1 for the same reason. Others, such as documentid,
        /// documentpartyid and accountaccountgroupid, start at 0, so an unset check on those must
        /// test 0, not -1.
        /// </summary>
        private int itemid = -1;
        /// <summary>
        /// The item code, names, group, model, colour and size are stored as given and start at
        /// null. They are not refreshed from itemid, so a caller that moves a line to another item
        /// must set each of them again or the old texts remain.
        /// </summary>
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string itemdescription;
        private string itemgroupcode;
        private string itemgroupname;
        private string itemmodelcode;
        private string itemmodelname;
        private string itemcolorcode;
        private string itemcolorname;
        private string itemsize;
        /// <summary>
        /// The tolerance type and value travel together; this class does not tie the value to any
        /// type code.
        /// </summary>
        private byte itemtollerancetype;
        private double itemtollerancevalue;
        /// <summary>
        /// The material account id starts at 0, unlike accountid further down, which starts at -1.
        /// The two account keys and their code and name strings are kept apart, and setting one
        /// does not change the other.
        /// </summary>
        private int itemmaterialaccountid;
        private string itemmaterialaccountcode;
        private string itemmaterialaccountname;
        /// <summary>
        /// Flag-style fields in this class are bytes, not bools, and most start at 0. The few that
        /// start at 1 are marked where declared.
        /// </summary>
        private byte itemisfreeapplicable;
        /// <summary>
        /// The batch-stock, unique-batch and packing-details flags start at 0, while the int flags
        /// lotrequired and packyes start at 1. Code that compares the byte flags with the int flags
        /// on a new line must not assume they agree.
        /// </summary>
        private byte itemisbatchstock;
        private byte itemisuniquebatch;
        private byte itemispackingsdetailsrequired;
        private int itemuomsetid;
        /// <summary>
        /// Lead time is a short starting at 0, with a range of -32768 to 32767. This class does not
        /// fix its unit or add it to any date.
        /// </summary>
        private short itemleadtime;
        /// <summary>
        /// Despite the Id in its name, this key is a string starting at null. It cannot be compared
        /// with the int ids without a conversion.
        /// </summary>
        private string itemdefaultcmsid;
        private byte itemisstockposting;
        /// <summary>
        /// The last purchase rate starts at 0 and is not updated from any rate field on this line.
        /// It holds only what a caller copied in.
        /// </summary>
        private double itemlastpurchaserate;
        /// <summary>
        /// Starts at -1 like the other lookup keys, though itemuomsetid above starts at 0.
        /// </summary>
        private int itempacksetid = -1;
        /// <summary>
        /// This byte flag is read through ItemItemOrTemplate, which is declared next to
        /// ItemPackSetId after LotNumber rather than among the other item properties. A search in
        /// the item property block will not find it.
        /// </summary>
        private byte itemitemortemplate;
        /// <summary>
        /// The price category key starts at -1 and no price-list field here is worked out from it.
        /// PriceListRate and the related rates are each set on their own.
        /// </summary>
        private int pricecategoryid = -1;
        /// <summary>
        /// The SKU id starts at -1 while its code and name start at null. As with items, changing
        /// SKUId does not refresh the code or the name.
        /// </summary>
        private int skuid = -1;
        private string skucode;
        private string skuname;
        /// <summary>
        /// SKU count and SKU colour each hold an id starting at -1 and a name starting at null.
        /// Nothing links them to the item colour code and name above.
        /// </summary>
        private int skucountid = -1;
        private string skucountname;
        private int skucolorid = -1;
        private string skucolorname;
        /// <summary>
        /// Starts as an empty string, not null, so callers can append to it or measure it without a
        /// null check. Other text fields, such as itemcode or skucode, stay null until they are
        /// set.
        /// </summary>
        private string mmdetailproductdescription = "";
        /// <summary>
        /// The transaction quantity and its rate are kept separate from the actual and posted
        /// quantities below. No derived value is worked out here, so each field must be set on its
        /// own when a related one changes.
        /// </summary>
        private double mmdetailtransactionquantity;
        /// <summary>
        /// The maximum possible quantity starts at 0, and the setter of MMDetailTransactionQuantity
        /// does not use it as a limit. With a maximum of 100, a quantity of 150 is stored as 150,
        /// and with the default maximum of 0 any quantity is stored, so a caller must check any cap
        /// itself.
        /// </summary>
        private double mmdetailmaxpossibletransactionquantity;
        /// <summary>
        /// The transaction unit's id starts at -1 and its code and name at null. olduomid further
        /// down does not change when this id changes, so a caller that needs the previous unit must
        /// store it before setting the new one.
        /// </summary>
        private int transactionuomid = -1;
        private string transactionuomcode;
        private string transactionuomname;
        /// <summary>
        /// Holds the number of decimal places for the transaction unit, as a byte, so the usable
        /// range is 0 to 255. No rounding is applied by this class.
        /// </summary>
        private byte transactionuomnoofdecimals;
        /// <summary>
        /// The excess type and the excess percentage form a pair. Nothing here applies the
        /// percentage to a quantity or compares the actual and transaction quantities against it.
        /// </summary>
        private byte mmdetailitemexcesstype;
        private double mmdetailitemexcesspercentage;
        /// <summary>
        /// The actual transaction quantity is kept apart from mmdetailtransactionquantity and
        /// starts at 0. It is not filled in when the transaction quantity is set.
        /// </summary>
        private double mmdetailtransactionactualquantity;
        private byte mmdetailquantityconversiontype;
        /// <summary>
        /// Starts at 1, not 0, so a line whose conversion is never set still gives a neutral
        /// factor. For example, 12 transaction units × 1 = 12, with no divide-by-zero if a caller
        /// divides by it. The rate conversion and currency conversion fields below are not given
        /// this default and start at 0.
        /// </summary>
        private double mmdetailquantityconversion = 1d;
        /// <summary>
        /// The actual quantity is not worked out from the transaction quantity and
        /// mmdetailquantityconversion. For example, 5 transaction units at a factor of 2.5 would
        /// give 12.5, but this field stays 0 until a caller stores the product.
        /// </summary>
        private double mmdetailactualquantity;
        /// <summary>
        /// A new line starts with stock post type 2, not the byte default of 0. Code that treats 0
        /// as a state of its own will never see that state unless it sets it.
        /// </summary>
        private byte mmdetailstockposttype = 2;
        /// <summary>
        /// The posted quantity starts at 0 and is set apart from the actual quantity. No setter
        /// copies one into the other.
        /// </summary>
        private double mmdetailitempostedquantity;
        /// <summary>
        /// The pack quantity is not worked out from the transaction quantity and
        /// packconversionfactor. For example, 24 units with a factor of 12 would be 2 packs, but
        /// the field keeps whatever was last stored.
        /// </summary>
        private double mmdetailpackquantity;
        /// <summary>
        /// The pack id starts at -1 and the pack code and name at null. This single pack reference
        /// is separate from the rows in mmpackdetaildto, and neither is checked against the other.
        /// </summary>
        private int packid = -1;
        private string packcode;
        private string packname;
        /// <summary>
        /// The pack conversion factor starts at 0, unlike mmdetailquantityconversion. Dividing by
        /// it before it is set gives Infinity or NaN, since the value is a double.
        /// </summary>
        private double packconversionfactor;
        /// <summary>
        /// This rate sits among the pack fields but is read through MMDetailTransactionRate. It
        /// starts at 0 and is separate from mmdetailrate and mmdetailratefc below.
        /// </summary>
        private double mmdetailtransactionrate;
        private byte packconversiontype;
        /// <summary>
        /// The rate's unit has its own id, starting at -1, separate from transactionuomid. A rate
        /// may therefore be quoted per a different unit than the quantity, and nothing here checks
        /// that the two ids match or converts between them.
        /// </summary>
        private int transactionrateuomid = -1;
        private string transactionrateuomcode;
        private string transactionrateuomname;
        /// <summary>
        /// The rate conversion type is a byte starting at 0 and is paired with
        /// mmdetailrateconversion. This class applies neither of them to any rate.
        /// </summary>
        private byte mmdetailrateconversiontype;
        private double mmdetailrateconversion;
        private double mmdetailratefc;
        /// <summary>
        /// The -1 default marks that no transaction currency is chosen. The matching conversion
        /// field starts at 0, so multiplying a foreign-currency value by it before it is set gives
        /// 0.
        /// </summary>
        private int transactioncurrencyid = -1;
        /// <summary>
        /// The currency code starts at null and is not looked up from transactioncurrencyid, so the
        /// id and the code must be set together.
        /// </summary>
        private string transactioncurrencycode;
        /// <summary>
        /// Despite its name, the currency decimal setting is held as a string, not a number. It
        /// must be parsed before use in rounding.
        /// </summary>
        private string transactioncurrencycurrencydecimal;
        private double mmdetailtransactioncurrencyconversion;
        /// <summary>
        /// mmdetailrate starts at 0 and is independent of mmdetailtransactionrate and the FC rate.
        /// A line can therefore hold three different rates at once.
        /// </summary>
        private double mmdetailrate;
        /// <summary>
        /// The discount percentage and the discount amount are not derived from each other. For
        /// example, 10 percent on a basic value of 200 would be 20, yet the amount stays at
        /// whatever was stored, including 0.
        /// </summary>
        private double mmdetaildiscountpercentage;
        private double mmdetaildiscountamount;
        /// <summary>
        /// The cost and value figures from basic cost through posted cost are separate doubles
        /// starting at 0. The net value is not recomputed when the plus, minus, mother-plus or
        /// mother-minus amounts change, so each dependent total must be written again by the
        /// caller.
        /// </summary>
        private double mmdetailitembasiccost;
        private double mmdetailitemminus;
        private double mmdetailitemplus;
        private double mmdetailitemmotherminus;
        private double mmdetailitemmotherplus;
        private double mmdetailitemnetvalue;
        private double mmdetailitemrealisationvalue;
        private double mmdetailitemnetcost;
        private double mmdetailitempostedcost;
        /// <summary>
        /// Remarks start as an empty string, but the setter accepts null. After null is stored,
        /// string members called on the value throw.
        /// </summary>
        private string mmdetailremarks = "";
        /// <summary>
        /// The line account id starts at -1 and its code and name at null. The bill-allocation and
        /// TDS flags below start at 0 and are stored without regard to which account is set.
        /// </summary>
        private int accountid = -1;
        private string accountcode;
        private string accountname;
        private int accountaccountgroupid;
        private byte accountbillallocationtype;
        private byte accountistdsapplicable;
        /// <summary>
        /// The kit type starts at 0 and the kit id at -1, so a new line has no kit by either value.
        /// Changing one of them does not clear the other.
        /// </summary>
        private byte mmdetailkittype;
        private int mmdetailkitid = -1;
        /// <summary>
        /// A new line starts with this flag at 1, not 0.
        /// </summary>
        private byte mmdetailisgeneratedline = 1;
        /// <summary>
        /// Gross, net and tare weights are independent doubles. Net 10 with tare 2 would give a
        /// gross of 12, but the gross weight stays as stored; itemweight and skunetweight further
        /// down are further separate weights.
        /// </summary>
        private double mmdetailitemgrossweight;
        private double mmdetailitembasicvalue;
        private int mmdetailloadingslipid = -1;
        /// <summary>
        /// Grace days is a short starting at 0, with a range of -32768 to 32767.
        /// </summary>
        private short mmdetailgracedays;
        /// <summary>
        /// Defaults to UtcNow at construction. See the note on documentdutypaidbilldate about
        /// mixing this with local-time defaults.
        /// </summary>
        private DateTime mmdetailrequireddeliverydate = DateTime.UtcNow;
        /// <summary>
        /// This initialiser reads DateTime.UtcNow on its own, separately from the one for
        /// mmdetailrequireddeliverydate, so the two defaults can differ by a few ticks. On a new
        /// line, comparing them with == may give false, so compare their Date parts or allow a
        /// tolerance.
        /// </summary>
        private DateTime mmdetailplandeliverydate = DateTime.UtcNow;
        /// <summary>
        /// The routing and detail charges ids start at -1. Neither is linked to the mmdetailprocess
        /// or mmcharges lists, which keep their own rows.
        /// </summary>
        private int mmdetailroutingid = -1;
        private int mmdetaildetailchargesid = -1;
        /// <summary>
        /// The procured, good, rejected, rework and other quantities are not kept in balance. For
        /// example, 100 received may be stored as 90 good and 5 rejected with rework and other left
        /// at 0, and nothing here reports the missing 5.
        /// </summary>
        private double mmdetailalreadyprocuredquantity;
        private double mmdetailgoodquantity;
        private double mmdetailrejectedquantity;
        private double mmdetailreworkquantity;
        private double mmdetailotherquantity;
        /// <summary>
        /// The previous document number is null until set; previousdocumentid is not read to fill
        /// it.
        /// </summary>
        private string previousdocumentnumber;
        /// <summary>
        /// Previous-document dates have no initialiser, so they start at DateTime.MinValue
        /// (0001-01-01). That value can fall outside the range some databases accept for date
        /// columns. The same applies to penddate and the warranty dates.
        /// </summary>
        private DateTime previousdocumentdate;
        /// <summary>
        /// The previous-document fields and the previous-previous-document fields form two levels
        /// of back-references. Each level has its own number, date, id and detail id, and each id
        /// starts at -1 for "none".
        /// </summary>
        private int previousdocumentid = -1;
        private int previousdocumentdetailid = -1;
        private string previouspreviousdocumentnumber;
        private DateTime previouspreviousdocumentdate;
        private int previouspreviousdocumentid = -1;
        private int previouspreviousdocumentdetailid = -1;
        /// <summary>
        /// The variance type is a byte starting at 0, while varianceexcessorless further down is an
        /// int starting at 2. They are separate fields, and neither is derived from the other.
        /// </summary>
        private byte mmdetailvariancetype;
        /// <summary>
        /// This allocation id starts at -1 and is separate from allocationid and
        /// generatedallocationid. Setting one leaves the others unchanged.
        /// </summary>
        private int loadfromallocationid = -1;
        /// <summary>
        /// Duty amount, balance quantity and balance duty start at 0. No setter reduces the
        /// balances when quantities or duty change, so callers must keep them current.
        /// </summary>
        private double mmdetaildutyamount;
        private double mmdetailbalancequantity;
        private double mmdetailbalanceduty;
        /// <summary>
        /// The alloted detail id starts at -1 and is stored apart from the alloted type, class,
        /// header and object ids further down.
        /// </summary>
        private int alloteddocumentdetailid = -1;
        /// <summary>
        /// The image URL is a plain string, null until set. It is stored without being parsed or
        /// checked as a URI.
        /// </summary>
        private string imageurl;
        private double mmdetailitemgrossvalue;
        /// <summary>
        /// The FC figures from gross value through net value are separate from their local
        /// counterparts above and from the GC set further down. No conversion factor is applied
        /// here, so after the currency conversion changes, each FC figure must be recomputed and
        /// set by the caller.
        /// </summary>
        private double mmdetailitemgrossvaluefc;
        private double mmdetailitembasicvaluefc;
        private double mmdetailitemamountplusfc;
        private double mmdetailitemamountminusfc;
        private double mmdetailitemotheramountplusfc;
        private double mmdetailitemotheramountminusfc;
        private double mmdetailitemcostvalue;
        private double mmdetailitemnetweight;
        private double mmdetailitemtareweight;
        private double mmdetailitemcostvaluefc;
        private double mmdetailitemrealisationvaluefc;
        private double mmdetailitemnetvaluefc;
        /// <summary>
        /// These int flags start at 1. packyes is read through the property Packyes.
        /// </summary>
        private int packyes = 1;
        private int lotrequired = 1;
        /// <summary>
        /// The old quantity starts at 0 and is not captured when MMDetailTransactionQuantity
        /// changes. A caller that needs the earlier value must write it here before overwriting the
        /// quantity.
        /// </summary>
        private double oldquantity;
        /// <summary>
        /// Quality record type, sample count and quality status are bytes starting at 0, so the
        /// sample count holds 0 to 255. An int variable holding 300, cast to byte in an unchecked
        /// context, becomes 44.
        /// </summary>
        private byte mmdetailqualityrecordtype;
        private byte mmdetailnumberofsamples;
        private byte mmdetailqualitystatus;
        /// <summary>
        /// The quality debit and credit rates are separate doubles starting at 0. Nothing here nets
        /// one against the other.
        /// </summary>
        private double mmdetailqualitydebitrate;
        private double mmdetailqualitycreditrate;
        private string mmdetailqualityremarks = "";
        /// <summary>
        /// The debit/credit status starts at 0, the note id at -1 and the note number at null. The
        /// three are stored independently.
        /// </summary>
        private byte mmdetaildrcrstatus;
        private int drcrnoteid = -1;
        private string drcrnotenumber;
        /// <summary>
        /// The gate entry id starts at -1 and its number at null.
        /// </summary>
        private int gateentryid = -1;
        private string gateentrynumber;
        /// <summary>
        /// The forecast-consume flag and the consumed quantity are not linked, so a quantity can be
        /// stored while the flag is 0.
        /// </summary>
        private byte mmdetailisforecastconsume;
        private double mmdetailforecastconsumedquantity;
        /// <summary>
        /// The excise register id starts at -1 and its name at null. The last number and the page
        /// number start at 0, and this class does not advance them.
        /// </summary>
        private int exciseregisterid = -1;
        private string exciseregistername;
        private int mmdetailexciseregisterlastno;
        private int mmdetailexciseregisterpageno;
        /// <summary>
        /// The six alloted ids start at -1 and the despatch flag at 0. The allotedcontract group
        /// further down has the same shape but separate storage, so clearing an allotment means
        /// resetting each group on its own.
        /// </summary>
        private int allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1;
        private int allotedheadertypeid = -1;
        private int allotedheaderobjectid = -1;
        private int allotedobjecttypeid = -1;
        private int allotedobjectid = -1;
        private byte allotedforprocessordespatch;
        /// <summary>
        /// These stock-side rejected, rework and other quantities are separate from the
        /// mmdetailrejectedquantity group above. No setter copies values between the two groups.
        /// </summary>
        private double stockrejectedquantity;
        private double stockreworkquantity;
        private double stockotherquantity;
        /// <summary>
        /// The allocation id starts at -1 and its name at null.
        /// </summary>
        private int allocationid = -1;
        private string allocationname;
        /// <summary>
        /// The applicable-from, applicable-to and processed-till dates all default to the same
        /// UtcNow reading. For a new line the range is empty, because from equals to, until a
        /// caller sets them.
        /// </summary>
        private DateTime mmdetailapplicablefrom = DateTime.UtcNow;
        private DateTime mmdetailapplicableto = DateTime.UtcNow;
        private DateTime mmdetailprocessedtill = DateTime.UtcNow;
        /// <summary>
        /// Billing type, frequency, price type, pre-post type, partial period and price fix type
        /// are byte codes starting at 0, and the price plan id starts at -1. This class gives the
        /// codes no meaning and stores any byte value.
        /// </summary>
        private byte mmdetailbillingtype;
        private byte mmdetailfrequency;
        private byte mmdetailpricetype;
        private byte mmdetailpreposttype;
        private byte mmdetailpartialperiod;
        private int mmdetailpriceplanid = -1;
        private byte mmdetailpricefixtype;
        /// <summary>
        /// The contract allotment ids start at -1, like the alloted ids above, and are set
        /// separately from them.
        /// </summary>
        private int allotedcontractbiztransactiontypeid = -1;
        private int allotedcontractbiztransactionclassid = -1;
        private int allotedcontractheadertypeid = -1;
        private int allotedcontractheaderobjectid = -1;
        private int allotedcontractobjecttypeid = -1;
        private int allotedcontractobjectid = -1;
        private byte allotedcontractforprocessordespatch;
        /// <summary>
        /// The contract document number is null until set and is not tied to the allotedcontract
        /// ids above.
        /// </summary>
        private string contractdocumentnumber;
        private int olduomid = -1;
        /// <summary>
        /// The store id starts at -1 and its code and name at null. The delivery store and the
        /// deliveryou fields below are separate references, so a line can hold a store and a
        /// different delivery store.
        /// </summary>
        private int storeid = -1;
        private string storecode;
        private string storename;
        /// <summary>
        /// This remarks text starts at null, unlike mmdetailremarks, which starts empty. Reading
        /// its Length before it is set throws NullReferenceException.
        /// </summary>
        private string tempremarksbdc;
        private int deliverystoreid = -1;
        private string deliverystorecode;
        private string deliverystorename;
        private int deliveryouid = -1;
        private string deliveryoucode;
        private string deliveryouname;
        /// <summary>
        /// These two byte fields are read through the properties MMDetailDeliveryType and
        /// MMDetailDeliveryStatus, whose names differ from the field names.
        /// </summary>
        private byte deliverytype;
        private byte deliverystatus;
        /// <summary>
        /// The delivery quantity is a double starting at 0 and is not compared with the transaction
        /// quantity.
        /// </summary>
        private double deliveryqty;
        /// <summary>
        /// Delivery time is a short with an explicit initial value of 0, the same as the default.
        /// </summary>
        private short deliverytime = 0;
        /// <summary>
        /// The catalogue number is null until set.
        /// </summary>
        private string itemcataloguenumber;
        /// <summary>
        /// Every child collection starts as an empty list, so a new line can be enumerated or added
        /// to without a null check. The setters accept any value, including null, so that guarantee
        /// holds only until a setter replaces the list.
        /// </summary>
        private IList<MMDetailProcessDTO> mmdetailprocess = new List<MMDetailProcessDTO>();
        private IList<MMChargesDTO> mmcharges = new List<MMChargesDTO>();
        private IList<MMAddonDTO> mmaddon = new List<MMAddonDTO>();
        /// <summary>
        /// The cost-centre, lot and pack collections are typed as the concrete List&lt;T&gt;, while
        /// the other collections are IList&lt;T&gt;. Code assigning to these three must pass a
        /// List&lt;T&gt;.
        /// </summary>
        private List<CostCenterAllocationDTO> mmcostcenterallocation = new List<CostCenterAllocationDTO>();
        private List<LotDetailDTO> mmlotdetaildto = new List<LotDetailDTO>();
        private List<PackDetailDTO> mmpackdetaildto = new List<PackDetailDTO>();
        /// <summary>
        /// Schedule and parameter rows are typed as IList&lt;T&gt;, so any implementation may be
        /// assigned, including an array. An array assigned here throws NotSupportedException when a
        /// caller calls Add on it.
        /// </summary>
        private IList<MMScheduleDTO> mmschedule = new List<MMScheduleDTO>();
        private IList<MMParameterDTO> mmparameter = new List<MMParameterDTO>();
        /// <summary>
        /// The singular batch number and the plural batch numbers are separate strings; neither is
        /// kept in step with the other here. Both start empty.
        /// </summary>
        private string mmdetailbatchnumber = "";
        /// <summary>
        /// The final FC rate starts at 0 and is not derived from mmdetailratefc or from the
        /// discount fields.
        /// </summary>
        private double mmdetailfinalratefc;
        /// <summary>
        /// The VIP rate, the price-list purchase, sales and list rates, their discounts and the net
        /// rate are separate doubles. The net rate is not worked out: a list rate of 100 with a 10
        /// percent discount would give 90, but PriceListNetRate stays at whatever was stored.
        /// </summary>
        private double viprate;
        private double pricelistpurchaserate;
        private double pricelistsalesrate;
        private double pricelistrate;
        private double pricelistdiscountpercent;
        private double pricelistdiscountamount;
        private double pricelistnetrate;
        private double discountmasterpercentage;
        /// <summary>
        /// The MRP rate starts at 0 and is not compared with any sale rate here.
        /// </summary>
        private double mmdetailmrprate;
        private string mmdetailbatchnumbers = "";
        /// <summary>
        /// A new line starts with this flag at 1, not 0.
        /// </summary>
        private byte mmdetailisfree = 1;
        /// <summary>
        /// The scheme free id and the free-for detail id start at -1 and the free amount at 0.
        /// These are kept apart from mmdetailfreequantity and from the mmdetailisfree flag.
        /// </summary>
        private int schemefreeid = -1;
        private double freeamount;
        private int freefordocumentdetailid = -1;
        /// <summary>
        /// Brand code and brand name start at null and are not looked up from itemid.
        /// </summary>
        private string itembrandcode;
        private string itembrandname;
        /// <summary>
        /// The local bill value is separate from its FC and GC counterparts,
        /// mmdetailbillvaluedetailfc and billvaluedetailgc, so each must be set on its own.
        /// </summary>
        private double mmdetailbillvaluedetail;
        /// <summary>
        /// The interouid key starts at -1 and its name at null.
        /// </summary>
        private int interouid = -1;
        private string interouname;
        /// <summary>
        /// The buy-back item key is an int starting at -1, while the buy-back serial number is a
        /// short starting at 0, the same type as mmdetailslno.
        /// </summary>
        private int buybackforitem = -1;
        private short buybackforslno;
        private DateTime penddate;
        /// <summary>
        /// Book stock and physical stock are separate doubles starting at 0. Their difference is
        /// neither computed nor stored here.
        /// </summary>
        private double bookstock;
        private double physicalstock;
        /// <summary>
        /// The agreement number is null until set.
        /// </summary>
        private string mmdetailagreementnumber;
        /// <summary>
        /// The reorder, minimum and maximum levels are decimal, while most quantities here are
        /// double. Moving values between them needs an explicit cast, and converting a double that
        /// is NaN or out of range to decimal throws.
        /// </summary>
        private decimal rol;
        /// <summary>
        /// The minimum and maximum levels are not checked against each other or against rol, so a
        /// minimum of 50 with a maximum of 20 is stored as given.
        /// </summary>
        private decimal minlevel;
        private decimal maxlevel;
        /// <summary>
        /// Samples-per is an int, wider than the byte mmdetailnumberofsamples, so copying it there
        /// needs a cast, and values above 255 wrap.
        /// </summary>
        private int itemsamplesper;
        /// <summary>
        /// This field backs the property MMDetailMaterialCost.
        /// </summary>
        private double mmdetailmaterailcost;
        /// <summary>
        /// Process cost, charges cost and revenue are kept apart from mmdetailmaterailcost, and no
        /// total of the three costs is held. A material cost of 40, a process cost of 25 and a
        /// charges cost of 10 make 75 only if the caller adds them.
        /// </summary>
        private double mmdetailprocesscost;
        private double mmdetailchargescost;
        private double mmdetailrevenue;
        /// <summary>
        /// These totals are decimal, unlike the double line quantities above.
        /// </summary>
        private decimal sdctotalquantity;
        private decimal sordertotalquantity;
        /// <summary>
        /// The lot id starts at -1 and the lot number as an empty string, so a new line has a
        /// non-null lot number while no lot is chosen. Both are separate from the rows in
        /// mmlotdetaildto and from exwlotnumber.
        /// </summary>
        private int lotid = -1;
        private string lotnumber = "";
        /// <summary>
        /// Item weight is a double, while skunetweight is a decimal, so moving a value between them
        /// needs an explicit cast.
        /// </summary>
        private double itemweight;
        /// <summary>
        /// The balance document id and balance detail id start at -1 and are stored apart from
        /// previousdocumentid and referencedocumentdetailid.
        /// </summary>
        private int balancedocumentid = -1;
        private int balancedocumentdetailid = -1;
        /// <summary>
        /// The service rule id starts at -1, but its code and name start empty rather than null,
        /// unlike most code and name pairs in this class.
        /// </summary>
        private int serviceruleid = -1;
        private string servicerulecode = "";
        private string servicerulename = "";
        /// <summary>
        /// The maximum discount percentage is a decimal, while mmdetaildiscountpercentage is a
        /// double, so comparing them needs a cast. Nothing here keeps the discount under this
        /// maximum: a discount of 15 with a maximum of 10 is stored unchanged.
        /// </summary>
        private decimal maxdiscpercentage;
        /// <summary>
        /// Despite its name, this attendance id is a string, starting empty.
        /// </summary>
        private string monthlyattendanceid = "";
        /// <summary>
        /// The service record type is a string, not a byte code like the other type fields, and
        /// starts empty.
        /// </summary>
        private string servicerecordtype = "";
        /// <summary>
        /// This field is a real bool, unlike the byte flags elsewhere, and defaults to false.
        /// </summary>
        private bool isbranchtransfercsvimport = false;
        /// <summary>
        /// The lead id and the quality parameter set id start at -1.
        /// </summary>
        private int leadid = -1;
        private int itemqualityparametersetid = -1;
        /// <summary>
        /// A new line starts with recovery type 1, not the byte default of 0.
        /// </summary>
        private byte mmdetailrecoverytype = 1;
        /// <summary>
        /// The recovery percentage and the recovery value are separate doubles, and the value is
        /// not worked out from the percentage. For example, 5 percent of 2000 would be 100, but the
        /// value stays as stored.
        /// </summary>
        private double mmdetailrecoverypercentage;
        private double mmdetailrecoveryvalue;
        /// <summary>
        /// The recovery party branch id starts at -1 and its code and name at null. It is separate
        /// from documentpartybranchid, which starts at 0.
        /// </summary>
        private int recoverypartybranchid = -1;
        private string recoverypartybranchcode;
        private string recoverypartybranchname;
        /// <summary>
        /// The reservation type is a byte with an explicit 0, the same as the default.
        /// </summary>
        private byte reservationtype = 0;
        /// <summary>
        /// The generated allocation id starts at -1 and its name at null.
        /// </summary>
        private int generatedallocationid = -1;
        private string generatedallocationname;
        /// <summary>
        /// The stock-position figures are copies of values supplied by the caller. No relation
        /// between total, reserved, open and available is enforced here.
        /// </summary>
        private double stockpositiontotalquantity;
        private double stockpositionreservedquantity;
        private double stockpositionreservedfor;
        private double stockpositionreservedothers;
        private double stockpositionopenquantity;
        private double stockpositionavailablequantity;
        /// <summary>
        /// The reference detail id starts at -1, and its number is a string that is null until set.
        /// </summary>
        private int referencedocumentdetailid = -1;
        private string referencedocumentdetailnumber;
        /// <summary>
        /// The reference employee id starts at -1 and its code and name at null.
        /// </summary>
        private int referenceemployeeid = -1;
        private string referenceemployeecode;
        private string referenceemployeename;
        /// <summary>
        /// The claim id starts at -1 and the claim number at null.
        /// </summary>
        private int claimid = -1;
        private string claimnumber;
        /// <summary>
        /// This document id starts at -1, like the used document id and the inspection id below.
        /// </summary>
        private int tempsodocumentid = -1;
        /// <summary>
        /// The document status is a byte with an explicit 0.
        /// </summary>
        private byte mmdetaildocumentstatus = 0;
        private int useddocumentid = -1;
        private int inspectionnumberid = -1;
        /// <summary>
        /// The SKU net weight is a decimal starting at 0m.
        /// </summary>
        private decimal skunetweight;
        /// <summary>
        /// The warranty item and SKU ids start at -1 and are separate from itemid and skuid.
        /// Nothing keeps them equal.
        /// </summary>
        private int warrantyitemid = -1;
        private int warrantyskuid = -1;
        /// <summary>
        /// Warranty dates have no initialiser and start at DateTime.MinValue. Warranty months are
        /// doubles, so fractional months are possible.
        /// </summary>
        private DateTime warrantycomprehensiveto;
        /// <summary>
        /// Warranty from and warranty to both start at DateTime.MinValue, so on a new line
        /// WarrantyWarrantyTo minus WarrantyWarrantyFrom is a zero TimeSpan. Nothing checks that
        /// the from date is earlier than the to date.
        /// </summary>
        private DateTime warrantywarrantyfrom;
        private DateTime warrantywarrantyto;
        private string warrantyewnumber = "";
        private double warrantyewmonths;
        /// <summary>
        /// The extended warranty dates also start at DateTime.MinValue. The month counts are not
        /// turned into dates here: a start date plus 12 months becomes an end date only if a caller
        /// sets it.
        /// </summary>
        private DateTime warrantyextendedfrom;
        private DateTime warrantyextendedto;
        /// <summary>
        /// The warranty quantity is a double starting at 0 and is not compared with the line
        /// quantity.
        /// </summary>
        private double warrantyquantity;
        private double warrantycomprehensivemonths;
        private double warrantynoncomprehensivemonths;
        /// <summary>
        /// The EXW text fields start as empty strings rather than null. Their id starts at -1.
        /// </summary>
        private string exwbiztransactiontypecode = "";
        private string exwdocumentnumber = "";
        private string exwitemcode = "";
        private string exwskucode = "";
        private string exwlotnumber = "";
        private int exwdocumentdetailid = -1;
        /// <summary>
        /// The reason id starts at -1 and its name starts empty. Both are separate from the rows in
        /// itemreasondtoarray.
        /// </summary>
        private int reasonid = -1;
        private string reasonname = "";
        /// <summary>
        /// No property carries this field's name; it is read and written only through SOLVOFENCode.
        /// It starts empty.
        /// </summary>
        private string hsncode = "";
        /// <summary>
        /// The department id starts at 0, not -1.
        /// </summary>
        private int mmddepartmentid;
        /// <summary>
        /// The GC amounts mirror the FC amounts above as separate fields. The GC conversion starts
        /// at 0, so a product taken before it is set comes out as 0.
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
        /// <summary>
        /// The GC bill value is separate from the local and FC bill values.
        /// </summary>
        private double billvaluedetailgc;
        /// <summary>
        /// The BOM id starts at -1 and its name at null.
        /// </summary>
        private int bomid = -1;
        private string bomname;
        /// <summary>
        /// The manufacturing and expiry dates both default to DateTime.Now (local time) at
        /// construction. They are therefore equal on a new line, so an expiry check done before
        /// they are set treats the line as expiring at creation.
        /// </summary>
        private DateTime mmdetailmfgdate = DateTime.Now;
        private DateTime mmdetailexpirydate = DateTime.Now;
        /// <summary>
        /// These five doubles start at 0 and are stored independently; no accessor combines them.
        /// </summary>
        private double mmdetaild1;
        private double mmdetaild2;
        private double mmdetaild3;
        private double mmdetaild4;
        private double mmdetaild5;
        /// <summary>
        /// The size set id and the size set detail id start at -1, and the size text starts empty.
        /// The detail id is not checked against the set id.
        /// </summary>
        private int sizesetdetailid = -1;
        private string sizesetdetailsize = "";
        private int sizesetid = -1;
        /// <summary>
        /// This list starts empty, like the other collections, and the same rule about the setter
        /// applies.
        /// </summary>
        private List<AlfrescoUpdateDTO> alfrescoarray = new List<AlfrescoUpdateDTO>();
        /// <summary>
        /// The free quantity starts at 0 and is stored apart from the transaction quantity and the
        /// free flag. It is not added to or subtracted from any other quantity here.
        /// </summary>
        private double mmdetailfreequantity;
        /// <summary>
        /// This reference has no initialiser and is null until it is set, unlike the collection
        /// fields.
        /// </summary>
        private PreVoucherDTO maindeferalplanarray;
        /// <summary>
        /// The prepaid flag is a byte with an explicit 0. It sits beside the deferal plan id, which
        /// starts at -1, and the period count, which starts at 0.
        /// </summary>
        private byte isprepaid = 0;
        private int deferalplanid = -1;
        /// <summary>
        /// The period count is a short starting at 0. While it is 0, dividing an amount by it
        /// throws DivideByZeroException for int or decimal division and gives Infinity or NaN for
        /// double division.
        /// </summary>
        private short noofperiods;
        /// <summary>
        /// The expiry-tracking flag starts at 0 and is not checked against the manufacturing or
        /// expiry dates.
        /// </summary>
        private byte itemisexpirytrackingrequired;
        /// <summary>
        /// The sequence number starts at 1, not 0.
        /// </summary>
        private short mmdetailsequencenumber = 1;
        /// <summary>
        /// These start at 0 and are stored as given; neither is refreshed from the stock-position
        /// or rate fields.
        /// </summary>
        private double tempcurrentstock;
        private IList<ItemReasonDTO> itemreasondtoarray = new List<ItemReasonDTO>();
        private double tempoldrate;
        /// <summary>
        /// The item alias id starts at -1 and is not checked against itemid.
        /// </summary>
        private int itemaliasid = -1;
        /// <summary>
        /// The planning quantities are decimal.
        /// </summary>
        private decimal mmdetailplanpendingsoquantity;
        private decimal mmdetailplansoh;
        private decimal mmdetailplanscheduledreceipt;
        private decimal mmdetailplancalculatedqty;
        /// <summary>
        /// The add-or-less figure is a decimal and may hold a negative value. The calculated
        /// quantity is not adjusted by it here.
        /// </summary>
        private decimal mmdetailplanaddorless;
        /// <summary>
        /// The two bizclass ids and the pur and stk unit ids start at -1. The unit ids are separate
        /// from transactionuomid and transactionrateuomid.
        /// </summary>
        private int sbizclassid = -1;
        private int dbizclassid = -1;
        private int puruomid = -1;
        private int stkuomid = -1;
        /// <summary>
        /// The conversion factor starts at 0m. Dividing a decimal by it throws
        /// DivideByZeroException, unlike the double factors, which give Infinity.
        /// </summary>
        private decimal itconvfactor;
        /// <summary>
        /// The module id starts at -1, and the two bizclass unit types are byte codes starting at
        /// 0.
        /// </summary>
        private int dbizmoduleid = -1;
        private byte sourcebizclassuomtype;
        private byte destbizclassuomtype;
        /// <summary>
        /// This packing id starts at -1 and is separate from packid.
        /// </summary>
        private int tmppackingid = -1;
        /// <summary>
        /// The cost center id starts at -1, with its code and name empty. It is a single reference,
        /// separate from the rows in mmcostcenterallocation.
        /// </summary>
        private int costcenterid = -1;
        private string costcentercode = "";
        private string costcentername = "";
        /// <summary>
        /// The remaining pack quantity starts at 0 and is not reduced when rows are added to
        /// mmpackdetaildto.
        /// </summary>
        private double remainingpackquantity;
        /// <summary>
        /// The pack number for import starts empty.
        /// </summary>
        private string temppacknumberforimport = "";
        /// <summary>
        /// The bin id is an int starting at -1, with an empty bin number. The bin ids and bin names
        /// strings further down are not filled from this pair.
        /// </summary>
        private int binid = -1;
        private string binnumber = "";
        /// <summary>
        /// The level fields L1 to L5 each carry an id starting at -1, plus a code and a name that
        /// stay null until set.
        /// </summary>
        private int l1id = -1;
        private string l1code;
        private string l1name;
        private int l2id = -1;
        private string l2code;
        private string l2name;
        private int l3id = -1;
        private string l3code;
        private string l3name;
        private int l4id = -1;
        private string l4code;
        private string l4name;
        private int l5id = -1;
        private string l5code;
        private string l5name;
        /// <summary>
        /// The selected lot type id starts at -1.
        /// </summary>
        private int selectedlottypeid = -1;
        /// <summary>
        /// Starts at 2, not 0.
        /// </summary>
        private int varianceexcessorless = 2;
        /// <summary>
        /// The combine indent id starts at -1 and is separate from indentid and indentdetailid.
        /// </summary>
        private int combineindentid = -1;
        /// <summary>
        /// Batch remarks start empty, like the batch numbers.
        /// </summary>
        private string mmdetailbatchremarks = "";
        /// <summary>
        /// The stock-position average cost is a decimal, while the line cost figures are doubles,
        /// so moving it into MMDetailItemNetCost or another cost needs a cast.
        /// </summary>
        private decimal stockpositionaveragecost;
        /// <summary>
        /// The FC bill value is a separate double starting at 0.
        /// </summary>
        private double mmdetailbillvaluedetailfc;
        /// <summary>
        /// Bin ids start as an empty string, but bin names start as the literal "NONE". An unset
        /// line therefore shows "NONE" for names while holding no ids.
        /// </summary>
        private string mmdetailbinids = "";
        private string mmdetailbinnames = "NONE";
        /// <summary>
        /// The indent id, the indent detail id and the work center id start at -1.
        /// </summary>
        private int indentid = -1;
        private int indentdetailid = -1;
        private int workcenterid = -1;
        /// <summary>
        /// This int flag starts at 1.
        /// </summary>
        private int itemisbintrackingrequired = 1;
        /// <summary>
        /// The GST table id starts at 0, while the duty table detail id starts at 1. Neither starts
        /// at -1.
        /// </summary>
        private int gsttableid;
        private int dutytabledetailid = 1;

        /// <summary>
        /// Adds no logic of its own; all defaults come from the field initialisers above.
        /// </summary>
        public MMDetailDTO()
        {
        }

        /// <summary>
        /// This property, like every one below, reads and writes its field with no check, so any
        /// int is accepted, including negative values other than -1.
        /// </summary>
        public virtual int MMDetailId { get { return mmdetailid; } set { mmdetailid = value; } }
        public virtual int DocumentId { get { return documentid; } set { documentid = value; } }
        public virtual int DocumentBizTransactionTypeId { get { return documentbiztransactiontypeid; } set { documentbiztransactiontypeid = value; } }
        public virtual int DocumentPartyId { get { return documentpartyid; } set { documentpartyid = value; } }
        public virtual string DocumentPartyName { get { return documentpartyname; } set { documentpartyname = value; } }
        public virtual int DocumentPartyBranchId { get { return documentpartybranchid; } set { documentpartybranchid = value; } }
        public virtual string DocumentPartyBranchName { get { return documentpartybranchname; } set { documentpartybranchname = value; } }
        public virtual int DocumentMerchandiserId { get { return documentmerchandiserid; } set { documentmerchandiserid = value; } }
        public virtual string DocumentMerchandiserName { get { return documentmerchandisername; } set { documentmerchandisername = value; } }
        public virtual string DocumentDutyPaidBillNumber { get { return documentdutypaidbillnumber; } set { documentdutypaidbillnumber = value; } }
        /// <summary>
        /// The setter stores the DateTime together with its Kind. Assigning a UTC value therefore
        /// replaces the local-time default and changes which clock this field follows.
        /// </summary>
        public virtual DateTime DocumentDutyPaidBillDate { get { return documentdutypaidbilldate; } set { documentdutypaidbilldate = value; } }
        public virtual int DocumentBillToAddressId { get { return documentbilltoaddressid; } set { documentbilltoaddressid = value; } }
        public virtual string DocumentBillToAddressLine1 { get { return documentbilltoaddressline1; } set { documentbilltoaddressline1 = value; } }
        public virtual string DocumentBillToAddressLine2 { get { return documentbilltoaddressline2; } set { documentbilltoaddressline2 = value; } }
        public virtual string DocumentBillToAddressLine3 { get { return documentbilltoaddressline3; } set { documentbilltoaddressline3 = value; } }
        public virtual int DocumentShipToAddressId { get { return documentshiptoaddressid; } set { documentshiptoaddressid = value; } }
        public virtual string DocumentShipToAddressLine1 { get { return documentshiptoaddressline1; } set { documentshiptoaddressline1 = value; } }
        public virtual string DocumentShipToAddressLine2 { get { return documentshiptoaddressline2; } set { documentshiptoaddressline2 = value; } }
        public virtual string DocumentShipToAddressLine3 { get { return documentshiptoaddressline3; } set { documentshiptoaddressline3 = value; } }
        public virtual string DocumentPartyReferenceNumber { get { return documentpartyreferencenumber; } set { documentpartyreferencenumber = value; } }
        public virtual string DocumentPartyMaterialNumber { get { return documentpartymaterialnumber; } set { documentpartymaterialnumber = value; } }
        public virtual string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public virtual short MMDetailSlNo { get { return mmdetailslno; } set { mmdetailslno = value; } }
        /// <summary>
        /// Setting ItemId changes only itemid. The item texts, flags and accounts above keep their
        /// previous values.
        /// </summary>
        public virtual int ItemId { get { return itemid; } set { itemid = value; } }
        public virtual string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public virtual string ItemName { get { return itemname; } set { itemname = value; } }
        public virtual string ItemShortName { get { return itemshortname; } set { itemshortname = value; } }
        public virtual string ItemDescription { get { return itemdescription; } set { itemdescription = value; } }
        public virtual string ItemGroupCode { get { return itemgroupcode; } set { itemgroupcode = value; } }
        public virtual string ItemGroupName { get { return itemgroupname; } set { itemgroupname = value; } }
        public virtual string ItemModelCode { get { return itemmodelcode; } set { itemmodelcode = value; } }
        public virtual string ItemModelName { get { return itemmodelname; } set { itemmodelname = value; } }
        public virtual string ItemColorCode { get { return itemcolorcode; } set { itemcolorcode = value; } }
        public virtual string ItemColorName { get { return itemcolorname; } set { itemcolorname = value; } }
        public virtual string ItemSize { get { return itemsize; } set { itemsize = value; } }
        public virtual byte ItemTolleranceType { get { return itemtollerancetype; } set { itemtollerancetype = value; } }
        public virtual double ItemTolleranceValue { get { return itemtollerancevalue; } set { itemtollerancevalue = value; } }
        public virtual int ItemMaterialAccountId { get { return itemmaterialaccountid; } set { itemmaterialaccountid = value; } }
        public virtual string ItemMaterialAccountCode { get { return itemmaterialaccountcode; } set { itemmaterialaccountcode = value; } }
        public virtual string ItemMaterialAccountName { get { return itemmaterialaccountname; } set { itemmaterialaccountname = value; } }
        public virtual byte ItemIsFreeApplicable { get { return itemisfreeapplicable; } set { itemisfreeapplicable = value; } }
        public virtual byte ItemIsBatchStock { get { return itemisbatchstock; } set { itemisbatchstock = value; } }
        public virtual byte ItemIsUniqueBatch { get { return itemisuniquebatch; } set { itemisuniquebatch = value; } }
        public virtual byte ItemIsPackingsDetailsRequired { get { return itemispackingsdetailsrequired; } set { itemispackingsdetailsrequired = value; } }
        public virtual int ItemUOMSetId { get { return itemuomsetid; } set { itemuomsetid = value; } }
        public virtual short ItemLeadTime { get { return itemleadtime; } set { itemleadtime = value; } }
        public virtual string ItemDefaultCmsId { get { return itemdefaultcmsid; } set { itemdefaultcmsid = value; } }
        public virtual byte ItemIsStockPosting { get { return itemisstockposting; } set { itemisstockposting = value; } }
        public virtual double ItemLastPurchaseRate { get { return itemlastpurchaserate; } set { itemlastpurchaserate = value; } }
        public virtual int PriceCategoryId { get { return pricecategoryid; } set { pricecategoryid = value; } }
        public virtual int SKUId { get { return skuid; } set { skuid = value; } }
        public virtual string SKUCode { get { return skucode; } set { skucode = value; } }
        public virtual string SKUName { get { return skuname; } set { skuname = value; } }
        public virtual int SKUCountId { get { return skucountid; } set { skucountid = value; } }
        public virtual string SKUCountName { get { return skucountname; } set { skucountname = value; } }
        public virtual int SKUColorId { get { return skucolorid; } set { skucolorid = value; } }
        public virtual string SKUColorName { get { return skucolorname; } set { skucolorname = value; } }
        /// <summary>
        /// The setter accepts null. After that the empty-string start no longer holds, and Length
        /// or Trim on the value throws.
        /// </summary>
        public virtual string MMDetailProductDescription { get { return mmdetailproductdescription; } set { mmdetailproductdescription = value; } }
        public virtual double MMDetailTransactionQuantity { get { return mmdetailtransactionquantity; } set { mmdetailtransactionquantity = value; } }
        public virtual double MMDetailMaxPossibleTransactionQuantity { get { return mmdetailmaxpossibletransactionquantity; } set { mmdetailmaxpossibletransactionquantity = value; } }
        public virtual int TransactionUOMId { get { return transactionuomid; } set { transactionuomid = value; } }
        public virtual string TransactionUOMCode { get { return transactionuomcode; } set { transactionuomcode = value; } }
        public virtual string TransactionUOMName { get { return transactionuomname; } set { transactionuomname = value; } }
        public virtual byte TransactionUOMNoOfDecimals { get { return transactionuomnoofdecimals; } set { transactionuomnoofdecimals = value; } }
        public virtual byte MMDetailItemExcessType { get { return mmdetailitemexcesstype; } set { mmdetailitemexcesstype = value; } }
        public virtual double MMDetailItemExcessPercentage { get { return mmdetailitemexcesspercentage; } set { mmdetailitemexcesspercentage = value; } }
        public virtual double MMDetailTransactionActualQuantity { get { return mmdetailtransactionactualquantity; } set { mmdetailtransactionactualquantity = value; } }
        public virtual byte MMDetailQuantityConversionType { get { return mmdetailquantityconversiontype; } set { mmdetailquantityconversiontype = value; } }
        /// <summary>
        /// The setter accepts 0 and negative values. A caller that divides by the factor after
        /// storing 0 gets Infinity or NaN.
        /// </summary>
        public virtual double MMDetailQuantityConversion { get { return mmdetailquantityconversion; } set { mmdetailquantityconversion = value; } }
        public virtual double MMDetailActualQuantity { get { return mmdetailactualquantity; } set { mmdetailactualquantity = value; } }
        /// <summary>
        /// Any byte from 0 to 255 is stored. The default of 2 is not restored once a caller writes
        /// another value.
        /// </summary>
        public virtual byte MMDetailStockPostType { get { return mmdetailstockposttype; } set { mmdetailstockposttype = value; } }
        public virtual double MMDetailItemPostedQuantity { get { return mmdetailitempostedquantity; } set { mmdetailitempostedquantity = value; } }
        public virtual double MMDetailPackQuantity { get { return mmdetailpackquantity; } set { mmdetailpackquantity = value; } }
        public virtual int PackId { get { return packid; } set { packid = value; } }
        public virtual string PackCode { get { return packcode; } set { packcode = value; } }
        public virtual string PackName { get { return packname; } set { packname = value; } }
        public virtual double PackConversionFactor { get { return packconversionfactor; } set { packconversionfactor = value; } }
        public virtual byte PackConversionType { get { return packconversiontype; } set { packconversiontype = value; } }
        public virtual double MMDetailTransactionRate { get { return mmdetailtransactionrate; } set { mmdetailtransactionrate = value; } }
        public virtual int TransactionRateUOMId { get { return transactionrateuomid; } set { transactionrateuomid = value; } }
        public virtual string TransactionRateUOMCode { get { return transactionrateuomcode; } set { transactionrateuomcode = value; } }
        public virtual string TransactionRateUOMName { get { return transactionrateuomname; } set { transactionrateuomname = value; } }
        public virtual byte MMDetailRateConversionType { get { return mmdetailrateconversiontype; } set { mmdetailrateconversiontype = value; } }
        public virtual double MMDetailRateConversion { get { return mmdetailrateconversion; } set { mmdetailrateconversion = value; } }
        public virtual double MMDetailRateFC { get { return mmdetailratefc; } set { mmdetailratefc = value; } }
        public virtual int TransactionCurrencyId { get { return transactioncurrencyid; } set { transactioncurrencyid = value; } }
        public virtual string TransactionCurrencyCode { get { return transactioncurrencycode; } set { transactioncurrencycode = value; } }
        public virtual string TransactionCurrencyCurrencyDecimal { get { return transactioncurrencycurrencydecimal; } set { transactioncurrencycurrencydecimal = value; } }
        public virtual double MMDetailTransactionCurrencyConversion { get { return mmdetailtransactioncurrencyconversion; } set { mmdetailtransactioncurrencyconversion = value; } }
        public virtual double MMDetailRate { get { return mmdetailrate; } set { mmdetailrate = value; } }
        public virtual double MMDetailDiscountPercentage { get { return mmdetaildiscountpercentage; } set { mmdetaildiscountpercentage = value; } }
        public virtual double MMDetailDiscountAmount { get { return mmdetaildiscountamount; } set { mmdetaildiscountamount = value; } }
        public virtual double MMDetailItemBasicCost { get { return mmdetailitembasiccost; } set { mmdetailitembasiccost = value; } }
        public virtual double MMDetailItemMinus { get { return mmdetailitemminus; } set { mmdetailitemminus = value; } }
        public virtual double MMDetailItemPlus { get { return mmdetailitemplus; } set { mmdetailitemplus = value; } }
        public virtual double MMDetailItemMotherMinus { get { return mmdetailitemmotherminus; } set { mmdetailitemmotherminus = value; } }
        public virtual double MMDetailItemMotherPlus { get { return mmdetailitemmotherplus; } set { mmdetailitemmotherplus = value; } }
        public virtual double MMDetailItemNetValue { get { return mmdetailitemnetvalue; } set { mmdetailitemnetvalue = value; } }
        public virtual double MMDetailItemRealisationValue { get { return mmdetailitemrealisationvalue; } set { mmdetailitemrealisationvalue = value; } }
        public virtual double MMDetailItemNetCost { get { return mmdetailitemnetcost; } set { mmdetailitemnetcost = value; } }
        public virtual double MMDetailItemPostedCost { get { return mmdetailitempostedcost; } set { mmdetailitempostedcost = value; } }
        public virtual string MMDetailRemarks { get { return mmdetailremarks; } set { mmdetailremarks = value; } }
        public virtual int AccountId { get { return accountid; } set { accountid = value; } }
        public virtual string AccountCode { get { return accountcode; } set { accountcode = value; } }
        public virtual string AccountName { get { return accountname; } set { accountname = value; } }
        public virtual int AccountAccountGroupId { get { return accountaccountgroupid; } set { accountaccountgroupid = value; } }
        public virtual byte AccountBillAllocationType { get { return accountbillallocationtype; } set { accountbillallocationtype = value; } }
        public virtual byte AccountIsTDSApplicable { get { return accountistdsapplicable; } set { accountistdsapplicable = value; } }
        public virtual byte MMDetailKitType { get { return mmdetailkittype; } set { mmdetailkittype = value; } }
        public virtual int MMDetailKitId { get { return mmdetailkitid; } set { mmdetailkitid = value; } }
        public virtual byte MMDetailIsGeneratedLine { get { return mmdetailisgeneratedline; } set { mmdetailisgeneratedline = value; } }
        public virtual double MMDetailItemGrossWeight { get { return mmdetailitemgrossweight; } set { mmdetailitemgrossweight = value; } }
        public virtual double MMDetailItemBasicValue { get { return mmdetailitembasicvalue; } set { mmdetailitembasicvalue = value; } }
        public virtual int MMDetailLoadingSlipId { get { return mmdetailloadingslipid; } set { mmdetailloadingslipid = value; } }
        public virtual short MMDetailGraceDays { get { return mmdetailgracedays; } set { mmdetailgracedays = value; } }
        public virtual DateTime MMDetailRequiredDeliveryDate { get { return mmdetailrequireddeliverydate; } set { mmdetailrequireddeliverydate = value; } }
        public virtual DateTime MMDetailPlanDeliveryDate { get { return mmdetailplandeliverydate; } set { mmdetailplandeliverydate = value; } }
        public virtual int MMDetailRoutingId { get { return mmdetailroutingid; } set { mmdetailroutingid = value; } }
        public virtual int MMDetailDetailChargesId { get { return mmdetaildetailchargesid; } set { mmdetaildetailchargesid = value; } }
        public virtual double MMDetailAlreadyProcuredQuantity { get { return mmdetailalreadyprocuredquantity; } set { mmdetailalreadyprocuredquantity = value; } }
        public virtual double MMDetailGoodQuantity { get { return mmdetailgoodquantity; } set { mmdetailgoodquantity = value; } }
        public virtual double MMDetailRejectedQuantity { get { return mmdetailrejectedquantity; } set { mmdetailrejectedquantity = value; } }
        public virtual double MMDetailReworkQuantity { get { return mmdetailreworkquantity; } set { mmdetailreworkquantity = value; } }
        public virtual double MMDetailOtherQuantity { get { return mmdetailotherquantity; } set { mmdetailotherquantity = value; } }
        public virtual string PreviousDocumentNumber { get { return previousdocumentnumber; } set { previousdocumentnumber = value; } }
        public virtual DateTime PreviousDocumentDate { get { return previousdocumentdate; } set { previousdocumentdate = value; } }
        public virtual int PreviousDocumentId { get { return previousdocumentid; } set { previousdocumentid = value; } }
        public virtual int PreviousDocumentDetailId { get { return previousdocumentdetailid; } set { previousdocumentdetailid = value; } }
        public virtual string PreviousPreviousDocumentNumber { get { return previouspreviousdocumentnumber; } set { previouspreviousdocumentnumber = value; } }
        public virtual DateTime PreviousPreviousDocumentDate { get { return previouspreviousdocumentdate; } set { previouspreviousdocumentdate = value; } }
        public virtual int PreviousPreviousDocumentId { get { return previouspreviousdocumentid; } set { previouspreviousdocumentid = value; } }
        public virtual int PreviousPreviousDocumentDetailId { get { return previouspreviousdocumentdetailid; } set { previouspreviousdocumentdetailid = value; } }
        public virtual byte MMDetailVarianceType { get { return mmdetailvariancetype; } set { mmdetailvariancetype = value; } }
        public virtual int LoadFromAllocationId { get { return loadfromallocationid; } set { loadfromallocationid = value; } }
        public virtual double MMDetailDutyAmount { get { return mmdetaildutyamount; } set { mmdetaildutyamount = value; } }
        public virtual double MMDetailBalanceQuantity { get { return mmdetailbalancequantity; } set { mmdetailbalancequantity = value; } }
        public virtual double MMDetailBalanceDuty { get { return mmdetailbalanceduty; } set { mmdetailbalanceduty = value; } }
        public virtual int AllotedDocumentDetailId { get { return alloteddocumentdetailid; } set { alloteddocumentdetailid = value; } }
        public virtual string ImageUrl { get { return imageurl; } set { imageurl = value; } }
        public virtual double MMDetailItemGrossValue { get { return mmdetailitemgrossvalue; } set { mmdetailitemgrossvalue = value; } }
        public virtual double MMDetailItemGrossValueFC { get { return mmdetailitemgrossvaluefc; } set { mmdetailitemgrossvaluefc = value; } }
        public virtual double MMDetailItemBasicValueFC { get { return mmdetailitembasicvaluefc; } set { mmdetailitembasicvaluefc = value; } }
        public virtual double MMDetailItemAmountPlusFC { get { return mmdetailitemamountplusfc; } set { mmdetailitemamountplusfc = value; } }
        public virtual double MMDetailItemAmountMinusFC { get { return mmdetailitemamountminusfc; } set { mmdetailitemamountminusfc = value; } }
        public virtual double MMDetailItemOtherAmountPlusFC { get { return mmdetailitemotheramountplusfc; } set { mmdetailitemotheramountplusfc = value; } }
        public virtual double MMDetailItemOtherAmountMinusFC { get { return mmdetailitemotheramountminusfc; } set { mmdetailitemotheramountminusfc = value; } }
        public virtual double MMDetailItemCostValue { get { return mmdetailitemcostvalue; } set { mmdetailitemcostvalue = value; } }
        public virtual double MMDetailItemNetWeight { get { return mmdetailitemnetweight; } set { mmdetailitemnetweight = value; } }
        public virtual double MMDetailItemTareWeight { get { return mmdetailitemtareweight; } set { mmdetailitemtareweight = value; } }
        public virtual double MMDetailItemCostValueFC { get { return mmdetailitemcostvaluefc; } set { mmdetailitemcostvaluefc = value; } }
        public virtual double MMDetailItemRealisationValueFC { get { return mmdetailitemrealisationvaluefc; } set { mmdetailitemrealisationvaluefc = value; } }
        public virtual double MMDetailItemNetValueFC { get { return mmdetailitemnetvaluefc; } set { mmdetailitemnetvaluefc = value; } }
        /// <summary>
        /// Packyes returns packyes unchanged. Its casing differs from the PackId and PackCode
        /// pattern, so a search for "PackYes" misses it.
        /// </summary>
        public virtual int Packyes { get { return packyes; } set { packyes = value; } }
        public virtual int LotRequired { get { return lotrequired; } set { lotrequired = value; } }
        public virtual double OldQuantity { get { return oldquantity; } set { oldquantity = value; } }
        public virtual byte MMDetailQualityRecordType { get { return mmdetailqualityrecordtype; } set { mmdetailqualityrecordtype = value; } }
        public virtual byte MMDetailNumberOfSamples { get { return mmdetailnumberofsamples; } set { mmdetailnumberofsamples = value; } }
        public virtual byte MMDetailQualityStatus { get { return mmdetailqualitystatus; } set { mmdetailqualitystatus = value; } }
        public virtual double MMDetailQualityDebitRate { get { return mmdetailqualitydebitrate; } set { mmdetailqualitydebitrate = value; } }
        public virtual double MMDetailQualityCreditRate { get { return mmdetailqualitycreditrate; } set { mmdetailqualitycreditrate = value; } }
        public virtual string MMDetailQualityRemarks { get { return mmdetailqualityremarks; } set { mmdetailqualityremarks = value; } }
        public virtual byte MMDetailDrCrStatus { get { return mmdetaildrcrstatus; } set { mmdetaildrcrstatus = value; } }
        public virtual int DrCrNoteId { get { return drcrnoteid; } set { drcrnoteid = value; } }
        public virtual string DrCrNoteNumber { get { return drcrnotenumber; } set { drcrnotenumber = value; } }
        public virtual int GateEntryId { get { return gateentryid; } set { gateentryid = value; } }
        public virtual string GateEntryNumber { get { return gateentrynumber; } set { gateentrynumber = value; } }
        public virtual byte MMDetailIsForecastConsume { get { return mmdetailisforecastconsume; } set { mmdetailisforecastconsume = value; } }
        public virtual double MMDetailForecastConsumedQuantity { get { return mmdetailforecastconsumedquantity; } set { mmdetailforecastconsumedquantity = value; } }
        public virtual int ExciseRegisterId { get { return exciseregisterid; } set { exciseregisterid = value; } }
        public virtual string ExciseRegisterName { get { return exciseregistername; } set { exciseregistername = value; } }
        public virtual int MMDetailExciseRegisterLastNo { get { return mmdetailexciseregisterlastno; } set { mmdetailexciseregisterlastno = value; } }
        public virtual int MMDetailExciseRegisterPageNo { get { return mmdetailexciseregisterpageno; } set { mmdetailexciseregisterpageno = value; } }
        public virtual int AllotedBizTransactionTypeId { get { return allotedbiztransactiontypeid; } set { allotedbiztransactiontypeid = value; } }
        public virtual int AllotedBizTransactionClassId { get { return allotedbiztransactionclassid; } set { allotedbiztransactionclassid = value; } }
        public virtual int AllotedHeaderTypeId { get { return allotedheadertypeid; } set { allotedheadertypeid = value; } }
        public virtual int AllotedHeaderObjectId { get { return allotedheaderobjectid; } set { allotedheaderobjectid = value; } }
        public virtual int AllotedObjectTypeId { get { return allotedobjecttypeid; } set { allotedobjecttypeid = value; } }
        public virtual int AllotedObjectId { get { return allotedobjectid; } set { allotedobjectid = value; } }
        public virtual byte AllotedForProcessOrDespatch { get { return allotedforprocessordespatch; } set { allotedforprocessordespatch = value; } }
        public virtual double StockRejectedQuantity { get { return stockrejectedquantity; } set { stockrejectedquantity = value; } }
        public virtual double StockReworkQuantity { get { return stockreworkquantity; } set { stockreworkquantity = value; } }
        public virtual double StockOtherQuantity { get { return stockotherquantity; } set { stockotherquantity = value; } }
        public virtual int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public virtual string AllocationName { get { return allocationname; } set { allocationname = value; } }
        public virtual DateTime MMDetailApplicableFrom { get { return mmdetailapplicablefrom; } set { mmdetailapplicablefrom = value; } }
        public virtual DateTime MMDetailApplicableTo { get { return mmdetailapplicableto; } set { mmdetailapplicableto = value; } }
        public virtual DateTime MMDetailProcessedTill { get { return mmdetailprocessedtill; } set { mmdetailprocessedtill = value; } }
        public virtual byte MMDetailBillingType { get { return mmdetailbillingtype; } set { mmdetailbillingtype = value; } }
        public virtual byte MMDetailFrequency { get { return mmdetailfrequency; } set { mmdetailfrequency = value; } }
        public virtual byte MMDetailPriceType { get { return mmdetailpricetype; } set { mmdetailpricetype = value; } }
        public virtual byte MMDetailPrePostType { get { return mmdetailpreposttype; } set { mmdetailpreposttype = value; } }
        public virtual byte MMDetailPartialPeriod { get { return mmdetailpartialperiod; } set { mmdetailpartialperiod = value; } }
        public virtual int MMDetailPricePlanId { get { return mmdetailpriceplanid; } set { mmdetailpriceplanid = value; } }
        public virtual byte MMDetailPriceFixType { get { return mmdetailpricefixtype; } set { mmdetailpricefixtype = value; } }
        public virtual int AllotedContractBizTransactionTypeId { get { return allotedcontractbiztransactiontypeid; } set { allotedcontractbiztransactiontypeid = value; } }
        public virtual int AllotedContractBizTransactionClassId { get { return allotedcontractbiztransactionclassid; } set { allotedcontractbiztransactionclassid = value; } }
        public virtual int AllotedContractHeaderTypeId { get { return allotedcontractheadertypeid; } set { allotedcontractheadertypeid = value; } }
        public virtual int AllotedContractHeaderObjectId { get { return allotedcontractheaderobjectid; } set { allotedcontractheaderobjectid = value; } }
        public virtual int AllotedContractObjectTypeId { get { return allotedcontractobjecttypeid; } set { allotedcontractobjecttypeid = value; } }
        public virtual int AllotedContractObjectId { get { return allotedcontractobjectid; } set { allotedcontractobjectid = value; } }
        public virtual byte AllotedContractForProcessOrDespatch { get { return allotedcontractforprocessordespatch; } set { allotedcontractforprocessordespatch = value; } }
        public virtual string ContractDocumentNumber { get { return contractdocumentnumber; } set { contractdocumentnumber = value; } }
        public virtual int OldUOMId { get { return olduomid; } set { olduomid = value; } }
        public virtual int StoreId { get { return storeid; } set { storeid = value; } }
        public virtual string StoreCode { get { return storecode; } set { storecode = value; } }
        public virtual string StoreName { get { return storename; } set { storename = value; } }
        public virtual string TempRemarksBDC { get { return tempremarksbdc; } set { tempremarksbdc = value; } }
        public virtual int DeliveryStoreId { get { return deliverystoreid; } set { deliverystoreid = value; } }
        public virtual string DeliveryStoreCode { get { return deliverystorecode; } set { deliverystorecode = value; } }
        public virtual string DeliveryStoreName { get { return deliverystorename; } set { deliverystorename = value; } }
        public virtual int DeliveryOuId { get { return deliveryouid; } set { deliveryouid = value; } }
        public virtual string DeliveryOuCode { get { return deliveryoucode; } set { deliveryoucode = value; } }
        public virtual string DeliveryOuName { get { return deliveryouname; } set { deliveryouname = value; } }
        public virtual byte MMDetailDeliveryType { get { return deliverytype; } set { deliverytype = value; } }
        public virtual byte MMDetailDeliveryStatus { get { return deliverystatus; } set { deliverystatus = value; } }
        public virtual double DeliveryQty { get { return deliveryqty; } set { deliveryqty = value; } }
        public virtual short DeliveryTime { get { return deliverytime; } set { deliverytime = value; } }
        public virtual string ItemCatalogueNumber { get { return itemcataloguenumber; } set { itemcataloguenumber = value; } }
        /// <summary>
        /// The list getters return the stored list itself, not a copy, so Add or Remove on the
        /// returned list changes this line. Assigning another line's list makes both lines share
        /// the same rows.
        /// </summary>
        public virtual IList<MMDetailProcessDTO> MMDetailProcessArray { get { return mmdetailprocess; } set { mmdetailprocess = value; } }
        public virtual IList<MMChargesDTO> MMChargesArray { get { return mmcharges; } set { mmcharges = value; } }
        public virtual IList<MMAddonDTO> MMAddonArray { get { return mmaddon; } set { mmaddon = value; } }
        /// <summary>
        /// These setters take List&lt;T&gt;. An IList&lt;T&gt; from elsewhere must first be copied
        /// into a new List&lt;T&gt;, for example with new List&lt;T&gt;(source), before it can be
        /// assigned.
        /// </summary>
        public virtual List<CostCenterAllocationDTO> MMCostCenterAllocationArray { get { return mmcostcenterallocation; } set { mmcostcenterallocation = value; } }
        public virtual List<LotDetailDTO> MMLotDetailArray { get { return mmlotdetaildto; } set { mmlotdetaildto = value; } }
        public virtual List<PackDetailDTO> MMPackDetailArray { get { return mmpackdetaildto; } set { mmpackdetaildto = value; } }
        public virtual IList<MMScheduleDTO> MMScheduleArray { get { return mmschedule; } set { mmschedule = value; } }
        public virtual IList<MMParameterDTO> MMParameterArray { get { return mmparameter; } set { mmparameter = value; } }
        public virtual string MMDetailBatchNumber { get { return mmdetailbatchnumber; } set { mmdetailbatchnumber = value; } }
        public virtual double MMDetailFinalRateFC { get { return mmdetailfinalratefc; } set { mmdetailfinalratefc = value; } }
        public virtual double VIPRate { get { return viprate; } set { viprate = value; } }
        public virtual double PriceListPurchaseRate { get { return pricelistpurchaserate; } set { pricelistpurchaserate = value; } }
        public virtual double PriceListSalesRate { get { return pricelistsalesrate; } set { pricelistsalesrate = value; } }
        public virtual double PriceListRate { get { return pricelistrate; } set { pricelistrate = value; } }
        public virtual double PriceListDiscountPercent { get { return pricelistdiscountpercent; } set { pricelistdiscountpercent = value; } }
        public virtual double PriceListDiscountAmount { get { return pricelistdiscountamount; } set { pricelistdiscountamount = value; } }
        public virtual double PriceListNetRate { get { return pricelistnetrate; } set { pricelistnetrate = value; } }
        public virtual double DiscountMasterPercentage { get { return discountmasterpercentage; } set { discountmasterpercentage = value; } }
        public virtual double MMDetailMRPRate { get { return mmdetailmrprate; } set { mmdetailmrprate = value; } }
        public virtual string MMDetailBatchNumbers { get { return mmdetailbatchnumbers; } set { mmdetailbatchnumbers = value; } }
        public virtual byte MMDetailIsFree { get { return mmdetailisfree; } set { mmdetailisfree = value; } }
        public virtual int SchemeFreeId { get { return schemefreeid; } set { schemefreeid = value; } }
        public virtual double FreeAmount { get { return freeamount; } set { freeamount = value; } }
        public virtual int FreeForDocumentDetailId { get { return freefordocumentdetailid; } set { freefordocumentdetailid = value; } }
        public virtual string ItemBrandCode { get { return itembrandcode; } set { itembrandcode = value; } }
        public virtual string ItemBrandName { get { return itembrandname; } set { itembrandname = value; } }
        public virtual double MMDetailBillValueDetail { get { return mmdetailbillvaluedetail; } set { mmdetailbillvaluedetail = value; } }
        public virtual int InterOUId { get { return interouid; } set { interouid = value; } }
        public virtual string InterOUName { get { return interouname; } set { interouname = value; } }
        public virtual int BuyBackForItem { get { return buybackforitem; } set { buybackforitem = value; } }
        public virtual short BuyBackForSlNo { get { return buybackforslno; } set { buybackforslno = value; } }
        public virtual DateTime PendDate { get { return penddate; } set { penddate = value; } }
        public virtual double BookStock { get { return bookstock; } set { bookstock = value; } }
        public virtual double PhysicalStock { get { return physicalstock; } set { physicalstock = value; } }
        public virtual string MMDetailAgreementNumber { get { return mmdetailagreementnumber; } set { mmdetailagreementnumber = value; } }
        public virtual decimal ROL { get { return rol; } set { rol = value; } }
        public virtual decimal MinLevel { get { return minlevel; } set { minlevel = value; } }
        public virtual decimal MaxLevel { get { return maxlevel; } set { maxlevel = value; } }
        public virtual int ItemSamplesPer { get { return itemsamplesper; } set { itemsamplesper = value; } }
        public virtual double MMDetailMaterialCost { get { return mmdetailmaterailcost; } set { mmdetailmaterailcost = value; } }
        public virtual double MMDetailProcessCost { get { return mmdetailprocesscost; } set { mmdetailprocesscost = value; } }
        public virtual double MMDetailChargesCost { get { return mmdetailchargescost; } set { mmdetailchargescost = value; } }
        public virtual double MMDetailRevenue { get { return mmdetailrevenue; } set { mmdetailrevenue = value; } }
        public virtual decimal SDCTotalQuantity { get { return sdctotalquantity; } set { sdctotalquantity = value; } }
        public virtual decimal SOrderTotalQuantity { get { return sordertotalquantity; } set { sordertotalquantity = value; } }
        public virtual int LotId { get { return lotid; } set { lotid = value; } }
        public virtual string LotNumber { get { return lotnumber; } set { lotnumber = value; } }
        /// <summary>
        /// ItemPackSetId is declared here, apart from the other item properties, although its field
        /// sits with the item fields.
        /// </summary>
        public virtual int ItemPackSetId { get { return itempacksetid; } set { itempacksetid = value; } }
        public virtual byte ItemItemOrTemplate { get { return itemitemortemplate; } set { itemitemortemplate = value; } }
        public virtual double ItemWeight { get { return itemweight; } set { itemweight = value; } }
        public virtual int BalanceDocumentId { get { return balancedocumentid; } set { balancedocumentid = value; } }
        public virtual int BalanceDocumentDetailId { get { return balancedocumentdetailid; } set { balancedocumentdetailid = value; } }
        public virtual int ServiceRuleId { get { return serviceruleid; } set { serviceruleid = value; } }
        public virtual string ServiceRuleCode { get { return servicerulecode; } set { servicerulecode = value; } }
        public virtual string ServiceRuleName { get { return servicerulename; } set { servicerulename = value; } }
        public virtual decimal MaxDiscPercentage { get { return maxdiscpercentage; } set { maxdiscpercentage = value; } }
        public virtual string MonthlyAttendanceId { get { return monthlyattendanceid; } set { monthlyattendanceid = value; } }
        public virtual string ServiceRecordType { get { return servicerecordtype; } set { servicerecordtype = value; } }
        /// <summary>
        /// This is the only bool property, so code that treats flags as 0 or 1 must test it with
        /// true and false instead.
        /// </summary>
        public virtual bool IsBranchTransferCsvImport { get { return isbranchtransfercsvimport; } set { isbranchtransfercsvimport = value; } }
        public virtual int LeadId { get { return leadid; } set { leadid = value; } }
        public virtual int ItemQualityParameterSetId { get { return itemqualityparametersetid; } set { itemqualityparametersetid = value; } }
        public virtual byte MMDetailRecoveryType { get { return mmdetailrecoverytype; } set { mmdetailrecoverytype = value; } }
        public virtual double MMDetailRecoveryPercentage { get { return mmdetailrecoverypercentage; } set { mmdetailrecoverypercentage = value; } }
        public virtual double MMDetailRecoveryValue { get { return mmdetailrecoveryvalue; } set { mmdetailrecoveryvalue = value; } }
        public virtual int RecoveryPartyBranchId { get { return recoverypartybranchid; } set { recoverypartybranchid = value; } }
        public virtual string RecoveryPartyBranchCode { get { return recoverypartybranchcode; } set { recoverypartybranchcode = value; } }
        public virtual string RecoveryPartyBranchName { get { return recoverypartybranchname; } set { recoverypartybranchname = value; } }
        public virtual byte ReservationType { get { return reservationtype; } set { reservationtype = value; } }
        public virtual int GeneratedAllocationId { get { return generatedallocationid; } set { generatedallocationid = value; } }
        public virtual string GeneratedAllocationName { get { return generatedallocationname; } set { generatedallocationname = value; } }
        public virtual double StockPositionTotalQuantity { get { return stockpositiontotalquantity; } set { stockpositiontotalquantity = value; } }
        public virtual double StockPositionReservedQuantity { get { return stockpositionreservedquantity; } set { stockpositionreservedquantity = value; } }
        public virtual double StockPositionReservedFor { get { return stockpositionreservedfor; } set { stockpositionreservedfor = value; } }
        public virtual double StockPositionReservedOthers { get { return stockpositionreservedothers; } set { stockpositionreservedothers = value; } }
        public virtual double StockPositionOpenQuantity { get { return stockpositionopenquantity; } set { stockpositionopenquantity = value; } }
        public virtual double StockPositionAvailableQuantity { get { return stockpositionavailablequantity; } set { stockpositionavailablequantity = value; } }
        public virtual int ReferenceDocumentDetailId { get { return referencedocumentdetailid; } set { referencedocumentdetailid = value; } }
        public virtual string ReferenceDocumentDetailNumber { get { return referencedocumentdetailnumber; } set { referencedocumentdetailnumber = value; } }
        public virtual int ReferenceEmployeeId { get { return referenceemployeeid; } set { referenceemployeeid = value; } }
        public virtual string ReferenceEmployeeCode { get { return referenceemployeecode; } set { referenceemployeecode = value; } }
        public virtual string ReferenceEmployeeName { get { return referenceemployeename; } set { referenceemployeename = value; } }
        public virtual int ClaimId { get { return claimid; } set { claimid = value; } }
        public virtual string ClaimNumber { get { return claimnumber; } set { claimnumber = value; } }
        public virtual int TempSoDocumentId { get { return tempsodocumentid; } set { tempsodocumentid = value; } }
        public virtual byte MMDetailDocumentStatus { get { return mmdetaildocumentstatus; } set { mmdetaildocumentstatus = value; } }
        public virtual int UsedDocumentId { get { return useddocumentid; } set { useddocumentid = value; } }
        public virtual int InspectionNumberId { get { return inspectionnumberid; } set { inspectionnumberid = value; } }
        public virtual decimal SKUNetWeight { get { return skunetweight; } set { skunetweight = value; } }
        public virtual int WarrantyItemId { get { return warrantyitemid; } set { warrantyitemid = value; } }
        public virtual int WarrantySKUId { get { return warrantyskuid; } set { warrantyskuid = value; } }
        public virtual DateTime WarrantyComprehensiveTo { get { return warrantycomprehensiveto; } set { warrantycomprehensiveto = value; } }
        public virtual DateTime WarrantyWarrantyFrom { get { return warrantywarrantyfrom; } set { warrantywarrantyfrom = value; } }
        public virtual DateTime WarrantyWarrantyTo { get { return warrantywarrantyto; } set { warrantywarrantyto = value; } }
        public virtual string WarrantyEwNumber { get { return warrantyewnumber; } set { warrantyewnumber = value; } }
        public virtual double WarrantyEwMonths { get { return warrantyewmonths; } set { warrantyewmonths = value; } }
        public virtual DateTime WarrantyExtendedFrom { get { return warrantyextendedfrom; } set { warrantyextendedfrom = value; } }
        public virtual DateTime WarrantyExtendedTo { get { return warrantyextendedto; } set { warrantyextendedto = value; } }
        public virtual double WarrantyQuantity { get { return warrantyquantity; } set { warrantyquantity = value; } }
        public virtual double WarrantyComprehensiveMonths { get { return warrantycomprehensivemonths; } set { warrantycomprehensivemonths = value; } }
        public virtual double WarrantyNonComprehensiveMonths { get { return warrantynoncomprehensivemonths; } set { warrantynoncomprehensivemonths = value; } }
        public virtual string EXWBizTransactionTypeCode { get { return exwbiztransactiontypecode; } set { exwbiztransactiontypecode = value; } }
        public virtual string EXWDocumentNumber { get { return exwdocumentnumber; } set { exwdocumentnumber = value; } }
        public virtual string EXWItemCode { get { return exwitemcode; } set { exwitemcode = value; } }
        public virtual string EXWSKUCode { get { return exwskucode; } set { exwskucode = value; } }
        public virtual string EXWLotNumber { get { return exwlotnumber; } set { exwlotnumber = value; } }
        public virtual int EXWDocumentDetailId { get { return exwdocumentdetailid; } set { exwdocumentdetailid = value; } }
        public virtual int ReasonId { get { return reasonid; } set { reasonid = value; } }
        public virtual string ReasonName { get { return reasonname; } set { reasonname = value; } }
        public virtual string SOLVOFENCode { get { return hsncode; } set { hsncode = value; } }
        public virtual int MMDDepartmentId { get { return mmddepartmentid; } set { mmddepartmentid = value; } }
        public virtual double GCCurrencyConversion { get { return gccurrencyconversion; } set { gccurrencyconversion = value; } }
        public virtual double RateGC { get { return rategc; } set { rategc = value; } }
        public virtual double ItemBasicValueGC { get { return itembasicvaluegc; } set { itembasicvaluegc = value; } }
        public virtual double ItemAmountPlusGC { get { return itemamountplusgc; } set { itemamountplusgc = value; } }
        public virtual double ItemAmountMinusGC { get { return itemamountminusgc; } set { itemamountminusgc = value; } }
        public virtual double ItemOtherAmountPlusGC { get { return itemotheramountplusgc; } set { itemotheramountplusgc = value; } }
        public virtual double ItemOtherAmountMinusGC { get { return itemotheramountminusgc; } set { itemotheramountminusgc = value; } }
        public virtual double ItemGrossValueGC { get { return itemgrossvaluegc; } set { itemgrossvaluegc = value; } }
        public virtual double ItemCostValueGC { get { return itemcostvaluegc; } set { itemcostvaluegc = value; } }
        public virtual double ItemRealisationValueGC { get { return itemrealisationvaluegc; } set { itemrealisationvaluegc = value; } }
        public virtual double ItemNetValueGC { get { return itemnetvaluegc; } set { itemnetvaluegc = value; } }
        public virtual double BillValueDetailGC { get { return billvaluedetailgc; } set { billvaluedetailgc = value; } }
        public virtual int BOMId { get { return bomid; } set { bomid = value; } }
        public virtual string BOMName { get { return bomname; } set { bomname = value; } }
        public virtual DateTime MMDetailMfgDate { get { return mmdetailmfgdate; } set { mmdetailmfgdate = value; } }
        public virtual DateTime MMDetailExpiryDate { get { return mmdetailexpirydate; } set { mmdetailexpirydate = value; } }
        public virtual double MMDetailD1 { get { return mmdetaild1; } set { mmdetaild1 = value; } }
        public virtual double MMDetailD2 { get { return mmdetaild2; } set { mmdetaild2 = value; } }
        public virtual double MMDetailD3 { get { return mmdetaild3; } set { mmdetaild3 = value; } }
        public virtual double MMDetailD4 { get { return mmdetaild4; } set { mmdetaild4 = value; } }
        public virtual double MMDetailD5 { get { return mmdetaild5; } set { mmdetaild5 = value; } }
        public virtual int SizeSetDetailId { get { return sizesetdetailid; } set { sizesetdetailid = value; } }
        public virtual string SizeSetDetailSize { get { return sizesetdetailsize; } set { sizesetdetailsize = value; } }
        public virtual int SizeSetId { get { return sizesetid; } set { sizesetid = value; } }
        /// <summary>
        /// Like the other list properties, AlfrescoArray hands out the stored list. Its setter
        /// takes a List&lt;T&gt; and also accepts null.
        /// </summary>
        public virtual List<AlfrescoUpdateDTO> AlfrescoArray { get { return alfrescoarray; } set { alfrescoarray = value; } }
        public virtual double MMDetailFreeQuantity { get { return mmdetailfreequantity; } set { mmdetailfreequantity = value; } }
        /// <summary>
        /// Despite the Array in its name, this property holds a single PreVoucherDTO, not a
        /// collection, and it returns null on a new line.
        /// </summary>
        public virtual PreVoucherDTO MainDeferalPlanArray { get { return maindeferalplanarray; } set { maindeferalplanarray = value; } }
        public virtual byte IsPrepaid { get { return isprepaid; } set { isprepaid = value; } }
        public virtual int DeferalPlanId { get { return deferalplanid; } set { deferalplanid = value; } }
        public virtual short NoOfPeriods { get { return noofperiods; } set { noofperiods = value; } }
        public virtual byte ItemIsExpirytrackingRequired { get { return itemisexpirytrackingrequired; } set { itemisexpirytrackingrequired = value; } }
        public virtual short MMDetailSequenceNumber { get { return mmdetailsequencenumber; } set { mmdetailsequencenumber = value; } }
        public virtual double TempCurrentStock { get { return tempcurrentstock; } set { tempcurrentstock = value; } }
        public virtual IList<ItemReasonDTO> ItemReasonDTOArray { get { return itemreasondtoarray; } set { itemreasondtoarray = value; } }
        public virtual double TempOldRate { get { return tempoldrate; } set { tempoldrate = value; } }
        public virtual int ItemAliasId { get { return itemaliasid; } set { itemaliasid = value; } }
        public virtual decimal MMDetailPlanPendingSOQuantity { get { return mmdetailplanpendingsoquantity; } set { mmdetailplanpendingsoquantity = value; } }
        public virtual decimal MMDetailPlanSOH { get { return mmdetailplansoh; } set { mmdetailplansoh = value; } }
        public virtual decimal MMDetailPlanScheduledReceipt { get { return mmdetailplanscheduledreceipt; } set { mmdetailplanscheduledreceipt = value; } }
        public virtual decimal MMDetailPlanCalculatedQty { get { return mmdetailplancalculatedqty; } set { mmdetailplancalculatedqty = value; } }
        public virtual decimal MMDetailPlanAddorLess { get { return mmdetailplanaddorless; } set { mmdetailplanaddorless = value; } }
        public virtual int SBizClassId { get { return sbizclassid; } set { sbizclassid = value; } }
        public virtual int DBizClassId { get { return dbizclassid; } set { dbizclassid = value; } }
        public virtual int PURUomId { get { return puruomid; } set { puruomid = value; } }
        public virtual int STKUomId { get { return stkuomid; } set { stkuomid = value; } }
        /// <summary>
        /// The setter accepts 0m, so a caller that divides by ItConvFactor must check the value
        /// first.
        /// </summary>
        public virtual decimal ItConvFactor { get { return itconvfactor; } set { itconvfactor = value; } }
        public virtual int DBIZModuleId { get { return dbizmoduleid; } set { dbizmoduleid = value; } }
        public virtual byte SourceBIZClassUOMType { get { return sourcebizclassuomtype; } set { sourcebizclassuomtype = value; } }
        public virtual byte DestBIZClassUOMType { get { return destbizclassuomtype; } set { destbizclassuomtype = value; } }
        public virtual int TMPPackingId { get { return tmppackingid; } set { tmppackingid = value; } }
        public virtual int CostCenterId { get { return costcenterid; } set { costcenterid = value; } }
        public virtual string CostCenterCode { get { return costcentercode; } set { costcentercode = value; } }
        public virtual string CostCenterName { get { return costcentername; } set { costcentername = value; } }
        public virtual double RemainingPackQuantity { get { return remainingpackquantity; } set { remainingpackquantity = value; } }
        public virtual string TempPackNumberForImport { get { return temppacknumberforimport; } set { temppacknumberforimport = value; } }
        public virtual int BinId { get { return binid; } set { binid = value; } }
        public virtual string BinNumber { get { return binnumber; } set { binnumber = value; } }
        public virtual int L1Id { get { return l1id; } set { l1id = value; } }
        public virtual string L1Code { get { return l1code; } set { l1code = value; } }
        public virtual string L1Name { get { return l1name; } set { l1name = value; } }
        public virtual int L2Id { get { return l2id; } set { l2id = value; } }
        public virtual string L2Code { get { return l2code; } set { l2code = value; } }
        public virtual string L2Name { get { return l2name; } set { l2name = value; } }
        public virtual int L3Id { get { return l3id; } set { l3id = value; } }
        public virtual string L3Code { get { return l3code; } set { l3code = value; } }
        public virtual string L3Name { get { return l3name; } set { l3name = value; } }
        public virtual int L4Id { get { return l4id; } set { l4id = value; } }
        public virtual string L4Code { get { return l4code; } set { l4code = value; } }
        public virtual string L4Name { get { return l4name; } set { l4name = value; } }
        public virtual int L5Id { get { return l5id; } set { l5id = value; } }
        public virtual string L5Code { get { return l5code; } set { l5code = value; } }
        public virtual string L5Name { get { return l5name; } set { l5name = value; } }
        public virtual int SelectedLotTypeId { get { return selectedlottypeid; } set { selectedlottypeid = value; } }
        public virtual int VarianceExcessOrLess { get { return varianceexcessorless; } set { varianceexcessorless = value; } }
        public virtual int CombineIndentId { get { return combineindentid; } set { combineindentid = value; } }
        public virtual string MMDetailBatchRemarks { get { return mmdetailbatchremarks; } set { mmdetailbatchremarks = value; } }
        public virtual decimal StockPositionAverageCost { get { return stockpositionaveragecost; } set { stockpositionaveragecost = value; } }
        public virtual double MMDetailBillValueDetailFC { get { return mmdetailbillvaluedetailfc; } set { mmdetailbillvaluedetailfc = value; } }
        public virtual string MMDetailBinIds { get { return mmdetailbinids; } set { mmdetailbinids = value; } }
        /// <summary>
        /// Replacing MMDetailBinIds does not change this text; callers alone keep the two strings
        /// in step.
        /// </summary>
        public virtual string MMDetailBinNames { get { return mmdetailbinnames; } set { mmdetailbinnames = value; } }
        public virtual int IndentId { get { return indentid; } set { indentid = value; } }
        public virtual int IndentDetailId { get { return indentdetailid; } set { indentdetailid = value; } }
        public virtual int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public virtual int ItemIsBinTrackingRequired { get { return itemisbintrackingrequired; } set { itemisbintrackingrequired = value; } }
        public virtual int GSTTableId { get { return gsttableid; } set { gsttableid = value; } }
        public virtual int DutyTableDetailId { get { return dutytabledetailid; } set { dutytabledetailid = value; } }
        /// <summary>
        /// Location the line posts to; -1 means the line posts to no particular location.
        /// </summary>
        private int locationid = -1;
        /// <summary>
        /// LocationId and VoucherDetailSlNo are declared after all the other properties, each
        /// directly below its own field.
        /// </summary>
        public virtual int LocationId { get { return locationid; } set { locationid = value; } }
        /// <summary>
        /// Serial number of the voucher detail line this line was posted into.
        /// </summary>
        private int voucherdetailslno;
        /// <summary>
        /// VoucherDetailSlNo is an int starting at 0, wider than the short MMDetailSlNo, so copying
        /// this value into that property needs a cast.
        /// </summary>
        public virtual int VoucherDetailSlNo { get { return voucherdetailslno; } set { voucherdetailslno = value; } }
    }
}
