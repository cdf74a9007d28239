/*
 * Pulls products, customers and sales from a remote service over HTTP and writes them into local
 * master and transaction tables. Each run method first calls GetWonderSoftToken, then passes the
 * token to a matching pull method that posts to the service's ProcessData address, then hands each
 * returned record to a save method. Products become items, with category, subcategory, brand, tax
 * table, group and model created when missing; customers become parties. Sales take another path:
 * the reply is serialized back to JSON, and GenerateMM loads it into temporary tables, runs stored
 * procedures, writes a CSV and feeds it to the MM head CSV import. The class holds no fields, and
 * most methods build their own data-access session, roll it back on failure and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evrenia.AccountsBLL.Party;
using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.Item;
using Evrenia.MMBLL.ItemBrand;
using Evrenia.MMBLL.ItemCategory;
using Evrenia.MMBLL.ItemGroup;
using Evrenia.MMBLL.ItemSubCategory;
using Evrenia.MMBLL.MMHeadImport;
using Evrenia.MMBLL.Model;
using Evrenia.MMBLL.TaxTable;
using TalraVia.DTO.Item;
using TalraVia.DTO.ItemBrand;
using TalraVia.DTO.ItemCategory;
using TalraVia.DTO.ItemGroup;
using TalraVia.DTO.ItemSubCategory;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Model;
using TalraVia.DTO.TaxTable;
using TalraVia.DTO.WonderSoft;


namespace Evrenia.MMBLL.WonderSoft
{
    /// <summary>
    /// Has no fields, so each call works only from its arguments, the common configuration and the
    /// database.
    /// </summary>
    public class WonderSoftBLL : IWonderSoftBLL
    {
        /// <summary>
        /// Returns the access token from the Token endpoint, or an empty string when the reply body
        /// does not contain the text SUCCESS. The run methods treat that empty string as failure
        /// and throw. An HTTP error status comes back as a plain Exception whose message is the
        /// service's error body.
        /// </summary>
        public string GetWonderSoftToken(LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();
            // No query runs through this session here; its one use is the Rollback in the catch
            // block.
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;

            string readToken = "";
            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The base address comes from the common configuration key WonderSoftServiceUrl.
                // The token call appends /Token, while every data pull posts to /ProcessData on
                // the same base.
                string link = AutoMapper.ReadValueFromCommonConfig("WonderSoftServiceUrl") + "/Token";
                // ServicePointManager.SecurityProtocol is process-wide, so this assignment also
                // sets the allowed protocols, TLS 1.2 or 1.1, for every HttpWebRequest made
                // afterwards in the same process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(link);
                request.Method = "POST";

                request.Accept = "*/*";

                // Headers
                request.Headers.Add("Username", "ws_api_user");
                // Credentials travel as custom headers. SERVICE_METHODNAME names the operation,
                // GetToken here, and the body stays empty.
                request.Headers.Add("Password", "YOUR_WS_PASSWORD");
                request.Headers.Add("SERVICE_METHODNAME", "GetToken");



                request.ContentType = "application/json";

                // Timeout is in milliseconds, so 600000 gives the request up to ten minutes.
                request.Timeout = 600000;

                // The body is the empty string, so both byte arrays have length zero and
                // ContentLength is sent as 0. Writing the zero-length array and closing the stream
                // completes the request before GetResponse is called.
                string body = "";
                byte[] requestBody = Encoding.UTF8.GetBytes(body);
                byte[] postBytes = Encoding.UTF8.GetBytes(body);

                request.ContentLength = postBytes.Length;
                System.IO.Stream requestStream = request.GetRequestStream();
                requestStream.Write(requestBody, 0, requestBody.Length);
                requestStream.Close();

                string responseBody = "";
                try
                {
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                    string output = response.StatusDescription;

                    System.IO.Stream responseStream = response.GetResponseStream();
                    // The reply is decoded as code page 1252 (Windows-1252) unless a byte-order
                    // mark says otherwise, because the third StreamReader argument turns on BOM
                    // detection.
                    Encoding encode = System.Text.Encoding.GetEncoding(1252);
                    System.IO.StreamReader readStream = new System.IO.StreamReader(responseStream, encode, true);
                    responseBody = readStream.ReadToEnd();

                    WSTokenDTO token = new WSTokenDTO();

                    // Success is judged by a plain substring test on the raw text, so any reply
                    // that contains SUCCESS anywhere is deserialized. Any other reply leaves
                    // readToken as the empty string it started as.
                    if (responseBody.Contains("SUCCESS"))
                    {
                        token = AutoMapper.JsonDeserializerString<WSTokenDTO>(responseBody);
                        // The token is taken from Response.Access_Token of the deserialized DTO.
                        readToken = token.Response.Access_Token;

                    }
                }
                catch (System.Net.WebException ex)
                {
                    // HttpWebRequest throws WebException for error status codes. The error body is
                    // read and rethrown as a plain Exception, so the caller sees the service's own
                    // message; the outer catch then rolls back and rethrows it.
                    responseBody = new System.IO.StreamReader(ex.Response.GetResponseStream()).ReadToEnd();

                    throw new Exception(responseBody);
                }

                return readToken;

            }
            catch (Exception Ex)
            {
                // Every failure reaches here, including the rethrown service error. The session is
                // rolled back if it was created, and the same exception object then propagates to
                // the caller.
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // Clearing the locals runs on both the success and the failure path and has no
                // effect on the returned token.
                AutoNhibernate = null;
                AutoMapper = null;
            }
        }
        /// <summary>
        /// Pulls the product list with the given token. Each filter is sent as its own header only
        /// when it is not the empty string, so passing "" for StoreCode, FromDate and ToDate, as
        /// WonderSoftProductToGB does, sends the request without any store or date filter.
        /// </summary>
        public WSProductResponseDTO GetWonderSoftProduct(string Token, string StoreCode, string FromDate, string ToDate, LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;


            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Product, customer and sales pulls share this /ProcessData address and differ
                // only in SERVICE_METHODNAME.
                string link = AutoMapper.ReadValueFromCommonConfig("WonderSoftServiceUrl") + "/ProcessData";
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(link);
                request.Method = "POST";

                request.Accept = "*/*";

                // Headers

                request.Headers.Add("Password", "YOUR_WS_PASSWORD");
                request.Headers.Add("SERVICE_METHODNAME", "PullProducts");
                // The token from GetWonderSoftToken is placed in the AUTHORIZATION header exactly
                // as returned, with no scheme prefix.
                request.Headers.Add("AUTHORIZATION", Token);
                // An empty string means no filter, and the header is left out rather than sent
                // blank.
                if (StoreCode != "")
                {
                    request.Headers.Add("HEADER_STORECODE", StoreCode);
                }
                if (FromDate != "")
                {
                    request.Headers.Add("HEADER_FROMDATE", FromDate);
                }
                if (ToDate != "")
                {
                    request.Headers.Add("HEADER_TODATE", ToDate);
                }


                request.ContentType = "application/json";

                request.Timeout = 600000;

                string body = "";
                byte[] requestBody = Encoding.UTF8.GetBytes(body);
                byte[] postBytes = Encoding.UTF8.GetBytes(body);

                request.ContentLength = postBytes.Length;
                System.IO.Stream requestStream = request.GetRequestStream();
                requestStream.Write(requestBody, 0, requestBody.Length);
                requestStream.Close();

                string responseBody = "";
                // Response starts as a new DTO and is replaced only when the reply contains
                // SUCCESS, so callers get a non-null outer object even when nothing was
                // deserialized.
                WSProductResponseDTO Response = new WSProductResponseDTO();
                try
                {
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                    string output = response.StatusDescription;

                    System.IO.Stream responseStream = response.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding(1252);
                    System.IO.StreamReader readStream = new System.IO.StreamReader(responseStream, encode, true);
                    responseBody = readStream.ReadToEnd();


                    if (responseBody.Contains("SUCCESS"))
                    {
                        // JsonDeserializerString maps the raw reply onto WSProductResponseDTO.
                        // WonderSoftProductToGB reads Response.Result, Response.FailureReason and
                        // Response.Data.Product from it.
                        Response = AutoMapper.JsonDeserializerString<WSProductResponseDTO>(responseBody);
                    }

                }
                catch (System.Net.WebException ex)
                {
                    // Same handling as in the token call: the error body becomes the message of a
                    // plain Exception.
                    responseBody = new System.IO.StreamReader(ex.Response.GetResponseStream()).ReadToEnd();

                    throw new Exception(responseBody);
                }

                return Response;

            }
            catch (Exception Ex)
            {
                // Rolls back this method's session and rethrows, so WonderSoftProductToGB's own
                // catch runs next.
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
            finally
            {
                AutoNhibernate = null;
                AutoMapper = null;
            }
        }
        /// <summary>
        /// Creates one local item from a product record when no item with code AlternateProductCode
        /// exists yet; an existing item is left untouched. Before building the item it finds or
        /// creates, in order, the category, subcategory, brand, tax table, item group and model,
        /// each matched by a code taken from the product. It returns the same text whether or not
        /// anything was saved, and it never commits; WonderSoftProductToGB commits after each call.
        /// </summary>
        public string SaveWSProductToItem(WSProductDTO WSProductDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();

            string fullSQL = "";

            // Each of these ids starts at -1 and is overwritten by its lookup-or-create step
            // below, before the item DTO is filled.
            int CategoryId = -1;
            int SubCategoryId = -1;
            int ItemBrandId = -1;
            int TaxTableId = -1;
            int ItemGroupId = -1;
            // This one fixed unit id goes into both PurchaseUOMId and StockUOMId. No unit lookup
            // is made for the product.
            int UOMId = -1900000000;
            int ModelId = -1;
            // Convert.ToDateTime turns this into ItemItemRevisedTo, so the revision window runs
            // from the moment of import to 31 Dec 9999.
            string ItemIntroducedDatefrom = "31-Dec-9999";
            int ifvalue = -1;


            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ItemDTO ListDTO = new ItemDTO();

                // Every lookup in this method follows the same pattern. A quoted named placeholder
                // is paired with a names array and an equal-length values array, both passed to
                // ChangedByNamedParam. ExceuteSelectQuery then maps the aliased column onto a
                // small check DTO.
                fullSQL = @"SELECT ITEMID as ItemId
               From 
             MITEM where 1=1 
              and ITEMCODE =':itemcode' 
";

                string[] sqlParam = new string[] { "itemcode"
                    };
                object[] sqlParamValue = new object[] { WSProductDTO.AlternateProductCode
                    };
                fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParam, sqlParamValue);


                // The result list is empty when no item carries the code.
                IList<WSProductCheckDTO> checkExists = AutoNhibernate.ExceuteSelectQuery<WSProductCheckDTO>(fullSQL, LoginDTO);

                // Creation happens only when the list is empty. If one or more items already carry
                // the code, the method goes straight to the success return.
                if (checkExists.Count == 0)
                {
                    // Check if ItemCategory Exists In GB

                    if (WSProductDTO.ClassAltCode != null)
                    {
                        fullSQL = @"SELECT ITEMCATEGORYID as ItemCategoryId
               From 
             MITEMCATEGORY where 1=1 
              and ITEMCATEGORYCODE =':itemcategorycode' 
";

                        string[] sqlParamCategory = new string[] { "itemcategorycode"
                    };
                        object[] sqlParamValueCategory = new object[] { WSProductDTO.ClassAltCode
                    };
                        fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamCategory, sqlParamValueCategory);

                        // Category lookup by the alternate code.
                        IList<WSProductCategoryCheckDTO> checkCategoryExists = AutoNhibernate.ExceuteSelectQuery<WSProductCategoryCheckDTO>(fullSQL, LoginDTO);
                        // When no row matches, a new category is saved with code ClassAltCode and
                        // with ClassName as both its name and its remarks, and the id returned by
                        // SaveItemCategory is used.
                        if (checkCategoryExists.Count == 0)
                        {
                            IItemCategoryBLL saveItemCategory = new ItemCategoryBLL();
                            ItemCategoryDTO SaveDTO = new ItemCategoryDTO();

                            SaveDTO.ItemCategoryId = 0;
                            SaveDTO.ItemCategoryCode = WSProductDTO.ClassAltCode;
                            SaveDTO.ItemCategoryName = WSProductDTO.ClassName;
                            SaveDTO.ItemCategoryIsSelected = 1;
                            SaveDTO.ItemCategoryRemarks = WSProductDTO.ClassName;
                            SaveDTO.ItemCategoryIsAsset = 0;
                            SaveDTO.ItemCategoryIsItem = 0;
                            CategoryId = saveItemCategory.SaveItemCategory(SaveDTO, LoginDTO);

                        }
                        else
                        {
                            // When several categories share the code, the first returned row wins.
                            CategoryId = checkCategoryExists[0].ItemCategoryId;
                        }
                    }
                    else
                    {
                        fullSQL = @"SELECT ITEMCATEGORYID as ItemCategoryId
               From 
             MITEMCATEGORY where 1=1 
              and ITEMCATEGORYCODE =':itemcategorycode' 
";
                        // Same lookup as above, keyed on ClassCode and written with inline arrays.
                        fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, new string[] { "itemcategorycode" }, new object[] { WSProductDTO.ClassCode });
                        IList<WSProductCategoryCheckDTO> checkCategoryExists = AutoNhibernate.ExceuteSelectQuery<WSProductCategoryCheckDTO>(fullSQL, LoginDTO);
                        IItemCategoryBLL saveItemCategory = new ItemCategoryBLL();
                        ItemCategoryDTO SaveDTO = new ItemCategoryDTO();

                        SaveDTO.ItemCategoryId = 0;
                        SaveDTO.ItemCategoryCode = WSProductDTO.ClassCode;
                        SaveDTO.ItemCategoryName = WSProductDTO.ClassName;
                        SaveDTO.ItemCategoryIsSelected = 1;
                        SaveDTO.ItemCategoryRemarks = WSProductDTO.ClassName;
                        SaveDTO.ItemCategoryIsAsset = 0;
                        SaveDTO.ItemCategoryIsItem = 0;
                        // The ternary calls SaveItemCategory only when the lookup returned no
                        // rows. Otherwise the existing category's id is used and the DTO filled
                        // above is not saved.
                        CategoryId = checkCategoryExists.Count > 0 ? checkCategoryExists[0].ItemCategoryId : saveItemCategory.SaveItemCategory(SaveDTO, LoginDTO);
                    }


                    // Check if ItemSubCategory Exists In GB

                    fullSQL = @"SELECT ITEMSUBCATEGORYID as ItemSubCategoryId
               From 
             MITEMSUBCATEGORY where 1=1 
              and ITEMSUBCATEGORYCODE =':itemsubcategorycode' 
";

                    string[] sqlParamSubCategory = new string[] { "itemsubcategorycode"
                    };
                    object[] sqlParamValueSubCategory = new object[] { WSProductDTO.SubClassAltCode
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamSubCategory, sqlParamValueSubCategory);

                    // Subcategories are matched on SubClassAltCode alone, not on the pair of
                    // subcategory and category. An existing subcategory keeps whatever category it
                    // already has; only a new one is linked to the CategoryId resolved above.
                    IList<WSProductSubCategoryCheckDTO> checkSubCategoryExists = AutoNhibernate.ExceuteSelectQuery<WSProductSubCategoryCheckDTO>(fullSQL, LoginDTO);
                    if (checkSubCategoryExists.Count == 0)
                    {
                        IItemSubCategoryBLL saveItemSubCategory = new ItemSubCategoryBLL();
                        ItemSubCategoryDTO SaveDTO = new ItemSubCategoryDTO();

                        SaveDTO.ItemSubCategoryId = 0;
                        SaveDTO.ItemSubCategoryCode = WSProductDTO.SubClassAltCode;
                        SaveDTO.ItemSubCategoryName = WSProductDTO.SubClassName;
                        // The category step must run first, because a new subcategory stores
                        // CategoryId, which would still be -1 if the steps were reordered.
                        SaveDTO.ItemSubCategoryItemCategoryId = CategoryId;
                        SaveDTO.ItemSubCategoryIsSelected = 1;
                        SaveDTO.ItemSubCategoryRemarks = WSProductDTO.SubClassName;
                        SaveDTO.ItemSubCategoryIsAsset = 0;
                        SaveDTO.ItemSubCategoryIsItem = 0;
                        // The id returned by SaveItemSubCategory becomes the item's SubCategoryId.
                        SubCategoryId = saveItemSubCategory.SaveItemSubCategory(SaveDTO, LoginDTO);
                    }
                    else
                    {
                        SubCategoryId = checkSubCategoryExists[0].ItemSubCategoryId;
                    }

                    // Check if ItemBrand Exists In GB

                    fullSQL = @"SELECT ITEMBRANDID as ItemBrandId
               From 
             MITEMBRAND where 1=1 
              and ITEMBRANDCODE =':itembrandcode' 
";

                    string[] sqlParamBrand = new string[] { "itembrandcode"
                    };
                    object[] sqlParamValueBrand = new object[] { WSProductDTO.AlternateBrandCode
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamBrand, sqlParamValueBrand);

                    // Brands are matched on AlternateBrandCode. A new brand uses BrandName as both
                    // its name and its remarks.
                    IList<WSProductBrandCheckDTO> checkBrandExists = AutoNhibernate.ExceuteSelectQuery<WSProductBrandCheckDTO>(fullSQL, LoginDTO);
                    if (checkBrandExists.Count == 0)
                    {
                        ItemBrandBLL saveItemBrand = new ItemBrandBLL();
                        ItemBrandDTO SaveDTO = new ItemBrandDTO();

                        SaveDTO.ItemBrandId = 0;
                        SaveDTO.ItemBrandCode = WSProductDTO.AlternateBrandCode;
                        SaveDTO.ItemBrandName = WSProductDTO.BrandName;
                        SaveDTO.ItemBrandIsSelected = 1;
                        SaveDTO.ItemBrandRemarks = WSProductDTO.BrandName;
                        SaveDTO.ItemBrandIsAsset = 0;
                        SaveDTO.ItemBrandIsItem = 0;
                        // The returned brand id is later used both for the item and for any new
                        // model.
                        ItemBrandId = saveItemBrand.SaveItemBrand(SaveDTO, LoginDTO);
                    }
                    else
                    {
                        ItemBrandId = checkBrandExists[0].ItemBrandId;
                    }
                    // Check if Tax Id INeed To Create Dummy Tax 

                    fullSQL = @"SELECT TAXTABLEID as TaxTableId
               From 
             MTAXTABLE where 1=1 
              and TAXTABLECODE =':taxtablecode' 
";

                    string[] sqlParamTax = new string[] { "taxtablecode"
                    };
                    object[] sqlParamValueTax = new object[] { WSProductDTO.TaxDescription
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamTax, sqlParamValueTax);

                    // The tax table is matched on TaxDescription, and a missing one is created
                    // with that same text as both its code and its name. Two products with the
                    // same description therefore share one tax table. Only the code and the name
                    // are set on a new table.
                    IList<WSProductTaxTableCheckDTO> checkTaxTableExists = AutoNhibernate.ExceuteSelectQuery<WSProductTaxTableCheckDTO>(fullSQL, LoginDTO);
                    if (checkTaxTableExists.Count == 0)
                    {
                        ITaxTableBLL saveItemTaxTable = new TaxTableBLL();
                        TaxTableDTO SaveDTO = new TaxTableDTO();

                        SaveDTO.TaxTableId = 0;
                        SaveDTO.TaxTableCode = WSProductDTO.TaxDescription;
                        SaveDTO.TaxTableName = WSProductDTO.TaxDescription;
                        TaxTableId = saveItemTaxTable.Save(SaveDTO, LoginDTO);

                    }
                    else
                    {
                        TaxTableId = checkTaxTableExists[0].TaxTableId;
                    }

                    //Check If ItemGroup Need To Create Dummy

                    fullSQL = @"SELECT ITEMGROUPID as ItemGroupId
               From 
             MITEMGROUP where 1=1 
              and ITEMGROUPCODE =':groupcode' 
";

                    string[] sqlParamGroup = new string[] { "groupcode"
                    };
                    object[] sqlParamValueGroup = new object[] { WSProductDTO.DeptAltCode
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamGroup, sqlParamValueGroup);

                    // Item groups are matched on DeptAltCode. A new group is created at the top
                    // level, with ParentId -1 and level 0, and is named after DepartmentName.
                    IList<WSProductGroupCheckDTO> checkGroupExists = AutoNhibernate.ExceuteSelectQuery<WSProductGroupCheckDTO>(fullSQL, LoginDTO);
                    if (checkGroupExists.Count == 0)
                    {
                        IItemGroupBLL saveItemGroup = new ItemGroupBLL();
                        ItemGroupDTO SaveDTO = new ItemGroupDTO();

                        SaveDTO.ItemGroupId = 0;
                        SaveDTO.ItemGroupCode = WSProductDTO.DeptAltCode;
                        SaveDTO.ItemGroupName = WSProductDTO.DepartmentName;
                        SaveDTO.ItemGroupIsSelected = 0;
                        SaveDTO.ItemGroupRemarks = WSProductDTO.DepartmentName;
                        SaveDTO.ItemGroupLevels = 0;
                        SaveDTO.ParentId = -1;
                        // The returned group id becomes the item's ItemGroupId.
                        ItemGroupId = saveItemGroup.SaveItemGroup(SaveDTO, LoginDTO);
                    }
                    else
                    {
                        ItemGroupId = checkGroupExists[0].ItemGroupId;
                    }

                    //Check If Model(Size) Need To Create Dummy

                    fullSQL = @"SELECT MODELID as ModelId
               From 
             MMODEL where 1=1 
              and MODELCODE =':modelcode' 
";

                    string[] sqlParamModel = new string[] { "modelcode"
                    };
                    object[] sqlParamValueModel = new object[] { WSProductDTO.SizeCode
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamModel, sqlParamValueModel);

                    // Models are keyed on SizeCode. A new model records the category and brand ids
                    // resolved above, so those two steps must come before this one. An existing
                    // model is reused even if it was created under another category or brand.
                    IList<WSProductModelCheckDTO> checkModelExists = AutoNhibernate.ExceuteSelectQuery<WSProductModelCheckDTO>(fullSQL, LoginDTO);
                    if (checkModelExists.Count == 0)
                    {
                        IModelBLL saveItemModel = new ModelBLL();
                        ModelDTO SaveDTO = new ModelDTO();

                        SaveDTO.ModelId = 0;
                        SaveDTO.ModelCode = WSProductDTO.SizeCode;
                        SaveDTO.ModelName = WSProductDTO.SizeDescription;
                        SaveDTO.ModelShortName = WSProductDTO.SizeCode;
                        SaveDTO.ItemCategoryId = CategoryId;
                        SaveDTO.ItemBrandId = ItemBrandId;
                        SaveDTO.ModelIsSelected = 0;
                        SaveDTO.ModelIsAsset = 0;
                        SaveDTO.ModelIsItem = 0;

                        // The size description becomes the model name, and the size code serves as
                        // both its code and its short name.
                        ModelId = saveItemModel.SaveItemModel(SaveDTO, LoginDTO);
                    }
                    else
                    {
                        ModelId = checkModelExists[0].ModelId;
                    }



                    //Item Save 

                    IItemBLL SaveItem = new ItemBLL();
                    
                    ListDTO.ItemId = 0;
                    // AlternateProductCode becomes both ItemCode and ItemShortName. It is the same
                    // value the existence check at the top searched for, so a later run with the
                    // same product finds this item and skips it.
                    ListDTO.ItemCode = WSProductDTO.AlternateProductCode;
                    ListDTO.ItemName = WSProductDTO.ProductName;
                    ListDTO.ItemDescription = WSProductDTO.ProductFullName;
                    ListDTO.ItemShortName = WSProductDTO.AlternateProductCode;
                    // The fixed ids and flags from here on are the same for every imported
                    // product. Only the code, the names, the six resolved ids, MRP and the sales
                    // price come from the product.
                    ListDTO.CodeCategoryId = -1499999999;
                    ListDTO.CategoryId = CategoryId;
                    ListDTO.SubCategoryId = SubCategoryId;
                    ListDTO.ItemBrandId = ItemBrandId;
                    ListDTO.TaxTableId = TaxTableId;
                    ListDTO.ItemGroupId = ItemGroupId;
                    ListDTO.ModelId = ModelId;
                    ListDTO.MaterialGroupId = -1;
                    ListDTO.ProcessGroupId = -1;
                    ListDTO.MaterialAccountId = -1500000000;
                    ListDTO.ItemIsSaleableItem = 0;
                    ListDTO.ItemIsActivity = 1;
                    // ItemIntroducedDate and ItemItemRevisedFrom both take the server's local time
                    // at the moment of import.
                    ListDTO.ItemIntroducedDate = System.DateTime.Now;
                    ListDTO.ItemItemorTemplate = 0;
                    ListDTO.ItemDrawingNumber = "";
                    ListDTO.ItemCatalogueNumber = "";
                    ListDTO.ParameterSetId = -1;
                    ListDTO.ItemIsItemRevised = 1;
                    ListDTO.ItemItemRevisedFrom = System.DateTime.Now;
                    ListDTO.ItemItemRevisedTo = Convert.ToDateTime(ItemIntroducedDatefrom);
                    ListDTO.ItemIsTransactable = 0;
                    ListDTO.ItemIsPurchasable = 0;
                    ListDTO.ItemIsInternalOrder = 0;
                    ListDTO.ItemIsBuyBack = 1;
                    ListDTO.ItemIsVariablesizeItem = 0;
                    ListDTO.ItemIsSpare = 1;
                    ListDTO.ItemIsBuyWithoutOrder = 0;
                    ListDTO.ItemBOMType = 0;
                    ListDTO.ItemIsStockPosting = 0;
                    ListDTO.ItemIsBatchStock = 0;
                    ListDTO.ItemIsUniqueBatch = 0;
                    ListDTO.ItemStockValuationType = 0;
                    ListDTO.ItemTolleranceType = 0;
                    ListDTO.ItemTolleranceValue = 0;
                    ListDTO.ItemIsSKUTrackingapplicable = 0;
                    ListDTO.DefaultSKUId = -1;
                    ListDTO.ItemIsStyleApplicable = 0;
                    ListDTO.ItemIsColorApplicable = 1;
                    ListDTO.ItemIsSizeApplicable = 1;
                    ListDTO.ItemIsProcessApplicable = 0;
                    ListDTO.ItemIsMakeApplicable = 0;
                    ListDTO.ItemIsPricePointApplicable = 0;
                    ListDTO.ItemIsGradeApplicable = 0;
                    ListDTO.ItemIsSeasonApplicable = 0;
                    ListDTO.PurchaseUOMId = UOMId;
                    ListDTO.StockUOMId = UOMId;
                    ListDTO.ItemConversionFactor = 1;
                    ListDTO.UOMSetId = -1;
                    ListDTO.ItemIsPackingsDetailsRequired = 0;
                    ListDTO.PackSetId = -1;
                    ListDTO.DefaultPackId = -1500000000;
                    ListDTO.ItemCaseCount = 0;
                    ListDTO.ItemInspectionType = 1;
                    ListDTO.QualityParameterSetId = -1;
                    ListDTO.ItemIsExpirytrackingRequired = 1;
                    ListDTO.ItemLifeinDays = 0;
                    ListDTO.ItemRateType = 1;
                    ListDTO.ItemPriceForType = 0;
                    ListDTO.LinkItemId = -1;
                    ListDTO.ItemLinkVariation = 0;
                    ListDTO.ItemPricingReferenceNumber = "NONE";
                    ListDTO.ItemIsDiscountApplicable = 0;
                    ListDTO.ItemMaximumDiscountPercentage = 0;
                    ListDTO.ItemIsFreeApplicable = 1;
                    ListDTO.ItemMRPRate = Convert.ToDouble(WSProductDTO.MRP);
                    ListDTO.ItemIsServiceApplicable = 1;
                    ListDTO.ItemIsWarrantyApplicable = 1;
                    ListDTO.ItemWarrantyPeriod = 1;
                    ListDTO.ItemIsPostToCustomerProduct = 1;
                    ListDTO.ItemIsInstallationTrackingRequired = 1;
                    ListDTO.ItemIsDefectiveToBeReturned = 0;
                    ListDTO.ItemHeight = 0;
                    ListDTO.ItemWeight = 0;
                    ListDTO.ItemLength = 0;
                    ListDTO.ItemBreath = 0;
                    ListDTO.ItemThickness = 0;
                    ListDTO.ItemIsDutyApplicable = 1;
                    ListDTO.ItemIsCENVATApplicable = 1;
                    ListDTO.DutyTableId = -1;
                    ListDTO.TaxTableId = TaxTableId;
                    ListDTO.ItemIsTaxTypeChangeable = 0;
                    ListDTO.ItemVATClaimType = 0;
                    ListDTO.ItemMasterPlanMethod = 0;
                    ListDTO.ItemLeadTime = 0;
                    ListDTO.ItemReviewPeriod = 0;
                    ListDTO.ItemMinimumOrderQuantity = 0;
                    ListDTO.ItemMinLevel = 0;
                    ListDTO.ItemMaxLevel = 0;
                    ListDTO.ItemLotSize = 0;
                    ListDTO.RoutingId = -1;
                    ListDTO.ItemIsExciseApplicable = 0;
                    ListDTO.ItemPurchaseRateInclusive = 0;
                    ListDTO.ItemPurchaseCostNLC = 0;
                    // The sales price is converted the same way into ItemSalesRate.
                    ListDTO.ItemSalesRate = Convert.ToDouble(WSProductDTO.SalesPrice);
                    ListDTO.ItemSalesRateInclusive = 0;
                    ListDTO.PlannerId = -1;
                    ListDTO.ProcurmentInchargeId = -1;
                    ListDTO.ItemProductionNature = 0;
                    ListDTO.ItemIsManufacturable = 0;
                    ListDTO.ItemIsBulkIssueItem = 0;
                    ListDTO.ItemShrinkagePercentage = 0;
                    ListDTO.ItemComponentYield = 0;
                    ListDTO.ItemPreProcessingLeadTime = 0;
                    ListDTO.ItemProcessingLeadTime = 0;
                    ListDTO.ItemPostProcessingLeadTime = 0;
                    ListDTO.ItemLeadTimeLotSize = 0;
                    ListDTO.ItemFixedLeadTime = 0;
                    ListDTO.ItemVariableLeadTime = 0;
                    ListDTO.ItemVariableQuantity = 0;
                    ListDTO.ItemManufacturingLeadTime = 0;
                    ListDTO.ItemLeadTimeOffSet = 0;
                    ListDTO.ItemBOMYieldPercentage = 0;
                    ListDTO.ItemSafetyStockMethod = 0;
                    ListDTO.ItemSafetyDays = 0;
                    ListDTO.ItemMRPPlannedPercentage = 0;
                    ListDTO.ItemLotMethod = 0;
                    ListDTO.ItemInventoryMethod = 0;
                    ListDTO.ItemLowestLevelInBOM = 0;
                    ListDTO.ItemIsBinTrackingRequired = 0;
                    ListDTO.ItemDefaultCmsId = null;
                    ListDTO.VatCommodityId = -1;
                    ListDTO.RawMaterialItemId = -1;
                    ListDTO.RawMaterialSKUId = -1;
                    ListDTO.RawMaterialQuantity = 0;
                    ListDTO.NestingPlanId = -1;
                    ListDTO.PurchaseCurrencyId = -1;
                    ListDTO.LastPurchaseCurrencyId = -1;
                    ListDTO.ItemLastPurchaseRate = 0;
                    ListDTO.ItemTypeId = -1;
                    ListDTO.DutyFormTypeId = -1;
                    ListDTO.PlanningGroupId = -1;
                    ListDTO.ItemIsAsset = 0;
                    ListDTO.AssetTypeId = -1;
                    ListDTO.ItemAssetLinkType = 0;
                    ListDTO.ItemAssetBatchLinkType = 0;
                    ListDTO.AssetId = -1;
                    ListDTO.ItemGSTType = 1;
                    ListDTO.GSTTariffId = -1;
                    ListDTO.ItemITCType = 0;
                    ListDTO.GSTTableId = -1;
                    ListDTO.SizeSetDetailId = -1;
                    ListDTO.ColorId = -1;
                    ListDTO.ItemBOMTolleranceValue = 0;
                    ListDTO.CallSetId = -1;
                    ListDTO.ItemSamplesPercentage = 0;
                    ListDTO.ItemQualityPlanReferenceNo = "1";
                    ListDTO.DefaultBOMId = -1;
                    ListDTO.CycleClassId = -1;
                    ListDTO.ItemReservationType = 0;
                    ListDTO.ActivityId = -1;
                    ListDTO.ItemIsEWType = 0;
                    ListDTO.EWCategoryId = -1;
                    ListDTO.ItemEWPriceFrom = 0;
                    ListDTO.ItemEWPriceTo = 0;
                    ListDTO.ItemComprehensiveMonths = 0;
                    ListDTO.ItemNonComprehensiveMonths = 0;
                    ListDTO.EWVendorId = -1;
                    ListDTO.ItemMaxMonths = 0;
                    ListDTO.ItemIsEWOwn = 1;
                    ListDTO.ItemIsPrepaid = 0;
                    ListDTO.ItemNoOfPeriods = 0;
                    ListDTO.DeferalPlanId = -1;
                    ListDTO.SizeSetId = -1;
                    ListDTO.MeasureTypeId = -1;
                    ListDTO.SKUSettingId = -1;
                    ListDTO.SupplyGroupId = -1;
                    ListDTO.RevisedFromItemId = -1;
                    ListDTO.ItemRevisionNumber = "0";
                    ListDTO.ItemThumbNail = null;
                    ListDTO.ItemDrawingRevisionNumber = 0;

                
                // Save is handed the fully filled DTO and the same login context used for every
                // lookup above.
                ifvalue = SaveItem.Save(ListDTO, LoginDTO);


                }
                
                // This text is returned both after a new item is saved and when the item already
                // existed.
                return "Item's Saved Successfully";
            }
            catch (Exception Ex)
            {
                // Any failure in a lookup, a create call, a conversion or Save arrives here. After
                // rolling back this session, the exception goes on to WonderSoftProductToGB, which
                // rolls back its own session and stops its loop.
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
        }
        /// <summary>
        /// Runs the full product import: a token, one pull with no filters, then one
        /// SaveWSProductToItem call per product in list order.
        /// </summary>
        public string WonderSoftProductToGB(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();

            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string Token;
                string saveMM;
                ItemBLL itemBLL = new ItemBLL();

                // Each run asks for a new token; none is cached between calls.
                Token = GetWonderSoftToken(LoginDTO);

                // An empty token means the token reply lacked SUCCESS, so the run stops before any
                // pull is sent.
                if (string.IsNullOrEmpty(Token))
                {
                    throw new Exception("Failed to retrieve token from WonderSoft.");
                }

                // Empty strings for store, from date and to date mean none of the filter headers
                // are sent.
                WSProductResponseDTO Response = GetWonderSoftProduct(Token, "", "", "", LoginDTO);

                // Only SUCCESS and FAILURE are handled. Any other Result value, including null,
                // skips both branches and returns the success text without importing anything.
                if (Response.Response.Result == "SUCCESS")
                {
                    // An empty product list is treated as an error rather than as a successful run
                    // with nothing to do.
                    if (Response.Response.Data.Product.Count != 0)
                    {
                        for (int g = 0; g < Response.Response.Data.Product.Count; g++)
                        {
                            WSProductDTO list = new WSProductDTO();

                            list = Response.Response.Data.Product[g];

                            // The returned text is the same whether the item was created or
                            // skipped, so it carries no per-product outcome.
                            saveMM = SaveWSProductToItem(list, LoginDTO);



                            // Commit runs after every product rather than once after the loop. A
                            // product that throws ends the loop, and the products after it in the
                            // list are not attempted.
                            AutoNhibernate.Commit();
                        }
                    }
                    else
                    {
                        throw new Exception("No products found in the response from WonderSoft.");
                    }
                }
                else if (Response.Response.Result == "FAILURE")
                {
                    // The service's FailureReason is appended to the message.
                    throw new Exception("Failed to retrieve products from WonderSoft: " + Response.Response.FailureReason);
                }

                return "Products are Updated";
            }
            catch (Exception Ex)
            {
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
        }
        /// <summary>
        /// Same request shape as GetWonderSoftProduct, with SERVICE_METHODNAME set to
        /// PullCustomers. Returns a new empty DTO when the reply lacks SUCCESS.
        /// </summary>
        public WSCustomerResponseDTO GetWonderSoftCustomer(string Token, string StoreCode, string FromDate, string ToDate, LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;


            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Same ProcessData address as the product and sales pulls.
                string link = AutoMapper.ReadValueFromCommonConfig("WonderSoftServiceUrl") + "/ProcessData";
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(link);
                request.Method = "POST";

                request.Accept = "*/*";

                // Headers

                request.Headers.Add("Password", "YOUR_WS_PASSWORD");
                request.Headers.Add("SERVICE_METHODNAME", "PullCustomers");
                request.Headers.Add("AUTHORIZATION", Token);
                if (StoreCode != "")
                {
                    request.Headers.Add("HEADER_STORECODE", StoreCode);
                }
                if (FromDate != "")
                {
                    request.Headers.Add("HEADER_FROMDATE", FromDate);
                }
                if (ToDate != "")
                {
                    request.Headers.Add("HEADER_TODATE", ToDate);
                }


                request.ContentType = "application/json";

                request.Timeout = 600000;

                string body = "";
                byte[] requestBody = Encoding.UTF8.GetBytes(body);
                byte[] postBytes = Encoding.UTF8.GetBytes(body);

                request.ContentLength = postBytes.Length;
                System.IO.Stream requestStream = request.GetRequestStream();
                requestStream.Write(requestBody, 0, requestBody.Length);
                requestStream.Close();

                string responseBody = "";
                WSCustomerResponseDTO Response = new WSCustomerResponseDTO();
                try
                {
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                    string output = response.StatusDescription;

                    System.IO.Stream responseStream = response.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding(1252);
                    System.IO.StreamReader readStream = new System.IO.StreamReader(responseStream, encode, true);
                    responseBody = readStream.ReadToEnd();


                    if (responseBody.Contains("SUCCESS"))
                    {
                        // WonderSoftCustomerToGB reads Response.Result, Response.FailureReason and
                        // Response.Customers.Customer from this DTO.
                        Response = AutoMapper.JsonDeserializerString<WSCustomerResponseDTO>(responseBody);

                    }
                }
                catch (System.Net.WebException ex)
                {
                    // The error body becomes the message of a plain Exception, as in the other
                    // pulls.
                    responseBody = new System.IO.StreamReader(ex.Response.GetResponseStream()).ReadToEnd();

                    throw new Exception(responseBody);
                }
                return Response;

            }
            catch (Exception Ex)
            {
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
            finally
            {
                AutoNhibernate = null;
                AutoMapper = null;
            }
        }
        /// <summary>
        /// Creates a party for a customer whose CustomerCode has no match in MPARTY and returns
        /// whatever SavePartyCustomized returns. For an existing code it saves nothing and returns
        /// the empty string.
        /// </summary>
        public string SaveWSCustomerToParty(WSCustomerDTO WSCustomerDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL AutoNhibernate = null;
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();

            string fullSQL = "";


            string saveGB = "";

            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                CustomizedSimplePartyDTO ImportPartyObject = new CustomizedSimplePartyDTO();

                fullSQL = @"SELECT PARTYID as PartyId
               From 
             MPARTY where 1=1 
              and PARTYCODE =':partycode' 
";

                string[] sqlParamItem = new string[] { "partycode"
                    };
                object[] sqlParamValueItem = new object[] { WSCustomerDTO.CustomerCode
                    };
                fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamItem, sqlParamValueItem);


                // The party lookup uses the same placeholder pattern as the item lookups.
                IList<WSCustomerCheckDTO> checkExists = AutoNhibernate.ExceuteSelectQuery<WSCustomerCheckDTO>(fullSQL, LoginDTO);

                if (checkExists.Count == 0)
                {

                    // City, state and country are each turned into a local code by name or
                    // abbreviation. A missing match does not stop the save; it leaves that field
                    // as an empty string.
                    fullSQL= @"SELECT CITYCODE as CityCode
               From 
             MCITY where 1=1 
              and CITYNAME =':cityname' 
";

                string[] sqlParamCity = new string[] { "cityname"
                    };
                    object[] sqlParamValueCity = new object[] { WSCustomerDTO.CACityName
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamCity, sqlParamValueCity);
                    IList<WSCustomerCityCheckDTO> checkCityExists = AutoNhibernate.ExceuteSelectQuery<WSCustomerCityCheckDTO>(fullSQL, LoginDTO);


                    // The state lookup matches STATECODE against the customer's state abbreviation
                    // and returns the GST state code, which fills the party's State field.
                    fullSQL = @"SELECT GSTSTATECODE as GSTStateCode
               From 
             MSTATE where 1=1 
              and STATECODE =':statecode' 
";

                    string[] sqlParamState = new string[] { "statecode"
                    };
                    object[] sqlParamValueState = new object[] { WSCustomerDTO.CAStateAbbreviation
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamState, sqlParamValueState);
                    IList<WSCustomerStateCheckDTO> checkStateExists = AutoNhibernate.ExceuteSelectQuery<WSCustomerStateCheckDTO>(fullSQL, LoginDTO);

                    // The country is matched by full name, not by code.
                    fullSQL = @"SELECT COUNTRYCODE as CountryCode
               From 
             MCOUNTRY where 1=1 
              and COUNTRYNAME =':countryname' 
";

                    string[] sqlParamCountry = new string[] { "countryname"
                    };
                    object[] sqlParamValueCountry = new object[] { WSCustomerDTO.CACountryName
                    };
                    fullSQL = AutoMapper.ChangedByNamedParam(fullSQL, sqlParamCountry, sqlParamValueCountry);
                    IList<WSCustomerCountryCheckDTO> checkCountrytExists = AutoNhibernate.ExceuteSelectQuery<WSCustomerCountryCheckDTO>(fullSQL, LoginDTO);


                    IPartyBLL SaveParty = new PartyBLL();
                    // Every imported customer gets category PARTY, NONE for control account,
                    // account group, payment terms and tax type, and INR as currency.
                    ImportPartyObject.CodeCategory = "PARTY";
                    ImportPartyObject.ControlAccount = "NONE";
                    ImportPartyObject.AccountGroup = "NONE";
                    ImportPartyObject.PartyCode = WSCustomerDTO.CustomerCode;
                    ImportPartyObject.PartyName = WSCustomerDTO.CustomerName;
                    ImportPartyObject.PartyIsAccount = 0;
                    // The branch code and name repeat the party code and name.
                    ImportPartyObject.PartyBranchCode = WSCustomerDTO.CustomerCode;
                    ImportPartyObject.PartyBranchName = WSCustomerDTO.CustomerName;
                    ImportPartyObject.Currency = "INR";
                    ImportPartyObject.PaymentTerms = "NONE";
                    ImportPartyObject.TaxType = "NONE";
                    // The GSTIN is passed through unchanged.
                    ImportPartyObject.GST = WSCustomerDTO.GSTIN;
                    ImportPartyObject.AddressLine1 = WSCustomerDTO.CAAddress1;
                    ImportPartyObject.AddressLine2 = WSCustomerDTO.CAAddress2;
                    ImportPartyObject.AddressLine3 = WSCustomerDTO.CAAddress3;
                    // The customer record supplies three address lines; the fourth is sent empty.
                    ImportPartyObject.AddressLine4 = "";
                    ImportPartyObject.ZipCode = WSCustomerDTO.CAPincode;
                    // When several cities share a name, the first returned row wins. The same
                    // holds for the state and country lookups.
                    ImportPartyObject.City = checkCityExists.Count > 0 ? checkCityExists[0].CityCode : "";
                    ImportPartyObject.State = checkStateExists.Count > 0 ? checkStateExists[0].GSTStateCode : "";
                    ImportPartyObject.Country = checkCountrytExists.Count > 0 ? checkCountrytExists[0].CountryCode : "";
                    ImportPartyObject.PhoneNo = WSCustomerDTO.CALandLine;
                    ImportPartyObject.MobileNo = WSCustomerDTO.CAMobile;
                    ImportPartyObject.Mailid = WSCustomerDTO.CAEmail;
                    ImportPartyObject.Website = "";

                    // Fills saveGB, which is otherwise the empty string it was initialized with.
                    saveGB = SaveParty.SavePartyCustomized(ImportPartyObject, LoginDTO);

                }
                return saveGB;

            }
            catch (Exception Ex)
            {
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
        }
        /// <summary>
        /// Runs the customer import the same way as WonderSoftProductToGB: a token, one unfiltered
        /// pull, then SaveWSCustomerToParty for each customer, with a commit after each.
        /// </summary>
        public string WonderSoftCustomerToGB(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();

            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string Token;
                string saveParty;
                ItemBLL itemBLL = new ItemBLL();

                Token = GetWonderSoftToken(LoginDTO);

                // An empty token stops the run before any pull is sent.
                if (string.IsNullOrEmpty(Token))
                {
                    throw new Exception("Failed to retrieve token from WonderSoft.");
                }


                // No store or date filter is sent, so every customer the service returns is
                // processed.
                WSCustomerResponseDTO Response = GetWonderSoftCustomer(Token, "", "", "", LoginDTO);
                if (Response.Response.Result == "SUCCESS")
                {
                    // Unlike the product run, this checks the list for null rather than for zero
                    // items. A non-null empty list runs the loop zero times and returns the
                    // success text.
                    if (Response.Response.Customers.Customer != null)
                    {
                        for (int g = 0; g < Response.Response.Customers.Customer.Count; g++)
                        {
                            WSCustomerDTO list = new WSCustomerDTO();

                            list = Response.Response.Customers.Customer[g];

                            saveParty = SaveWSCustomerToParty(list, LoginDTO);



                            // Commit runs after every customer, and a customer that throws ends
                            // the loop.
                            AutoNhibernate.Commit();
                        }
                    }
                    else
                    {
                        throw new Exception("No Customer found in the response from WonderSoft.");
                    }
                }
                else if (Response.Response.Result == "FAILURE")
                {
                    // The service's FailureReason is appended to the message.
                    throw new Exception("Failed to retrieve Customer from WonderSoft: " + Response.Response.FailureReason);
                }

                return "Customer are Updated";
            }
            catch (Exception Ex)
            {
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
        }
        /// <summary>
        /// Pulls sales with SERVICE_METHODNAME set to PullSales, sending each date filter as a
        /// header only when it is non-empty. WonderSoftInvoiceToGB passes the previous day as both
        /// FromDate and ToDate.
        /// </summary>
        public WSSalesResposeDTO GetWonderSoftSalesInvoice(string Token, string StoreCode, string FromDate, string ToDate, LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;


            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string link = AutoMapper.ReadValueFromCommonConfig("WonderSoftServiceUrl") + "/ProcessData";
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(link);
                request.Method = "POST";

                request.Accept = "*/*";

                // Headers

                request.Headers.Add("Password", "YOUR_WS_PASSWORD");
                request.Headers.Add("SERVICE_METHODNAME", "PullSales");
                request.Headers.Add("AUTHORIZATION", Token);
                if (StoreCode != "")
                {
                    request.Headers.Add("HEADER_STORECODE", StoreCode);
                }
                if (FromDate != "")
                {
                    request.Headers.Add("HEADER_FROMDATE", FromDate);
                }
                if (ToDate != "")
                {
                    request.Headers.Add("HEADER_TODATE", ToDate);
                }


                request.ContentType = "application/json";

                request.Timeout = 600000;

                string body = "";
                byte[] requestBody = Encoding.UTF8.GetBytes(body);
                byte[] postBytes = Encoding.UTF8.GetBytes(body);

                request.ContentLength = postBytes.Length;
                System.IO.Stream requestStream = request.GetRequestStream();
                requestStream.Write(requestBody, 0, requestBody.Length);
                requestStream.Close();

                string responseBody = "";
                // A new empty DTO is returned when the reply lacks SUCCESS.
                WSSalesResposeDTO Response = new WSSalesResposeDTO();
                try
                {
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                    string output = response.StatusDescription;

                    System.IO.Stream responseStream = response.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding(1252);
                    System.IO.StreamReader readStream = new System.IO.StreamReader(responseStream, encode, true);
                    responseBody = readStream.ReadToEnd();


                    if (responseBody.Contains("SUCCESS"))
                    {
                        // GenerateMM reads Response.Result and Response.WsTransaction.Sales from
                        // this shape after a JSON round trip.
                        Response = AutoMapper.JsonDeserializerString<WSSalesResposeDTO>(responseBody);
                    }
                }
                catch (System.Net.WebException ex)
                {
                    responseBody = new System.IO.StreamReader(ex.Response.GetResponseStream()).ReadToEnd();

                    throw new Exception(responseBody);
                }

                return Response;

            }
            catch (Exception Ex)
            {
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
            finally
            {
                AutoNhibernate = null;
                AutoMapper = null;
            }
        }
        public string WSInvoicePostingToGB(WSSalesResposeDTO WSSalesResposeDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;

            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();
            string fullSQL = "";
            string saveGB = "";



            try
            {
                return saveGB;

            }
            catch (Exception Ex)
            {
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
        }
        /// <summary>
        /// Imports the previous day's sales. It fetches them, turns the DTO back into JSON and
        /// passes that JSON to GenerateMM, which does all the database and file work.
        /// </summary>
        public string WonderSoftInvoiceToGB(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();

            string Token;
            string Json;
            string saveGB;

            string dateFormat = "yyyyMMdd";
            // Uses the server's local time minus one day, formatted yyyyMMdd as eight digits:
            // year, month, day. The same string serves as both from date and to date, so exactly
            // one calendar day is requested.
            DateTime CurrentDate = System.DateTime.Now.AddDays(-1);
            string dateFrom =CurrentDate.ToString(dateFormat);

            try
            {
                AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ItemBLL itemBLL = new ItemBLL();

                Token = GetWonderSoftToken(LoginDTO);

                // An empty token stops the run before the sales pull.
                if (string.IsNullOrEmpty(Token))
                {
                    throw new Exception("Failed to retrieve token from WonderSoft.");
                }


                // No store filter is sent, so sales for all stores come back in one reply.
                WSSalesResposeDTO Response = GetWonderSoftSalesInvoice(Token, "", dateFrom, dateFrom, LoginDTO);
                
                // GenerateMM takes a JSON string and deserializes it again as WSSalesResposeDTO,
                // so the DTO is serialized here.
                Json = AutoMapper.SerializeJson(Response);

                // GenerateMM signals failure by throwing. Its return value is not examined, and
                // the success text below is returned whenever it returns normally.
                saveGB = GenerateMM(Json, LoginDTO);

                return "Invoice are Updated";
            }
            catch (Exception Ex)
            {
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }
                throw Ex;
            }
        }
        /// <summary>
        /// Loads a sales reply into two session temp tables, one row per document and one per line,
        /// then runs a validation procedure and a main procedure that write named output tables.
        /// The main output is read back, written as Sales.csv, copied to the attachment folder and
        /// imported through MMHeadImportusingDump.MMHeadCsvImport, and the import's result files
        /// decide whether the method throws. The finally block drops whichever output tables were
        /// created. A reply whose Result is not SUCCESS does nothing and returns the empty string.
        /// </summary>
        public string GenerateMM(string Json, LoginDTO LoginDTO)
        {            
            CommonFunctionFrameDAL AutoMapper = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL AutoNhibernate = null;
            string fullSQL = "";
            string strTableRandom = "";
            // Each call gets its own output table names from a new GUID with the hyphens removed,
            // giving the prefix followed by 32 hexadecimal characters. Concurrent runs therefore
            // write to different tables.
            string outputtablename = "OUTPUT_" + System.Guid.NewGuid().ToString().Replace("-", "");
            string validationoutputtable = "ValidationOUTPUT_" + System.Guid.NewGuid().ToString().Replace("-", "");
            // These flags record which output tables exist, so that finally drops only tables that
            // were actually created. Each flag is set only after its stored procedure call
            // returns.
            bool outputTableCreated = false;
            bool validationOutputTableCreated = false;
            // A separate ApplicationConnection reads the main output table and drops both output
            // tables in finally. The temp tables and both procedures run on AutoNhibernate.
            ApplicationConnection SameSession = new ApplicationConnection();
            IList<MMHeadEndofTransactionValidationDTO> validationresult = null;
            MMHeadImportusingDump import = new MMHeadImportusingDump();
            try
            {
                // Deserializes the JSON produced by WonderSoftInvoiceToGB, or any caller passing
                // the same shape.
                WSSalesResposeDTO Response = AutoMapper.JsonDeserializerString<WSSalesResposeDTO>(Json);

                if (Response.Response.Result == "SUCCESS")
                {

                    // The session is created only on the SUCCESS path, so for any other result the
                    // catch block has no session to roll back.
                    AutoNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // This GUID, with its hyphens removed, prefixes the file name copied into the
                    // attachment folder.
                    strTableRandom = System.Guid.NewGuid().ToString();
                    strTableRandom = strTableRandom.Replace("-", "");


                    // A name beginning with # is a SQL Server local temporary table, visible only
                    // on the connection that created it. These creates, the inserts and both
                    // procedure calls all go through the same AutoNhibernate session.
                    fullSQL = @"CREATE TABLE #TEMP_1
        (
        ID INT,
        OUID INT,
        PERIODID INT,
        DOCNUMBER VARCHAR(200),
        DOCDATE DATE,
        REFNO    VARCHAR(200),
        REFDATE DATE,
        PARTYCODE    VARCHAR(200),
        PARTYNAME VARCHAR(200),
        PARTYREFNO VARCHAR(200),
        PARTYREFDATE DATE,
        STOCKTYPE     VARCHAR(200)
        )";

                    AutoNhibernate.ExceuteQuery(fullSQL, LoginDTO);

                    // Line table. Its Id column repeats the ID of the header row that each line
                    // belongs to.
                    fullSQL = @"create table #Temp_2
        (
        Id INT,
        SLNO INT,
        ITEMCODE VARCHAR(200),
        ITEMNAME VARCHAR(200),
        QUANTITY numeric(18,4), 
        RATE numeric(18,4), 
        SKUCODE VARCHAR(200),
        SGST numeric(18,4),
        CSGT numeric(18,4),
        IGST numeric(18,4),
        GSTCESS numeric(18,4)
        )";

                    AutoNhibernate.ExceuteQuery(fullSQL, LoginDTO);

                    // Documents are taken from Response.WsTransaction.Sales in list order, and
                    // position g decides each document's ID.
                    List<WSSalesDTO> xmlImportDTO = Response.Response.WsTransaction.Sales;
                    for (int g = 0; g < xmlImportDTO.Count; g++)
                    {

                        // DocDate must be exactly eight digits in yyyyMMdd form, or ParseExact
                        // throws. It is rewritten as dd-MMM-yyyy, and that text fills DOCDATE,
                        // REFDATE and PARTYREFDATE. With a null provider, both the parse and the
                        // format use the current culture.
                        string DateValue = DateTime.ParseExact(xmlImportDTO[g].DocDate, "yyyyMMdd", null).ToString("dd-MMM-yyyy");
                        // IDs are one-based: the first sale gets ID 1, the third gets ID 3, and
                        // every line of that sale carries the same ID.
                        var i = g + 1;

                        fullSQL = @"insert into #TEMP_1 (ID,OUID,PERIODID,DOCNUMBER,DOCDATE,REFNO,REFDATE,PARTYCODE,PARTYNAME,PARTYREFNO,PARTYREFDATE,STOCKTYPE)
               values(:id,:ouid,:periodid,':docnumber',':docdate',':refno',':refdate',':partycode',':partyname',':partyrefno',':partyrefdate',':stocktype')";


                        // Placeholders are filled by plain string Replace. Text values have their
                        // single quotes doubled so they stay inside the SQL string literals, while
                        // ID, OU and period go in as bare numbers. :refno and :refdate do not
                        // match inside :partyrefno and :partyrefdate, because there the text
                        // before refno is party rather than a colon.
                        fullSQL = fullSQL.Replace(":id", i.ToString());
                        // OU and period come from the login context, not from the sale.
                        fullSQL = fullSQL.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                        fullSQL = fullSQL.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                        fullSQL = fullSQL.Replace(":docnumber", xmlImportDTO[g].DocNumber.ToString().Replace("'", "''"));
                        fullSQL = fullSQL.Replace(":docdate", DateValue);
                        fullSQL = fullSQL.Replace(":refno", "".ToString());
                        fullSQL = fullSQL.Replace(":refdate", DateValue);
                        // Party code and name come from the customer nested inside each sale.
                        fullSQL = fullSQL.Replace(":partycode", xmlImportDTO[g].Customers.Customer.CustomerCode.ToString().Replace("'", "''"));
                        fullSQL = fullSQL.Replace(":partyname", xmlImportDTO[g].Customers.Customer.CustomerName.ToString().Replace("'", "''"));
                        fullSQL = fullSQL.Replace(":partyrefno", "".ToString());
                        fullSQL = fullSQL.Replace(":partyrefdate", DateValue);
                        // Every header row gets stock type O and empty reference numbers.
                        fullSQL = fullSQL.Replace(":stocktype", "O".ToString());

                        // Each header row is inserted before its lines, one statement per row.
                        AutoNhibernate.ExceuteQuery(fullSQL, LoginDTO);

                        for (int k=0; k < xmlImportDTO[g].Items.Item.Count; k++)
                        {
                        
                                fullSQL = @"Insert into #TEMP_2(Id,SLNO,ITEMCODE,ITEMNAME,QUANTITY,RATE,SKUCODE,SGST,CSGT,IGST,GSTCESS)
         values(:id,:slno,':itemcode',':itemname',:quantity,:rate,':skucode',:sgst,:csgt,:igst,:gstcess)";

                                fullSQL = fullSQL.Replace(":id", i.ToString());
                                fullSQL = fullSQL.Replace(":slno", (k + 1).ToString());
                                fullSQL = fullSQL.Replace(":itemcode", xmlImportDTO[g].Items.Item[k].ProductCode.ToString().Replace("'", "''"));
                                fullSQL = fullSQL.Replace(":itemname", xmlImportDTO[g].Items.Item[k].ProductName.ToString().Replace("'", "''"));
                                // Quantity, price and the four tax percentages are written
                                // unquoted through ToString, and the SKU code is always NONE.
                                fullSQL = fullSQL.Replace(":quantity", xmlImportDTO[g].Items.Item[k].Quantity.ToString());
                                fullSQL = fullSQL.Replace(":rate", xmlImportDTO[g].Items.Item[k].SalesPrice.ToString());
                                fullSQL = fullSQL.Replace(":skucode", "NONE".ToString());
                                fullSQL = fullSQL.Replace(":sgst", xmlImportDTO[g].Items.Item[k].SGSTPercent.ToString());
                                // The column named CSGT receives CGSTPercent.
                                fullSQL = fullSQL.Replace(":csgt", xmlImportDTO[g].Items.Item[k].CGSTPercent.ToString());
                                fullSQL = fullSQL.Replace(":igst", xmlImportDTO[g].Items.Item[k].IGSTPercent.ToString());
                                fullSQL = fullSQL.Replace(":gstcess", xmlImportDTO[g].Items.Item[k].CESSPercent.ToString());


                                // One insert per line runs on the same session as the temp table
                                // creates.
                                AutoNhibernate.ExceuteQuery(fullSQL, LoginDTO);                           
                        }
                    }
                    // The validation procedure receives the table name as a quoted string, and a
                    // table of that name is then read below.
                    fullSQL = @"exec Z_DUMP_WONDERSOFT_SLAES_VALIDATION_CUSTOMIZED ':validationoutputtable'";
                    fullSQL = fullSQL.Replace(":validationoutputtable", validationoutputtable);

                    AutoNhibernate.ExceuteQuery(fullSQL, LoginDTO);
                    // Set immediately after the procedure returns, so that finally drops the table
                    // even if a later step fails.
                    validationOutputTableCreated = true;

                    fullSQL = @"select 
                  VALIDATIONCODE as ValidationCode, 
                  VALIDATIONMESSAGE as  ValidationName,
                  VALIDATIONVALUE as ValidationValue 
           from :validationoutputtable
";
                    fullSQL = fullSQL.Replace(":validationoutputtable", validationoutputtable);
                    // Reads the validation table on the same session, mapping VALIDATIONCODE,
                    // VALIDATIONMESSAGE and VALIDATIONVALUE onto the DTO's ValidationCode,
                    // ValidationName and ValidationValue.
                    validationresult = AutoNhibernate.ExceuteSelectQuerySameSession<MMHeadEndofTransactionValidationDTO>(fullSQL, LoginDTO);
                    // The main procedure writes the rows to be imported into outputtablename.
                    fullSQL = @"exec Z_DUMP_WONDERSOFT_SLAES_CUSTOMIZED ':outputtablename'";
                    fullSQL = fullSQL.Replace(":outputtablename", outputtablename);

                    AutoNhibernate.ExceuteQuery(fullSQL, LoginDTO);
                    outputTableCreated = true;
                    // The commit comes after both procedures and before the output table is read
                    // through SameSession, a separate connection object.
                    AutoNhibernate.Commit();
                    var BasePath = AutoMapper.ReadValueFromCommonConfig("LogPath");

                    // Each run writes into its own GUID-named folder under
                    // LogPath/WonderSoftFileGenerate, so the fixed file name Sales.csv does not
                    // collide between runs.
                    var folderPath = BasePath + "/WonderSoftFileGenerate/" + System.Guid.NewGuid().ToString() + "/";

                    if (!System.IO.Directory.Exists(folderPath))
                    {
                        System.IO.Directory.CreateDirectory(folderPath);
                    }

                    string textToImport = "";
                    string filename;
                    System.Data.DataTable dTableToImport = new System.Data.DataTable();
                    filename = "Sales.csv";
                    string filenameUsed = strTableRandom + "Sales.csv";

                    fullSQL = @"select * from  :outputtablename WHERE 1=1";
                    fullSQL = fullSQL.Replace(":outputtablename", outputtablename);
                    // GetRecord returns the whole output table as a DataTable, selecting every
                    // column.
                    dTableToImport = SameSession.GetRecord(fullSQL, LoginDTO);
                    // The CSV is written only when the output table has rows. DataTableToCsv joins
                    // each row's columns with commas.
                    if (dTableToImport.Rows.Count > 0)
                    {
                        textToImport = AutoMapper.DataTableToCsv(dTableToImport, ",");
                        System.IO.File.WriteAllText(folderPath + "\\" + filename, textToImport);
                    }

                    // LogPath is read from configuration a second time, here for the attachment
                    // folder.
                    string CreatedPath = AutoMapper.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";

                    // The file is copied as strTableRandom followed by Sales.csv into
                    // LogPath/AttachmentFolder, overwriting any file already there. That name is
                    // what the import receives.
                    System.IO.File.Copy(folderPath + "\\" + filename, CreatedPath + "\\" + filenameUsed, true);

                    // MMHeadCsvImport returns a folder path, and the rest of the method decides
                    // the outcome from the text files found in it.
                    string validationPath = import.MMHeadCsvImport(filenameUsed, "", 0, 1, -2100000000, filenameUsed, LoginDTO, 0);

                    string[] fileNames = System.IO.Directory.GetFiles(validationPath);
                    bool containsFile = false;

                    // Only the bare file name is compared, exactly and case-sensitively, against
                    // IMPORT.txt.
                    foreach (string fileName in fileNames)
                    {
                        if (System.IO.Path.GetFileName(fileName) == "IMPORT.txt")
                        {
                            containsFile = true;
                            break;
                        }
                    }
                    if (containsFile)
                    {
                        // Reads the import log's full text.
                        string importerror = AutoMapper.GetStringFromFile(validationPath + "\\IMPORT.txt");

                        // An IMPORT.txt containing the phrase Record not saved for raises
                        // MethodNotAllowedException with the whole file text. Any other IMPORT.txt
                        // content counts as success.
                        if (importerror.Contains("Record not saved for "))
                        {
                            throw new MethodNotAllowedException(importerror);
                        }
                    }
                    else
                    {
                        // Without IMPORT.txt, the method reads MMheadValidation.txt from the same
                        // folder and throws NotAcceptableException with its text.
                        string headerError = AutoMapper.GetStringFromFile(validationPath + "\\MMheadValidation.txt");
                        throw new NotAcceptableException(headerError);
                    }
                                       
                }
                // Returned both after a successful import and when the reply's Result was not
                // SUCCESS.
                return "";
            }
            catch (Exception Ex)
            {
                // Rollback runs only if the session was created, which happens only on the SUCCESS
                // path. The exception is then rethrown to WonderSoftInvoiceToGB.
                if (AutoNhibernate != null)
                {
                    AutoNhibernate.Rollback();
                }

                throw Ex;
            }
            finally
            {
                // The drops run on success and failure alike, through SameSession. The # temp
                // tables are not dropped here.
                if (outputTableCreated)
                {
                    fullSQL = "DROP TABLE  :outputtablename";
                    fullSQL = fullSQL.Replace(":outputtablename", outputtablename);

                    SameSession.Executequery(fullSQL, LoginDTO);
                }
                // The validation table is dropped only if its procedure returned, as recorded by
                // its flag.
                if (validationOutputTableCreated)
                {
                    fullSQL = "DROP TABLE  :validationoutputtable";
                    fullSQL = fullSQL.Replace(":validationoutputtable", validationoutputtable);

                    SameSession.Executequery(fullSQL, LoginDTO);
                }

                // Clearing the locals and flags does not change the returned value or the
                // exception being thrown.
                AutoMapper = null;
                AutoNhibernate = null;
                fullSQL = null;
                outputtablename = null;
                validationoutputtable = null;
                outputTableCreated = false;
                validationOutputTableCreated = false;
                SameSession = null;
                validationresult = null;
            }
        }
    }
}
