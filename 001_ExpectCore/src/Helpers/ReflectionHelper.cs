using System;
using System.Linq;
using System.Reflection;
using Expect.Core.Errors;
using Expect.Core.Interfaces;

namespace Expect.Core.Helpers
{
    /// <summary>
    /// Finds and calls the methods and constructors that rows name. A method is found by its
    /// element name or by a FixtureHint whose cells give that element name; cell texts become
    /// the parameters' types through the catalog.
    /// </summary>
    public static class ReflectionHelper
    {
        public static bool HasMethod(IExecutionContext context, Type type, string name, int argCount)
        {
            return FindMethod(context, type, name, argCount) != null;
        }

        internal static MethodInfo FindMethod(IExecutionContext context, Type type, string name, int argCount)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                       .Where(m => m.GetParameters().Length == argCount)
                       .FirstOrDefault(m => m.Name == name || HasFixtureHint(context.NameProvider, m, name));
        }

        /// <summary>
        /// A method taking the row's arguments and a trailing FixtureData, or null.
        /// </summary>
        internal static MethodInfo FindMethodWithFixtureData(IExecutionContext context, Type type, FixtureRow row)
        {
            var name = context.NameProvider.ElementName(row.NamesForFluent().ToArray());
            var method = FindMethod(context, type, name, row.ArgsForFluent().Count() + 1);
            return method != null && method.GetParameters().Last().ParameterType == typeof(FixtureData) ? method : null;
        }

        /// <summary>
        /// True when a FixtureHint of the member, its cells split on '|', gives elementName.
        /// </summary>
        internal static bool HasFixtureHint(INameProvider nameProvider, MemberInfo member, string elementName)
        {
            return member.GetCustomAttributes(typeof(FixtureHintAttribute), true)
                         .Cast<FixtureHintAttribute>()
                         .Any(h => nameProvider.ElementName(new FixtureRow(h.Name.Split('|')).NamesForFluent().ToArray()) == elementName);
        }

        public static object RunMethod(IExecutionContext context, object owner, string name, string arg)
        {
            return RunMethod(context, owner, name, new string[] { arg });
        }

        /// <summary>
        /// Returns the method's result, the next target of a fluent chain.
        /// </summary>
        public static object RunMethod(IExecutionContext context, object owner, string name, string[] args)
        {
            args = args ?? new string[0];
            var method = FindMethod(context, owner.GetType(), name, args.Length);
            if (method == null)
            {
                throw new MethodNotFoundException(name, owner.GetType());
            }
            return Invoke(context, owner, method, args);
        }

        /// <summary>
        /// The row's result is the method's boolean result unless ignoreResult is set; any other
        /// result passes. Both cells get the row's result.
        /// </summary>
        public static bool? RunMethod(IExecutionContext context, object owner, FixtureCell firstCell, FixtureCell lastCell, string name, bool ignoreResult, string[] args)
        {
            var result = RunMethod(context, owner, name, args);
            bool? success = !ignoreResult && result is bool ? (bool)result : true;
            firstCell.Status.Success = success;
            lastCell.Status.Success = success;
            return success;
        }

        /// <summary>
        /// Calls method with args converted to its parameters' types, then the extra values as
        /// they are.
        /// </summary>
        internal static object Invoke(IExecutionContext context, object owner, MethodInfo method, string[] args, params object[] extra)
        {
            var parameters = method.GetParameters();
            var values = args.Select((a, i) => context.Catalog.GetValue(parameters[i].ParameterType, a)).Concat(extra);
            return method.Invoke(owner, values.ToArray());
        }

        /// <summary>
        /// Null when no public constructor takes that many arguments.
        /// </summary>
        public static object GetInstance(IExpectCatalog catalog, Type type, string[] ctorArgs)
        {
            var ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == ctorArgs.Length);
            if (ctor == null)
                return null;
            var parameters = ctor.GetParameters();
            return ctor.Invoke(ctorArgs.Select((a, i) => catalog.GetValue(parameters[i].ParameterType, a)).ToArray());
        }
    }
}
