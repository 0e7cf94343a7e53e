namespace PsService.Annotations
{
    // ReSharper disable All
    using System;
    // ReSharper disable InheritdocConsiderUsage

    /// <summary>
    /// ASP.NET MVC attribute. Allows disabling inspections
    /// for MVC views within a class or a method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSuppressViewErrorAttribute : Attribute
    {
        /// <summary>
        /// The attribute holds no state, so applying it is the whole signal and the public
        /// parameterless constructor is all it needs.
        /// </summary>
        public AspMvcSuppressViewErrorAttribute()
        { }
    }


    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC display template.
    /// Use this attribute for custom wrappers similar to
    /// <c>System.Web.Mvc.Html.DisplayExtensions.DisplayForModel(HtmlHelper, String)</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute
    {
        /// <summary>
        /// Nothing is stored; the marked parameter itself is what a reader of the attribute
        /// inspects.
        /// </summary>
        public AspMvcDisplayTemplateAttribute()
        { }
    }


    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC editor template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute
    {
        /// <summary>
        /// No arguments and no state, so any use is identical to any other.
        /// </summary>
        public AspMvcEditorTemplateAttribute()
        { }
    }


    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC template.
    /// Use this attribute for custom wrappers similar to
    /// <c>System.ComponentModel.DataAnnotations.UIHintAttribute(System.String)</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute
    {
        /// <summary>
        /// It carries no data, and the target list above restricts it to parameters.
        /// </summary>
        public AspMvcTemplateAttribute()
        { }
    }


    /// <summary>
    /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC view.
    /// If applied to a method, the MVC view name is calculated implicitly from the context.
    /// Use this attribute for custom wrappers similar to
    /// <c>System.Web.Mvc.Controller.View(String)</c>.
    /// When applied to a parameter, attribute allows specifying the most appropriate view name in editor and validates
    /// the argument in usages.
    ///
    /// When applied to a method: 
    /// * Allows to lookup a view by name in inspections, when navigating with Ctrl+Click 
    /// * Allows to rename usages of the view, when renaming the underlying file
    /// * Prevents unused method warnings in MVC projects
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : Attribute
    {
        /// <summary>
        /// This one constructor serves both the method and the parameter form, because the target
        /// alone tells them apart.
        /// </summary>
        public AspMvcViewAttribute()
        { }
    }


    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC view component name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentAttribute : Attribute
    {
        /// <summary>
        /// It is a marker only; the parameter's argument carries the meaning.
        /// </summary>
        public AspMvcViewComponentAttribute()
        { }
    }


    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC view component view.
    /// If applied to a method, the MVC view component view name is default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentViewAttribute : Attribute
    {
        /// <summary>
        /// It is a stateless marker, valid on methods and on parameters.
        /// </summary>
        public AspMvcViewComponentViewAttribute()
        { }
    }


    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of an attribute,
    /// indicates that this parameter is an MVC action name.
    /// </summary>
    /// <example><code>
    /// [ActionName("Foo")]
    /// public ActionResult Login(string returnUrl) {
    ///   ViewBag.ReturnUrl = Url.Action("Foo"); // OK
    ///   return RedirectToAction("Bar"); // Error: Cannot resolve action
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute
    {
        /// <summary>
        /// It can be applied only to properties and parameters, and it holds no value of its own.
        /// </summary>
        public AspMvcActionSelectorAttribute()
        { }
    }


    /// <summary>
    /// It is valid on methods and parameters, and only once per target, because AllowMultiple keeps
    /// its default of false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class RazorSectionAttribute : Attribute
    {
        public RazorSectionAttribute()
        {
        }
    }


    /// <summary>
    /// Indicates how method, constructor invocation, or property access
    /// over collection type affects the contents of the collection.
    /// Use <see cref="T:PsService.Annotations.CollectionAccessType"/> to specify the access type.
    /// </summary>
    /// <example><code>
    /// public class MyStringCollection : List&lt;string>
    /// {
    ///   [CollectionAccess(CollectionAccessType.Read)]
    ///   public string GetFirstString()
    ///   {
    ///     return this.ElementAt(0);
    ///   }
    /// }
    ///
    /// class Test
    /// {
    ///   public void Foo()
    ///   {
    ///     var col = new List&lt;string> {"abc"};
    ///     // Warning : Contents of the 'col' collection is never updated
    ///     Console.WriteLine(col.GetFirstString());
    ///   }
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public sealed class CollectionAccessAttribute : Attribute
    {
        /// <summary>
        /// The access type is fixed at construction, and the private setter stops it changing
        /// afterwards.
        /// </summary>
        public CollectionAccessAttribute(CollectionAccessType collectionAccessType)
        {
            CollectionAccessType = collectionAccessType;
        }


        /// <summary>
        /// Type of the collection access
        /// </summary>
        public CollectionAccessType CollectionAccessType { get; private set; }
    }


    /// <summary>
    /// Method annotation to tell the code inspections feature that the method
    /// asserts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AssertionMethodAttribute : Attribute
    { }


    /// <summary>
    /// Use this annotation on the method which is conditionally asserts.
    ///
    /// So if the condition (defined by a <see cref="T:PsService.Annotations.AssertionConditionType"/>) is met, the argument that is
    /// decorated by this annotation is asserted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AssertionConditionAttribute : Attribute
    {
        /// <summary>
        /// The condition type is set once here, and the private setter keeps it from changing
        /// later.
        /// </summary>
        public AssertionConditionAttribute(AssertionConditionType conditionType)
        {
            ConditionType = conditionType;
        }


        /// <summary>
        /// Condition type from <see cref="T:PsService.Annotations.AssertionConditionType"/>
        /// </summary>
        public AssertionConditionType ConditionType { get; private set; }
    }


    /// <summary>
    /// Indicates that the marked method halts the program execution.
    ///
    /// Apply this attribute to methods like <code>FailFast()</code> or <code>Exit()</code>.
    /// </summary>
    [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TerminatesProgramAttribute : Attribute
    {
        /// <summary>
        /// It is kept for existing usages, and the Obsolete mark makes the compiler warn wherever
        /// it is applied.
        /// </summary>
        public TerminatesProgramAttribute()
        { }
    }


    /// <summary>
    /// Indicates that the marked method is a Linq-like IEnumerable extension method.
    ///
    /// The method forwards the <code>IEnumerable</code> it gets as its output.
    /// The input enumerable is not enumerated. i.e. the call is deferred.
    ///
    /// For example, consider this method
    /// <code>
    ///    [LinqTunnel]
    ///    public static IEnumerable&lt;string> ApplyPrefix(this IEnumerable&lt;string> source, string prefix)
    ///    {
    ///       return source.Select(s => prefix + s);
    ///    }
    /// </code>
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class LinqTunnelAttribute : Attribute
    {
        /// <summary>
        /// The marker holds no state, so every application of it is equivalent.
        /// </summary>
        public LinqTunnelAttribute()
        { }
    }


    /// <summary>
    /// Indicates that the marked parameter should not be enumerated.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class NoEnumerationAttribute : Attribute
    {
        /// <summary>
        /// It is a parameter-only marker with no arguments.
        /// </summary>
        public NoEnumerationAttribute()
        { }
    }


    /// <summary>
    /// Indicates that the marked parameter is a regular expression pattern
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RegexPatternAttribute : Attribute
    {
        /// <summary>
        /// It stores no pattern, only marks the parameter that receives one.
        /// </summary>
        public RegexPatternAttribute()
        { }
    }


    /// <summary>
    /// Prevents the members of the marked type from being reordered.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public sealed class NoReorderAttribute : Attribute
    {
        /// <summary>
        /// It may be applied to classes, structs, enums and interfaces, but holds nothing.
        /// </summary>
        public NoReorderAttribute()
        { }
    }


    /// <summary>
    /// XAML attribute. Indicates that the decorated class is an ItemsControl.
    /// </summary>
    /// <example><code>
    /// [ItemsControl]
    /// class TreeViewItem : HeaderedItemsControl
    /// { }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlItemsControlAttribute : Attribute
    {
        /// <summary>
        /// The marker is restricted to classes and takes no arguments.
        /// </summary>
        public XamlItemsControlAttribute()
        { }
    }


    /// <summary>
    /// Indicates that the marked property is bound to the items source of the parent Items control.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XamlItemBindingOfItemsControlAttribute : Attribute
    {
        /// <summary>
        /// It is a property-only marker with no state.
        /// </summary>
        public XamlItemBindingOfItemsControlAttribute()
        { }
    }


    /// <summary>
    /// AllowMultiple lets one class declare several tag-to-type pairs, one attribute for each child
    /// tag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspChildControlTypeAttribute : Attribute
    {
        /// <summary>
        /// The NotNull marks are advisory, so both values are stored exactly as given.
        /// </summary>
        public AspChildControlTypeAttribute([NotNull] string tagName, [NotNull] Type controlType)
        {
            TagName = tagName;
            ControlType = controlType;
        }


        [NotNull]
        public string TagName { get; private set; }


        [NotNull]
        public Type ControlType { get; private set; }
    }


    /// <summary>
    /// This member-less marker is valid on methods and properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class AspDataFieldAttribute : Attribute
    { }


    /// <summary>
    /// Like the attribute above it has no members, and the same targets apply.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class AspDataFieldsAttribute : Attribute
    { }


    /// <summary>
    /// It is a property-only marker with no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspMethodPropertyAttribute : Attribute
    { }


    /// <summary>
    /// AllowMultiple lets a class list each required attribute as a separate instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspRequiredAttributeAttribute : Attribute
    {
        /// <summary>
        /// The name is stored unchecked despite the NotNull mark.
        /// </summary>
        public AspRequiredAttributeAttribute([NotNull] string attribute)
        {
            Attribute = attribute;
        }


        /// <summary>
        /// Marked property.
        /// </summary>
        /// <returns>
        /// The marked property.
        /// </returns>
        [NotNull]
        public string Attribute { get; private set; }
    }


    /// <summary>
    /// This attribute is valid only on properties, and a single flag is all it holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AspTypePropertyAttribute : Attribute
    {
        public bool CreateConstructorReferences { get; private set; }


        /// <summary>
        /// The flag is fixed here, and the private setter keeps it read-only afterwards.
        /// </summary>
        public AspTypePropertyAttribute(bool createConstructorReferences)
        {
            CreateConstructorReferences = createConstructorReferences;
        }
    }


    /// <summary>
    /// Marks assembly to be searched for injected types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorInjectionAttribute : Attribute
    {
        /// <summary>
        /// It works at assembly level with AllowMultiple, so each use records one type and field
        /// pair.
        /// </summary>
        public RazorInjectionAttribute([NotNull] string type, [NotNull] string fieldName)
        {
            Type = type;
            FieldName = fieldName;
        }


        [NotNull]
        public string Type { get; private set; }


        [NotNull]
        public string FieldName { get; private set; }
    }


    /// <summary>
    /// Marks assembly to be searched for directives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorDirectiveAttribute : Attribute
    {
        /// <summary>
        /// One directive is recorded per instance, and an assembly may carry several.
        /// </summary>
        public RazorDirectiveAttribute([NotNull] string directive)
        {
            Directive = directive;
        }


        [NotNull]
        public string Directive { get; private set; }
    }


    /// <summary>
    /// Marks assembly to be searched for page base type
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorPageBaseTypeAttribute : Attribute
    {
        /// <summary>
        /// The one-argument form leaves PageName null, which is why PageName is CanBeNull while
        /// BaseType is NotNull.
        /// </summary>
        public RazorPageBaseTypeAttribute([NotNull] string baseType)
        {
            BaseType = baseType;
        }


        /// <summary>
        /// This form also records the page the base type applies to.
        /// </summary>
        public RazorPageBaseTypeAttribute([NotNull] string baseType, string pageName)
        {
            BaseType = baseType;
            PageName = pageName;
        }


        [NotNull]
        public string BaseType { get; private set; }


        [CanBeNull]
        public string PageName { get; private set; }
    }


    /// <summary>
    /// Marks method as helper to be searched for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorHelperCommonAttribute : Attribute
    { }


    /// <summary>
    /// Marks property where to get/set page layout template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RazorLayoutAttribute : Attribute
    { }


    /// <summary>
    /// Marks method as write-literal method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteLiteralMethodAttribute : Attribute
    { }


    /// <summary>
    /// Marks method as write method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteMethodAttribute : Attribute
    { }


    /// <summary>
    /// Usage: define parameters based on Write attribute definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RazorWriteMethodParameterAttribute : Attribute
    { }
}
