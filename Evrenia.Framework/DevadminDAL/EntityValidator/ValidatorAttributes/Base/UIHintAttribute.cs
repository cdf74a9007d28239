using System;

namespace Evrenia.DevadminDAL.EntityValidator.ValidatorAttributes.Base
{
    /// <summary>
    /// Tells the screen how to show a property: as an id, a date, or a status whose numbers are
    /// named by an enum type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(string hint) { Hint = hint; }
        public UIHintAttribute(string hint, Type enumType) { Hint = hint; EnumType = enumType; }
        public string Hint { get; private set; }
        /// <summary>The enum that names the values of a Status property; null otherwise.</summary>
        public Type EnumType { get; private set; }
    }

    /// <summary>
    /// The hints UIHintAttribute takes.
    /// </summary>
    public static class UIHintValues
    {
        public const string ID = "ID";
        public const string Date = "Date";
        public const string Status = "Status";
    }
}
