using System;

#pragma warning disable 1591
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable IntroduceOptionalParameters.Global
// ReSharper disable MemberCanBeProtected.Global
// ReSharper disable InconsistentNaming

namespace PsService.Annotations
{
    /// <summary>
    ///   Conditions an assertion method can check.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        ///   Marked parameter should be evaluated to true.
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        ///   Marked parameter should be evaluated to false.
        /// </summary>
        IS_FALSE,

        /// <summary>
        ///   Marked parameter should be evaluated to null value.
        /// </summary>
        IS_NULL,

        /// <summary>
        ///   Marked parameter should be evaluated to not null value.
        /// </summary>
        IS_NOT_NULL
    }

    /// <summary>
    ///   Indicates whether the specified collection parameter or collection property is
    ///   supposed to be updated/initialized in the caller code
    ///   or whether the content of the container/collection is just read.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        ///   Method does not access the collection in any way.
        /// </summary>
        None = 0,

        /// <summary>
        ///   Method treats the collection as a read-only, we need to initialize
        ///   the collection before the procedure call.
        /// </summary>
        Read = 1 << 0,

        /// <summary>
        ///   Method treats the collection as a read-write, we need to initialize
        ///   the collection before the procedure call. The collection can be changed
        ///   by the method.
        /// </summary>
        ModifyExistingContent = CollectionAccessType.Read << 1,

        /// <summary>
        ///   Method replaces the collection with new content,
        ///   we don't need to initialize the collection before the procedure call
        ///   for the purpose of analysis.
        /// </summary>
        UpdatedContent = CollectionAccessType.ModifyExistingContent | 4
    }

    /// <summary>
    /// Values are bit flags, so a usage kind may combine several of them with bitwise OR.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines Access, Assign and InstantiatedWithFixedConstructorSignature, giving 1
        /// | 2 | 4 = 7. It excludes InstantiatedNoFixedConstructorSignature.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        ///   Only entity marked with attribute considered used.
        /// </summary>
        Access = 1,

        /// <summary>
        ///   Indicates implicit assignment to a member.
        /// </summary>
        Assign = 2,

        /// <summary>
        ///   Indicates implicit instantiation of a type with fixed constructor signature.
        ///   That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///   Indicates implicit instantiation of a type.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    ///   Specify what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is declared before Itself but equals it, so both have the value 1. Code that
        /// switches or formats by name cannot tell them apart.
        /// </summary>
        Default = Itself,
        /// <summary>
        /// Entity marked with the attribute is itself considered used, but its members are not.
        /// </summary>
        Itself = 1,

        /// <summary>
        ///   Members of entity marked with attribute are considered used.
        /// </summary>
        Members = 2,

        /// <summary>
        ///   Entity marked with attribute and all its members considered used.
        /// </summary>
        WithMembers = Itself | Members
    }
}
