/*
 * Bundles a file name, an integer IsSkip value and a LoginDTO instance; the three properties only
 * store and return what is assigned.
 */
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.Routing
{
    public class RoutingAsynchDTO
    {
        private string filename;
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        private int isskip;
        public int IsSkip
        {
            get { return isskip; }
            set { isskip = value; }
        }

        private LoginDTO logindto;
        public LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }
    }
}
