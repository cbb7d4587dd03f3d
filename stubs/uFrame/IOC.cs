// Stand-in for uFrame's IOC attribute (uFrame.IOC): marks a field the kernel fills by type.
using System;

namespace uFrame.IOC
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute { }
}
