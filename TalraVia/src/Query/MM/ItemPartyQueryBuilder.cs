/*
 * Holds the query texts used for item–party prices, price-revision and price-entry enquiries,
 * lead-time lists, price lists and an inventory savings analysis, all as public string constants.
 * Nothing here runs a query: a caller reads a constant, replaces its colon-prefixed tokens (ids,
 * dates and the :partyreplace, :fromreplace and :wherereplace fragments) with text, and executes
 * the result. Several listings come with a companion count(*) query written over the same joins
 * and filters, so a change to one usually has to be copied to the other. The first few constants
 * are object queries over mapped entities such as ItemParty and ItemPartyDetail; the rest are
 * plain SQL over the M and T tables.
 */
using System;
namespace TalraVia.Query.MM
{
    /// <summary>
    /// The class carries no instance state. Every member is a const, so callers read it as
    /// ItemPartyQueryBuilder.NAME without creating an object. Because C# copies const values into
    /// the assemblies that use them, changing a query text only takes effect in a caller once that
    /// caller is rebuilt.
    /// </summary>
    public class ItemPartyQueryBuilder
    {
        #region ItemPartyList Block

        /// <summary>
        /// Object query that returns ItemParty entities, inner-joined to their detail rows through
        /// the detail's ItemParty reference. An ItemParty with three detail rows therefore comes
        /// back three times, and one with no detail row does not come back at all. The text ends in
        /// the complete condition "and 1=1" followed by whitespace, so further "and ..." filters
        /// can be appended directly.
        /// </summary>
        public const string GET_ITEMPARTY = @"Select
					itemparty
			from  
					ItemParty itemparty,ItemPartyDetail itempartydetail 
			where  
                itempartydetail.ItemParty.Id=itemparty.Id and 1=1  
";
        /// <summary>
        /// Plain SQL that sets EFFECTIVETO on every MITEMPARTYDETAIL row of one item–party at once.
        /// Every row whose ITEMPARTYID matches is changed, not one chosen detail, which is the
        /// difference from UPDATE_ITEMPARTY_TODATE. The :itempartyid token is unquoted and takes a
        /// bare number. ':effectiveto' already sits inside quotes, so it must be replaced with the
        /// date text alone. If it is not replaced, the column is compared with the literal token
        /// text rather than a date.
        /// </summary>
        public const string UPDATE_ITEMPARTY_WITH_DETAILS = @"UPDATE
					MITEMPARTYDETAIL 
			SET  
					EFFECTIVETO=':effectiveto' 
			where  
                ITEMPARTYID=:itempartyid  
";
        /// <summary>
        /// Register of item–party price details whose validity overlaps the requested period: a
        /// detail is kept when it starts on or before the period end and ends on or after the
        /// period start. For a period from day 10 to day 20, a detail valid from day 5 to day 12 is
        /// kept and one starting on day 21 is dropped. The right join to the max(VERSION) subquery
        /// limits A to the newest version of each party/item pair, so versions 1, 2 and 3 yield
        /// only version 3's rows. STATUS values 0–5 and PARTYSTATUS values 0–2 map to letter codes;
        /// any other value gives null. The text mixes sums and MAX with plain columns and has no
        /// GROUP BY, so a GROUP BY over the plain columns must be appended after any filters.
        /// </summary>
        public const string GET_ITEM_PARTY_REGISTER = @"Select
            A.ITEMPARTYCODE as ItemPartyCode,A.ITEMPARTYNAME as ItemPartyName,
                A.PARTYID as PartyId,
                C.PARTYCODE as PartyCode,
                C.PARTYNAME as PartyName,
                A.ITEMID as ItemId,
                I.ITEMCODE as ItemCode,
                I.ITEMNAME as ItemName,
                I.ITEMDESCRIPTION as ItemDescription,
                B.RATEPERUOMID as RatePerUOMId,
                J.UOMCODE as UOMCode,
                B.CURRENCYID as CurrencyId,
                K.CURRENCYCODE as CurrencyCode,
                B.effectivefrom as EffectiveFrom,
                B.effectiveto as EffectiveTo,
            -- Added newly on 02/01/2018 as per ab sir sugesstion
            max(b.CURRENCYCONVERSION) as ConversionRate,
            case when a.STATUS =0 then 'P'
                when a.STATUS =1 then 'A'
                when a.STATUS =2 then 'D' 
                when a.STATUS =3 then 'AM' 
                when a.STATUS =4 then 'IA'
                when a.STATUS =5 then 'AR'
                end as Status,
        case when a.PARTYSTATUS  =0 then 'P'
                when a.PARTYSTATUS =1 then 'T'
                when a.PARTYSTATUS =2 then 'A' 
                end as PartyStatus,
                p.PROCESSCODE as ProcessCode,
                p.PROCESSNAME as ProcessName,
        --      h.DOCUMENTNUMBER as DocumentNumber,
        --      h.DOCUMENTDATE as DocumentDate,
        --
                sum(B.NetCost) as NetCost,
                sum(b.amountplus) as AmountPlus,
                sum(b.amountminus) as AmountMinus,
                MAX(B.RATE) as Rate,
            --   MAX(case when N.CHARGENATURE in ( 'DISCOUNT','Discount') then L.INPUTVALUE else 0 end) AS DiscountPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'DISCOUNT','Discount')  then L.CalculatedValue else 0 end) AS Discount,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.INPUTVALUE else 0 end) AS DutyPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.CalculatedValue else 0 end) AS DutyAmount,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.INPUTVALUE else 0 end) AS DutyClaimPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.CalculatedValue else 0 end) AS DutyClaimAmount,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.INPUTVALUE else 0 end) AS TaxPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.CalculatedValue else 0 end) AS TaxAmount,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.INPUTVALUE else 0 end) AS TaxClaimPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.CalculatedValue else 0 end) AS TaxClaimAmount,
                max(l.inputvalue) as InputValue,
                MAX(B.cost) as Cost,
                MAX(A.LEADDAYS) as LeadDays,
                MAX(A.LOTSIZE) as LotSize,
                MAX(A.VERSION) as Version
            from
                MITEMPARTY A 
                right outer join ( select IP.partyid,IP.itemid,max(IP.VERSION) as version from MITEMPARTY IP  group by  IP.partyid,IP.itemid) itemparty on ( itemparty.partyid = a.partyid and itemparty.itemid = a.itemid and itemparty.version = a.VERSION)
                ,MITEMPARTYDETAIL B
                LEFT OUTER JOIN tmmdetail d on (d.documentdetailid = b.documentdetailid)
                LEFT OUTER JOIN tmmhead h on (h.documentid = d.documentid)
                LEFT OUTER JOIN MITEMPARTYCHARGES L on (b.ITEMPARTYDETAILID = L.ITEMPARTYDETAILID)
            --   LEFT OUTER JOIN MCHARGE M on (b.CHARGESID = M.CHARGEID)
            --   LEFT OUTER JOIN MCHARGEDETAIL N on (M.CHARGEID = N.CHARGEID and L.FORMULAID = N.FORMULAID)
                ,MPARTY c,MITEM I,MUOM J,MCURRENCY K,mprocess p
            where
                a.ITEMPARTYID=b.ITEMPARTYID
                and c.PARTYID=a.PARTYID
                and I.ITEMID=a.ITEMID
            and a.processid=p.processid
                and b.RATEPERUOMID = J.UOMID
                and b.CURRENCYID = K.CURRENCYID
                and B.effectivefrom <= ':periodtodate' --  Reg this point 16800 date condition changed as per ab sir suggestion
                and B.effectiveto >= ':periodfromdate' 
";
        /// <summary>
        /// Gives the grand totals for the register above. The FROM and WHERE text is the same, but
        /// the only outputs are three sums with no plain columns, so the query yields a single row
        /// covering every matching detail. If no detail matches, that row holds nulls. Whatever
        /// filters are appended to the register should be appended here too; otherwise the totals
        /// describe a different set of rows.
        /// </summary>
        public const string GET_ITEM_PARTY_REGISTER_TOTAL = @"Select
                sum(B.NetCost) as TotalNetCost,
                sum(b.amountplus) as TotalAmountPlus,
                sum(b.amountminus) as TotalAmountMinus
            from
                MITEMPARTY A 
                right outer join ( select IP.partyid,IP.itemid,max(IP.VERSION) as version from MITEMPARTY IP  group by  IP.partyid,IP.itemid) itemparty on ( itemparty.partyid = a.partyid and itemparty.itemid = a.itemid and itemparty.version = a.VERSION)
                ,MITEMPARTYDETAIL B
                LEFT OUTER JOIN tmmdetail d on (d.documentdetailid = b.documentdetailid)
                LEFT OUTER JOIN tmmhead h on (h.documentid = d.documentid)
                LEFT OUTER JOIN MITEMPARTYCHARGES L on (b.ITEMPARTYDETAILID = L.ITEMPARTYDETAILID)
            --   LEFT OUTER JOIN MCHARGE M on (b.CHARGESID = M.CHARGEID)
            --   LEFT OUTER JOIN MCHARGEDETAIL N on (M.CHARGEID = N.CHARGEID and L.FORMULAID = N.FORMULAID)
                ,MPARTY c,MITEM I,MUOM J,MCURRENCY K,mprocess p
            where
                a.ITEMPARTYID=b.ITEMPARTYID
                and c.PARTYID=a.PARTYID
                and I.ITEMID=a.ITEMID
            and a.processid=p.processid
                and b.RATEPERUOMID = J.UOMID
                and b.CURRENCYID = K.CURRENCYID
                and B.effectivefrom <= ':periodtodate' --  Reg this point 16800 date condition changed as per ab sir suggestion
                and B.effectiveto >= ':periodfromdate' 
";
        /// <summary>
        /// Object query for a pick list, with one row per ItemPartyDetail carrying its parent's Id,
        /// Code and Name plus the detail Id. The Item, Party and Sku references are matched with
        /// plain equality conditions, which act as inner joins, so an ItemParty missing any of them
        /// is left out. The clause opens with "where 1=1", so every extra condition can be appended
        /// starting with "and".
        /// </summary>
        public const string GET_ITEMPARTY_PICKLIST = @"Select
                itemparty.Id as Id,
                itemparty.Code as Code,
                itemparty.Name as Name,
                itempartydetail.Id as DetailId

            from ItemParty itemparty, ItemPartyDetail itempartydetail, Item item, SKU sku, Party party
                where 1=1
                and itemparty.Id =itempartydetail.ItemParty.Id 
                and itemparty.Item.Id =item.Id 
                and itemparty.Party.Id =party.Id 
                and itemparty.Sku.Id =sku.Id 
";
        /// <summary>
        /// Object-language update that closes a single ItemPartyDetail, chosen by its Id, by
        /// setting EffectiveTo. Other details of the same ItemParty are untouched, unlike
        /// UPDATE_ITEMPARTY_WITH_DETAILS. ':todate' is already quoted, so it takes the bare date
        /// text, while :itempartydetailid takes a bare number.
        /// </summary>
        public const string UPDATE_ITEMPARTY_TODATE = @"UPDATE ItemPartyDetail itempartydetail SET itempartydetail.EffectiveTo=':todate' 
                where itempartydetail.Id=:itempartydetailid 
";
        /// <summary>
        /// For each item, returns the rate and effective-from date of the detail with the highest
        /// ITEMPARTYDETAILID. The subquery column aliased EFFECTIVEFROM holds that maximum detail
        /// id, not a date, and the outer query matches it against b.ITEMPARTYDETAILID.
        /// :partyreplace is spliced into the subquery's WHERE after an existing condition, so its
        /// text has to start with "and". Without a party condition the maximum is taken across all
        /// parties. For example, if item 12 has detail 40 under party 3 and detail 55 under party
        /// 8, detail 55 is returned.
        /// </summary>
        public const string GET_ITEMPARTY_DETAIL = @"Select
                a.ITEMID as ItemPartyItemId,b.EFFECTIVEFROM as ItemPartyDetailEffectiveFrom,b.RATE as ItemPartyDetailRateTemp 
            From
                MITEMPARTY a, MITEMPARTYDETAIL b, (
                select b.ITEMID,MAX(ITEMPARTYDETAILID) EFFECTIVEFROM from
                MITEMPARTYDETAIL a, MITEMPARTY b
            where a.ITEMPARTYID=b.ITEMPARTYID
                :partyreplace 
                group by  b.ITEMID
                ) sub
                where  1=1
                and a.ITEMPARTYID=b.ITEMPARTYID
                and a.ITEMID=sub.ITEMID
                and b.ITEMPARTYDETAILID=sub.EFFECTIVEFROM 
";

        #endregion

        #region Enquiry Block
        /// <summary>
        /// Lists lines of documents in status 0 or 1 that revise an existing purchase price. ipp is
        /// the item–party detail whose EFFECTIVETO falls on the day before the document date.
        /// Requiring ipp to exist keeps only lines that follow an earlier price period. Cost is the
        /// previous rate minus the new RATEFC, with nulls read as 0; an existing rate of 120 and a
        /// final rate of 100 give 20. Bill-to, ship-to, party-branch and OU addresses are
        /// inner-joined to city, country and region, so a document is dropped if any of those
        /// addresses lacks one. Each of the branch and OU addresses is picked by OBJECTID together
        /// with a fixed OBJECTTYPEID.
        /// </summary>
        public const string GET_PRICE_REVISION_LIST = @"select
                a.status as Status,   
                dept.DEPARTMENTCODE as DepartmentCode,
                dept.DEPARTMENTNAME as DepartmentName,
                a.documentid as DocumentId,
                a.documentnumber as DocumentNumber,
                a.documentdate as DocumentDate,
                p.partycode as PartyCode,
                p.Partyname as PartyName,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                ipp.effectivefrom PrevRevisionOn,
                ipp.rate  ExistingRate,
                b.ratefc FinalRate,
                isnull(ipp.rate,0) - ISNULL (b.ratefc,0) as Cost,
                cu.currencycode as CurrencyCode,
                u.uomcode as UOMCode,
                b.remarks as Remarks,
                a.REMARKS as HeaderRemarks , 
                ip.ITEMPARTYNAME as ItemPartyName, 
                ip.ITEMPARTYCODE as ItemPartyCode, 
                    b.TRANSACTIONQUANTITY as TransactionQuantity, 
                b.RATEFC as RateFC , 
                a.BILLTOADDRESSID as BillToAddressId,
                addrss.ADDRESSLINE1 as BillToAddressLine1,
                addrss.ADDRESSLINE2 as BillToAddressLine2,
                addrss.ADDRESSLINE3 as BillToAddressLine3,
                addrss.ADDRESSLINE4 as BillToAddressLine4,
                addrss.ADDRESSLINE5 as BillToAddressLine5,
                addrss.ZIPCODE as BillToAddressZipCode, 
                addrss.PHONE  as BillToAddressPhoneNo,
                addrss.MOBILE as BillToAddressMobileNo,
                addrss.MAIL as BillToAddressMail,
                addrss.VATTINNUMBER as BillToAddressVATTINNo,
                addrss.VATCSTNUMBER as BillToAddressVATCSTNo,
                addrss.PAN as BillToAddressPAN,
                addrss.TAN as BillToAddressTAN,
                addrss.SERVICETAXNUMBER as BillToAddressServiceTaxNo, 
                addrss.EXCISEDIVISION as BillToAddressExciseDivision, 
                addrss.EXCISERANGE as BillToAddressExciseRange, 
                addrss.EXCISECODENUMBER as BillToAddressExciseCodeNo, 
                addrss.EXCISENOTIFICATION as BillToAddressExciseNotification, 
                addrss.EXCISECIRCLE as BillToAddressExciseCircle, 
                addrss.EXCISECOLLECTRATE as BillToAddressExciseCollectrate, 
                addrss.EXCISEREGISTERNUMBER as BillToAddressExciseRegisterNo, 
                city.CITYID as BillToCityId, 
                city.CITYCODE as BillToCityCode, 
                city.CITYNAME as BillToCityName, 
                country.COUNTRYCODE as BillToCountryCode, 
                country.COUNTRYNAME as BillToCountryName, 
                region.REGIONCODE as BillToRegionCode, 
                region.REGIONNAME as BillToRegionName, 
 
                a.SHIPTOADDRESSID as ShipToAddressId, 
                address1.ADDRESSLINE1 as ShipToAddressLine1, 
                address1.ADDRESSLINE2 as ShipToAddressLine2, 
                address1.ADDRESSLINE3 as ShipToAddressLine3, 
                address1.ADDRESSLINE4 as ShipToAddressLine4, 
                address1.ADDRESSLINE5 as ShipToAddressLine5, 
                address1.ZIPCODE as ShipToAddressZipCode, 
                address1.PHONE as ShipToAddressPhoneNo, 
                address1.MOBILE as ShipToAddressMobileNo, 
                address1.MAIL as ShipToAddressMail, 
                address1.VATTINNUMBER as ShipToAddressVATTINNo, 
                address1.VATCSTNUMBER as ShipToAddressVATCSTNo, 
                address1.PAN as ShipToAddressPAN, 
                address1.TAN as ShipToAddressTAN, 
                address1.SERVICETAXNUMBER as ShipToAddressServiceTaxNumber, 
                address1.EXCISEDIVISION as ShipToAddressExciseDivision, 
                address1.EXCISERANGE as ShipToAddressExciseRange, 
                address1.EXCISECODENUMBER as ShipToAddressExciseCodeNumber, 
                address1.EXCISENOTIFICATION as ShipToAddressExciseNotification, 
                address1.EXCISECIRCLE as ShipToAddressExciseCircle,  
                address1.EXCISECOLLECTRATE as ShipToAddressExciseCollectrate, 
                address1.EXCISEREGISTERNUMBER as ShipToAddressExciseRegisterNo, 
                address1.FAX as ShipToAddressFax, 
                city1.CITYID as ShipToCityId, 
                city1.CITYCODE as ShipToCityCode, 
                city1.CITYNAME as ShipToCityName, 
                country1.COUNTRYCODE as ShipToCountryCode, 
                country1.COUNTRYNAME as ShipToCountryName, 
                region1.REGIONCODE as ShipToRegionCode, 
                region1.REGIONNAME as ShipToRegionName 
                , partybranchaddress.ADDRESSLINE1 as PartyBranchAddressLine1, 
                partybranchaddress.ADDRESSLINE2 as PartyBranchAddressLine2, 
                partybranchaddress.ADDRESSLINE3 as PartyBranchAddressLine3, 
                partybranchaddress.ADDRESSLINE4 as PartyBranchAddressLine4, 
                partybranchaddress.ADDRESSLINE5 as PartyBranchAddressLine5, 
                partybranchaddress.ZIPCODE as PartyBranchAddressZipCode, 
                partybranchaddress.PHONE as PartyBranchAddressPhoneNo, 
                partybranchaddress.MOBILE as PartyBranchAddressMobileNo, 
                partybranchaddress.FAX as PartyBranchAddressFax ,
                a.SHIPMENTTYPE as ShipmentTypeName ,
                a.PAYMENTTERMSREMARKS as PaymentTermRemarks, 
                ou.ORGANIZATIONUNITCODE as OuCode,
                ou.ORGANIZATIONUNITNAME as OuName,
                --   partybranchaddress.MAIL, 
                --   partybranchaddress.VATTINNUMBER, 
                --   partybranchaddress.VATCSTNUMBER, 
                --   partybranchaddress.PAN, 
                --   partybranchaddress.TAN, 
                --   partybranchaddress.SERVICETAXNUMBER, 
                --   partybranchaddress.EXCISEDIVISION, 
                --   partybranchaddress.EXCISERANGE, 
                --   partybranchaddress.EXCISECODENUMBER, 
                --   partybranchaddress.EXCISENOTIFICATION, 
                --   partybranchaddress.EXCISECIRCLE, 
                --   partybranchaddress.EXCISECOLLECTRATE, 
                --   partybranchaddress.EXCISEREGISTERNUMBER, 
                --   ouaddress.ADDRESSID as OUAddressId, 
                --   ouaddress.ADDRESSLINE1 as OUAddressLine1, 
                --   ouaddress.ADDRESSLINE2 as OUAddressLine2, 
                --   ouaddress.ADDRESSLINE3 as OUAddressLine3, 
                --   ouaddress.ADDRESSLINE4 as OUAddressLine4, 
                --   ouaddress.ADDRESSLINE5 as OUAddressLine5,  
                --   ouaddress.ZIPCODE, 
                --   ouaddress.PHONE, 
                --   ouaddress.MOBILE, 
                --   ouaddress.MAIL, 
                ouaddress.VATTINNUMBER as OUVATTINNo, 
                ouaddress.VATCSTNUMBER as OUVATCSTNo, 
                --   ouaddress.PAN, 
                --   ouaddress.TAN, 
                --   ouaddress.SERVICETAXNUMBER, 
                --   ouaddress.EXCISEDIVISION, 
                ouaddress.EXCISERANGE as OUExciseRange, 
                --   ouaddress.EXCISECODENUMBER, 
                --   ouaddress.EXCISENOTIFICATION, 
                --   ouaddress.EXCISECIRCLE, 
                --   ouaddress.EXCISECOLLECTRATE, 
                ouaddress.EXCISEREGISTERNUMBER as OUExciseRegisterNo 

            from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join mitempartydetail ipp on (ip.itempartyid =ipp.itempartyid and dateadd(d,-1,a.documentdate)=ipp.effectiveto)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                , mitem i , mparty p,mdepartment dept
                ,MPARTY party4,MPARTY party5,MPARTY partybranch1party
                ,maddress addrss,MADDRESS ouaddress,MADDRESS address1, MADDRESS partybranchaddress 
                ,MPARTYBRANCH partybranch1,MPARTYBRANCH partybranch2,MCOMPANY oucompany,MORGANIZATIONUNIT ou, MCITY city,MCOUNTRY country, MCITY city1,MCOUNTRY country1,MREGION region1,MREGION region, 
                MCITY partybranchaddresscity,MCOUNTRY partybranchaddresscountry,MREGION partybranchaddressregion,MCITY ouaddresscity,MCOUNTRY ouaddresscountry,MREGION ouaddressregion 


            where
                a.status in (0,1)
                and dept.DEPARTMENTID =a.DEPARTMENTID
                and partybranchaddress.OBJECTTYPEID = -1899999839 
                and partybranchaddress.OBJECTID = a.PARTYBRANCHID 
                and ouaddress.OBJECTTYPEID = -1899999977 
                and ouaddress.OBJECTID = a.OUID  
                and a.OUID = ou.OUID  
                and a.SHIPTOADDRESSID = address1.ADDRESSID  
                and a.SHIPTOPARTYID = party4.PARTYID 
                and a.PartyBranchId = partybranch1.PartyBranchId 
                and partybranch2.PARTYID = party5.PARTYID 
                and a.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID 
                and partybranch1.PARTYID = partybranch1party.PARTYID 
                and ou.COMPANYID = oucompany.COMPANYID 
                and a.BillToAddressId = addrss.ADDRESSID 
                and partybranchaddress.CITYID=partybranchaddresscity.CITYID 
                and partybranchaddress.COUNTRYID = partybranchaddresscountry.COUNTRYID 
                and partybranchaddress.STANDARDREGIONID = partybranchaddressregion.REGIONID 
                and ouaddress.CITYID=ouaddresscity.CITYID  
                and ouaddress.COUNTRYID = ouaddresscountry.COUNTRYID 
                and ouaddress.STANDARDREGIONID = ouaddressregion.REGIONID   
                and addrss.CITYID = city.CITYID 
                and addrss.COUNTRYID = country.COUNTRYID 
                and addrss.STANDARDREGIONID = region.REGIONID 
                and address1.CITYID = city1.CITYID  
                and address1.COUNTRYID = country1.COUNTRYID 
                and address1.STANDARDREGIONID = region1.REGIONID 
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and ipp.itempartydetailid  is not null
";
        /// <summary>
        /// Count for the price-revision list, using the same joins and WHERE conditions, so it
        /// counts the same document-line rows the list would return. Any filter appended to
        /// GET_PRICE_REVISION_LIST has to be appended here in the same form for the two results to
        /// agree.
        /// </summary>
        public const string GET_PRICE_REVISION_LIST_COUNT = @"select
            count(*)
                from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join mitempartydetail ipp on (ip.itempartyid =ipp.itempartyid and dateadd(d,-1,a.documentdate)=ipp.effectiveto)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                , mitem i , mparty p,mdepartment dept
                ,MPARTY party4,MPARTY party5,MPARTY partybranch1party
                ,maddress addrss,MADDRESS ouaddress,MADDRESS address1, MADDRESS partybranchaddress 
                ,MPARTYBRANCH partybranch1,MPARTYBRANCH partybranch2,MCOMPANY oucompany,MORGANIZATIONUNIT ou, MCITY city,MCOUNTRY country, MCITY city1,MCOUNTRY country1,MREGION region1,MREGION region, 
                MCITY partybranchaddresscity,MCOUNTRY partybranchaddresscountry,MREGION partybranchaddressregion,MCITY ouaddresscity,MCOUNTRY ouaddresscountry,MREGION ouaddressregion 


            where
                a.status in (0,1)
            and dept.DEPARTMENTID =a.DEPARTMENTID
                and partybranchaddress.OBJECTTYPEID = -1899999839 
                and partybranchaddress.OBJECTID = a.PARTYBRANCHID 
                and ouaddress.OBJECTTYPEID = -1899999977 
                and ouaddress.OBJECTID = a.OUID  
                and a.OUID = ou.OUID  
                and a.SHIPTOADDRESSID = address1.ADDRESSID  
                and a.SHIPTOPARTYID = party4.PARTYID 
                and a.PartyBranchId = partybranch1.PartyBranchId 
                and partybranch2.PARTYID = party5.PARTYID 
                and a.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID 
                and partybranch1.PARTYID = partybranch1party.PARTYID 
                and ou.COMPANYID = oucompany.COMPANYID 
                and a.BillToAddressId = addrss.ADDRESSID 
                and partybranchaddress.CITYID=partybranchaddresscity.CITYID 
                and partybranchaddress.COUNTRYID = partybranchaddresscountry.COUNTRYID 
                and partybranchaddress.STANDARDREGIONID = partybranchaddressregion.REGIONID 
                and ouaddress.CITYID=ouaddresscity.CITYID  
                and ouaddress.COUNTRYID = ouaddresscountry.COUNTRYID 
                and ouaddress.STANDARDREGIONID = ouaddressregion.REGIONID  
                and addrss.CITYID = city.CITYID 
                and addrss.COUNTRYID = country.COUNTRYID 
                and addrss.STANDARDREGIONID = region.REGIONID 
                and address1.CITYID = city1.CITYID  
                and address1.COUNTRYID = country1.COUNTRYID 
                and address1.STANDARDREGIONID = region1.REGIONID 
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and ipp.itempartydetailid  is not null 
";
        /// <summary>
        /// Lists type-0 item–party price details that are still valid on or after the given date.
        /// With a date of day 25, a detail ending on day 30 is kept and one ending on day 20 is
        /// dropped. The condition on branch.PARTYBRANCHID refers to head, which removes rows whose
        /// detail has no document even though head is left-joined. Sequence numbers the rows of
        /// each item/party pair 1, 2, 3 and so on. The order key equals the partition key, so which
        /// row gets which number is left to the database. The delivery row must match on all five
        /// route fields of the document head.
        /// </summary>
        public const string GET_MASTER_LIST_LEAD_TIME = @"select distinct
                i.PRICINGREFERENCENUMBER as PriceReferingNumber,
                e.employeecode as EmployeeCode,
                e.employeename as EmployeeName,
                i.itemcode as ItemCode,
                i.itemname as ItemName, 
                p.partycode as PartyCode,
                p.Partyname as PartyName,
            party.PARTYCODE  as HeadPartyCode,
                party.partyname as HeadPartyName,
                row_number() over (PARTITION BY ip.itemid,ip.partyid  order by  ip.itemid ) Sequence,   
                ipd.effectivefrom as EffectiveFrom,
                ipd.effectiveto as EffectiveTo,
                ipd.rate as Rate,
                cu.currencycode as CurrencyCode,
                u.uomcode as UOMCode ,
                ip.leaddays as LeadDays,
                ip.lotsize as LotSize,
                ip.PartyStatus as PartyStatus,   --(0.PENDING,1.TRIAL,2.APPROVED,3.REJECTED)
                i.PREPROCESSINGLEADTIME as PreProcessingLeadTime,
                i.POSTPROCESSINGLEADTIME as PostProcessingLeadTime,
                i.PROCESSINGLEADTIME as ProcessingLeadTime,ip.moq as MOQ,  
            ip.transitdays  as TransitDays, 
            CASE when ip.MODEOFDESPATCH =0 then 'Air' 
            when ip.MODEOFDESPATCH =0 then 'Sea' 
            when ip.MODEOFDESPATCH =0 then 'Road' 
            when ip.MODEOFDESPATCH =0 then 'Train' 
            else 'Person' End as ModeofDespatch, 
            head.DOCUMENTNUMBER as DocumentNumber, 
            head.DOCUMENTDATE as DocumentDate, 
            head.REMARKS as Remarks, 
            detail.REMARKS as DetailRemarks, 
            delivery.NOOFDAYS as NoofDays
            from
                mitemparty ip
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid)
            LEFT OUTER JOIN TMMDETAIL detail on(ipd.DOCUMENTDETAILID =detail.DOCUMENTDETAILID )
            left outer join TMMHEAD head on(detail.DOCUMENTID =head.DOCUMENTID )
            left outer join mparty party on(head.partyid=party.partyid)
                left outer join mcurrency cu on (ipd.currencyid=cu.currencyid)
                left outer join muom u on (ipd.rateperuomid=u.uomid)
            left outer join MDELIVERY delivery on (head.CountryId = delivery.FROMCOUNTRYID 
                        and head.ToCountryId = delivery.TOCOUNTRYID
                        and head.FromPortId = delivery.FROMPORTID
                        and head.ToPortId = delivery.TOPORTID
                        and head.ModeOfDelivery=delivery.ModeOfDelivery)
                , mitem i , mparty p, memployee e,MPARTYBRANCH branch
            where
                ip.itempartytype=0
                and ip.partyid=p.partyid
                and ip.itemid=i.itemid
                and i.procurementinchargeid=e.employeeid
                and branch.PARTYBRANCHID = head.PARTYBRANCHID
                and ipd.effectiveto>=':periodtodate' 
";
        /// <summary>
        /// Counts type-0 item–party detail rows whose EFFECTIVETO is on or after ':periodtodate'.
        /// Each detail is counted once per document line it joins to. The date token is quoted and
        /// must be replaced with the bare date text. The joins here are fewer than in
        /// GET_MASTER_LIST_LEAD_TIME, so a change to either text needs a look at the other.
        /// </summary>
        public const string GET_MASTER_LIST_LEAD_TIME_COUNT = @"select
            count(*)
                    from
                mitemparty ip
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid)
                LEFT OUTER JOIN TMMDETAIL detail on(ipd.DOCUMENTDETAILID =detail.DOCUMENTDETAILID )
            left outer join TMMHEAD head on(detail.DOCUMENTID =head.DOCUMENTID )
                left outer join mcurrency cu on (ipd.currencyid=cu.currencyid)
                left outer join muom u on (ipd.rateperuomid=u.uomid)
                , mitem i , mparty p, memployee e
            where
                    ip.itempartytype=0
                and ip.partyid=p.partyid
                and ip.itemid=i.itemid
                and i.procurementinchargeid=e.employeeid
                and ipd.effectiveto>=':periodtodate'
";
        /// <summary>
        /// Register of price-entry documents in status 0 or 1. The ipdm subquery counts detail rows
        /// per item–party, and isnull(ipdm.rev,0) &lt;= 1 keeps lines whose item–party has at most
        /// one detail row, or no item–party row at all. An item–party with two revisions is
        /// excluded. Charges come from VitemwiseCharges and are limited to non-zero input values
        /// with operation type 0 or 1. A line with three such charges therefore yields three rows,
        /// and a line with none yields one row whose charge columns are null.
        /// </summary>
        public const string GET_PRICE_ENTRY_REGISTER = @"select
                a.status as Status, --  status 0 can be shown as * (pending for approval)
                a.documentnumber as DocumentNumber,
                a.documentid as DocumentId,
                a.documentdate as DocumentDate,
                p.partycode as PartyCode,
                p.Partyname as PartyName,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                b.ratefc as RateFc,
                cu.currencycode as CurrencyCode,
                u.uomcode as UOMCode,
                ch.slno as SlNo,
                ch.FormulaPrintingName as FormulaName,
                ch.inputvalue as InputValue,
                Ch.ChargeNature as ChargeNature
            from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join (select itempartyid,count(itempartydetailid) rev  from mitempartydetail group by itempartyid) ipdm on (ip.itempartyid =ipdm.itempartyid)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                left outer join VitemwiseCharges Ch on (b.documentdetailid=ch.documentdetailid and inputvalue <> 0 and operationtype in (0,1))
                , mitem i , mparty p
            where
                a.status in (0,1)
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and isnull(ipdm.rev,0) <=1 
";
        /// <summary>
        /// Count for the price-entry register, using the same joins and revision filter. It also
        /// limits documents to those dated from ':periodfromdate' to ':periodtodate'; BETWEEN
        /// includes both ends. Both tokens are inside quotes and take bare date text.
        /// </summary>
        public const string GET_PRICE_ENTRY_REGISTER_COUNT = @"select
            count(*)
            from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join (select itempartyid,count(itempartydetailid) rev  from mitempartydetail group by itempartyid) ipdm on (ip.itempartyid =ipdm.itempartyid)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                left outer join VitemwiseCharges Ch on (b.documentdetailid=ch.documentdetailid and inputvalue <> 0 and operationtype in (0,1))
                , mitem i , mparty p
            where
                a.status in (0,1)
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and isnull(ipdm.rev,0) <=1
                    --  filters
                and a.documentdate between ':periodfromdate' and ':periodtodate' 
";
        #endregion

        /// <summary>
        /// Returns the rate of the detail for one party and item whose validity covers ':fromdate',
        /// together with the item's purchase UOM. BETWEEN is inclusive, so a detail valid from day
        /// 1 to day 10 matches a date of day 10. If no detail covers the date the result is empty.
        /// If two periods both cover it, two rows come back.
        /// </summary>
        public const string GET_ITEMPARTY_RATE = @"select b.RATE as ItemPartyDetailRateTemp,c.PURCHASEUOMID as PurchaseUOMId
            from 
                MITEMPARTY a ,MITEMPARTYDETAIL b,MITEM c 
            where a.ITEMPARTYID=b.ITEMPARTYID and a.ITEMID=c.ITEMID
                and a.PARTYID=:partyid
                and a.ITEMID=:itemid
                and ':fromdate' between b.EFFECTIVEFROM and  b.EFFECTIVETO 
";
        /// <summary>
        /// Returns only the item's PURCHASEUOMID, the same value that GET_ITEMPARTY_RATE gives as
        /// its second column. Because it reads MITEM alone, it returns a row for an existing item
        /// even when no item–party price covers the date. :itemid is an unquoted numeric token.
        /// </summary>
        public const string GET_UOM_ITEMMASTER = @"select c.PURCHASEUOMID as PurchaseUOMId
            from 
                MITEM c 
            where 1=1
                and c.ITEMID=:itemid 
";
        /// <summary>
        /// Object query that returns ItemPartyCharges entities for one party and item. It reaches
        /// party and item through the property path ItemPartyDetail.ItemParty, and keeps only
        /// charges whose detail's effective range includes ':fromdate'. The date token is quoted
        /// and takes bare date text; the two ids are unquoted.
        /// </summary>
        public const string GET_ITEMPARTY_CHARGE = @"select itempartycharges as ItemPartyCharges
             from 
                ItemPartyCharges itempartycharges
             where 1=1
                 and itempartycharges.ItemPartyDetail.ItemParty.Party.Id=:partyid
                 and itempartycharges.ItemPartyDetail.ItemParty.Item.Id=:itemid                
                 and ':fromdate' between itempartycharges.ItemPartyDetail.EffectiveFrom and itempartycharges.ItemPartyDetail.EffectiveFrom.EffectiveTo 
";
        /// <summary>
        /// For one party branch, OU and business transaction class, returns the duty transaction
        /// type (aliased TaxTypeId), the purchase payment term, the terms set and the incharge. The
        /// party-account-OU row must match the branch by both PARTYID and PARTYBRANCHID, so another
        /// branch's account row of the same party is not picked up. The tax-type detail is chosen
        /// by the branch's tax type plus the class. If any link is missing, the result is empty.
        /// </summary>
        public const string GET_TRANSACTIONTYPEID_PAYMENTTERMSID_NEW = @"select C.DUTYTRANSACTIONTYPEID  as  TaxTypeId,b.PURCHASEPAYMENTTERMID as PurchasePaymentTermId,b.PURCHASETERMSSETID as PurchaseTermsSetId,a.INCHARGEID as InchargeId
            from
                MPARTYBRANCH a, MPARTYACCOUNTOU b,MPARTYTAXTYPEDETAIL c
            where a.PARTYID=b.PARTYID
                and b.OUID=:ouid
                and A.TAXTYPEID=C.PARTYTAXTYPEID
                AND c.BIZTRANSACTIONCLASSID=:biztransactionclassid
                AND A.PARTYBRANCHID=:partybranchid
                AND A.PARTYBRANCHID=B.PARTYBRANCHID
";
        /// <summary>
        /// Lists each party that has a type-0 price for an item set up, with MASTERPLANMETHOD 0, in
        /// the given OUs. The subquery finds the highest detail id per item and party, and the
        /// outer query keeps that detail and joins the party. DISTINCT then collapses the result to
        /// one row per party. :ouid sits inside IN( ), so it can be replaced with a comma-separated
        /// id list, and it appears twice. The replace call strips every '/' from the name, turning
        /// "A/B Traders" into "AB Traders".
        /// </summary>
        public const string GET_DISTICNT_ITEMPARTY = @"SELECT 
                distinct a.PARTYID as PartyId,d.PARTYCODE as PartyCode,replace(d.PARTYNAME,'/','')  as PartyName
            FROM 
                MITEMPARTY a, MITEMPARTYDETAIL b ,Mitemou c,Mparty d, 
                (select
                MAX(B.ITEMPARTYDETAILID)ITEMPARTYDETAILID,A.ITEMID,A.PARTYID
                from 
                    MITEMPARTY a, MITEMPARTYDETAIL b , MITEMOU c 
                where a.ITEMID=c.ITEMID
                    and c.OUID in(:ouid ) and a.ITEMPARTYID=b.ITEMPARTYID and  c.MASTERPLANMETHOD=0 
                    --and b.EFFECTIVEFROM<=':todate'
                    -- and b.EFFECTIVETO>=':todate'
                    and a.ITEMPARTYTYPE=0 
                    GROUP BY A.ITEMID,A.PARTYID)SUB 
            WHERE  a.ITEMPARTYID=b.ITEMPARTYID
                AND A.ITEMID=SUB.ITEMID 
                AND A.PARTYID=SUB.PARTYID
                AND B.ITEMPARTYDETAILID=SUB.ITEMPARTYDETAILID
                and a.itemid=c.itemid and c.OUID in(:ouid )
                and a.partyid=d.partyid 
";
        /// <summary>
        /// Returns the tax transaction type and payment term for a party branch and a business
        /// transaction type. It walks from the transaction type to its class, then to the tax-type
        /// detail for that class under the branch's tax type. Unlike
        /// GET_TRANSACTIONTYPEID_PAYMENTTERMSID_NEW, it takes no OU and reads the payment term from
        /// the branch row itself.
        /// </summary>
        public const string GET_TRANSACTIONTYPEID_PAYMENTTERMSID_FOR_INTER = @"select b.TRANSACTIONTYPEID as  TaxTypeId,c.PURCHASEPAYMENTTERMID as PurchasePaymentTermId 
            from
                MPARTYTAXTYPE a, MPARTYTAXTYPEDETAIL b,MPARTYBRANCH c,MBIZTRANSACTIONCLASS BCLASS,MBIZTRANSACTIONTYPE BZT 
            where a.PARTYTAXTYPEID=b.PARTYTAXTYPEID
                and b.PARTYTAXTYPEID=c.TAXTYPEID
                and b.BIZTRANSACTIONCLASSID=BCLASS.BIZTRANSACTIONCLASSID
                and BZT.BIZTRANSACTIONCLASSID=BCLASS.BIZTRANSACTIONCLASSID
                and c.PARTYBRANCHID=:partybranchid
                and BZT.BIZTRANSACTIONTYPEID=:biztransactiontypeid
";
        #region PriceList Block
        /// <summary>
        /// Price-list rows from VPRICELIST valid on a single date: both the start and end are
        /// compared with ':periodtodate', so an entry from day 1 to day 31 is kept for a date of
        /// day 15. Item category, subcategory, group, brand, model, GST tariff and GST table are
        /// all inner-joined, so an item missing any of them is left out. :fromreplace follows the
        /// last table in FROM and has to begin with a comma or a join. :wherereplace follows the
        /// last condition and has to begin with "and". Either can be replaced with empty text.
        /// </summary>
        public const string GET_ITEM_PRICELIST = @"select 
                 vp.OUID as OuId,
                 ou.ORGANIZATIONUNITCODE as OrganizationUnitCode,
                 ou.ORGANIZATIONUNITNAME as OrganizationUnitName,
                 item.ITEMID as ItemId,
                 item.ITEMCODE as ItemCode,
                 item.ITEMNAME as ItemName,


                 item.categoryid as CategoryId,
                 item.subcategoryid as SubCategoryId,
                 item.itemgroupid as ItemGroupId,
                 item.itembrandid as ItemBrandId,
                 item.modelid as ModelId,

                  cat.itemcategorycode as CategoryCode,
                 scat.itemsubcategorycode as SubCategoryCode,
                 igroup.itemgroupcode as ItemGroupCode,
                 brand.itembrandcode as ItemBrandCode,
                 model.modelcode as ModelCode,

                  cat.itemcategoryName as CategoryName,
                 scat.itemsubcategoryName as SubCategoryName,
                 igroup.itemgroupName as ItemGroupName,
                 brand.itembrandName as ItemBrandName,
                 model.modelName as ModelName,

                 vp.EFFECTIVEFROM as EffectiveFromDate,
                 vp.EFFECTIVETO as EffectiveToDate,
                 vp.MRPRATE as MRPRate,
                 vp.ITEMCOST as Itemcost,
                 vp.BASICPURCHASERATE as BasicPurchaseRate,
                 vp.BASICSALESRATE as BasicSalesRate,
                 vp.BASICTRANSFERRATE as BasicTransferRate,
                 vp.REMARKS as Remarks,
                 vp.NETRATE as NetRate,
                 ptype.PRICELISTTYPEID as PriceListTypeId,
                 ptype.PRICELISTTYPECODE as PriceListTypeCode,
                 ptype.PRICELISTTYPENAME as PriceListTypeName,
                 vp.VERSIONSLNO as VersionSlNo,

                 vp.DISCOUNTPERCENT as DiscountPercent,
                 vp.DISCOUNTAMOUNT as DiscountAmount,
                 item.GSTTABLEID as GSTTableId,
                 item.GSTTARIFFID as GSTTariffId,
                 dt.DUTYTARIFFID as DutyTraiffId,
                 dt.DUTYTARIFFCODE as GSTTariffCode,
                 dt.DUTYTARIFFNAME as GSTTariffName,
                 dtable.DUTYTABLECODE as GSTTableCode,
                 dtable.DUTYTABLENAME as GSTTableName,
                 vp.RATE as Rate




             from 
                 VPRICELIST vp,
                 MITEM item,
                 MPRICELISTTYPE ptype,
                 MORGANIZATIONUNIT ou,
                 MDUTYTARIFF dt,
                 MDUTYTABLE dtable,
                 mitemcategory cat,
                 mitemsubcategory scat,
                 mitemgroup igroup,
                 mitembrand brand,
                 mmodel model
                  :fromreplace

             where
                 vp.ITEMID=item.ITEMID
                 and vp.OUID=ou.OUID
                 and vp.effectivefrom <= ':periodtodate'
                 and vp.effectiveto >= ':periodtodate'
                 and item.GSTTARIFFID=dt.DUTYTARIFFID
                 and item.GSTTABLEID=dtable.DUTYTABLEID
                 and vp.PRICELISTTYPEID=ptype.PRICELISTTYPEID
                 and item.CATEGORYID=cat.itemcategoryid
                 and item.subCATEGORYID=scat.itemsubCATEGORYID
                 and item.itemgroupid=igroup.itemgroupid
                 and item.itembrandid=brand.itembrandid
                 and item.modelid=model.modelid
                 :wherereplace
";
        /// <summary>
        /// Count for GET_ITEM_PRICELIST, with the same tables, date test and both splice tokens.
        /// The same :fromreplace and :wherereplace text must go into both queries for the count to
        /// match the rows.
        /// </summary>
        public const string GET_ITEM_PRICELIST_COUNT = @"select
                count(*)
            from 
                VPRICELIST vp,
                MITEM item,
                MPRICELISTTYPE ptype,
                MORGANIZATIONUNIT ou,
                MDUTYTARIFF dt,
                MDUTYTABLE dtable,
                mitemcategory cat,
                mitemsubcategory scat,
                mitemgroup igroup,
                mitembrand brand,
                mmodel model 
                :fromreplace

            where
                vp.ITEMID=item.ITEMID
                and vp.OUID=ou.OUID
                and vp.effectivefrom <= ':periodtodate'
                and vp.effectiveto >= ':periodtodate'
                and item.GSTTARIFFID=dt.DUTYTARIFFID
                and item.GSTTABLEID=dtable.DUTYTABLEID
                and vp.PRICELISTTYPEID=ptype.PRICELISTTYPEID
                and item.CATEGORYID=cat.itemcategoryid
                and item.subCATEGORYID=scat.itemsubCATEGORYID
                and item.itemgroupid=igroup.itemgroupid
                and item.itembrandid=brand.itembrandid
                and item.modelid=model.modelid
                :wherereplace
";
        /// <summary>
        /// Lists every item except ITEMID -1, once per SKU, with the MPRICELIST row valid at the
        /// server's current time and the stock position for that price row's OU. If there is no
        /// current price row, pricelist.OUID is null, so the stock join finds nothing and the
        /// quantities are null. An item with no SKU gets nulls in the price and stock columns. Flag
        /// columns read 0 as 'YES'. Tolerance type 0 gives 'NA', 1 gives '%' and any other value
        /// 'AMT'. Current price rows for two OUs produce two rows.
        /// </summary>
        public const string GET_ITEM_PRICELIST_WITH_STOCK_MRP = @"select  
                pricelist.OUID as OuId ,
                A.ITEMID as ItemId, 
                A.ITEMCODE as ItemCode, 
                A.ITEMNAME as ItemName, 
                sku.SKUNAME as SKUName , 
                F.UOMCODE as StockUOM, 
                G.UOMCODE as PurchaseUOM, 
                CASE WHEN A.ISMAKEORBUY=0 THEN 'MAKE' ELSE 'BUY' END MORB , 
                B.ITEMCATEGORYNAME as CategoryName,
                C.ITEMSUBCATEGORYNAME as SubCategoryName ,
                D.ITEMGROUPNAME as ItemGroupName, 
    
                J.ITEMBRANDNAME as ItemBrandName, 
                K.MODELNAME as ModelName , 
                E.MATERIALACCOUNTNAME as MaterialAccountName, 
                CASE WHEN ISSTOCKPOSTING=0 THEN 'YES' ELSE 'NO' END AS StockPosting, 
                CASE WHEN ISBATCHSTOCK=0 THEN 'YES' ELSE 'NO' END AS BatchStock, 
                CASE WHEN ISUNIQUEBATCH=0 THEN 'YES' ELSE 'NO' END AS UniqueBatch , 
                CASE WHEN TOLLERANCETYPE = 0 THEN 'NA' ELSE CASE WHEN TOLLERANCETYPE=1 THEN '%' ELSE 'AMT' END END AS TolleranceType, 
                TOLLERANCEVALUE as TolleranceValue, 
                LASTPURCHASERATE as Rate,
                H.DUTYTABLENAME as DutyTableName, 
                I.DUTYTARIFFNAME as SOLVOFEN, 
                pricelist.MRPRATE MRPRate, 
                pricelist.ITEMCOST as Itemcost,
                pricelist.BASICPURCHASERATE as BasicPurchaseRate,
                pricelist.BASICSALESRATE as BasicSalesRate,
                pricelist.BASICTRANSFERRATE as BasicTransferRate,
                stk.QUANTITY as Quantity , 
                stk.REJECTEDQUANTITY as RejectedQuantity 
                from MITEM A 
                left outer join MSKU sku on ( a.ITEMID=sku.ITEMID ) 
            --     left outer join VPRICELIST pricelist on ( a.ITEMID=pricelist.ITEMID and sku.SKUID=pricelist.SKUID ) 
                left outer join MPRICELIST pricelist 
            ON ( a.itemid = pricelist.itemid  
                AND sku.skuid = pricelist.skuid  
                and pricelist.EFFECTIVEFROM<=GETDATE() and pricelist.EFFECTIVETO>=GETDATE()  
                ) 
                left outer join TSTOCKPOSITION stk on (a.ITEMID=stk.itemid and sku.SKUID=stk.skuid and pricelist.OUID =stk.OUID ) , 
                MITEMCATEGORY B,MITEMSUBCATEGORY C,MITEMGROUP D,MMATERIALACCOUNT E,MITEMBRAND J,MMODEL K, 
                MUOM F,MUOM G,MDUTYTABLE H,MDUTYTARIFF I 
                where 1=1 
                AND A.CATEGORYID=B.ITEMCATEGORYID and a.itembrandid=J.itembrandid and a.MODELID=K.MODELID 
                AND A.SUBCATEGORYID=C.ITEMSUBCATEGORYID 
                AND A.ITEMGROUPID=D.ITEMGROUPID 
                AND A.MATERIALACCOUNTID=E.MATERIALACCOUNTID 
                AND A.STOCKUOMID =F.UOMID 
                AND A.PURCHASEUOMID =G.UOMID 
                AND A.GSTTARIFFID=I.DUTYTARIFFID 
                AND A.GSTTABLEID=H.DUTYTABLEID 
                and a.ITEMID <>-1 
";
        /// <summary>
        /// Count for GET_ITEM_PRICELIST_WITH_STOCK_MRP, with identical joins and conditions.
        /// Because the price join depends on GETDATE(), running the count and the row query at
        /// different moments around a price boundary can give different totals.
        /// </summary>
        public const string GET_ITEM_PRICELIST_WITH_STOCK_MRP_COUNT = @"select  
            count(*)
                from MITEM A
                left outer join MSKU sku on ( a.ITEMID=sku.ITEMID )
            --    left outer join VPRICELIST pricelist on ( a.ITEMID=pricelist.ITEMID and sku.SKUID=pricelist.SKUID )
                left outer join MPRICELIST pricelist
            ON ( a.itemid = pricelist.itemid 
                AND sku.skuid = pricelist.skuid 
                and pricelist.EFFECTIVEFROM<=GETDATE() and pricelist.EFFECTIVETO>=GETDATE() 
                ) 
                left outer join TSTOCKPOSITION stk on (a.ITEMID=stk.itemid and sku.SKUID=stk.skuid and pricelist.OUID =stk.OUID ) ,
                MITEMCATEGORY B,MITEMSUBCATEGORY C,MITEMGROUP D,MMATERIALACCOUNT E,MITEMBRAND J,MMODEL K,
                MUOM F,MUOM G,MDUTYTABLE H,MDUTYTARIFF I
                where 1=1
                AND A.CATEGORYID=B.ITEMCATEGORYID and a.itembrandid=J.itembrandid and a.MODELID=K.MODELID
                AND A.SUBCATEGORYID=C.ITEMSUBCATEGORYID
                AND A.ITEMGROUPID=D.ITEMGROUPID
                AND A.MATERIALACCOUNTID=E.MATERIALACCOUNTID
                AND A.STOCKUOMID =F.UOMID
                AND A.PURCHASEUOMID =G.UOMID
                AND A.GSTTARIFFID=I.DUTYTARIFFID
                AND A.GSTTABLEID=H.DUTYTABLEID
                and a.ITEMID <>-1 
";
        /// <summary>
        /// Pairs every organization unit with every product price category and every party price
        /// category through ON (1=1) joins, then attaches the matching discount row. Requiring
        /// DISCOUNTPRICEID to be non-null keeps only the combinations that actually have a
        /// discount, so 2 OUs, 3 categories and 4 party categories give 24 candidates and only the
        /// configured ones survive. Category ids of -1 are excluded. ISNULL turns a null percentage
        /// into 0.
        /// </summary>
        public const string GET_DISCOUNT_PRICE = @"select
                o.OUID as OuId,
                o.organizationunitcode as OrganizationUnitCode, 
                o.ORGANIZATIONUNITNAME as OrganizationUnitName, 
                i.pricecategoryid as PriceCategoryId,
                i.pricecategorycode as PriceCategoryCode, 
                i.pricecategoryname as PriceCategoryName,
                p.partypricecategoryid as PartyPriceCategoryId,
                p.partypricecategorycode as PartyPriceCategoryCode,  
                p.partypricecategoryname as PartyPriceCategoryName,
                ISNULL(PR.DISCOUNTPERCENTAGE,0) DiscountPercentage
   
            from
                morganizationunit o
                left outer join mpricecategory i on (1=1)
                left outer join mpartypricecategory p on (1=1)
                left outer join mdiscountprice pr on (i.pricecategoryid=pr.productpricecategoryid and p.partypricecategoryid=pr.partypricecategoryid and o.ouid=pr.ouid) 
   
            where
                1=1
                --AND :oufilter  THIS CAN BE CHANGED AS REQUIRED OR COMMENTED FOR ALL OU
                AND I.pricecategoryid <>-1
                AND P.partypricecategoryid <> -1
                AND PR.DISCOUNTPRICEID IS NOT NULL
";
        /// <summary>
        /// Purchase price list of type-0 item–party details whose validity covers the whole period:
        /// the detail must start on or before ':periodfromdate' and end on or after
        /// ':periodtodate'. For days 10 to 20, a detail from day 1 to day 15 is dropped. The item
        /// must have a duty-table detail for the tax type's duty transaction type, and that detail
        /// needs an addon row, even though no addon column is selected. MORGANIZATIONUNIT has no
        /// join condition, so each price row repeats once per organization unit, and OuId tells the
        /// copies apart.
        /// </summary>
        public const string GET_PURCHASE_PRICELIST = @"select
                p.PARTYID as PartyId,
                p.partycode as PartyCode,
                p.partyname as PartyName,
                i.ITEMID as ItemId,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                (b.rate)  as Rate,
                cu.currencycode as CurrencyCode,
                b.effectivefrom as EffectiveFromDate,
                b.effectiveto as EffectiveToDate,
                t.partytaxtypecode as PartyTaxTypeCode,
                t.partytaxtypename as PartyTaxTypeName,
                --dta.bed as BED,
                --dta.cvd as CVD,
                --dta.bcd as BCD,
                --dta.aduty as ADUTY, commented as it is hardcoded
                ouunit.OUID as OuId,      
                mic.ITEMCATEGORYID as ItemCategoryId,
                misc.ITEMSUBCATEGORYID as ItemSubCategoryId,
                brand.ITEMBRANDID as ItemBrandId,
                model.MODELID as ModelId,
                grp.ITEMGROUPID as ItemGroupId,
                a.VERSION as Version


            from
                mitemparty a,
                mitempartydetail b,
                mparty p,
                mitem i,
                mcurrency cu,
                mpartybranch pb,
                mpartytaxtype t,
                mpartytaxtypedetail td,
                mdutytable d,
                mdutytabledetail dt,
                mdutytabledetailaddon dta,
                MITEMCATEGORY mic,
                MITEMSUBCATEGORY misc,
                MMODEL model,
                MITEMBRAND brand,
                MITEMGROUP grp,
                MORGANIZATIONUNIT ouunit

            where
                a.itempartyid=b.itempartyid
                and a.itemid=i.itemid
                and a.partyid=p.partyid
                and p.partyid=pb.partyid
                and pb.partybranchtype=0
                and b.currencyid=cu.currencyid
                and pb.taxtypeid=t.partytaxtypeid
                and t.partytaxtypeid=td.partytaxtypeid and td.biztransactionclassid= -1799999923 --pur invoice class 
                and i.dutytableid=d.dutytableid
                and d.dutytableid=dt.dutytableid and dt.transactiontypeid = td.dutytransactiontypeid
                and dt.dutytabledetailid=dta.dutytabledetailid
                and i.CATEGORYID = mic.ITEMCATEGORYID
                and i.SUBCATEGORYID = misc.ITEMSUBCATEGORYID
                and i.ITEMBRANDID = brand.ITEMBRANDID
                and i.ITEMGROUPID = grp.ITEMGROUPID
                and i.MODELID = model.MODELID
                and a.itempartytype = 0   -- purchase
                and b.effectivefrom <= ':periodfromdate' --  as on date
                and b.effectiveto >= ':periodtodate'
";
        #endregion

        #region Inventory Analysis

        /// <summary>
        /// T-SQL batch that first copies the OU and date tokens into variables; :ouid takes a bare
        /// number and the dates take bare text. Subquery c nets quantities per item, SKU and
        /// description, adding class -1799999917 rows and subtracting -1799999916 rows, and keeps
        /// only positive totals. IP takes each party's lowest rate among details overlapping the
        /// range. With a quantity of 10, a rate of 4 and a purchase rate of 5: CurrentValue 40,
        /// OldValue 50, Savings 10, SavingPercent 100 − 125 = −25. An item repeats once per pricing
        /// party and once per type-0 branch of that party.
        /// </summary>
        public const string GET_HAL_INVENTORY = @"Declare @fromdate date
                Declare @Todate date
                Declare @ouid int
                Set @ouid = :ouid
                Set @fromdate = ':periodfromdate'
                Set @todate = ':periodtodate'
                select
                c.itemid as ItemId, c.skuid as SkuId, c.productdescription as ProductDescription,
                i.itemcode as  ItemCode,i.itemname as ItemName,s.skucode as SkuCode,s.skuname as SkuName,c.ConsumedQuantity Quantity,
                u.uomcode as UOMCode,u.uomname as UOMName,
                ip.rate as Rate, ip.currencyid as CurrencyId, cu.currencycode as CurrencyCode,
                round(c.ConsumedQuantity * ip.rate ,2 ) CurrentValue,
                i.purchaseRate OldRate,
                round(c.ConsumedQuantity * i.purchaserate ,2 ) OldValue,
                (100-(round(c.ConsumedQuantity * i.purchaserate ,2 )/round(c.ConsumedQuantity * ip.rate ,2 ))*100) as SavingPercent,
                round(c.ConsumedQuantity * i.purchaserate ,2 ) - round(c.ConsumedQuantity * ip.rate ,2 ) Savings
            from
                (
                select
                ib.itemid,
                ib.skuid,
                ib.productdescription,
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) ConsumedQuantity
                from
                tmmhead ia,
                tmmdetail ib,
                mbiztransactiontype ic
                where
                ia.documentid = ib.documentid
                and ia.biztransactiontypeid = ic.biztransactiontypeid
                and ic.biztransactionclassid in (-1799999917 ,-1799999916 ) --issue and issue return
                and ia.status in (0,1)
                and ia.ouid = @ouid
                and ia.documentdate between @fromdate and @todate
                -- and ib.delivery =
                group by
                ib.itemid, ib.skuid, ib.productdescription
                having
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) >0
                ) c ,
                mitem i,
                msku s,
                muom u,
                (select
                ip.partyid,ip.itemid,ip.skuid,min(ipd.rate) rate, max(ipd.currencyid) currencyid
                from
                mitemparty ip,
                mitempartydetail ipd

                where
                ip.itempartyid = ipd.itempartyid
                --and  ip.itempartytype = 1 
                and  ipd.effectivefrom <= @todate and ipd.effectiveto   >= @fromdate
                group by
                ip.partyid,ip.itemid,ip.skuid )  IP,
                mcurrency cu,
                MPARTYBRANCH PB 
            where
                c.itemid = i.itemid
                and  c.skuid  = s.skuid
                and  i.stockuomid = u.uomid
                and  c.itemid   = ip.itemid
                and  c.skuid    = ip.skuid
                and  ip.currencyid = cu.currencyid
                and  IP.PARTYID = PB.PARTYID
                and  PB.PARTYBRANCHTYPE =  0 
";
        /// <summary>
        /// Count for GET_HAL_INVENTORY, built from the same variable setup, netting subquery,
        /// lowest-rate subquery and joins. Each item repeats per pricing party and branch here as
        /// well, so the count matches the number of rows the analysis returns.
        /// </summary>
        public const string GET_HAL_INVENTORY_COUNT =
               @"Declare @fromdate date
                Declare @Todate date
                Declare @ouid int
                Set @ouid = :ouid
                Set @fromdate = ':periodfromdate'
                Set @todate = ':periodtodate'
                select
		    count(*)
                from
                (
                select
                ib.itemid,
                ib.skuid,
                ib.productdescription,
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) ConsumedQuantity
                from
                tmmhead ia,
                tmmdetail ib,
                mbiztransactiontype ic
                where
                ia.documentid = ib.documentid
                and ia.biztransactiontypeid = ic.biztransactiontypeid
                and ic.biztransactionclassid in (-1799999917 ,-1799999916 ) --issue and issue return
                and ia.status in (0,1)
                and ia.ouid = @ouid
                and ia.documentdate between @fromdate and @todate
                -- and ib.delivery =
                group by
                ib.itemid, ib.skuid, ib.productdescription
                having
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) >0
                ) c ,
                mitem i,
                msku s,
                muom u,
                (select
                ip.partyid,ip.itemid,ip.skuid,min(ipd.rate) rate, max(ipd.currencyid) currencyid
                from
                mitemparty ip,
                mitempartydetail ipd

                where
                ip.itempartyid = ipd.itempartyid
                --and  ip.itempartytype = 1 Sales
                and  ipd.effectivefrom <= @todate and ipd.effectiveto   >= @fromdate
                group by
                ip.partyid,ip.itemid,ip.skuid )  IP,
                mcurrency cu,
                MPARTYBRANCH PB 
            where
                c.itemid = i.itemid
                and  c.skuid  = s.skuid
                and  i.stockuomid = u.uomid
                and  c.itemid   = ip.itemid
                and  c.skuid    = ip.skuid
                and  ip.currencyid = cu.currencyid
                and  IP.PARTYID = PB.PARTYID
                and  PB.PARTYBRANCHTYPE =  0
";
        #endregion


        #region
        /// <summary>
        /// Empty constructor. The class has no instance state, so creating an instance gives access
        /// to nothing that the type name does not already provide.
        /// </summary>
        public ItemPartyQueryBuilder()
        {

        }
        #endregion
    }
}
