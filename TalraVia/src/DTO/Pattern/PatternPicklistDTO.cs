/*
 * Carries the fields a pattern pick-list row needs: id, code and name, plus the id and name of the
 * general, pouring, grade and knockout parameter sets, without their codes. It is a struct, so
 * each assignment, argument pass or list read yields a copy, and changing a property on that copy
 * leaves the original unchanged. To update an element held in a list, copy it out, change it and
 * write it back.
 */
namespace TalraVia.DTO.Pattern
{
    /// <summary>
    /// The struct has no field initializers, so default(PatternPicklistDTO) has every id at 0 and
    /// every string null. PatternDTO, by contrast, starts its parameter set ids at -1.
    /// </summary>
    public struct PatternPicklistDTO
    {
        private int id;
        private string code;
        private string name;
        private int parametersetid;
        private string parametersetname;
        private int pouringparametersetid;
        private string pouringparametersetname;
        private int gradeparametersetid;
        private string gradeparametersetname;
        private int knockoutparametersetid;
        private string knockoutparametersetname;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }
        public int GradeParameterSetId
        {
            get { return gradeparametersetid; }
            set { gradeparametersetid = value; }
        }
        public string GradeParameterSetName
        {
            get { return gradeparametersetname; }
            set { gradeparametersetname = value; }
        }
        public int PouringParameterSetId
        {
            get { return pouringparametersetid; }
            set { pouringparametersetid = value; }
        }
        public string PouringParameterSetName
        {
            get { return pouringparametersetname; }
            set { pouringparametersetname = value; }
        }
        public int KnockoutParameterSetId
        {
            get { return knockoutparametersetid; }
            set { knockoutparametersetid = value; }
        }
        public string KnockoutParameterSetName
        {
            get { return knockoutparametersetname; }
            set { knockoutparametersetname = value; }
        }
    }
}
