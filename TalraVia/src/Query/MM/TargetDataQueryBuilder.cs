/*
 * Holds SQL text for target data, duty tariff versions and target shares as string constants, so
 * nothing here opens a connection or runs a query. LOAD_TARDETDATA and LOAD_TARDETDATA_COUNT share
 * one FROM and WHERE body: the first returns a row for each target and dimension combination, and
 * the second counts those rows. The :name placeholders must be filled in the text before the SQL
 * runs. Some of them, such as ':fromdate', sit inside SQL string literals, where a bound parameter
 * would not be seen. Both target queries need the same values to stay in agreement.
 */
namespace TalraVia.Query.MM
{
    public class TargetDataQueryBuilder
    {
        /// <summary>
        /// The constructor does nothing. Every member is a const string reached through the type
        /// name, so no instance is needed to use them.
        /// </summary>
        public TargetDataQueryBuilder()
        {
        }

        /// <summary>
        /// Each mtarget row is cross joined with every master table. The where clause then keeps,
        /// for each dimension, the real members (id not -1) when the target's itemlevelid or
        /// splittypeid names that dimension, and only the -1 row when it does not. Take a target
        /// whose level code appears in both the category and brand tests, split by department, with
        /// 3 categories, 4 brands and 2 departments: it yields 3 × 4 × 2 = 24 rows, given one -1
        /// row in each other table. Amount comes from the matching vwtargetdata row, or 0 when
        /// there is none.
        /// </summary>
        public const string LOAD_TARDETDATA = @"select 
            a.itemlevelid as ItemLevelId, 
            a.splittypeid as SplitTypeId, 
            a.targetid as TargetId, 
            isnull(ci.itemid,-1) itemid,ci.itemcode as ItemCode,ci.itemname as ItemName, 
            isnull(d.itemcategoryid,-1) itemcategoryid,d.itemcategorycode as ItemCategoryCode,d.itemcategoryname as ItemCategoryName, 
            isnull(e.itemsubcategoryid,-1) itemsubcategoryid,e.itemsubcategorycode as ItemSubCategoryCode,e.itemsubcategoryname as ItemSubCategoryName, 
            isnull(f.itembrandid,-1) itembrandid,f.itembrandcode as BrandCode,f.itembrandname as BrandName, 
            isnull(g.itemgroupid,-1) itemgroupid,g.itemgroupcode as ItemGroupCode,g.itemgroupname as ItemGroupName, 
            isnull(h.counterid,-1) counterid,h.countercode as CounterCode,h.countername as CounterName, 

            isnull(i.departmentid,-1) departmentid,i.departmentcode as DepartmentCode,i.departmentname as DepartmentName, 
            isnull(j.costcenterid,-1) costcenterid,j.costcentercode as CostCenterCode,j.costcentername as CostCenterName, 
            isnull(k.allocationid,-1) allocationid,k.allocationshortname as AllocationShortName,k.allocationname as AllocationName, 
            isnull(l.partyid,-1) partyid,l.partycode as PartyCode,l.partyname as PartyName, 
            isnull(m.employeeid,-1) employeeid,m.employeecode as EmployeeCode,m.employeename as EmployeeName, 

            isnull(b.amount ,0) Amount 
            from 
                mtarget  a 
                left outer join vwtargetdata b on ( 
                a.targetid=b.targetid 
                and b.ouid =:ouid                                       --selected ouid 
                and b.gbperioddetailid  =:gbperioddetailid              --if applicable
                and b.fromdate= cast(':fromdate' as date)                                --if applicable
                and b.todate  = cast(':todate' as date)                                  --if applicable
                )  
                , mitemou c 
                , mitem ci 
                , mitemcategory d 
                , mitemsubcategory e 
                , mitembrand  f 
                , mitemgroup   g 
                , mcounter  h 

                , mdepartment  i 
                , vwcostcenter  j  
                , mallocation  k 
                , mparty  l 
                , memployee m 

                where 
                1=1 
                and ( 
                (a.itemlevelid in (-1199999925)  and c.ouid=:ouid and c.itemid<>-1 and c.ITEMID=ci.itemid)      -- selected ouid
                or 
                (a.itemlevelid NOT in (-1199999925) and c.itemid=-1 and c.OUID=-1 and c.ITEMID=ci.itemid) 
                ) 

                and ( 
                (a.itemlevelid  in (-1199999924,-1199999919) and d.itemcategoryid<>-1)      --category, cat brand
                or 
                (a.itemlevelid  NOT in (-1199999924,-1199999919) and d.itemcategoryid=-1) 
                ) 
                and ( 
                (a.itemlevelid  in (-1199999922) and e.itemsubcategoryid<>-1) 
                or 
                (a.itemlevelid  NOT in (-1199999922) and e.itemsubcategoryid=-1) 
                ) 
                and ( 
                (a.itemlevelid  in (-1199999921,-1199999919) and f.itembrandid<>-1)     --brand and catbrand
                or 
                (a.itemlevelid  NOT in (-1199999921,-1199999919) and f.itembrandid=-1) 
                )  

                and ( 
                (a.itemlevelid  in (-1199999923) and g.itemgroupid<>-1)  
                or 
                (a.itemlevelid  NOT in (-1199999923) and g.itemgroupid=-1) 
                )    
                and ( 
                (a.itemlevelid  in (-1199999920) and h.ouid=:ouid and h.counterid<>-1)  
                or 
                (a.itemlevelid  NOT in (-1199999920) and h.counterid=-1) 
                )          

               -- till here Itemlevel based and from here..split based

                and ( 
                (a.splittypeid  in (-1199999915) and i.departmentid<>-1) 
                or 
                (a.splittypeid  NOT in (-1199999915) and i.departmentid=-1) 
                )   

                and  ( 
                (a.splittypeid in (-1199999917) and j.costcategoryid=a.costcategoryid and j.costcenterid<>-1) 
                or 
                (a.splittypeid NOT in (-1199999917) and j.costcenterid=-1)  
                ) 

                and  ( 
                (a.splittypeid in (-1199999916) and k.allocationtypeid=a.allocationtypeid and k.allocationid<>-1)   
                or 
                (a.splittypeid NOT in (-1199999916) and k.allocationid=-1)  
                ) 

                and ( 
                (a.splittypeid  in (-1199999914) and l.partyid<>-1)  
                or 
                (a.splittypeid  NOT in (-1199999914) and l.partyid=-1) 
                )    

                and ( 
                (a.splittypeid  in (-1199999913) and m.employeeid<>-1)  
                or 
                (a.splittypeid  NOT in (-1199999913) and m.employeeid=-1) 
                )
";

        /// <summary>
        /// Its FROM and WHERE text is a copy of LOAD_TARDETDATA, so an edit to one must be made to
        /// the other, or the count stops matching the rows loaded. The filters on b sit inside the
        /// ON clause so that targets with no data row for the given ouid, period and dates still
        /// survive the outer join. For the item level, c must be a mitemou row of the selected
        /// ouid, joined to its mitem row. Counters are also tied to the selected ouid, cost centres
        /// to the target's costcategoryid and allocations to its allocationtypeid.
        /// </summary>
        public const string LOAD_TARDETDATA_COUNT = @"select 
           Count(*) 
           from 
               mtarget  a 
               left outer join vwtargetdata b on ( 
               a.targetid=b.targetid 
               and b.ouid =:ouid                                       --selected ouid 
               and b.gbperioddetailid  =:gbperioddetailid              --if applicable
               and b.fromdate= cast(':fromdate' as date)                                --if applicable
               and b.todate  = cast(':todate' as date)                                  --if applicable
               )  
               , mitemou c 
               , mitem ci 
               , mitemcategory d 
               , mitemsubcategory e 
               , mitembrand  f 
               , mitemgroup   g 
               , mcounter  h 

               , mdepartment  i 
               , vwcostcenter  j  
               , mallocation  k 
               , mparty  l 
               , memployee m 

               where 
               1=1 
               and ( 
               (a.itemlevelid in (-1199999925)  and c.ouid=:ouid and c.itemid<>-1 and c.ITEMID=ci.itemid)      -- selected ouid
               or 
               (a.itemlevelid NOT in (-1199999925) and c.itemid=-1 and c.OUID=-1 and c.ITEMID=ci.itemid) 
               ) 

               and ( 
               (a.itemlevelid  in (-1199999924,-1199999919) and d.itemcategoryid<>-1)      --category, cat brand
               or 
               (a.itemlevelid  NOT in (-1199999924,-1199999919) and d.itemcategoryid=-1) 
               ) 
               and ( 
               (a.itemlevelid  in (-1199999922) and e.itemsubcategoryid<>-1) 
               or 
               (a.itemlevelid  NOT in (-1199999922) and e.itemsubcategoryid=-1) 
               ) 
               and ( 
               (a.itemlevelid  in (-1199999921,-1199999919) and f.itembrandid<>-1)     --brand and catbrand
               or 
               (a.itemlevelid  NOT in (-1199999921,-1199999919) and f.itembrandid=-1) 
               )  

               and ( 
               (a.itemlevelid  in (-1199999923) and g.itemgroupid<>-1)  
               or 
               (a.itemlevelid  NOT in (-1199999923) and g.itemgroupid=-1) 
               )    
               and ( 
               (a.itemlevelid  in (-1199999920) and h.ouid=:ouid and h.counterid<>-1)  
               or 
               (a.itemlevelid  NOT in (-1199999920) and h.counterid=-1) 
               )          

              -- till here Itemlevel based and from here..split based

               and ( 
               (a.splittypeid  in (-1199999915) and i.departmentid<>-1) 
               or 
               (a.splittypeid  NOT in (-1199999915) and i.departmentid=-1) 
               )   

               and  ( 
               (a.splittypeid in (-1199999917) and j.costcategoryid=a.costcategoryid and j.costcenterid<>-1) 
               or 
               (a.splittypeid NOT in (-1199999917) and j.costcenterid=-1)  
               ) 

               and  ( 
               (a.splittypeid in (-1199999916) and k.allocationtypeid=a.allocationtypeid and k.allocationid<>-1)   
               or 
               (a.splittypeid NOT in (-1199999916) and k.allocationid=-1)  
               ) 

               and ( 
               (a.splittypeid  in (-1199999914) and l.partyid<>-1)  
               or 
               (a.splittypeid  NOT in (-1199999914) and l.partyid=-1) 
               )    

               and ( 
               (a.splittypeid  in (-1199999913) and m.employeeid<>-1)  
               or 
               (a.splittypeid  NOT in (-1199999913) and m.employeeid=-1) 
               )
";




        /// <summary>
        /// WithEffectTo becomes the supplied :todate, unless that date is earlier than the row's
        /// WithEffectFrom. In that case it becomes WithEffectFrom, so the range never ends before
        /// it starts. For example, with WithEffectFrom on day 10 and :todate on day 5, WithEffectTo
        /// is set to day 10. The row is chosen by Id matching :dutytariffversion, so exactly one
        /// version is targeted when Id is unique.
        /// </summary>
        public const string UPDATE_DUTYTARIFFVERSION_TODATE = @"UPDATE DutyTariffVersion DutyTariffVersion SET DutyTariffVersion.WithEffectTo= case when  cast(':todate' as date)<  DutyTariffVersion.WithEffectFrom then DutyTariffVersion.WithEffectFrom  else ':todate' end 
             where DutyTariffVersion.Id=:dutytariffversion
"; 


        /// <summary>
        /// Inner joins tie each tariff version detail to its version, its tariff, its duty table
        /// and the GCM row named by the tariff's DUTYDRAWBACKID. The result is one row per version
        /// detail. A tariff whose drawback id has no GCM row returns nothing. Nothing restricts the
        /// tariff or version, and the trailing 1=1 lets further conditions each start with and.
        /// </summary>
        public const string GET_DUTYTARIFFDETAILS = @"select 
                dt.DUTYTARIFFID as DutyTariffId, 
                dt.DUTYTARIFFCODE as DutyTariffCode, 
                dt.DUTYTARIFFNAME as DutyTariffName, 
                dt.DUTYDRAWBACKID as DutyDrawBackId, 
                dt.REMARKS as DutyTariffRemarks, 
                dt.TARIFFTYPE as DutyTariffTariffType, 
                dt.SORTORDER as DutyTariffSortOrder, 
                dt.STATUS as DutyTariffStatus, 
                dt.VERSION as DutyTariffVersion, 
                dtv.DUTYTARIFFVERSIONID as DutyTariffVersionId, 
                dtv.WITHEFFECTFROM as DutyTariffVersionWithEffectFrom, 
                dtv.WITHEFFECTTO as DutyTariffVersionWithEffectTo, 
                dtv.STATUS as DutyTariffVersionStatus, 
                dtv.VERSION as DutyTariffVersionVersion, 
                dtvd.DUTYTABLEID as DutyTableId, 
                duty.DUTYTABLECODE as DutyTableCode, 
                duty.DUTYTABLENAME as DutyTableName, 
                gcm.GCMCODE as DutyDrawBackCode, 
                gcm.GCMNAME as DutyDrawBackName 
                from 
                MDUTYTARIFF dt, 
                MDUTYTARIFFVERSION dtv, 
                MDUTYTARIFFVERSIONDETAIL dtvd, 
                MDUTYTABLE duty, 
                MGCM gcm 
                where 
                1=1 and dtv.DUTYTARIFFVERSIONID=dtvd.DUTYTARIFFVERSIONID 
                and dt.DUTYTARIFFID=dtvd.DUTYTARIFFID 
                and duty.DUTYTABLEID=dtvd.DUTYTABLEID 
                and dt.DUTYDRAWBACKID=gcm.GCMID
";


        /// <summary>
        /// The query yields one row per share, reached through its target data row to the owning
        /// target. Shares whose target data or target row is missing are left out, since all three
        /// tables are inner joined.
        /// </summary>
        public const string GET_TARGETSHARE = @"select ts.TARGETSHAREID as TargetShareId,
                     ts.TARGETDATAID as TargetDataId,
                     ts.SLNO as TargetShareSlNo,
                     ts.FORTHEDATE as TargetShareForthdate,
                     ts.SHAREPERCENTAGE as TargetShareSharePercentage
                from mtarget t, MTARGETDATA td, MTARGETSHARE ts
                where 1=1
            and t.TARGETID = td.TARGETID
            and td.TARGETDATAID = ts.TARGETDATAID
";



    }
}
