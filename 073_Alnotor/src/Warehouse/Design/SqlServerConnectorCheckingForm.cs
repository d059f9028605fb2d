/*
 * Lets a user write an SQL text, pick the call kind (query, scalar or nonquery, plain or stored
 * procedure), enter typed parameters, run the call through the environment host's connector and
 * view the result as text and in a grid. GetMethodPath builds a method path such as
 * "Id:stored_scalar", and SelectInvokeInfo parses it back. SaveParams serializes the SQL text and
 * parameters into an InvokeArgs string and keeps it in envHost.InvokeInfo, keyed by connector Id
 * and method path. SelectInvokeInfo loads such an entry back into the controls. Initialize must
 * run before the combo boxes, Close or Invoke do anything, because the connector field stays null
 * until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	using Label = System.Windows.Forms.Label;

    /// <summary>
    /// Method call verification form for the SQL Server connector
    /// </summary>
    public class SqlServerConnectorCheckingForm : ConnectorCheckingForm, IInvokeAllParamsEditorForm
    {
        /// <summary>
        /// Every TypeCode value is added to the ParamType combo column so type cells can hold enum
        /// values. The item order in both combo boxes matters: SelectInvokeInfo and GetMethodPath
        /// rely on index 0 = query, 1 = scalar, 2 = nonquery, and on index 1 of the second box
        /// meaning stored procedure.
        /// </summary>
        public SqlServerConnectorCheckingForm()
        {
            InitializeComponent();
            
            foreach (TypeCode typeCode in Enum.GetValues(typeof(TypeCode)))
                ParamType.Items.Add(typeCode);
                                    
            queryTypeComboBox.Items.Add(new QueryTypeItem(QueryType.Query, MultiLang.TR.Translate("BLJWbA-2203", "a query that returns a data table (query)")));
            queryTypeComboBox.Items.Add(new QueryTypeItem(QueryType.Scalar, MultiLang.TR.Translate("BLJWaw-2202", "request returning a value (scalar)")));
            queryTypeComboBox.Items.Add(new QueryTypeItem(QueryType.NonQuery, MultiLang.TR.Translate("BLJWbw-2204", "inserting/modifying data (nonquery)")));
            // Setting SelectedIndex raises SelectedIndexChanged here, but the connector is still
            // null, so the handler gets an empty path and returns at once.
            queryTypeComboBox.SelectedIndex = 0;

            queryType2ComboBox.Items.Add(MultiLang.TR.Translate("BLJWcA-2205", "normal request"));
            queryType2ComboBox.Items.Add(MultiLang.TR.Translate("BLJWcg-2206", "stored procedure"));
            queryType2ComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Pairs a QueryType with its translated caption; ToString supplies the combo box text and
        /// gives an empty string when the caption is null.
        /// </summary>
        public class QueryTypeItem
        {
            public QueryTypeItem(QueryType qtype, string text)
            {
                this.qtype = qtype;
                this.text = text;
            }
            QueryType qtype;
            string text;

            public QueryType QueryType
            {
                get { return qtype; }
            }

            public string Text
            {
                get { return text; }
            }
            
            public override string ToString()
            {
                return text ?? "";
            }
        }
        
        /// <summary>
        /// Each member becomes the method-name suffix in GetMethodPath: "query", "scalar" or
        /// "nonquery".
        /// </summary>
        public enum QueryType
        {
            Query,
            Scalar,
            NonQuery
        }

        #region VIEW 
        /// <summary>
        /// Persists the current query and parameters into the shared InvokeInfo store before
        /// closing; with no connector the path is empty and nothing is saved.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            string path = GetMethodPath();
            if (!String.IsNullOrEmpty(path))
                SaveParams(path);

            this.Close();
        }
        #endregion
        #region VIEW METHOD

        /// <summary>
        /// Replaces whatever columns the grid has with three read-only columns named Parameter,
        /// ParamType and Value. Each starts at a third of the client width, for example 696 / 3 =
        /// 232, and Fill mode then stretches them.
        /// </summary>
        private void CreateDefaultResultColumns()
        {
            resultGridView.Columns.Clear();
            int cw = resultGridView.ClientSize.Width / 3;
            int cindex = resultGridView.Columns.Add("Parameter", MultiLang.TR.Translate("BLIKeQ-1554", "Parameter"));
            resultGridView.Columns[cindex].Width = cw;
            resultGridView.Columns[cindex].ReadOnly = true;
            resultGridView.Columns[cindex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            cindex = resultGridView.Columns.Add("ParamType", MultiLang.TR.Translate("BLIKcA-1433", "Type"));
            resultGridView.Columns[cindex].Width = cw;
            resultGridView.Columns[cindex].ReadOnly = true;
            resultGridView.Columns[cindex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            cindex = resultGridView.Columns.Add("Value", MultiLang.TR.Translate("BLIKbQ-1420", "Value"));
            resultGridView.Columns[cindex].Width = cw;
            resultGridView.Columns[cindex].ReadOnly = true;
            resultGridView.Columns[cindex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Chooses the display by the result's runtime type. Null and strings give one row.
        /// DocumentTable and RowCollection go to ViewRows, which drops the default columns. An
        /// InvokeResult gives either its single value or one row per named value. Anything else
        /// gives one row with its TypeCode and ToString text.
        /// </summary>
        private void SetResult(object result)
        {
            CreateDefaultResultColumns();

            resultGridView.Rows.Clear();
            if (result == null)
            {
                typeLabel.Text = "null";
                resultGridView.Rows.Add("", TypeCode.Object, "<null>");
                return;
            }

            typeLabel.Text = result.GetType().Name;

            if (result is string)
            {
                resultGridView.Rows.Add("", TypeCode.String, result);
            }
            else if (result is InvokeResult) // если полный результат - значит в нем были out-параметры
            {                
                InvokeResult invokeResult = result as InvokeResult;
                // With exactly one entry, only Result is shown, and a table inside it gets the
                // full row view.
                if (invokeResult.Results.Count == 1)
                {
                    object singleResult = invokeResult.Result;
                    if (singleResult is DocumentTable)
                        ViewRows((singleResult as DocumentTable).Rows);
                    else if (singleResult is RowCollection)
                        ViewRows(singleResult as RowCollection);
                    else
                        resultGridView.Rows.Add("", Type.GetTypeCode(singleResult.GetType()), singleResult.ToString());
                }
                else
                {
                    // With several entries, such as a result plus out values, each name gets a
                    // row; a null value shows as "<null>" typed Object.
                    foreach (string name in invokeResult.GetNames())
                    {
                        object value = invokeResult.Get(name);
                        string svalue;
                        TypeCode svtc;
                        if (value != null)
                        {
                            svalue = value.ToString();
                            svtc=Type.GetTypeCode(value.GetType());
                        }
                        else
                        {
                            svalue = "<null>";
                            svtc=TypeCode.Object;
                        }
                        resultGridView.Rows.Add(name, svtc, svalue);
                    }
                }
            }
            else if (result is DocumentTable)
                ViewRows((result as DocumentTable).Rows);
            else if (result is RowCollection)
                ViewRows(result as RowCollection);
            else
                resultGridView.Rows.Add("", Type.GetTypeCode(result.GetType()), result.ToString());
            
        }

        /// <summary>
        /// Columns come from the first row's field names, so the layout assumes every row has the
        /// same fields in the same order. An empty collection leaves the grid with no columns at
        /// all. Column width is the client width divided by the field count, for example 696 / 4 =
        /// 174.
        /// </summary>
        private void ViewRows(RowCollection rows)
        {
            resultGridView.Columns.Clear();

            if (rows.Count == 0)
                return;

            int cindex;
            Row row = rows[0];
            // create columns
            int cw = this.resultGridView.ClientSize.Width / row.Fields.Count;
            foreach (FieldValue field in row.Fields)
            {
                cindex = resultGridView.Columns.Add(field.FieldName, field.FieldName);
                resultGridView.Columns[cindex].Width = cw;
                resultGridView.Columns[cindex].ReadOnly = true;
                resultGridView.Columns[cindex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }

            // create rows
            foreach (Row crow in rows)
            {
                object[] values = new object[crow.Fields.Count];
                for (int i = 0; i < crow.Fields.Count; i++)
                {
                    FieldValue value = crow.Fields[i];
                    values[i] = value.Value;
                }
                resultGridView.Rows.Add(values);
            }
        }

        #endregion
        #region INVOKE
        /// <summary>
        /// Saves the parameters first, so the serialized string sent is the same one stored. Then
        /// it runs InvokeRemoteMethod on a delegate's BeginInvoke and pumps Application.DoEvents
        /// until the call finishes, which keeps the window repainting. The buttons stay disabled
        /// meanwhile so the call cannot be started twice or the form closed by the button.
        /// </summary>
        private void Invoke()
        {
            try
            {
                string methodPath = GetMethodPath();
                if (String.IsNullOrEmpty(methodPath))
                    return;

                string paramStr = SaveParams(methodPath);

                InvokeRemoteMethodDelegate del = new InvokeRemoteMethodDelegate(InvokeRemoteMethod);

                invokeButton.Enabled = false;
                closeButton.Enabled = false;
                IAsyncResult aresult = del.BeginInvoke(methodPath, paramStr, null, this);
                while ((aresult.IsCompleted == false))
                    Application.DoEvents();

                // EndInvoke yields InvokeRemoteMethod's return value: the reply string or the
                // exception it caught.
                object result = del.EndInvoke(aresult);
                // The form may have been closed and disposed while messages were pumped, so no
                // control is touched in that case.
                if (IsDisposed)
                    return;
                invokeButton.Enabled = true;
                closeButton.Enabled = true;
                // если какая-то ошибка, то сообщить
                if (result is Exception)
                {
                    // InvokeRemoteMethod returns exceptions instead of throwing them, so they are
                    // reported here: a message box, the log, and the message in the result text
                    // box. The grid keeps its previous content.
                    Exception ex = result as Exception;
                    MessageBox.Show(String.Format(MultiLang.TR.Translate("BLJWXA-2201", "Error when calling an external system method: {0}"), ex.Message),
                               Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Log.Write(ex);
                    resultTextBox.Text = ex.Message;                    
                }
                else
                {
                    if (result != null)
                    {
                        // The reply is first tried as a serialized object. Parse errors are
                        // swallowed and leave obj_result null, which falls back to showing the raw
                        // string.
                        string str_result = result.ToString();
                        // преобразовать в длинную строку и в обьект                    
                        object obj_result = null;
                        try
                        {
                            obj_result = DataUtil.LoadObjectFromString(str_result);
                        }
                        catch { }

                        if (obj_result != null)
                        {
                            if (obj_result is InvokeResult)
                            {
                                InvokeResult iresult = obj_result as InvokeResult;
                                // A wrapped result holds one plain value; it is unwrapped and
                                // re-serialized so the text box shows the inner value rather than
                                // the wrapper.
                                if (iresult.Wrapped)
                                {
                                    // если простой результат - извлечь его из обертки
                                    obj_result = iresult.Result;
                                    // положить длинную строку в результат.
                                    resultTextBox.Text = DataUtil.SaveObjectToString(obj_result);
                                }
                                else
                                    resultTextBox.Text = str_result;
                                // показать результат                                                                                                
                                SetResult(obj_result);
                            }
                        }
                        else
                        {
                            resultTextBox.Text = str_result;
                            SetResult(result);
                        }
                    }
                    else
                    {
                        // A null reply is shown as "<null>" and as a single Object row.
                        resultTextBox.Text = "<null>";
                        SetResult(null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure in this method is only logged; the user sees no message.
                Log.Write(ex);
            }
        }                
        #endregion
        
        private void invokeButton_Click(object sender, EventArgs e)
        {
            Invoke();
        }

        #region CLICK PARAMETERS

        /// <summary>
        /// A row the user starts in the grid gets String as its type by default.
        /// </summary>
        private void paramsGridView_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells["ParamType"].Value = TypeCode.String;
        }

        /// <summary>
        /// Cancels grid data errors, such as a type cell whose value is not one of the ParamType
        /// items, so the grid shows no default error dialog.
        /// </summary>
        private void paramsGridView_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Gives String as the value of the ParamType column whenever the grid asks for a cell
        /// value.
        /// </summary>
        private void paramsGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (paramsGridView.Columns[e.ColumnIndex].Name == "ParamType")
            {
                e.Value = TypeCode.String;
            }
        }        

        private void removeButton_Click(object sender, EventArgs e)
        {

        }


        #endregion

        private void addButton_Click(object sender, EventArgs e)
        {

        }

        private void complexPrmsRadioButton_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void strParamRadioButton_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The base class is initialized before the null check, and this.envHost is used only after
        /// base.Initialize. If saved calls exist for this connector's Id, the first one is loaded
        /// into the controls.
        /// </summary>
        public override void Initialize(ServerEvents serverEvents, Alnotor.Connectivity.IConnectivityBase connector,
                                        string[] methods, EnvironmentHost envHost)
        {
            base.Initialize(serverEvents, connector, methods, envHost);
            if (connector == null)
                throw new ArgumentNullException("connector");
            
            this.connector = connector;
            // если хранит параметры в данном ConnectorBase, то показать их
            ServerEvents.InvokeInfoCollection invokeInfos = this.envHost.InvokeInfo.FindByConnectorId(this.connector.Id);
            if (invokeInfos.Count > 0)
            {
                ServerEvents.InvokeInfo invokeInfo = invokeInfos[0];
                SelectInvokeInfo(invokeInfo);
            }            
        }

        /// <summary>
        /// Parses a stored method path back into the controls. For "7:stored_scalar" the text after
        /// the first colon is "stored_scalar". Its prefix selects stored procedure and is cut off,
        /// and "scalar" selects index 1. An unknown name leaves the query kind combo unchanged.
        /// </summary>
        private void SelectInvokeInfo(ServerEvents.InvokeInfo invokeInfo)
        {
            string methodName = "";            
            int dpos = invokeInfo.MethodPath.IndexOf(':');
            if (dpos != -1)
                methodName = invokeInfo.MethodPath.Substring(dpos + 1);            
            else
                methodName = invokeInfo.MethodPath;
            if (methodName.StartsWith("stored_"))
            {
                queryType2ComboBox.SelectedIndex = 1;
                // Seven is the length of the "stored_" prefix that GetMethodPath adds.
                methodName = methodName.Substring(7);
            }
            else
                queryType2ComboBox.SelectedIndex = 0;
            if (methodName == "query")
                queryTypeComboBox.SelectedIndex = 0;
            else if (methodName == "scalar")
                queryTypeComboBox.SelectedIndex = 1;
            else if (methodName == "nonquery")
                queryTypeComboBox.SelectedIndex = 2;
                        
            // собрать параметры в гриду
            paramsGridView.Rows.Clear();

            // If deserialization fails, args stays null: the grid stays cleared and the query text
            // is left as it was.
            InvokeArgs args = null;
            try
            {
                args = DataUtil.LoadObjectFromString(invokeInfo.InvokeArgs) as InvokeArgs;
            }
            catch
            {
            }
            if (args != null)
            {
                foreach (DictionaryEntry entry in args.ArgList)
                {
                    string key = entry.Key as string;
                    string value;
                    TypeCode vtc = TypeCode.String;
                    if (entry.Value != null)
                    {
                        value = entry.Value.ToString();
                        vtc = Type.GetTypeCode(entry.Value.GetType());
                    }
                    else
                        value = null;
                    // The "query" key carries the SQL text written by SaveParams; every other key
                    // becomes a grid row. The type is taken from the value's runtime type, and a
                    // null value keeps String.
                    if (key == "query") // запрос
                        queryTextBox.Text = value;
                    else // параметр
                    {
                        paramsGridView.Rows.Add(key, vtc, value);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void addParamButton_Click(object sender, EventArgs e)
        {            
            // Appends an empty row; its type cell starts empty, and SaveParams treats any
            // non-TypeCode type as String.
            paramsGridView.Rows.Add();
        }

        private void deleteParamButton_Click(object sender, EventArgs e)
        {
            // Removing the grid's uncommitted new row throws, so that case is caught and nothing
            // is removed.
            try
            {
                if (paramsGridView.CurrentRow != null)
                    paramsGridView.Rows.Remove(paramsGridView.CurrentRow);
            }
            catch { }
        }
        
        /// <summary>
        /// Runs on the thread started by BeginInvoke and touches no controls. A failure is returned
        /// as the Exception object so that Invoke can report it on the UI thread.
        /// </summary>
        private object InvokeRemoteMethod(string methodPath, string paramStr)
        {
            string result;
            try
            {
                result = envHost.Connector.InvokeRemoteMethod(methodPath, paramStr);
            }
            catch (Exception ex)
            {
                return ex;
            }
            return result;
        }

        /// <summary>
        /// Writes "query" first, then one argument per grid row with a non-empty name, so the
        /// placeholder new row is skipped. Each value is converted with the invariant culture:
        /// "1.5" typed Double becomes 1.5, while "abc" typed Int32, or an empty cell of a value
        /// type, fails and is stored as null. The result is kept in the InvokeInfo entry for this
        /// connector and path, and the serialized string is returned.
        /// </summary>
        private string SaveParams(string methodName)
        {
            string paramStr = "";                                

            InvokeArgs args = new InvokeArgs();

            // сохраняем

            // запрос
            args.AddArg("query", queryTextBox.Text);
            // параметры
            foreach (DataGridViewRow row in paramsGridView.Rows)
            {
                string key = row.Cells["Parameter"].Value as string;

                if (String.IsNullOrEmpty(key))
                {
                    continue;
                }
                
                object typeValue = row.Cells["ParamType"].Value;
                TypeCode vtc = typeValue is TypeCode ? (TypeCode)typeValue : TypeCode.String;
                // попробовать преобразовать значение к типу
                object value2 = row.Cells["Value"].Value;
                object value;
                try
                {
                    value = Convert.ChangeType(value2, vtc, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    value = null;
                }
                args.AddArg(key, value);
            }

            paramStr = DataUtil.SaveObjectToString(args);
            
            // Looks up an existing entry by connector Id first, then by full method path; only the
            // first match is reused.
            ServerEvents.InvokeInfoCollection collection = envHost.InvokeInfo.FindByConnectorId(connector.Id);
            ServerEvents.InvokeInfo invokeInfo = null;
            if (collection.Count > 0)
            {
                collection = collection.FindByMethodPath(methodName);
                if (collection.Count > 0)
                    invokeInfo = collection[0];
            }
            if (invokeInfo == null)
            {
                invokeInfo = new ServerEvents.InvokeInfo();
                // A new entry is added to the shared collection while still empty; the check below
                // then always fills it in.
                envHost.InvokeInfo.Add(invokeInfo);                
            }
            // Fields are assigned only when something differs, so an unchanged entry is not
            // written.
            if (invokeInfo.ConnectorId != connector.Id ||
                invokeInfo.MethodPath != methodName ||
                invokeInfo.InvokeArgs != paramStr)
            {
                invokeInfo.ConnectorId = connector.Id;
                invokeInfo.MethodPath = methodName;
                invokeInfo.InvokeArgs = paramStr;                
            }

            return paramStr;
        }

        /// <summary>
        /// Get method path for the connector's method invoke
        /// </summary>
        private string GetMethodPath()
        {
            // Returns an empty string until Initialize has set the connector; callers treat that
            // as "do nothing". For Id "7" with stored procedure and Scalar selected, the result is
            // "7:stored_scalar".
            if (queryTypeComboBox.SelectedItem == null || connector == null)
                return "";
                                                
            QueryTypeItem queryTypeItem = queryTypeComboBox.SelectedItem as QueryTypeItem;            
            string methodName = connector.Id + ":";
            if (queryType2ComboBox.SelectedIndex == 1)
                methodName += "stored_";
            switch (queryTypeItem.QueryType)
            {
                case QueryType.NonQuery:
                    methodName += "nonquery";
                    break;
                case QueryType.Query:
                    methodName += "query";
                    break;
                case QueryType.Scalar:
                    methodName += "scalar";
                    break;
            }
            return methodName;
        }

        /// <summary>
        /// Shared by both combo boxes. A saved entry for the new path is loaded; otherwise the
        /// query text, type label and parameter rows are cleared. The result grid and result text
        /// are left as they are.
        /// </summary>
        private void queryTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {            
            string methodName = GetMethodPath();
            if (String.IsNullOrEmpty(methodName))
                return;            
            ServerEvents.InvokeInfoCollection collection = envHost.InvokeInfo.FindByConnectorId(connector.Id);
            if (collection.Count > 0)
            {
                collection = collection.FindByMethodPath(methodName);
                if (collection.Count > 0)
                {
                    SelectInvokeInfo(collection[0]);
                    return;
                }
            }
            queryTextBox.Text = "";
            typeLabel.Text = "";
            paramsGridView.Rows.Clear();
        }

        public InvokeAllParams Params
        {
            get;
            set;
        }

        /// <summary>
        /// Column 1 is ParamType. Typed text such as "Int32" is parsed into a TypeCode; text that
        /// does not parse is left unchanged and any resulting error is suppressed by the DataError
        /// handler.
        /// </summary>
        private void paramsGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.Value is string)
            {
                try
                {
                    e.Value = Enum.Parse(typeof(TypeCode), e.Value as string);                    
                    e.ParsingApplied = true;                    
                }
                catch { }
            }
        }

        /// <summary>
        /// Set only by Initialize. While null, GetMethodPath returns an empty path, which disables
        /// saving, invoking and loading.
        /// </summary>
        private Alnotor.Connectivity.IConnectivityBase connector;

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private TextBox queryTextBox;
        private Button closeButton;
        private Label label2;
        private ComboBox queryTypeComboBox;
        private DataGridView paramsGridView;
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private SplitContainer splitContainer2;
        private GroupBox groupBox2;
        private ToolStrip paramsToolStrip;
        private ToolStripButton addParamButton;
        private ToolStripButton deleteParamButton;
        private GroupBox groupBox3;
        private TextBox resultTextBox;
        private SplitContainer splitContainer3;
        private DataGridView resultGridView;
        private Button invokeButton;
        private DataGridViewTextBoxColumn Parameter;
        /// <summary>
        /// Holds TypeCode values added in the constructor; cell values must be TypeCode members to
        /// match its items.
        /// </summary>
        private DataGridViewComboBoxColumn ParamType;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn ResultType;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Label typeLabel;
        private Label label1;
        private ComboBox queryType2ComboBox;

        /// <summary>
        /// Builds the layout: the SQL text, the parameter grid and the result area are stacked in
        /// nested horizontal split containers. Both combo boxes are wired to the same
        /// SelectedIndexChanged handler. The result grid's columns set here are replaced at run
        /// time by CreateDefaultResultColumns or ViewRows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlServerConnectorCheckingForm));
            this.queryTextBox = new TextBox();
            this.closeButton = new Button();
            this.label2 = new Label();
            this.queryTypeComboBox = new ComboBox();
            this.paramsGridView = new DataGridView();
            this.Parameter = new DataGridViewTextBoxColumn();
            this.ParamType = new DataGridViewComboBoxColumn();
            this.Value = new DataGridViewTextBoxColumn();
            this.splitContainer1 = new SplitContainer();
            this.groupBox1 = new GroupBox();
            this.splitContainer2 = new SplitContainer();
            this.groupBox2 = new GroupBox();
            this.paramsToolStrip = new ToolStrip();
            this.addParamButton = new ToolStripButton();
            this.deleteParamButton = new ToolStripButton();
            this.splitContainer3 = new SplitContainer();
            this.invokeButton = new Button();
            this.groupBox3 = new GroupBox();
            this.typeLabel = new Label();
            this.label1 = new Label();
            this.resultTextBox = new TextBox();
            this.resultGridView = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.ResultType = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.queryType2ComboBox = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.paramsGridView)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.paramsToolStrip.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // queryTextBox
            // 
            this.queryTextBox.Dock = DockStyle.Fill;
            this.queryTextBox.Location = new Point(3, 16);
            this.queryTextBox.Multiline = true;
            this.queryTextBox.Name = "queryTextBox";
            this.queryTextBox.ScrollBars = ScrollBars.Both;
            this.queryTextBox.Size = new Size(690, 73);
            this.queryTextBox.TabIndex = 1;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.Location = new Point(625, 531);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(75, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = MultiLang.TR.Translate("BLIKZg-1372", "Close");
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 8);
            this.label2.Name = "label2";
            this.label2.Size = new Size(74, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = MultiLang.TR.Translate("BLIKew-1619", "Request type:");
            // 
            // queryTypeComboBox
            // 
            this.queryTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.queryTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.queryTypeComboBox.FormattingEnabled = true;
            this.queryTypeComboBox.Location = new Point(279, 6);
            this.queryTypeComboBox.Name = "queryTypeComboBox";
            this.queryTypeComboBox.Size = new Size(421, 21);
            this.queryTypeComboBox.TabIndex = 4;
            this.queryTypeComboBox.SelectedIndexChanged += new EventHandler(this.queryTypeComboBox_SelectedIndexChanged);
            // 
            // paramsGridView
            // 
            this.paramsGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.paramsGridView.BackgroundColor = SystemColors.Window;
            this.paramsGridView.BorderStyle = BorderStyle.None;
            this.paramsGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.paramsGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.Parameter,
                this.ParamType,
                this.Value});
            this.paramsGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.paramsGridView.Location = new Point(3, 44);
            this.paramsGridView.MultiSelect = false;
            this.paramsGridView.Name = "paramsGridView";
            this.paramsGridView.RowHeadersVisible = false;
            this.paramsGridView.Size = new Size(690, 102);
            this.paramsGridView.TabIndex = 5;
            this.paramsGridView.CellParsing += new DataGridViewCellParsingEventHandler(this.paramsGridView_CellParsing);
            this.paramsGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(this.paramsGridView_CellValueNeeded);
            this.paramsGridView.DataError += new DataGridViewDataErrorEventHandler(this.paramsGridView_DataError);
            this.paramsGridView.DefaultValuesNeeded += new DataGridViewRowEventHandler(this.paramsGridView_DefaultValuesNeeded);
            // 
            // Parameter
            // 
            this.Parameter.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Parameter.HeaderText = MultiLang.TR.Translate("BLIKew-1622", "Parameter");
            this.Parameter.Name = "Parameter";
            // 
            // ParamType
            // 
            this.ParamType.HeaderText = MultiLang.TR.Translate("BLIKcA-1433", "Type");
            this.ParamType.Name = "ParamType";
            // 
            // Value
            // 
            this.Value.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Value.HeaderText = MultiLang.TR.Translate("BLIKbQ-1420", "Value");
            this.Value.Name = "Value";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(4, 34);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new Size(696, 491);
            this.splitContainer1.SplitterDistance = 92;
            this.splitContainer1.TabIndex = 6;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.queryTextBox);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(696, 92);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = MultiLang.TR.Translate("BLIKXw-941", "Request");
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new Size(696, 395);
            this.splitContainer2.SplitterDistance = 152;
            this.splitContainer2.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.paramsToolStrip);
            this.groupBox2.Controls.Add(this.paramsGridView);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(696, 152);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = MultiLang.TR.Translate("BLIKXw-185", "Parameters");
            // 
            // paramsToolStrip
            // 
            this.paramsToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.paramsToolStrip.Items.AddRange(new ToolStripItem[] {
                this.addParamButton,
                this.deleteParamButton});
            this.paramsToolStrip.Location = new Point(3, 16);
            this.paramsToolStrip.Name = "paramsToolStrip";
            this.paramsToolStrip.Size = new Size(690, 25);
            this.paramsToolStrip.TabIndex = 0;
            // 
            // addParamButton
            // 
            this.addParamButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.addParamButton.Image = ((Image)(resources.GetObject("addParamButton.Image")));
            this.addParamButton.ImageTransparentColor = Color.Magenta;
            this.addParamButton.Name = "addParamButton";
            this.addParamButton.Size = new Size(23, 22);
            this.addParamButton.Text = MultiLang.TR.Translate("BLIKew-1620", "Add a parameter");
            this.addParamButton.Click += new EventHandler(this.addParamButton_Click);
            // 
            // deleteParamButton
            // 
            this.deleteParamButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.deleteParamButton.Image = ((Image)(resources.GetObject("deleteParamButton.Image")));
            this.deleteParamButton.ImageTransparentColor = Color.Magenta;
            this.deleteParamButton.Name = "deleteParamButton";
            this.deleteParamButton.Size = new Size(23, 22);
            this.deleteParamButton.Text = MultiLang.TR.Translate("BLIKew-1621", "Delete a parameter");
            this.deleteParamButton.Click += new EventHandler(this.deleteParamButton_Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Location = new Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.invokeButton);
            this.splitContainer3.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer3.Panel2.Controls.Add(this.resultGridView);
            this.splitContainer3.Size = new Size(696, 239);
            this.splitContainer3.SplitterDistance = 123;
            this.splitContainer3.TabIndex = 1;
            // 
            // invokeButton
            // 
            this.invokeButton.Location = new Point(1, 0);
            this.invokeButton.Name = "invokeButton";
            this.invokeButton.Size = new Size(75, 23);
            this.invokeButton.TabIndex = 1;
            this.invokeButton.Text = MultiLang.TR.Translate("BLIKcA-1435", "Call up");
            this.invokeButton.UseVisualStyleBackColor = true;
            this.invokeButton.Click += new EventHandler(this.invokeButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.typeLabel);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.resultTextBox);
            this.groupBox3.Location = new Point(0, 24);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(696, 90);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = MultiLang.TR.Translate("BLIKcA-1439", "Result");
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new Point(93, 15);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new Size(0, 13);
            this.typeLabel.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(89, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = MultiLang.TR.Translate("BLIKfA-1625", "Result type:");
            // 
            // resultTextBox
            // 
            this.resultTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.resultTextBox.Location = new Point(3, 32);
            this.resultTextBox.Multiline = true;
            this.resultTextBox.Name = "resultTextBox";
            this.resultTextBox.ReadOnly = true;
            this.resultTextBox.ScrollBars = ScrollBars.Both;
            this.resultTextBox.Size = new Size(690, 55);
            this.resultTextBox.TabIndex = 0;
            // 
            // resultGridView
            // 
            this.resultGridView.BackgroundColor = SystemColors.Window;
            this.resultGridView.BorderStyle = BorderStyle.None;
            this.resultGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.resultGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.dataGridViewTextBoxColumn1,
                this.ResultType,
                this.dataGridViewTextBoxColumn2});
            this.resultGridView.Dock = DockStyle.Fill;
            this.resultGridView.Location = new Point(0, 0);
            this.resultGridView.Name = "resultGridView";
            this.resultGridView.RowHeadersVisible = false;
            this.resultGridView.Size = new Size(696, 112);
            this.resultGridView.TabIndex = 6;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = MultiLang.TR.Translate("BLIKeQ-1554", "Parameter");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // ResultType
            // 
            this.ResultType.HeaderText = MultiLang.TR.Translate("BLIKcA-1433", "Type");
            this.ResultType.Name = "ResultType";
            this.ResultType.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = MultiLang.TR.Translate("BLIKbQ-1420", "Value");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // queryType2ComboBox
            // 
            this.queryType2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.queryType2ComboBox.FormattingEnabled = true;
            this.queryType2ComboBox.Location = new Point(84, 6);
            this.queryType2ComboBox.Name = "queryType2ComboBox";
            this.queryType2ComboBox.Size = new Size(187, 21);
            this.queryType2ComboBox.TabIndex = 13;
            this.queryType2ComboBox.SelectedIndexChanged += new EventHandler(this.queryTypeComboBox_SelectedIndexChanged);
            // 
            // SqlServerConnectorCheckingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(703, 574);
            this.Controls.Add(this.queryType2ComboBox);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.queryTypeComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new Size(500, 400);
            this.Name = "SqlServerConnectorCheckingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = MultiLang.TR.Translate("BLIKfA-1624", "ZalvaVik - Checking SQL Server calls");
            ((System.ComponentModel.ISupportInitialize)(this.paramsGridView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.paramsToolStrip.ResumeLayout(false);
            this.paramsToolStrip.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }    
}
