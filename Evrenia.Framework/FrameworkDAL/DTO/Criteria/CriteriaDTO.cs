using System;
using System.Collections.Generic;

namespace Evrenia.FrameworkDAL.DTO.Criteria
{
    /// <summary>
    /// Filters for a load: a list of sections, each a list of field conditions. Conditions in a
    /// section are joined by their JoinType, sections by their OperationType.
    /// </summary>
    [Serializable]
    public class CriteriaDTO
    {
        #region Enums
        /// <summary>
        /// How a field is compared with its value. Several names stand for the same comparison.
        /// </summary>
        public enum OperationType
        {
            EqualTo = 0, Equal = EqualTo, Equalto = EqualTo, EQUAL = EqualTo, EQ = EqualTo, EQUALS = EqualTo, EQUALTO = EqualTo, EqualsTo = EqualTo,
            NotEqualTo = 1, NotEqual = NotEqualTo, NOTEQUALS = NotEqualTo,
            Like = 2, LIKE = Like,
            In = 3, EqualToAndSupAll = 4,
            NotIn = 5, EqualToAndInf = 6,
            GreaterThan = 7,
            GreaterThanOrEqual = 8, GreaterThanEqual = GreaterThanOrEqual, ToNumberGreaterThanEqualTo = 9,
            LessThan = 10,
            LessThanOrEqual = 11, LessThanOrEq = LessThanOrEqual, FromNumberLessThanEqualTo = 12
        }
        /// <summary>
        /// How a condition joins the one before it in its section.
        /// </summary>
        public enum AttributeJoinOperationType
        {
            AND = 0, And = AND, ANDAND = AND,
            OR = 1
        }
        /// <summary>
        /// How a section joins the one before it.
        /// </summary>
        public enum SectionOperationType
        {
            AND = 0, And = AND, None = AND, End = AND,
            OR = 1
        }
        #endregion
        #region Properties
        List<SectionCriteriaDTO> sectioncriterialist = new List<SectionCriteriaDTO>();
        public List<SectionCriteriaDTO> SectionCriteriaList
        {
            get { return sectioncriterialist; }
            set { sectioncriterialist = value; }
        }
        #endregion
    }

    /// <summary>
    /// One group of field conditions.
    /// </summary>
    [Serializable]
    public class SectionCriteriaDTO
    {
        #region Properties
        List<AttributesCriteriaDTO> attributescriterialist = new List<AttributesCriteriaDTO>();
        public List<AttributesCriteriaDTO> AttributesCriteriaList
        {
            get { return attributescriterialist; }
            set { attributescriterialist = value; }
        }
        public CriteriaDTO.SectionOperationType OperationType { get; set; }
        #endregion

        /// <summary>
        /// Whether condition Index is in the list and names a field.
        /// </summary>
        public bool AttributesCririaListFix(int Index)
        {
            return Index >= 0 && Index < AttributesCriteriaList.Count && !string.IsNullOrWhiteSpace(AttributesCriteriaList[Index].FieldName);
        }
    }

    /// <summary>
    /// One field condition: the Poco property (a dotted path for a reference), the comparison and
    /// the value. For In and NotIn the value is a comma separated list.
    /// </summary>
    [Serializable]
    public class AttributesCriteriaDTO
    {
        #region Properties
        public string FieldName { get; set; }
        public object FieldValue { get; set; }
        public CriteriaDTO.OperationType OperationType { get; set; }
        public CriteriaDTO.AttributeJoinOperationType JoinType { get; set; }
        #endregion
    }
}
