using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Query text, dates and numbers.
    /// </summary>
    public partial class CommonFunctionFrameDAL
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Query text
        /// <summary>
        /// Replaces every :name of Names in the query text by the value at the same index, as
        /// plain text, in the order listed (so a value may bring in a later :name). A name matches
        /// whole (:ouid not inside :ouids), case ignored; null becomes empty text, dates
        /// yyyy-MM-dd HH:mm:ss, numbers invariant.
        /// </summary>
        public string ChangedByNamedParam(string Query, string[] Names, object[] Values)
        {
            if (Query == null || Names == null)
            {
                return Query;
            }
            if (Values == null || Values.Length != Names.Length)
            {
                throw new ArgumentException("Each named parameter needs one value.");
            }
            for (int i = 0; i < Names.Length; i++)
            {
                string text = SqlText(Values[i]);
                Query = Regex.Replace(Query, "(?<!:):" + Regex.Escape(Names[i].TrimStart(':')) + "(?![A-Za-z0-9_])", m => text, RegexOptions.IgnoreCase);
            }
            return Query;
        }

        public StringBuilder ChangedByNamedParamSb(StringBuilder Query, string[] Names, object[] Values)
        {
            return Query == null ? null : new StringBuilder(ChangedByNamedParam(Query.ToString(), Names, Values));
        }

        /// <summary>
        /// Appends " and column op value" and a line break (so that the text the caller appends
        /// next parses after a number) for each criterion whose FieldName (case ignored) is a
        /// key of Columns ({FieldName, column} pairs); other criteria are skipped. Names
        /// beginning From/PeriodFrom give the lower bound and To/PeriodTo the upper, whatever the
        /// operation; epoch values of *Date fields become date literals; text is quoted.
        /// </summary>
        public string ApplyCriteria(string Sql, string[,] Columns, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            if (CriteriaDTO == null || CriteriaDTO.SectionCriteriaList == null || Columns == null)
            {
                return Sql;
            }
            StringBuilder sql = new StringBuilder(Sql);
            foreach (SectionCriteriaDTO section in CriteriaDTO.SectionCriteriaList.Where(s => s != null && s.AttributesCriteriaList != null))
            {
                foreach (AttributesCriteriaDTO attribute in section.AttributesCriteriaList)
                {
                    for (int i = 0; attribute != null && attribute.FieldName != null && i < Columns.GetLength(0); i++)
                    {
                        if (string.Equals(Columns[i, 0], attribute.FieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            sql.Append("\n and ").Append(Condition(Columns[i, 1], attribute)).Append("\n");
                            break;
                        }
                    }
                }
            }
            return sql.ToString();
        }

        public StringBuilder ApplyCriteriaSb(StringBuilder Sql, string[,] Columns, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            return Sql == null ? null : new StringBuilder(ApplyCriteria(Sql.ToString(), Columns, CriteriaDTO, LoginDTO));
        }

        /// <summary>
        /// The query with its select list swapped for "expression as alias" of each pair of
        /// Columns, so that the same from and where give one totals row.
        /// </summary>
        public string QueryReplace(string Sql, string[,] Columns)
        {
            Match select = Regex.Match(Sql, @"\bselect\b", RegexOptions.IgnoreCase);
            int depth = 0;
            for (int i = select.Success ? select.Index + select.Length : Sql.Length; i < Sql.Length; i++)
            {
                depth += Sql[i] == '(' ? 1 : Sql[i] == ')' ? -1 : 0;
                if (depth == 0 && Regex.IsMatch(Sql.Substring(i), @"^\bfrom\b", RegexOptions.IgnoreCase) && (i == 0 || !char.IsLetterOrDigit(Sql[i - 1]) && Sql[i - 1] != '_'))
                {
                    string list = string.Join(",", Enumerable.Range(0, Columns.GetLength(0)).Select(r => Columns[r, 0] + " as " + Columns[r, 1]));
                    return Sql.Substring(0, select.Index) + "select " + list + "\n" + Sql.Substring(i);
                }
            }
            throw new ArgumentException("The query has no select list to replace.");
        }

        static string Condition(string Column, AttributesCriteriaDTO Attribute)
        {
            string name = Attribute.FieldName;
            bool lower = name.StartsWith("From", StringComparison.OrdinalIgnoreCase) || name.StartsWith("PeriodFrom", StringComparison.OrdinalIgnoreCase);
            bool upper = name.StartsWith("To", StringComparison.OrdinalIgnoreCase) || name.StartsWith("PeriodTo", StringComparison.OrdinalIgnoreCase);
            bool date = name.EndsWith("Date", StringComparison.OrdinalIgnoreCase);
            Func<object, string> literal = v =>
            {
                long epoch;
                if (date && long.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out epoch))
                {
                    DateTime day = StaticFromEpoch(epoch);
                    return Quote((upper ? day.Date.AddDays(1).AddTicks(-10) : day).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
                }
                return v is string || v is DateTime ? Quote(SqlText(v)) : SqlText(v);
            };
            if (lower)
            {
                return Column + " >= " + literal(Attribute.FieldValue);
            }
            if (upper)
            {
                return Column + " <= " + literal(Attribute.FieldValue);
            }
            switch (Attribute.OperationType)
            {
                case CriteriaDTO.OperationType.NotEqualTo:
                    return Column + " <> " + literal(Attribute.FieldValue);
                case CriteriaDTO.OperationType.Like:
                    return "upper(concat(" + Column + ", '')) like " + Quote("%" + Convert.ToString(Attribute.FieldValue, CultureInfo.InvariantCulture).ToUpperInvariant() + "%");
                case CriteriaDTO.OperationType.In:
                case CriteriaDTO.OperationType.EqualToAndSupAll:
                case CriteriaDTO.OperationType.NotIn:
                case CriteriaDTO.OperationType.EqualToAndInf:
                    IEnumerable values = Attribute.FieldValue is string || !(Attribute.FieldValue is IEnumerable)
                        ? Convert.ToString(Attribute.FieldValue, CultureInfo.InvariantCulture).Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).Select(v => IsNumber(v) ? (object)decimal.Parse(v, CultureInfo.InvariantCulture) : v)
                        : (IEnumerable)Attribute.FieldValue;
                    string list = string.Join(",", values.Cast<object>().Select(literal));
                    bool not = Attribute.OperationType == CriteriaDTO.OperationType.NotIn || Attribute.OperationType == CriteriaDTO.OperationType.EqualToAndInf;
                    return list.Length == 0 ? (not ? "1=1" : "1=0") : Column + (not ? " not in (" : " in (") + list + ")";
                case CriteriaDTO.OperationType.GreaterThan:
                    return Column + " > " + literal(Attribute.FieldValue);
                case CriteriaDTO.OperationType.GreaterThanOrEqual:
                case CriteriaDTO.OperationType.ToNumberGreaterThanEqualTo:
                    return Column + " >= " + literal(Attribute.FieldValue);
                case CriteriaDTO.OperationType.LessThan:
                    return Column + " < " + literal(Attribute.FieldValue);
                case CriteriaDTO.OperationType.LessThanOrEqual:
                case CriteriaDTO.OperationType.FromNumberLessThanEqualTo:
                    return Column + " <= " + literal(Attribute.FieldValue);
                default:
                    return Column + " = " + literal(Attribute.FieldValue);
            }
        }

        static bool IsNumber(string Text)
        {
            decimal number;
            return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
        }

        static string Quote(string Text)
        {
            return "'" + Text.Replace("'", "''") + "'";
        }

        /// <summary>
        /// A value as SQL text: null empty, dates yyyy-MM-dd HH:mm:ss, numbers and the rest
        /// invariant.
        /// </summary>
        static string SqlText(object Value)
        {
            if (Value is DateTime)
            {
                return ((DateTime)Value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";
        }
        #endregion

        #region Dates and times
        /// <summary>
        /// The date of an epoch value: milliseconds since 1970-01-01 UTC, or seconds where the
        /// number is too small to be milliseconds of a date after 1973.
        /// </summary>
        public DateTime FromEpoch(long Epoch)
        {
            return StaticFromEpoch(Epoch);
        }

        static DateTime StaticFromEpoch(long Value)
        {
            return Math.Abs(Value) >= 100000000000L ? Epoch.AddMilliseconds(Value) : Epoch.AddSeconds(Value);
        }

        /// <summary>
        /// Milliseconds from 1970-01-01 to the date, the date read as UTC whatever its kind.
        /// </summary>
        public long ToEpoch(DateTime Date)
        {
            return (long)(DateTime.SpecifyKind(Date, DateTimeKind.Utc) - Epoch).TotalMilliseconds;
        }

        /// <summary>
        /// A number (epoch) as the user's date and time text, dd-MMM-yyyy HH:mm, shifted by the
        /// login's TimeZone minutes; any other value unchanged.
        /// </summary>
        public object FromEpochToDateTime(object Value, LoginDTO LoginDTO)
        {
            long epoch;
            if (Value == null || !long.TryParse(Convert.ToString(Value, CultureInfo.InvariantCulture), out epoch))
            {
                return Value;
            }
            return StaticFromEpoch(epoch).AddMinutes(LoginDTO == null ? 0 : LoginDTO.TimeZone).ToString("dd-MMM-yyyy HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Now on the service's clock: UTC plus the login's ServiceOffSet minutes.
        /// </summary>
        public DateTime ServiceDate(LoginDTO LoginDTO)
        {
            return DateTime.SpecifyKind(DateTime.UtcNow.AddMinutes(LoginDTO == null ? 0 : LoginDTO.ServiceOffSet), DateTimeKind.Unspecified);
        }

        /// <summary>
        /// The date plus the login's DatabaseOffset minutes.
        /// </summary>
        public DateTime AddDataBaseOffSetActualDate(DateTime Date, LoginDTO LoginDTO)
        {
            return Date.AddMinutes(LoginDTO == null ? 0 : LoginDTO.DatabaseOffset);
        }

        /// <summary>
        /// A date of the user's zone as stored: minus the login's TimeZone, plus its
        /// DatabaseOffset minutes.
        /// </summary>
        public DateTime GetActualDateForSavinginDatabase(DateTime Date, LoginDTO LoginDTO)
        {
            return LoginDTO == null ? Date : Date.AddMinutes(LoginDTO.DatabaseOffset - LoginDTO.TimeZone);
        }

        /// <summary>
        /// Minutes as HH:mm text: 875 gives "14:35"; hours go past 24 for longer spans.
        /// </summary>
        public string MinutesIntoTime(int Minutes)
        {
            string sign = Minutes < 0 ? "-" : "";
            int minutes = Math.Abs(Minutes);
            return sign + (minutes / 60).ToString("00", CultureInfo.InvariantCulture) + ":" + (minutes % 60).ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// HH:mm text as minutes from midnight: "08:15" gives 495; empty text gives 0.
        /// </summary>
        public int StringTimeToInetger(string Time)
        {
            if (string.IsNullOrWhiteSpace(Time))
            {
                return 0;
            }
            string[] parts = Time.Trim().Split(':', '.');
            int minutes = int.Parse(parts[0], CultureInfo.InvariantCulture) * 60;
            return parts.Length > 1 ? minutes + int.Parse(parts[1], CultureInfo.InvariantCulture) : minutes;
        }
        #endregion

        #region Numbers and text
        /// <summary>
        /// The value cut (not rounded) to that many decimal places: 12.3456 to 2 gives 12.34.
        /// </summary>
        public double TruncateDecimal(double Value, int Places)
        {
            decimal factor = (decimal)Math.Pow(10, Math.Max(Places, 0));
            return (double)(decimal.Truncate((decimal)Value * factor) / factor);
        }

        /// <summary>
        /// The value divided by the conversion factor (1000 shows thousands); a factor of 0 or
        /// less leaves it unchanged.
        /// </summary>
        public double ChangeNumberFormatDouble(double Factor, double Value)
        {
            return Factor > 0 ? Value / Factor : Value;
        }

        public string Base64Decode(string Text)
        {
            return Text == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(Text));
        }
        #endregion
    }
}
