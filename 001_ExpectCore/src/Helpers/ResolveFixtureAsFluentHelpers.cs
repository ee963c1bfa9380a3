/*
 * Finds the methods a fixture row names on an owner object and runs them. AsFluentFixture walks
 * the specification chain upward from the fixture's parent and tries each implementation as owner,
 * then the context's container; the first non-null result is returned. RunAsFluentFixture first
 * tries the row's first cell as a one-argument method that starts a call chain, which
 * RunFluentTestFixtureRow handles. Otherwise it merges the row's name cells into one method that
 * takes the remaining cells as arguments. With ResolveOnly set, a match returns true without
 * running anything.
 */
using Expect.Core.Interfaces;
using System;
using System.Linq;
using System.Collections.Generic;
using Expect.Core.Errors;

namespace Expect.Core.Helpers
{
    public static class ResolveFixtureAsFluentHelpers
    {
        public static bool? AsFluentFixture(this IExecutionContext context, FixtureDefinition fixtureDef, FixtureRow rw)
        {
            var spec = fixtureDef.Parent;
            bool? ret;
            // A null result means no method matched on that owner, so the search moves up to the
            // parent specification.
            for (; spec != null; spec = spec.ParentSpecification)
            {
                if (spec.Implementation != null)
                {
                    ret = RunAsFluentFixture(context, fixtureDef, rw, spec.Implementation);
                    if (ret.HasValue) return ret;
                }
                else
                {
                    var conformedClassName = spec.ClassName ?? spec.Name;
                    // A specification without an implementation records a missing-class error only
                    // when its class name, or its name if none is set, differs from its Id.
                    if (conformedClassName != spec.Id)
                    {
                        var err = ElementNotFoundError.Class(spec.ClassName ?? spec.Name, ElementKind.Specification);
                        fixtureDef.Status.AddError(err);
                    }
                }
            }
            // The container is tried last, after every specification in the chain.
            if (context.Container != null)
            {
                ret = RunAsFluentFixture(context, fixtureDef, rw, context.Container);
                if (ret.HasValue) return ret;
            }
            return null;
        }

        public static bool? RunAsFluentFixture(this IExecutionContext context, FixtureDefinition FixtureDef, FixtureRow rw, object owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("Target type must not be null");
            }

            var t = owner.GetType();

            string conformed = context.NameProvider.ElementName(rw[0].Text);

            // look for simple method on owner
            if (ReflectionHelper.HasMethod(context, owner.GetType(), conformed, 1))
            {
                // In resolve-only mode the match is reported without invoking anything.
                if (context.ResolveOnly) return true;
                else return ResolutionHelpers.RunRowMethod(rw, conformed, t.FullName, 1, () =>
                {
                    return RunFluentTestFixtureRow(context, owner, rw);
                });
            }
            else
            {
                // This error is recorded even if the multi-cell lookup below then succeeds.
                rw.Status.AddError(ElementNotFoundError.Method(conformed, t.FullName, 1));
            }

            var names = rw.NamesForFluent();
            IEnumerable<string> args = rw.ArgsForFluent();
            var argLen = args.Count();

            // The name provider merges the name cells into a single method name, whose parameter
            // count must equal the number of argument cells.
            conformed = context.NameProvider.ElementName(names.ToArray());

            if (!ReflectionHelper.HasMethod(context, t, conformed, argLen))
            {
                rw.Status.AddError(ElementNotFoundError.Method(conformed, t.FullName, argLen));
                // A null Success leaves the row neither passed nor failed.
                rw.Status.Success = null;
                return null;
            }

            if (context.ResolveOnly) return true;

            return ResolutionHelpers.RunRowMethod(rw, conformed, t.FullName, argLen, () =>
            {
                return ReflectionHelper.RunMethod(context, owner, rw[0], rw[0], conformed, false, args.ToArray());
            });
        }


        /// <summary>
        /// Consumes cells in pairs: each method cell that has a following cell is called with that
        /// cell's text as its single argument, and the returned object becomes the owner for the
        /// next pair. A final unpaired cell is invoked without arguments if the current owner has
        /// such a method, and it is marked successful either way. For example, cells A, x, B, y, C
        /// call A(x), then B(y) on A's result, then C() on B's result.
        /// </summary>
        static bool? RunFluentTestFixtureRow(IExecutionContext Context, object owner, FixtureRow rw)
        {
            for (int idx = 0; idx < rw.Count; idx++)
            {
                var methodName = Context.NameProvider.ElementName(rw[idx].Text);
                string target = null;
                try
                {
                    if (idx < rw.Count - 1)
                    {
                        target = rw[idx + 1].Text;
                        if (!ReflectionHelper.HasMethod(Context, owner.GetType(), methodName, 1))
                        {
                            rw.Status.AddError(ElementNotFoundError.Method(methodName, owner.GetType().FullName, 1));
                            // A missing link stops the chain with null and leaves the later cells
                            // unmarked.
                            return null;
                        }
                        owner = ReflectionHelper.RunMethod(Context, owner, methodName, target);
                        rw[idx].Status.Success = true;
                        // Skips the argument cell that was just consumed.
                        idx++;
                    }
                    else
                    {
                        // Owner is null if the previous call returned null, and then the trailing
                        // call is skipped.
                        if (owner != null && ReflectionHelper.HasMethod(Context, owner.GetType(), methodName, 0))
                        {
                            owner = ReflectionHelper.RunMethod(Context, owner, methodName, (string[])null);
                        }
                        rw[idx].Status.Success = true;
                    }
                }

                catch (Exception)
                {
                    // Marks the cell whose call threw, then rethrows with the original stack.
                    rw[idx].Status.Success = false;
                    throw;
                }
            }
            return true;
        }

    }
}
