/*
 * MRP actions are declared here: saving a list of MRPActionDTO records, two paged detail queries,
 * running the selection work bench over an action list, and assigning resources and dates to
 * IndentDTO records. The two paged queries name their trailing flag count, in lower case, and it
 * defaults to false.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MRPRun;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System;

namespace Evrenia.MMBLL.MRPRun
{
    public interface IMRPActionBLL
    {
        string SaveMRPAction(List<MRPActionDTO> MRPActionDTOs, LoginDTO LoginDTO);
        string GetMRPActionDetails(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool count = false);

        string GetMRPRUNWITHAction(int FirstNumber,
       int MaxResult,
       CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO,
       bool count = false);

        /// <summary>
        /// Four int selectors come together with the action list, and the outcome is reported as a
        /// bool.
        /// </summary>
        bool ExecuteSelectionWorkBench(int Type, int MrpId, int PlanType, int IsAlloctionBasedRelease, List<MRPActionDTO> MRPActionDTOs, LoginDTO LoginDTO);
        /// <summary>
        /// GenericIndent has no default, so every caller must supply one. The result comes back as
        /// an IndentDTO.
        /// </summary>
        IndentDTO AssignIndentResoucreDuringSave(IndentDTO IndentDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericIndent);
        /// <summary>
        /// A list of IndentDTO records is taken with a RoutingId and an EndDateTime, and a list of
        /// IndentDTO is handed back.
        /// </summary>
        List<IndentDTO> AssignResourceDate(List<IndentDTO> TempDTO, int RoutingId, DateTime EndDateTime, LoginDTO LoginDTO);
    }
}
