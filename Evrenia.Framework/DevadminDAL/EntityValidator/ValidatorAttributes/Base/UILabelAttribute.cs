using System;

namespace Evrenia.DevadminDAL.EntityValidator.ValidatorAttributes.Base
{
    /// <summary>
    /// The caption the screen shows for a property, in place of its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class UILabelAttribute : Attribute
    {
        public UILabelAttribute(string label) { Label = label; }
        public string Label { get; private set; }
    }
}
