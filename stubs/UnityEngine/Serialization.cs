// Stand-in for Unity's UnityEngine.Serialization: the attribute that keeps a renamed field's old
// name for serialized data; here it only marks the field.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
