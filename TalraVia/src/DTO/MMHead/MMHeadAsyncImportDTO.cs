/*
 * Carries the parameters of one import run: input file names and directory, the login, a web URI,
 * a date range and several integer switches. Each property stores and returns its field without
 * validation. Nothing checks that FromDate precedes ToDate or that the named files exist.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadAsyncImportDTO
    {
        private string filename;
        /// <summary>
        /// SecondFileName starts as an empty string rather than null, so reading it before
        /// assignment does not yield null; FileName has no initialiser and does.
        /// </summary>
        private string secondfilename = "";

        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        public string SecondFileName
        {
            get { return secondfilename; }
            set { secondfilename = value; }
        }

        private LoginDTO logindto;
        public LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }

        private string weburi;
        public string WebUri
        {
            get { return weburi; }
            set { weburi = value; }
        }

        private DateTime fromdate;
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        private DateTime todate;
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        /// <summary>
        /// IsSkip, ImportIsPreprocess and ApprovalDuringImport are ints, not bools, so any integer
        /// is accepted; ApprovalDuringImport is explicitly set to 0, the same value the others get
        /// by default.
        /// </summary>
        private int isskip;
        private int approvalduringimport = 0;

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

        private int importispreprocess;
        public int ImportIsPreprocess
        {
            get { return importispreprocess; }
            set { importispreprocess = value; }
        }

        private int importsubtypeid;
        public int ImportSubTypeId
        {
            get 
            { 
                return importsubtypeid; 
            }
            set 
            { 
                importsubtypeid = value; 
            }
        }

        /// <summary>
        /// ImportFileNames is a single string separate from FileName and SecondFileName; nothing
        /// here splits it or keeps it consistent with them.
        /// </summary>
        private string importfilenames;
        public string ImportFileNames
        {
            get
            {
                return importfilenames;
            }
            set
            {
                importfilenames = value;
            }
        }

        private string filedirecory;
        public string FileDirectory
        {
            get
            {
                return filedirecory;
            }
            set
            {
                filedirecory = value;
            }
        }

        public int ApprovalDuringImport { get => approvalduringimport; set => approvalduringimport = value; }
    }
}
