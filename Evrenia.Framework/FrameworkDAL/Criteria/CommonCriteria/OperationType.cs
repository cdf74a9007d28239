namespace Evrenia.FrameworkDAL.Criteria.CommonCriteria
{
    /// <summary>
    /// How GetCondition compares a field with its value. Every name but Like asks for equality.
    /// </summary>
    public enum OperationType
    {
        Equal = 0, EqualTo = Equal, Equalto = Equal, EQUALTO = Equal, Equals = Equal, EqualsTo = Equal, EQ = Equal, eq = Equal,
        And = Equal, AND = Equal, Single = Equal,
        Like = 2
    }
}
