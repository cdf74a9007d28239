/*
 * Holds the SQL text used to fill generated documents. The first text reads a document's lines
 * together with item, party, party branch address, OU address and company. It also reads the
 * creating user's department and designation. The second text expands an item into the lines of
 * its bills of material by :itemid.
 */
using System;


namespace TalraVia.Query.MM
{
    public class DocumentGenerationQueryBuilder 
    {
        #region
        /// <summary>
        /// Every comma join is an inner join, so a document line is dropped if any linked row is
        /// missing, such as a feature, a BOM or either address. An item is joined to all its
        /// features and all its BOMs, so rows multiply: 2 features and 3 BOMs give 6 rows per line.
        /// The right outer joins keep employees, departments and GCM rows without a user. The final
        /// condition on user.UserId then keeps only rows whose user is the document's creator. The
        /// text takes no parameter.
        /// </summary>
        public const string GET_DOCUMENT_DETAIL = @"Select 
                  mmdetail.ItemId as ItemId,
                  item.ItemDescription as ProposalFor,
                  mmdetail.ProductDescription as Particulars,
                  mmhead.ReferenceNumber as ReferenceNumber,
                  mmhead.DocumentDate as DocDate,
                  itemfeature.FeatureDescription as ItemFeatures,
                  bom.VersionName as Version,
                  account.AccountName as Party,
                  city.CityName as City,
                  company.CompanyName as Company,
                  ouaddress.AddressLine1 as OUAddLine1,
                  ouaddress.AddressLine2 as OUAddLine2,
                  ouaddress.AddressLine3 as OUAddLine3,
                  ouaddress.AddressLine4 as OUAddLine4,
                  oucity.CityName as OUAddCity,
                  ouaddress.AddressLine5 as OUAddState,
                  oucountry.CountryName as OUAddCountry,
                  ouaddress.ZIPCode as OUAddPINCode,
                  ouaddress.Phone as OUAddPhone1,
                  ouaddress.Mobile as OUAddPhone2,
                  ouaddress.Web as OUAddWeb,
                  user.UserName as PreparedBy,
                  gcm.GcmName as Designation,
                  department.DepartmentName as Dep,
                  user.PrimaryPhone as Phone,
                  user.PrimaryMobile as Mobile,
                  user.PrimaryMail as Mail
             From
                  TMMHEAD mmhead,TMMDETAIL mmdetail,MBIZTRANSACTIONTYPE biztransactiontype,
                  MORGANIZATIONUNIT ou,MACCOUNT account,MPARTYBRANCH partybranch,
                  MADDRESS address,MITEM item,MITEMFEATURE itemfeature,MBOM bom,MCITY city,
                  MCOMPANY company,MADDRESS ouaddress,MCITY oucity,MCOUNTRY oucountry,
                  MUSER user RIGHT OUTER JOIN MEMPLOYEE employee ON ( user.USERID = employee.EMPLOYEEID  and employee.ISUSER=0 )
                  RIGHT OUTER JOIN MDEPARTMENT department ON (employee.DEPARTMENTID= department.DEPARTMENTID)
                  RIGHT OUTER JOIN MGCM gcm ON (gcm.GCMTYPEID =-1399999992 and employee.DESIGNATIONID = gcm.GCMID)
             Where
                  mmhead.DocumentId = mmdetail.DocumentId
                  and mmhead.BizTransactionTypeId = biztransactiontype.BizTransactionTypeId
                  and mmhead.OUId = ou.OUId
                  and mmhead.PartyId = account.AccountId
                  and mmdetail.ItemId = item.ItemId
                  and item.ItemId = itemfeature.ItemId
                  and item.ItemId = bom.ProductionItemId
                  and mmhead.PartyBranchId = partybranch.PartyBranchId
                  and address.ObjectTypeId = -1899999839 -- Entity of PartyBranchId
                  and mmhead.PartyBranchId = address.ObjectId
                  and address.CityId = city.CityId
                  and ou.CompanyId = company.CompanyId
                  and ouaddress.ObjectTypeId=-1899999977  -- Entity of OU
                  and mmhead.OUId = ouaddress.ObjectId
                  and ouaddress.CityId = oucity.CityId
                  and ouaddress.CountryId =oucountry.CountryId
                  and mmhead.CreatedById = user.UserId
";

        /// <summary>
        /// Returns the lines of every BOM whose production item is :itemid. Features are left
        /// joined, so a line with no feature still appears, and a line with several features
        /// appears once per feature. There is no ORDER BY, so the database decides row order.
        /// </summary>
        public const string GET_DOCUMENT_ITEM_EXPANDED_DETAIL = @"Select 
               bomdetail.Quantity as Quantity,
               uom.UOMCode as UOM,
               item.ItemDescription,
               itemfeature.FeatureDescription as Feature,
               bomdetail.Level as Level,
               bomdetail.LevelCode as LevelCode
             From
               MBOM bom,MBOMDETAIL bomdetail left outer join MITEMFEATURE itemfeature on (bomdetail.ItemId = itemfeature.ItemId),
               MITEM item,MUOM uom
             Where
               bom.BomId = bomdetail.BomId
               and bomdetail.ItemId = item.ItemId
               and bomdetail.UOMId = uom.UOMId
               and bom.ProductionItemId =:itemid
";

        #endregion


    }
}
