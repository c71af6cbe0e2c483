using System;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Marks a public type or member whose documentation is to be checked for completeness. It carries no behaviour.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class CheckAboutMissingPublicDocumentationAttribute : Attribute
    {
    }
}
