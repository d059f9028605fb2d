/*
 * Runs queries over document lines or other collections. It resolves a source, filters it with a
 * where-expression, and can then project fields, group, sort and copy the result. Conditions come
 * either from the Where field/value pairs, which ConvertToWhereExpression turns into expression
 * text, or from WhereExpression set directly. PreProcessWhereExpression then substitutes {...}
 * templates from the session before each run. SelectLine, SelectLines and DeleteLines hand
 * IQueryable sources their own work and otherwise evaluate the expression per line, using index
 * lookups first when the source is ISearchable. Nested comparers and accessors read fields by
 * reflection, by expandable field name or through a session template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Reflection;
using Alnotor.Warehouse.Compact;
using Alnotor.Parsing;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.DataSet)]
	public class DocumentQuery
	{
		private List<DocumentQueryInternalParameter> _params = new List<DocumentQueryInternalParameter>();
		/// <summary>
		/// Only stored and exposed through WhereCompiled; no query method here reads it.
		/// </summary>
		private bool _whereCompiled = false;
		/// <summary>
		/// Chooses which item collection of the session document GetAllLines returns when From is
		/// empty.
		/// </summary>
		private DocumentLines documentLines;
		/// <summary>
		/// Template text that GetAllLines resolves against the session. When it is non-empty it
		/// takes priority over documentLines.
		/// </summary>
		private string from;
		private string tableAlias;
		/// <summary>
		/// When false, each line is bound under the variable "item" during evaluation. When true,
		/// it is bound under TableAlias, which may fall back to From.
		/// </summary>
		private bool useTableAliasForItem;
		/// <summary>
		/// When set, results are deep copies made by a serializer round trip, so callers can change
		/// them without touching the source lines.
		/// </summary>
		private bool copySelection;
		/// <summary>
		/// Field/value conditions. They are only used if whereExpression is still empty when
		/// ConvertToWhereExpression runs.
		/// </summary>
		private FieldValueCollection where = new FieldValueCollection();
		private string whereExpression = "";
		/// <summary>
		/// The expression as written, with its {...} templates, saved on the first preprocessing.
		/// Null means nothing has been saved yet.
		/// </summary>
		private string templateWhereExpression = null;
		/// <summary>
		/// Only stored and exposed; the query methods here do not read it.
		/// </summary>
		private string sourceWhereExpression = "";
		/// <summary>
		/// Only stored and exposed; the pre-selection works on the element tree produced by
		/// compiling WhereExpression, not on this value.
		/// </summary>
		private IQueryElement whereRootElement;
		private StringCollection groupBy = new StringCollection();
		private StringCollection sortBy = new StringCollection();
		private StringCollection fields = new StringCollection();
		/// <summary>
		/// A non-empty collection makes IsAggreation true.
		/// </summary>
		private StringCollection aggregateFields = new StringCollection();

		public DocumentQuery()
		{
		}

		static DocumentQuery()
		{
		}

        public List<DocumentQueryInternalParameter> QueryParameters
        {
            get { return _params; }
            set { _params = value; }
        }

		public bool WhereCompiled
		{
			get { return _whereCompiled; }
			set { _whereCompiled = value; }
		}

		public DocumentLines DocumentLines
		{
			get { return documentLines; }
			set { documentLines = value; }
		}

		public string From
		{
			get { return from; }
			set { from = value; }
		}

		public string TableAlias
		{
			get
			{
				// With aliasing on and no alias set, a plain From such as "Lines" doubles as the
				// alias. A dotted From such as "Doc.Lines" falls through and returns the empty
				// alias.
				if (string.IsNullOrEmpty(tableAlias) && useTableAliasForItem && from != null && !from.Contains("."))
					return From;

				return tableAlias;
			}
			set { tableAlias = value; }
		}

		public bool UseTableAliasForItem
		{
			get { return useTableAliasForItem; }
			set { useTableAliasForItem = value; }
		}

		/// <summary>
		/// Gives the variable name under which each line is bound while the where-expression runs,
		/// so the expression must refer to lines by this name. It is "item" with aliasing off. It
		/// is an empty string with aliasing on and neither an alias nor a plain From.
		/// </summary>
		public string GetTableNameForWhereExpression()
		{
			if (!useTableAliasForItem)
				return "item";
			else if (TableAlias == null)
				return string.Empty;
			else return TableAlias.Trim();
		}

		public bool CopySelection
		{
			get { return copySelection; }
			set { copySelection = value; }
		}

		/// <summary>
		/// Read-only reference; callers add pairs to the returned collection. Pairs added after the
		/// first conversion have no effect, because the expression text is no longer empty.
		/// </summary>
		public FieldValueCollection Where
		{
			get { return where; }
		}

		public string WhereExpression
		{
			get { return whereExpression; }
			// Clearing the saved template makes the next PreProcessWhereExpression take this new
			// text as its template, rather than restoring the old one.
			set { whereExpression = value; templateWhereExpression = null; }
		}

		public string SourceWhereExpression
		{
			get { return sourceWhereExpression; }
			set { sourceWhereExpression = value; }
		}

		public IQueryElement WhereRootElement
		{
			get { return whereRootElement; }
			set { whereRootElement = value; }
		}

		/// <summary>
		/// Returns at once when whereExpression already holds text, so an explicit expression
		/// always wins and conversion happens only once. Each pair becomes
		/// "Item.&lt;field&gt;&lt;operator&gt;&lt;value&gt;", and pairs are joined with
		/// "&amp;&amp;". Braces are stripped from both names and values.
		/// </summary>
		private void ConvertToWhereExpression()
		{
			if (!string.IsNullOrEmpty(whereExpression))
				return;

			string whereString = "";
			foreach (FieldValue fv in where)
			{
				string left = fv.FieldName.Replace("{", "").Replace("}", "");
				// Names are prefixed so they address the bound line. For example, "Qty" becomes
				// "Item.Qty", while "Item.Qty" is kept as is.
				if (!left.StartsWith("Item."))
					left = "Item." + left;

				string right = "";
				// A null value turns the pair into a null test, e.g. "Item.Qty==null".
				if (fv.Value == null)
					right = "==null";
				else
				{
					right = fv.Value.ToString().Replace("{", "").Replace("}", "");
					// IndexOfAny is not 0 when the first character is not an operator sign,
					// including when no sign occurs at all (-1). A value such as ">5" already
					// carries its operator and gives "Item.Qty>5" unchanged.
					if (right.IndexOfAny(new char[] {'=', '>', '<', '!'}, 0) != 0)
					{
						// Если нет впереди операции
						decimal d;
						// Values that were templates before stripping, true/false in any case, and
						// anything parsing as decimal stay unquoted. For example, 5 gives "==5"
						// and "{Doc.Id}" gives "==Doc.Id", a reference resolved when the
						// expression is evaluated.
						if (fv.Value.ToString().IndexOf('{') >= 0 ||
							string.Compare(right, "true", true) == 0 ||
							string.Compare(right, "false", true) == 0 ||
							decimal.TryParse(right, out d)) // Своиства объекта или цифра
							right = "==" + right;
						else // Иначе значение
						{
							// Any other value becomes a quoted string literal. Backslashes are
							// doubled before quotes are escaped; the reverse order would double
							// the backslashes just added for the quotes. For example, a"b becomes
							// =="a\"b".
							right = right.Replace("\\", "\\\\");
							right = right.Replace("\"", "\\\"");
							right = "==\"" + right + "\"";
						}
					}
				}

				// For example, pairs (Qty, 5) and (Name, Box) produce
				// Item.Qty==5&&Item.Name=="Box".
				if (!string.IsNullOrEmpty(whereString))
					whereString += "&&";

				whereString += left + right;
			}

			// Set through the property, which also clears the saved template so the generated text
			// becomes the next template.
			WhereExpression = whereString;
		}

		/// <summary>
		/// Group field names. A single name takes the dictionary-based grouping path; two or more
		/// go through nested queries.
		/// </summary>
		public StringCollection GroupBy
		{
			get { return groupBy; }
		}

		/// <summary>
		/// Sort field names, each optionally ending in " asc" or " desc" as parsed by GetComparer.
		/// </summary>
		public StringCollection SortBy
		{
			get { return sortBy; }
		}

		/// <summary>
		/// Projection list. An entry may be "sum(Field)" for totals, or "Name={template}" for a
		/// computed value.
		/// </summary>
		public StringCollection Fields
		{
			get { return fields; }
		}

		internal StringCollection AggregateFields
		{
			get
			{
				return aggregateFields;
			}
			set
			{
				aggregateFields = value;
			}
		}

		/// <summary>
		/// True whenever any aggregate field is set; the selection methods here do not consult it.
		/// </summary>
		internal bool IsAggreation
		{
			get { return AggregateFields.Count > 0; }
		}

		/// <summary>
		/// Подставляет в выражение условия значения шаблонов вида {...}
		/// </summary>
		/// <param name="session">Сессия, в которой вычисляются шаблоны</param>
		private void PreProcessWhereExpression(ILocalScope session)
		{
			// The first run saves the template text and later runs restore it. A query reused with
			// another session therefore gets its templates evaluated anew, instead of keeping the
			// values substituted last time.
			if (templateWhereExpression == null)
				templateWhereExpression = whereExpression;
			else
				whereExpression = templateWhereExpression;
			StringBuilder builder = new System.Text.StringBuilder(whereExpression.Length * 2);

			int curPos = 0, nextPos = 0;
			// Each {...} is replaced with its value from the session, and unresolved templates are
			// kept as written. The substituted text is stored in whereExpression for this run;
			// the templates are kept and restored at the start of the next run.
			while ((curPos = whereExpression.IndexOf('{', curPos)) != -1)
			{
				// Copies the literal text between the end of the previous template (or the start)
				// and this '{'.
				builder.Append(whereExpression.Substring(nextPos, curPos - nextPos));

				// Найти следующую закрывающую скобку
				nextPos = whereExpression.IndexOf('}', curPos);
				// A '{' with no closing '}' ends the method here. whereExpression keeps its
				// unsubstituted text, and whatever was built so far is dropped.
				if (nextPos == -1)
					return;
				// nextPos now points just past '}', so the template taken below includes both
				// braces, e.g. "{Doc.Id}".
				nextPos++;

				// получить подстроку
				string template = whereExpression.Substring(curPos, nextPos - curPos);

				// вычислить значение
				object subpartVal = SessionHelper.FindTemplateValue(template, false, session);
				// An unresolved template is kept in the expression as written, braces included,
				// instead of being replaced by empty text.
				if (subpartVal == null)
					builder.Append(template);
				else
					builder.Append(subpartVal.ToString());

				curPos = nextPos;
			}

			// After the loop nextPos marks the end of the last template (0 if there was none), so
			// this appends the tail. For example, "Item.Id=={Doc.Id}" with Doc.Id = 7 becomes
			// "Item.Id==7".
			builder.Append(whereExpression.Substring(nextPos));

			whereExpression = builder.ToString();
		}

        /// <summary>
        /// Добавляет к сессии параметры запроса CompiledExpression
        /// </summary>
        /// <param name="scope"> Сессия</param>
        private ILocalScope TransformQueryParams(ILocalScope scope)
        {
            // Without parameters the caller's scope is returned unchanged. Otherwise a temporary
            // scope built over it carries the parameters that @n references in the expression
            // resolve to.
            if (QueryParameters == null || QueryParameters.Count == 0)
                return scope;
            ActionSessionTemp tempSession = new ActionSessionTemp(scope, QueryParameters);
            return tempSession;
        }

        /// <summary>
        /// Resolves the source with GetAllLines and returns the first matching line, or null. Every
        /// exception, including the one for an unsupported source type, is logged and turned into
        /// null. The list overload converts and preprocesses again. Because preprocessing restores
        /// the saved template first, substitution always starts from the original text.
        /// </summary>
        public object SelectLine(ILocalScope session)
		{
			string tableName = GetTableNameForWhereExpression();
			// Templates and the where-expression are evaluated in this temporary scope, built from
			// the caller's session and the table name, rather than in the session passed in.
			ILocalScope finalScope = new ActionSessionTemp(session, tableName);
			try
			{
				ConvertToWhereExpression();
				PreProcessWhereExpression(finalScope);

				object resultObject = GetAllLines(finalScope);
				if (resultObject == null)
					return null;
				// IQueryable sources perform the selection themselves and receive this query to
				// read its settings from.
				if (resultObject is Alnotor.Warehouse.Compact.IQueryable)
					return ((Alnotor.Warehouse.Compact.IQueryable)resultObject).SelectLine(finalScope, this);
				else
				{
					IList list = resultObject as IList;
					if (list == null)
						throw new Exception(string.Format(LR.Get("Объект From имеет тип '{0}', который не может быть источником для выполнения запроса."), resultObject.GetType().Name));

					return SelectLine(list, finalScope);
				}
			}
			catch (Exception ex)
			{
				Log.Write("SelectLine", ex);
				return null;
			}
		}

		/// <summary>
		/// Same as the three-argument overload with IQueryable sources delegated.
		/// </summary>
		public object SelectLine(IList allLines, ILocalScope session)
		{
			return SelectLine(allLines, session, true);
		}

		/// <summary>
		/// With checkIQueryable false, an IQueryable list is filtered here like any other list
		/// instead of being handed back to its own SelectLine. Unlike the session overload, this
		/// method does not catch exceptions, so a null expression result propagates to the caller.
		/// </summary>
		public object SelectLine(IList allLines, ILocalScope session, bool checkIQueryable)
		{
			if (allLines == null)
				return null;

			ConvertToWhereExpression();
			PreProcessWhereExpression(session);

			// Parameters are layered on after template substitution, so @n references survive
			// preprocessing and resolve only during evaluation.
			session = TransformQueryParams(session);

			if (checkIQueryable && allLines is Alnotor.Warehouse.Compact.IQueryable)
				return ((Alnotor.Warehouse.Compact.IQueryable)allLines).SelectLine(session, this);

			// Checked after the IQueryable hand-off, so a queryable source decides for itself what
			// an empty set means.
			if (allLines.Count == 0)
				return null;

			// FieldFetches и Aggregation пока не поддерживается
			// так как нет кэширования вычислений полей
			// хотя в большинстве случаев это справится

			if (sortBy.Count > 0) // Если сортировка есть - возможно тормозить 
			{
				// Можно конечно сортировать до первого, но
				// в методы сортировки нужно добавить параметр "Возвратить только первый"
				// Ворос в том, что сейчас сортировка производится только со всеми строками,
				// чтобы определить, которые подходят в выборку.

				IList selectLines = SelectLines(allLines, session);

				// When sorting is requested, the whole list is filtered, projected, grouped and
				// sorted by SelectLines and its first element taken. "First" therefore means first
				// in sort order, and the returned line may be a clone or copy produced by that
				// pipeline.
				if (selectLines == null || selectLines.Count == 0)
					return null;

				return selectLines[0];
			}

			// Выбранная строка
			object selectedLine = null;

			// With no expression at all, the first line of the source is the result.
			if (!string.IsNullOrEmpty(WhereExpression))
			{
				// Выполняется фильтрация записей
				// Если фильтрация не нужна, то копируются все записи из исходного в выходной массив

				string tableName = GetTableNameForWhereExpression();

				// Создать и добавить в сессию таблицу
				TableLocalScope tableScope = new TableLocalScope(tableName, session);

				// Set to false once the index pre-selection has settled the answer, so no
				// line-by-line scan is needed.
				bool iterateSelecting = true;
				IList preselectedLines = allLines;

				if (allLines is ISearchable)
				{
					// Evaluated against this placeholder, the compiled expression yields a
					// DocumentQueryMathItem whose QueryElement tree SelectFromSearchable inspects,
					// instead of a true/false for a real line.
					tableScope.SetVariableValue(tableName, new DocumentQueryMathItemWithSearchable());
					var preSelection = SelectFromSearchable((ISearchable)allLines, tableScope, true);

					// Total means the index lookup answered the query completely. SelectionFirst
					// is the result, and null there means no line matches.
					if (PrecalculatedType.Total == preSelection.Precalculated)
					{
						selectedLine = preSelection.SelectionFirst;
						iterateSelecting = false;
					}
					else if (PrecalculatedType.Partial == preSelection.Precalculated)
					{
						if (preSelection.SelectionFirst != null || preSelection.Selection != null)
						{
							// In an And group, the indexed candidate satisfies only some terms, so
							// the full expression is tested on it. If it fails, the scan falls
							// back to the smallest index selection, or to the whole list when
							// there is none.
							if (preSelection.SelectionType == QueryItemGroupType.And)
							{
								if (preSelection.SelectionFirst != null)
								{
									tableScope.SetVariableValue(tableName, preSelection.SelectionFirst);
									var res = SessionHelper.EvaluateExpression(WhereExpression, tableScope);
									if (res is bool && (bool)res)
									{
										selectedLine = preSelection.SelectionFirst;
										iterateSelecting = false;
									}
									else if (preSelection.Selection != null)
										preselectedLines = preSelection.Selection;
								}
								else if (preSelection.Selection != null)
									preselectedLines = preSelection.Selection;
							}
							else if (preSelection.SelectionType == QueryItemGroupType.Or)
							{
								// In an Or group, the precalculated first line is taken without
								// evaluating the expression.
								selectedLine = preSelection.SelectionFirst;
								iterateSelecting = false;
							}
						}
					}
				}

				if (iterateSelecting)
				{
					// Scans in order and stops at the first line whose expression yields true. A
					// null result throws, and any other non-boolean result counts as no match.
					foreach (object line in preselectedLines)
					{
						tableScope.SetVariableValue(tableName, line);

						object result = SessionHelper.EvaluateExpression(WhereExpression, tableScope);
						if (result == null)
							throw new Exception(string.Format(LR.Get("Выражение {0} возвращает null. Ожидается true или false."), WhereExpression));

						if (result is bool && (bool)result)
						{
							selectedLine = line;
							break;
						}
					}
				}
			}
			else
			{
				selectedLine = allLines[0];
			}

			if (selectedLine == null)
				return null;

			// The serializer round trip returns an independent copy of the line instead of the
			// source object.
			if (copySelection)
				return WarehouseModel.Serializer.Deserialize(WarehouseModel.Serializer.Serialize(selectedLine));

			return selectedLine;
		}

		/// <summary>
		/// Resolves the source with GetAllLines and then takes the object overload, so IQueryable
		/// sources are delegated.
		/// </summary>
		public ICollection SelectLines(ILocalScope session)
		{
			return SelectLines(GetAllLines(session), session);
		}

		public ICollection SelectLines(object sourceObject, ILocalScope session)
		{
			return SelectLines(sourceObject, session, true);
		}

		/// <summary>
		/// Returns null for a null source, and also when any exception occurs (logged), such as a
		/// source that is neither IQueryable nor IList. checkIQueryable false keeps an IQueryable
		/// list here for in-memory filtering.
		/// </summary>
		public ICollection SelectLines(object sourceObject, ILocalScope session, bool checkIQueryable)
		{
			string tableName = GetTableNameForWhereExpression();
			ILocalScope finalScope = new ActionSessionTemp(session, tableName);

			try
			{
				ConvertToWhereExpression();
				PreProcessWhereExpression(finalScope);

				finalScope = TransformQueryParams(finalScope);

				object resultObject = sourceObject;
				if (resultObject == null)
					return null;
				if (checkIQueryable && resultObject is Alnotor.Warehouse.Compact.IQueryable)
					return ((Alnotor.Warehouse.Compact.IQueryable)resultObject).SelectLines(finalScope, this);
				else
				{
					IList list = resultObject as IList;
					if (list == null)
						throw new Exception(string.Format(LR.Get("Объект From имеет тип '{0}', который не может быть источником для выполнения запроса."), resultObject.GetType().Name));

					return SelectLines(list, finalScope);
				}
			}
			catch (Exception ex)
			{
				Log.Write("SelectLines1", ex);
				return null;
			}
		}

		/// <summary>
		/// The in-memory pipeline: filter, then project Fields, then group, then sort, then copy
		/// the lines into a new collection of the source's type. Any exception is logged and gives
		/// null. Without a where-expression the lines pass through unfiltered.
		/// </summary>
		private IList SelectLines(IList allLines, ILocalScope session)
		{
			try
			{
				if (allLines == null)
					return null;

				ArrayList selectedLines = new ArrayList(allLines.Count);

				ConvertToWhereExpression();
				PreProcessWhereExpression(session);

				session = TransformQueryParams(session);

				if (!string.IsNullOrEmpty(WhereExpression))
				{
					// Выполняется фильтрация записей
					// Если фильтрация не нужна, то копируются все записи из исходного в выходной массив

					string tableName = GetTableNameForWhereExpression();

					// Создать и добавить в сессию таблицу
					TableLocalScope tableScope = new TableLocalScope(tableName, session);


					bool iterateSelecting = true;
					IList preselectedLines = allLines;
					IList preCalculatedSelection = null;
					// ISearchable sources first try index lookups. Total uses the indexed set as
					// the answer; Partial narrows or speeds up the scan below.
					if (allLines is ISearchable)
					{
						tableScope.SetVariableValue(tableName, new DocumentQueryMathItemWithSearchable());
						var preSelection = SelectFromSearchable((ISearchable)allLines, tableScope, false);

						if (PrecalculatedType.Total == preSelection.Precalculated)
						{
							// The precalculated set is the complete answer and no expression is
							// evaluated per line.
							selectedLines.AddRange(preSelection.Selection);
							iterateSelecting = false;
						}
						else if (PrecalculatedType.Partial == preSelection.Precalculated)
						{
							// With And, every match must lie in the indexed subset, so only that
							// subset is scanned, though the expression is still tested on each
							// line. With Or, lines already in the precalculated set are accepted
							// without evaluation and the others are tested.
							if (preSelection.SelectionType == QueryItemGroupType.And)
								preselectedLines = preSelection.Selection;
							else if (preSelection.SelectionType == QueryItemGroupType.Or)
								preCalculatedSelection = preSelection.Selection;
						}
					}

					if (iterateSelecting)
					{
						foreach (object line in preselectedLines)
						{
							// IList.Contains is a linear search, so this check costs up to one
							// pass over the precalculated set for each line.
							if (preCalculatedSelection != null && preCalculatedSelection.Contains(line))
								selectedLines.Add(line);
							else
							{
								tableScope.SetVariableValue(tableName, line);

								object result = SessionHelper.EvaluateExpression(WhereExpression, tableScope);
								if (result == null)
									throw new Exception(string.Format(LR.Get("Выражение {0} возвращает null. Ожидается true или false."), WhereExpression));

								if (result is bool && (bool)result)
								{
									selectedLines.Add(line);
								}
							}
						}
					}
				}
				else
				{
					// With nothing to filter, project, group, sort or copy, the source list itself
					// is returned, not a copy. For an IGuidCollection with a non-empty
					// GuidCollection, a new empty collection of the same type is returned instead,
					// carrying only the GuidCollection value.
					if (groupBy.Count == 0 && sortBy.Count == 0 && fields.Count == 0 && !copySelection)
					{
						var guidCollection = allLines as Alnotor.Collections.IGuidCollection;
						if(guidCollection != null && !string.IsNullOrEmpty(guidCollection.GuidCollection))
						{
							IList resultCol = CreateLines(allLines);
							var guidResultCollection = resultCol as Alnotor.Collections.IGuidCollection;
							if(guidResultCollection == null)
							{
								return allLines;
							}
							guidResultCollection.GuidCollection = guidCollection.GuidCollection;
							return resultCol;
						}
						return allLines;
					}
					foreach (object line in allLines)
						selectedLines.Add(line);
				}

				// The order matters. Projection replaces lines with clones holding only the
				// fetched fields, grouping then works on those clones, and sorting orders the
				// final groups.
				if (selectedLines.Count > 0)
				{
					// выбираем только группы внутренних полей и выполняем агрегирование по необходимшым полям
					// (Distinct)
					if (fields.Count > 0 && selectedLines.Count > 0)
					{
						// Accessors are built for the runtime type of the first selected line and
						// applied to every line.
						FieldFetchCollection fieldFetches = GetFieldFetches(selectedLines[0].GetType());
						selectedLines = FilterLines(selectedLines, fieldFetches);
					}

					if (groupBy.Count > 0 && selectedLines.Count > 0)
					{
						// Produces new cloned lines for Row or DocumentItem and returns other
						// types unchanged; see GroupLines.
						selectedLines = GroupLines(selectedLines, groupBy, session);
					}

					if (sortBy.Count > 0 && selectedLines.Count > 0)
					{
						// Sorts the whole range in place, starting with the first sort field. The
						// session is passed so FieldComparer reads values through templates.
						SortLines(selectedLines, sortBy, 0, 0, selectedLines.Count - 1, session);
					}
				}

				// если документов много, то это уже может быть неважно, т.к. все затормозит
				IList resultLines = CreateLines(allLines);
				foreach (object line in selectedLines)
					resultLines.Add(line);

				// Projected lines are already fresh clones, so the deep copy is only made when no
				// Fields are set.
				if (copySelection && fields.Count == 0)
					return WarehouseModel.Serializer.Deserialize(WarehouseModel.Serializer.Serialize(resultLines)) as IList;
				else
					return resultLines;
			}
			catch (Exception ex)
			{
				Log.Write("SelectLines", ex);
				return null;
			}
		}

		/// <summary>
		/// Compiles WhereExpression and evaluates it against the placeholder line to get a query
		/// tree. It then precalculates selections on that tree and copies the root's SelectionInfo
		/// into the result. Any exception is logged, and the result is returned with only its
		/// default values.
		/// </summary>
		private DocumentQuerySelectionResult SelectFromSearchable(ISearchable list, TableLocalScope tableScope, bool selectFirst)
		{
			DocumentQuerySelectionResult selectResult = new DocumentQuerySelectionResult();

			try
			{
				var compiled = CompiledExpression.Compile(WhereExpression);
				DocumentQueryMathItem colculated = compiled.Evaluate(tableScope, CompiledExpression.DefaultGlobalScope, new DocumentQueryMathWithSearchable()) as DocumentQueryMathItem;

				if (colculated != null)
				{
					SelectFromSearchable(list, colculated, selectFirst);

					if (colculated.QueryElement is ISelectionInfoHolder)
					{
						ISelectionInfoHolder holder = colculated.QueryElement as ISelectionInfoHolder;

						selectResult.Precalculated = holder.SelectionInfo.Precalculated;
						selectResult.Selection = holder.SelectionInfo.Selection;
						selectResult.SelectionFirst = holder.SelectionInfo.SelectionFirst;
						// SelectionType is only filled in when the root is a group; for a single
						// clause it keeps its default value.
						if (colculated.QueryElement is QueryItemGroup)
							selectResult.SelectionType = (colculated.QueryElement as QueryItemGroup).GroupType;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write("SelectFromSearchable", ex);
			}

			return selectResult;
		}

		/// <summary>
		/// selectFirst chooses the first-line search used by SelectLine over the full-set search
		/// used by SelectLines.
		/// </summary>
		private void SelectFromSearchable(ISearchable list, DocumentQueryMathItem compiled, bool selectFirst)
		{
			if (selectFirst)
				PrecalcSelectionFirst(list, compiled.QueryElement, true);
			else
				PrecalcSelection(list, compiled.QueryElement, true);
		}

		/// <summary>
		/// Walks the query tree recursively and stores a DocumentQuerySelectionInfo on every group
		/// and clause node. Leaves are equality clauses answered through the index; groups combine
		/// what their children found. topLevel is true only for the root, so a root clause is
		/// searched even on an unindexed field.
		/// </summary>
		private void PrecalcSelectionFirst(ISearchable list, IQueryElement queryElement, bool topLevel)
		{
			if (queryElement is QueryItemGroupWithInfo)
			{
				DocumentQuerySelectionInfo selectInfo = new DocumentQuerySelectionInfo();

				QueryItemGroupWithInfo group = queryElement as QueryItemGroupWithInfo;

				// Or children are reordered with a comparer built over the list before they are
				// visited. The loop below stops at the first Total child, so which child answers
				// depends on this order.
				if (group.GroupType == QueryItemGroupType.Or)
					group.Elements.Sort(new QueryItemComparisionByIndexed(list));

				bool totallySelected = false;
				object singleSelected = null;
				IList partiallySelection = null;
				PrecalculatedType precalcResult = PrecalculatedType.None;

				foreach (var element in group.Elements)
				{
					PrecalcSelectionFirst(list, element, false);

					if (element is ISelectionInfoHolder)
					{
						DocumentQuerySelectionInfo info = (element as ISelectionInfoHolder).SelectionInfo;
						if (group.GroupType == QueryItemGroupType.Or)
						{
							if (info.Precalculated == PrecalculatedType.Total)
							{
								// In an Or group, one child that is Total settles the group, which
								// becomes Total with that child's first line.
								singleSelected = info.SelectionFirst;
								totallySelected = true;
								break;
							}
						}
						else if (group.GroupType == QueryItemGroupType.And)
						{
							// Total children of an And group must agree on the same first line
							// (reference comparison); a different one stops the loop.
							// totallySelected is never set to true in this branch, so an And group
							// is at most Partial and its candidate is re-checked by the caller.
							if (info.Precalculated == PrecalculatedType.Total)
							{
								if (singleSelected == null)
									singleSelected = info.SelectionFirst;
								else if(singleSelected != info.SelectionFirst)
								{
									totallySelected = false;
									break;
								}
							}
							if(info.Selection != null)
							{
								// The smallest child selection is kept, because every line
								// matching the And must lie in each child's set.
								if(partiallySelection == null || partiallySelection.Count > info.Selection.Count)
									partiallySelection = info.Selection;
							}
						}
					}
				}

				// Total when settled, Partial when a candidate line exists, otherwise None.
				if (totallySelected && singleSelected != null)
					precalcResult = PrecalculatedType.Total;
				else if (singleSelected != null)
					precalcResult = PrecalculatedType.Partial;

				selectInfo.Precalculated = precalcResult;
				selectInfo.SelectionFirst = singleSelected;
				selectInfo.Selection = partiallySelection;

				group.SelectionInfo = selectInfo;
			}
			else if (queryElement is QueryItemWithInfo)
			{
				DocumentQuerySelectionInfo selectInfo = new DocumentQuerySelectionInfo();

				QueryItemWithInfo clause = queryElement as QueryItemWithInfo;

				if (ComparisonType.Equals == clause.Comparison)
				{
					// Only equality comparisons use the index. A nested clause on an unindexed
					// field gets an empty info with no precalculation.
					if (topLevel || list.IsIndexedField(clause.LeftValue))
					{
						selectInfo.SelectionFirst = list.SearchFirstByField(clause.LeftValue, clause.RightValue);

						// At the root a clause is Total even when nothing was found, so a null
						// SelectionFirst means "no match" and the scan is skipped. A nested clause
						// is Total only when a line was found.
						if (topLevel || selectInfo.SelectionFirst != null)
							selectInfo.Precalculated = PrecalculatedType.Total;

						// Nested clauses also fetch the full match set, which the parent And group
						// needs to pick its smallest candidate set.
						if (!topLevel)
							selectInfo.Selection = list.SearchByField(clause.LeftValue, clause.RightValue);
					}
				}

				clause.SelectionInfo = selectInfo;
			}
		}

		/// <summary>
		/// Post-order walk: children are precalculated first, then an And or Or group composes
		/// their full match sets into its own selection.
		/// </summary>
		private void PrecalcSelection(ISearchable list, IQueryElement queryElement, bool topLevel)
		{
			if (queryElement is QueryItemGroupWithInfo)
			{
				DocumentQuerySelectionInfo selectInfo = new DocumentQuerySelectionInfo();

				QueryItemGroupWithInfo group = queryElement as QueryItemGroupWithInfo;
				foreach (var element in group.Elements)
					PrecalcSelection(list, element, false);

				if (group.GroupType == QueryItemGroupType.And || group.GroupType == QueryItemGroupType.Or)
				{
					bool totallySelected = true;
					IList composedSelection = null;
					PrecalculatedType composedResult = PrecalculatedType.None;
					// Children are reordered before composing. The loop stops at the first child
					// that is not Total, marking the group incomplete while keeping the set
					// composed so far.
					group.Elements.Sort(new QueryItemComparisionByCalculated());
					foreach (var element in group.Elements)
					{
						ISelectionInfoHolder holder = element as ISelectionInfoHolder;
						if (holder != null && holder.SelectionInfo.Precalculated == PrecalculatedType.Total)
						{
							// The first Total child's selection seeds the composition.
							if (composedSelection == null)
								composedSelection = (element as ISelectionInfoHolder).SelectionInfo.Selection;
							else if (group.GroupType == QueryItemGroupType.And)
							{
								// And keeps the lines present in both sets, in the order of the
								// composed set. For example, {A,B,C} and {B,C,D} give {B,C}.
								ArrayList composedAndSelection = new ArrayList(composedSelection.Count);
								foreach(var selLine in composedSelection)
									if(holder.SelectionInfo.Selection.Contains(selLine))
										composedAndSelection.Add(selLine);

								composedSelection = composedAndSelection;
							}
							else if (group.GroupType == QueryItemGroupType.Or)
							{
								// Or appends the other set's lines that are not already present.
								// For example, {A,B} and {B,C} give {A,B,C}.
								IList selectionOr = holder.SelectionInfo.Selection;
								ArrayList composedOrSelection = new ArrayList(composedSelection.Count + selectionOr.Count);
								composedOrSelection.AddRange(composedSelection);
								foreach(var selLine in selectionOr)
									if(!composedOrSelection.Contains(selLine))
										composedOrSelection.Add(selLine);

								composedSelection = composedOrSelection;
							}
						}
						else
						{
							// A child without a precalculated set leaves the composed set
							// incomplete. For And it is still a superset of the matches; for Or it
							// covers only some of them. That is why SelectLines treats Partial
							// differently for the two group types.
							totallySelected = false; break;
						}
					}

					// After an early stop, a non-null composed set still makes the group Partial.
					if (totallySelected && composedSelection != null)
						composedResult = PrecalculatedType.Total;
					else if (composedSelection != null)
						composedResult = PrecalculatedType.Partial;

					selectInfo.Precalculated = composedResult;
					selectInfo.Selection = composedSelection;
				}

				group.SelectionInfo = selectInfo;
			}
			else if (queryElement is QueryItemWithInfo)
			{
				DocumentQuerySelectionInfo selectInfo = new DocumentQuerySelectionInfo();

				QueryItemWithInfo clause = queryElement as QueryItemWithInfo;

				if (ComparisonType.Equals == clause.Comparison)
				{
					// A clause is Total whenever SearchByField returns a list, even an empty one.
					if (topLevel || list.IsIndexedField(clause.LeftValue))
					{
						selectInfo.Selection = list.SearchByField(clause.LeftValue, clause.RightValue);
						if (selectInfo.Selection != null)
							selectInfo.Precalculated = PrecalculatedType.Total;
					}
				}

				clause.SelectionInfo = selectInfo;
			}
		}

		/// <summary>
		/// Resolves the source with GetAllLines, then deletes the matching lines from it.
		/// </summary>
		public int Delete(ILocalScope session)
		{
			return DeleteLines(GetAllLines(session), session, true);
		}

		public int DeleteLines(object sourceObject, ILocalScope session)
		{
			return DeleteLines(sourceObject, session, true);
		}

		/// <summary>
		/// Returns the number of lines removed, or 0 for a null source or when any exception occurs
		/// (logged). In-memory sources are filtered with the private SelectLines and the selected
		/// lines removed from the source list one by one; IQueryable sources do their own deletion.
		/// </summary>
		public int DeleteLines(object sourceObject, ILocalScope session, bool checkIQueryable)
		{
			string tableName = GetTableNameForWhereExpression();
			ILocalScope finalScope = new ActionSessionTemp(session, tableName);

			try
			{
				ConvertToWhereExpression();
				PreProcessWhereExpression(finalScope);

				finalScope = TransformQueryParams(finalScope);

				object resultObject = sourceObject;
				if (resultObject == null)
					return 0;
				if (checkIQueryable && resultObject is Alnotor.Warehouse.Compact.IQueryable)
					return ((Alnotor.Warehouse.Compact.IQueryable)resultObject).DeleteLines(finalScope, this);
				else
				{
					IList list = resultObject as IList;
					if (list == null)
						throw new Exception(string.Format(LR.Get("Объект From имеет тип '{0}', который не может быть источником для выполнения запроса."), resultObject.GetType().Name));

					IList selectedLines = SelectLines(list, finalScope);
					if (selectedLines != null && selectedLines.Count > 0)
					{
						// The selection is copied first because, with no expression and no
						// projection, SelectLines returns the source list itself, which cannot be
						// changed while it is being enumerated.
						ArrayList toRemove = new ArrayList(selectedLines);
						foreach (object item in toRemove)
							list.Remove(item);

						// The count is the number of selected lines, taken from the copy.
						return toRemove.Count;
					}
					else
						return 0;
				}
			}
			catch (Exception ex)
			{
				Log.Write("DeleteLines", ex);
				return 0;
			}
		}

		private void SetSelectLineSessionForLine(ILocalScope tableScope, string tableName, object line)
		{
			tableScope.SetVariableValue(tableName, line);
			if ((!useTableAliasForItem) && (!string.IsNullOrEmpty(TableAlias)))
			{
				tableScope.SetVariableValue(TableAlias, line);
			}
		}

		/// <summary>
		/// Создает новый элемент, который не позволяет вносить изменения в основной элемент и
		/// не подписывается ни на какие события.
		/// </summary>
		private static IExpandable CloneItem(IExpandable sourceItem, FieldFetchCollection fieldFetches)
		{
			// The new item is created through the parameterless constructor of the source's
			// runtime type, so only the fetched fields are copied and all others keep their
			// constructor values.
			IExpandable newItem = Activator.CreateInstance(sourceItem.GetType()) as IExpandable;

			foreach (FieldFetch fieldFetch in fieldFetches)
			{
				fieldFetch.Accessor.SetField(newItem, fieldFetch.Accessor.GetField(sourceItem));
			}

			return newItem;
		}

		/// <summary>
		/// Возвращает исходный массив строк (или коллекцию в общем случае)
		/// </summary>
		public object GetAllLines(ILocalScope session)
		{
			// A non-empty From is resolved as a template. A DocumentTable that is an ITable yields
			// its Rows when the session document's type describes a table of that name, and the
			// table itself otherwise. A DocumentTable that is not an ITable always yields its
			// Rows. Anything else is returned only if it is an ICollection, and otherwise as null.
			if ((from != null) && (from.Length > 0))
			{
				object lines = SessionHelper.FindTemplateValue(from, true, session);
				if (lines is ITable)
				{
					if (lines is DocumentTable)
					{
						Document doc = session.GetVariableValue(SessionKeys.Document) as Document;
						DocumentType docType = doc?.DocumentType;
						if (docType != null)
						{
							DocumentTableInfo tableInfo = docType.Tables.FindByName((lines as DocumentTable).Name);
							if (tableInfo != null)
							{
								return (lines as DocumentTable).Rows;
							}
						}
					}

					return lines;
				}
				else if (lines is DocumentTable)
				{
					return (lines as DocumentTable).Rows;
				}
				return lines as ICollection;
			}

			// Without From, documentLines chooses the session document's declared items, current
			// items, or both combined. Any other value reads the collection stored under the
			// session buffer key.
			Document document = session.GetVariableValue(SessionKeys.Document) as Document;
			if (documentLines == DocumentLines.Declared)
				return document.DeclaredItems;
			else if (documentLines == DocumentLines.Current)
				return document.CurrentItems;
			else if (documentLines == DocumentLines.CurrentAndDeclared)
			{
				// Declared items come first, then each current item is appended, in a new
				// collection returned to the caller.
				DocumentItemCollection resultLines = new DocumentItemCollection(document.DeclaredItems);

				foreach (DocumentItem currItem in document.CurrentItems)
					resultLines.Add(currItem);

				return resultLines;
			}

			return session.GetVariableValue(SessionKeys.Buffer) as DocumentItemCollection;
		}

		/// <summary>
		/// Returns an empty list of the example's runtime type, created through its parameterless
		/// constructor. If the example is not an IList, or creation throws (for instance for lack
		/// of such a constructor), an ArrayList is returned instead.
		/// </summary>
		public IList CreateLines(ICollection example)
		{
			try
			{
				if (example is IList)
					return Activator.CreateInstance(example.GetType()) as IList;
				else
					return new ArrayList();
			}
			catch
			{
				return new ArrayList();
			}
		}

		/// <summary>
		/// Возвращает информацию об описанных полях-колонках в документе
		/// </summary>
		public FieldInfoCollection GetDeclaredFields(ActionSession session, object lines)
		{
			// Returns field descriptions for a source. A DocumentItemCollection uses the session
			// document type's columns, an ITable its own info, and a RowCollection the description
			// of its parent table found by name. Null is returned when none applies.
			if (lines is DocumentItemCollection)
			{
				// Если это стандартная коллекция документов, то берем информацию о полях
				// из внешнего св-ва документа
				return session.DocumentType.Columns;
			}
			else if (lines is ITable)
			{
				// Или же, если это коллекция DocumentTable, то из спецификации самой таблицы
				ITable table = lines as ITable;

				if (table.Info != null) return table.Info.Fields;
			}
			else if (lines is RowCollection)
			{
				DocumentTable table = (lines as RowCollection).ParentTable;
				if (table == null) return null;

				DocumentTableInfo tableDescr = session.DocumentType.Tables.FindByName(table.Name);
				if (tableDescr != null) return tableDescr.Fields;
			}

			return null;
		}

		/// <summary>
		/// Turns each Fields entry into a FieldFetch. For example, "sum(Qty)" gives FieldName "Qty"
		/// with Sum totals: the prefix check is case-insensitive, and Substring(4, 8 - 5) extracts
		/// "Qty".
		/// </summary>
		private FieldFetchCollection GetFieldFetches(System.Type dataType)
		{
			FieldFetchCollection result = new FieldFetchCollection();

			foreach (string item in fields)
			{
				FieldFetch fieldInfo = new FieldFetch();

				string fieldName = item.Trim();

				if (fieldName.StartsWith("sum(", StringComparison.OrdinalIgnoreCase) && fieldName.EndsWith(")", StringComparison.OrdinalIgnoreCase))
				{
					fieldName = fieldName.Substring(4, fieldName.Length - 5);
					fieldInfo.FieldTotals = FieldTotals.Sum;
				}

				fieldInfo.FieldName = fieldName;

				// An entry such as "Total={...}" gets a SessionAccesor from GetAccessor; plain
				// names get property or expandable-field accessors.
				fieldInfo.Accessor = GetAccessor(dataType, fieldName);

				result.Add(fieldInfo);
			}

			return result;
		}

		/// <summary>
		/// Сортируем строки по заданному набору полям. Сортировка рекурсивная - т.е. по первому полю, потом по второму, есть оно одинаковое в предыдущей сортировке
		/// и т.д.
		/// </summary>
		/// <param name="lines">Набор строк</param>
		/// <param name="sortBy">Набор полей для сортировки</param>
		/// <param name="fieldIndex">Текущее индекс в массиве полей, для сортировки</param>
		/// <param name="from">Индекс в массиве строк, с которого сортируем</param>
		/// <param name="to">Индекс в массиве строк, по который сортируем</param>
		private void SortLines(ArrayList lines, StringCollection sortBy, int fieldIndex, int from, int to, ILocalScope session = null)
		{
			if (lines == null || lines.Count == 0)
				return;

			// Recursion stops when the range holds one line or all sort fields have been used.
			if (from == to || fieldIndex >= sortBy.Count)
				return;


			// Получить объект для сравнения
			string fieldName = sortBy[fieldIndex];
			// Built for the first line's type. For example, with fields Group and Name, the range
			// is sorted by Group, and each run of equal Group values (say indices 0–2 for "A", 3–4
			// for "B") is then sorted by Name through the recursive calls. ArrayList.Sort is not
			// stable, so ties on every field can change order.
			IComparer comparer = GetComparer(lines[0].GetType(), fieldName, session);

			// Отсортировать данный набор строк по текущему полю
			lines.Sort(from, to - from + 1, comparer);

			// Если есть какой-то интервал, то нужno сортировать дальше
			if (to - from > 0)
			{
				// Держим сколько уже пройденно
				int passed = from;

				// Для каждой пары в интервале
				for (int curr = from; curr < to; curr++)
				{
					// Если пара не равна, то
					if (comparer.Compare(lines[curr], lines[curr + 1]) != 0)
					{
						// отсортировать эти строки дальше, по следующему полю
						SortLines(lines, sortBy, fieldIndex + 1, passed, curr, session);

						// Обходим дальше и обновляем текущую успешную пару
						passed = curr + 1;
					}
				}

				// Отсортировать оставшиеся 
				SortLines(lines, sortBy, fieldIndex + 1, passed, to, session);
			}
		}

		/// <summary>
		/// Сортирует строки. Если не получилось, то оставляет строки не отсортированными
		/// (вариант сортировки, который не строит сложные деревья)
		/// </summary>
		public void SortLines(ArrayList lines)
		{
			// Sorts the list in place by SortBy without a session, so FieldComparer reads fields
			// directly instead of through templates.
			if (sortBy.Count == 0 || lines == null || lines.Count == 0)
				return;

			SortLines(lines, sortBy, 0, 0, lines.Count - 1);
		}

		/// <summary>
		/// Быстрая сортировка. Запускается начиная с первого и последнего элемента
		/// </summary>
		private void Quicksort(IList elements, IComparer comparer, int first, int last)
		{
			if (first < last)
			{
				int lower = first;
				int upper = last;
				object midArray = elements[(lower + upper) / 2];

				do
				{
					while (comparer.Compare(elements[lower], midArray) < 0) lower++;

					while (comparer.Compare(elements[upper], midArray) > 0) upper--;

					if (lower <= upper)
					{
						object tempArray = elements[lower];
						elements[lower] = elements[upper];
						elements[upper] = tempArray;

						lower++;
						upper--;
					}
				} while (lower <= upper);

				// Recursively sort the sub-sorts.
				Quicksort(elements, comparer, first, upper);
				Quicksort(elements, comparer, lower, last);
			}
		}

		/// <summary>
		/// Сортирует строки. Если не получилось, то оставляет строки не отсортированными
		/// </summary>
		public IList SortLines(IList lines)
		{
			// Returns a new list of the source's type ordered by SortBy. LINQ OrderBy is stable,
			// so lines equal on every sort field keep their source order. Fewer than two lines are
			// returned as is, and any failure is logged and the original list returned.
			if (sortBy.Count == 0 || lines == null || lines.Count < 2)
				return lines;

			try
			{
				var orderByResult = lines.Cast<object>().OrderBy(t => t, new FielldsComparer(lines, sortBy));
				// Needs a parameterless constructor on the list type; if creation fails, the catch
				// returns the unsorted input.
				var result = (IList)Activator.CreateInstance(lines.GetType());
				foreach (var item in orderByResult)
				{
					result.Add(item);
				}
				return result;
			}
			catch (Exception ex)
			{
				Log.Write("SortLines", ex);
			}

			return lines;
		}

        /// <summary>
		/// Компаратор для многоуровневой сортировки. Использует LINQ
		/// </summary>
		class FielldsComparer : IComparer<object>
		{
			/// <summary>
			/// One comparer per sort field, in sort-field order, all built for the runtime type of
			/// the first line.
			/// </summary>
			List<IComparer> comparers = new List<IComparer>();

			public FielldsComparer(IList lines, StringCollection fieldNames)
			{
				Type itemType = lines[0].GetType();

				foreach (string fieldName in fieldNames)
				{
					IComparer comprarer = GetComparer(itemType, fieldName);
					comparers.Add(comprarer);
				}
			}

			#region IComparer<object> Members

			/// <summary>
			/// The first comparer that sees a difference decides. For example, with "Group" and
			/// "Name desc", lines in the same group are ordered by Name descending.
			/// </summary>
			public int Compare(object x, object y)
			{
				foreach (IComparer comparer in comparers)
				{
					int res = comparer.Compare(x, y);
					if (res != 0)
						return res;
				}
				return 0;
			}

			#endregion
		}
		#region Details

		/// <summary>
		/// Класс который создает из строк новые строки и переносит значения полей, т.е. и группирует
		/// </summary>
		private ArrayList GroupLines(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			if (lines.Count == 0) return lines;

			if (lines[0].GetType() == typeof(Row))
				return GroupRows(lines, groupBy, session);

			if (lines[0].GetType() == typeof(DocumentItem))
				return GroupDocLines(lines, groupBy, session);

			return lines;
		}

		/// <summary>
		/// Empties the input list: each pass takes the first remaining line, clones it as the group
		/// head, and finds the remaining lines with equal group values through a nested
		/// DocumentQuery. Matching lines are removed and their quantities and numeric fields added
		/// into the head. Groups appear in order of their first line.
		/// </summary>
		public static ArrayList GroupDocLines_old(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			ArrayList retLines = new ArrayList();
			// Будем держать линии с привязками, такие ,которые участвовали в какой-то группе, чтобы не учитывваться их повторно.
			ArrayList processedBindedDocLines = new ArrayList();

			while (lines.Count > 0)
			{
				DocumentItem parentLine = lines[0] as DocumentItem;
				if (parentLine == null)
					throw new Exception(LR.Get("Не все объекты в коллекции имеют тип DocumentItem."));
				lines.Remove(parentLine);
				DocumentItem clonedParent = parentLine.Clone();
				retLines.Add(clonedParent);
				processedBindedDocLines.Clear();

				// A head bound to another line takes that line's declared quantity, converted into
				// the head's packing when the packings differ. The bound line is recorded so that
				// children bound to it do not add its quantity again.
				if (clonedParent.BindedLine != null)
				{
					if (clonedParent.PackingId != clonedParent.BindedLine.PackingId && clonedParent.Packing != null)
						clonedParent.DeclaredQuantity = clonedParent.Packing.ConvertFrom(clonedParent.BindedLine.DeclaredQuantity, clonedParent.BindedLine.Packing);
					else
						clonedParent.DeclaredQuantity = clonedParent.BindedLine.DeclaredQuantity;

					processedBindedDocLines.Add(clonedParent.BindedLine);
				}

				DocumentQuery query = new DocumentQuery();
				string whereExpression = "";
				int i = 0;
				foreach (string groupField in groupBy)
				{
					// Group values are passed through session variables rather than as literal
					// text, so values of any type can be compared. For example, ProductId and
					// PackingId give "Item.ProductId == tmpValForGroup0 && Item.PackingId ==
					// tmpValForGroup1". The finally block resets the variables to null in the
					// shared session.
					string tmpVarForVal = "tmpValForGroup" + i;
					i++;
					session.SetVariableValue(tmpVarForVal, parentLine.GetField(groupField));
					if (!string.IsNullOrEmpty(whereExpression))
						whereExpression += " && ";
					whereExpression += string.Format("Item.{0} == {1}", groupField, tmpVarForVal);
				}

				query.WhereExpression = whereExpression;

				ICollection matchs = null;
				try
				{
					matchs = query.SelectLines(lines, session);
				}
				finally
				{
					i = 0;
					foreach (string groupField in groupBy)
					{
						string tmpVarForVal = "tmpValForGroup" + i;
						i++;
						session.SetVariableValue(tmpVarForVal, null);
					}
				}

				foreach (DocumentItem childLine in matchs)
				{
					// Такой ли нужен порядок действий? Было метод сначала изменял группируемые данные и затем пытался найти группируемые строки, в этом случае вариант был неадекватным, так как для поиска
					// используемых строк, надо использовать, данные, которые группировали для первой строки. Исправил на вариант, когда сначала удаляются использованные значения  из параметра lines,
					// а потом в этом новом массиве ищутся подходящие строки и обыбатываются
					lines.Remove(childLine);

					// CurrentQuantity is summed unless it is itself a group field. A child with
					// the same product in a different packing is converted into the head's packing
					// first.
					if (!groupBy.Contains("CurrentQuantity"))
					{
						if (clonedParent.ProductId == childLine.ProductId && childLine.PackingId != clonedParent.PackingId && childLine.Packing != null)
							clonedParent.CurrentQuantity = clonedParent.CurrentQuantity + childLine.Packing.ConvertTo(childLine.CurrentQuantity, clonedParent.Packing);
						else
							clonedParent.CurrentQuantity = clonedParent.CurrentQuantity + childLine.CurrentQuantity;
					}

					if (!groupBy.Contains("DeclaredQuantity"))
					{
						// Unbound children add their own declared quantity. Bound children add it
						// only once per bound line, so two lines bound to the same line count that
						// quantity once.
						if (childLine.BindedLine == null)
						{
							if (clonedParent.ProductId == childLine.ProductId && childLine.PackingId != clonedParent.PackingId && childLine.Packing != null)
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.Packing.ConvertTo(childLine.DeclaredQuantity, clonedParent.Packing);
							else
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.DeclaredQuantity;
						}
						else if (!processedBindedDocLines.Contains(childLine.BindedLine))
						{
							if (clonedParent.ProductId == childLine.ProductId && childLine.PackingId != clonedParent.PackingId && childLine.Packing != null)
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.Packing.ConvertTo(childLine.DeclaredQuantity, clonedParent.Packing);
							else
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.DeclaredQuantity;

							processedBindedDocLines.Add(childLine.BindedLine);
						}
					}

					// Every other non-group field is merged by CombineFieldValues, which sums
					// writable numeric fields and leaves the rest untouched.
					foreach (FieldValue fv in childLine.Fields)
					{
						if (!groupBy.Contains(fv.FieldName))
						{
							CombineFieldValues(clonedParent, childLine, fv.FieldName);
						}
					}
				}
			}

			return retLines;
		}

		/// <summary>
		/// Fast path for a single group field: lines are bucketed by field value once, so each
		/// group is a dictionary lookup instead of a nested query. Two or more fields use
		/// GroupDocLines_old. The input list is emptied, and the quantity rules are the same as in
		/// the old path.
		/// </summary>
		public static ArrayList GroupDocLines(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			var retLines = new ArrayList();
			if (lines == null || lines.Count == 0) return retLines;
			if (groupBy.Count != 1)
				return GroupDocLines_old(lines, groupBy, session);

			// Будем держать линии с привязками, такие ,которые участвовали в какой-то группе, чтобы не учитывваться их повторно.
			var processedBindedDocLines = new ArrayList();

			//сначала надо все разделить на группы для оптимизации времени
			string fieldName = groupBy[0];
			// Buckets use the field values' own equality and hash codes. Null values share the
			// NullGroupKey sentinel, because a Dictionary does not accept null keys.
			var hashSortByField = GroupAtField(lines, fieldName);
			while (lines.Count > 0)
			{
				DocumentItem parentLine = lines[0] as DocumentItem;
				if (parentLine == null)
					throw new Exception(LR.Get("Не все объекты в коллекции имеют тип DocumentItem."));
				lines.Remove(parentLine);
				DocumentItem clonedParent = parentLine.Clone();
				retLines.Add(clonedParent);
				processedBindedDocLines.Clear();

				if (clonedParent.BindedLine != null)
				{
					if (clonedParent.PackingId != clonedParent.BindedLine.PackingId && clonedParent.Packing != null)
						clonedParent.DeclaredQuantity = clonedParent.Packing.ConvertFrom(clonedParent.BindedLine.DeclaredQuantity, clonedParent.BindedLine.Packing);
					else
						clonedParent.DeclaredQuantity = clonedParent.BindedLine.DeclaredQuantity;

					processedBindedDocLines.Add(clonedParent.BindedLine);
				}

				ICollection matchs = null;
				try
				{
					// The head is removed from its own bucket so it is not added to itself. Each
					// bucket is used once, by its first line still in lines, because all its other
					// members are removed from lines below.
					var val = parentLine.GetField(fieldName) ?? NullGroupKey;
					hashSortByField[val].Remove(parentLine);
					matchs = hashSortByField[val];
				}
				catch (Exception)
				{
				}
				foreach (DocumentItem childLine in matchs)
				{
					// Такой ли нужен порядок действий? Было метод сначала изменял группируемые данные и затем пытался найти группируемые строки, в этом случае вариант был неадекватным, так как для поиска
					// используемых строк, надо использовать, данные, которые группировали для первой строки. Исправил на вариант, когда сначала удаляются использованные значения  из параметра lines,
					// а потом в этом новом массиве ищутся подходящие строки и обыбатываются
					lines.Remove(childLine);

					if (!groupBy.Contains("CurrentQuantity"))
					{
						if (clonedParent.ProductId == childLine.ProductId && childLine.PackingId != clonedParent.PackingId && childLine.Packing != null)
							clonedParent.CurrentQuantity = clonedParent.CurrentQuantity + childLine.Packing.ConvertTo(childLine.CurrentQuantity, clonedParent.Packing);
						else
							clonedParent.CurrentQuantity = clonedParent.CurrentQuantity + childLine.CurrentQuantity;
					}

					if (!groupBy.Contains("DeclaredQuantity"))
					{
						if (childLine.BindedLine == null)
						{
							if (clonedParent.ProductId == childLine.ProductId && childLine.PackingId != clonedParent.PackingId && childLine.Packing != null)
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.Packing.ConvertTo(childLine.DeclaredQuantity, clonedParent.Packing);
							else
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.DeclaredQuantity;
						}
						else if (!processedBindedDocLines.Contains(childLine.BindedLine))
						{
							if (clonedParent.ProductId == childLine.ProductId && childLine.PackingId != clonedParent.PackingId && childLine.Packing != null)
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.Packing.ConvertTo(childLine.DeclaredQuantity, clonedParent.Packing);
							else
								clonedParent.DeclaredQuantity = clonedParent.DeclaredQuantity + childLine.DeclaredQuantity;

							processedBindedDocLines.Add(childLine.BindedLine);
						}
					}

					foreach (FieldValue fv in childLine.Fields)
					{
						if (!groupBy.Contains(fv.FieldName))
						{
							CombineFieldValues(clonedParent, childLine, fv.FieldName);
						}
					}
				}
			}

			return retLines;
		}

		/// <summary>
		/// Stands in for a null field value as a dictionary key, so all lines with a null group
		/// value form one group.
		/// </summary>
		private static readonly object NullGroupKey = new object();

		/// <summary>
		/// Buckets lines by the value of one field, keeping each bucket in the order lines appear.
		/// </summary>
		private static Dictionary<object, List<DocumentItem>> GroupAtField(ArrayList lines, string fieldName)
		{
			Dictionary<object, List<DocumentItem>> hashTable = new Dictionary<object, List<DocumentItem>>();
			foreach (var line in lines)
			{
				DocumentItem docLine = line as DocumentItem;
				var val = docLine.GetField(fieldName) ?? NullGroupKey;
				if (hashTable.ContainsKey(val))
					hashTable[val].Add(docLine);
				else
					hashTable.Add(val, new List<DocumentItem> { docLine });
			}
			return hashTable;
		}

		/// <summary>
		/// A single group field is handled in one pass that leaves the input list unchanged. The
		/// first row of each value is cloned as the group, later rows with that value are merged
		/// into it, and groups appear in order of first occurrence. Two or more fields go through
		/// the multigroup path, which empties the input list.
		/// </summary>
		public static ArrayList GroupRows(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			if (lines == null || lines.Count == 0) return lines;

			if (groupBy.Count != 1)
				return GroupRows_Multigroup(lines, groupBy, session);

			string fieldName = groupBy[0];

			Dictionary<object, Row> valToParent = new Dictionary<object, Row>();
			ArrayList retLines = new ArrayList();
			foreach (Row parentLine in lines)
			{
				if (parentLine == null)
					throw new Exception(LR.Get("Не все объекты в коллекции имеют тип Row."));

				object val = parentLine.GetField(fieldName) ?? NullGroupKey;

				if (!valToParent.ContainsKey(val))
				{
					Row clonedParent = parentLine.Clone();
					// The clone is attached to the same parent table as the source row.
					clonedParent.InternalSetDocumentTable(parentLine.ParentTable);
					retLines.Add(clonedParent);
					valToParent.Add(val, clonedParent);
				}
				else // Если уже есть такая группа
				{
					Row addTo = valToParent[val];
					foreach (FieldValue fv in parentLine.Fields)
					{
						// The group field itself is not merged, so it keeps the value that defines
						// the group.
						if (fieldName == fv.FieldName) continue;

						CombineFieldValues(addTo, parentLine, fv.FieldName);
					}
				}
			}

			return retLines;
		}

		/// <summary>
		/// Empties the input list, like the document grouping. Each head's group values become
		/// query parameters, and a nested query finds the remaining rows to merge and remove.
		/// </summary>
		private static ArrayList GroupRows_Multigroup(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			ArrayList retLines = new ArrayList();
			while (lines.Count > 0)
			{
				Row parentLine = lines[0] as Row;
				if (parentLine == null)
					throw new Exception(LR.Get("Не все объекты в коллекции имеют тип Row."));
				lines.Remove(parentLine);

				Row clonedParent = parentLine.Clone();
				clonedParent.InternalSetDocumentTable(parentLine.ParentTable);
				retLines.Add(clonedParent);

				DocumentQuery query = new DocumentQuery();
				int counter = 0;
				string whereExpression = "";
				foreach (string groupField in groupBy)
				{
					object val = parentLine.GetField(groupField);
					query.QueryParameters.Add(new DocumentQueryInternalParameter(counter, val));
					// For example, group fields A and B build "Item.A==@0 &&Item.B==@1 &&"; the
					// trailing " &&" is then cut off, and @0 and @1 resolve to the head's values.
					whereExpression += "Item." + groupField + "==@" + counter + " &&";
					counter++;
				}

				// Удаляем последние 3 символа ' &&'
				whereExpression = whereExpression.Substring(0, whereExpression.Length - 3);

				query.WhereExpression = whereExpression;

				ICollection matchs = query.SelectLines(lines, session);
				foreach (Row childLine in matchs)
				{
					lines.Remove(childLine);

					foreach (FieldValue fv in childLine.Fields)
					{
						if (groupBy.Contains(fv.FieldName)) continue;

						CombineFieldValues(clonedParent, childLine, fv.FieldName);
					}
				}
			}

			return retLines;
		}

		/// <summary>
		/// Adds added's value of one field into main. With a field description, only writable
		/// Int32, Double or Decimal fields are summed, with nulls counted as 0. Without one, the
		/// values are summed if either is int, decimal or double.
		/// </summary>
		private static void CombineFieldValues(Expandable main, Expandable added, string fieldName)
		{
			FieldInfo fi = added.GetAssociatedFieldInfo(fieldName);
			if (fi != null)
			{
				if (fi.ReadOnly || (
					fi.FieldTypeCode != TypeCode.Int32 &&
					fi.FieldTypeCode != TypeCode.Double &&
					fi.FieldTypeCode != TypeCode.Decimal))
					return;

				object mainVal = main.GetField(fieldName);
				if (mainVal == null)
					mainVal = 0;
				object addedVal = added.GetField(fieldName);
				if (addedVal == null)
					addedVal = 0;

				Type fieldType = fi.FieldNativeType;
				if (fieldType == null) return;

				if (fieldType == typeof(int))
					main.SetField(fieldName, (int)Convertion.Convert(mainVal, fieldType) + (int)Convertion.Convert(addedVal, fieldType));
				else if (fieldType == typeof(double))
					main.SetField(fieldName, (double)Convertion.Convert(mainVal, fieldType) + (double)Convertion.Convert(addedVal, fieldType));
				else if (fieldType == typeof(decimal))
					main.SetField(fieldName, (decimal)Convertion.Convert(mainVal, fieldType) + (decimal)Convertion.Convert(addedVal, fieldType));
				else if (fieldType == typeof(bool))
					main.SetField(fieldName, Convertion.ToBoolean(mainVal) && Convertion.ToBoolean(addedVal));
			}
			else
			{
				// Если нет описания, то прибавляем только числовые значения
				object addedVal = added.GetField(fieldName);
				if (addedVal == null) return;

				Type addedType = addedVal.GetType();
				Type mainType = null;
				object mainVal = main.GetField(fieldName);
				if (mainVal == null)
				{
					mainVal = 0;
					mainType = addedType;
				}
				else
					mainType = mainVal.GetType();

				Type operType = null;
				// The arithmetic type comes from main's value unless that is not numeric. For
				// example, main null and added 2.5 (double) gives 0 + 2.5 as double; main 3 (int)
				// and added 2.5 adds them as int after converting 2.5.
				if (mainType != typeof(int) && mainType != typeof(decimal) && mainType != typeof(double))
				{
					if (addedType != typeof(int) && addedType != typeof(decimal) && addedType != typeof(double))
						return;

					operType = addedType;
				}
				else
					operType = mainType;

				if (operType == typeof(int))
					main.SetField(fieldName, (int)Convertion.Convert(mainVal, operType) + (int)Convertion.Convert(addedVal, operType));
				else if (operType == typeof(double))
					main.SetField(fieldName, (double)Convertion.Convert(mainVal, operType) + (double)Convertion.Convert(addedVal, operType));
				else if (operType == typeof(decimal))
					main.SetField(fieldName, (decimal)Convertion.Convert(mainVal, operType) + (decimal)Convertion.Convert(addedVal, operType));
			}
		}

		/// <summary>
		/// Projects and deduplicates. Each line is cloned with only the fetched fields, then lines
		/// equal on every non-sum field are merged, their sum fields added and the duplicate
		/// removed. For example, fields "Product", "sum(Qty)" turn (P1,2), (P2,1), (P1,3) into
		/// (P1,5), (P2,1). If every field is a sum, there are no comparers and all lines collapse
		/// into one. The pairwise scan costs quadratic time.
		/// </summary>
		private ArrayList FilterLines(ArrayList selectedLines, FieldFetchCollection fieldFetches)
		{
			if (selectedLines == null || selectedLines.Count == 0) return new ArrayList();

			// Клонируем все строки, которые нашли, и выбираем все необходимые поля по fieldFetches.
			// После этого сами элементы не будут иметь подписки на события
			// и не будет создаваться ложных изменений
			ArrayList clonedArray = new ArrayList(selectedLines.Count);
			foreach (IExpandable sourceItem in selectedLines)
			{
				IExpandable newItem = CloneItem(sourceItem, fieldFetches);
				clonedArray.Add(newItem);
			}
			selectedLines = clonedArray;

			// Сравниваем получившиеся строки с необходимыми полями и объединяем их и одну строку, если
			// нужно, для агрегации промежуточных данных
			Type dataType = selectedLines[0].GetType();
			ArrayList comparers = new ArrayList();
			foreach (FieldFetch fieldFetch in fieldFetches)
			{
				if (fieldFetch.FieldTotals != FieldTotals.None)
					continue;

				// A SessionAccesor is its own comparer, so computed fields compare by their
				// evaluated values.
				if (fieldFetch.Accessor is IComparer)
					comparers.Add(fieldFetch.Accessor);
				else
					comparers.Add(GetComparer(dataType, fieldFetch.FieldName));
			}

			// Сравниваем все строки между собой
			for (int i = 0; i < selectedLines.Count; i++)
				for (int j = i + 1; j < selectedLines.Count; j++)
				{
					// Сравниваем их по всем полям
					// Если совпадают по всем полям, то объединяем, и убираем у первой их массива
					bool commonEquals = true;
					foreach (IComparer comparer in comparers)
					{
						if (comparer.Compare(selectedLines[i], selectedLines[j]) != 0)
						{
							commonEquals = false;
							break;
						}
					}

					// Если все совпадает, то есть есть значения с суммированием, то объединяем
					// строки
					if (commonEquals)
					{
						// Sums are written into the earlier line. After RemoveAt(j) the next line
						// has moved to index j, hence the j-- that follows.
						foreach (FieldFetch fieldFetch in fieldFetches)
						{
							if (fieldFetch.FieldTotals == FieldTotals.Sum)
							{
								object val1 = fieldFetch.Accessor.GetField(selectedLines[i]);
								object val2 = fieldFetch.Accessor.GetField(selectedLines[j]);

								object val = FieldFetch.Add(val1, val2);
								// The summed value is written back into the kept line.
								fieldFetch.Accessor.SetField(selectedLines[i], val);

								// Значения поля уже сделано
							}
						}

						// Удалим дубликат
						selectedLines.RemoveAt(j);
						// После этого, j указывает на следующую строку, которую нужно сравнить - поэтому
						// нужно сделать сдвижку
						j--;
					}
				}
			return selectedLines;
		}

		#endregion
		#region ToString

		/// <summary>
		/// Builds a readable, SQL-like description from Fields, the Where pairs and SortBy, e.g.
		/// "select (Name, sum(Qty)) from Current where Type = 'A' sort by Name". A query given only
		/// a WhereExpression shows no where part.
		/// </summary>
		public override string ToString()
		{
			string fieldsCol = "*"; // Если не будет полей - возвращаем все поля
			if (Fields.Count > 0)
				fieldsCol = String.Join(", ", Fields.ToArray()); ;


			string whereCol = "";
			if (where.Count > 0)
			{
				ArrayList iter = new ArrayList();
				foreach (FieldValue fieldValue in where)
					iter.Add(fieldValue.FieldName + " = '" + fieldValue.Value + "'");
				whereCol = " where " + String.Join(" and ", iter.ToArray(typeof(string)) as string[]);
			}

			string sortByCol = "";
			if (sortBy.Count > 0)
			{
				sortByCol = " sort by " + String.Join(", ", sortBy.ToArray());
			}

			return "select (" + fieldsCol + ") from " +
				(string.IsNullOrEmpty(From) ? DocumentLines.ToString() : From) +
				whereCol + sortByCol;
		}

		#endregion

		#region Comparers

		/// <summary>
		/// One parsed entry of Fields: the field name, whether it is summed, and the accessor used
		/// to read and write it.
		/// </summary>
		public class FieldFetch
		{
			public FieldFetch()
			{
			}

			private FieldTotals fieldTotals = FieldTotals.None;
			private string fieldName = "";
			private IFieldAccessor accessor;

			public string FieldName { get { return fieldName; } set { fieldName = value; } }
			public FieldTotals FieldTotals { get { return fieldTotals; } set { fieldTotals = value; } }

			public IFieldAccessor Accessor { get { return accessor; } set { accessor = value; } }

			/// <summary>
			/// Складывает (объединяет) два значения, переданные в параметрах, если это возможно
			/// </summary>
			public static object Add(object v1, object v2)
			{
				// Two nulls stay null, and a single null is treated as an empty string. The first
				// numeric type found in either value decides, checked in the order decimal,
				// double, int, float, long, then bool (combined with AND). For example, 2 (int)
				// and 2.5m give 4.5m.
				if (v1 == null && v2 == null) return null;

				if (v1 == null) v1 = "";
				if (v2 == null) v2 = "";

				if ((v1 is decimal) || (v2 is decimal))
					return Convertion.ToDecimal(v1) + Convertion.ToDecimal(v2);
				if ((v1 is double) || (v2 is double))
					return Convertion.ToDouble(v1) + Convertion.ToDouble(v2);
				if ((v1 is int) || (v2 is int))
					return Convertion.ToInt32(v1) + Convertion.ToInt32(v2);
				if ((v1 is float) || (v2 is float))
					return Convert.ToSingle(v1) + Convert.ToSingle(v2);
				if ((v1 is long) || (v2 is long))
					return Convertion.ToLong(v1) + Convertion.ToLong(v2);
				if ((v1 is bool) || (v2 is bool))
					return Convertion.ToBoolean(v1) && Convertion.ToBoolean(v2);

				// А то - это объекты
				// Если они равны, просто возвращаем элемент
				string val1Str = v1.ToString();
				string val2Str = v2.ToString();

				// Non-numeric values are joined as text with the empty side dropped. For example,
				// "A" and "B" give "A, B", while null and "B" give "B".
				if (val1Str == string.Empty) return val2Str;
				if (val2Str == string.Empty) return val1Str;

				return val1Str + ", " + val2Str;
			}
		}

		private class FieldFetchCollection : ThreadSafeCollection<FieldFetch>
		{
		}

		public enum FieldTotals
		{
			None,
			Sum,
		}

		class PropertyComparer : IComparer
		{
			PropertyInfo property;
			/// <summary>
			/// 1 for ascending, -1 for descending; multiplying by it reverses the order.
			/// </summary>
			int acs = 1;

			public PropertyComparer(PropertyInfo property, bool ascending)
			{
				this.property = property;
				acs = ascending ? 1 : -1;
			}

			#region IComparer Members

			public int Compare(object x, object y)
			{
				object valX = property.GetValue(x, null);
				object valY = property.GetValue(y, null);

				return DocumentQuery.Compare(valX, valY) * acs;
			}

			#endregion
		}

		class FieldComparer : IComparer
		{
			string fieldName;
			int acs = 1;
			ILocalScope localScope;

			public FieldComparer(string fieldName, bool ascending, ILocalScope session = null)
			{
				this.fieldName = fieldName;
				acs = ascending ? 1 : -1;
				localScope = session;
			}

			#region IComparer Members

			/// <summary>
			/// With a session, each value is read by evaluating "{TempComVal.&lt;field&gt;}" in a
			/// new temporary scope, so fieldName acts as a template path relative to the line.
			/// Without one, the line must be IExpandable. Any exception makes the two lines compare
			/// as equal.
			/// </summary>
			public int Compare(object x, object y)
			{
				try
				{
					object valX=null;
					object valY=null;
					if (localScope != null)
					{
						ActionSessionTemp tempSession = new ActionSessionTemp(localScope);
						tempSession.SetVariableValue("TempComVal", x);
						valX = SessionHelper.FindTemplateValue("{TempComVal."+fieldName+"}", false, tempSession);

						tempSession.SetVariableValue("TempComVal", y);
						valY = SessionHelper.FindTemplateValue("{TempComVal." + fieldName + "}", false, tempSession);
					}
					else
					{
						valX = ((IExpandable)x).GetField(fieldName);
						valY = ((IExpandable)y).GetField(fieldName);
					}

					return DocumentQuery.Compare(valX, valY) * acs;
				}
				catch (Exception)
				{
				}

				return 0;
			}
			#endregion
		}

		#endregion
		#region FieldAccessors

		public interface IFieldAccessor
		{
			object GetField(object item);
			void SetField(object item, object value);
		}


		class FieldAccessor : IFieldAccessor
		{
			public FieldAccessor(string fieldName)
			{
				this.fieldName = fieldName;
			}
			#region IFieldAccessor Members

			/// <summary>
			/// Items that are not IExpandable read as null, and writes to them are ignored.
			/// </summary>
			public object GetField(object item)
			{
				if (!(item is IExpandable))
					return null;

				IExpandable expItem = item as IExpandable;
				return expItem.GetField(fieldName);
			}

			public void SetField(object item, object value)
			{
				if (!(item is IExpandable)) return;

				IExpandable expItem = item as IExpandable;
				expItem.SetField(fieldName, value);
			}

			#endregion

			private string fieldName;
		}

		class PropertyAccessor : IFieldAccessor
		{
			PropertyInfo propertyInfo;

			public PropertyAccessor(PropertyInfo propertyInfo)
			{
				this.propertyInfo = propertyInfo;
			}

			#region IFieldAccessor Members

			public object GetField(object item)
			{
				return propertyInfo.GetValue(item, null);
			}

			public void SetField(object item, object value)
			{
				// Writing a read-only property is logged and skipped instead of throwing.
				if (!propertyInfo.CanWrite)
				{
					Log.Write(string.Format("Присваивание свойства {1} для объекта типа {0} невозможно.", propertyInfo.DeclaringType.Name, propertyInfo.Name));
					return;
				}
				propertyInfo.SetValue(item, value, null);
			}

			#endregion
		}

		class SessionAccesor : IFieldAccessor, IComparer
		{
			private string fieldName;
			private string template;
			private IFieldAccessor setAccesor;

			/// <summary>
			/// Splits "Name=template" at the first '='. For example, "Total = {Item.Qty}" gives
			/// fieldName "Total" and template "{Item.Qty}". Writes go through Total's own accessor,
			/// while reads evaluate the template.
			/// </summary>
			public SessionAccesor(string fieldName, Type dataType)
			{
				int pos = fieldName.IndexOf('=');
				this.fieldName = fieldName.Substring(0, pos).Trim();
				this.template = fieldName.Substring(pos + 1).Trim();

				setAccesor = GetAccessor(dataType, this.fieldName);
				if (setAccesor == null)
					throw new Exception(string.Format("Не удалось получить ацессор для {0}. Поле {1}.", dataType.Name, this.fieldName));
			}

			#region IFieldAccessor Members

			public object GetField(object item)
			{
				// The active session's "Item" is pointed at the line while the template is
				// evaluated, then set back to its previous value.
				object saveVal = ActionSession.ActiveSession["Item"];
				ActionSession.ActiveSession["Item"] = item;
				object result = ActionSession.ActiveSession.FindTemplateValue(template);
				ActionSession.ActiveSession["Item"] = saveVal;
				return result;
			}
			public void SetField(object item, object value)
			{
				setAccesor.SetField(item, value);
			}
			#endregion
			#region IComparer Members

			/// <summary>
			/// Always ascending; a " desc" suffix has no effect for computed fields.
			/// </summary>
			public int Compare(object x, object y)
			{
				object v1 = GetField(x);
				object v2 = GetField(y);
				return DocumentQuery.Compare(v1, v2);
			}
			#endregion
		}

		#endregion

		#region Compare
		/// <returns>
		///		-1 = первый метод меньше
		///		1 = первый больше
		///		0 = равны
		/// </returns>
		public static int Compare(object x, object y)
		{
			// Проверить на null
			if (x == null && y == null) return 0;
			// Nulls sort before any value.
			if (x == null && y != null) return -1;
			if (y == null && x != null) return 1;

			#region попробуем ICompare, IComparable и Equals
			IComparable comp = x as IComparable;
			// y is converted to x's type before comparing, so for example an int and a decimal are
			// compared as the int's type.
			if (comp != null) return comp.CompareTo(Convertion.Convert(y, comp.GetType()));

			IComparable compY = y as IComparable;
			if (compY != null) return compY.CompareTo(Convertion.Convert(x, compY.GetType()));

			if (x.Equals(y)) return 0;
			#endregion

            // Values that are neither comparable nor equal compare as 1.
            return 1;
		}
		#endregion

		#region GetComparer


		/// <summary>
		/// Strips a case-insensitive " asc" or " desc" suffix, which must follow a space; for
		/// example, "Name DESC" sorts Name descending. A public property found case-insensitively
		/// on the type gets a reflection comparer. Any other name gets a FieldComparer, which uses
		/// the session when one is given. A null type defaults to DocumentItem.
		/// </summary>
		public static IComparer GetComparer(Type dataType, string fieldName, ILocalScope session = null)
		{
			// по умолчанию - сортировка по возрастанию
			bool ascending = true;

			// Если сказаны какие-то инструкции - то извлечь
			if (fieldName.EndsWith(" asc", StringComparison.OrdinalIgnoreCase))
				fieldName = fieldName.Substring(0, fieldName.Length - 4).Trim();
			else if (fieldName.EndsWith(" desc", StringComparison.OrdinalIgnoreCase))
			{
				fieldName = fieldName.Substring(0, fieldName.Length - 5).Trim();
				ascending = false;
			}

			if (dataType == null)
				dataType = typeof(DocumentItem);

			// Если это описанный рефлекшон - то закешировать и сортировать его
			PropertyInfo prop = dataType.GetProperty(fieldName,
				BindingFlags.Static |
				BindingFlags.Public |
				BindingFlags.Instance |
				BindingFlags.IgnoreCase);
			if (prop != null)
			{
				return new PropertyComparer(prop, ascending);
			}

			// Иначе начинаем работать с Expandable
			return new FieldComparer(fieldName, ascending, session);
		}
		#endregion
		#region GetAccessor

		/// <summary>
		/// A name containing '=', '{' and '}' gets a SessionAccesor for a computed field. Otherwise
		/// a public property found case-insensitively gets a PropertyAccessor, and anything else a
		/// FieldAccessor, so this never returns null.
		/// </summary>
		public static IFieldAccessor GetAccessor(Type dataType, string fieldName)
		{
			fieldName = fieldName.Trim();

			// Если строка является присваиваемой строкой - то генерим ее ацессор 
			if (fieldName.IndexOf('=') != -1 && fieldName.IndexOf("{") != -1 && fieldName.IndexOf("}") != -1)
			{
				return new SessionAccesor(fieldName, dataType);
			}

			// Если это описанный рефлекшон - то закешировать и сортировать его
			if (dataType == null)
				dataType = typeof(DocumentItem);

			PropertyInfo prop = dataType.GetProperty(fieldName,
				BindingFlags.Static |
				BindingFlags.Public |
				BindingFlags.Instance |
				BindingFlags.IgnoreCase);
			if (prop != null)
			{
				return new PropertyAccessor(prop);
			}

			// Иначе начинаем работать с Expandable
			return new FieldAccessor(fieldName);
		}
		#endregion
	}
}
