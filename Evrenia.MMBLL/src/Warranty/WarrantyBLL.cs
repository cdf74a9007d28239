/*
 * Manages extended-warranty records: it inserts or updates warranty rows, mails acceptance links
 * for accepted warranties, applies the status change when such a link is followed, and returns one
 * warranty's details as JSON. WarrantyMailGenerate and WarrantyStatusUpdate work as a pair. The
 * first encrypts a warranty id, an expiry ten minutes ahead, an object type id and the database
 * name into the link's query string. The second decrypts those same four values, refuses the call
 * once the expiry has passed, and opens a data session on the decrypted database. Each method that
 * opens a data session rolls it back on failure and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Warranty;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
namespace Evrenia.MMBLL.Warranty
{
    public class WarrantyBLL : IWarrantyBLL
    {
        #region Warranty crud
        /// <summary>
        /// Saves a batch of warranty DTOs as Warranty POCOs in one data session. When GenericDal is
        /// null, the method opens its own session and commits it itself (commitstatus 1). When the
        /// caller passes a session, the caller owns the commit, so several saves can share one
        /// transaction. A failure here still rolls back the caller's session before rethrowing.
        /// </summary>
        public bool WarrantySave(List<TalraVia.DTO.Warranty.WarrantyDTO> WarrantyDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonDal = new CommonFunctionFrameDAL();
            try
            {
               
                // An empty list returns true at once, before any session is opened or any numbers
                // are reserved.
                if (WarrantyDTOs.Count == 0)
                {
                    return true;
                }
                else
                {
                    int commitstatus = 0;

                    if(GenericDal==null)
                    {
                        GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        commitstatus = 1;
                    }
                    AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                    // Reserves one number per DTO, including DTOs that already have an id, so the
                    // block always holds WarrantyDTOs.Count numbers from StartNumber on.
                    AutoNumberDTO = GenericDal.GetNumber(WarrantyDTOs.Count, "WARRANTY", LoginDTO);

                    for (int i = 0; i < WarrantyDTOs.Count; i++)
                    {
                        TalraVia.Poco.Warranty Warrantyrecord = new TalraVia.Poco.Warranty();
                        Warrantyrecord = CommonDal.GenericConversionDToToPoco<TalraVia.Poco.Warranty>(WarrantyDTOs[i]);
                        Warrantyrecord = GenericDal.StandardFieldAssiging<TalraVia.Poco.Warranty>("WARRANTY", Warrantyrecord, LoginDTO, true);
                        // A zero WarrantyId marks a new record, which takes the number at its own
                        // list index. With StartNumber 500, new DTOs at index 0 and 2 get 500 and
                        // 502 even when index 1 is an existing record; that record keeps its own
                        // id and 501 is left unused.
                        if (WarrantyDTOs[i].WarrantyId == 0)
                        {
                            Warrantyrecord.Id = (AutoNumberDTO.StartNumber + i);
                        }
                        else
                        {
                            Warrantyrecord.Id = WarrantyDTOs[i].WarrantyId;
                        }

                        // The same zero test picks the write path: new records go through
                        // SaveWithoutEvent and existing ones through SaveOrUpdate.
                        if (WarrantyDTOs[i].WarrantyId == 0)
                        {
                            GenericDal.SaveWithoutEvent<TalraVia.Poco.Warranty>(Warrantyrecord, LoginDTO);
                        }
                        else
                        {
                            GenericDal.SaveOrUpdate<TalraVia.Poco.Warranty>(Warrantyrecord, LoginDTO);
                        }
                    }

                    // Only a session this method created is committed here; a session passed in is
                    // left for its caller to commit.
                    if (commitstatus == 1)
                    {
                        GenericDal.Commit();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonDal = null;
            }
        }
        /// <summary>
        /// Applies the choice sent through an acceptance link built by WarrantyMailGenerate.
        /// WarrantyId, ValidTo, ObjectTypeId and ConnectionName must arrive encrypted by
        /// MailingDataEncrypt, because each is passed through MailingDataDecrypt first;
        /// IsEWAccepted arrives plain. On success it commits its own session and returns a fixed
        /// message.
        /// </summary>
        public string WarrantyStatusUpdate(string WarrantyId, int IsEWAccepted,string ValidTo, string ObjectTypeId, string ConnectionName)
        {


            IGenericLazyLoadingFrameDAL GenericLazyLoadingDal = null;
            LoginDTO LoginDTO = new LoginDTO();
            String QueryString = "";
            ICommonFunctionFrameDAL DLL = new CommonFunctionFrameDAL();
            string decryptvalidto = "";

            try
            {
                try
                {
                    WarrantyId = DLL.MailingDataDecrypt(WarrantyId.ToString());
                    decryptvalidto = DLL.MailingDataDecrypt(ValidTo);
                    ObjectTypeId = DLL.MailingDataDecrypt(ObjectTypeId);
                    ConnectionName = DLL.MailingDataDecrypt(ConnectionName);
                }
                catch (Exception ex)
                {
                    throw ex;
                }


                // ValidTo was written as the creation time plus ten minutes in dd-MMM-yyyy
                // HH:mm:ss form. A link made at 10:00:00 carries 10:10:00 and is refused from
                // 10:10:01 on. Both times come from the local clock through DateTime.Now.
                if (DateTime.Now > Convert.ToDateTime(decryptvalidto))
                {
                    throw new MethodNotAllowedException("Request does not fall in given time frame..Pl check another email for warranty..");
                }

                // The session is opened against the database named in the link, not from a
                // signed-in user, so the LoginDTO carries only the database name and the
                // validation flag.
                LoginDTO.DatabaseName = ConnectionName;
                LoginDTO.IsValidationRequired = 1;
                GenericLazyLoadingDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);





                QueryString = " UPDATE TWARRANTY SET ISEWACCEPTED=:isewaccepted where WARRANTYID=:warrantyid";
                // WarrantyId is parsed to an int before it goes into the SQL text. A value that is
                // not a whole number throws FormatException, and the update never runs.
                QueryString = QueryString.Replace(":warrantyid", int.Parse(WarrantyId.Trim()).ToString());
                // A flag of -1 is stored as 0; any other value is written exactly as given.
                if (IsEWAccepted == -1)
                {
                    QueryString = QueryString.Replace(":isewaccepted", "0");
                }
                else
                {
                    QueryString = QueryString.Replace(":isewaccepted", IsEWAccepted.ToString());
                }
                

                GenericLazyLoadingDal.ExceuteQuery(QueryString, LoginDTO);

                // This method always opens its own session, so it commits the update here.
                GenericLazyLoadingDal.Commit();

                return "Warranty Updated..";



            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingDal != null)
                {
                    GenericLazyLoadingDal.Rollback();
                }
                throw ex;
            }
            finally
            {

                GenericLazyLoadingDal = null;
                QueryString = null;
            }
        }

        /// <summary>
        /// Finds each warranty marked accepted and posts one mail event per row, each with a
        /// freshly built acceptance link. No warranty row is written here; the method only reads
        /// rows and posts events.
        /// </summary>
        public string WarrantyMailGenerate(string BaseUri,LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDal = null;

            String QueryString = "";
            IList<WarrantyMailDTO> WarrantyMailDTO = null;

            ICommonFunctionFrameDAL DLL = new CommonFunctionFrameDAL();
            string URI = "";

            
            try
            {
                string[] partsofbaseUri = BaseUri.Split('/');
                URI = partsofbaseUri[0] + "//" + partsofbaseUri[2];

                GenericLazyLoadingDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                

                // Joins each warranty to its document head, item, SKU, item category and brand,
                // the party, and the address of the document's party branch for one fixed address
                // object type. Only rows with ISEWACCEPTED equal to 1 are returned.
                QueryString = @"SELECT a.WARRANTYID as WarrantyId,
                    b.DOCUMENTNUMBER as DocumentNumber,
                    b.DOCUMENTDATE as DocumentDate,
                    c.ITEMCODE as ItemCode,
                    c.ITEMNAME as ItemName,
                    d.SKUCODE as SkuCode,
                    d.SKUNAME as SkuName,
                    f.MAIL as Mail,
                    f.MOBILE as Mobile,
                    g.PARTYCODE as PartyCode,
                    g.PARTYName as PartyName,
                    cat.ITEMCATEGORYNAME as CategoryName,
                    brand.ITEMBRANDNAME as BrandName,
                    c.ITEMDESCRIPTION as Description
            FROM   TWARRANTY a,
                    TMMHEAD b,
                    MITEM C,
                    MSKU d,
                    MPARTYBRANCH e ,
                    MADDRESS f,
                    MPARTY g,
                    MITEMCATEGORY cat,
                    MITEMBRAND brand
            WHERE  a.DOCUMENTID = b.DOCUMENTID
                    AND a.ITEMID = c.ITEMID
                    AND a.SKUID = d.SKUID 
                    and b.PARTYBRANCHID=e.PARTYBRANCHID
                    and e.PARTYBRANCHID=f.OBJECTID
                    and f.OBJECTTYPEID=-1899999839
                    and a.ISEWACCEPTED=1
                    and a.WARRANTYID<>-1 
                    AND b.PARTYID = g.PARTYID
                    AND c.CATEGORYID = cat.ITEMCATEGORYID
                    AND c.ITEMBRANDID = brand.ITEMBRANDID          
                    and a.WARRANTYID<>-1 
";
               
                

                WarrantyMailDTO = GenericLazyLoadingDal.ExceuteSelectQuery<WarrantyMailDTO>(QueryString, LoginDTO);


                GenericLazyLoadingDal.Commit();

                for (int i = 0; i < WarrantyMailDTO.Count; i++)
                {
                    // The date is preformatted as dd-MMM-yyyy, so the event payload carries a
                    // display string next to the raw date.
                    WarrantyMailDTO[i].DocumentDateStringFormat = WarrantyMailDTO[i].DocumentDate.ToString("dd-MMM-yyyy");
                    var EncryptedWarrantyId = DLL.MailingDataEncrypt(WarrantyMailDTO[i].WarrantyId.ToString());
                    // Each row gets its own expiry of now plus ten minutes, read at the moment
                    // that row is processed.
                    var validto = DateTime.Now;
                    validto = validto.AddMinutes(10);
                    var validtostring = validto.ToString("dd-MMM-yyyy HH:mm:ss");
                    var EncryptedValidto = DLL.MailingDataEncrypt(validtostring);
                    var EncryptedObjectTypeId = DLL.MailingDataEncrypt("-1396958061");
                    var EncryptedConnectionName = DLL.MailingDataEncrypt(LoginDTO.DatabaseName);
                    // Only the IsEWAccepted flag travels unencrypted, and it is fixed at 0. The
                    // other four values are the encrypted strings that WarrantyStatusUpdate
                    // decrypts.
                    WarrantyMailDTO[i].WarrantyApproveLink = URI + "/gb4/mms/MMHead.svc/Warranty/Status/Update/?WarrantyId=" + EncryptedWarrantyId
                        + "&IsEWAccepted=0&ValidTo=" + EncryptedValidto + "&ObjectTypeId=" + EncryptedObjectTypeId + "&ConnectionName=" + EncryptedConnectionName;
                    // The DTO, now holding its link and formatted date, goes to the event trigger.
                    // The method returns a fixed message whatever the number of rows found,
                    // including none.
                    DLL.PostEventTrigger(WarrantyMailDTO[i], -1399999399, LoginDTO, -1, -1, -1);
                }
                return "Warranty Mail posted..";
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingDal != null)
                {
                    GenericLazyLoadingDal.Rollback();
                }
                throw ex;
            }
            finally
            {

                GenericLazyLoadingDal = null;
                QueryString = null;

                WarrantyMailDTO = null;

                 DLL = null;

                
            }
        }

        /// <summary>
        /// Returns one warranty's mail data as JSON. It uses the same joins as WarrantyMailGenerate
        /// but filters by id and drops the accepted-flag condition. An id with no matching row
        /// gives the serialization of an empty list, not an error.
        /// </summary>
        public string WarrantyDataBasedonId(int WarrantyId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDal = null;

            String QueryString = "";
            IList<WarrantyMailDTO> WarrantyMailDTO = null;

            ICommonFunctionFrameDAL DLL = new CommonFunctionFrameDAL();
            string data = "";

            
            try
            {

                GenericLazyLoadingDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                
                QueryString = @"SELECT a.WARRANTYID     AS WarrantyId,
                b.DOCUMENTDATE   AS DocumentDate,
                b.DOCUMENTNUMBER AS DocumentNumber,
                c.ITEMCODE       AS ItemCode,
                c.ITEMNAME       AS ItemName,
                d.SKUCODE        AS SkuCode,
                d.SKUNAME        AS SkuName,
                f.MAIL           AS Mail,
                f.MOBILE         AS Mobile,
                g.PARTYCODE as PartyCode,
                g.PARTYName as PartyName,
                cat.ITEMCATEGORYNAME as CategoryName,
                brand.ITEMBRANDNAME as BrandName,
                c.ITEMDESCRIPTION as Description
            FROM   TWARRANTY a,
                TMMHEAD b,
                MITEM C,
                MSKU d,
                MPARTYBRANCH e,
                MADDRESS f,
                MPARTY g,
                MITEMCATEGORY cat,
                MITEMBRAND brand
            WHERE  a.DOCUMENTID = b.DOCUMENTID
                AND a.ITEMID = c.ITEMID
                AND a.SKUID = d.SKUID
                AND b.PARTYBRANCHID = e.PARTYBRANCHID
                AND e.PARTYBRANCHID = f.OBJECTID
                AND f.OBJECTTYPEID = -1899999839
                AND b.PARTYID = g.PARTYID
                AND c.CATEGORYID = cat.ITEMCATEGORYID
                AND c.ITEMBRANDID = brand.ITEMBRANDID 
                AND a.WARRANTYID=:warrantyid 
                and a.WARRANTYID<>-1 
";

                // WarrantyId is an int, so only its digits, and possibly a minus sign, go into the
                // query text.
                QueryString = QueryString.Replace(":warrantyid", WarrantyId.ToString());


                WarrantyMailDTO = GenericLazyLoadingDal.ExceuteSelectQuery<WarrantyMailDTO>(QueryString, LoginDTO);

                GenericLazyLoadingDal.Commit();

                for (int i = 0; i < WarrantyMailDTO.Count; i++)
                {
                    // Only the display date is filled here; no acceptance link is built.
                    WarrantyMailDTO[i].DocumentDateStringFormat = WarrantyMailDTO[i].DocumentDate.ToString("dd-MMM-yyyy");
                   
                }


                data = DLL.SerializeJosn(WarrantyMailDTO);
                return data;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingDal != null)
                {
                    GenericLazyLoadingDal.Rollback();
                }
                throw ex;
            }
            finally
            {

                GenericLazyLoadingDal = null;
                QueryString = null;

                WarrantyMailDTO = null;

                 DLL = null;


            }
        }

        #endregion
    }
}
