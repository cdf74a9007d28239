/*
 * Reads the addon rows and the detail entities for one document and returns each set as a list of
 * DTOs. GetMMAddon runs a SQL join of addon rows with their parameter's code and name, while
 * GetSelectedMMDetail runs an object query through a lazy-loading DAL and converts each loaded
 * entity to a DTO. Neither method keeps state between calls; each creates its helpers per call and
 * clears them in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;

namespace TalraVia.CustomCode.MMHead
{
  public partial class MMHeadDAL : IMMHeadDAL
  {
    public List<MMAddonDTO> GetMMAddon(int DocumentId,LoginDTO LoginDTO)
    {

      IGenericFrameDAL GenFrameDAL = new GenericNhibernateFrameDAL();
      ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
      try
      {

        string Query = "";
        // The inner join through PARAMETERID keeps only addon rows whose parameter exists in
        // MPARAMETER, and the two numeric columns are cast to double precision before they are
        // mapped to the DTO.
        Query = @" Select 
           A.DOCUMENTADDONID	as	MMAddonId,
           A.DOCUMENTID	as	DocumentId,
           A.DOCUMENTDETAILID	as	DocumentDetailId,
           A.SLNO	as	MMAddonSlNo,
           A.PARAMETERID	as	ParameterId,
           B.PARAMETERCODE	as	ParameterCode,
           B.PARAMETERNAME	as	ParameterName,
           A.INPUTDATE	as	MMAddonInputDate,
           A.INPUTTEXT	as	MMAddonInputText,
           CAST(A.INPUTVALUE	AS DOUBLE PRECISION) as	MMAddonInputValue,
           CAST(A.FINALVALUE	AS DOUBLE PRECISION) as	MMAddonFinalValue
           FROM 
           TMMADDON A,
           MPARAMETER B
           WHERE 1=1
           AND A.PARAMETERID = B.PARAMETERID
           and A.DOCUMENTID in (:documentid)  
";
        // The name here must match the :documentid placeholder in the query, and each name pairs
        // with the value at the same index.
        string[] ParaName = { "documentid" };
        object[] Paravalue = { DocumentId };
        Query = CommonFunctionDAL.ChangedByNamedParam(Query, ParaName, Paravalue);

        return GenFrameDAL.ExceuteSelectQuery<MMAddonDTO>(Query, LoginDTO, -1, -1, null);

      }
      catch (Exception Ex)
      {

        throw Ex;
      }
      finally
      {
        GenFrameDAL = null;
        CommonFunctionDAL = null;
      }
    }

    public List<MMDetailDTO> GetSelectedMMDetail(int DocumentId, LoginDTO LoginDTO)
    {
      ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
      ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();
      IGenericLazyLoadingFrameDAL genericLazyLoadingDAL = null;


      try
      {

        string Query = "";
        // This queries mapped entities rather than tables, filtering on the Id of each detail's
        // Document.
        Query = @"Select
               mmdetail as MMDetail 
                     from
                       MMDetail mmdetail 
                     where 1=1 and  mmdetail.Document.Id =:documentid 
";

        string[] ParaName = { "documentid" };
        object[] Parvalue = { DocumentId };
        Query = CommonFunctionDAL.ChangedByNamedParam(Query, ParaName, Parvalue);

        genericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

        List<MMDetailDTO> MMDetailDTOList = new List<MMDetailDTO>();
        List<MMDetail> MMDetailPOCOList =
          genericLazyLoadingDAL.GetDistinctFieldsFromEachTableFutureLoadQuery<MMDetail>(Query, LoginDTO, -1, -1, null);

        // An empty query result yields an empty list, not null.
        for (int i = 0; i < MMDetailPOCOList.Count; i++)
        {
          MMDetailDTO MMDetailDTO = new MMDetailDTO();
          MMDetailDTO = commDAL.GenericConversionPocoToDToFast<MMDetailDTO>(MMDetailPOCOList[i]);
          MMDetailDTOList.Add(MMDetailDTO);
        }
        // The connection is closed only after the loop, so every entity is converted while it is
        // still open.
        genericLazyLoadingDAL.CloseConnection();
        return MMDetailDTOList;

      }
      catch (Exception Ex)
      {

        // The DAL is still null if the failure came before it was created, and then there is no
        // connection to close.
        if (genericLazyLoadingDAL != null)
        {
          genericLazyLoadingDAL.CloseConnection();
        }
        throw Ex;
      }
      finally
      {
        CommonFunctionDAL = null;
        commDAL = null;
        genericLazyLoadingDAL = null;
      }
    }
  }
}
