/*
 * Attaches a build-type description string to an assembly, set once by the constructor and read
 * back through Description.
 */
using System;

namespace Ixmeto.Common.Utilities.Reflection;

/// <summary>
/// AllowMultiple defaults to false, so an assembly can carry this attribute at most once.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
public class AssemblyBuildTypeDescriptionAttribute : Attribute
{
    public AssemblyBuildTypeDescriptionAttribute(string description)
    {
        Description = description;
    }

    public string Description { get; }
}
