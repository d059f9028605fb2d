using Alnotor.Warehouse;
using Alnotor.Parsing;

namespace Alnotor.Execution.Bindings
{
	/// <summary>
	/// Binding - описывает связку параметров(один из источников данных), задает правила связки и проверки.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Binding : IBinding
	{
		public Binding()
		{
		}

		/// <summary>
		/// Gets/sets "targeting" part of binding.
		/// </summary>
		public string Target { get; set; }

		/// <summary>
		/// Gets/sets "source" part of binding. This part may contains expression.
		/// </summary>
		public string Source { get; set; }

		/// <summary>
		/// The property of the bound object that the target names (the RFID commands' DataBind sets it).
		/// </summary>
		public string Path
		{
			get { return Target; }
			set { Target = value; }
		}

		/// <summary>
		/// The expression the value comes from: the source part (the RFID command parameters print it in braces).
		/// </summary>
		public string Expression
		{
			get { return Source; }
			set { Source = value; }
		}

		/// <summary>
		/// Appends a parameter's value as the RFID commands print it: its binding's expression in braces, null,
		/// a quoted string or the value itself (RfidCommandWhereParam.ToString does the same inline).
		/// </summary>
		public static void ValueToString(System.Text.StringBuilder result, object value, Binding binding)
		{
			if (binding != null)
				result.Append('{').Append(binding.Expression).Append('}');
			else if (value == null)
				result.Append("null");
			else if (value is string)
				result.Append('\"').Append(value).Append('\"');
			else
				result.Append(value);
		}

		public override string ToString()
		{
			// When both parts are empty a placeholder pattern is shown instead of " = ", so an
			// unset binding still reads as an assignment.
			if (string.IsNullOrEmpty(Target) && string.IsNullOrEmpty(Source))
				return "Target = Source";

			return string.Format("{0} = {1}", Target, Source);
		}

		/// <summary> The hash code function. </summary>
		/// <returns> The hash code of object</returns>
		public override int GetHashCode()
		{
			// Only the reference hash is used; two bindings with equal Target and Source still
			// hash differently.
			return base.GetHashCode();
		}
	}
}
