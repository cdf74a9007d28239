/*
 * Sends customer accounts and orders to an external HTTP service as JSON and turns each reply into
 * a string. There are three flows: account, legacy order and v2 order. Each follows the same path:
 * an entry method overwrites the caller's LoginDTO with the database named in config, a Map method
 * builds the payload from the input DTO, and a Save method serializes it, POSTs it to the
 * configured base URL plus an endpoint with the API key, and reads the reply. Mapping copies a
 * string field only when it is not "" and derives gender from a fixed salutation list. In the Save
 * methods, any failure rolls back a data-layer object built from the login and then rethrows.
 * Error replies are rethrown as plain exceptions whose message is the reply body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Xeno;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using TalraVia.DTO.Xeno;

namespace Evrenia.MMBLL.Xeno
{
    public partial class XenoBLL : IXenoBLL
    {
        #region Customer Account

        public string XenoAccountSave(string APIKey, XenoCustomerDataDTO XenoCustomerDataDTO, LoginDTO LoginDTO)
        {
            // Supplies the config lookup, JSON serialization and JSON parsing used below. A new
            // instance is made for each call, and the finally block only drops the local reference
            // to it.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            string xenoAccountSave = "";
            try
            {

                // The data-layer object is built from the login before any network work, so that
                // the catch block can roll it back if the post fails. Within this method, the
                // rollback is the only call made on it.
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The API key travels in the query string, so it ends up in the full request URL.
                string url = commonFunctionFrameDAL.ReadValueFromCommonConfig("XenoServiceUrl") + "/api/xeno/customers/add?api_key=" + APIKey;
                // This sets the protocol for the whole process, so every later outbound connection
                // in the AppDomain is limited to TLS 1.1 or 1.2, not just this call.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // WebRequest.Create picks the request class from the URL scheme. The cast to
                // HttpWebRequest therefore needs XenoServiceUrl to be an http or https address, or
                // it throws before anything is sent.
                HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(url);
                // The body is JSON, and Accept allows any reply type because the reply is read as
                // plain text and checked before it is parsed.
                WebReq.Method = "POST";
                WebReq.Accept = "*/*";
                WebReq.ContentType = "application/json";
                // The timeout is in milliseconds: 600000 ms is 10 minutes, so one slow reply can
                // block the caller that long.
                WebReq.Timeout = 600000;

                // The payload is serialized by the shared helper. Then every single quote in the
                // whole text, including any inside a value, becomes a double quote before the text
                // is encoded.
                string strQueryJson = commonFunctionFrameDAL.SerializeJson<XenoCustomerDataDTO>(XenoCustomerDataDTO);
                strQueryJson = strQueryJson.Replace("'", "\"");
                // Both arrays are encoded from the same final string, so their lengths agree.
                // ContentLength is set from one array and the bytes are written from the other, so
                // the two still match.
                byte[] sentData = Encoding.UTF8.GetBytes(strQueryJson);
                byte[] AddressBytes = Encoding.UTF8.GetBytes(strQueryJson);

                // ContentLength is the UTF-8 byte count, not the character count. For example, "é"
                // is one character but two bytes. It must be set before GetRequestStream, and it
                // must equal the bytes written below, or the request fails.
                WebReq.ContentLength = AddressBytes.Length;
                // GetRequestStream sends the request line and headers. After this point the
                // method, the headers and ContentLength can no longer be changed.
                Stream stream = WebReq.GetRequestStream();
                stream.Write(sentData, 0, sentData.Length);
                // Closing the stream ends the body, which has to be complete before GetResponse is
                // called below.
                stream.Close();

                // Holds the raw reply text, or the error body when the service answers with a
                // failure status.
                string strMessage = "";
                try
                {
                    // GetResponse throws WebException when the service replies with an error
                    // status or when the connection fails or times out. That exception goes to the
                    // inner catch, and none of the parsing below runs.
                    HttpWebResponse httpWebResponse = (HttpWebResponse)WebReq.GetResponse();
                    string statusCode = httpWebResponse.StatusDescription;
                    Stream responcestream = httpWebResponse.GetResponseStream();
                    // Code page 1252 is used only when the reply has no byte order mark. Because
                    // the third argument is true, a UTF-8 or UTF-16 BOM overrides it.
                    Encoding encode = Encoding.GetEncoding(1252);
                    StreamReader streamReader = new StreamReader(responcestream, encode, true);

                    // The whole body is read into one string before any check or parse.
                    strMessage = streamReader.ReadToEnd();

                    // This is a plain substring test on the raw body. Any reply containing the
                    // letters "id" anywhere passes, and any other reply is raised as an exception
                    // carrying the whole body.
                    if (!strMessage.Contains("id"))
                    {
                        // This exception is not a WebException, so it skips the inner catch and
                        // goes straight to the outer one, which rolls back and rethrows it with
                        // the reply body as its message.
                        throw new Exception(strMessage);
                    }

                    global::TalraVia.DTO.Xeno.XenoResponseDTO XenoResponseDTO;

                    // Parsing happens only after the substring test, so the status field is read
                    // only from replies that passed it.
                    XenoResponseDTO = commonFunctionFrameDAL.JsonDeserializerString<global::TalraVia.DTO.Xeno.XenoResponseDTO>(strMessage);

                    // The result stays "" unless status is exactly true or false. The caller gets
                    // the strings "true" and "false", not a bool.
                    if (XenoResponseDTO.status == true)
                    {
                        xenoAccountSave = "true";
                    }
                    if (XenoResponseDTO.status == false)
                    {
                        xenoAccountSave = "false";
                    }

                }
                catch (WebException ex)
                {
                    // An error reply's body is read with StreamReader's default UTF-8 encoding,
                    // not with the 1252 fallback used above. It is then raised as a plain
                    // Exception whose message is that body, and the outer catch rolls back before
                    // rethrowing it.
                    strMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                    throw new Exception(strMessage);
                }
                // Returns "true", "false" or "" as set above. Every failure leaves by a throw
                // instead of reaching this line.
                return xenoAccountSave;
            }
            catch (Exception ex)
            {
                // Any failure, including a non-success HTTP reply turned into an exception above,
                // rolls back the data-layer object opened for this login before rethrowing.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                // The same exception object is rethrown, so for an error reply the caller sees the
                // service's body text as the message.
                throw ex;
            }
            finally
            {
                // Only the local references are cleared here. No Close or Dispose call is made on
                // these objects.
                GenericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds the one-customer payload for the customer add call. A null account returns an
        /// empty wrapper whose customer_data is never set.
        /// </summary>
        public XenoCustomerDataDTO MapXenoAccount(CustomerAccountDTO CustomerAccountDTO, LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
                Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The payload nests as wrapper, then customer_data, then a customer_details list.
                // This method only ever adds one customer to that list.
                XenoCustomerDataDTO XenoCustomerDataDTO = new XenoCustomerDataDTO();
                XenoDataDTO XenoDataDTO = new XenoDataDTO();
                List<XenoCustomerDTO> XenoCustomerDTOList = new List<XenoCustomerDTO>();
                List<XenoCustomerAttributesDTO> XenoCustomerAttributesDTOList = new List<XenoCustomerAttributesDTO>();

                if (CustomerAccountDTO != null)
                {
                    // One customer record and one attribute record are built for each call. The
                    // account's fields are split between them: name, contact, location and address
                    // go on the customer, and salutation, alternate number and district go on the
                    // attributes.
                    XenoCustomerDTO XenoCustomerDTO = new XenoCustomerDTO();
                    XenoCustomerAttributesDTO XenoCustomerAttributesDTO = new XenoCustomerAttributesDTO();

                    // Each field is copied only when it is not the empty string. A null source
                    // value still passes the test and is copied as null.
                    if (CustomerAccountDTO.AcName != "")
                    {
                        XenoCustomerDTO.name = CustomerAccountDTO.AcName;
                    }
                    if (CustomerAccountDTO.CountryName != "")
                    {
                        XenoCustomerDTO.country = CustomerAccountDTO.CountryName;
                    }
                    if (CustomerAccountDTO.CityName != "")
                    {
                        XenoCustomerDTO.city = CustomerAccountDTO.CityName;
                    }
                    if (CustomerAccountDTO.StateName != "")
                    {
                        XenoCustomerDTO.state = CustomerAccountDTO.StateName;
                    }
                    if (CustomerAccountDTO.EMail != "")
                    {
                        XenoCustomerDTO.email_id = CustomerAccountDTO.EMail;
                    }
                    if (CustomerAccountDTO.EntryFrom != "")
                    {
                        XenoCustomerDTO.entryPoint = CustomerAccountDTO.EntryFrom;
                    }
                    if (CustomerAccountDTO.BranchCode != "")
                    {
                        XenoCustomerDTO.store_id = CustomerAccountDTO.BranchCode;
                    }
                    if (CustomerAccountDTO.Mobile != "")
                    {
                        XenoCustomerDTO.number = CustomerAccountDTO.Mobile;
                    }
                    else
                    {
                        // Unlike the other fields, number is always set, to "" when there is no
                        // mobile. The payload therefore always carries this key.
                        XenoCustomerDTO.number = "";
                    }

                    if (CustomerAccountDTO.Pincode != "")
                    {
                        XenoCustomerDTO.pincode = CustomerAccountDTO.Pincode;
                    }
                    if (CustomerAccountDTO.Add1 != "")
                    {
                        // Add1 is assigned rather than appended, so when it is present it always
                        // starts the address and replaces anything already there.
                        XenoCustomerDTO.address = CustomerAccountDTO.Add1;
                    }
                    // The address lines are joined with no separator. For example, "12 Main St"
                    // and "Block A" become "12 Main StBlock A". If Add1 is empty, the address
                    // starts at Add2.
                    if (CustomerAccountDTO.Add2 != "")
                    {
                        XenoCustomerDTO.address += CustomerAccountDTO.Add2;
                    }
                    if (CustomerAccountDTO.Add3 != "")
                    {
                        XenoCustomerDTO.address += CustomerAccountDTO.Add3;
                    }
                    if (CustomerAccountDTO.Add4 != "")
                    {
                        XenoCustomerDTO.address += CustomerAccountDTO.Add4;
                    }

                    // The salutation is kept, as entered, in the attributes. Separately, it
                    // decides the gender on the customer record below.
                    if (CustomerAccountDTO.Salutation != "")
                    {
                        XenoCustomerAttributesDTO.salutation = CustomerAccountDTO.Salutation;
                    }
                    if (CustomerAccountDTO.AlternateMobile != "")
                    {
                        XenoCustomerAttributesDTO.alternate_number = CustomerAccountDTO.AlternateMobile;
                    }
                    if (CustomerAccountDTO.Salutation != "")
                    {
                        // The match is exact and case-sensitive, including the trailing dot. Any
                        // other salutation, or "mr.", leaves gender unset.
                        if (CustomerAccountDTO.Salutation == "MR." || CustomerAccountDTO.Salutation == "THIRU.")
                        {
                            XenoCustomerDTO.gender = "Male";
                        }
                        // The male and female lists share no value, so at most one of the two ifs
                        // matches. For example, "MS." sets "Female", "THIRU." was already set to
                        // "Male" above, and "DR." matches neither.
                        if (CustomerAccountDTO.Salutation == "MRS." || CustomerAccountDTO.Salutation == "SR." || CustomerAccountDTO.Salutation == "TMT." || CustomerAccountDTO.Salutation == "MS.")
                        {
                            XenoCustomerDTO.gender = "Female";
                        }
                    }
                    if (CustomerAccountDTO.DistrictName != "")
                    {
                        XenoCustomerAttributesDTO.districtname = CustomerAccountDTO.DistrictName;
                    }

                    // Each customer gets exactly one attribute record, even when salutation,
                    // alternate number and district are all empty.
                    XenoCustomerDTO.customer_custom_attributes.Add(XenoCustomerAttributesDTO);
                    // The customer, with its single attribute record already attached, becomes the
                    // only entry of customer_details. The list and the customer_data link are set
                    // only inside the null check.
                    XenoCustomerDTOList.Add(XenoCustomerDTO);
                    XenoDataDTO.customer_details = XenoCustomerDTOList;
                    XenoCustomerDataDTO.customer_data = XenoDataDTO;
                }
                // The wrapper is returned whatever the input was, and the caller posts whatever it
                // holds.
                return XenoCustomerDataDTO;
            }
            catch (Exception ex)
            {
                // Any exception reaches the caller with its type unchanged. Nothing is rolled back
                // in the mapping methods.
                throw ex;
            }
            finally
            {


            }
        }
        /// <summary>
        /// This is the entry point for customer accounts. It points the login at the configured
        /// database, maps the account, then posts it.
        /// </summary>
        public string SaveCustomerAccount(string APIKey, CustomerAccountDTO CustomerAccountDTO, LoginDTO LoginDTO)
        {
            // Used here only to read the database name from config. The reference is dropped in
            // finally.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The configured database replaces whatever database the caller's login named, for
                // every account sent through this path.
                string dbname = commonFunctionFrameDAL.ReadValueFromCommonConfig("XenoDataBase");
                // This writes into the caller's LoginDTO, so the caller sees the changed database
                // name and validation flag after the call returns.
                LoginDTO.DatabaseName = dbname;
                LoginDTO.IsValidationRequired = 1;

                string SaveCustomerAccount = "";

                XenoCustomerDataDTO XenoCustomerDataDTO = new XenoCustomerDataDTO();
                // The login has to be changed before this call, because both the mapping and the
                // post build their data-layer objects from it. The empty wrapper made on the line
                // above is replaced by the mapped one.
                XenoCustomerDataDTO = MapXenoAccount(CustomerAccountDTO, LoginDTO);

                // The result is the post's "true", "false" or "" string, passed on unchanged.
                SaveCustomerAccount = XenoAccountSave(APIKey, XenoCustomerDataDTO, LoginDTO);

                return SaveCustomerAccount;
            }
            catch (Exception ex)
            {
                // Failures in the config lookup, the mapping or the post all reach the caller
                // through here. Any rollback has already run inside the post.
                throw ex;
            }
            finally
            {

                commonFunctionFrameDAL = null;

            }
        }

        #endregion

        #region Customer Legancy Order

        /// <summary>
        /// Posts a mapped order to the external orders endpoint. It returns the message of the
        /// first element of the reply array.
        /// </summary>
        public string XenoOrderSave(string APIKey, XenoOrderCustomerDataDTO XenoOrderCustomerDataDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            string xenoAccountSave = "";
            try
            {

                // As in the account post, the data-layer object exists so that the catch block can
                // roll it back when the post fails.
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The base URL and the query-string key work as in the account post, but the path
                // is the external orders endpoint.
                string url = commonFunctionFrameDAL.ReadValueFromCommonConfig("XenoServiceUrl") + "/api/xeno/external/orders/add?api_key=" + APIKey;
                // All three post methods assign this same protocol value, so the order in which
                // they run does not change it.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(url);
                WebReq.Method = "POST";
                WebReq.Accept = "*/*";
                WebReq.ContentType = "application/json";
                WebReq.Timeout = 600000;

                // The order payload goes through the same serialize, quote-replace and UTF-8 steps
                // as the account payload.
                string strQueryJson = commonFunctionFrameDAL.SerializeJson<XenoOrderCustomerDataDTO>(XenoOrderCustomerDataDTO);
                strQueryJson = strQueryJson.Replace("'", "\"");
                byte[] sentData = Encoding.UTF8.GetBytes(strQueryJson);
                byte[] AddressBytes = Encoding.UTF8.GetBytes(strQueryJson);

                // The byte count of the encoded body is used here, not the character count, just
                // as in the account post.
                WebReq.ContentLength = AddressBytes.Length;
                Stream stream = WebReq.GetRequestStream();
                stream.Write(sentData, 0, sentData.Length);
                stream.Close();

                string strMessage = "";
                // This empty list is replaced by the parsed reply. Here the reply has to be a JSON
                // array of response objects.
                List<XenoOrderResponseDTO> XenoOrderResponseDTO = new List<XenoOrderResponseDTO>();
                try
                {
                    HttpWebResponse httpWebResponse = (HttpWebResponse)WebReq.GetResponse();
                    string statusCode = httpWebResponse.StatusDescription;
                    Stream responcestream = httpWebResponse.GetResponseStream();
                    Encoding encode = Encoding.GetEncoding(1252);
                    StreamReader streamReader = new StreamReader(responcestream, encode, true);

                    // Unlike the account post, there is no substring test. The body goes straight
                    // to the parser.
                    strMessage = streamReader.ReadToEnd();
                    XenoOrderResponseDTO = commonFunctionFrameDAL.JsonDeserializerString<List<XenoOrderResponseDTO>>(strMessage);
                    // Only the first reply element is read. An empty array makes the indexer
                    // throw, and that is handled as a failure with rollback.
                    xenoAccountSave = XenoOrderResponseDTO[0].message;
                }
                catch (WebException ex)
                {
                    // Error replies become a plain Exception carrying the body. The outer catch
                    // rolls back and then rethrows it.
                    strMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                    throw new Exception(strMessage);
                }
                // Returns the first element's message text. No success flag in the reply is
                // checked, and any further elements are ignored.
                return xenoAccountSave;
            }
            catch (Exception ex)
            {
                // An empty reply array, an error reply and any other exception in the try all end
                // here, and each one triggers the rollback.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds the one-order payload. A null input returns an empty wrapper whose customer_data
        /// is never set.
        /// </summary>
        public XenoOrderCustomerDataDTO MapXenoOrder(XenoOderInputDTO XenoOderInputDTO, LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
                Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Same nesting as the account payload: a wrapper, then customer_data, then a
                // customer_details list holding one order record.
                XenoOrderCustomerDataDTO XenoOrderCustomerDataDTO = new XenoOrderCustomerDataDTO();
                XenoOrderDataDTO XenoOrderDataDTO = new XenoOrderDataDTO();
                List<XenoOrderDTO> XenoOrderDTOList = new List<XenoOrderDTO>();
                List<XenoPaymentModeDTO> XenoPaymentModeDTOList = new List<XenoPaymentModeDTO>();
                List<XenoOderProductInputDTO> XenoOderProductInputDTOList = new List<XenoOderProductInputDTO>();
                List<XenoOrderMerchantAttributesDTO> XenoOrderMerchantAttributesDTOList = new List<XenoOrderMerchantAttributesDTO>();

                // A null input skips everything below, including the mobile check. It is therefore
                // posted as an empty wrapper rather than rejected.
                if (XenoOderInputDTO != null)
                {
                    // One order record carries the customer fields, the order totals, the bill
                    // details, and the payment and product lists.
                    XenoOrderDTO XenoOrderDTO = new XenoOrderDTO();
                    // These two lists are always attached to the order, so the payload carries
                    // payment_modes and product even when both are empty.
                    List<XenoPaymentModeDTO> XenoPaymentModeDTOList1 = new List<XenoPaymentModeDTO>();
                    List<XenoOrderProductDTO> XenoOrderProductDTO1 = new List<XenoOrderProductDTO>();

                    // The field copies below follow the same rule as account mapping: a field is
                    // skipped only when its value is exactly "".
                    if (XenoOderInputDTO.AcName != "")
                    {
                        XenoOrderDTO.name = XenoOderInputDTO.AcName;
                    }
                    if (XenoOderInputDTO.CountryName != "")
                    {
                        XenoOrderDTO.country = XenoOderInputDTO.CountryName;
                    }
                    if (XenoOderInputDTO.CityName != "")
                    {
                        XenoOrderDTO.city = XenoOderInputDTO.CityName;
                    }
                    if (XenoOderInputDTO.StateName != "")
                    {
                        XenoOrderDTO.state = XenoOderInputDTO.StateName;
                    }
                    if (XenoOderInputDTO.EMail != "")
                    {
                        XenoOrderDTO.email_id = XenoOderInputDTO.EMail;
                    }
                    if (XenoOderInputDTO.EntryFrom != "")
                    {
                        XenoOrderDTO.entryPoint = XenoOderInputDTO.EntryFrom;
                    }
                    if (XenoOderInputDTO.BranchCode != "")
                    {
                        XenoOrderDTO.store_id = XenoOderInputDTO.BranchCode;
                    }
                    // Orders require a mobile number. An empty one stops the mapping with
                    // MethodNotAllowedException before anything is sent, whereas account mapping
                    // sends "".
                    if (XenoOderInputDTO.Mobile != "")
                    {
                        XenoOrderDTO.number = XenoOderInputDTO.Mobile;
                    }
                    else
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Mobile Number is empty please check..");
                    }
                    if (XenoOderInputDTO.CurrencyCode != "")
                    {
                        XenoOrderDTO.currency_code = XenoOderInputDTO.CurrencyCode;
                    }
                    // Amounts and the discount are copied as strings with no parsing, so whatever
                    // text the input holds reaches the service unchanged.
                    if (XenoOderInputDTO.Amount != "")
                    {
                        XenoOrderDTO.amount = XenoOderInputDTO.Amount;
                    }
                    if (XenoOderInputDTO.Discount != "")
                    {
                        XenoOrderDTO.discount = XenoOderInputDTO.Discount;
                    }
                    if (XenoOderInputDTO.BillNo != "")
                    {
                        XenoOrderDTO.bill_number = XenoOderInputDTO.BillNo;
                    }
                    // The combined value and the separate date and time are copied independently.
                    // Each is sent only if its own input is not empty.
                    if (XenoOderInputDTO.BillDateTime != "")
                    {
                        XenoOrderDTO.order_datetime = XenoOderInputDTO.BillDateTime;
                    }
                    if (XenoOderInputDTO.BillDate != "")
                    {
                        XenoOrderDTO.order_date = XenoOderInputDTO.BillDate;
                    }
                    if (XenoOderInputDTO.BillTime != "")
                    {
                        XenoOrderDTO.order_time = XenoOderInputDTO.BillTime;
                    }
                    if (XenoOderInputDTO.Salutation != "")
                    {
                        // The salutation-to-gender rule is the same as in account mapping. Keep
                        // the lists in step.
                        if (XenoOderInputDTO.Salutation == "MR." || XenoOderInputDTO.Salutation == "THIRU.")
                        {
                            XenoOrderDTO.gender = "Male";
                        }
                        if (XenoOderInputDTO.Salutation == "MRS." || XenoOderInputDTO.Salutation == "SR." || XenoOderInputDTO.Salutation == "TMT." || XenoOderInputDTO.Salutation == "MS.")
                        {
                            XenoOrderDTO.gender = "Female";
                        }
                    }
                    // A null payment_modes list yields an empty list in the payload rather than a
                    // missing one. Each entry keeps its input order.
                    if (XenoOderInputDTO.payment_modes != null)
                    {
                        // Each input entry produces one output entry in the same position, even
                        // when all four of its fields are empty. A null entry in the list throws
                        // on its first field read and stops the mapping.
                        for (int j = 0; j < XenoOderInputDTO.payment_modes.Count; j++)
                        {
                            var XenoPaymentModeDTO = new XenoPaymentModeDTO();

                            if (XenoOderInputDTO.payment_modes[j].amount != "")
                            {
                                XenoPaymentModeDTO.amount = XenoOderInputDTO.payment_modes[j].amount;
                            }
                            if (XenoOderInputDTO.payment_modes[j].mode != "")
                            {
                                XenoPaymentModeDTO.mode = XenoOderInputDTO.payment_modes[j].mode;
                            }
                            if (XenoOderInputDTO.payment_modes[j].code != "")
                            {
                                XenoPaymentModeDTO.code = XenoOderInputDTO.payment_modes[j].code;
                            }
                            if (XenoOderInputDTO.payment_modes[j].currencyCode != "")
                            {
                                XenoPaymentModeDTO.currencyCode = XenoOderInputDTO.payment_modes[j].currencyCode;
                            }
                            XenoPaymentModeDTOList1.Add(XenoPaymentModeDTO);
                        }
                    }
                    if (XenoOderInputDTO.product != null)
                    {
                        // Products are mapped in input order. Each gets a new record and its own
                        // new attribute list, so attribute lists are never shared between
                        // products.
                        for (int i = 0; i < XenoOderInputDTO.product.Count; i++)
                        {
                            var XenoOrderProductDTO = new XenoOrderProductDTO();
                            List<XenoOrderMerchantAttributesDTO> XenoOrderMerchantAttributesDTOList1 = new List<XenoOrderMerchantAttributesDTO>();

                            if (XenoOderInputDTO.product[i].category_id != "")
                            {
                                XenoOrderProductDTO.category_id = XenoOderInputDTO.product[i].category_id;
                            }
                            if (XenoOderInputDTO.product[i].category_name != "")
                            {
                                XenoOrderProductDTO.category_name = XenoOderInputDTO.product[i].category_name;
                            }
                            if (XenoOderInputDTO.product[i].subcategory_id != "")
                            {
                                XenoOrderProductDTO.subcategory_id = XenoOderInputDTO.product[i].subcategory_id;
                            }
                            if (XenoOderInputDTO.product[i].subcategory_name != "")
                            {
                                XenoOrderProductDTO.subcategory_name = XenoOderInputDTO.product[i].subcategory_name;
                            }
                            if (XenoOderInputDTO.product[i].product_id != "")
                            {
                                XenoOrderProductDTO.product_id = XenoOderInputDTO.product[i].product_id;
                            }
                            if (XenoOderInputDTO.product[i].product_name != "")
                            {
                                XenoOrderProductDTO.product_name = XenoOderInputDTO.product[i].product_name;
                            }
                            if (XenoOderInputDTO.product[i].product_quantity != "")
                            {
                                XenoOrderProductDTO.product_quantity = XenoOderInputDTO.product[i].product_quantity;
                            }
                            if (XenoOderInputDTO.product[i].product_amount != "")
                            {
                                XenoOrderProductDTO.product_amount = XenoOderInputDTO.product[i].product_amount;
                            }
                            // The discount is copied with no empty-string check, so "" is sent as
                            // is.
                            XenoOrderProductDTO.product_discount = XenoOderInputDTO.product[i].product_discount;

                            if (XenoOderInputDTO.product[i].department_id != "")
                            {
                                XenoOrderProductDTO.department_id = XenoOderInputDTO.product[i].department_id;
                            }
                            if (XenoOderInputDTO.product[i].department_name != "")
                            {
                                XenoOrderProductDTO.department_name = XenoOderInputDTO.product[i].department_name;
                            }
                            if (XenoOderInputDTO.product[i].productMerchantAttributes != null)
                            {

                                // Attribute entries keep their input order. An entry whose name
                                // and value are both empty still adds an empty attribute record.
                                for (int k = 0; k < XenoOderInputDTO.product[i].productMerchantAttributes.Count; k++)
                                {
                                    var XenoOrderMerchantAttributesDTO = new XenoOrderMerchantAttributesDTO();
                                    if (XenoOderInputDTO.product[i].productMerchantAttributes[k].attribute_name != "")
                                    {
                                        XenoOrderMerchantAttributesDTO.attribute_name = XenoOderInputDTO.product[i].productMerchantAttributes[k].attribute_name;
                                    }

                                    if (XenoOderInputDTO.product[i].productMerchantAttributes[k].attribute_value != "")
                                    {
                                        XenoOrderMerchantAttributesDTO.attribute_value = XenoOderInputDTO.product[i].productMerchantAttributes[k].attribute_value;
                                    }
                                    XenoOrderMerchantAttributesDTOList1.Add(XenoOrderMerchantAttributesDTO);
                                }
                            }
                            // Every product gets an attribute list, which is empty when the input
                            // has none.
                            XenoOrderProductDTO.productMerchantAttributes = XenoOrderMerchantAttributesDTOList1;
                            XenoOrderProductDTO1.Add(XenoOrderProductDTO);

                        }
                    }
                    // The lists are attached after both loops finish, so they hold every mapped
                    // entry.
                    XenoOrderDTO.payment_modes = XenoPaymentModeDTOList1;
                    XenoOrderDTO.product = XenoOrderProductDTO1;
                    XenoOrderDTOList.Add(XenoOrderDTO);

                    // The order becomes the single entry of customer_details, and that list
                    // becomes customer_data.
                    XenoOrderDataDTO.customer_details = XenoOrderDTOList;
                    XenoOrderCustomerDataDTO.customer_data = XenoOrderDataDTO;
                }
                return XenoOrderCustomerDataDTO;
            }
            catch (Exception ex)
            {
                // This includes the missing-mobile exception, which is rethrown to XenoSaveOrder
                // unchanged in type.
                throw ex;
            }
            finally
            {

            }
        }

        /// <summary>
        /// This is the entry point for orders. It points the login at the configured database, maps
        /// the order, which may throw on a missing mobile, then posts it.
        /// </summary>
        public string XenoSaveOrder(string APIKey, XenoOderInputDTO XenoOderInputDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // Same config lookup and login overwrite as the account entry point. They run
                // before mapping, so the data-layer objects built from the login see the
                // configured database.
                string dbname = commonFunctionFrameDAL.ReadValueFromCommonConfig("XenoDataBase");
                LoginDTO.DatabaseName = dbname;
                LoginDTO.IsValidationRequired = 1;

                string XenoOderInput = "";

                XenoOrderCustomerDataDTO XenoOrderCustomerDataDTO = new XenoOrderCustomerDataDTO();
                // If mapping throws, the catch below rethrows the exception. No rollback happens
                // because the post has not started yet.
                XenoOrderCustomerDataDTO = MapXenoOrder(XenoOderInputDTO, LoginDTO);

                // The result is the message text of the first reply element.
                XenoOderInput = XenoOrderSave(APIKey, XenoOrderCustomerDataDTO, LoginDTO);

                return XenoOderInput;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        #endregion

        #region Customer V2 Order

        /// <summary>
        /// Posts a v2 order. It returns the message field of the single reply object, or "" if that
        /// field is absent.
        /// </summary>
        public string V2XenoOrderSave(string APIKey, V2XenoOrderDataDTO V2XenoOrderDataDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            string xenoAccountSave = "";
            // The merchant name is held in a local. It is not read from config or from the input.
            string MerchantName = "";
            try
            {
                // Every v2 request carries this fixed merchant name in the X-Merchant-Name header.
                MerchantName = "SAMPLEMERCHANT";
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Apart from the v2 segment in the path, the URL is built as in the legacy order
                // post: the same base URL and the same key in the query string.
                string url = commonFunctionFrameDAL.ReadValueFromCommonConfig("XenoServiceUrl") + "/api/xeno/external/v2/orders/add?api_key=" + APIKey;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(url);
                WebReq.Method = "POST";
                WebReq.Accept = "*/*";
                WebReq.ContentType = "application/json";
                WebReq.Timeout = 600000;

                // The header is added before GetRequestStream, because HttpWebRequest refuses
                // header changes once the request stream has been obtained.
                WebReq.Headers.Add("X-Merchant-Name", MerchantName);
                // The v2 payload has order_data at its top level, so the body's shape differs from
                // the legacy order even though the encoding steps are the same.
                string strQueryJson = commonFunctionFrameDAL.SerializeJson<V2XenoOrderDataDTO>(V2XenoOrderDataDTO);
                strQueryJson = strQueryJson.Replace("'", "\"");
                byte[] sentData = Encoding.UTF8.GetBytes(strQueryJson);
                byte[] AddressBytes = Encoding.UTF8.GetBytes(strQueryJson);

                WebReq.ContentLength = AddressBytes.Length;
                Stream stream = WebReq.GetRequestStream();
                stream.Write(sentData, 0, sentData.Length);
                stream.Close();

                string strMessage = "";
                // This empty object is replaced by the parsed reply. Here the reply has to be a
                // single JSON object, not an array as in the legacy order post.
                XenoV2ResponseDTO XenoV2ResponseDTO = new XenoV2ResponseDTO();
                try
                {
                    HttpWebResponse httpWebResponse = (HttpWebResponse)WebReq.GetResponse();
                    string statusCode = httpWebResponse.StatusDescription;
                    Stream responcestream = httpWebResponse.GetResponseStream();
                    Encoding encode = Encoding.GetEncoding(1252);
                    StreamReader streamReader = new StreamReader(responcestream, encode, true);

                    strMessage = streamReader.ReadToEnd();
                    XenoV2ResponseDTO = commonFunctionFrameDAL.JsonDeserializerString<XenoV2ResponseDTO>(strMessage);
                    xenoAccountSave = XenoV2ResponseDTO.message;
                }
                catch (WebException ex)
                {
                    // As in the other posts, an error reply becomes a plain Exception whose
                    // message is the body, and the outer catch rolls back.
                    strMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                    throw new Exception(strMessage);
                }
                // The message text is returned without checking any status in the reply.
                return xenoAccountSave;
            }
            catch (Exception ex)
            {
                // Any failure, whether an error reply or another exception, rolls back the login's
                // data-layer object before the rethrow.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds the v2 order payload. Customer details sit inside order_data.customer, not at the
        /// top level. A null input leaves order_data unset.
        /// </summary>
        public V2XenoOrderDataDTO V2MapXenoOrder(V2XenoOrderInputDTO XenoOrderInputDTO, LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
                Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The top-level wrapper has a single order_data field. The customer, payment
                // modes, products and customer attributes all hang off the order record.
                V2XenoOrderDataDTO V2XenoOrderDataDTO = new V2XenoOrderDataDTO();
                V2XenoOrderCustomerDTO V2XenoOrderCustomerDTO = new V2XenoOrderCustomerDTO(); //customer
                V2XenoOrderDTO V2XenoOrderDTO = new V2XenoOrderDTO(); //order_data
                List<XenoPaymentModeDTO> XenoPaymentModeDTOList = new List<XenoPaymentModeDTO>(); //payment_modes
                List<V2XenoOrderProductInputDTO> V2XenoOrderProductInputDTOList = new List<V2XenoOrderProductInputDTO>(); //products
                List<V2XenoOrderCustomerCustomAttributesDTO> V2XenoOrderCustomerCustomAttributesDTOList = new List<V2XenoOrderCustomerCustomAttributesDTO>(); //customer_custom_attributes

                // The order, the customer and the lists created here are the ones filled from the
                // input and attached at the end.
                V2XenoOrderDTO V2XenoOrderDTO2 = new V2XenoOrderDTO();
                V2XenoOrderCustomerDTO V2XenoOrderCustomerDTO2 = new V2XenoOrderCustomerDTO(); //customer
                List<XenoPaymentModeDTO> XenoPaymentModeDTOList1 = new List<XenoPaymentModeDTO>(); //payment_modes
                List<V2XenoOrderProductDTO> V2XenoOrderProductDTOList = new List<V2XenoOrderProductDTO>(); //products
                List<V2XenoOrderCustomerCustomAttributesDTO> V2XenoOrderCustomerCustomAttributesDTOList1 = new List<V2XenoOrderCustomerCustomAttributesDTO>();


                if (XenoOrderInputDTO != null)
                {
                    // Customer identity comes first: the country code, the account code sent as
                    // external_customer_id, and the phone number.
                    if (XenoOrderInputDTO.CountryCode != "")
                    {
                        V2XenoOrderCustomerDTO2.country_code = XenoOrderInputDTO.CountryCode;
                    }
                    // AcCode is the only source of external_customer_id. An empty code leaves the
                    // field at its default.
                    if (XenoOrderInputDTO.AcCode != "")
                    {
                        V2XenoOrderCustomerDTO2.external_customer_id = XenoOrderInputDTO.AcCode;
                    }
                    if (XenoOrderInputDTO.Mobile != "")
                    {
                        V2XenoOrderCustomerDTO2.phone_number = XenoOrderInputDTO.Mobile;
                    }
                    else
                    {
                        // phone_number is always present, as "" when there is no mobile. Unlike
                        // the legacy order mapping, this path does not reject an empty mobile.
                        V2XenoOrderCustomerDTO2.phone_number = "";
                    }
                    if (XenoOrderInputDTO.EMail != "")
                    {
                        V2XenoOrderCustomerDTO2.email_id = XenoOrderInputDTO.EMail;
                    }
                    if (XenoOrderInputDTO.AcName != "")
                    {
                        V2XenoOrderCustomerDTO2.name = XenoOrderInputDTO.AcName;
                    }
                    if (XenoOrderInputDTO.Salutation != "")
                    {
                        // Same salutation lists as the other two mappings. A salutation outside
                        // them leaves gender unset.
                        if (XenoOrderInputDTO.Salutation == "MR." || XenoOrderInputDTO.Salutation == "THIRU.")
                        {
                            V2XenoOrderCustomerDTO2.gender = "Male";
                        }
                        if (XenoOrderInputDTO.Salutation == "MRS." || XenoOrderInputDTO.Salutation == "SR." || XenoOrderInputDTO.Salutation == "TMT." || XenoOrderInputDTO.Salutation == "MS.")
                        {
                            V2XenoOrderCustomerDTO2.gender = "Female";
                        }
                    }
                    if (XenoOrderInputDTO.CountryName != "")
                    {
                        V2XenoOrderCustomerDTO2.country = XenoOrderInputDTO.CountryName;
                    }
                    if (XenoOrderInputDTO.CityName != "")
                    {
                        V2XenoOrderCustomerDTO2.city = XenoOrderInputDTO.CityName;
                    }
                    if (XenoOrderInputDTO.StateName != "")
                    {
                        V2XenoOrderCustomerDTO2.state = XenoOrderInputDTO.StateName;
                    }
                    if (XenoOrderInputDTO.PinCode != "")
                    {
                        V2XenoOrderCustomerDTO2.pincode = XenoOrderInputDTO.PinCode;
                    }
                    if (XenoOrderInputDTO.BirthDay != "")
                    {
                        // This exact date string is sent as an empty birthday. Any other non-empty
                        // value is passed through unchanged, in whatever format the input uses.
                        if (XenoOrderInputDTO.BirthDay == "01/01/1899")
                        {
                            V2XenoOrderCustomerDTO2.birthday = "";
                        }
                        else
                        {
                            V2XenoOrderCustomerDTO2.birthday = XenoOrderInputDTO.BirthDay;
                        }
                    }
                    if (XenoOrderInputDTO.Nationality != "")
                    {
                        V2XenoOrderCustomerDTO2.nationality = XenoOrderInputDTO.Nationality;

                    }
                    if (XenoOrderInputDTO.Language != "")
                    {
                        V2XenoOrderCustomerDTO2.language = XenoOrderInputDTO.Language;
                    }

                    // referralCode is always sent as "".
                    V2XenoOrderDTO2.referralCode = "";
                    if (XenoOrderInputDTO.CurrencyCode != "")
                    {
                        V2XenoOrderDTO2.currency_code = XenoOrderInputDTO.CurrencyCode;
                    }
                    if (XenoOrderInputDTO.NetAmount != "")
                    {
                        // The order amount is taken from NetAmount.
                        V2XenoOrderDTO2.amount = XenoOrderInputDTO.NetAmount;
                    }
                    // When NetGrossAmount is not empty, gross_amount is the literal "0" and the
                    // input value itself is not sent. When it is empty, gross_amount is left
                    // unset.
                    if (XenoOrderInputDTO.NetGrossAmount != "")
                    {
                        V2XenoOrderDTO2.gross_amount = "0";
                    }
                    // The same NetAmount test that set amount above also sets net_amount to "0".
                    // For example, NetAmount "250" gives amount "250" and net_amount "0".
                    if (XenoOrderInputDTO.NetAmount != "")
                    {
                        V2XenoOrderDTO2.net_amount = "0";
                    }
                    // The tax amount is the one order total copied through unchanged from its own
                    // input.
                    if (XenoOrderInputDTO.NetTaxAmount != "")
                    {
                        V2XenoOrderDTO2.tax_amount = XenoOrderInputDTO.NetTaxAmount;
                    }
                    if (XenoOrderInputDTO.OrderType != "")
                    {
                        V2XenoOrderDTO2.order_type = XenoOrderInputDTO.OrderType;
                    }
                    if (XenoOrderInputDTO.BillNo != "")
                    {
                        V2XenoOrderDTO2.bill_number = XenoOrderInputDTO.BillNo;
                    }
                    if (XenoOrderInputDTO.ReferenceBillNumber != "")
                    {
                        // reference_bill_number is copied only when the input has one, so an order
                        // without a reference bill does not set it.
                        V2XenoOrderDTO2.reference_bill_number = XenoOrderInputDTO.ReferenceBillNumber;
                    }
                    // BillDateTime only decides whether the field is set. The value itself is
                    // built from BillDate and BillTime: BillDate "d" and BillTime "t" give "d t",
                    // and a null BillTime gives "d " because null concatenates as empty.
                    if (XenoOrderInputDTO.BillDateTime != "")
                    {
                        V2XenoOrderDTO2.order_datetime = XenoOrderInputDTO.BillDate + " " + XenoOrderInputDTO.BillTime;
                    }
                    if (XenoOrderInputDTO.Discount != "")
                    {
                        V2XenoOrderDTO2.discount = XenoOrderInputDTO.Discount;
                    }
                    if (XenoOrderInputDTO.BranchCode != "")
                    {
                        V2XenoOrderDTO2.store_id = XenoOrderInputDTO.BranchCode;
                    }
                    if (XenoOrderInputDTO.EntryFrom != "")
                    {
                        V2XenoOrderDTO2.entryPoint = XenoOrderInputDTO.EntryFrom;
                    }
                   
                    // Channel, like the other order-level strings, is left unset when its input is
                    // "".
                    if (XenoOrderInputDTO.Channel != "")
                    {
                        V2XenoOrderDTO2.channel = XenoOrderInputDTO.Channel;
                    }

                    // Payment modes are mapped the same way as in the legacy order. A null list
                    // yields an empty list.
                    if (XenoOrderInputDTO.payment_modes != null)
                    {
                        for (int j = 0; j < XenoOrderInputDTO.payment_modes.Count; j++)
                        {
                            var XenoPaymentModeDTO = new XenoPaymentModeDTO();

                            if (XenoOrderInputDTO.payment_modes[j].amount != "")
                            {
                                XenoPaymentModeDTO.amount = XenoOrderInputDTO.payment_modes[j].amount;
                            }
                            if (XenoOrderInputDTO.payment_modes[j].mode != "")
                            {
                                XenoPaymentModeDTO.mode = XenoOrderInputDTO.payment_modes[j].mode;
                            }
                            if (XenoOrderInputDTO.payment_modes[j].code != "")
                            {
                                XenoPaymentModeDTO.code = XenoOrderInputDTO.payment_modes[j].code;
                            }
                            if (XenoOrderInputDTO.payment_modes[j].currencyCode != "")
                            {
                                XenoPaymentModeDTO.currencyCode = XenoOrderInputDTO.payment_modes[j].currencyCode;
                            }
                            XenoPaymentModeDTOList1.Add(XenoPaymentModeDTO);
                        }
                    }
                    if (XenoOrderInputDTO.product != null)
                    {
                        // Each input product becomes one v2 product with its own new attribute
                        // list, in input order.
                        for (int i = 0; i < XenoOrderInputDTO.product.Count; i++)
                        {
                            var V2XenoOrderProductDTO = new V2XenoOrderProductDTO();
                            List<XenoOrderMerchantAttributesDTO> XenoOrderMerchantAttributesDTOList = new List<XenoOrderMerchantAttributesDTO>();

                            if (XenoOrderInputDTO.product[i].category_id != "")
                            {
                                V2XenoOrderProductDTO.category_id = XenoOrderInputDTO.product[i].category_id;
                            }
                            if (XenoOrderInputDTO.product[i].category_name != "")
                            {
                                V2XenoOrderProductDTO.category_name = XenoOrderInputDTO.product[i].category_name;
                            }
                            if (XenoOrderInputDTO.product[i].subcategory_id != "")
                            {
                                V2XenoOrderProductDTO.subcategory_id = XenoOrderInputDTO.product[i].subcategory_id;
                            }
                            if (XenoOrderInputDTO.product[i].subcategory_name != "")
                            {
                                V2XenoOrderProductDTO.subcategory_name = XenoOrderInputDTO.product[i].subcategory_name;
                            }
                            if (XenoOrderInputDTO.product[i].product_id != "")
                            {
                                V2XenoOrderProductDTO.product_id = XenoOrderInputDTO.product[i].product_id;
                            }
                            if (XenoOrderInputDTO.product[i].product_name != "")
                            {
                                V2XenoOrderProductDTO.product_name = XenoOrderInputDTO.product[i].product_name;
                            }
                            if (XenoOrderInputDTO.product[i].product_quantity != "")
                            {
                                V2XenoOrderProductDTO.product_quantity = XenoOrderInputDTO.product[i].product_quantity;
                            }
                            if (XenoOrderInputDTO.product[i].product_net_amount != "")
                            {
                                // The product amount is taken from product_net_amount.
                                V2XenoOrderProductDTO.product_amount = XenoOrderInputDTO.product[i].product_net_amount;
                            }
                           
                            // product_net_amount is sent as "0" whenever the input net amount is
                            // not empty, while that input value goes to product_amount. For
                            // example, "99" gives product_amount "99" and product_net_amount "0".
                            if (XenoOrderInputDTO.product[i].product_net_amount != "")
                            {
                                V2XenoOrderProductDTO.product_net_amount = "0";
                            }
                            // Likewise, product_gross_amount is "0" when its input is not empty
                            // and unset when it is empty. The input value is not sent.
                            if (XenoOrderInputDTO.product[i].product_gross_amount != "")
                            {
                                V2XenoOrderProductDTO.product_gross_amount = "0";
                            }
                            if (XenoOrderInputDTO.product[i].product_tax_amount != "")
                            {
                                V2XenoOrderProductDTO.product_tax_amount = XenoOrderInputDTO.product[i].product_tax_amount;
                            }
                            // The product discount is copied with no empty-string check.
                            V2XenoOrderProductDTO.product_discount = XenoOrderInputDTO.product[i].product_discount;
                          
                            if (XenoOrderInputDTO.product[i].department_id != "")
                            {
                                V2XenoOrderProductDTO.department_id = XenoOrderInputDTO.product[i].department_id;
                            }
                            if (XenoOrderInputDTO.product[i].department_name != "")
                            {
                                V2XenoOrderProductDTO.department_name = XenoOrderInputDTO.product[i].department_name;
                            }
                            // Line item id, serial number and delivery type appear only in v2
                            // products, and each follows the same copy-if-not-empty rule.
                            if (XenoOrderInputDTO.product[i].product_line_item_id != "")
                            {
                                V2XenoOrderProductDTO.product_line_item_id = XenoOrderInputDTO.product[i].product_line_item_id;
                            }
                            if (XenoOrderInputDTO.product[i].product_serial_number != "")
                            {
                                V2XenoOrderProductDTO.product_serial_number = XenoOrderInputDTO.product[i].product_serial_number;
                            }
                            if (XenoOrderInputDTO.product[i].delivery_type != "")
                            {
                                V2XenoOrderProductDTO.delivery_type = XenoOrderInputDTO.product[i].delivery_type;
                            }
                            // The v2 input names this list product_merchant_attributes, and the
                            // output uses the same name, unlike the legacy
                            // productMerchantAttributes.
                            if (XenoOrderInputDTO.product[i].product_merchant_attributes != null)
                            {

                                for (int k = 0; k < XenoOrderInputDTO.product[i].product_merchant_attributes.Count; k++)
                                {
                                    var XenoOrderMerchantAttributesDTO = new XenoOrderMerchantAttributesDTO();
                                    if (XenoOrderInputDTO.product[i].product_merchant_attributes[k].attribute_name != "")
                                    {
                                        XenoOrderMerchantAttributesDTO.attribute_name = XenoOrderInputDTO.product[i].product_merchant_attributes[k].attribute_name;
                                    }

                                    if (XenoOrderInputDTO.product[i].product_merchant_attributes[k].attribute_value != "")
                                    {
                                        XenoOrderMerchantAttributesDTO.attribute_value = XenoOrderInputDTO.product[i].product_merchant_attributes[k].attribute_value;
                                    }
                                    XenoOrderMerchantAttributesDTOList.Add(XenoOrderMerchantAttributesDTO);
                                }
                            }
                            // Always attached, and empty when the product had no attributes.
                            V2XenoOrderProductDTO.product_merchant_attributes = XenoOrderMerchantAttributesDTOList;
                            V2XenoOrderProductDTOList.Add(V2XenoOrderProductDTO);
                        }
                    }

                    // Customer custom attributes are sent at order level, one record per input
                    // entry, and the list is empty when the input is null.
                    if (XenoOrderInputDTO.customer_custom_attributes != null)
                    {
                        for (int i = 0; i < XenoOrderInputDTO.customer_custom_attributes.Count; i++)
                        {
                            var V2XenoOrderCustomerCustomAttributesDTO = new V2XenoOrderCustomerCustomAttributesDTO();

                            // Each street, province and additional street value is copied only
                            // when not "", so an all-empty entry still adds an empty record.
                            if (XenoOrderInputDTO.customer_custom_attributes[i].street != "")
                            {
                                V2XenoOrderCustomerCustomAttributesDTO.street = XenoOrderInputDTO.customer_custom_attributes[i].street;
                            }
                            if (XenoOrderInputDTO.customer_custom_attributes[i].province != "")
                            {
                                V2XenoOrderCustomerCustomAttributesDTO.province = XenoOrderInputDTO.customer_custom_attributes[i].province;
                            }
                            if (XenoOrderInputDTO.customer_custom_attributes[i].additional_street != "")
                            {
                                V2XenoOrderCustomerCustomAttributesDTO.additional_street = XenoOrderInputDTO.customer_custom_attributes[i].additional_street;
                            }

                            V2XenoOrderCustomerCustomAttributesDTOList1.Add(V2XenoOrderCustomerCustomAttributesDTO);
                        }
                        
                    }

                    // The customer record is nested inside the order record. This is where the v2
                    // payload carries the customer details.
                    V2XenoOrderDTO2.customer = V2XenoOrderCustomerDTO2;

                    V2XenoOrderDTO2.payment_modes = XenoPaymentModeDTOList1;
                    V2XenoOrderDTO2.products = V2XenoOrderProductDTOList;

                    V2XenoOrderDTO2.customer_custom_attributes = V2XenoOrderCustomerCustomAttributesDTOList1;

                    // The order record filled above replaces the one created at the start and
                    // becomes the wrapper's order_data.
                    V2XenoOrderDTO = V2XenoOrderDTO2;
                    V2XenoOrderDataDTO.order_data = V2XenoOrderDTO;
                }
                // Returned with order_data unset when the input was null. The post then sends that
                // empty wrapper.
                return V2XenoOrderDataDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }
        }

        /// <summary>
        /// This is the entry point for v2 orders. It points the login at the configured database,
        /// maps the order, then posts it with the merchant header.
        /// </summary>
        public string V2XenoSaveOrder(string APIKey, V2XenoOrderInputDTO XenoOrderInputDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                string dbname = commonFunctionFrameDAL.ReadValueFromCommonConfig("XenoDataBase");
                // This changes the caller's LoginDTO in place, just as the other entry points do.
                LoginDTO.DatabaseName = dbname;
                LoginDTO.IsValidationRequired = 1;

                string V2XenoOrderInput = "";

                V2XenoOrderDataDTO V2XenoOrderDataDTO = new V2XenoOrderDataDTO();
                // This mapping has no missing-mobile check, so an order without a mobile is still
                // posted, with phone_number "".
                V2XenoOrderDataDTO = V2MapXenoOrder(XenoOrderInputDTO, LoginDTO);

                // The returned text is the message field of the single reply object, with no
                // status check.
                V2XenoOrderInput = V2XenoOrderSave(APIKey, V2XenoOrderDataDTO, LoginDTO);

                return V2XenoOrderInput;
            }
            catch (Exception ex)
            {
                // Config, mapping and posting failures all reach the caller here. Any rollback has
                // already run inside V2XenoOrderSave.
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
