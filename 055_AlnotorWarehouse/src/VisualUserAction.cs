using Alnotor.Parsing;
using Alnotor.Collections;
using Alnotor.Execution;
using System.ComponentModel;
using System.Windows.Forms;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Выводит пользовательский текст и заголовки. В основном используется для 
	/// сообщения пользователю каких-либо дополнительных указаний. Для вывода запроса информации
	/// следует использовать VisualInputAction.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class VisualUserAction : VisualAction
	{
		public VisualUserAction()
			: base()
		{
		}

		/// <summary>
		/// Text shown in the page body.
		/// </summary>
		public string MainText
		{
			get;
			set;
		}

		public bool Transparent
		{
			get;
			set;
		}

		/// <summary>
		/// Hidden from the property grid; behaviour is unchanged from the base.
		/// </summary>
		[Browsable(false)]
		public override string NextDirection
		{
			get
			{
				return base.NextDirection;
			}
			set
			{
				base.NextDirection = value;
			}
		}
	}
}
