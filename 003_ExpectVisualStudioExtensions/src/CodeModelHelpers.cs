/*
 * Extension helpers over the Visual Studio code model (EnvDTE) that find classes in a project,
 * test whether they implement Expect interfaces, and collect FixtureHint attribute text. Class
 * discovery runs from project items down into each C# file's code elements and their children.
 * ToClassMap combines the interface tests from Implements with the hint readers to describe one
 * class. GetMethods and the two HasFixtureMethod lookups resolve a fixture method by its plain
 * name or by a name built from its hint through an INameProvider, searching base classes after the
 * class itself.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Expect.VisualStudio.Extensions.Services;
using System.Linq;

namespace Expect.VisualStudio.Extensions
{
    static internal class CodeModelHelpers
    {
        /// <summary>
        /// Checks implemented interfaces first, then base classes; both go through the CodeElements
        /// overload, which recurses, so an interface reached only through a base class or a base
        /// interface still counts.
        /// </summary>
        public static bool Implements(this CodeClass codeclass, Type implemented)
        {
            if (Implements(codeclass.ImplementedInterfaces, implemented)) return true;

            if (Implements(codeclass.Bases, implemented)) return true;

            return false;
        }

        /// <summary>
        /// Keeps only the project items under classname whose file holds a class of that name
        /// (matched case-insensitively by GetClass) that implements filter, and drops the key once
        /// no item is left; an empty classname or a missing key leaves the dictionary unchanged.
        /// </summary>
        public static void Filter(this Dictionary<string,List<ProjectItem>> classes, string classname, Type filter)
        {
            if (!string.IsNullOrEmpty(classname))
            {
                if (classes.ContainsKey(classname))
                {
                    List<ProjectItem> items = classes[classname];
                    // Walks the list backwards so that removing an item does not shift the entries
                    // not yet visited.
                    for (int i = items.Count - 1; i >= 0; i--)
                    {
                        ProjectItem item = items[i];

                        CodeClass theClass = item.FileCodeModel.CodeElements.GetClass(classname);
                        
                        if(theClass==null || !theClass.Implements(filter))
                            items.Remove(item);
                    }

                    if(items.Count==0)
                        classes.Remove(classname);
                }
            }
        }

        /// <summary>
        /// Interfaces match when their full name equals the type's FullName, or through their own
        /// base interfaces; classes are handed to the CodeClass overload, and every other element
        /// kind is ignored. An empty collection yields false.
        /// </summary>
        public static bool Implements(this CodeElements elements, Type implemented)
        {
            foreach (CodeElement codeElement in elements)
            {
                var r = codeElement.Kind;
                
                switch (r)
                {
                    case vsCMElement.vsCMElementInterface:
                        CodeInterface2 codeinterface = (CodeInterface2)codeElement;
                        
                        if (codeinterface.FullName == implemented.FullName) return true;
                        
                        if (Implements(codeinterface.Bases, implemented)) return true;
                        break;

                    case vsCMElement.vsCMElementClass:
                        CodeClass codeClass = (CodeClass)codeElement;
                        
                        if (Implements(codeClass, implemented)) return true;

                        break;

                    default:
                        break;
                }
            }
            
            return false;
        }

        /// <summary>
        /// The name must match exactly (case-sensitive) and the parameter count must equal numargs;
        /// parameter types are not compared. Base classes are searched depth-first after the
        /// class's own members.
        /// </summary>
        public static bool HasMethodWithXArgs(this CodeClass codeClass, string methodname, int numargs)
        {
            foreach (CodeElement2 member in codeClass.Members)
            {
                if (member.Kind == vsCMElement.vsCMElementFunction)
                {
                    CodeFunction2 f = (CodeFunction2)member;

                    if (f.Name == methodname && f.Parameters.Count == numargs)
                    {
                        return true;
                    }
                }
            }

            foreach (CodeClass codeClass2 in codeClass.Bases)
            {
                if (HasMethodWithXArgs(codeClass2, methodname, numargs))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gathers hints for every class GetClasses finds in the elements, including classes nested
        /// in namespaces or other classes.
        /// </summary>
        public static void GetClassHints(this CodeElements elements, List<string> lst)
        {
            foreach (CodeClass codeClass in GetClasses(elements))
            {
                GetClassHints(codeClass, lst);
            }
        }

        /// <summary>
        /// Base classes are analysed before this class, so hints of the most distant ancestor come
        /// first in lst and the class's own hints come last.
        /// </summary>
        public static void GetClassHints(this CodeClass codeClass, List<string> lst)
        {
            string classname = codeClass.Name;
            
            //base class analysis
            GetClassHints(codeClass.Bases, lst);

            //this class analysis
            //attributes (FixtureHint)
            foreach (CodeAttribute2 codeAttribute2 in codeClass.Attributes)
            {
                if (codeAttribute2.FullName == typeof(Expect.Core.FixtureHintAttribute).FullName)
                {
                    // The attribute Value is the argument's source text, so a string literal
                    // arrives with its quotes: "\"Add|x\"" becomes Add|x after the strip below.
                    var val = codeAttribute2.Value.ToString();

                    if (val.StartsWith("\"") && val.EndsWith("\""))
                    {
                        val = val.Substring(1, val.Length - 2);
                    }
                    
                    lst.Add(ConformFixtureHint(val));
                }
            }
        }

        /// <summary>
        /// Turns each escaped quote (backslash followed by a quote) into a bare quote, so the text
        /// say \"hi\" becomes say "hi"; no other escape sequence is changed.
        /// </summary>
        private static string ConformFixtureHint(string source)
        {
            source = source.Replace("\\\"", "\"");
            return source;
        }

        /// <summary>
        /// Lazy: each ClassMap is built only when the sequence is enumerated.
        /// </summary>
        public static IEnumerable<ClassMap> ToClassMap(this IEnumerable<CodeClass> codeClasses)
        {
            foreach (CodeClass codeClass in codeClasses)
            {
                yield return codeClass.ToClassMap();
            }
        }

        public static ClassMap ToClassMap(this CodeClass codeClass)
        {
            ClassMap map = new ClassMap();
            map.ClassName = codeClass.Name;
            map.FullName = codeClass.FullName;
            map.Item = codeClass.ProjectItem;
            map.IsFixture = codeClass.Implements(typeof(Expect.Core.IFixtureImplementation));
            map.IsActorFixture = codeClass.Implements(typeof(Expect.Core.Interfaces.IActorFixtureFormat));
            map.IsSpecification = codeClass.Implements(typeof(Expect.Core.ISpecificationImplementation));
            map.IsContainer = codeClass.Implements(typeof(Expect.Core.Interfaces.ISpecificationContainer));
            
            // Hints are read only for fixtures, containers and specifications; a class that is
            // only an actor fixture gets none.
            if (map.IsFixture || map.IsContainer || map.IsSpecification)
            {
                codeClass.GetClassHints(map.ClassHints);
                foreach (string method in codeClass.ReadMethodHints())
                    map.MethodsHints.Add(method);
            }
            
            return map;
        }

        public static IEnumerable<CodeClass> GetClasses(this Project project)
        {
            foreach (CodeClass cls in project.ProjectItems.GetClasses())
            {
                yield return cls;
            }
        }

        /// <summary>
        /// An item whose first file name ends with .cs is parsed through its FileCodeModel; any
        /// other item, such as a folder, is searched through its sub-items. The check is
        /// case-sensitive, so a name ending in .CS is treated as a folder-like item.
        /// </summary>
        public static IEnumerable<CodeClass> GetClasses(this ProjectItems items)
        {
            foreach (ProjectItem item in items)
            {
                if(item.get_FileNames(0).EndsWith(".cs"))
                {
                    // A file such as Spec.expect.cs passes the .cs test above and is skipped here,
                    // so its classes are never reported.
                    if (item.get_FileNames(0).EndsWith(".expect.cs"))
                        continue;

                    foreach (CodeClass cls in item.FileCodeModel.CodeElements.GetClasses())
                    {
                        yield return cls;
                    }
                }else{
                    foreach (CodeClass cls in item.ProjectItems.GetClasses())
                    {
                        yield return cls;
                    }
                }
            }
        }

        /// <summary>
        /// Yields each class and then descends into its children, so classes inside namespaces and
        /// nested classes are found depth-first, each parent before its members.
        /// </summary>
        public static IEnumerable<CodeClass> GetClasses(this CodeElements elements)
        {
            foreach (CodeElement elm in elements)
            {
                if (elm is CodeClass)
                {
                    CodeClass cls = (CodeClass)elm;

                    yield return cls;
                }

                CodeElements maybeChildren = null;
                int count;

                try
                {
                    maybeChildren = elm.Children;
                    // Count is read inside the try so that an element whose children cannot be
                    // obtained fails here and is treated as a leaf, rather than failing during the
                    // foreach below.
                    count = maybeChildren.Count;
                }
                catch
                {
                    maybeChildren = null;
                }

                if (maybeChildren != null)
                {
                    foreach (CodeClass cls in maybeChildren.GetClasses())
                    {
                        yield return cls;
                    }

                }
            }
   
        }

        /// <summary>
        /// Yields base-class method hints first, then one value per FixtureHint attribute on each
        /// function of this class; a method with several hints yields each of them.
        /// </summary>
        public static IEnumerable<string> ReadMethodHints(this CodeClass codeClass2)
        {
            foreach (CodeClass baseClass in codeClass2.Bases.GetClasses())
            {
                foreach (string hint in baseClass.ReadMethodHints())
                {
                    yield return hint;
                }
            }

            CodeElements children = null;
            int count;

            // Guarded the same way as in GetClasses: if the children cannot be read, the class
            // contributes no hints of its own, but base hints already yielded stand.
            try
            {
                children = codeClass2.Children;
                count = children.Count;
            }
            catch (Exception)
            {
                children = null;
            }

            if (children != null)
            {
                foreach (CodeElement elm in children)
                {
                    if (elm is CodeFunction2)
                    {
                        CodeFunction2 function = elm as CodeFunction2;

                        foreach (CodeAttribute2 attr in function.Attributes)
                        {
                            if (attr.FullName == typeof(Expect.Core.FixtureHintAttribute).FullName)
                            {
                                string val = attr.Value.ToString();

                                if (val.StartsWith("\"") && val.EndsWith("\""))
                                {
                                    val = val.Substring(1, val.Length - 2);
                                }

                                string toAdd = ConformFixtureHint(val);

                                yield return toAdd;
                            }
                        }      
                    }   
                }
            }
        }


        /// <summary>
        /// Matches case-insensitively against either the short or the full name and returns the
        /// first hit in depth-first order; an empty or null name returns null without searching.
        /// </summary>
        public static CodeClass GetClass(this CodeElements elements, string classname)
        {
            if (string.IsNullOrEmpty(classname))
                return null;

            classname = classname.ToLower();

            foreach (CodeElement elm in elements)
            {
                if (elm is CodeClass)
                {
                    CodeClass cls = (CodeClass)elm;

                    string clsname = cls.Name.ToLower();
                    string clsfullname = cls.FullName.ToLower();

                    if (clsname == classname || clsfullname == classname)
                        return cls;
                }

                CodeClass cls2 = elm.Children.GetClass(classname.ToLower());

                if (cls2 != null)
                    return cls2;
            }

            return null;
        }

        /// <summary>
        /// Wraps the private overload, which fills one shared list through the class and its bases.
        /// </summary>
        public static List<CodeFunction2> GetMethods(this CodeClass codeClass, Expect.Core.INameProvider provider, string methodname)
        {
            List<CodeFunction2> res=new List<CodeFunction2>();
            codeClass.GetMethods(provider, methodname, res);
            return res;
        }

        /// <summary>
        /// A function matches when its name equals methodname exactly, or when one of its
        /// FixtureHint texts, converted to an element name by the provider, equals methodname. The
        /// class's own members are added before those of its bases.
        /// </summary>
        private static void GetMethods(this CodeClass codeClass, Expect.Core.INameProvider provider, string methodname, List<CodeFunction2> res)
        {
            foreach (var member in codeClass.Members)
            {
                if (member is CodeFunction)
                {
                    if((member as CodeFunction2).Name == methodname)
                    {
                        res.Add(member as CodeFunction2);
                    }else{

                        foreach (CodeAttribute2 attr in (member as CodeFunction2).Attributes)
                        {
                            if (attr.FullName == typeof(Expect.Core.FixtureHintAttribute).FullName)
                            {
                                string val = attr.Value.ToString();

                                if (val.StartsWith("\"") && val.EndsWith("\""))
                                {
                                    val = val.Substring(1, val.Length - 2);
                                }

                                string toAdd = ConformFixtureHint(val);

                                // The hint is split on '|' into cells, so "Add|x|to|y" becomes
                                // four cells before FixtureRow and the provider derive the name.
                                Expect.Core.FixtureRow row = new Expect.Core.FixtureRow(toAdd.Split(new char[] { '|' }));

                                string str = provider.ElementName(row.NamesForFluent().ToArray());

                                if (str == methodname)
                                {
                                    res.Add(member as CodeFunction2);
                                    // Stops at the first matching hint so a method with several
                                    // matching hints is added only once.
                                    break;
                                }

                                
                            }
                        }

                    }
                }
            }

            // Any exception while walking base classes is swallowed, keeping the methods collected
            // up to that point.
            try
            {
                foreach (CodeClass codeClass2 in codeClass.Bases.GetClasses())
                {
                    GetMethods(codeClass2,provider, methodname, res);
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// A candidate needs one more parameter than methodargs, with the last one typed
        /// FixtureData. For methodargs {"a","b"} it needs three parameters. EnvDTE collections are
        /// 1-based, so Item(Count) is the last parameter. The first match in GetMethods order wins,
        /// so the class's own methods take precedence over its bases.
        /// </summary>
        public static CodeFunction2 HasFixtureMethodWithFixtureData(this CodeClass codeclass, Expect.Core.INameProvider provider, string methodname, string[] methodargs)
        {
            List<CodeFunction2> ms = codeclass.GetMethods(provider, methodname);

            if (ms.Count > 0)
            {
                foreach (CodeFunction2 member in ms)
                {
                    if (member.Parameters.Count == methodargs.Length + 1)
                    {
                        CodeParameter param = (CodeParameter)member.Parameters.Item(member.Parameters.Count);

                        if (param.Type.AsString == typeof(Expect.Core.FixtureData).FullName)
                        {
                            return member;
                        } 
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first candidate whose parameter count equals methodargs.Length, without
        /// checking parameter types, or null if none has that count.
        /// </summary>
        public static CodeFunction2 HasFixtureMethod(this CodeClass codeclass, Expect.Core.INameProvider provider, string methodname, string[] methodargs)
        {
            List<CodeFunction2> ms = codeclass.GetMethods(provider, methodname);
            
            if (ms.Count > 0)
            {
                foreach (CodeFunction2 member in ms)
                {
                    if (member.Parameters.Count == methodargs.Length)
                    {
                        return member;
                    }
                }
            }
            
            return null;
        }
    }
}
