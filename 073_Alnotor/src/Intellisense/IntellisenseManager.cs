/*
 * Drives a code-completion popup for a text editor. LoadTypes collects the document's declared
 * variables, with live values added when a debugger session is connected, and their root subset.
 * Keystrokes enter through OnKeyDown and PressKey, which move the selection, confirm an item, or
 * call UpdateIntellisense to rebuild the list from the word before the caret. That word is split
 * on scope operators and walked through member lists, or, after "global::" or in a constructor
 * context, matched against static types or types with constructors. Entering a folder pushes it on
 * a stack that Escape unwinds, and subclasses supply caret position, last word, insertion and
 * constructor detection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Alnotor.Parsing;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using CodeTextBox = DorriZa.SyntaxHighlightingTextBox.SyntaxHighlightingTextBox;


namespace Alnotor.Intellisense
{
    /// <summary>
    /// Intellisense
    /// </summary>
    public class IntellisenseManager
    {
        // The parent Forms Control
        protected Control control = null;

        /// <summary>
        /// Editor control that gets focus back after the popup is shown and when an item is
        /// confirmed, so it must be set before either happens.
        /// </summary>
        protected Control textControl = null;
        /// <summary>
        /// List control holding the current completion items; it is emptied on every hide and
        /// refilled by each update.
        /// </summary>
        internal SizeableImageListBox IntellisenseBox;
        /// <summary>
        /// Container whose Visible flag is what navigation, backspace handling and OnKeyDown test
        /// to decide whether the popup is open.
        /// </summary>
        internal FormIntellisenseBox FormIntellisenseBox;

        // For "keeping track" of scope operator usage
        protected bool m_LastCharWasAScopeOperator = false;

        /// <summary>
        /// Icons are read from resources embedded in the text box's assembly when the manager is
        /// constructed; imagesNamespece is a const, so these initializers can use it although it is
        /// declared further down.
        /// </summary>
        Image mp_CodeImage_Class = new Bitmap(typeof(CodeTextBox).Assembly.GetManifestResourceStream
                                              (imagesNamespece + "class.gif"));
        Image mp_CodeImage_Event = new Bitmap(typeof(CodeTextBox).Assembly.GetManifestResourceStream
                                              (imagesNamespece + "event.gif"));
        Image mp_CodeImage_Interface = new Bitmap(typeof(CodeTextBox).Assembly.GetManifestResourceStream
                                                  (imagesNamespece + "interface.gif"));
        Image mp_CodeImage_Method = new Bitmap(typeof(CodeTextBox).Assembly.GetManifestResourceStream
                                               (imagesNamespece + "method.gif"));
        Image mp_CodeImage_Namespace = new Bitmap(typeof(CodeTextBox).Assembly.GetManifestResourceStream
                                                  (imagesNamespece + "namespace.gif"));
        Image mp_CodeImage_Property = new Bitmap(typeof(CodeTextBox).Assembly.GetManifestResourceStream
                                                 (imagesNamespece + "property.gif"));
        /// <summary>
        /// Icon given to folder entries in UpdateIntellisense, as opposed to the member-type icons.
        /// </summary>
        public Image mp_CodeImage_Folder = new Bitmap(typeof(CodeTextBox).Assembly.GetManifestResourceStream
                                                      (imagesNamespece + "folder.gif"));
        private const string imagesNamespece = "Alnotor.Warehouse.Com.Design.SyntaxHighlightingTextBox.Intellisense.images.";
        /// <summary>
        /// Serves both to split the typed text into path segments and, through its last characters,
        /// to detect scope operators; "::" contributes ':'.
        /// </summary>
        protected List<string> CodeWords_ScopeOperators = new List<string>() { ".", "::" };

        /// <summary>
        /// Variables for storing documents variables.
        /// </summary>
        internal List<MemberInfo> declaredVaribels = new List<MemberInfo>();
        /// <summary>
        /// Subset of declaredVaribels listed when the popup opens with no word typed.
        /// </summary>
        internal List<MemberInfo> rootVariables    = new List<MemberInfo>();

        /// <summary>
        /// Set by LoadTypes; most lookup and filtering methods dereference it, so LoadTypes must
        /// run before any update.
        /// </summary>
        internal ForLoadDocumentData forLoadDocumentData = null;

        /// <summary>
        /// History of folders entered through SetFolder, popped by ActionForEsc and emptied by
        /// ClearFolder.
        /// </summary>
        private Stack<FolderMembers> foldersStack = new Stack<FolderMembers>();

        /// <summary>
        /// True only while ShowIntellisenseBoxWithoutUpdate is positioning the popup; the finally
        /// block resets it.
        /// </summary>
        public bool IsIntellisenseBoxShow = false;

        /// <summary>
        /// When non-null and non-empty, UpdateIntellisense lists this folder's members instead of
        /// walking variables.
        /// </summary>
        protected FolderMembers currentFolder;

        public IntellisenseManager()
        {
        }

        /// <summary>
        /// KeyData comparison in OnKeyDown includes modifiers, so only exactly Ctrl+Space opens the
        /// popup.
        /// </summary>
        private Keys intellisenseKey = Keys.Space | Keys.Control;

        /// <summary>
        /// Flattens a collection into name/value pairs; a value that is not a string becomes null
        /// through the as cast.
        /// </summary>
        private List<KeyValuePair<string, string>> GetListFromFieldValueCollection(FieldValueCollection data)
        {
            var fieldValues = new List<KeyValuePair<string, string>>();
            foreach (FieldValue fv in data)
            {
                fieldValues.Add(new KeyValuePair<string, string>(fv.FieldName, fv.Value as string));
            }
            return fieldValues;
        }

        /// <summary>
        /// Builds a two-level map where each top-level value must be a nested FieldValueCollection;
        /// Dictionary.Add throws if two top-level entries share a field name.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<string, string>>>
            GetFromFieldValueCollection(FieldValueCollection data)
        {
            var result = new Dictionary<string, List<KeyValuePair<string, string>>>();
            foreach (FieldValue fv in data)
            {
                result.Add(fv.FieldName, GetListFromFieldValueCollection(fv.Value as FieldValueCollection));
            }
            return result;
        }

        public void LoadTypes(string docTypeName, Hashtable ht, XmlDocument xmlDoc, bool currentlyDebuggedAction, ForLoadDocumentData forLoadDocumentData)
        {
            Dictionary<string, List<KeyValuePair<string, string>>> currentVariablesValues = null;

            // The debugger is asked for session values only when connected and this document is
            // the one being debugged; any failure shows the debugger's error and continues with
            // null values.
            if (Debugger.Instance.Connected & currentlyDebuggedAction)
            {
                try
                {
                    string response = Debugger.Instance.GetCurrentSessionTypes();
                    if (!string.IsNullOrEmpty(response))
                    {
                        currentVariablesValues =
                            GetFromFieldValueCollection(DataUtil.LoadObjectFromString(response) as FieldValueCollection);
                    }
                }
                catch
                {
                    Debugger.Instance.ShowErrorMessage();
                }
                
            }

            // The XML loader gets the live values, possibly null, so variables can carry them; the
            // data object then gets a back reference to this manager before root variables are
            // derived from the full list.
            declaredVaribels = LoaderTypesFromXML.LoadTypes(docTypeName, ht, xmlDoc, currentVariablesValues, forLoadDocumentData);
            this.forLoadDocumentData = forLoadDocumentData;
            this.forLoadDocumentData.Manager = this;

            rootVariables = forLoadDocumentData.GetRootVariables(declaredVaribels);
        }

        internal void SetParentControl(Control parent)
        {
            control = parent;
        }

        /// <summary>
        /// Searches only direct children and returns the first list box found, or null when none is
        /// present.
        /// </summary>
        static SizeableImageListBox GetControlFromControls(Control control)
        {
            foreach (object ctrl in control.Controls)
            {
                SizeableImageListBox rCtrl = ctrl as SizeableImageListBox;
                if (rCtrl != null)
                    return rCtrl;
            }
            return null;
        }

        static T GetControlFromControls<T>(Control control) where T : class
        {
            foreach (object ctrl in control.Controls)
            {
                T rCtrl = ctrl as T;
                if (rCtrl != null)
                    return rCtrl;
            }
            return null;
        }

        /// <summary>
        /// Reuses a popup already hosted by the parent, so repeated calls on one parent yield one
        /// instance; a new one starts hidden.
        /// </summary>
        public static FormIntellisenseBox CreateFormIntellisenseBox(Control control)
        {
            FormIntellisenseBox rCtrl = GetControlFromControls<FormIntellisenseBox>(control);
            if (rCtrl != null)
                return rCtrl;
            else
            {
                rCtrl = new FormIntellisenseBox();
                rCtrl.Visible = false;
                control.Controls.Add(rCtrl);
                return rCtrl;
            }
        }

        public void ShowIntellisenseBox(bool clear=false)
        {
            // Clearing here drops only the open folder, not the Escape history in foldersStack.
            if (clear)
            {
                currentFolder = null;
            }

            if (declaredVaribels.Count == 0)
                return;
            // The popup is shown only when there are variables and the update found at least one
            // item.
            if(!UpdateIntellisense(true, "", ""))
                return;
            ShowIntellisenseBoxWithoutUpdate();    
        }

        /// <summary>
        /// This is provisional, while I find an "elegant" way to show the Intellisense Box, in its "public" method
        /// </summary>
        /// <returns></returns>
        protected virtual Point GetPositionFromCharIndex()
        {
            // Subclasses must override this; it supplies the caret point the popup is placed from.
            throw new NotImplementedException();
        }

        private void SetIntellisenseBoxWidth()
        {
            this.FormIntellisenseBox.SetIntellisenseBoxWidth();
        }

        internal void ShowIntellisenseBoxWithoutUpdate()
        {
            if (declaredVaribels.Count == 0)
                return;

            try
            {
                // Preselects the first item when nothing is selected; failures are ignored so
                // placement still happens.
                if (IntellisenseBox.Items.Count > 0)
                {
                    if (IntellisenseBox.SelectedIndex == -1)
                        IntellisenseBox.SelectedIndex = 0;
                }
            }
            catch { }

            try
            {
                IsIntellisenseBoxShow = true;

                SetIntellisenseBoxWidth();

                Point Position = GetPositionFromCharIndex();
                // The popup goes 35 pixels left and 18 down from the caret, e.g. caret (100, 200)
                // gives (65, 218).
                Position.Offset(-35, 18);

                // When the popup would pass the bottom it flips above the caret: with control
                // height 300, box height 150 and Y 218, 368 exceeds 300, so Y becomes 218 - 186 =
                // 32.
                if (control.Size.Height < Position.Y + IntellisenseBox.Height)
                    Position.Offset(0, -(36 + IntellisenseBox.Height));

                // When it would pass the right edge it shifts left by its width less 50 pixels.
                if (control.Size.Width < Position.X + IntellisenseBox.Width)
                    Position.Offset(50 - IntellisenseBox.Width, 0);

                // Flipping or shifting can go negative, so both coordinates are clamped to zero.
                if (Position.X < 0) Position.X = 0;

                if (Position.Y < 0) Position.Y = 0;

                SizeableImageListBox b = IntellisenseBox;

                this.FormIntellisenseBox.Location = Position;
                this.FormIntellisenseBox.Visible = true;

                this.FormIntellisenseBox.BringToFront();
                // Focus returns to the editor so typing continues there while the popup stays
                // visible.
                textControl.Focus();
            }
            finally
            {
                IsIntellisenseBoxShow = false;
            }
        }

        /// <summary>
        /// Items are always cleared on hide; clear additionally closes any folder and its history.
        /// </summary>
        public void HideIntellisenseBox(bool clear=false)
        {
            IntellisenseBox.Items.Clear();
            this.FormIntellisenseBox.Visible = false;
            if (clear)
            {
                ClearFolder();
            }
        }

        private void ActionForEsc()
        {
            // With no folder open, Escape closes the popup and resets folder state.
            if (currentFolder == null)
            {
                HideIntellisenseBox(true);
                return;
            }
            
            // An empty stack means the folder has no recorded parent, so the list returns to the
            // top level.
            if (foldersStack.Count == 0)
            {
                currentFolder = null;
            }
            else
            {
                // SetFolder pushes each folder it opens, so the top usually equals currentFolder
                // and a second pop reaches the parent. Example: entering A then B leaves [A, B];
                // Escape pops B, then A, making A current with an empty stack; the next Escape
                // goes to the top level and the one after hides.
                var cf= foldersStack.Pop();
                if (cf == currentFolder)
                {
                    if (foldersStack.Count > 0)
                    {
                        currentFolder = foldersStack.Pop();
                    }
                    else
                    {
                        currentFolder = null;
                    }
                }
                else
                {
                    currentFolder = cf;
                }
                
            }
            // The list is rebuilt from the editor's last word for whichever folder is now current.
            UpdateIntellisense(true, "", "");
        }

        public void NavigateUp(int elements)
        {
            if (!this.FormIntellisenseBox.Visible)
                return;
            if (IntellisenseBox.Items.Count <= 0)
                return;
            // Moves up by elements or stops at the first item; index 3 with a page of 10 goes to
            // 0.
            if (IntellisenseBox.SelectedIndex > elements - 1)
            {
                IntellisenseBox.SelectedIndex -= elements;
            }
            else
            {
                IntellisenseBox.SelectedIndex = 0;
            }
        }

        public void NavigateDown(int elements)
        {
            if (!this.FormIntellisenseBox.Visible)
                return;
            if (IntellisenseBox.Items.Count <= 0)
                return;
            // Moves down when a full step stays inside the list, else jumps to the last item; with
            // 20 items and a page of 10, index 8 goes to 18 and index 9 to 19.
            if (IntellisenseBox.SelectedIndex < IntellisenseBox.Items.Count - elements - 1)
            {
                IntellisenseBox.SelectedIndex += elements;
            }
            else
            {
                IntellisenseBox.SelectedIndex = IntellisenseBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// Home and End jump to the ends, but only while the popup is visible and non-empty.
        /// </summary>
        public void NavigateHome()
        {
            if (!this.FormIntellisenseBox.Visible)
                return;
            if (IntellisenseBox.Items.Count <= 0)
                return;
            IntellisenseBox.SelectedIndex = 0;
        }

        public void NavigateEnd()
        {
            if (!this.FormIntellisenseBox.Visible)
                return;
            if (IntellisenseBox.Items.Count <= 0)
                return;
            IntellisenseBox.SelectedIndex = IntellisenseBox.Items.Count - 1;
        }

        public void TypeBackspace()
        {
            if (!this.FormIntellisenseBox.Visible)
                return;

            // After a deletion the last character is no longer a scope operator; the empty
            // justRead makes the update reread the word from the editor.
            m_LastCharWasAScopeOperator = false;
            UpdateIntellisense(false, "", "");
        }

        public void TypeAlphaNumerical(char c)
        {
            // The typed character is passed as justRead, which UpdateIntellisense appends to the
            // word from GetLastWord.
            CheckScopeOperator(c);
            UpdateIntellisense(false, "", c.ToString());
        }

        public void TypeNonAlphaNumerical(char c)
        {
            CheckScopeOperator(c);

            string lastWord = GetLastWord();
            
            // The character is appended so a scope operator completed by this key can be found at
            // the end of the word.
            lastWord = lastWord + c.ToString();
            foreach (string symbol in CodeWords_ScopeOperators)
            {
                var idx = lastWord.LastIndexOf(symbol);
                // When the word ends with an operator, any folder closes and the list shows
                // members of what precedes it: "obj" plus '.' gives "obj.", idx 3, so the update
                // receives "obj" and ".", rebuilds "obj." and lists all of obj's members.
                if (idx>-1 && idx == lastWord.Length - symbol.Length)
                {
                    ClearFolder();
                    UpdateIntellisense(true, lastWord.Substring(0, idx-0), c.ToString());
                    return;
                }
            }

            // A space refreshes the list with the space appended; other symbols change nothing
            // here.
            if (c == ' ')
            {
                UpdateIntellisense(true, lastWord, c.ToString());
            }
        }

        /// <summary>
        /// Tests whether words begins with all of parts; words must be at least as long as parts,
        /// which callers ensure by checking lastIndex against parts.Length first.
        /// </summary>
        private static bool CompareStringArray(string[] words, string[] parts)
        {
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] != words[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps constructors whose names contain lastWord, ignoring case; an empty lastWord
        /// matches every constructor because IndexOf of an empty string is 0.
        /// </summary>
        static List<MemberInfo> GetMembersStaticConstructors(string lastWord, TypeInfo ti)
        {
            return
                ti.Constructors.Where(mi => mi.Name.IndexOf(lastWord, StringComparison.InvariantCultureIgnoreCase) > -1).
                    ToList();
        }
        /// <summary>
        /// The typed segments must begin with the type's full name. Exactly one segment after it
        /// filters static members by substring, e.g. type "Ns.Util" and words ["Ns", "Util", "Ge"]
        /// keep static members containing "Ge"; longer paths drop the type segments and walk the
        /// rest through FindMemberInfos.
        /// </summary>
        static IEnumerable<MemberInfo> GetMembersStaticMethods(int lastIndex, string lastWord, string[] words, TypeInfo ti, string[] parts, ForLoadDocumentData forLoadDocumentData)
        {
            if (!CompareStringArray(words, parts))
                return new List<MemberInfo>();
            if (lastIndex == parts.Length)
            {
                var res = ti.StaticMembers
                    .Where(mi => mi.Name.IndexOf(lastWord, StringComparison.InvariantCultureIgnoreCase) > -1);
                return forLoadDocumentData.CheckItems(res);
            }
            else
            {
                var length = words.Length - parts.Length;
                var parts2 = new string[length];
                Array.Copy(words, parts.Length, parts2, 0, length);
                return FindMemberInfos(parts2, ti.StaticMembers, 0, forLoadDocumentData);
            }
        }

        /// <summary>
        /// Skips members whose name is already in hs; hs is not updated here, so it only filters
        /// names added earlier as type or namespace segments.
        /// </summary>
        private static void FillNameInfos(List<FullNameIfo> result, IEnumerable<MemberInfo> list, HashSet<string> hs, ForLoadDocumentData forLoadDocumentData)
        {
            if (list == null || !list.Any()) return;
            
            foreach (var i in list)
            {
                string name = i.Name;
                if (!hs.Contains(name))
                    result.Add(new FullNameIfo(i));
            }
        }

        static void GetFullNameInfos(List<FullNameIfo> result, string[] words, TypeInfo ti, HashSet<string> hs, ForLoadDocumentData forLoadDocumentData)
        {
            // The typed segment is compared with the type-name segment at the same depth.
            var lastIndex = words.Length - 1;
            var lastWord = words[lastIndex];
            var parts = ti.TypeName.Split('.');

            if (lastIndex < parts.Length)
            {
                var part = parts[lastIndex];
                // At the type's own segment, a '(' marks a constructor call: the word must start
                // with the type name, and what follows it becomes the constructor filter.
                if (lastIndex == parts.Length - 1 && lastWord.Contains('('))
                {
                    {
                        if (lastWord.IndexOf(part, StringComparison.InvariantCultureIgnoreCase) != 0)
                            return;
                        var res = GetMembersStaticConstructors(lastWord.Remove(0, part.Length), ti);
                        FillNameInfos(result, res, hs, forLoadDocumentData);
                    }
                    return;
                }
                // Otherwise the segment must contain the typed text, and hs adds each name once,
                // so types "Ns.A" and "Ns.B" with words ["N"] yield "Ns" a single time.
                if (part.IndexOf(lastWord, StringComparison.InvariantCultureIgnoreCase) == -1)
                        return;
                if (hs.Contains(part))
                    return;
                FullNamePart fnp;
                // The last segment of the full name is shown as a type, earlier ones as
                // namespaces, and only when the server-context check allows the type.
                if (lastIndex == parts.Length - 1)
                    fnp = FullNamePart.Type;
                else
                    fnp = FullNamePart.NameSpase;
                if (forLoadDocumentData.CheckMemberForServerContext(ti.TypeName, ""))
                {
                    result.Add(new FullNameIfo(part, fnp));
                    hs.Add(part);
                }
            }
            else if (lastIndex >= parts.Length)
            {

                var res = GetMembersStaticMethods(lastIndex, lastWord, words, ti, parts, forLoadDocumentData);
                FillNameInfos(result, res, hs, forLoadDocumentData);
            }
        }

        private static List<FullNameIfo> FindStaticMemberInfos(string str, ForLoadDocumentData forLoadDocumentData)
        {
            var result = new List<FullNameIfo>();
            var hs = new HashSet<string>();
            // The caller guarantees the "global::" prefix, which is stripped before splitting on
            // dots.
            str = str.Remove(0, "global::".Length);
            var strArr = str.Split('.');
            string prefix = null;
            if (strArr.Length > 1)
            {
                // The text before the last dot narrows the types; a prefix ending in a dot, as in
                // "Ns..X", yields no results.
                prefix = str.Remove(str.LastIndexOf('.'));
                if (prefix.EndsWith("."))
                    return result;
            }
            foreach (var ti in TypeInfo.StaticTypes)
            {
                // A type qualifies when nothing is typed before a dot, its name extends the
                // prefix, or the typed text extends its name. Example: "global::Ns.Ut" gives
                // segments ["Ns", "Ut"] and prefix "Ns".
                if (prefix == null || ti.TypeName.StartsWith(prefix) || str.StartsWith(ti.TypeName))
                {
                    GetFullNameInfos(result, strArr, ti, hs, forLoadDocumentData);
                }
            }
            return result.OrderBy(fn =>fn.Name).ToList();
        }

        /// <summary>
        /// Mirrors FindStaticMemberInfos over types with constructors, with no "global::" to strip.
        /// </summary>
        private static List<FullNameIfo> FindConstructors(string str, ForLoadDocumentData forLoadDocumentData)
        {
            var result = new List<FullNameIfo>();
            var hs = new HashSet<string>();
            var strArr = str.Split('.');
            string prefix = null;
            if (strArr.Length > 1)
            {
                prefix = str.Remove(str.LastIndexOf('.'));
                if (prefix.EndsWith("."))
                    return result;
            }
            foreach (var ti in ContextForMemberInfo.TypesWithConstructors)
            {
                if (prefix == null || ti.TypeName.StartsWith(prefix) || str.StartsWith(ti.TypeName))
                {
                    // In a server context only types whose constructor may be called are offered.
                    if(!forLoadDocumentData.IsServerContext || CompiledExpression.CanCallMethod(ti.TypeName, ".ctor"))
                        GetFullNameInfos(result, strArr, ti, hs, forLoadDocumentData);
                }
            }
            return result.OrderBy(fn => fn.Name).ToList();
        }

        /// <summary>
        /// Walks the dotted path recursively, returning null when a segment matches nothing or has
        /// no member list.
        /// </summary>
        private static IEnumerable<MemberInfo> FindMemberInfos(string[] words, IEnumerable<MemberInfo> list, int index, ForLoadDocumentData forLoadDocumentData)
        {
            if (list == null)
            {
                return null;
            }
            string word = words[index];
            if (index < words.Length - 1)
            {
                // Every segment but the last must equal a member name, ignoring case; the first
                // such member is followed.
                var m = list.Where(m1 => m1.Name.Equals(word, StringComparison.CurrentCultureIgnoreCase)).
                    FirstOrDefault();
                if (m != null)
                {
                    var mPs = m.TypeInfo?.Members;
                    // A member naming a class continues into static members, any other into its
                    // type's instance members.
                    if (m.IsClass)
                    {
                        mPs = m.TypeInfo?.StaticMembers;
                    }
                    if (mPs==null)
                        return null;
                    
                    // Each level is filtered by the data object; at the first level the matched
                    // root name also filters the members.
                    mPs = forLoadDocumentData.CheckItems(mPs).ToList();
                    if (index == 0 && forLoadDocumentData!=null)
                    {
                        mPs = forLoadDocumentData.CheckItem(word, mPs).ToList();
                    }
                    return FindMemberInfos(words, mPs, index + 1, forLoadDocumentData);
                }
                return null;
            }

            // An empty last segment, as after "obj.", returns the whole list unfiltered.
            if (string.IsNullOrEmpty(word)) return list;

            // Otherwise members containing the segment are kept, sorted by MemberInfoComparer, and
            // filtered again. Example: ["order", "Cu"] follows member order and keeps its members
            // containing "Cu".
            var res =
                list.Where(m => m.Name.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) > -1).
                    OrderBy(m => m, new MemberInfoComparer());

            return forLoadDocumentData.CheckItems(res);
        }

        private bool UpdateIntellisenseStaticsMembers(string word, bool isNew = false)
        {
            List<FullNameIfo> list = null;
            if (isNew)
                list = FindConstructors(word, forLoadDocumentData);
            else
                list = FindStaticMemberInfos(word, forLoadDocumentData);
            
            // Returning false leaves the popup hidden, since UpdateIntellisense cleared and hid it
            // before calling here.
            if (list == null || list.Count == 0)
                return false;
            // Only the text after the last dot decides the preselection: "global::Ns.Ut" becomes
            // "Ns.Ut", then "Ut".
            var findStr = word;
            if (!isNew)
                findStr = word.Remove(0, "global::".Length);

            var idx = findStr.LastIndexOf('.');
            if (idx > -1)
                findStr = findStr.Remove(0, idx + 1);
            int index = -1;

            foreach (var memberInfo in list)
            {
                var imageListItem = new ImageListItem();
                imageListItem.Text = memberInfo.Name;
                imageListItem.Image = AssociateImage(memberInfo.NamePart);
                // Entries without a MemberInfo, such as namespace or type segments, carry their
                // comment in Tag.
                if (memberInfo.MemberInfo == null)
                {
                    imageListItem.Tag = memberInfo.Comment;
                }
                else
                {
                    imageListItem.Tag = memberInfo.MemberInfo;
                }
                IntellisenseBox.Items.Add(imageListItem);
                if (index == -1 && memberInfo.Name.IndexOf(findStr, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    index = IntellisenseBox.Items.Count - 1;
                }
            }
            if (index == -1)
            {
                index = 0;
            }
            IntellisenseBox.SetSelected(index, true);

            ShowIntellisenseBoxWithoutUpdate();
            return true;
        }

        public bool IntellisenseBoxIsShow()
        {
            return this.FormIntellisenseBox.Visible;
        }

        public bool UpdateIntellisense(bool showBox, string word, string justRead)
        {
            // A "(" in a constructor context always refreshes; otherwise an unforced update with
            // no word while the popup is closed clears the folder and does nothing, so typing
            // alone never opens the popup.
            if (justRead == "(" && IsNew())
            {
            }
            else
            if (!showBox && string.IsNullOrEmpty(word) && !this.FormIntellisenseBox.Visible)
            {
                currentFolder = null;
                return false;
            }

            // Hiding empties the items, so the list is rebuilt from scratch and stays hidden if
            // nothing matches.
            HideIntellisenseBox(false);
            if (word == "")
                word = GetLastWord();
            // A "\b" removes the last character instead of appending it.
            if (justRead == "\b")
            {
                if (!string.IsNullOrEmpty(word))
                    word = word.Substring(0, word.Length - 1);
            }
            else
                word += justRead;

            // Text starting with "global::" and constructor contexts are searched among types
            // rather than variables.
            if (word.StartsWith("global::"))
                return UpdateIntellisenseStaticsMembers(word);
            if (IsNew())
                return UpdateIntellisenseStaticsMembers(word, true);

            // StringSplitOptions.None keeps the trailing empty segment, so "obj." gives ["obj",
            // ""] and all of obj's members are listed.
            string[] words = word.Split(CodeWords_ScopeOperators.ToArray(), StringSplitOptions.None);

            if (words.Length < 1)
                return false;

            var lastWord = words[words.Length-1];

            // After "if(" or "(" completion starts over at the top level, matching every declared
            // variable.
            if (lastWord == "if(" || lastWord == "(")
            {
                words = new[] { "" };
            }

            IEnumerable<MemberInfo> list = null;

            // With no folder, an empty word lists root variables and any other word walks the
            // declared variables.
            if (currentFolder == null || currentFolder.Members.Count == 0)
            {
                if (string.IsNullOrEmpty(word))
                {
                    list=forLoadDocumentData.CheckVariables(rootVariables);
                }
                else
                {
                    list = forLoadDocumentData.CheckVariables(declaredVaribels);
                    list = FindMemberInfos(words, list, 0, forLoadDocumentData);
                }
                
            }
            else
            {
                // Inside a folder only its members are listed, narrowed by the last segment.
                list = forLoadDocumentData.CheckItems(currentFolder.Members);
                if (!string.IsNullOrEmpty(lastWord))
                {
                    list =
                        list.Where(l => l.Name.IndexOf(lastWord, StringComparison.CurrentCultureIgnoreCase) > -1);    
                }
            }

            if (list == null || !list.Any())
                return false;

            int index = -1;

            // Folder members get the folder icon; others get icons by member type, which exist
            // only for methods and properties.
            foreach (var memberInfo in list)
            {
                var imageListItem = new ImageListItem();
                imageListItem.Text = memberInfo.Name;

                if (memberInfo.IsFolder)
                {
                    imageListItem.Image = mp_CodeImage_Folder;
                }
                else
                {
                    imageListItem.Image = AssociateImage(memberInfo.MemberType);
                }

                imageListItem.Tag = memberInfo;
                IntellisenseBox.Items.Add(imageListItem);
                // The first item starting with the last segment is preselected: typing "na" with
                // "Surname" and "Name" listed selects "Name".
                if (index == -1 && memberInfo.Name.IndexOf(lastWord, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    index = IntellisenseBox.Items.Count - 1;
                }
            }
            if (index == -1)
            {
                index = 0;
            }
            IntellisenseBox.SetSelected(index, true);

            ShowIntellisenseBoxWithoutUpdate();
            return true;
        }

        /// <summary>
        /// This returns the last word of a n expression.
        /// eg. tbTest.Properties.SelectedItem => 
        /// tbTest.Properties.SelectedItem
        ///            ^
        ///        is the last word
        /// </summary>
        /// <returns></returns>
        protected virtual string GetLastWord()
        {
            // Subclasses must override this; every update without an explicit word reads the caret
            // word through it.
            throw new NotImplementedException();
        }

        public virtual List<string> GetTokenNames()
        {
            throw new NotImplementedException();
        }

        protected virtual bool IsNew()
        {
            // Subclasses must override this; true switches completion to constructors and keeps a
            // leading "(" on selections.
            throw new NotImplementedException();
        }

        internal string GetFolderName(string wordSelected)
        {
            // Inside a folder the name is the folder plus the selection, e.g. "Root" and "Sub"
            // give "Root.Sub"; otherwise the selection is appended to the last word.
            var lastWord = "";
            if (currentFolder != null)
            {
                lastWord = currentFolder.Name + "." + wordSelected;
            }
            else
            {
                lastWord = GetLastWord() + wordSelected;
            }
            return lastWord;
        }

        internal string GetLastWordWithPoint(string wordSelected)
        {
            // Joins with exactly one dot: "obj" or "obj." with "Name" both give "obj.Name", and an
            // empty last word gives just the selection.
            var lastWord = GetLastWord();
            if (string.IsNullOrEmpty(lastWord))
                return wordSelected;
            if (!lastWord.EndsWith("."))
                lastWord += ".";
            return lastWord + wordSelected;
        }



        private bool IsFolderToken(string wordSelected)
        {
            // Entries starting with "<" are never treated as folders; others are looked up by
            // their composed name.
            if (wordSelected.StartsWith("<"))
                return false;
            var folderName = GetFolderName(wordSelected);
            return ContextForMemberInfo.CurrentContext.IsFolderToken(folderName);
        }

        private void SetFolder(string wordSelected)
        {
            // A folder with no members closes the current folder without touching the stack;
            // otherwise the new folder is pushed, keeping the stack top equal to currentFolder as
            // ActionForEsc expects.
            var folderName = GetFolderName(wordSelected);
            var list = ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper[folderName];
            if (list==null || list.Count==0)
            {
                currentFolder = null;
            }
            else
            {

                currentFolder = new FolderMembers(folderName, list);
                foldersStack.Push(currentFolder);
            }
        }

        /// <summary>
        /// Close folder
        /// </summary>
        public void ClearFolder()
        {
            // Unlike ShowIntellisenseBox(true), this also drops the Escape history.
            currentFolder = null;
            foldersStack.Clear();
        }

        protected virtual int GetLastWordStartPosition()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// return start position of fill in textbox
        /// </summary>
        /// <returns></returns>
        protected virtual int GetMethodStartPosition()
        {
            // Subclasses must override this; ConfirmIntellisense inserts at the position it
            // returns.
            throw new NotImplementedException();
        }

        protected virtual void AppendWord(string wordSelected, int lastWordPosition)
        {
            // Subclasses must override this to insert text at the given position.
            throw new NotImplementedException();
        }

        public void ConfirmIntellisense(bool hideAfter=true, bool autoAddDot = false)
        {
            textControl.Focus(); 
            string wordSelected;
            try
            {
                // A missing selection or an item of another type makes the cast or access throw,
                // and confirming then does nothing.
                wordSelected = ((ImageListItem)IntellisenseBox.SelectedItem).Text;
            }
            catch
            {
                return;
            }
            
            int lastWordPosition = GetMethodStartPosition();
            // Outside a constructor context a leading "(" is removed from the inserted text.
            if (wordSelected.StartsWith("(") && !IsNew())
                wordSelected = wordSelected.Remove(0, 1);

            // Choosing a folder inserts nothing: it opens the folder and relists its members.
            if (IsFolderToken(wordSelected)) 
            {
                SetFolder(wordSelected);
                UpdateIntellisense(true, "", "");
                return;
            }

            currentFolder = null;

            AppendWord(wordSelected, lastWordPosition);
            
            if (autoAddDot)
            {
                // The dot goes right after the inserted word: position 10 plus "Name" places it at
                // 14.
                lastWordPosition = lastWordPosition + wordSelected.Length;
                AppendWord(".", lastWordPosition);
            }

            // Return hides the popup, while Tab and period refresh it for the text just inserted.
            if (hideAfter)
            {
                HideIntellisenseBox(false);
            }
            else
            {
                UpdateIntellisense(true, "", "");
            }
        }

        private Image AssociateImage(TreeNode node)
        {
            try
            {
                // Matches the tag text ignoring case; a null tag or unknown kind yields no icon
                // because the exception is swallowed.
                switch (node.Tag.ToString().ToLower())
                {
                    case "class":
                        return mp_CodeImage_Class;
                    case "event":
                        return mp_CodeImage_Event;
                    case "interface":
                        return mp_CodeImage_Interface;
                    case "method":
                        return mp_CodeImage_Method;
                    case "namespace":
                        return mp_CodeImage_Namespace;
                    case "property":
                        return mp_CodeImage_Property;
                }
            }
            catch
            {
            }
            return null;
        }

        private Image AssociateImage(FullNamePart fnp)
        {
            try
            {
                // Name parts map to their icons; values not listed get none.
                switch (fnp)
                {
                    case FullNamePart.Type:
                        return mp_CodeImage_Class;
                    case FullNamePart.Method:
                        return mp_CodeImage_Method;
                    case FullNamePart.NameSpase:
                        return mp_CodeImage_Namespace;
                    case FullNamePart.Property:
                        return mp_CodeImage_Property;
                }
            }
            catch
            {
            }
            return null;
        }

        private Image AssociateImage(MemberTypes mt)
        {
            try
            {
                // Only methods and properties have icons here.
                switch (mt)
                {
                    case MemberTypes.Method:
                        return mp_CodeImage_Method;
                    case MemberTypes.Property:
                        return mp_CodeImage_Property;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Returns a list with the last char of each of the CodeWords_ScopeOperators strings.
        /// This will, of course, "pick up" the Period (".")
        /// </summary>
        protected List<string> GetLastCharsOfScopeOperators()
        {
            // With the default operators the result is "." and ":"; empty operators are skipped.
            List<string> res = new List<string>();
            foreach (string a_Scope_Operator in CodeWords_ScopeOperators)
            {
                if (!string.IsNullOrEmpty(a_Scope_Operator))
                    res.Add(a_Scope_Operator.Substring(a_Scope_Operator.Length - 1, 1));
            }
            return res;
        }

        /// <summary>
        /// Updates the member variable <c>m_LastCharWasAScopeOperator</c>
        /// </summary>
        /// <param name="c">_c</param>
        internal void CheckScopeOperator(char c)
        {
            // Example: '.' or ':' sets the flag, any other character clears it.
            List<string> Scope_Op = GetLastCharsOfScopeOperators();
            m_LastCharWasAScopeOperator = Scope_Op.Contains(c.ToString());
        }

        public bool OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+Space works whether or not the popup is open; only it, Tab and period return
            // true, other handled keys just set Handled.
            if (e.KeyData == intellisenseKey)
            {
                ShowIntellisenseBox(false);
                e.Handled = true;
                return true;
            }
            if (this.FormIntellisenseBox.Visible)
            {

                if (e.KeyCode == Keys.Escape)
                {
                    ActionForEsc();
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.Up)
                {
                    NavigateUp(1);
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.Down)
                {
                    NavigateDown(1);
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.PageUp)
                {
                    NavigateUp(10);
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.PageDown)
                {
                    NavigateDown(10);
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.Home)
                {
                    NavigateHome();
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.End)
                {
                    NavigateEnd();
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
                {
                    // Backspace and Delete are not marked handled, so the editor still deletes
                    // while the list is refreshed later through BackspaceChanged.
                    BackspaceChanged();
                }
                else
                if (e.KeyCode == Keys.D9 || e.KeyCode == Keys.D8)
                {
                }
                else
                if (e.KeyCode == Keys.Tab)
                {
                    // Tab inserts the selection plus a dot and keeps the list open.
                    ConfirmIntellisense(false, true);
                    e.Handled = true;
                    return true;
                }
                else
                if (e.KeyCode == Keys.Return)
                {
                    ConfirmIntellisense();
                    e.Handled = true;
                }
                else
                if (e.KeyCode == Keys.OemPeriod)
                {
                    // A period confirms without an extra dot and keeps the list open.
                    ConfirmIntellisense(false, false);
                    e.Handled = true;
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Created on the first backspace while the popup is open and reused after that.
        /// </summary>
        ThreadTimeChecker timeChecker;

        private void BackspaceChanged()
        {
            if (timeChecker == null)
            {
                // The callback reaches TypeBackspace through control.Invoke so it runs on the
                // thread that owns the controls; later presses call Add on the same checker
                // instead of creating another.
                timeChecker = new ThreadTimeChecker(() =>
                                                    control.Invoke((System.Action)TypeBackspace), 50);
            }
            else
            {
                timeChecker.Add();
            }

        }

        public void ProcessKeyDownWndPrc(uint wParam, uint lParam)
        {
            // The low 16 bits of wParam are taken as the typed character.
            var cKey = (char)wParam;
            PressKey(cKey);
        }

        public void PressKey(char c)
        {
            // Letters, digits and parentheses only extend the word; other characters may complete
            // a scope operator or refresh on space.
            if (!char.IsLetterOrDigit(c) && c != '(' && c != ')')
            {
                TypeNonAlphaNumerical(c);
            }
            else
            {
                TypeAlphaNumerical(c);
            }
        }
    }
}
