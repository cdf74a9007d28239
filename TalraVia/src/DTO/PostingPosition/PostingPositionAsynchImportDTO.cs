/*
 * Holds the inputs of a posting-position import in PostingPositionAsynchImportDTO: a file name, an
 * integer skip value and the caller's LoginDTO. DumpPostingPositionImportDTO holds one flat row of
 * posting-position ids, dates, a number and remarks. Neither class validates or converts anything,
 * and each property only stores what is assigned to it.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.PostingPosition
{
    public class PostingPositionAsynchImportDTO
    {
        private string filename;
        public string FileName
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }

        /// <summary>
        /// IsSkip is an int, not a bool, so it accepts any integer and reads 0 until it is set.
        /// </summary>
        private int isskip;
        public int IsSkip
        {
            get
            {
                return isskip;
            }
            set
            {
                isskip = value;
            }
        }

        private LoginDTO logindto;
        public LoginDTO LoginDTO
        {
            get
            {
                return logindto;
            }
            set
            {
                logindto = value;
            }
        }
    }

    public class DumpPostingPositionImportDTO
    {
        public int OUID { get; set; }

        public int PERIODID { get; set; }

        public int EMPLOYEEID { get; set; }

        public int PARTYID { get; set; }

        public int PARTYBRANCHID { get; set; }

        public int WORKTYPEID { get; set; }

        public int BIZTRANSACTIONTYPEID { get; set; }

        public int POSTINGTYPEID { get; set; }

        public int MMDETAILID { get; set; }

        public int PREVIOUSPOSTINGPOSITIONID { get; set; }

        public int POSTINGPOSITIONID { get; set; }
        /// <summary>
        /// VERSION and POSTINGSTATUSID are int here, while PostingPositionDTO keeps its version as
        /// a short and its posting status as a byte, so copying values across needs explicit
        /// narrowing casts.
        /// </summary>
        public int VERSION { get; set; }
        public string POSTINGNUMBER { get; set; }

        public DateTime POSTINGDATE { get; set; }

        public DateTime POSTINGFROMDATE { get; set; }

        public DateTime POSTINGTODATE { get; set; }
        public int POSTINGSTATUSID { get; set; }
        public string REMARKS { get; set; }
    }
}
