/*
 * Creates a party in one unit of work. A count query refuses a code already in MPARTY, and the
 * currency, control account, city, state and country codes are turned into ids through Id. Three
 * new ids are then drawn and the address, party and branch rows are inserted in that order,
 * followed by one commit. The ids are drawn before any insert because the rows point at one
 * another: the address names the branch, and the branch names both the party and the address. Any
 * exception, the duplicate-code one included, rolls the DAL back and is rethrown.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Newtonsoft.Json;

namespace Evrenia.AccountsBLL.Party
{
    /// <summary>
    /// Saves parties through the generic DAL; ids come from the auto-numbers PARTY, PARTYBRANCH
    /// and ADDRESS. A party code that exists already is refused. The branch's address is stored as
    /// the given SQL finds it: object type -1899999839 (party branch), the branch as its object.
    /// </summary>
    public class PartyBLL : IPartyBLL
    {
        public string SavePartyCustomized(CustomizedSimplePartyDTO CustomizedSimplePartyDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            CustomizedSimplePartyDTO p = CustomizedSimplePartyDTO;
            try
            {
                // The count comes back as a one-element list, and any count above 0 means the code
                // is taken. Parameters go as rows of name, SQL type and value, with every value as
                // a string.
                if (dal.ExceuteSelectQueryParameter<int>("select count(*) from MPARTY where PARTYCODE = @code", new string[,] { { "code", "varchar", p.PartyCode } }, LoginDTO)[0] > 0)
                {
                    throw new FoundException("Party " + p.PartyCode + " exists already.");
                }
                // Each lookup gives the first id its select returns, or -1 when the code has no
                // row; the -1 is carried into the inserts as it is.
                int currencyId = Id(dal, "select CURRENCYID from MCURRENCY where CURRENCYCODE = @code", p.Currency, LoginDTO);
                int controlAccountId = Id(dal, "select ACCOUNTID from MACCOUNT where ACCOUNTCODE = @code", p.ControlAccount, LoginDTO);
                int cityId = Id(dal, "select CITYID from MCITY where CITYCODE = @code", p.City, LoginDTO);
                // The state comes as its GST state code, as the POS pull looks it up.
                int stateId = Id(dal, "select STATEID from MSTATE where GSTSTATECODE = @code", p.State, LoginDTO);
                int countryId = Id(dal, "select COUNTRYID from MCOUNTRY where COUNTRYCODE = @code", p.Country, LoginDTO);
                // Each GetNumber call asks for a single number, so StartNumber is the id itself.
                int partyId = dal.GetNumber(1, "PARTY", LoginDTO).StartNumber;
                int branchId = dal.GetNumber(1, "PARTYBRANCH", LoginDTO).StartNumber;
                int addressId = dal.GetNumber(1, "ADDRESS", LoginDTO).StartNumber;
                // The insert runs through the select call with a returning clause, and the
                // returned id is not read because addressId is already known. The branch id
                // written here is only inserted as a branch further down, within the same unit of
                // work.
                dal.ExceuteSelectQueryParameter<int>(@"insert into MADDRESS(ADDRESSID,ADDRESSLINE1,ADDRESSLINE2,ADDRESSLINE3,ADDRESSLINE4,ZIPCODE,CITYID,STATEID,COUNTRYID,PHONE,MOBILE,MAIL,WEB,GSTIN,OBJECTTYPEID,OBJECTID)
values(@id,@l1,@l2,@l3,@l4,@zip,@city,@state,@country,@phone,@mobile,@mail,@web,@gstin,-1899999839,@branch) returning ADDRESSID",
                    new string[,] { { "id", "int", addressId.ToString() }, { "l1", "varchar", p.AddressLine1 }, { "l2", "varchar", p.AddressLine2 }, { "l3", "varchar", p.AddressLine3 },
                        { "l4", "varchar", p.AddressLine4 }, { "zip", "varchar", p.ZipCode }, { "city", "int", cityId.ToString() }, { "state", "int", stateId.ToString() },
                        { "country", "int", countryId.ToString() }, { "phone", "varchar", p.PhoneNo }, { "mobile", "varchar", p.MobileNo }, { "mail", "varchar", p.Mailid },
                        { "web", "varchar", p.Website }, { "gstin", "varchar", p.GST }, { "branch", "int", branchId.ToString() } }, LoginDTO);
                // CREATEDON comes from the database clock and STATUS starts at 0. PartyIsAccount
                // and the user id go as their ToString text under the int type.
                dal.ExceuteSelectQueryParameter<int>(@"insert into MPARTY(PARTYID,PARTYCODE,PARTYNAME,CODECATEGORY,ACCOUNTGROUPCODE,CONTROLACCOUNTID,ISACCOUNT,CURRENCYID,PAYMENTTERMS,TAXTYPE,CREATEDBYID,CREATEDON,STATUS)
values(@id,@code,@name,@category,@group,@control,@isaccount,@currency,@terms,@tax,@user,CURRENT_TIMESTAMP,0) returning PARTYID",
                    new string[,] { { "id", "int", partyId.ToString() }, { "code", "varchar", p.PartyCode }, { "name", "varchar", p.PartyName }, { "category", "varchar", p.CodeCategory },
                        { "group", "varchar", p.AccountGroup }, { "control", "int", controlAccountId.ToString() }, { "isaccount", "int", p.PartyIsAccount.ToString() },
                        { "currency", "int", currencyId.ToString() }, { "terms", "varchar", p.PaymentTerms }, { "tax", "varchar", p.TaxType }, { "user", "int", LoginDTO.UserId.ToString() } }, LoginDTO);
                // The branch takes the party's currency and points its default address at the
                // address row inserted first.
                dal.ExceuteSelectQueryParameter<int>(@"insert into MPARTYBRANCH(PARTYBRANCHID,PARTYBRANCHCODE,PARTYBRANCHNAME,PARTYID,DEFAULTADDRESSID,CURRENCYID,CREATEDBYID,CREATEDON,STATUS)
values(@id,@code,@name,@party,@address,@currency,@user,CURRENT_TIMESTAMP,0) returning PARTYBRANCHID",
                    new string[,] { { "id", "int", branchId.ToString() }, { "code", "varchar", p.PartyBranchCode }, { "name", "varchar", p.PartyBranchName }, { "party", "int", partyId.ToString() },
                        { "address", "int", addressId.ToString() }, { "currency", "int", currencyId.ToString() }, { "user", "int", LoginDTO.UserId.ToString() } }, LoginDTO);
                // Nothing is committed until all three rows are in, so a failure at any insert
                // leaves none of them.
                dal.Commit();
                // The result carries the new party id as Id and the party code as Body.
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
            // The code is bound as a varchar parameter named code, which every select passed here
            // uses. For example, a currency code with no row gives an empty list, so the result is
            // -1.
            List<int> ids = Dal.ExceuteSelectQueryParameter<int>(Select, new string[,] { { "code", "varchar", Code } }, LoginDTO);
            return ids.Count == 0 ? -1 : ids[0];
        }
    }
}
