using UnityEngine;

namespace KV
{
    /// <summary>
    /// Inspector hint: the field is shown (isShow) or hidden (!isShow) while the bool field named
    /// boolFieldName is true.
    /// </summary>
    public class VisibilityWithBoolAttribute : PropertyAttribute
    {
        public string boolFieldName;
        public bool isShow;

        public VisibilityWithBoolAttribute(string boolFieldName, bool isShow)
        {
            this.boolFieldName = boolFieldName;
            this.isShow = isShow;
        }
    }
}
