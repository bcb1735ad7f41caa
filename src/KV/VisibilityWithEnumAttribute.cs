using UnityEngine;

namespace KV
{
    /// <summary>
    /// Inspector hint: the field is shown (isShow) or hidden (!isShow) while the enum field named
    /// enumFieldName holds one of enumValues.
    /// </summary>
    public class VisibilityWithEnumAttribute : PropertyAttribute
    {
        public string enumFieldName;
        public bool isShow;
        public int[] enumValues;

        public VisibilityWithEnumAttribute(string enumFieldName, bool isShow, params int[] enumValues)
        {
            this.enumFieldName = enumFieldName;
            this.isShow = isShow;
            this.enumValues = enumValues;
        }
    }
}
