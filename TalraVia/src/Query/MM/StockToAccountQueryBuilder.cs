/*
 * Holds SQL Server text that turns stock ledger movements into account voucher lines, and that
 * finds vouchers already posted with postedfromtype 3. The first route is one query that pairs
 * each TSTOCKLEDGER row with NUMBERTALLY rows, giving several voucher lines per movement, and
 * picks each line's account and amount by its tally number. The second route must run in a fixed
 * order on one session: create the #TEMPSTOCKTOPOSITION temp table, fill it from two stored
 * procedures, then read it back joined to dimension value sets. The other queries return voucher
 * ids, the detail ids of one voucher, or a ledger row count for an object.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Every member is a public string constant, so nothing here runs SQL and callers must fill the
    /// colon tokens first. Tokens inside quotes, such as ':periodfromdate' or ':fromdate', are
    /// plain string literals to the server. They only take effect when replaced as text, and the
    /// value put in must be a date string SQL Server can convert. Unquoted tokens such as :ouid and
    /// :objectid must become numeric values or bind parameters. :replacedocuments comes after the
    /// last WHERE condition, so whatever replaces it must be empty or begin with a conjunction such
    /// as AND.
    /// </summary>
    public class StockToAccountQueryBuilder
    {
        /// <summary>
        /// Pairs each TSTOCKLEDGER row with NUMBERTALLY, one voucher line per kept tally number:
        /// 1-2 for WIP-posting classes or non-zero issue types, 1-4 for issue type 0, 1-6 for the
        /// four listed class ids. The AccountId CASE appears in the select, the MACCOUNT join and
        /// GROUP BY, and all three must stay identical; a null result, such as StockContraType
        /// outside 0-5, drops the line. Posting mode 3 merges a type's movements for a month into
        /// one line per account, dated the month's last day at 23:59:59. For the listed classes,
        /// value 1000 with cost*goodquantity 600 gives amounts 1000, 400, 1000, 600, 600, 400.
        /// </summary>
        public const string GET_STOCKLEDGER_TO_BE_POST_1 = @" select 
                --vcogscc part is commneted by Alex on 04th Sep 2018 after discussion with JK Sir since If one document has more than one CC, it is doubling the posting 
                n.n as Number, 
                d.StockAccountBiztransactiontypeid  as StockAccountBiztransactionTypeId, 
            --case d.StockAccountPosting   when 1 then  a.stockledgernumber 
            --            when 2 then   CONVERT(VARCHAR(11),stockledgerdate,106) 
            --            when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar)  end   as ReferenceNumber, 

                  case d.StockAccountPosting   when 1 then  a.stockledgernumber 
                    when 2 then   CONVERT(VARCHAR(11),stockledgerdate,6) + '/'+d.biztransactiontypecode 
                    when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar)+ '/'+d.biztransactiontypecode    
                    when 4 then  a.stockledgernumber    
                    end as ReferenceNumber, 


               case d.StockAccountPosting   when 1 then   a.stockledgerdate 
                            when 2 then   a.stockledgerdate 
                            when 3 then   DATEADD(s,-1,DATEADD(mm, DATEDIFF(m,0,a.stockledgerdate)+1,0))   
                            when 4 then  a.stockledgerdate    
                    end as ReferenceDate ,  


               case when n.n in (1,4,6) then  0  else 1 end DetailType,  
               --Added by Alex on 25th June 2016 as per chnage given by JK Sir 
               max(x.invalue) as InValue ,--else 0 end invalue, 
               max(x.outvalue) as  OutValue, 
               --Till This 

               case n.n when 1 then   --debit 
                            case a.stockposttype when 0 then   -- add  stock ac debit  
                                    case d.StockAccountType when 0 then d.StockFixedAccountID 
                                                            when 1 then case when a.skuid <>-1 then e.wipstockaccountid else E.stockaccountid end   end 

--             case when a.skuid <>-1 then e.wipstockaccountid else 
--                                    case d.StockAccountType when 0 then d.StockFixedAccountID 
--                                                      when 1 then E.stockaccountid end   end 
               


                         else   --contra acc debit                
                                    case d.StockContraType when 0 then d.StockContraAccountID 
                                                     when 1 then case when a.skuid <>-1 then e.WIPACCOUNTID else E.stockaccountid end 
                                                     when 2 then E.costofgoodsaccountid 
                                                     when 3 then E.consumptionaccountid 
                                                     when 4 then E.Wipaccountid 
                                                 when 5 then E.Wipstockaccountid 
                                        end 
               --           end 
                       end  
                        when 2 then   -- credit     
                       case a.stockposttype when 1 then   -- Less stock ac credit 
               --             case when a.skuid <>-1 then e.wipstockaccountid else 
                                      case d.StockAccountType when 0 then d.StockFixedAccountID 
                                                              when 1 then case when a.skuid <>-1 then e.wipstockaccountid else e.stockaccountid end end 
                        else  --contra acc credit 
--                            case when a.skuid <>-1 then e.wipaccountid else          
                             case when d.biztransactionclassid in (-1399999911) then 
                                e.cogmaccountid 
                                             else 
                                    case d.StockContraType when 0 then d.StockContraAccountID 
                                                     when 1 then case when a.skuid <>-1 then e.wipaccountid else  E.stockaccountid end 
                                                     when 2 then E.costofgoodsaccountid 
                                                     when 3 then E.consumptionaccountid 
                                                     when 4 then E.Wipaccountid 
                                                 when 5 then E.Wipstockaccountid  end end 
               --         end 
                         end    
                        when 3 then  e.cogmaccountid 
                        when 4 then 
                        case when cl.biztransactionclassid in (-1399999943,-1399999942,-1399999941,-1399999939) 
                                              then d.labourchargesaccountid else e.wipaccountid end  
                        when 5 then  d.LabourChargesPayableAccountid  
                        when 6 then  e.wipaccountid  --change 9-11 
               end   as AccountId,    
                acc.AccountCode as AccountCode, 
                acc.accountname as AccountName, 
                --isnull(case when (n.n =1 and  a.stockposttype = 1)  then cc.costcenterid else -1 end ,-1) as CostCenterId ,   --  (jk 25-jun) 
                -1 as CostCenterId,    
               --  
               sum(case  n.n  
                     when 1 then a.postedvalue 
            --      when 2 then case when cl.biztransactionclassid = -1399999943 then a.postedvalue - (cost*goodquantity) else a.postedvalue end 
                     when 2 then case when cl.biztransactionclassid  in (-1399999943,-1399999942,-1399999941,-1399999939) then a.postedvalue - (cost*goodquantity) else a.postedvalue end 

               --              when 3 then case when cl.biztransactionclassid = -1399999943 then (cost*goodquantity) 
                      when 3 then case when cl.biztransactionclassid  in (-1399999943,-1399999942,-1399999941,-1399999939) then a.postedvalue  
                                        when cl.biztransactionclassid = -1799999908 then  0     
                                         else a.postedvalue end 
            --              when 4 then case when cl.biztransactionclassid = -1399999943 then (cost*goodquantity) 
                       when 4 then case when cl.biztransactionclassid  in (-1399999943,-1399999942,-1399999941,-1399999939) then (cost*goodquantity) 
                               else a.postedvalue end 
                      when 5 then (cost*goodquantity) 
                      when 6 then a.postedvalue - (cost*goodquantity)  --change 9-11 
                else 0 end) as VoucherAmount , 


               'Stock account posted for '+d.biztransactiontypename + '/'+ 
                case d.StockAccountPosting   when 1 then  a.stockledgernumber 
                            when 2 then   CONVERT(VARCHAR(11),stockledgerdate,106) 
                            when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar) 
                            when 4 then   a.stockledgernumber 
                      end  as Narration 

                from 
                   tstockledger a, 
                 --left outer join vcogscc cc on (a.objectid=cc.documentid and a.biztransactiontypeid=cc.biztransactiontypeid ) ,    --  (jk 25-jun) 
                (select   
                      objectid,biztransactiontypeid, 
                      sum(case  stockposttype when 0 then postedvalue else 0 end) invalue , 
                      sum(case  stockposttype when 1 then postedvalue else 0 end) outvalue 
                 from 
                     tstockledger 
                 group by 
                    objectid,biztransactiontypeid 
                 )x,    --  (jk 25-jun) 
                   mitem c, 
                   msku s, 
                   Mbiztransactiontype d, 
                   mmaterialaccount e , 
                   numbertally n, 
                   mbiztransactionclass cl, 
                   MACCOUNT acc 
                where 
                   1=1 
                 and a.objectid=x.objectid and a.biztransactiontypeid=x.biztransactiontypeid  --  (jk 25-jun) 
                   and ((n.n in (1,2) and cl.iswipposting in (1) 
                                  and cl.biztransactionclassid not in (-1399999943,-1399999942,-1399999941,-1399999939))  or 
                        (n.n in (1,2,3,4) and cl.iswipposting in (0) and d.issuetype in (0) 
                                  and cl.biztransactionclassid not in (-1399999943,-1399999942,-1399999941,-1399999939))  or 
                        (n.n in (1,2) and cl.iswipposting in (0) and d.issuetype not in (0)    
                                  and cl.biztransactionclassid not in (-1399999943,-1399999942,-1399999941,-1399999939))  or   --consumable type 
                        (n.n in (1,2,3,4,5,6)  
                                  and cl.biztransactionclassid IN (-1399999943,-1399999942,-1399999941,-1399999939))  
                       ) 
                   and a.itemid=c.itemid 
                   and a.skuid=s.skuid 
                   and a.biztransactiontypeid=d.biztransactiontypeid 
                   and d.biztransactionclassid=cl.biztransactionclassid 
                   and c.materialaccountid=e.materialaccountid 
                   and d.StockAccountPosting  in (1,2,3,4)    -- number,date,monthly,Immediate 
                   and cl.biztransactionclassid not in (-1799999913)  --stock transfer no post  


                and acc.AccountId= case n.n when 1 then   --debit 
                            case a.stockposttype when 0 then   -- add  stock ac debit  
                                    case d.StockAccountType when 0 then d.StockFixedAccountID 
                                                            when 1 then case when a.skuid <>-1 then e.wipstockaccountid else E.stockaccountid end   end 
                         else   --contra acc debit                
                                    case d.StockContraType when 0 then d.StockContraAccountID 
                                                     when 1 then case when a.skuid <>-1 then e.WIPACCOUNTID else E.stockaccountid end 
                                                     when 2 then E.costofgoodsaccountid 
                                                     when 3 then E.consumptionaccountid 
                                                     when 4 then E.Wipaccountid 
                                                 when 5 then E.Wipstockaccountid 
                                        end              
                       end  
                        when 2 then   -- credit     
                       case a.stockposttype when 1 then   -- Less stock ac credit   
                                      case d.StockAccountType when 0 then d.StockFixedAccountID 
                                                              when 1 then case when a.skuid <>-1 then e.wipstockaccountid else e.stockaccountid end end 
                        else  --contra acc credit 
                             case when d.biztransactionclassid in (-1399999911) then 
                                e.cogmaccountid 
                                             else 
                                    case d.StockContraType when 0 then d.StockContraAccountID 
                                                     when 1 then case when a.skuid <>-1 then e.wipaccountid else  E.stockaccountid end 
                                                     when 2 then E.costofgoodsaccountid 
                                                     when 3 then E.consumptionaccountid 
                                                     when 4 then E.Wipaccountid 
                                                 when 5 then E.Wipstockaccountid  end end               
                         end    
                        when 3 then  e.cogmaccountid 
                        when 4 then 
                        case when cl.biztransactionclassid in (-1399999943,-1399999942,-1399999941,-1399999939) 
                                              then d.labourchargesaccountid else e.wipaccountid end  
                        when 5 then  d.LabourChargesPayableAccountid  
                        when 6 then  e.wipaccountid  --change 9-11 
               end   

        --#regionOld Section Not needed 
            --   and acc.AccountId= case n.n when 1 then   --debit 
                --             case a.stockposttype when 0 then   -- add  stock ac debit 
                --             case when a.skuid <>-1 then e.wipstockaccountid else 
                --                     case d.StockAccountType when 0 then d.StockFixedAccountID 
                --                                       when 1 then E.stockaccountid end   end 
                --          else   --contra acc debit 
                --             case when a.skuid <>-1 then e.wipaccountid else 
                --                     case d.StockContraType when 0 then d.StockContraAccountID 
                --                                      when 1 then E.stockaccountid 
                --                                      when 2 then E.costofgoodsaccountid 
                --                                      when 3 then E.consumptionaccountid 
                --                                      when 4 then E.Wipaccountid 
                --                                  when 5 then E.Wipstockaccountid 
                --                         end 
                --           end 
                --        end  
                --         when 2 then   -- credit     
                --        case a.stockposttype when 1 then   -- Less stock ac credit 
                --             case when a.skuid <>-1 then e.wipstockaccountid else 
                --                       case d.StockAccountType when 0 then d.StockFixedAccountID 
                --                                 when 1 then e.stockaccountid end end 
                --         else  --contra acc credit 
                --             case when a.skuid <>-1 then e.wipaccountid else          
                --              case when d.biztransactionclassid in (-1399999911) then 
                --                 e.cogmaccountid 
                --                              else 
                --                     case d.StockContraType when 0 then d.StockContraAccountID 
                --                                      when 1 then E.stockaccountid 
                --                                      when 2 then E.costofgoodsaccountid 
                --                                      when 3 then E.consumptionaccountid 
                --                                      when 4 then E.Wipaccountid 
                --                                  when 5 then E.Wipstockaccountid  end end 
                --         end 
                --          end    
                --         when 3 then  e.cogmaccountid 
                --         when 4 then 
                --         case when cl.biztransactionclassid in (-1399999943,-1399999942,-1399999941,-1399999939) 
                --                               then d.labourchargesaccountid else e.wipaccountid end  
                --         when 5 then  d.LabourChargesPayableAccountid  
                --         when 6 then  e.wipaccountid  --change 9-11   
            --end      
          --endregion

                --filter 
                     and a.stockposttype in(0,1)-- as per the discussion done with JK sir on 24th Dec 2016..For Time Subcontract in and out will not be posted  
                     and a.stockledgerdate between ':periodfromdate' and ':periodtodate' 
                   and a.ouid =:ouid    --loginouid 
                   :replacedocuments 

                -- for checking 
                     --  and a.stockledgernumber='MMSG0702-15-16'   --sales 
                     --  and a.stockledgernumber='IMINM0023-15-16'  -- min 
                     --  and a.stockledgernumber='MAINTISS-013'  -- issue 
                     --    and a.stockledgernumber='ISSRET0021' and a.stockledgerdate='24-apr-2015'  --issret 
                     --     and a.stockledgernumber= 'J0611-15-16'  -- 
                     --  and a.stockledgernumber='SUBMIN00533'   --sub min 
            --    and a.stockledgernumber='WOP\7200-15-16'   --prodn 

                group by 
                     acc.AccountCode,acc.accountname, n.n, 
                --isnull(case when (n.n =1 and  a.stockposttype = 1)  then cc.costcenterid else -1 end ,-1),   --  (jk 25-jun) 
                --  a.stockledgernumber, 
            --   case d.StockAccountPosting   when 1 then  a.stockledgernumber 
            --                when 2 then   CONVERT(VARCHAR(11),stockledgerdate,106) 
            --                when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar)  end  , 

                  case d.StockAccountPosting   when 1 then  a.stockledgernumber 
                    when 2 then   CONVERT(VARCHAR(11),stockledgerdate,6) + '/'+d.biztransactiontypecode 
                    when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar)+ '/'+d.biztransactiontypecode  
                    when 4 then   a.stockledgernumber 
                     end, 



                   case d.StockAccountPosting   when 1 then   a.stockledgerdate 
                                when 2 then   a.stockledgerdate 
                                when 3 then   DATEADD(s,-1,DATEADD(mm, DATEDIFF(m,0,a.stockledgerdate)+1,0))   
                                when 4 then   a.stockledgerdate 
                     end, 

                case n.n when 1 then   --debit 
                            case a.stockposttype when 0 then   -- add  stock ac debit  
                                    case d.StockAccountType when 0 then d.StockFixedAccountID 
                                                            when 1 then case when a.skuid <>-1 then e.wipstockaccountid else E.stockaccountid end   end 
                         else   --contra acc debit                
                                    case d.StockContraType when 0 then d.StockContraAccountID 
                                                     when 1 then case when a.skuid <>-1 then e.WIPACCOUNTID else E.stockaccountid end 
                                                     when 2 then E.costofgoodsaccountid 
                                                     when 3 then E.consumptionaccountid 
                                                     when 4 then E.Wipaccountid 
                                                 when 5 then E.Wipstockaccountid 
                                        end              
                       end  
                        when 2 then   -- credit     
                       case a.stockposttype when 1 then   -- Less stock ac credit   
                                      case d.StockAccountType when 0 then d.StockFixedAccountID 
                                                              when 1 then case when a.skuid <>-1 then e.wipstockaccountid else e.stockaccountid end end 
                        else  --contra acc credit 
                             case when d.biztransactionclassid in (-1399999911) then 
                                e.cogmaccountid 
                                             else 
                                    case d.StockContraType when 0 then d.StockContraAccountID 
                                                     when 1 then case when a.skuid <>-1 then e.wipaccountid else  E.stockaccountid end 
                                                     when 2 then E.costofgoodsaccountid 
                                                     when 3 then E.consumptionaccountid 
                                                     when 4 then E.Wipaccountid 
                                                 when 5 then E.Wipstockaccountid  end end               
                         end    
                        when 3 then  e.cogmaccountid 
                        when 4 then 
                        case when cl.biztransactionclassid in (-1399999943,-1399999942,-1399999941,-1399999939) 
                                              then d.labourchargesaccountid else e.wipaccountid end  
                        when 5 then  d.LabourChargesPayableAccountid  
                        when 6 then  e.wipaccountid  --change 9-11 
               end   
        --#region Not Required  1
            --   case n.n when 1 then   --debit 
                --                case a.stockposttype when 0 then   -- add  stock ac debit 
                --                case when a.skuid <>-1 then e.wipstockaccountid else 
                --                        case d.StockAccountType when 0 then d.StockFixedAccountID 
                --                                          when 1 then E.stockaccountid end   end 
                --                  else   --contra acc debit 
                --                case when a.skuid <>-1 then e.wipaccountid else 

                --                        case d.StockContraType when 0 then d.StockContraAccountID 
                --                                         when 1 then E.stockaccountid 
                --                                         when 2 then E.costofgoodsaccountid 
                --                                         when 3 then E.consumptionaccountid 
                --                           when 4 then E.Wipaccountid 
                --                                     when 5 then E.Wipstockaccountid end 
                --              end 
                --           end  

                --            when 2 then   -- credit      
                --           case a.stockposttype when 1 then   -- Less stock ac credit 
                --                case when a.skuid <>-1 then e.wipstockaccountid else 
                --                          case d.StockAccountType when 0 then d.StockFixedAccountID 
                --                                    when 1 then e.stockaccountid end end 
                --            else  --contra acc credit 
                --              case when a.skuid <>-1 then e.wipaccountid else      
                --                 case when d.biztransactionclassid in (-1399999911) then 
                --                    e.cogmaccountid 
                --                                 else 
                --                        case d.StockContraType when 0 then d.StockContraAccountID 
                --                                         when 1 then E.stockaccountid 
                --                                         when 2 then E.costofgoodsaccountid 
                --                                         when 3 then E.consumptionaccountid 
                --                                         when 4 then E.Wipaccountid 
                --                                     when 5 then E.Wipstockaccountid  end end 
                --            end 
                --             end   
                --            when 3 then  e.cogmaccountid 
                --            when 4 then   
                --            case when cl.biztransactionclassid in (-1399999943,-1399999942,-1399999941,-1399999939) 
                --                                  then d.labourchargesaccountid else e.wipaccountid end  
                --            when 5 then  d.LabourChargesPayableAccountid  
                --            when 6 then e.wipaccountid  --change  

                --   end  

        --#endregion
                , d.biztransactionclassid,     d.StockAccountBiztransactiontypeid ,  
                    'Stock account posted for '+d.biztransactiontypename + '/'+ 
                    case d.StockAccountPosting   when 1 then  a.stockledgernumber 
                                when 2 then   CONVERT(VARCHAR(11),stockledgerdate,106) 
                                when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar)  
                                when 4 then   a.stockledgernumber 
                                 end 

                                       order by 

                   case d.StockAccountPosting   when 1 then   a.stockledgerdate 
                                when 2 then   a.stockledgerdate 
                                when 3 then   DATEADD(s,-1,DATEADD(mm, DATEDIFF(m,0,a.stockledgerdate)+1,0))  
                                when 4 then a.stockledgerdate  
                                end, 

                --             case d.StockAccountPosting   when 1 then  a.stockledgernumber 
            --                when 2 then   CONVERT(VARCHAR(11),stockledgerdate,106) 
            --                when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar)  end

                  case d.StockAccountPosting   when 1 then  a.stockledgernumber 
                    when 2 then   CONVERT(VARCHAR(11),stockledgerdate,6) + '/'+d.biztransactiontypecode 
                    when 3 then  datename(m,stockledgerdate)+' '+cast(datepart(yyyy,stockledgerdate) as varchar)+ '/'+d.biztransactiontypecode  
                    when 4  then a.STOCKLEDGERNUMBER   
                    end
";

        /// <summary>
        /// Lists voucher ids with postedfromtype 3 for the given ouid whose VoucherDate falls
        /// between the two quoted tokens. Both ends are inclusive, so a voucher dated exactly at
        /// ':todate' is returned. If ':todate' is replaced with a bare date while VoucherDate
        /// carries a time part, later times on that day fall outside the range. The date tokens sit
        /// inside quotes, so like the ledger query they need text substitution. An empty result
        /// only means no postedfromtype 3 voucher for that ouid lies in the range.
        /// </summary>
        public const string GET_VOUCHER_BASED_ON_OU = @"select  VoucherId as VoucherId from TVOUCHER where postedfromtype=3 and VoucherDate>=':fromdate' and VoucherDate<=':todate' and ouid=:ouid";
        /// <summary>
        /// Finds vouchers by POSTEDFROMID alone, with no ouid or date condition. It therefore
        /// matches every postedfromtype 3 voucher that carries that id, whatever its ouid, and can
        /// return several rows. GET_VOUCHER_BASED_ON_OU_POSTEDFROMID is the same lookup limited to
        /// one ouid. The token is unquoted, so it takes a numeric value or a bind parameter.
        /// </summary>
        public const string GET_VOUCHER_BASED_ON_OU_NEW = @"select  VoucherId as VoucherId from TVOUCHER where postedfromtype=3 and POSTEDFROMID=:postedfromid";

        /// <summary>
        /// Takes one voucher id, such as one returned by the voucher-id queries here, and lists the
        /// ids of its TVOUCHERDETAIL rows. A voucher with no detail rows gives an empty set rather
        /// than an error, and an id that matches no voucher gives the same empty set.
        /// </summary>
        public const string GET_VOUCHER_DETAIL_BASED_ON_VOUCHER_ID = @"select  VOUCHERDETAILID as VoucherDetailId   from TVOUCHERDETAIL where  voucherid=:voucherid";

        /// <summary>
        /// IF OBJECT_ID checks tempdb for a #TEMPSTOCKTOPOSITION left earlier in this session and
        /// drops it, so the script can run again on the same connection without a duplicate-object
        /// error. A # table lives only in its session, so this script, the insert and the select
        /// must run on the same open connection, in that order. The procedures' result sets are
        /// loaded into these 17 columns by position, so the column order and types here must match
        /// what those procedures return. NUMERIC(18,4) keeps amounts to four decimal places.
        /// </summary>
        public const string CREATE_TEMP_TABLE_FOR_STOCK_TO_POSITION_POSTING = @"
             IF OBJECT_ID('tempdb.dbo.#TEMPSTOCKTOPOSITION', 'U') IS NOT NULL   DROP TABLE #TEMPSTOCKTOPOSITION ;
            CREATE TABLE #TEMPSTOCKTOPOSITION
            (
            NUMBER BIGINT  ,
            STOCKACCOUNTBIZTRANSACTIONTYPEID INT,
            REFERENCENUMBER VARCHAR(200),
            REFERENCEDATE DATETIME,
            DETAILTYPE INT,
            INVALUE NUMERIC(18,4),
            OUTVALUE NUMERIC(18,4),
            ACCOUNTID INT,
            ACCOUNTCODE VARCHAR(200),
            ACCOUNTNAME VARCHAR(2000),
            COSTCENTERID INT,
            BIZDIMENSIONVALUESETID INT,
            VOUCHERAMOUNT NUMERIC(18,4),
            OBJECTHEADERID      INT,
            OBJECTHEADERTYPEID  INT,
            NARRATION TEXT,
            DETAILNARRATION TEXT
            )";

        /// <summary>
        /// Runs both procedures with identical arguments and appends both result sets to
        /// #TEMPSTOCKTOPOSITION. The table then holds the rows of both procedures, and nothing here
        /// removes rows that appear in both. INSERT ... EXEC without a column list maps columns by
        /// position and fails if either procedure returns a different column count from the temp
        /// table. The table must already exist in this session. The two date tokens are quoted and
        /// need text substitution; :ouid, :objecttypeid and :objectid are unquoted.
        /// </summary>
        public const string INSERT_TABLE_FOR_STOCK_TO_POSITION_POSTING = @"  insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST          :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid; 
                insert into #TEMPSTOCKTOPOSITION EXEC  PROCSTOCKTOACCOUNTPOST_TRANSFER :ouid,':periodfromdate',':periodtodate',:objecttypeid,:objectid;";

        /// <summary>
        /// Reads back the filled temp table and maps the V1 to V5 values of each row's
        /// MBIZDIMENSIONVALUESET to L1Id through L5Id. The join is an inner join, so any temp row
        /// whose BIZDIMENSIONVALUESETID is null or has no matching set is left out of the result.
        /// The temp table's BIZDIMENSIONVALUESETID comes back aliased as BizDimensionSetId. There
        /// is no ORDER BY, so the rows come back in no guaranteed order and any ordering must be
        /// done by the reader.
        /// </summary>
        public const string GET_STOCK_TO_ACCOUNT_POSTING_DATA = @"select
                a.NUMBER as Number,
                a.STOCKACCOUNTBIZTRANSACTIONTYPEID as StockAccountBiztransactionTypeId ,
                a.REFERENCENUMBER as ReferenceNumber ,
                a.REFERENCEDATE as ReferenceDate ,
                a.DETAILTYPE as DetailType ,
                a.INVALUE as InValue ,
                a.OUTVALUE as OutValue ,
                a.ACCOUNTID as AccountId ,
                a.ACCOUNTCODE as AccountCode ,
                a.ACCOUNTNAME as AccountName ,
                a.COSTCENTERID as CostCenterId ,
                a.VOUCHERAMOUNT as VoucherAmount ,
                a.BIZDIMENSIONVALUESETID as BizDimensionSetId,
                a.OBJECTHEADERID       as ObjectHeaderId,    
                a.OBJECTHEADERTYPEID   as ObjectHeaderTypeId,    
                a.NARRATION as Narration,
                A.DETAILNARRATION AS DetailNarration,
                B.V1 AS  L1Id,
                B.V2 AS  L2Id,
                B.V3 AS  L3Id,
                B.V4 AS  L4Id,
                B.V5 AS  L5Id
                from

                #TEMPSTOCKTOPOSITION  a, MBIZDIMENSIONVALUESET B
                WHERE 1=1
                AND A.BIZDIMENSIONVALUESETID=B.BIZDIMENSIONVALUESETID  
";

        /// <summary>
        /// Combines the conditions of the two voucher-id lookups above: postedfromtype 3, the given
        /// ouid and the given POSTEDFROMID, with no date range. Several vouchers can be returned if
        /// more than one carries that id under the same ouid. An empty result means none does.
        /// </summary>
        public const string GET_VOUCHER_BASED_ON_OU_POSTEDFROMID = 
            @"select  VoucherId as VoucherId from TVOUCHER where postedfromtype=3 and ouid=:ouid AND POSTEDFROMID=:postedfromid";

        /// <summary>
        /// Returns a single-row count of TSTOCKLEDGER rows for the given object id under one fixed
        /// OBJECTTYPEID. When nothing matches it still returns one row holding 0 rather than no
        /// rows, so a caller can compare the scalar directly with zero. Rows for the same object id
        /// under any other object type are not counted.
        /// </summary>
        public const string FIND_DATA_IN_TSTOCKLEDGER =
            @"select count(*) from TSTOCKLEDGER where OBJECTID =:objectid and OBJECTTYPEID=-1899997952";
    }
}
