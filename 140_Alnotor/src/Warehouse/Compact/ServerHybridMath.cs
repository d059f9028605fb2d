/*
 * Evaluates binary operators over mixed values. When either operand is a ServerMathItem, the
 * operation is not computed but written as expression text in a new ServerMathItem; otherwise it
 * goes to GenericMath.Default. Literal operands are written in source form, with strings quoted
 * and escaped through a regex built once from escapeMapping. Reading a field or calling a method
 * on a ServerMathItem also yields a longer path or call text. A chain of field reads, calls and
 * operators therefore produces one expression string instead of a value.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
  /// <summary>
  /// Гибридная машина вычислений. Для серверных элементов строит текст выражения, для остальных значений вычисляет результат.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ServerHybridMath : IMath
  {
    /// <summary>
    /// When true, HybridOp puts spaces around the operator, giving "a + b" instead of "a+b".
    /// Nothing in this class assigns it.
    /// </summary>
    protected bool _separateOperations;

    /// <summary>
    /// HybridOp builds its result through this overridable hook; CreateItem below is a separate
    /// hook.
    /// </summary>
    protected virtual ServerMathItem CreateMathItem(string view, bool isop)
    {
      return new ServerMathItem(view, isop);
    }

    public virtual ServerMathItem CreateItem(string view, bool withOp)
    {
      return new ServerMathItem(view, withOp);
    }

    public virtual object Add(object left, object right)
    {
      // Every operator below follows the same rule: if either side is a ServerMathItem, the result
      // is expression text. Comparisons and logic then also return a ServerMathItem, not a bool.
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "+");
      return Alnotor.GenericMath.Default.Add(left, right);
    }

    protected virtual object HybridOp(object left, object right, string op)
    {
      StringBuilder sb = new StringBuilder();
      // An operand marked WithOp is parenthesized to keep its grouping. Multiplying an item "a+b"
      // by 2 gives "(a+b)*2", while a plain "Item.Price" is written bare.
      if (left is ServerMathItem)
      {
        if ((left as ServerMathItem).WithOp)
          sb.Append('(').Append(left.ToString()).Append(')');
        else
          sb.Append(left.ToString());
      }
      else
        sb.Append(ToEscapedString(left));


      if (_separateOperations)
        sb.Append(" ");
      sb.Append(op);
      if (_separateOperations)
        sb.Append(" ");

      if (right is ServerMathItem)
      {
        if ((right as ServerMathItem).WithOp)
          sb.Append('(').Append(right.ToString()).Append(')');
        else
          sb.Append(right.ToString());
      }
      else
        sb.Append(ToEscapedString(right));

      // The result is marked WithOp, so using it in a further operation wraps it in parentheses.
      return CreateMathItem(sb.ToString(), true);
    }


    /// <summary>
    /// null is written as the word null. Strings are escaped and quoted. DateTime and TimeSpan are
    /// quoted after Convertion.ToString. Other values are written unquoted through
    /// Convertion.ToString.
    /// </summary>
    protected virtual string ToEscapedString(object val)
    {
      if (val == null)
        return "null";
      if (val is string)
        return '"' + Escape((string)val) + '"';

      if (val is DateTime || val is TimeSpan)
        return '"' + Convertion.ToString(val) + '"';
      return Convertion.ToString(val);
    }

    /// <summary>
    /// The keys are joined with "|" into one regex pattern. Most keys are the literal character,
    /// which matches itself; the backslash key is the pattern @"\\", which matches a single
    /// backslash.
    /// </summary>
    private static Dictionary<string, string> escapeMapping = new Dictionary<string, string> {
      {"\"", "\\\""},
      {@"\\", @"\\"},
      {"\a", @"\a"},
      {"\b", @"\b"},
      {"\f", @"\f"},
      {"\n", @"\n"},
      {"\r", @"\r"},
      {"\t", @"\t"},
      {"\v", @"\v"},
      {"\0", @"\0"},
    };

    private static Regex escapeRegex;
    /// <summary>
    /// The static constructor builds the regex once, before Escape can first run.
    /// </summary>
    static ServerHybridMath()
    {
      string[] escapeTokens = new string[escapeMapping.Keys.Count];
      escapeMapping.Keys.CopyTo(escapeTokens, 0);
      escapeRegex = new Regex(string.Join("|", escapeTokens));
    }

    /// <summary>
    /// Each matched character is replaced by its escape: a quote becomes \" and a tab becomes \t.
    /// </summary>
    public static string Escape(string s)
    {
      return escapeRegex.Replace(s, EscapeMatchEval);
    }

    private static string EscapeMatchEval(Match m)
    {
      if (escapeMapping.ContainsKey(m.Value))
        return escapeMapping[m.Value];

      // For a backslash, m.Value is the single character "\", which is not a key. Regex.Escape
      // turns it into @"\\", which is a key and maps to two backslashes, so "C:\x" becomes
      // "C:\\x".
      return escapeMapping[Regex.Escape(m.Value)];
    }

    public virtual object Substract(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "-");
      return Alnotor.GenericMath.Default.Substract(left, right);
    }

    public virtual object Multiply(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "*");
      return Alnotor.GenericMath.Default.Multiply(left, right);
    }

    public virtual object Divide(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "/");
      return Alnotor.GenericMath.Default.Divide(left, right);
    }

    public virtual object Mod(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "%");
      return Alnotor.GenericMath.Default.Mod(left, right);
    }

    public virtual object Equals(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "==");
      return Alnotor.GenericMath.Default.Equals(left, right);
    }

    public virtual object NotEquals(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "!=");
      return Alnotor.GenericMath.Default.NotEquals(left, right);
    }

    public virtual object IsGreaterThan(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, ">");
      return Alnotor.GenericMath.Default.IsGreaterThan(left, right);
    }

    public virtual object IsGreaterOrEquals(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, ">=");
      return Alnotor.GenericMath.Default.IsGreaterOrEquals(left, right);
    }

    public virtual object IsLowerThan(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "<");
      return Alnotor.GenericMath.Default.IsLowerThan(left, right);
    }

    public virtual object IsLowerOrEquals(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "<=");
      return Alnotor.GenericMath.Default.IsLowerOrEquals(left, right);
    }


    public virtual object BinaryOr(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "|");
      return Alnotor.GenericMath.Default.BinaryOr(left, right);
    }

    public virtual object BinaryAnd(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "&");
      return Alnotor.GenericMath.Default.BinaryAnd(left, right);
    }

    /// <summary>
    /// Reports that LogicalAnd and LogicalOr are implemented here.
    /// </summary>
    public virtual bool LogicImplemented
    {
      get { return true; }
    }

    /// <summary>
    /// Both operands arrive already evaluated; with a server item, this only writes "left
    /// &amp;&amp; right" as text.
    /// </summary>
    public virtual object LogicalAnd(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "&&");
      return Alnotor.GenericMath.Default.LogicalAnd(left, right);
    }

    public virtual object LogicalOr(object left, object right)
    {
      if ((left is ServerMathItem) || (right is ServerMathItem))
        return HybridOp(left, right, "||");
      return Alnotor.GenericMath.Default.LogicalOr(left, right);
    }
  }


  /// <summary>
  /// Элемент математики.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ServerMathItem : IExpandable, IMethodCaller
  {
    /// <summary>
    /// Marks a composite expression that HybridOp must parenthesize when the item is used as an
    /// operand.
    /// </summary>
    private bool _withOp;
    private string _view = "";

    public ServerMathItem(string view, bool withOp)
    {
      this._view = view;
      this._withOp = withOp;
    }

    public virtual ServerMathItem CreateItem(string view, bool withOp)
    {
      return new ServerMathItem(view, withOp);
    }

    /// <summary>
    /// The default root view is "Item", so GetField("Price") yields "Item.Price".
    /// </summary>
    public ServerMathItem() : this("Item", false)
    {
    }

    protected virtual string View
    {
      get { return this._view; }
      set { this._view = value; }
    }

    public virtual bool WithOp
    {
      get { return _withOp; }
      set { _withOp = value; }
    }

    public override string ToString()
    {
      return View;
    }

    #region IExpandable Members

    public FieldValueCollection Fields
    {
      get { return null; }
    }

    #endregion

    #region IPropertyProvider Members

    public System.Reflection.PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
    {
      return null;
    }

    public System.Reflection.PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
    {
      return null;
    }

    /// <summary>
    /// Field access appends ".fieldName" to the view and is not WithOp; "Item" becomes
    /// "Item.Sender".
    /// </summary>
    public virtual object GetField(string fieldName)
    {
      return this.CreateItem(View + "." + fieldName, false);
    }

    #endregion

    #region IFieldAssignerAndScanner Members

    public void SetField(string fieldName, object value)
    {
      // Items only describe expressions, so assigning a field throws.
      throw new NotSupportedException();
    }

    #endregion

    #region IMethodCaller Members

    public virtual object Invoke(string name, object[] args)
    {
      StringBuilder sb = new StringBuilder();

      // Renders a call: view "Item", name "Find" and args ("x", null) give Item.Find("x", null).
      sb.Append(View).Append('.').Append(name).Append('(');
      bool isFirst = true;
      foreach (object o in args)
      {
        if (!isFirst)
          sb.Append(", ");
        if (o == null)
          sb.Append("null");
        else if (o is string)
          sb.Append('"' + ServerHybridMath.Escape(Convertion.ToString(o)) + '"');
        else
          sb.Append(Convertion.ToString(o));
        isFirst = false;
      }
      sb.Append(')');

      // A call result is not WithOp, so HybridOp writes it without parentheses.
      return this.CreateItem(sb.ToString(), false);
    }

    #endregion
  }
}
