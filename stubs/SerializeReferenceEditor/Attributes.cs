// Stand-in for SerializeReferenceEditor (editor-only attributes for [SerializeReference] fields, not served):
// they name the types an inspector may pick and only mark the code.
using System;

namespace SerializeReferenceEditor.Scripts
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SRAttribute : Attribute
    {
        public SRAttribute(params Type[] types)
        {
            Types = types;
        }

        public Type[] Types { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SRNameAttribute : Attribute
    {
        public SRNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
