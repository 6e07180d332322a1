/*
 * Declares, as internal types in the framework's own namespaces, the attributes the C# compiler
 * looks up by name to support required members and init accessors, so the required properties used
 * across these models build on targets that lack them.
 */
namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// Marks a constructor as setting every required member, so code calling it needs no object
    /// initializer for those members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class SetsRequiredMembersAttribute : Attribute
    {
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field | AttributeTargets.Property, Inherited = false)]
    internal sealed class RequiredMemberAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    internal sealed class CompilerFeatureRequiredAttribute : Attribute
    {
        public CompilerFeatureRequiredAttribute(string featureName)
        {
            FeatureName = featureName;
        }

        public string FeatureName { get; }

        public bool IsOptional { get; set; }
    }

    /// <summary>
    /// The compiler needs this type for init accessors on .NET Standard 2.1.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
