// Stand-in for Volo.Abp.Data (not served): the attribute that names a context's connection string.
using System;

namespace Volo.Abp.Data;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class ConnectionStringNameAttribute : Attribute
{
    public string Name { get; }

    public ConnectionStringNameAttribute(string name)
    {
        Name = name;
    }
}
