/*
 * Carries the inputs for one MRP workbench run as plain mutable fields: integer selectors, the
 * caller's login, an allocation flag and a list of actions. It has no logic or validation of its
 * own.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MRPRun
{
    public class MRPExecuteWorkBenchDTO
    {
        int type;

        public int Type{ get{ return this.type; } set{ this.type=value;}}
        int mrpid;

        public int MrpId{ get{ return this.mrpid; } set{ this.mrpid=value;}}

        int plantype;

        public int PlanType { get { return this.plantype; } set { this.plantype = value; } }

        /// <summary>
        /// Starts at 1 rather than the int default of 0, so a new instance has this flag set until
        /// a caller assigns something else; the setter accepts any integer.
        /// </summary>
        int isallocationbasedrelease = 1;

        public int IsAlloctionBasedRelease { get { return this.isallocationbasedrelease; } set{ this.isallocationbasedrelease = value; } }

        LoginDTO logindto;

        public LoginDTO LoginDTO { get { return this.logindto; } set { this.logindto = value; } }

        /// <summary>
        /// Has no initializer, so the list is null until a caller assigns one; the setter stores
        /// the reference it is given.
        /// </summary>
        List<MRPActionDTO> mrpactiondtos;

        public List<MRPActionDTO> MRPActionDTOs
        {
            get { return this.mrpactiondtos; }
            set { this.mrpactiondtos = value; }
        }
    }
}
