/*
 * Builds one NHibernate criterion from the nested sections of a CriteriaDTO and adds it to the
 * criteria query given at construction. Apply folds conditions and sections left to right. For
 * each condition, Condition resolves the field through PropertyPath, which creates join aliases,
 * and PropertyType, which walks the root type by reflection. It then converts the raw value to
 * that type with Convert or List. The alias set lives as long as the builder, so one builder
 * belongs to one criteria query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.DTO.Criteria;
using NHibernate;
using NHibernate.Criterion;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate
{
    /// <summary>
    /// Turns a CriteriaDTO into NHibernate restrictions on a Poco. A dotted field name walks the
    /// Poco's references, each through an alias named after its path.
    /// </summary>
    internal class HqlCriteriaBuilder
    {
        readonly ICriteria criteria;
        readonly Type rootType;
        /// <summary>
        /// Aliases already created on the criteria, so a path prefix shared by several conditions
        /// is joined only once.
        /// </summary>
        readonly HashSet<string> aliases = new HashSet<string>();

        public HqlCriteriaBuilder(ICriteria Criteria, Type RootType)
        {
            criteria = Criteria;
            rootType = RootType;
        }

        /// <summary>
        /// Adds the condition of every section; sections and the conditions in them join by their
        /// operation types, each with the one before it.
        /// </summary>
        public void Apply(CriteriaDTO CriteriaDTO)
        {
            // With nothing to read, no restriction is added and the query stays unfiltered.
            if (CriteriaDTO == null || CriteriaDTO.SectionCriteriaList == null)
            {
                return;
            }
            ICriterion all = null;
            foreach (SectionCriteriaDTO section in CriteriaDTO.SectionCriteriaList)
            {
                ICriterion sectionCondition = null;
                foreach (AttributesCriteriaDTO attribute in section.AttributesCriteriaList ?? new List<AttributesCriteriaDTO>())
                {
                    ICriterion condition = Condition(attribute);
                    // A plain left fold without precedence: A, B(OR), C(AND) gives And(Or(A, B),
                    // C), and the first condition's JoinType is never read.
                    sectionCondition = sectionCondition == null ? condition
                        : attribute.JoinType == CriteriaDTO.AttributeJoinOperationType.OR ? Restrictions.Or(sectionCondition, condition)
                        : Restrictions.And(sectionCondition, condition);
                }
                // A section with a null or empty condition list yields nothing and does not take
                // part in the joining.
                if (sectionCondition == null)
                {
                    continue;
                }
                // Sections fold the same way, so the first section's OperationType is never read.
                all = all == null ? sectionCondition
                    : section.OperationType == CriteriaDTO.SectionOperationType.OR ? Restrictions.Or(all, sectionCondition)
                    : Restrictions.And(all, sectionCondition);
            }
            // The whole filter goes in as one criterion.
            if (all != null)
            {
                criteria.Add(all);
            }
        }

        /// <summary>
        /// The property path as the criteria query knows it: "Item.Group.Id" becomes the alias
        /// "Item_Group" and the property "Id".
        /// </summary>
        public string PropertyPath(string FieldName)
        {
            string[] parts = FieldName.Split('.');
            // A plain name is a property of the root and needs no alias.
            if (parts.Length == 1)
            {
                return FieldName;
            }
            string path = null;
            // Every part but the last is an association: for "Item.Group.Id", i=0 joins "Item" as
            // "Item", and i=1 joins "Item.Group" as "Item_Group", giving "Item_Group.Id".
            for (int i = 0; i < parts.Length - 1; i++)
            {
                // Each association is named through the previous alias, so the joins chain.
                string association = path == null ? parts[i] : path + "." + parts[i];
                string alias = string.Join("_", parts, 0, i + 1);
                // Add is false for a known alias, so CreateAlias runs once per path.
                if (aliases.Add(alias))
                {
                    criteria.CreateAlias(association, alias);
                }
                path = alias;
            }
            return path + "." + parts[parts.Length - 1];
        }

        ICriterion Condition(AttributesCriteriaDTO attribute)
        {
            // PropertyPath runs first, so aliases may already be created when PropertyType throws
            // on an unknown part.
            string property = PropertyPath(attribute.FieldName);
            Type type = PropertyType(attribute.FieldName);
            switch (attribute.OperationType)
            {
                case CriteriaDTO.OperationType.EqualTo:
                    return Restrictions.Eq(property, Convert(attribute.FieldValue, type));
                case CriteriaDTO.OperationType.NotEqualTo:
                    return Restrictions.Not(Restrictions.Eq(property, Convert(attribute.FieldValue, type)));
                case CriteriaDTO.OperationType.Like:
                    // Like ignores the field type and matches the value's text anywhere without
                    // regard to case, so "ab" matches "xABy".
                    return Restrictions.InsensitiveLike(property, System.Convert.ToString(attribute.FieldValue), MatchMode.Anywhere);
                case CriteriaDTO.OperationType.In:
                case CriteriaDTO.OperationType.EqualToAndSupAll:
                    return Restrictions.In(property, List(attribute.FieldValue, type));
                case CriteriaDTO.OperationType.NotIn:
                case CriteriaDTO.OperationType.EqualToAndInf:
                    return Restrictions.Not(Restrictions.In(property, List(attribute.FieldValue, type)));
                case CriteriaDTO.OperationType.GreaterThan:
                    return Restrictions.Gt(property, Convert(attribute.FieldValue, type));
                case CriteriaDTO.OperationType.GreaterThanOrEqual:
                case CriteriaDTO.OperationType.ToNumberGreaterThanEqualTo:
                    return Restrictions.Ge(property, Convert(attribute.FieldValue, type));
                case CriteriaDTO.OperationType.LessThan:
                    return Restrictions.Lt(property, Convert(attribute.FieldValue, type));
                // Every other operation falls here, LessThanOrEqual and FromNumberLessThanEqualTo
                // among them.
                default:
                    return Restrictions.Le(property, Convert(attribute.FieldValue, type));
            }
        }

        Type PropertyType(string FieldName)
        {
            Type type = rootType;
            foreach (string part in FieldName.Split('.'))
            {
                // The lookup ignores case, so "item.group.id" resolves like "Item.Group.Id".
                PropertyInfo property = type.GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    throw new QueryException("No property " + part + " on " + type.Name + ".");
                }
                // The last part's type is the result, which is the type values are converted to.
                type = property.PropertyType;
            }
            return type;
        }

        static object[] List(object Value, Type Type)
        {
            // A string is IEnumerable of chars, so it is excluded here and split instead.
            IEnumerable values = Value as string == null ? Value as IEnumerable : null;
            if (values == null)
            {
                // "1, 2,,3" gives "1", "2" and "3", and a null value gives an empty list.
                values = System.Convert.ToString(Value).Split(',').Select(v => v.Trim()).Where(v => v.Length > 0);
            }
            return values.Cast<object>().Select(v => Convert(v, Type)).ToArray();
        }

        static object Convert(object Value, Type Type)
        {
            if (Value == null)
            {
                return null;
            }
            // A nullable target converts to its underlying type, so int? becomes int.
            Type target = Nullable.GetUnderlyingType(Type) ?? Type;
            if (target.IsEnum)
            {
                // The value is first converted to the enum's underlying type, so "2" becomes the
                // enum value 2.
                return Enum.ToObject(target, System.Convert.ChangeType(Value, Enum.GetUnderlyingType(target)));
            }
            // Types such as Guid or entity classes are not IConvertible and get the value
            // unchanged.
            if (!typeof(IConvertible).IsAssignableFrom(target))
            {
                return Value;
            }
            // The invariant culture reads "1.5" as one and a half on any server, and text that
            // does not convert throws.
            return System.Convert.ChangeType(Value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
