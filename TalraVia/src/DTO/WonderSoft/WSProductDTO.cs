/*
 * Defines the shapes for product data: seven check types that each hold a single id, and a nested
 * response tree read from the outside in. A WSProductResponseDTO wraps a WSResponseDTO, which
 * carries Result, FailureReason and a WSDataDTO. That data object holds one WSPageSummaryDTO and
 * the list of WSProductDTO rows. Every link in the tree starts null, so code walking
 * Response.Data.Product must check each step for null. Apart from the ints in the check types,
 * every value is a string, including prices, tax figures and page numbers.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.WonderSoft
{
    /// <summary>
    /// This type and the six after it have the same shape but are separate classes. A
    /// WSProductCheckDTO therefore can't be passed where a WSProductBrandCheckDTO is expected, even
    /// though both hold one int.
    /// </summary>
    public class WSProductCheckDTO
    {
        /// <summary>
        /// The int defaults to 0, so an id that was never set reads the same as one set to 0.
        /// Callers that must tell the two apart can't treat 0 as a real id.
        /// </summary>
        int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
    }

    public class WSProductCategoryCheckDTO
    {
        int itemcategoryid;

        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }
    }

    public class WSProductSubCategoryCheckDTO
    {
        int itemsubcategoryid;

        public int ItemSubCategoryId
        {
            get { return itemsubcategoryid; }
            set { itemsubcategoryid = value; }
        }
    }

    public class WSProductBrandCheckDTO
    {
        int itembrandid;

        public int ItemBrandId
        {
            get { return itembrandid; }
            set { itembrandid = value; }
        }
    }

    public class WSProductTaxTableCheckDTO
    {
        int taxtableid;

        public int TaxTableId
        {
            get { return taxtableid; }
            set { taxtableid = value; }
        }
    }

    public class WSProductGroupCheckDTO
    {
        int itemgroupid;

        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }
    }

    public class WSProductModelCheckDTO
    {
        int modelid;

        public int ModelId
        {
            get { return modelid; }
            set { modelid = value; }
        }
    }

    /// <summary>
    /// This is the outermost wrapper, and Response is its only member. Response stays null until it
    /// is assigned, so a reader must check it before going any deeper.
    /// </summary>
    public class WSProductResponseDTO
    {
        WSResponseDTO response;

        public WSResponseDTO Response
        {
            get { return response; }
            set { response = value; }
        }
    }

    /// <summary>
    /// Result and FailureReason are independent strings. Nothing here clears FailureReason when
    /// Result is set, or requires Data to be present, so a reader decides from Result whether to
    /// trust Data or FailureReason.
    /// </summary>
    public class WSResponseDTO
    {
        string result;

        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        WSDataDTO data;

        public WSDataDTO Data
        {
            get { return data; }
            set { data = value; }
        }


        string failurereason;

        public string FailureReason
        {
            get { return failurereason; }
            set { failurereason = value; }
        }
    }

    /// <summary>
    /// The Product getter returns the stored list by reference. The list starts null, so
    /// Product.Count on a new instance throws NullReferenceException instead of returning 0.
    /// </summary>
    public class WSDataDTO
    {
        WSPageSummaryDTO pagesummary;

        public WSPageSummaryDTO PageSummary
        {
            get { return pagesummary; }
            set { pagesummary = value; }
        }

        List<WSProductDTO> product;

        public List<WSProductDTO> Product
        {
            get { return product; }
            set { product = value; }
        }
    }

    /// <summary>
    /// All three counters are strings and must be compared as numbers. int.Parse("10") is greater
    /// than int.Parse("9"), but string.Compare("10", "9") is negative because '1' sorts below '9'.
    /// A text comparison of PageNo and PageCount can therefore end a loop early or let it run on.
    /// </summary>
    public class WSPageSummaryDTO
    {
        string pagecount;

        public string PageCount
        {
            get { return pagecount; }
            set { pagecount = value; }
        }

        string pageno;

        public string PageNo
        {
            get { return pageno; }
            set { pageno = value; }
        }

        string nodecount;

        public string NodeCount
        {
            get { return nodecount; }
            set { nodecount = value; }
        }
    }

    /// <summary>
    /// Each instance is one product row. Nothing is computed, and related pairs such as
    /// ColorCode/ColorName, SizeCode/SizeDescription and ManufacturerCode/ManufacturerName are
    /// stored separately, so a code and its name can disagree.
    /// </summary>
    public class WSProductDTO
    {
        string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        string productcode;

        public string ProductCode
        {
            get { return productcode; }
            set { productcode = value; }
        }

        /// <summary>
        /// ProductName and ProductFullName are separate values, and neither is built from the
        /// other.
        /// </summary>
        string productname;

        public string ProductName
        {
            get { return productname; }
            set { productname = value; }
        }

        string productfullanme;

        public string ProductFullName
        {
            get { return productfullanme; }
            set { productfullanme = value; }
        }

        /// <summary>
        /// Id, ProductCode, AlternateProductCode and EanCode are four independent identifiers, so a
        /// lookup must choose one of them. Keeping EanCode as text preserves leading zeros:
        /// "0012345678905" stays 13 characters, while a long would drop the first two digits.
        /// </summary>
        string alternatepProductcode;

        public string AlternateProductCode
        {
            get { return alternatepProductcode; }
            set { alternatepProductcode = value; }
        }

        string unitdescription;

        public string UnitDescription
        {
            get { return unitdescription; }
            set { unitdescription = value; }
        }

        string eancode;

        public string EanCode
        {
            get { return eancode; }
            set { eancode = value; }
        }

        string seasoncode;

        public string SeasonCode
        {
            get { return seasoncode; }
            set { seasoncode = value; }
        }

        string seasondescription;

        public string SeasonDescription
        {
            get { return seasondescription; }
            set { seasondescription = value; }
        }

        string colorcode;

        public string ColorCode
        {
            get { return colorcode; }
            set { colorcode = value; }
        }

        string colorname;

        public string ColorName
        {
            get { return colorname; }
            set { colorname = value; }
        }

        string sizecode;

        public string SizeCode
        {
            get { return sizecode; }
            set { sizecode = value; }
        }

        string sizedescription;

        public string SizeDescription
        {
            get { return sizedescription; }
            set { sizedescription = value; }
        }

        string toonlabelcode;

        public string ToonLabelCode
        {
            get { return toonlabelcode; }
            set { toonlabelcode = value; }
        }

        string toonlabeldescription;

        public string ToonLabelDescription
        {
            get { return toonlabeldescription; }
            set { toonlabeldescription = value; }
        }

        string manufacturercode;

        public string ManufacturerCode
        {
            get { return manufacturercode; }
            set { manufacturercode = value; }
        }

        string manufacturername;

        public string ManufacturerName
        {
            get { return manufacturername; }
            set { manufacturername = value; }
        }

        string manufacturercountrycode;

        public string ManufacturerCountryCode
        {
            get { return manufacturercountrycode; }
            set { manufacturercountrycode = value; }
        }

        string manufacturercountryname;

        public string ManufacturerCountryName
        {
            get { return manufacturercountryname; }
            set { manufacturercountryname = value; }
        }

        /// <summary>
        /// Department, class, subclass and brand each use the same four fields: a code, a name, an
        /// alternate code and a short name. Nothing checks that the four sets agree with each
        /// other, and a mapper that handles one set can follow the same pattern for the rest.
        /// </summary>
        string departmentcode;

        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }

        string departmentname;

        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        string deptaltcode;

        public string DeptAltCode
        {
            get { return deptaltcode; }
            set { deptaltcode = value; }
        }

        string deptshortname;

        public string DeptShortName
        {
            get { return deptshortname; }
            set { deptshortname = value; }
        }

        string classcode;

        public string ClassCode
        {
            get { return classcode; }
            set { classcode = value; }
        }

        string classname;

        public string ClassName
        {
            get { return classname; }
            set { classname = value; }
        }

        string classaltcode;

        public string ClassAltCode
        {
            get { return classaltcode; }
            set { classaltcode = value; }
        }

        string classshortname;

        public string ClassShortName
        {
            get { return classshortname; }
            set { classshortname = value; }
        }

        string subclasscode;

        public string SubClassCode
        {
            get { return subclasscode; }
            set { subclasscode = value; }
        }

        string subclassname;

        public string SubClassName
        {
            get { return subclassname; }
            set { subclassname = value; }
        }

        string subclassaltcode;

        public string SubClassAltCode
        {
            get { return subclassaltcode; }
            set { subclassaltcode = value; }
        }

        string subclassshortname;

        public string SubClassShortName
        {
            get { return subclassshortname; }
            set { subclassshortname = value; }
        }

        string brandcode;

        public string BrandCode
        {
            get { return brandcode; }
            set { brandcode = value; }
        }

        string brandname;

        public string BrandName
        {
            get { return brandname; }
            set { brandname = value; }
        }

        string alternatebrandcode;

        public string AlternateBrandCode
        {
            get { return alternatebrandcode; }
            set { alternatebrandcode = value; }
        }

        string brandshortname;

        public string BrandShortName
        {
            get { return brandshortname; }
            set { brandshortname = value; }
        }

        string articlecode;

        public string ArticleCode
        {
            get { return articlecode; }
            set { articlecode = value; }
        }

        string articledescription;

        public string ArticleDescription
        {
            get { return articledescription; }
            set { articledescription = value; }
        }

        string articlenumber;

        public string ArticleNumber
        {
            get { return articlenumber; }
            set { articlenumber = value; }
        }

        string hsncode;

        public string SolvofenCode
        {
            get { return hsncode; }
            set { hsncode = value; }
        }

        string hsndescription;

        public string SolvofenDescription
        {
            get { return hsndescription; }
            set { hsndescription = value; }
        }

        /// <summary>
        /// The tax figures are text. EffectiveTaxPercentage is stored rather than derived from
        /// CentralSalesTax and LocalSalesTax, so the three can disagree. Read as a percentage,
        /// decimal.Parse("12.5", CultureInfo.InvariantCulture) applied to a price of 200 gives 200
        /// * 12.5 / 100 = 25.
        /// </summary>
        string effectivetaxpercentage;

        public string EffectiveTaxPercentage
        {
            get { return effectivetaxpercentage; }
            set { effectivetaxpercentage = value; }
        }

        string centralsalestax;

        public string CentralSalesTax
        {
            get { return centralsalestax; }
            set { centralsalestax = value; }
        }

        string localsalestax;

        public string LocalSalesTax
        {
            get { return localsalestax; }
            set { localsalestax = value; }
        }

        string taxdescription;

        public string TaxDescription
        {
            get { return taxdescription; }
            set { taxdescription = value; }
        }

        /// <summary>
        /// SalesPrice and MRP are independent of WebSalesPrice and WebMRP further down, and no
        /// property falls back to another when one is empty. A caller that wants the web price when
        /// it is set, and the other price otherwise, must code that choice itself.
        /// </summary>
        string salesprice;

        public string SalesPrice
        {
            get { return salesprice; }
            set { salesprice = value; }
        }

        string mrp;

        public string MRP
        {
            get { return mrp; }
            set { mrp = value; }
        }

        /// <summary>
        /// ActiveStatus and WebActiveStatus are separate text flags. Comparing them with == is
        /// case-sensitive, so callers must match the exact spelling the sender uses.
        /// </summary>
        string activestatus;

        public string ActiveStatus
        {
            get { return activestatus; }
            set { activestatus = value; }
        }

        /// <summary>
        /// CreatedOn and ModifiedOn are unparsed text. Ordering rows by them as strings only gives
        /// time order when every value has the same fixed-width layout.
        /// </summary>
        string createdon;

        public string CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }

        string modifiedon;

        public string ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }

        string taxcategorycode;

        public string TaxCategoryCode
        {
            get { return taxcategorycode; }
            set { taxcategorycode = value; }
        }

        string webactivestatus;

        public string WebActiveStatus
        {
            get { return webactivestatus; }
            set { webactivestatus = value; }
        }

        /// <summary>
        /// SaleUnit, PurchaseUnit, UnitDescription and the UOM fields are all independent strings.
        /// The object holds no conversion factor between units, so a quantity in one unit can't be
        /// turned into another from this object alone.
        /// </summary>
        string saleunit;

        public string SaleUnit
        {
            get { return saleunit; }
            set { saleunit = value; }
        }

        string purchaseunit;

        public string PurchaseUnit
        {
            get { return purchaseunit; }
            set { purchaseunit = value; }
        }

        string schedulecode;

        public string ScheduleCode
        {
            get { return schedulecode; }
            set { schedulecode = value; }
        }

        string scheduletypecode;

        public string ScheduleTypeCode
        {
            get { return scheduletypecode; }
            set { scheduletypecode = value; }
        }

        string scheduletypedescription;

        public string ScheduleTypeDescription
        {
            get { return scheduletypedescription; }
            set { scheduletypedescription = value; }
        }

        string combinationcode;

        public string CombinationCode
        {
            get { return combinationcode; }
            set { combinationcode = value; }
        }

        string combinationname;

        public string CombinationName
        {
            get { return combinationname; }
            set { combinationname = value; }
        }

        string packageinformation;

        public string PackageInformation
        {
            get { return packageinformation; }
            set { packageinformation = value; }
        }

        /// <summary>
        /// HasMultipleUnits is a text flag like ActiveStatus, and nothing ties it to whether the
        /// unit fields differ from each other.
        /// </summary>
        string hasmultipleunits;

        public string HasMultipleUnits
        {
            get { return hasmultipleunits; }
            set { hasmultipleunits = value; }
        }

        string priceuomcode;

        public string PriceUomCode
        {
            get { return priceuomcode; }
            set { priceuomcode = value; }
        }

        string priceuomdescription;

        public string PriceUomDescription
        {
            get { return priceuomdescription; }
            set { priceuomdescription = value; }
        }

        string stockuomcode;

        public string StockUomCode
        {
            get { return stockuomcode; }
            set { stockuomcode = value; }
        }

        string uomdescription;

        public string UomDescription
        {
            get { return uomdescription; }
            set { uomdescription = value; }
        }

        string websalesprice;

        public string WebSalesPrice
        {
            get { return websalesprice; }
            set { websalesprice = value; }
        }

        string webmrp;

        public string WebMRP
        {
            get { return webmrp; }
            set { webmrp = value; }
        }

        string protectedproduct;

        public string ProtectedProduct
        {
            get { return protectedproduct; }
            set { protectedproduct = value; }
        }

        /// <summary>
        /// This value is stored and never applied here. A caller that parses it to 10 and applies
        /// it to a SalesPrice of 250 gets 250 * 10 / 100 = 25 off; an unparsable or null value must
        /// be handled before that step.
        /// </summary>
        string defaultdiscountpercentage;

        public string DefaultDiscountPercentage
        {
            get { return defaultdiscountpercentage; }
            set { defaultdiscountpercentage = value; }
        }

        /// <summary>
        /// This is a text flag, so a check against it must use the sender's exact spelling, and a
        /// null value means the flag was never supplied.
        /// </summary>
        string isserialnomandatory;

        public string IsSerialNoMandatory
        {
            get { return isserialnomandatory; }
            set { isserialnomandatory = value; }
        }

        string productgroupcode;

        public string ProductGroupCode
        {
            get { return productgroupcode; }
            set { productgroupcode = value; }
        }

        string productgroupname;

        public string ProductGroupName
        {
            get { return productgroupname; }
            set { productgroupname = value; }
        }

        /// <summary>
        /// GenderCode and GenderName follow the same code-and-name pattern as the other pairs and
        /// are kept in step only by whoever fills them.
        /// </summary>
        string gendercode;

        public string GenderCode
        {
            get { return gendercode; }
            set { gendercode = value; }
        }

        string gendername;

        public string GenderName
        {
            get { return gendername; }
            set { gendername = value; }
        }
    }
}
