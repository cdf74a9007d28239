/*
 * Master record naming an operation (code and name) that belongs to one Process, derived from
 * GB4Master with plain virtual properties.
 */
namespace TalraVia.Poco
{
    public class ProcessOperation : Evrenia.DevadminDAL.Poco.GB4Master
    {
        private int id;
        private string code;
        private string name;
        private Process process;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

    }
}
