using System;
using System.Linq;
using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Newtonsoft.Json;

namespace Evrenia.AccountsBLL.Party
{
    /// <summary>
    /// Saves parties through the generic DAL; ids come from the auto-numbers PARTY, PARTYBRANCH
    /// and ADDRESS. A party code that exists already is refused.
    /// </summary>
    public class PartyBLL : IPartyBLL
    {
        readonly ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();

        public string SavePartyCustomized(CustomizedSimplePartyDTO CustomizedSimplePartyDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            CustomizedSimplePartyDTO p = CustomizedSimplePartyDTO;
            try
            {
                if (dal.TotalCountSql(Sql("select count(*) from MPARTY where PARTYCODE=':code'", "code", p.PartyCode), LoginDTO) > 0)
                {
                    throw new FoundException("Party " + p.PartyCode + " exists already.");
                }
                int currencyId = Id(dal, "select CURRENCYID from MCURRENCY where CURRENCYCODE=':code'", p.Currency, LoginDTO);
                int controlAccountId = Id(dal, "select ACCOUNTID from MACCOUNT where ACCOUNTCODE=':code'", p.ControlAccount, LoginDTO);
                int partyId = dal.GetNumber(1, "PARTY", LoginDTO).StartNumber;
                int branchId = dal.GetNumber(1, "PARTYBRANCH", LoginDTO).StartNumber;
                int addressId = dal.GetNumber(1, "ADDRESS", LoginDTO).StartNumber;
                dal.ExceuteQuery(Sql(@"insert into MADDRESS(ADDRESSID,ADDRESSLINE1,ADDRESSLINE2,ADDRESSLINE3,ADDRESSLINE4,ZIPCODE,CITYCODE,STATECODE,COUNTRYCODE,PHONENO,MOBILENO,EMAILID,WEBSITE)
values(:id,':l1',':l2',':l3',':l4',':zip',':city',':state',':country',':phone',':mobile',':mail',':web')",
                    "id", addressId, "l1", p.AddressLine1, "l2", p.AddressLine2, "l3", p.AddressLine3, "l4", p.AddressLine4, "zip", p.ZipCode, "city", p.City,
                    "state", p.State, "country", p.Country, "phone", p.PhoneNo, "mobile", p.MobileNo, "mail", p.Mailid, "web", p.Website), LoginDTO);
                dal.ExceuteQuery(Sql(@"insert into MPARTY(PARTYID,PARTYCODE,PARTYNAME,CODECATEGORY,ACCOUNTGROUPCODE,CONTROLACCOUNTID,ISACCOUNT,CURRENCYID,PAYMENTTERMS,TAXTYPE,GSTNUMBER,CREATEDBYID,CREATEDON,STATUS)
values(:id,':code',':name',':category',':group',:control,:isaccount,:currency,':terms',':tax',':gst',:user,CURRENT_TIMESTAMP,0)",
                    "id", partyId, "code", p.PartyCode, "name", p.PartyName, "category", p.CodeCategory, "group", p.AccountGroup, "control", controlAccountId,
                    "isaccount", p.PartyIsAccount, "currency", currencyId, "terms", p.PaymentTerms, "tax", p.TaxType, "gst", p.GST, "user", LoginDTO.UserId), LoginDTO);
                dal.ExceuteQuery(Sql(@"insert into MPARTYBRANCH(PARTYBRANCHID,PARTYBRANCHCODE,PARTYBRANCHNAME,PARTYID,DEFAULTADDRESSID,CURRENCYID,CREATEDBYID,CREATEDON,STATUS)
values(:id,':code',':name',:party,:address,:currency,:user,CURRENT_TIMESTAMP,0)",
                    "id", branchId, "code", p.PartyBranchCode, "name", p.PartyBranchName, "party", partyId, "address", addressId, "currency", currencyId, "user", LoginDTO.UserId), LoginDTO);
                dal.Commit();
                return JsonConvert.SerializeObject(new SuccessDTO { Id = partyId, Body = p.PartyCode });
            }
            catch (Exception)
            {
                dal.Rollback();
                throw;
            }
        }

        /// <summary>The id the select gives for the code; -1 where there is none.</summary>
        int Id(IGenericLazyLoadingFrameDAL Dal, string Select, string Code, LoginDTO LoginDTO)
        {
            var ids = Dal.ExceuteSelectQuery(Sql(Select, "code", Code), LoginDTO);
            return ids.Count == 0 ? -1 : Convert.ToInt32(ids[0]);
        }

        /// <summary>The SQL with its :name markers replaced by the values (name, value, ...), quotes doubled.</summary>
        string Sql(string Query, params object[] NamesAndValues)
        {
            string[] names = Enumerable.Range(0, NamesAndValues.Length / 2).Select(i => (string)NamesAndValues[2 * i]).ToArray();
            object[] values = Enumerable.Range(0, NamesAndValues.Length / 2).Select(i => NamesAndValues[2 * i + 1] is string s ? (object)s.Replace("'", "''") : NamesAndValues[2 * i + 1] ?? "").ToArray();
            return commonFunction.ChangedByNamedParam(Query, names, values);
        }
    }
}
