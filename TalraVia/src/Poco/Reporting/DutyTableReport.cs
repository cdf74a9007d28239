/*
 * Holds an integer id with a code string and a name string; each virtual property reads and writes
 * its field directly, and both strings start null.
 */
namespace TalraVia.Poco.Reporting
{
    public class DutyTableReport
    {
        public DutyTableReport() { }
        int id;
        string code;
        string name;
        #region Public Accessibility
        public virtual int Id { get => id; set => id = value; }
        public virtual string Code { get => code; set => code = value; }
        public virtual string Name { get => name; set => name = value; }
        #endregion

    }
}
