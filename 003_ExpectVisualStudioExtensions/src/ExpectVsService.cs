/*
 * Tracks the .expect file selected in the IDE, resolves it against the project's classes, and
 * serves per-line resolutions and completion lists. CurrentFile reads the shell selection, and
 * GetCurrentItemResolution or ExpectFileLoaded turns the matching project item into a cached
 * ExpectItemResolution and raises OnSelectedFileChanged. GetCurrentSelectionResolution and
 * GetResolutionForLine read a line and the whole buffer from the text view, resolve them, and
 * reuse the previous result when the same file and line are asked for again within 100 ms. Class
 * maps are cached per project by GetClasses and patched by UpdateClassMap when a .cs file changes.
 * The line-level methods read _cachedItemResolution, so an item must be resolved first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Expect.Core.BaseClasses;
using System.IO;
using EnvDTE80;
using EnvDTE;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Expect.Core.Config;
using Expect.Core;
using Expect.VisualStudio.Extensions.Services;

namespace Expect.VisualStudio.Extensions
{
    public class ExpectVsService : IExpectVSService, SExpectVSService
    {
        /// <summary>
        /// Set by ProcessCurrentItemResolution and cleared by ClearCurrentItem; the selection
        /// methods read its FileName and Item.
        /// </summary>
        private ExpectItemResolution _cachedItemResolution;
        /// <summary>
        /// The last selection resolution; together with _lastResolutionDate, IsCurrentResolution
        /// uses it as a 100 ms reuse cache.
        /// </summary>
        private SelectionResolution _lastResolution;
        private DateTime _lastResolutionDate;
        private DateTime fileTimeStamp;
        private DTE2 _dte;
        private IExpectPackage _pkg;

        public INameProvider NameProvider { get; private set; }

        public event EventHandler OnSelectedFileChanged;

        /// <summary>
        /// Built lazily per project by GetClasses and patched in place by UpdateClassMap; the date
        /// dictionary is only written when an entry is first added.
        /// </summary>
        private Dictionary<Project, List<ClassMap>> _classesCache = new Dictionary<Project, List<ClassMap>>();
        private Dictionary<Project, DateTime> _classesCacheDate = new Dictionary<Project, DateTime>();

        public ExpectVsService(IExpectPackage pkg)
        {
            _pkg = pkg;
            _dte = (DTE2)_pkg.GetVSService(typeof(SDTE));
            NameProvider = new DefaultNameProvider();
        }

        /// <summary>
        /// Unlike GetCurrentSelectionResolution, this does not check _cachedItemResolution for
        /// null, so it requires an item resolution to exist.
        /// </summary>
        public SelectionResolution GetResolutionForLine(int linenumber )
        {
            string filename = null;
            filename = _cachedItemResolution.FileName;

            // Only .expect files resolve; any other current file gives null.
            if (!filename.EndsWith(".expect"))
                return null;

            return ProcessCurrentResolution(filename,linenumber);

        }

        public SelectionResolution GetCurrentSelectionResolution()
        {
            if (_cachedItemResolution == null)
                return null;

            string filename = null;
            filename = _cachedItemResolution.FileName;

            if (!filename.EndsWith(".expect"))
                return null;

            return ProcessCurrentResolution(filename);
        }

        /// <summary>
        /// A culture-sensitive comparison of DisplayText, used to order the final completion list.
        /// </summary>
        static Comparison<Declaration> s_ddsort = ((d1, d2) => string.Compare(d1.DisplayText, d2.DisplayText));

        public ExpectItemResolution GetCurrentItemResolution()
        {

            string filename = CurrentFile();
            if (filename == null)
                return null;

            // Lowercasing lets names such as X.EXPECT pass the extension test, and the lowercased
            // name is the one passed to FindProjectItem.
            filename = filename.ToLower();
            if (!filename.EndsWith(".expect"))
                return null;

            TimeSpan ellapsed = DateTime.Now - fileTimeStamp;
            ProjectItem item = _dte.Solution.FindProjectItem(filename);

            // The item is re-resolved only when it differs from the cached one; the same item
            // keeps its cached resolution until ClearCurrentItem runs.
            if (_cachedItemResolution == null || _cachedItemResolution.Item != item)
            {
                ProcessCurrentItemResolution(item);
            }

            return this._cachedItemResolution;

        }

        /// <summary>
        /// Resetting both resolutions forces the next request to resolve again. ExpectFileLoaded
        /// passes an empty name, which fails the .cs test and leaves the class map untouched.
        /// </summary>
        public void ClearCurrentItem(string filename)
        {
            _cachedItemResolution = null;
            _lastResolution = null;
            _lastResolutionDate = DateTime.MinValue;
            UpdateClassMap(filename);            
        }

        public void UpdateClassMap(string filename)
        {
            // Only plain C# files count; .expect.cs files are excluded, and a project is patched
            // only if GetClasses has already cached it.
            if (filename.EndsWith(".cs") && !filename.EndsWith(".expect.cs"))
            {
                ProjectItem item = _dte.Solution.FindProjectItem(filename);
                Project p = item.ContainingProject;
                if (_classesCache.ContainsKey(p))
                {
                    IEnumerable<CodeClass> lstClass = CodeModelHelpers.GetClasses(item.FileCodeModel.CodeElements);
                    List<ClassMap> lstMap = _classesCache[p];
                    foreach (CodeClass cls in lstClass)
                    {
                        ClassMap map = CodeModelHelpers.ToClassMap(cls);
                        map.Reduce(NameProvider);
                        // Matching is by full name: an existing map is removed and the fresh
                        // reduced map appended, so only classes present in this file are replaced
                        // or added.
                        ClassMap found = lstMap.Find(m => m.FullName == map.FullName);
                        if (found != null)
                        {
                            lstMap.Remove(found);
                        }
                        lstMap.Add(map);
                    }
                    _classesCache[p] = lstMap;
                }
            }
        }


        /// <summary>
        /// A null item leaves the cache as it was; otherwise the project's class maps feed Resolve,
        /// and subscribers receive the new resolution as the sender.
        /// </summary>
        private void ProcessCurrentItemResolution(ProjectItem item) 
        {
            if (item != null)
            {
                _cachedItemResolution = new ExpectItemResolution();
                _cachedItemResolution.Resolve(item.FileNames[0], item, GetClasses(item.ContainingProject,NameProvider),NameProvider);
                if (OnSelectedFileChanged != null)
                {
                    OnSelectedFileChanged(_cachedItemResolution, new EventArgs());
                }
            }
        }

        /// <summary>
        /// A result is reused only for the same file and start line within 100 ms; resolved at time
        /// t, a call at t+50 ms returns the cached result, and one at t+150 ms resolves again.
        /// </summary>
        private bool IsCurrentResolution(string filename, int linenumber)
        {
            if (_lastResolution == null)
                return false;
            if (_lastResolution.Context.FileName != filename)
                return false;
            if ((DateTime.Now - _lastResolutionDate).TotalMilliseconds > 100)
                return false;
            if (_lastResolution.Selection.StartLine != linenumber)
                return false;
            return true;
        }

        /// <summary>
        /// Works from the view's current selection, not from a given line number.
        /// </summary>
        private SelectionResolution ProcessCurrentResolution(string filename)
        {
            CurrentTextSelection sel = GetActiveTextView(filename);
            if (sel == null)
                return null;
            if (IsCurrentResolution(filename, sel.StartLine))
                return _lastResolution;
            return ProcessCurrentResolution(filename, sel);
        }

        private SelectionResolution ProcessCurrentResolution(string filename,int linenumber)
        {
            CurrentTextSelection sel = GetActiveTextView(filename, linenumber);
            return ProcessCurrentResolution(filename, sel);
        }
        private SelectionResolution ProcessCurrentResolution(string filename,CurrentTextSelection selection)
        {
            if (selection == null)
                return null;
            if (IsCurrentResolution(filename,selection.StartLine))
                return _lastResolution;
            
            SelectionResolution resolution = new SelectionResolution(_pkg, this._cachedItemResolution);
            resolution.Selection = selection;

            // A selection without text returns null and leaves the cache unchanged.
            if (resolution.Selection == null || resolution.Selection.Text == null)
                return null;
            resolution.Resolve();
            // The resolution and its time are stored only after Resolve, for reuse by
            // IsCurrentResolution.
            this._lastResolution = resolution;
            _lastResolutionDate = DateTime.Now;
            return resolution;

        }

        private void RefreshTextView(ProjectItem item)
        {
            IVsTextView view = null;
            view = EditorHelper.GetTextViewFor(_dte, item);
            IVsTextLines lines = null;
            view.GetBuffer(out lines);
            lines.Reload(1);
        }

        /// <summary>
        /// Builds a selection spanning one whole line, from column 0 to the line's length, plus the
        /// full buffer text in FullText; the line index is zero-based, as in IVsTextLines.
        /// </summary>
        private CurrentTextSelection GetActiveTextView(string filename,int linenumber)
        {
            IVsTextView view = null;
            view = EditorHelper.GetTextViewFor(_dte, filename);
            if (view == null)
                return null;

            IVsTextLines lines = null;

            view.GetBuffer(out lines);

            CurrentTextSelection selection = new CurrentTextSelection();
            string curline = null;
            int length = 0;
            
            lines.GetLengthOfLine(linenumber, out length);
            lines.GetLineText(linenumber, 0, linenumber, length, out curline);
            
            selection.Text = curline;
            selection.StartLine = linenumber;
            selection.StartCol = 0;
            selection.EndLine = linenumber;
            selection.EndCol = length;
            
            int lastIndex = 0;
            int lastLineLengthIndex = 0;
            lines.GetLastLineIndex(out lastIndex, out lastLineLengthIndex);
            string fullText = null;
            // The range runs from the start of the buffer to the end of the last line, so FullText
            // holds the whole document.
            lines.GetLineText(0, 0, lastIndex, lastLineLengthIndex, out fullText);

            selection.FullText = fullText;
            
            return selection;


        }

        /// <summary>
        /// Keeps the view's selection bounds, but Text is always the entire start line rather than
        /// just the selected characters.
        /// </summary>
        private CurrentTextSelection GetActiveTextView(string filename)
        {
            IVsTextView view = null;
            view = EditorHelper.GetTextViewFor(_dte, filename);
            if (view == null)
                return null;

            string selText = string.Empty;
            view.GetSelectedText(out selText);

            int start_line = 0, start_col = 0, end_line = 0, end_col = 0;
            view.GetSelection(out start_line, out start_col, out end_line, out end_col);

            CurrentTextSelection selection = new CurrentTextSelection();
            selection.StartLine = start_line;
            selection.StartCol = start_col;
            selection.EndLine = end_line;
            selection.EndCol = end_col;
            
            
            IVsTextLines lines = null;
            
            view.GetBuffer(out lines);

            string curline = null;
            int length = start_col;
            lines.GetLengthOfLine(start_line, out length);
            lines.GetLineText(start_line, 0, start_line, length, out curline);
            selection.Text = curline;
            int lastIndex = 0;
            int lastLineLengthIndex = 0;
            lines.GetLastLineIndex(out lastIndex, out lastLineLengthIndex);
            string fullText = null;
            lines.GetLineText(0, 0, lastIndex, lastLineLengthIndex, out fullText);

            selection.FullText = fullText;

            return selection;
        }

        /// <summary>
        /// Asks the shell for the current hierarchy item and returns its canonical name in
        /// lowercase, or null when there is no hierarchy.
        /// </summary>
        public string CurrentFile()
        {
            IntPtr pitfSel, ppHierReal;

            IVsMultiItemSelect pmis;
            uint pitemid;

            IVsMonitorSelection s = (IVsMonitorSelection)_pkg.GetVSService(typeof(SVsShellMonitorSelection));
            s.GetCurrentSelection(out pitfSel, out pitemid, out pmis, out ppHierReal);

            if(pitfSel != IntPtr.Zero)
            {
            
                IVsHierarchy selectedHierarchy = Marshal.GetTypedObjectForIUnknown(pitfSel, typeof(IVsHierarchy)) as IVsHierarchy;

                if (selectedHierarchy != null)
                {
                    string filename = null;
                    selectedHierarchy.GetCanonicalName(pitemid, out filename);

                    return filename.ToLower(); ;
                }
            }
            return null;
        }

        private T GetProperty<T>(IVsHierarchy hie, uint item, int idx)
        {   
            object val;
            hie.GetProperty(item, idx, out val);
            return (T)val;
        }


        /// <summary>
        /// Parses the first physical project file named app.config, matched case-insensitively; the
        /// loop returns on its first element, and the method returns null when there is none.
        /// </summary>
        public ExpectConfigurationSection GetConfigurationFor(Project project)
        {

            var item = SolutionHelpers.GetAllProjectItem(project)
                    .Where(itm => SolutionHelpers.IsPhysicalFile(itm))
                    .Where(itm=> {
                     string filename = SolutionHelpers.GetRelativePath( SolutionHelpers.GetFileName(itm),Path.GetDirectoryName(project.FullName) ); 
                     return(Path.GetFileName(filename).Equals("app.config",StringComparison.InvariantCultureIgnoreCase));
                     });
             foreach (var cfg in (item))
             {
                 return ExpectConfigurationSection.ReadFromContent(SolutionHelpers.GetFileContent(cfg));
             }
            return null;
        }


        /// <summary>
        /// Used when an .expect file is loaded. It resolves the item as GetCurrentItemResolution
        /// does, but first clears the last selection resolution.
        /// </summary>
        public void ExpectFileLoaded(string filename)
        {
            ProjectItem item = _dte.Solution.FindProjectItem(filename);
            filename = item.FileNames[0];
            if (_cachedItemResolution == null || _cachedItemResolution.Item != item)
            {
                ClearCurrentItem("");
                ProcessCurrentItemResolution(item);
            }
        }

        /// <summary>
        /// Deduplicates by DisplayText, so the first declaration with a given text wins.
        /// </summary>
        private void AddRes(List<Declaration> lst,Declaration decl)
        {
            if (!lst.Any(d => d.DisplayText == decl.DisplayText))
            {
                lst.Add(decl);
            }
        }

        /// <summary>
        /// Chooses candidates by the trimmed current line. Lines starting with #img list embedded
        /// images, other # lines get an empty list, and @ lines list keyword tags. Other lines get
        /// fixture or container method hints and class hints. Prefix filtering uses the untrimmed
        /// line.
        /// </summary>
        public List<Declaration> GetIntellisenseDeclarations()
        {
            SelectionResolution sr = GetCurrentSelectionResolution();
            if (sr == null)
                return new List<Declaration>();
            string cursel = sr.Selection.Text;
            string cs = cursel.TrimStart();
            List<Declaration> ret = new List<Declaration>();
            if (cs.StartsWith("#"))
            {
                if (cs.StartsWith("#img "))
                {
                    DTE2 dte = (DTE2)_pkg.GetVSService(typeof(SDTE));
                    string name = cs.Substring("#img ".Length);
                    string path = _cachedItemResolution.Item.ContainingProject.FileName;
                    // Image paths are lowercased and made relative when they lie under the project
                    // directory; for example, c:\proj\img\a.png with project directory c:\proj\
                    // becomes img\a.png.
                    path = Path.GetDirectoryName(path).ToLower() + "\\";

                    // When the IDE version string is 10.0, the declaration is built with the
                    // #img-prefixed text as an extra argument; otherwise only the name is passed.
                    bool vs2010 = (dte.Version == "10.0");

                    foreach (string img in SolutionHelpers.EmbeddedImages(_cachedItemResolution.Item.ContainingProject))
                    {
                        string uimg = img.ToLower();
                        if (uimg.StartsWith(path))
                        {
                            uimg = uimg.Substring(path.Length);
                        }
                        if (!vs2010)
                            AddRes(ret, new Declaration(uimg));
                        else AddRes(ret, new Declaration(uimg, "#img " + uimg, uimg)); 
                    }
                            

                }
                return ret;
            }
            else if (cs.StartsWith("@"))
            {
                foreach (var cw in Constants.KeyWords)
                {
                    // The tag is compared with the untrimmed line, so a line with leading spaces
                    // before @ matches nothing.
                    if (string.IsNullOrEmpty(cursel) || cursel == "@" || cw.TagName.ToLower().StartsWith(cursel, StringComparison.OrdinalIgnoreCase)) AddRes(ret, new Declaration(cw.TagName));
                }
                return ret;
            }

            // Class resolutions offer the fixture's method hints, MethodWithFixtureData offers
            // nothing, and every other kind offers container method hints plus class hints.
            if (sr.FixtureResKind == FixtureResolutionKind.Class)
            {
                if (sr.FixtureMap.MethodsHints.Count > 0)
                {
                    foreach (string methodName in sr.FixtureMap.MethodsHints)
                    {
                        string mname = methodName;
                        if (string.IsNullOrEmpty(cursel) || mname.StartsWith(cursel, StringComparison.OrdinalIgnoreCase)) AddRes(ret, new Declaration(mname));
                    }
                }
            }
            else
                if (sr.FixtureResKind == FixtureResolutionKind.MethodWithFixtureData)
                {
                }
                else
                {
                    if (sr.Context.Container != null && sr.Context.Container.MethodsHints.Count > 0)
                    {
                        foreach (string methodName in sr.Context.Container.MethodsHints)
                        {
                            if (string.IsNullOrEmpty(cursel) || methodName.StartsWith(cursel, StringComparison.OrdinalIgnoreCase)) AddRes(ret, new Declaration(methodName));
                        }
                    }

                    List<string> classList = sr.Context.ClassHints().ToList();
                    if (classList != null && classList.Count > 0)
                    {
                        foreach (string className in classList)
                        {
                            string cname = className;
                            if (string.IsNullOrEmpty(cursel) || cname.StartsWith(cursel, StringComparison.OrdinalIgnoreCase)) AddRes(ret, new Declaration(cname));
                        }
                    }
                }

            // Only this path sorts; the # and @ branches return their lists unsorted.
            ret.Sort(s_ddsort);

            return ret;
        }

        /// <summary>
        /// The first request for a project builds and reduces its class maps with np. Later
        /// requests return the cached list whatever np is passed.
        /// </summary>
        public List<ClassMap> GetClasses(Project prj,INameProvider np)
        {
            if (!_classesCache.ContainsKey(prj))
            {
                List<ClassMap> res =CodeModelHelpers.ToClassMap(CodeModelHelpers.GetClasses(prj)).ToList<ClassMap>();
                foreach (ClassMap cm in res) { cm.Reduce(np);}
                _classesCache.Add(prj, res);
                _classesCacheDate.Add(prj,DateTime.Now);
            }
            return _classesCache[prj];
        }
 
    }
}
