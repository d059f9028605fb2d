/*
 * Runs select, delete, group and total queries over document lines, table rows or any list of
 * objects. A query holds a where expression, which is built from the Where field-value pairs when
 * it is empty, plus a source, a projected field list, group fields, sort fields and sum
 * aggregates. Each public select or delete call first converts the Where pairs and substitutes
 * {template} parts into the expression. It then wraps the scope with any query parameters and
 * either hands the work to an IQueryable source or tests the expression on each item, with the
 * item bound under the name from GetTableNameForWhereExpression. Searchable sources first get a
 * precalculation pass that compiles the expression into a query tree and answers indexed equality
 * tests by lookup. Selected lines then go through projection with sum merging, grouping with
 * numeric addition and sorting, in that order.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Alnotor.Parsing;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Each call changes the instance's state: PreProcessWhereExpression overwrites whereExpression
	/// with substituted text and keeps the unsubstituted text in templateWhereExpression, so one
	/// instance carries that state from one run to the next.
	/// </summary>
	public class DocumentQuery
	{
		bool _whereCompiled = false;

		private List<DocumentQueryInternalParameter> _params = new List<DocumentQueryInternalParameter>();

		public List<DocumentQueryInternalParameter> QueryParameters
		{
			get { return _params; }
			// A null list is accepted and is treated like an empty one by TransformQueryParams.
			set { _params = value; }
		}

		/// <summary>
		/// Флаг, показывающий, откомпилировали ли уже Where в WhereExpression.
		/// </summary>
		public bool WhereCompiled
		{
			get { return _whereCompiled; }
			set { _whereCompiled = value; }
		}

		/// <summary>
		/// Chooses which lines of the session document GetAllLines returns when From is empty;
		/// ToString also prints it as the source in that case.
		/// </summary>
		DocumentLines documentLines;
		public DocumentLines DocumentLines
		{
			get { return documentLines; }
			set { documentLines = value; }
		}

		/// <summary>
		/// A name that GetAllLines resolves through SessionHelper.FindTemplateValue; when set, it
		/// takes priority over documentLines and the document entirely.
		/// </summary>
		string from;
		public string From
		{
			get { return from; }
			set { from = value; }
		}

		string tableAlias;
		public string TableAlias
		{
			get
			{
				// Falls back to From only when no alias is set, alias mode is on and From has no
				// dot: From "Orders" gives "Orders", while From "Doc.Orders" gives null.
				if (string.IsNullOrEmpty(tableAlias) && useTableAliasForItem && (from != null && !from.Contains(".")))
					return From;
				return tableAlias;
			}
			set { tableAlias = value; }
		}

		bool useTableAliasForItem = false;
		public bool UseTableAliasForItem
		{
			get { return useTableAliasForItem; }
			set { useTableAliasForItem = value; }
		}

		/// <summary>
		/// Returns the variable name that each item is bound to while the where expression runs, so
		/// the expression must refer to items by this name: "Item" unless alias mode is on,
		/// otherwise the trimmed alias, or an empty string when no alias resolves.
		/// </summary>
		public string GetTableNameForWhereExpression()
		{
			if (!useTableAliasForItem)
				return "Item";
			else
			{
				if (TableAlias == null)
					return string.Empty;
				else
					return TableAlias.Trim();
			}
		}

		/// <summary>
		/// When true, results are deep-copied by a serializer round trip, so callers get copies
		/// instead of the source objects.
		/// </summary>
		bool copySelection = false;
		public bool CopySelection
		{
			get { return copySelection; }
			set { copySelection = value; }
		}

		/// <summary>
		/// Field-value pairs used only while whereExpression is empty; ConvertToWhereExpression
		/// turns them into a chain of &amp;&amp; conditions on Item fields.
		/// </summary>
		FieldValueCollection where = new FieldValueCollection();
		[Obsolete]
		public FieldValueCollection Where
		{
			get { return where; }
		}

		/// <summary>
		/// Filtration expression. Ex: Item.ProductId == "111". 
		/// </summary>
		string whereExpression = "";

		/// <summary>
		/// Holds the expression exactly as it was given; nothing in this class converts or
		/// substitutes it.
		/// </summary>
		string sourceWhereExpression = "";

		/// <summary>
		/// Null means no run has happened since the expression was last assigned. The first
		/// PreProcessWhereExpression stores the raw text here, and later runs restore
		/// whereExpression from it before substituting again.
		/// </summary>
		string templateWhereExpression = null;

		public string WhereExpression
		{
			get
			{
				// Reading the property converts the Where pairs on demand, so an expression given
				// only as pairs still shows up here.
				if (string.IsNullOrEmpty(whereExpression) && where.Count > 0)
					ConvertToWhereExpression();
				return whereExpression;
			}
			// Assigning clears the stored template, so the new text becomes the template for the
			// next run; ConvertToWhereExpression also assigns through this setter.
			set { whereExpression = value; templateWhereExpression = null; }
		}

		/// <summary>
		/// Нетронутый запрос. Используется, например, для передачи на сервер.
		/// </summary>
		public string SourceWhereExpression
		{
			get { return sourceWhereExpression; }
			set { sourceWhereExpression = value; }
		}

		/// <summary>
		/// Builds the expression from the Where pairs, joined with &amp;&amp;. For example,
		/// ProductId="111" and Qty="&gt;5" give Item.ProductId=="111"&amp;&amp;Item.Qty&gt;5. A
		/// value that held braces, such as {MinQty}, is emitted unquoted as ==MinQty.
		/// </summary>
		private void ConvertToWhereExpression()
		{
			if (!string.IsNullOrEmpty(whereExpression))
				return;
			string conditionString = "";
			foreach (FieldValue fieldValue in where)
			{
				//Для надежности.
				string fieldName = fieldValue.FieldName.Replace("{", "").Replace("}", "");
				// Field names get the Item prefix only when they lack it, so "Item.Qty" and "Qty"
				// both become Item.Qty.
				if (!fieldName.StartsWith("Item."))
					fieldName = "Item." + fieldName;
				// A value that begins with =, >, < or ! is used as the operator and operand as
				// written. Any other value, including "a=b", where the operator is not the first
				// character, gets an == comparison added.
				string strValueTemplate = "";
				if (fieldValue.Value != null)
					strValueTemplate = fieldValue.Value.ToString().Replace("{", "").Replace("}", "");
				//Если условия строчное.
				if (strValueTemplate.IndexOfAny(new char[] { '=', '>', '<', '!' }, 0) != 0)
				{
					//'=' не автоматом, ибо не во всех языках supported by Alnotor. 
					if (fieldValue.Value.ToString().IndexOf('{') < 0)
					{
						// Backslashes are doubled before quotes are escaped, so the backslashes
						// added for quotes are not doubled again: a"b\ becomes "a\"b\\".
						strValueTemplate = strValueTemplate.Replace("\\", "\\\\");
						strValueTemplate = strValueTemplate.Replace("\"", "\\\"");

						strValueTemplate = "==\"" + strValueTemplate + "\"";
					}
					else
						strValueTemplate = "==" + strValueTemplate;
				}
				// The && separator is added only from the second condition onward, so an empty
				// Where collection produces an empty expression.
				if (!string.IsNullOrEmpty(conditionString))
					conditionString += "&&";
				conditionString += fieldName + strValueTemplate;
			}
			WhereExpression = conditionString;
		}

		/// <summary>
		/// Replaces every {...} segment with the value the session resolves for it and keeps any
		/// unresolved segment as literal text. For example, Item.Qty &gt; {MinQty} with MinQty = 5
		/// becomes Item.Qty &gt; 5. Because it starts from the stored template, repeated calls with
		/// the same scope give the same text.
		/// </summary>
		private void PreProcessWhereExpression(ILocalScope session)
		{
			if (templateWhereExpression == null)
				templateWhereExpression = whereExpression;
			else
				whereExpression = templateWhereExpression;
			// The capacity is only a size hint for substituted values that may be longer than
			// their templates.
			StringBuilder str = new StringBuilder(whereExpression.Length * 2);
			int prevIndex = 0;
			int index = 0;
			// index holds the position of each '{' and prevIndex the first character after the
			// previous '}', so the text between them is copied unchanged.
			while ((index = whereExpression.IndexOf('{', index)) != -1)
			{
				str.Append(whereExpression.Substring(prevIndex, index - prevIndex));
				prevIndex = whereExpression.IndexOf('}', index);
				// A '{' with no closing '}' stops substitution, and whereExpression keeps the
				// restored template text for this run.
				if (prevIndex == -1)
					return;
				prevIndex++;
				string expressionPart = whereExpression.Substring(index, prevIndex - index);
				// The whole segment, braces included, is passed for lookup; a null result keeps
				// the segment as written.
				object val = SessionHelper.FindTemplateValue(expressionPart, false, session);
				if (val == null)
					str.Append(expressionPart);
				else
					str.Append(val.ToString());
				index = prevIndex;
			}
			// Copies the text after the last closing brace; with no braces at all this is the
			// whole expression.
			str.Append(whereExpression.Substring(prevIndex));
			// The substituted text is stored in whereExpression for this run. The templates are
			// kept and restored at the start of the next run.
			whereExpression = str.ToString();
		}

		/// <summary>
		/// Without parameters the same scope is returned; otherwise a temporary scope layered over
		/// it carries the parameter values.
		/// </summary>
		ILocalScope TransformQueryParams(ILocalScope scope)
		{
			if (QueryParameters == null || QueryParameters.Count == 0)
				return scope;
			return new ActionSessionTemp(scope, QueryParameters);
		}

		StringCollection groupBy = new StringCollection();
		/// <summary>
		/// Group by document fields. Ex: ProductId.
		/// </summary>
		public StringCollection GroupBy
		{
			get { return groupBy; }
			set { groupBy = value; }
		}

		StringCollection sortBy = new StringCollection();
		/// <summary>
		/// Sort order of fields. Ex: ProductId. 
		/// </summary>
		public StringCollection SortBy
		{
			get { return sortBy; }
			set { sortBy = value; }
		}

		/// <summary>
		/// Projected fields. A non-empty list sends the selection through FilterLines, which clones
		/// and merges lines. An entry may be "sum(Name)" to total a field, or "Name = {template}"
		/// to compute a value (see GetAccessor).
		/// </summary>
		StringCollection fields = new StringCollection();
		/// <summary>
		/// Полученные поля. Например ProductId.
		/// </summary>
		public StringCollection Fields
		{
			get { return fields; }
			set { fields = value; }
		}

		/// <summary>
		/// SelectLine reads these as pairs of function name and field name, for example "sum",
		/// "Qty"; any entry at all makes IsAggreation true.
		/// </summary>
		StringCollection aggregateFields = new StringCollection();
		public StringCollection AggregateFields
		{
			get { return aggregateFields; }
			set { aggregateFields = value; }
		}

		public bool IsAggreation
		{
			get { return AggregateFields.Count > 0; }
		}

		/// <summary>
		/// Copies only source, line set, expression, alias mode, group fields and sort fields.
		/// Parameters, fields, aggregates, alias and copySelection keep their defaults. Reading
		/// WhereExpression here converts any Where pairs, so the clone receives text rather than
		/// pairs.
		/// </summary>
		public DocumentQuery Clone()
		{
			return new DocumentQuery
			{
				From = this.From,
				DocumentLines = this.DocumentLines,
				WhereExpression = this.WhereExpression,
				UseTableAliasForItem = this.UseTableAliasForItem,
				GroupBy = new StringCollection(this.GroupBy),
				SortBy = new StringCollection(this.SortBy),
			};
		}

		/// <summary>
		/// Binds the item name in a temporary scope, prepares the expression and loads the source
		/// through GetAllLines. It then delegates to the IQueryable source or to the list overload.
		/// Any exception is logged and turns into null, so null means either no match or a failure.
		/// </summary>
		public object SelectLine(ILocalScope session)
		{
			string itemName = GetTableNameForWhereExpression();
			ActionSessionTemp scope = new ActionSessionTemp(session, itemName);
			try
			{
				ConvertToWhereExpression();
				PreProcessWhereExpression(scope);
				object src = GetAllLines(scope);
				if (src == null)
					return null;
				else if (src is IQueryable)
					return ((src as IQueryable).SelectLine(scope, this));
				IList lines = src as IList;
				if (lines == null)
					throw new Exception(string.Format(LR.Get("The From object is of type ' {0}', which cannot be the source for executing the request."), src.GetType().Name));
				// The list overload converts and substitutes again; because substitution restarts
				// from the stored template, the second pass produces the same text.
				return SelectLine(lines, scope);
			}
			catch (Exception ex)
			{
				Log.Write("SelectLine", ex);
				return null;
			}
		}

		public object SelectLine(IList allLines, ILocalScope session)
		{
			return SelectLine(allLines, session, true);
		}

		/// <summary>
		/// When checkIQueryable is false, an IQueryable list is processed in memory like any other
		/// list instead of being handed back its own SelectLine. This overload has no catch, so its
		/// exceptions reach the caller.
		/// </summary>
		public object SelectLine(IList allLines, ILocalScope session, bool checkIQueryable)
		{
			if (allLines == null)
				return null;
			ConvertToWhereExpression();
			PreProcessWhereExpression(session);
			session = TransformQueryParams(session);

			if (checkIQueryable && allLines is IQueryable)
				return (allLines as IQueryable).SelectLine(session, this);

			// An empty list gives null before any evaluation or aggregation.
			if (allLines.Count == 0)
				return null;

			// With sort fields, the full pipeline of filtering, projection, grouping and sorting
			// runs, and the first line in sort order is returned.
			if (SortBy.Count > 0)
			{
				IList result = SelectLines(allLines, session);
				if (result == null || result.Count == 0)
					return null;
				return result[0];
			}
			else
			{
				object item = null;
				if (!string.IsNullOrEmpty(WhereExpression))
				{
					string itemName = GetTableNameForWhereExpression();
					TableLocalScope tableScope = new TableLocalScope(itemName, session);
					bool traverse = true;
					IList itemsToTraverse = allLines;
					// A placeholder item is bound so that evaluating the expression builds a query
					// tree instead of comparing real values.
					if (allLines is ISearchable)
					{
						tableScope.SetVariableValue(itemName, new DocumentQueryMathItemWithSearchable());
						DocumentQuerySelectionResult res = SelectFromSearchable(allLines as ISearchable, tableScope, true);
						// The precalculation fully answered the query; a null SelectionFirst then
						// means no line matches, and no scan happens.
						if (res.Precalculated == PrecalculatedType.Total)
						{
							item = res.SelectionFirst;
							traverse = false;
						}
						else
							if (res.Precalculated == PrecalculatedType.Partial)
							{
								if (res.SelectionFirst != null || res.Selection != null)
								{
									// For an And group, the precalculated candidate satisfies only
									// some conditions, so it is checked against the whole
									// expression; if it fails, only the narrower selection is
									// scanned.
									if (res.SelectionType == QueryItemGroupType.And)
									{
										if (res.SelectionFirst != null)
										{
											tableScope.SetVariableValue(itemName, res.SelectionFirst);
											object result = SessionHelper.EvaluateExpression(WhereExpression, tableScope);
											if (result is bool && (bool)result)
											{
												item = res.SelectionFirst;
												traverse = false;
											}
											else if (res.Selection != null)
												itemsToTraverse = res.Selection;
										}
										else if (res.Selection != null)
											itemsToTraverse = res.Selection;
									}
									else if (res.SelectionType == QueryItemGroupType.Or)
									{
										// For an Or group, a partial candidate is taken without
										// evaluating the rest of the expression, and if it is null
										// the result is null.
										item = res.SelectionFirst;
										traverse = false;
									}
								}
							}
					}
					// The linear scan returns the first item for which the expression yields true;
					// a null result throws, and a non-bool result counts as false.
					if (traverse)
						foreach (object obj in itemsToTraverse)
						{
							tableScope.SetVariableValue(itemName, obj);
							object result = SessionHelper.EvaluateExpression(WhereExpression, tableScope);
							if (result == null)
								throw new Exception(string.Format(LR.Get("The expression {0} returns null. True or false is expected."), WhereExpression));
							if (result is bool && (bool)result)
							{
								item = obj;
								break;
							}
						}
				}
				else
				{
					// Aggregation applies only without a where expression and only when the first
					// line is IExpandable and "sum" appears in any AggregateFields entry except
					// the last.
					bool applyAggregation = false;
					if (allLines[0] is IExpandable)
						for (int i = 0; i < AggregateFields.Count - 1; i++)
						{
							if (string.Equals(AggregateFields[i], "sum", StringComparison.InvariantCultureIgnoreCase))
							{
								applyAggregation = true;
								break;
							}
						}
					if (applyAggregation)
					{
						IExpandable sum = null;
						try
						{
							// The sum line is a new instance of the first line's type, which needs
							// a parameterless constructor; if creation fails, the failure is
							// logged and the first line is returned instead.
							sum = Activator.CreateInstance(allLines[0].GetType()) as IExpandable;
						}
						catch (Exception ex) { Log.Write(ex); }
						if (sum != null)
						{
							// Walks the (function, field) pairs: for "sum","Qty" over lines with
							// Qty 2 and 3, the new line gets Qty 5 through FieldFetch.Add, and
							// fields that are not summed keep their constructor values.
							for (int i = 0; i < AggregateFields.Count - 1; i += 2)
							{
								if (string.Equals(AggregateFields[i], "sum", StringComparison.InvariantCultureIgnoreCase))
								{
									object val = null;
									foreach (IExpandable obj in allLines)
									{
										if (obj != null)
											val = FieldFetch.Add(val, obj.GetField(AggregateFields[i + 1]));
									}
									sum.SetField(AggregateFields[i + 1], val);
								}
							}
							item = sum;
						}
					}
					// Without a where expression or a usable aggregation, the first line is the
					// result.
					if (item == null)
						item = allLines[0];
				}
				if (item == null)
					return null;

				// The serializer round trip returns a detached copy of the chosen line.
				if (copySelection)
					return DataExchanging.Serializer.Deserialize(DataExchanging.Serializer.Serialize(item));
				return item;
			}
		}

		/// <summary>
		/// GetAllLines runs outside the later try, so its exception for a From value that resolves
		/// to null reaches the caller.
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
		/// Returns null on any failure, after logging it, as well as for a null source; an
		/// IQueryable source receives the prepared scope and this query.
		/// </summary>
		public ICollection SelectLines(object sourceObject, ILocalScope session, bool checkIQueryable)
		{
			string itemName = GetTableNameForWhereExpression();
			ILocalScope scope = new ActionSessionTemp(session, itemName);
			try
			{
				ConvertToWhereExpression();
				PreProcessWhereExpression(scope);

				scope = TransformQueryParams(scope);

				object src = sourceObject;
				if (src == null)
					return null;
				else if (checkIQueryable && src is IQueryable)
					return (src as IQueryable).SelectLines(scope, this);
				IList lines = src as IList;
				if (lines == null)
					throw new Exception(string.Format(LR.Get("The From object is of type ' {0}', which cannot be the source for executing the request."), src.GetType().Name));
				return SelectLines(lines, scope);
			} catch(Exception ex)
			{
				Log.Write("SelectLines1", ex);
				return null;
			}
		}

		/// <summary>
		/// Core pipeline: select by expression, then project, group and sort the selected lines,
		/// then copy them into a list of the source's own type. Exceptions are logged and produce
		/// null.
		/// </summary>
		private IList SelectLines(IList allLines, ILocalScope session)
		{

			try
			{
				//select
				if (allLines == null)
					return null;
				ArrayList selectedLines = new ArrayList(allLines.Count);
				ConvertToWhereExpression();
				PreProcessWhereExpression(session);
				session = TransformQueryParams(session);

				// Selection by expression uses the same precalculation as SelectLine, but asks for
				// whole selections instead of a first item.
				if (!string.IsNullOrEmpty(WhereExpression))
				{
					string itemName = GetTableNameForWhereExpression();
					TableLocalScope scope = new TableLocalScope(itemName, session);
					bool traverse = true;
					IList linesToTraverse = allLines;
					IList itemsToTraverse = null;
					if (allLines is ISearchable)
					{
						scope.SetVariableValue(itemName, new DocumentQueryMathItemWithSearchable());
						DocumentQuerySelectionResult res = SelectFromSearchable(allLines as ISearchable, scope, false);
						if (res.Precalculated == PrecalculatedType.Total)
						{
							// A Total result is used as it stands, with no evaluation of any line.
							selectedLines.AddRange(res.Selection);
							traverse = false;
						}
						else
							if (res.Precalculated == PrecalculatedType.Partial)
							{
								// For an And group, every match must lie in the precalculated
								// subset, so only it is scanned. For an Or group, lines in the
								// subset are accepted and all other lines are still evaluated. For
								// example, with A==1 || B>2 and A indexed, the lines found for A
								// go in directly.
								if (res.SelectionType == QueryItemGroupType.And)
									linesToTraverse = res.Selection;
								else if (res.SelectionType == QueryItemGroupType.Or)
									itemsToTraverse = res.Selection;
							}
					}
					if (traverse)
						foreach (object obj in linesToTraverse)
						{
							// Contains on a list is a linear search, so this scan costs up to
							// lines × subset size comparisons.
							if (itemsToTraverse != null && itemsToTraverse.Contains(obj))
								selectedLines.Add(obj);
							else
							{
								scope.SetVariableValue(itemName, obj);
								object result = SessionHelper.EvaluateExpression(WhereExpression, scope);
								if (result == null)
									throw new Exception(string.Format(LR.Get("The expression {0} returns null. True or false is expected."), WhereExpression));
								if (result is bool && (bool)result)
									selectedLines.Add(obj);
							}
						}
				}
				else
				{
					// With nothing to filter, project, group, sort or copy, the source list itself
					// is returned, not a new list.
					if (groupBy.Count == 0 && sortBy.Count == 0 && fields.Count == 0 && !copySelection)
						return allLines;
					foreach (object line in allLines)
						selectedLines.Add(line);
				}

				if (selectedLines.Count > 0)
				{ //filter & group & sort
					// Projection uses accessors resolved from the first selected line's type, so a
					// list of mixed types is read through that one type's members.
					if (fields.Count > 0 && selectedLines.Count > 0)
					{
						//filter
						FieldFetchCollection fieldFetches = GetFieldFetches(selectedLines[0].GetType());
						selectedLines = FilterLines(selectedLines, fieldFetches);
					}
					// GroupLines may remove items from selectedLines while it works; that is
					// harmless because selectedLines is a list local to this call.
					if (groupBy.Count > 0 && selectedLines.Count > 0)
					{
						//group
						selectedLines = GroupLines(selectedLines, groupBy, session);
					}
					// Sorts the whole list in place from index 0 to the last index.
					if (sortBy.Count > 0 && selectedLines.Count > 0)
					{
						//sort
						SortLines(selectedLines, sortBy, 0, 0, selectedLines.Count - 1);
					}
				}
				//init result
				IList allSelected = CreateLines(allLines);
				// CreateLines has already made an empty list of the source's type, so a typed
				// collection stays typed.
				foreach (object item in selectedLines)
					allSelected.Add(item);

				// FilterLines already returns clones, so the serializer copy is skipped when
				// fields are projected.
				if (copySelection && fields.Count == 0) //if !fields then copy
					return DataExchanging.Serializer.Deserialize(DataExchanging.Serializer.Serialize(allSelected)) as IList;
				return allSelected;
			}
			catch (Exception ex)
			{
				Log.Write("SelectLines", ex);
				return null;
			}
		}

		/// <summary>
		/// Compiles the where expression and evaluates it with a math object that builds
		/// DocumentQueryMathItem trees. It then precalculates selection info on that tree and
		/// copies the top node's info into the result. Callers skip their scan only when
		/// Precalculated comes back Total or Partial.
		/// </summary>
		private DocumentQuerySelectionResult SelectFromSearchable(ISearchable list, TableLocalScope tableScope, bool selectFirst)
		{
			DocumentQuerySelectionResult res = new DocumentQuerySelectionResult();
			try
			{
				DocumentQueryMathItem qItem = CompiledExpression.Compile(WhereExpression).Evaluate(tableScope, CompiledExpression.DefaultGlobalScope, new DocumentQueryMathWithSearchable()) as DocumentQueryMathItem;
				if (qItem != null)
				{
					SelectFromSearchable(list, qItem, selectFirst);
					// Only a node that holds selection info can report precalculated results, and
					// the And/Or group type is recorded only for group nodes.
					if (qItem.QueryElement is ISelectionInfoHolder)
					{
						ISelectionInfoHolder sinfoh = qItem.QueryElement as ISelectionInfoHolder;
						res.Precalculated = sinfoh.SelectionInfo.Precalculated;
						res.Selection = sinfoh.SelectionInfo.Selection;
						res.SelectionFirst = sinfoh.SelectionInfo.SelectionFirst;
						if (qItem.QueryElement is QueryItemGroup)
							res.SelectionType = (qItem.QueryElement as QueryItemGroup).GroupType;
					}
				}
			}
			catch (MissingMethodException ex)
			{
				if (!ex.Message.Contains(typeof(DocumentQueryMathItemWithSearchable).FullName))
					Log.Write("SelectFromSearchable", ex);
				// Этот try есть исключительно из-за того, что CompiledExpression выкидывает 
				// какой-то неясной природы MissingMethodException, если вдруг условие для
				// выборки верное.
			}
			catch (Exception ex)
			{
				// Evaluation may wrap the exception; a wrapped MissingMethodException about the
				// placeholder type is ignored in the same way.
				MissingMethodException mme = ex.InnerException as MissingMethodException;
				if (mme == null || !mme.Message.Contains(typeof(DocumentQueryMathItemWithSearchable).FullName))
					Log.Write("SelectFromSearchable", ex);
			}

			return res;
		}

		private void SelectFromSearchable(ISearchable list, DocumentQueryMathItem compiled, bool selectFirst)
		{
			if (selectFirst)
			{
				PrecalcSelectionFirst(list, compiled.QueryElement, true);
			}
			else
			{
				PrecalcSelection(list, compiled.QueryElement, true);
			}
		}

		/// <summary>
		/// Looks for a single matching line. An Or group sorts its children with
		/// QueryItemComparisionByIndexed before searching and takes the first child whose result is
		/// Total. In an And group totalFound stays false, so the group is at most Partial:
		/// SelectionFirst comes from the Total children, and Selection is the smallest child
		/// selection.
		/// </summary>
		private void PrecalcSelectionFirst(ISearchable list, IQueryElement queryElement, bool topLevel)
		{
			if (queryElement is QueryItemGroupWithInfo)
			{
				DocumentQuerySelectionInfo sinfo = new DocumentQuerySelectionInfo();
				QueryItemGroupWithInfo qigroup = queryElement as QueryItemGroupWithInfo;
				if (qigroup.GroupType == QueryItemGroupType.Or)
				{
					qigroup.Elements.Sort(new QueryItemComparisionByIndexed(list));
				}
				bool totalFound = false;
				object selFirst = null;
				IList sel = null;
				PrecalculatedType pres = PrecalculatedType.None;
				foreach (IQueryElement qe in qigroup.Elements)
				{
					PrecalcSelectionFirst(list, qe, false);
					if (qe is ISelectionInfoHolder)
					{
						DocumentQuerySelectionInfo qsinfo = (qe as ISelectionInfoHolder).SelectionInfo;
						if (qigroup.GroupType == QueryItemGroupType.Or)
						{
							if (qsinfo.Precalculated != PrecalculatedType.Total)
								continue;
							selFirst = qsinfo.SelectionFirst;
							totalFound = true;
							break;
						}
						else if (qigroup.GroupType == QueryItemGroupType.And)
						{
							if (qsinfo.Precalculated == PrecalculatedType.Total)
							{
								// The first Total child sets the candidate; a later Total child
								// with a different first line ends the search, and the earlier
								// candidate is kept.
								if (selFirst == null)
									selFirst = qsinfo.SelectionFirst;
								else if (selFirst != qsinfo.SelectionFirst)
								{
									totalFound = false;
									break;
								}
							}
							if (qsinfo.Selection != null)
							{
								// Keeps the smallest child selection, so an And scan covers as few
								// lines as possible.
								bool selMissing = sel == null;
								bool selNewIsLess = sel != null && sel.Count > qsinfo.Selection.Count;
								if (selMissing || selNewIsLess)
									sel = qsinfo.Selection;
							}
						}
					}
				}
				// Only an Or group can reach Total here; any other group with a candidate becomes
				// Partial, and a group with no candidate stays None.
				if (totalFound && selFirst != null)
					pres = PrecalculatedType.Total;
				else if (selFirst != null)
				{
					pres = PrecalculatedType.Partial;
				}
				sinfo.Precalculated = pres;
				sinfo.SelectionFirst = selFirst;
				sinfo.Selection = sel;
				qigroup.SelectionInfo = sinfo;
			}
			else if (queryElement is QueryItemWithInfo)
			{
				DocumentQuerySelectionInfo sinfo = new DocumentQuerySelectionInfo();
				QueryItemWithInfo oiw = queryElement as QueryItemWithInfo;
				// Only equality tests are looked up. At top level the lookup runs even on fields
				// without an index, and a null result still counts as Total, meaning no line
				// matches. Nested tests need an indexed field, count as Total only when a line is
				// found, and also record the full match list for And narrowing.
				if (oiw.Comparison == ComparisonType.Equals)
				{
					if (topLevel || list.IsIndexedField(oiw.LeftValue))
					{
						sinfo.SelectionFirst = list.SearchFirstByField(oiw.LeftValue, oiw.RightValue);
						if (topLevel || sinfo.SelectionFirst != null)
							sinfo.Precalculated = PrecalculatedType.Total;
						if (!topLevel)
						{
							sinfo.Selection = list.SearchByField(oiw.LeftValue, oiw.RightValue);
						}
					}
				}
				oiw.SelectionInfo = sinfo;
			}
		}

		/// <summary>
		/// Builds whole selections bottom-up: children first, then each group combines its
		/// children's lists in the order set by QueryItemComparisionByCalculated. And takes the
		/// intersection and Or takes the union without duplicates. Combining stops at the first
		/// child that is not Total, and whatever was combined up to that point becomes a Partial
		/// selection.
		/// </summary>
		private void PrecalcSelection(ISearchable list, IQueryElement queryElement, bool topLevel)
		{
			if (queryElement is QueryItemGroupWithInfo)
			{
				DocumentQuerySelectionInfo sinfo = new DocumentQuerySelectionInfo();
				QueryItemGroupWithInfo qigroup = queryElement as QueryItemGroupWithInfo;
				foreach (IQueryElement qe in qigroup.Elements)
				{
					PrecalcSelection(list, qe, false);
				}
				if (qigroup.GroupType == QueryItemGroupType.And || qigroup.GroupType == QueryItemGroupType.Or)
				{
					bool totalFound = true;
					IList selection = null;
					PrecalculatedType pres = PrecalculatedType.None;
					qigroup.Elements.Sort(new QueryItemComparisionByCalculated());
					foreach (IQueryElement qe in qigroup.Elements)
					{
						ISelectionInfoHolder sih = qe as ISelectionInfoHolder;
						// A child without selection info, or one that is not Total, ends the
						// combining; the selection gathered so far stays as the partial result.
						if (sih != null && sih.SelectionInfo.Precalculated == PrecalculatedType.Total)
						{
							if (selection == null)
								selection = (qe as ISelectionInfoHolder).SelectionInfo.Selection;
							else
								if (qigroup.GroupType == QueryItemGroupType.And)
								{
									// Intersection keeps the order of the running selection. For
									// example, r1,r2,r3 combined with r2,r3,r4 gives r2,r3.
									ArrayList newSel = new ArrayList(selection.Count);
									foreach (object obj in selection)
									{
										if (sih.SelectionInfo.Selection.Contains(obj))
											newSel.Add(obj);
									}
									selection = newSel;
								}
								else if (qigroup.GroupType == QueryItemGroupType.Or)
								{
									// The union appends the new child's lines that are not already
									// present, after the existing ones.
									IList iol = sih.SelectionInfo.Selection;
									ArrayList newSel = new ArrayList(selection.Count + iol.Count);
									newSel.AddRange(selection);
									foreach (object obj in iol)
									{
										if (!newSel.Contains(obj))
											newSel.Add(obj);
									}
									selection = newSel;
								}
						}
						else
						{
							totalFound = false;
							break;
						}
					}
					if (totalFound && selection != null)
						pres = PrecalculatedType.Total;
					else if (selection != null)
					{
						pres = PrecalculatedType.Partial;
					}
					sinfo.Precalculated = pres;
					sinfo.Selection = selection;
				}
				qigroup.SelectionInfo = sinfo;
			}
			else if (queryElement is QueryItemWithInfo)
			{
				DocumentQuerySelectionInfo sinfo = new DocumentQuerySelectionInfo();
				QueryItemWithInfo oiw = queryElement as QueryItemWithInfo;
				if (oiw.Comparison == ComparisonType.Equals)
				{
					// A leaf is Total whenever the lookup returns a list, even an empty one, which
					// then means no line matches.
					if (topLevel || list.IsIndexedField(oiw.LeftValue))
					{
						sinfo.Selection = list.SearchByField(oiw.LeftValue, oiw.RightValue);
						if (sinfo.Selection != null)
							sinfo.Precalculated = PrecalculatedType.Total;
					}
				}
				oiw.SelectionInfo = sinfo;
			}
		}

		/// <summary>
		/// Deletes from the lines GetAllLines returns, with the same source rules as SelectLines.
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
		/// Selects the matching lines with the in-memory pipeline and removes each from the source
		/// list. It returns the number selected, or 0 for a null source or on a logged failure; an
		/// IQueryable source deletes by itself when checkIQueryable is true.
		/// </summary>
		public int DeleteLines(object sourceObject, ILocalScope session, bool checkIQueryable)
		{
			string itemName = GetTableNameForWhereExpression();
			ILocalScope scope = new ActionSessionTemp(session, itemName);
			try
			{
				ConvertToWhereExpression();
				PreProcessWhereExpression(scope);

				scope = TransformQueryParams(scope);

				object src = sourceObject;
				if (src == null)
					return 0;
				else if (checkIQueryable && src is IQueryable)
					return (src as IQueryable).DeleteLines(scope, this);
				IList lines = src as IList;
				if (lines == null)
					throw new Exception(string.Format(LR.Get("The From object is of type ' {0}', which cannot be the source for executing the request."), src.GetType().Name));
				IList itemsToDelete = SelectLines(lines, scope);
				if (itemsToDelete != null && itemsToDelete.Count > 0)
				{
					int deletedCount = itemsToDelete.Count;
					// The selection is copied first because, with no filter or shaping,
					// SelectLines returns the source list itself, and removing items while
					// enumerating it would fail.
					foreach (object item in new ArrayList(itemsToDelete)) lines.Remove(item);
					return deletedCount;
				}
				return 0;
			}
			catch (Exception ex)
			{
				Log.Write("DeleteLines", ex);
				return 0;
			}
		}

		/// <summary>
		/// Creates a new instance of the item's type through its parameterless constructor and
		/// copies only the fetched fields, using each fetch's accessor to both read and write.
		/// </summary>
		private static IExpandable CloneItem(IExpandable sourceItem, FieldFetchCollection fieldFetches)
		{
			IExpandable clone = Activator.CreateInstance(sourceItem.GetType()) as IExpandable;

			foreach (FieldFetch fieldFetch in fieldFetches)
				fieldFetch.Accessor.SetField(clone, fieldFetch.Accessor.GetField(sourceItem));
			return clone;
		}

		/// <summary>
		/// Получить все строки. Если задано поле from, то ищет ресурс с таким же именем, 
		/// если не найдено текущее. Если не задано, то же самое для всех строк.
		/// </summary>
		/// <returns>Найденная коллекция объектов.</returns>
		public object GetAllLines(ILocalScope session)
		{
			// A From name is resolved as a template. Tables give their Rows, any other non-null
			// object is returned as it is, and a null value throws.
			if (!string.IsNullOrEmpty(from))
			{
				//this is a name
				object from = SessionHelper.FindTemplateValue(this.from, true, session);
				if (from == null)
					throw new ArgumentException(string.Format(LR.Get("{0} cannot be set to null when fetching."), this.from));
				if (from is ServerHostedDocumentTable)
					return (from as ServerHostedDocumentTable).Rows;
				if (from is DocumentTable)
					return (from as DocumentTable).Rows;
				return from;
			}
			// Without From, the document comes from the session itself or from the parent of an
			// ActionSessionTemp, which is how the wrapped scopes built by the select methods still
			// reach it.
			Document doc = null;
			ActionSession actionSession = session as ActionSession;
			if (session is ActionSession)
				doc = actionSession.Document;
			if (session is ActionSessionTemp)
				if (((ActionSessionTemp)session).Parent is ActionSession)
					doc = ((ActionSession)((ActionSessionTemp)session).Parent).Document;
			// A server-hosted document is returned whole instead of one of its line collections.
			if (doc is ServerHostedDocument)
				return doc;
			if (doc != null && documentLines == DocumentLines.Declared)
				return doc.DeclaredItems;
			if (doc != null && documentLines == DocumentLines.Current)
				return doc.CurrentItems;
			if (doc != null && documentLines == DocumentLines.CurrentAndDeclared)
			{
				// Declared lines come first, followed by the current lines.
				DocumentItemCollection sourceDoc = new DocumentItemCollection(doc.DeclaredItems);
				foreach (DocumentItem item in doc.CurrentItems)
					sourceDoc.Add(item);
				return sourceDoc;
			}
			// With no document, or with a line-set choice that matches none of the cases above,
			// the session's Buffer variable is used; it gives null unless it holds a
			// DocumentItemCollection.
			return session.GetVariableValue(SessionKeys.Buffer) as DocumentItemCollection;
		}

		/// <summary>
		/// Makes an empty list of the same type as the example, so a typed collection in gives the
		/// same type out. Any failure, such as a missing parameterless constructor, or an example
		/// that is not a list, gives an ArrayList.
		/// </summary>
		public IList CreateLines(ICollection example)
		{
			try
			{
				if (example is IList)
					return Activator.CreateInstance(example.GetType()) as IList;
				return new ArrayList();
			}
			catch
			{
				return new ArrayList();
			}
		}

		/// <summary>
		/// Returns the field definitions for a source: document columns for document lines, the
		/// table's own info for a table, or the document type's table info found by the parent
		/// table's name for a row collection; otherwise null.
		/// </summary>
		public FieldInfoCollection GetDeclaredFields(ActionSession session, object lines)
		{
			if (lines is DocumentItemCollection)
				return session.DocumentType.Columns;
			if (lines is ITable)
			{
				ITable table = lines as ITable;
				if (table.Info != null)
					return table.Info.Fields;
			}
			else if (lines is RowCollection)
			{
				ITable table = (lines as RowCollection).ParentTable;
				if (table == null)
					return null;
				DocumentTableInfo info = session.DocumentType.Tables.FindByName(table.Name);
				if (info != null)
					return info.Fields;
			}
			return null;
		}

		private FieldFetchCollection GetFieldFetches(Type dataType)
		{
			FieldFetchCollection fieldFetches = new FieldFetchCollection();
			foreach (string fieldName in fields)
			{
				FieldFetch fieldFetch = new FieldFetch();
				string name = fieldName.Trim();
				// "sum(Qty)" is eight characters; removing the four-character prefix and the
				// closing parenthesis with Substring(4, 3) leaves "Qty", marked for Sum.
				if (name.StartsWith("sum(", StringComparison.OrdinalIgnoreCase) && name.EndsWith(")", StringComparison.OrdinalIgnoreCase))
				{
					name = name.Substring(4, name.Length - 5).Trim();
					fieldFetch.FieldTotals = FieldTotals.Sum;
				}
				fieldFetch.FieldName = name;
				fieldFetch.Accessor = GetAccessor(dataType, name);
				fieldFetches.Add(fieldFetch);
			}
			return fieldFetches;
		}

		/// <summary>
		/// Sorts lines from index from to index to. The caller always passes field index 0, so that
		/// check only returns early when sortBy is empty. A single-element range needs no sorting.
		/// </summary>
		private void SortLines(ArrayList lines, StringCollection sortBy, int fieldIndex, int from, int to)
		{
			if (lines == null || lines.Count == 0)
				return;
			if (from == to)
				return;
			if (fieldIndex >= sortBy.Count)
				return;
			DocumentLinesSorter.Sort(lines, sortBy, from, to - from + 1);
		}

		private ArrayList GroupLines(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			if (lines.Count == 0)
				return lines;
			// The exact runtime type of the first line decides: subclasses of Row or DocumentItem,
			// and every other type, are returned ungrouped.
			if (lines[0].GetType() == typeof(Row))
				return GroupRows(lines, groupBy, session);
			if (lines[0].GetType() == typeof(DocumentItem))
				return GroupDocLines(lines, groupBy, session);
			return lines;
		}

		/// <summary>
		/// Groups document lines on any number of fields and empties the input list as it goes.
		/// Each pass takes the first remaining line, clones it as the group head, selects the
		/// remaining lines with equal group values through a nested query, removes them from the
		/// input and adds their quantities and numeric fields into the head.
		/// </summary>
		public static ArrayList GroupDocLines_old(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			ArrayList groupedDocLines = new ArrayList();
			ArrayList bindedLines = new ArrayList(); //те надо учитывать декларированные
			while (lines.Count > 0)
			{
				DocumentItem docItem = lines[0] as DocumentItem;
				if (docItem == null)
					throw new Exception(LR.Get("Not all objects in the collection are of the DocumentItem type."));
				lines.Remove(docItem);
				DocumentItem groupedItem = docItem.Clone();
				groupedDocLines.Add(groupedItem);
				bindedLines.Clear();
				// A bound line sets the head's declared quantity, converted to the head's packing
				// when the packing ids differ. bindedLines records each bound line already
				// counted, so a bound line shared by several grouped lines is added only once.
				if (groupedItem.BindedLine != null) //и они сложатся
				{
					if (groupedItem.PackingId != groupedItem.BindedLine.PackingId && groupedItem.Packing != null)
						groupedItem.DeclaredQuantity =
							groupedItem.Packing.ConvertFrom(groupedItem.BindedLine.DeclaredQuantity, groupedItem.BindedLine.Packing);
					else
						groupedItem.DeclaredQuantity = groupedItem.BindedLine.DeclaredQuantity;
					//строка одна
					bindedLines.Add(groupedItem.BindedLine);
				}
				DocumentQuery docQuery = new DocumentQuery();
				string whereExpr = "";
				int valueId = 0;
				foreach (string groupField in groupBy)
				{
					string valueVariable = "tmpValForGroup" + valueId.ToString();
					valueId++;
					// Group values go into session variables tmpValForGroup0, tmpValForGroup1 and
					// so on, and the expression names those variables, so no value has to be
					// written out as text. The finally block clears them again.
					session.SetVariableValue(valueVariable, docItem.GetField(groupField));
					if (!string.IsNullOrEmpty(whereExpr))
						whereExpr += " && ";
					whereExpr += string.Format("Item.{0} == {1}", groupField, valueVariable);
				}
				docQuery.WhereExpression = whereExpr;
				ICollection found = null;
				try
				{
					// The nested query has default settings, so it binds items as Item, which the
					// built expression expects.
					found = docQuery.SelectLines(lines, session);
				}
				finally
				{
					valueId = 0;
					foreach (string groupField in groupBy)
					{
						string valueVariable = "tmpValForGroup" + valueId.ToString();
						valueId++;
						session.SetVariableValue(valueVariable, null);
					}
				}
				foreach (DocumentItem foundItem in found)
				{
					lines.Remove(foundItem);
					// A quantity is not added when it is itself a group field, because all lines
					// in the group share it. For the same product in a different packing, the
					// found quantity is converted to the head's packing before it is added.
					if (!groupBy.Contains("CurrentQuantity"))
					{
						if (groupedItem.ProductId == foundItem.ProductId && foundItem.PackingId != groupedItem.PackingId && foundItem.Packing != null)
							groupedItem.CurrentQuantity += foundItem.Packing.ConvertTo(foundItem.CurrentQuantity, groupedItem.Packing);
						else
							groupedItem.CurrentQuantity += foundItem.CurrentQuantity;
					}
					if (!groupBy.Contains("DeclaredQuantity"))
					{
						if (foundItem.BindedLine == null)
						{
							if (groupedItem.ProductId == foundItem.ProductId && foundItem.PackingId != groupedItem.PackingId && foundItem.Packing != null)
								groupedItem.DeclaredQuantity += foundItem.Packing.ConvertTo(foundItem.DeclaredQuantity, groupedItem.Packing);
							else
								groupedItem.DeclaredQuantity += foundItem.DeclaredQuantity;
						}
						else
							//если это так, то, собственно, строка будет одна
							if (!bindedLines.Contains(foundItem.BindedLine))
							{
								if (groupedItem.ProductId == foundItem.ProductId && foundItem.PackingId != groupedItem.PackingId && foundItem.Packing != null)
									groupedItem.DeclaredQuantity += foundItem.Packing.ConvertTo(foundItem.DeclaredQuantity, groupedItem.Packing);
								else
									groupedItem.DeclaredQuantity += foundItem.DeclaredQuantity;
								bindedLines.Add(foundItem.BindedLine);
							}
					}
					// Every other field of the found line that is not a group key is merged into
					// the head by CombineFieldValues.
					foreach (FieldValue fieldValue in foundItem.Fields)
					{
						if (groupBy.Contains(fieldValue.FieldName))
							continue;
						CombineFieldValues(groupedItem, foundItem, fieldValue.FieldName);
					}
				}
			}
			return groupedDocLines;
		}

		/// <summary>
		/// Grouping on more than one field goes to GroupDocLines_old. For one field, lines are
		/// first split into buckets by GroupAtField, and each head merges the rest of its own
		/// bucket instead of running a query. Like the multi-field version, it empties the input
		/// list.
		/// </summary>
		public static ArrayList GroupDocLines(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			ArrayList groupedDocLines = new ArrayList();

			if (lines == null || lines.Count == 0)
				return groupedDocLines;

			if (groupBy.Count != 1)
				return GroupDocLines_old(lines, groupBy, session);

			ArrayList bindedLines = new ArrayList(); //те надо учитывать декларированные
			string fieldName = groupBy[0];

			// Buckets use Dictionary key equality, so an int 1 and a decimal 1 land in different
			// groups.
			var groupedLines = GroupAtField(lines, fieldName);

			while (lines.Count > 0)
			{
				DocumentItem docItem = lines[0] as DocumentItem;
				if (docItem == null)
					throw new Exception(LR.Get("Not all objects in the collection are of the DocumentItem type."));
				lines.Remove(docItem);
				DocumentItem groupedItem = docItem.Clone();
				groupedDocLines.Add(groupedItem);
				bindedLines.Clear();

				if (groupedItem.BindedLine != null) //и они сложатся
				{
					if (groupedItem.PackingId != groupedItem.BindedLine.PackingId && groupedItem.Packing != null)
						groupedItem.DeclaredQuantity =
							groupedItem.Packing.ConvertFrom(groupedItem.BindedLine.DeclaredQuantity, groupedItem.BindedLine.Packing);
					else
						groupedItem.DeclaredQuantity = groupedItem.BindedLine.DeclaredQuantity;
					//строка одна
					bindedLines.Add(groupedItem.BindedLine);
				}

				ICollection found = null;
				
				try
				{
					// The lookup maps a null value to DBNull.Value in the same way GroupAtField
					// does, then takes the head out of its bucket so that it is not merged into
					// itself.
					object fieldVal = docItem.GetField(fieldName);
					if (fieldVal == null) fieldVal = DBNull.Value;
					groupedLines[fieldVal].Remove(docItem);
					found = groupedLines[fieldVal];
				}
				catch (Exception) {}

				foreach (DocumentItem foundItem in found)
				{
					// Merged lines are removed from the input so that the while loop never picks
					// them as heads; each removal searches the list linearly.
					lines.Remove(foundItem);
					if (!groupBy.Contains("CurrentQuantity"))
					{
						if (groupedItem.ProductId == foundItem.ProductId && foundItem.PackingId != groupedItem.PackingId && foundItem.Packing != null)
							groupedItem.CurrentQuantity += foundItem.Packing.ConvertTo(foundItem.CurrentQuantity, groupedItem.Packing);
						else
							groupedItem.CurrentQuantity += foundItem.CurrentQuantity;
					}
					if (!groupBy.Contains("DeclaredQuantity"))
					{
						if (foundItem.BindedLine == null)
						{
							if (groupedItem.ProductId == foundItem.ProductId && foundItem.PackingId != groupedItem.PackingId && foundItem.Packing != null)
								groupedItem.DeclaredQuantity += foundItem.Packing.ConvertTo(foundItem.DeclaredQuantity, groupedItem.Packing);
							else
								groupedItem.DeclaredQuantity += foundItem.DeclaredQuantity;
						}
						else
							//если это так, то, собственно, строка будет одна
							if (!bindedLines.Contains(foundItem.BindedLine))
							{
								if (groupedItem.ProductId == foundItem.ProductId && foundItem.PackingId != groupedItem.PackingId && foundItem.Packing != null)
									groupedItem.DeclaredQuantity += foundItem.Packing.ConvertTo(foundItem.DeclaredQuantity, groupedItem.Packing);
								else
									groupedItem.DeclaredQuantity += foundItem.DeclaredQuantity;
								bindedLines.Add(foundItem.BindedLine);
							}
					}
					foreach (FieldValue fieldValue in foundItem.Fields)
					{
						if (groupBy.Contains(fieldValue.FieldName))
							continue;
						CombineFieldValues(groupedItem, foundItem, fieldValue.FieldName);
					}
				}
			}
			return groupedDocLines;
		}

		// Сгруппировать эллементы по определенному полю. Результат - словарь, в которм эллементы разделены по этому полю
		private static Dictionary<object, List<DocumentItem>> GroupAtField(ArrayList lines, string fieldName)
		{
			// Buckets keep lines in input order. Dictionary keys cannot be null, which is why null
			// values are stored under DBNull.Value.
			Dictionary<object, List<DocumentItem>> dict = new Dictionary<object, List<DocumentItem>>();
			foreach (object o in lines)
			{
				DocumentItem docItem = o as DocumentItem;
				
				object fieldVal = docItem.GetField(fieldName);
				if (fieldVal == null) fieldVal = DBNull.Value;
				
				if (dict.ContainsKey(fieldVal))
				{
					List<DocumentItem> list = dict[fieldVal];
					list.Add(docItem);
				}
				else
				{
					dict.Add(fieldVal, new List<DocumentItem>() { docItem });
				}
			}

			return dict;

		}

		/// <summary>
		/// Groups rows in one pass without changing the input. The first row with each key becomes
		/// a cloned head, and later rows with that key are added into it. Groups appear in order of
		/// first appearance: rows (A,2), (B,1), (A,3) grouped on the key give A with 5 and B with
		/// 1.
		/// </summary>
		public static ArrayList GroupRows(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			if (lines == null || lines.Count == 0)
				return lines;
			// Multi-field grouping goes to GroupRows_Multigroup, which, unlike this path, empties
			// the input list.
			if (groupBy.Count != 1)
				return GroupRows_Multigroup(lines, groupBy, session);
			string fieldName = groupBy[0];
			Dictionary<object, Row> groups = new Dictionary<object, Row>();
			ArrayList groupedRows = new ArrayList();
			// The foreach cast makes a non-Row entry fail, and the null check covers null entries.
			foreach (Row row in lines)
			{
				if (row == null)
					throw new Exception(LR.Get("Not all objects in the collection are of the Row type."));
				object key = row.GetField(fieldName);
				if (key == null)
					key = DBNull.Value;
				if (!groups.ContainsKey(key))
				{
					Row groupedRow = row.Clone();
					groupedRows.Add(groupedRow);
					groups.Add(key, groupedRow);
				}
				else
				{
					Row groupedRow = groups[key];
					foreach (FieldValue fieldValue in row.Fields)
					{
						if (fieldName == fieldValue.FieldName)
							continue;
						CombineFieldValues(groupedRow, row, fieldValue.FieldName);
					}
				}
			}
			return groupedRows;
		}

		private static ArrayList GroupRows_Multigroup(ArrayList lines, StringCollection groupBy, ILocalScope session)
		{
			ArrayList groupedRows = new ArrayList();
			while (lines.Count > 0)
			{
				Row row = lines[0] as Row;
				if (row == null)
					throw new Exception(LR.Get("Not all objects in the collection are of the Row type."));
				lines.Remove(row);
				Row groupedRow = row.Clone();
				groupedRows.Add(groupedRow);
				DocumentQuery selector = new DocumentQuery();
				int paramId = 0;
				string where = "";
				foreach (string groupField in groupBy)
				{
					object value = row.GetField(groupField);
					selector.QueryParameters.Add(new DocumentQueryInternalParameter(paramId, value));
					where += "Item." + groupField + "==@" + paramId + " &&";
					paramId++;
				}
				where = where.Substring(0, where.Length - 3);
				selector.WhereExpression = where;
				ICollection found = selector.SelectLines(lines, session);
				foreach (Row foundRow in found)
				{
					lines.Remove(foundRow);
					foreach (FieldValue fieldValue in foundRow.Fields)
					{
						if (groupBy.Contains(fieldValue.FieldName))
							continue;
						CombineFieldValues(groupedRow, foundRow, fieldValue.FieldName);
					}
				}
			}
			return groupedRows;
		}

		/// <summary>
		/// Adds the added line's value for one field into the main line. With field metadata,
		/// read-only fields and any type other than Int32, Double or Decimal are skipped, nulls
		/// count as 0, and the declared native type chooses the arithmetic. Without metadata, the
		/// runtime values decide instead.
		/// </summary>
		private static void CombineFieldValues(Expandable main, Expandable added, string fieldName)
		{
			FieldInfo inf = added.GetAssociatedFieldInfo(fieldName);
			if (inf != null)
			{
				if (inf.ReadOnly)
					return;
				if (inf.FieldTypeCode != TypeCode.Int32 && inf.FieldTypeCode != TypeCode.Double && inf.FieldTypeCode != TypeCode.Decimal)
					return;
				object v1 = main.GetField(fieldName);
				if (v1 == null)
					v1 = 0;
				object v2 = added.GetField(fieldName);
				if (v2 == null)
					v2 = 0;
				Type dataType = inf.FieldNativeType;
				if (dataType == null)
					return;
				if (dataType == typeof(int))
					main.SetField(fieldName, (int)Convertion.Convert(v1, dataType) + (int)Convertion.Convert(v2, dataType));
				else if (dataType == typeof(double))
					main.SetField(fieldName, (double)Convertion.Convert(v1, dataType) + (double)Convertion.Convert(v2, dataType));
				else if (dataType == typeof(decimal))
					main.SetField(fieldName, (decimal)Convertion.Convert(v1, dataType) + (decimal)Convertion.Convert(v2, dataType));
				else if (dataType == typeof(bool))
					main.SetField(fieldName, Convertion.ToBoolean(v1) && Convertion.ToBoolean(v2));
			}
			else
			{
				//си шарп доступ
				object v2 = added.GetField(fieldName);
				if (v2 == null)
					return;
				Type dataType2 = v2.GetType();
				Type dataType1 = null;
				// Without metadata, a null main value counts as 0 of the added value's type. The
				// main value's type wins when it is int, decimal or double; otherwise the added
				// value's type is used if it is numeric. For example, null plus 2.5 sets the field
				// to 2.5 as a double.
				object v1 = main.GetField(fieldName);
				if (v1 == null)
				{
					v1 = 0;
					dataType1 = dataType2;
				}
				else
					dataType1 = v1.GetType();
				//слагательным может быть только число, естественно, и даже более того, или интеджер, или дабл
				Type dataType = null;
				if (dataType1 != typeof(int) && dataType1 != typeof(decimal) && dataType1 != typeof(double))
				{
					if (dataType2 != typeof(int) && dataType2 != typeof(decimal) && dataType2 != typeof(double))
						return;
					else
						dataType = dataType2;
				}
				else
					dataType = dataType1;
				if (dataType == typeof(int))
					main.SetField(fieldName, (int)Convertion.Convert(v1, dataType) + (int)Convertion.Convert(v2, dataType));
				else if (dataType == typeof(double))
					main.SetField(fieldName, (double)Convertion.Convert(v1, dataType) + (double)Convertion.Convert(v2, dataType));
				else if (dataType == typeof(decimal))
					main.SetField(fieldName, (decimal)Convertion.Convert(v1, dataType) + (decimal)Convertion.Convert(v2, dataType));
			}
		}

		/// <summary>
		/// Projects each line into a clone with only the fetched fields. Clones that are equal on
		/// every field not marked Sum are merged into the earlier one, with the Sum fields added
		/// together. With fields Product and sum(Qty), lines (P1,2), (P2,1), (P1,5) become (P1,7)
		/// and (P2,1). With only Sum fields there are no comparers, so all lines merge into one
		/// line of totals.
		/// </summary>
		private ArrayList FilterLines(ArrayList selectedLines, FieldFetchCollection fieldFetches)
		{
			if (selectedLines == null || selectedLines.Count == 0)
				return new ArrayList();
			ArrayList clonedLines = new ArrayList(selectedLines.Count);
			foreach (object line in selectedLines)
			{
				IExpandable item = CloneItem(line as IExpandable, fieldFetches);
				clonedLines.Add(item);
			}

			Type dataType = selectedLines[0].GetType();
			ArrayList comparers = new ArrayList();
			foreach (FieldFetch fieldFetch in fieldFetches)
			{
				if (fieldFetch.FieldTotals != FieldTotals.None)
					continue;
				// Accessors that can compare, namely computed fields, compare with their own
				// logic; all others get a comparer built for the first line's type and the field
				// name.
				if (fieldFetch.Accessor is IComparer)
					comparers.Add(fieldFetch.Accessor);
				else
					comparers.Add(GetComparer(dataType, fieldFetch.FieldName));
			}
			// Compares every pair, so the cost grows with the square of the number of lines.
			for (int index = 0; index < clonedLines.Count; index++)
			{
				for (int secondIndex = index + 1; secondIndex < clonedLines.Count; secondIndex++)
				{
					bool areEqual = true;
					foreach (IComparer comparer in comparers)
					{
						if (comparer.Compare(clonedLines[index], clonedLines[secondIndex]) != 0)
						{
							areEqual = false;
							break;
						}
					}
					if (areEqual)
					{
						foreach (FieldFetch fieldFetch in fieldFetches)
						{
							if (fieldFetch.FieldTotals == FieldTotals.Sum)
							{
								object v1 = fieldFetch.Accessor.GetField(clonedLines[index]);
								object v2 = fieldFetch.Accessor.GetField(clonedLines[secondIndex]);
								object result = FieldFetch.Add(v1, v2);
								fieldFetch.Accessor.SetField(clonedLines[index], result);
							}
						}
						clonedLines.RemoveAt(secondIndex);
						// After a removal the next clone moves into the removed slot, so the index
						// steps back to compare it too.
						secondIndex--;
					}
				}
			}
			return clonedLines;
		}

		private class PropertyComparer : IComparer
		{
			private int acs;
			PropertyInfo property;

			public PropertyComparer(PropertyInfo property, bool ascending)
			{
				this.property = property;
				// acs is +1 for ascending and -1 for descending and multiplies the result of
				// Compare.
				acs = ascending ? 1 : -1;
			}

			public int Compare(object x, object y)
			{
				object v1 = property.GetValue(x, null);
				object v2 = property.GetValue(y, null);
				return DocumentQuery.Compare(v1, v2) * acs;
			}
		}

		private class FieldComparer : IComparer
		{
			private int acs;
			private string fieldName;

			public FieldComparer(string fieldName, bool ascending)
			{
				this.fieldName = fieldName;
				acs = ascending ? 1 : -1;
			}

			/// <summary>
			/// With an active session, each value is read by evaluating {TempComVal.field} with the
			/// item bound to TempComVal, which also resolves dotted paths; the variable is removed
			/// afterwards. Without a session, a plain expandable field is read.
			/// </summary>
			public int Compare(object x, object y)
			{
				object v1 = null;
				object v2 = null;
				if (ActionSession.ActiveSession != null)
				{
					ActionSession.ActiveSession["TempComVal"] = x;
					v1 = ActionSession.ActiveSession.FindTemplateValue("{TempComVal." + fieldName + "}", true);
					ActionSession.ActiveSession["TempComVal"] = y;
					v2 = ActionSession.ActiveSession.FindTemplateValue("{TempComVal." + fieldName + "}", true);
					ActionSession.ActiveSession.Remove("TempComVal");
				}
				else
				{
					v1 = (x as IExpandable).GetField(fieldName);
					v2 = (y as IExpandable).GetField(fieldName);
				}
				return DocumentQuery.Compare(v1, v2) * acs;
			}
		}

		/// <summary>
		/// Gives a readable query text such as "select (Product, sum(Qty)) from Current where
		/// Item.Qty &gt; 5 sort by Product". It prints whereExpression in its current state,
		/// substituted or not, and does not convert the Where pairs.
		/// </summary>
		public override string ToString()
		{
			string selectStr = "*";
			if (this.Fields.Count > 0)
				selectStr = string.Join(", ", this.Fields.ToArray());
			string whereStr = "";
			if (!string.IsNullOrEmpty(whereExpression))
				whereStr = " where " + whereExpression;
			string groupByStr = "";
			if (this.GroupBy.Count > 0)
				groupByStr = " group by " + string.Join(", ", this.GroupBy.ToArray());
			string sortStr = "";
			if (this.SortBy.Count > 0)
				sortStr = " sort by " + string.Join(", ", this.SortBy.ToArray());

			return "select (" + selectStr + ") from " +
				(string.IsNullOrEmpty(this.From) ? documentLines.ToString() : this.From) +
				whereStr + groupByStr + sortStr;
		}

		/// <summary>
		/// Parses an optional " asc" or " desc" suffix in any letter case, so "Price desc" sorts
		/// Price descending. A matching property, found case-insensitively and including non-public
		/// and static ones, is compared by reflection; any other name falls back to the field
		/// comparer.
		/// </summary>
		public static IComparer GetComparer(Type dataType, string fieldName)
		{
			bool ascending = true;
			fieldName = fieldName.Trim();
			if (fieldName.EndsWith(" asc", StringComparison.OrdinalIgnoreCase))
				fieldName = fieldName.Substring(0, fieldName.Length - 4).Trim();
			else
				if (fieldName.EndsWith(" desc", StringComparison.OrdinalIgnoreCase))
				{
					fieldName = fieldName.Substring(0, fieldName.Length - 5).Trim();
					ascending = false;
				}
			if (dataType == null)
				dataType = typeof(DocumentItem);
			PropertyInfo info = dataType.GetProperty(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase | BindingFlags.Static);
			if (info != null)
				return new PropertyComparer(info, ascending);
			return new FieldComparer(fieldName, ascending);
		}
		/// <summary>
		/// Nulls sort before all values. Otherwise the other value is converted to the type of the
		/// first comparable one, so comparing 5 with "7" compares 5 with 7. Two objects that are
		/// not comparable give 0 when Equals holds and 1 in all other cases.
		/// </summary>
		public static int Compare(object x, object y)
		{
			if (x == null && y == null)
				return 0;
			if (x == null && y != null)
				return -1;
			if (y == null && x != null)
				return 1;
			IComparable c1 = x as IComparable;
			if (c1 != null)
				return c1.CompareTo(Convertion.Convert(y, c1.GetType()));
			IComparable c2 = y as IComparable;
			if (c2 != null)
				return c2.CompareTo(Convertion.Convert(x, c2.GetType()));
			if (x.Equals(y))
				return 0;
			return 1;
		}

		/// <summary>
		/// Evaluates the expression against a ServerMathItem placeholder with hybrid server math.
		/// When the result is a ServerMathItem, its text form becomes the where expression;
		/// otherwise the expression is kept as given. Every path assigns through WhereExpression
		/// and so clears the stored template.
		/// </summary>
		public void SetRemoteWhereExpression(ILocalScope localScope, string whereExpr)
		{
			if (string.IsNullOrEmpty(whereExpr))
			{
				WhereExpression = whereExpr;
				return;
			}
			ActionSessionTemp tmp = new ActionSessionTemp(localScope, "Item");
			tmp.SetVariableValue("Item", new ServerMathItem());
			ServerHybridMath math = new ServerHybridMath();
			object res = CompiledExpression.Compile(whereExpr).Evaluate(tmp, CompiledExpression.DefaultGlobalScope, math);
			if (res is ServerMathItem)
				WhereExpression = res.ToString();
			else
				WhereExpression = whereExpr;
		}

		public static IFieldAccessor GetAccessor(Type dataType, string fieldName)
		{
			fieldName = fieldName.Trim();
			// An entry that contains '=' and both braces, such as "Total = {Item.Qty}", becomes a
			// computed field; anything else is a property, matched case-insensitively, or else an
			// expandable field.
			if (fieldName.IndexOf('=') != -1 && fieldName.IndexOf("{") != -1 && fieldName.IndexOf("}") != -1)
				return new SessionAccesor(fieldName, dataType);
			if (dataType == null)
				dataType = typeof(DocumentItem);
			PropertyInfo info = dataType.GetProperty(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
			if (info != null)
				return new PropertyAccessor(info);
			return new FieldAccessor(fieldName);
		}

		public interface IFieldAccessor
		{
			object GetField(object item);
			void SetField(object item, object value);
		}

		/// <summary>
		/// Reads and writes through IExpandable. Other objects read as null, and writes to them are
		/// ignored.
		/// </summary>
		private class FieldAccessor : IFieldAccessor
		{
			private string fieldName;

			public FieldAccessor(string fieldName)
			{
				this.fieldName = fieldName;
			}

			public object GetField(object item)
			{
				if (item is IExpandable)
					return (item as IExpandable).GetField(fieldName);
				return null;
			}

			public void SetField(object item, object value)
			{
				if (item is IExpandable)
					(item as IExpandable).SetField(fieldName, value);
			}
		}

		private class PropertyAccessor : IFieldAccessor
		{
			PropertyInfo propertyInfo;

			public PropertyAccessor(PropertyInfo propertyInfo)
			{
				this.propertyInfo = propertyInfo;
			}

			public object GetField(object item)
			{
				return propertyInfo.GetValue(item, null);
			}

			public void SetField(object item, object value)
			{
				// A read-only property is logged and left unchanged instead of throwing.
				if (!propertyInfo.CanWrite)
				{
					Log.Write(string.Format(LR.Get("You cannot assign the {1} property to an object of type {0}."), propertyInfo.DeclaringType.Name,
						propertyInfo.Name));
					return;
				}
				propertyInfo.SetValue(item, value, null);
			}
		}

		/// <summary>
		/// A computed field written as "Target = {template}". It is split at the first '=': reading
		/// evaluates the template with Item temporarily set to the row in the active session and
		/// then restored, writing stores into the target field, and comparison always sorts
		/// ascending.
		/// </summary>
		private class SessionAccesor : IFieldAccessor, IComparer
		{
			private string fieldName;
			private string template;
			private IFieldAccessor setAccesor;

			public SessionAccesor(string fieldName, Type dataType)
			{
				int eqIndex = fieldName.IndexOf('=');
				this.fieldName = fieldName.Substring(0, eqIndex).Trim();
				this.template = fieldName.Substring(eqIndex + 1).Trim();
				// The target field resolves like any other field name, so it may be a property or
				// an expandable field.
				setAccesor = DocumentQuery.GetAccessor(dataType, this.fieldName);
				if (setAccesor == null)
					throw new Exception(string.Format(LR.Get("Couldn't get access for '{0}'. Field name: '{1}'."), dataType.Name, this.fieldName));
			}

			public object GetField(object item)
			{
				//по-хорошему переменная должна идти через DocumentQuery.SetTable(), но простого переключения явно достаточно
				object oldItem = ActionSession.ActiveSession["Item"];
				ActionSession.ActiveSession["Item"] = item;
				object val = ActionSession.ActiveSession.FindTemplateValue(template);
				ActionSession.ActiveSession["Item"] = oldItem;
				return val;
			}

			public void SetField(object item, object value)
			{
				setAccesor.SetField(item, value);
			}

			public int Compare(object x, object y)
			{
				object v1 = GetField(x);
				object v2 = GetField(y);
				return DocumentQuery.Compare(v1, v2);
			}
		}

		public enum FieldTotals { None, Sum };

		public class FieldFetch
		{
			private FieldTotals fieldTotals;
			IFieldAccessor accessor;
			private string fieldName = "";

			public FieldFetch()
			{ }

			public string FieldName
			{
				get { return fieldName; }
				set { fieldName = value; }
			}

			public FieldTotals FieldTotals
			{
				get { return fieldTotals; }
				set { fieldTotals = value; }
			}

			public IFieldAccessor Accessor
			{
				get { return accessor; }
				set { accessor = value; }
			}

			/// <summary>
			/// Combines two values. The type order is decimal, then double, then int, then float,
			/// then long: Add(2, 3.5) gives 5.5 and Add(1, 2L) gives int 3. Two bools give their
			/// And. Any other pair is joined as text with ", ", so Add("A","B") gives "A, B" and
			/// Add(null,"B") gives "B". Two nulls give null.
			/// </summary>
			public static object Add(object v1, object v2)
			{
				if (v1 == null && v2 == null)
					return null;
				// A single null becomes an empty string, so the number conversions and the text
				// join receive "" in its place.
				if (v1 == null)
					v1 = "";
				if (v2 == null)
					v2 = "";
				if (v1 is decimal || v2 is decimal)
					return Convertion.ToDecimal(v1) + Convertion.ToDecimal(v2);
				else if (v1 is double || v2 is double)
					return Convertion.ToDouble(v1) + Convertion.ToDouble(v2);
				else if (v1 is int || v2 is int)
					return Convertion.ToInt32(v1) + Convertion.ToInt32(v2);
				else if (v1 is float || v2 is float)
					return Convert.ToSingle(v1) + Convert.ToSingle(v2);
				else if (v1 is long || v2 is long)
					return Convert.ToInt64(v1) + Convert.ToInt64(v2);
				else if (v1 is bool && v2 is bool)
					return (bool)v1 && (bool)v2;
				else
				{
					string s1 = v1.ToString();
					string s2 = v2.ToString();
					if (s1 == string.Empty)
						return s2;
					if (s2 == string.Empty)
						return s1;
					return s1 + ", " + s2;
				}
			}
		}

		/// <summary>
		/// A typed list of FieldFetch items that FilterLines and CloneItem walk in order.
		/// </summary>
		private class FieldFetchCollection : CollectionBase
		{
			public void Add(FieldFetch item)
			{
				List.Add(item);
			}

			public FieldFetch this[int index]
			{
				get { return (List[index] as FieldFetch); }
				set { List[index] = value; }
			}
		}

	}
}
