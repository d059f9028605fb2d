using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Alnotor.DataCollection;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Реализует IInplaceControlContext, предоставляя конкретный текстовый контрол для редактирования значения
	/// </summary>
	public class InplaceEditContext : InplaceControlContextBase
	{
		/// <summary>
		/// Контекст контрола уже, как правило, сохранен в Value, т.е.
		/// после активации редактирования изменять Value нельзя, вызывая цикл обновления
		/// <br/>
		/// Правильно выглядит так, что Context.AfterActivation(), Context.ActiveControlContext.Value = NewValue, Context.Deactivate()
		/// </summary>
		/// <param name="storage">Контекст, создающий этот InplaceControlContextBase</param>
		public InplaceEditContext(InplaceContextStorage storage) : base(storage) { }

		private string _text;
		/// <summary>
		/// Устанавливает текст в текстбоксе
		/// </summary>
		public virtual string Text
		{
			get { return _text; }
			set
			{
				_text = value;
			}
		}

		private bool _lastValueValid;
		/// <summary>
		/// Возвращает, является ли успешным последнее обновление значения
		/// </summary>
		public bool LastValueValid
		{
			get { return _lastValueValid; }
			set { _lastValueValid = value; }
		}

		/// <summary>
		/// Возвращает, является ли успешным заполнение значения шаблона
		/// </summary>
		protected virtual bool HasValidTemplateValue
		{
			get
			{
				string val = TextBlock.GetAttribute("value");

				if ( string.IsNullOrEmpty(val) ) return false;
				string v = val.Trim();
				if ( string.IsNullOrEmpty(v) ) return false;

				// Only a value written as a template, starting with '{' and ending with '}' after
				// trimming, counts; "{x}" passes, "x" or an empty attribute does not.
				if ( v[0] == '{' && v[v.Length-1] == '}' )
					return true;

				return false;
			}
		}

		/// <summary>
		/// Создает управляющий элемент из элемента разметки
		/// </summary>
		protected virtual TextBoxBase CreateTextBox()
		{
			RegexpTextBox ret = new RegexpTextBox();

			string mask = TextBlock.GetAttribute("mask");
			if ( !string.IsNullOrEmpty(mask) )
				ret.Regexp = mask;

			ret.TextAlign = GetTextAlign();

			return ret;
		}

		/// <summary>
		/// Возвращает значение из шаблона, проверяя его на корректность
		/// </summary>
		public virtual string GetTemplateValueString()
		{
			object templValue = GetTemplateValue();
			if ( templValue == null ) return "";

			// The template value is converted to text and shown even when it fails conversion to
			// the data type; LastValueValid only records whether conversion succeeded.
			var res = (string)Convertion.Convert( templValue, typeof( string ) );
			try
			{
				ConvertStringToValue( res );
				LastValueValid = true;
			}
			catch ( Exception )
			{
				LastValueValid = false;
			}

			return res;
		}

		/// <summary>
		/// Возвращает Тип значения, который получается от контрола
		/// </summary>
		public virtual TypeCode GetDataType()
		{
			var self = TextBlock as InplaceEditTextBlock;
			if ( self != null )
				return self.GetDataTypeCode();

			return TypeCode.String;
		}

		/// <summary>
		/// Тип авто-открываемой клавиатуры при активации контрола = (Привязка к атрибуту DataType)
		/// </summary>
		public override string AutoKeyboardType
		{
			get { return ( TextBlock as InplaceEditTextBlock ).AutoKbdType; }
		}

		/// <summary>
		/// Возвращает положение текста внутри edit control, используя правила css
		/// </summary>
		protected HorizontalAlignment GetTextAlign()
		{
			var props = TextMarkup.GetCssEditProperties( TextBlock.GetAttribute( "class" ), TextBlock.GetAttribute( "style" ), true, false, false );
			return props.TextAlign;
		}

		/// <summary>
		/// Возвращает управляющий элемент, инициализированный значениями из связанного текстового блока
		/// </summary>
		public override System.Windows.Forms.Control CreateControlWithContext()
		{
			// The order matters: the text is set before ConnectEvents, so this first assignment
			// does not raise the TextChanged handler; the key locks are instead updated explicitly
			// afterwards.
			var ret = CreateTextBox();

			string txt = string.Empty;

			// Поддержка значения, заданного в разметке как шаблон (начинается с { и заканчивается }). Значение должно быть корректным
			if ( HasValidTemplateValue )
				txt = GetTemplateValueString();
			// Поддержка значения, ранее установленного извне программно и зафиксированного в конвексте
			else if ( !string.IsNullOrEmpty( Text ) )
				txt = Text;

			ret.Text = txt;
			ret.BorderStyle = BorderStyle.None;
			ret.Font = CreateFont();

			// The one-pixel inset keeps the borderless box inside the block's bounds, so the frame
			// drawn by the markup stays visible.
			ret.Left = Bounds.Left + 1;
			ret.Top = Bounds.Top + 1;
			ret.Width = Bounds.Width - 1;
			ret.Height = Bounds.Height - 1;

			ConnectEvents( ret );
			UpdateInplaceKeyboardLockKeys( txt );

			return ret;
		}

		/// <summary>
		/// Зашивает в очередь обработку сообщений LBUTTONDOWN и LBUTTONUP на переданный контрол, эмулируя нажатие на контрол в указанных координатах
		/// </summary>
		public override void PerformInitializationFocus( System.Windows.Forms.Control control, int x, int y )
		{
			try
			{
				// Any failure here is swallowed; the simulated click is a convenience and must not
				// break activation.
				if ( control == null || Win32Native.IsWindow( control.Handle ) == 0 ) return;
				if ( control.Parent == null ) return;
				Win32Native.POINT pt = new Win32Native.POINT( x, y );
				Win32Native.ClientToScreen( control.Parent.Handle, ref pt );
				Win32Native.ScreenToClient( control.Handle, ref pt );

				// lParam packs y in the high word and x in the low word; for x=10, y=20 it is
				// (20<<16)|10 = 1310730. Negative client coordinates would spill into the high
				// word.
				int lParamPos = pt.y;
				lParamPos <<= 16;
				lParamPos |= pt.x;

				// Messages are posted, not sent, so the click is handled after the control
				// finishes being shown and focused.
				Win32Native.PostMessage( control.Handle, Win32Native.WM_LBUTTONDOWN, (IntPtr)Win32Native.MK_LBUTTON, (IntPtr)lParamPos );
				Win32Native.PostMessage( control.Handle, Win32Native.WM_LBUTTONUP, (IntPtr)Win32Native.MK_LBUTTON, (IntPtr)lParamPos );
			}
			catch { }
		}

		private void ConnectEvents( TextBoxBase result )
		{
			// Detaching first makes repeated calls on the same box leave exactly one subscription
			// per event.
			DisconnectEvents( result );
			result.LostFocus += new EventHandler( ctrl_LostFocus );
			result.Leave += new EventHandler( ctrl_Leave );
			result.TextChanged += new EventHandler( Result_TextChanged );
			result.KeyDown += new System.Windows.Forms.KeyEventHandler( result_KeyDown );
		}

		private void DisconnectEvents( TextBoxBase result )
		{
			result.LostFocus -= new EventHandler( ctrl_LostFocus );
			result.Leave -= new EventHandler( ctrl_Leave );
			result.TextChanged -= new EventHandler( Result_TextChanged );
			result.KeyDown -= new System.Windows.Forms.KeyEventHandler( result_KeyDown );
		}

		private void Result_TextChanged( object sender, EventArgs e )
		{
			var ctrl = sender as System.Windows.Forms.Control;
			if ( ctrl.IsDisposed ) return;
			// Обновление блокировки клавиш ввода текста связанной id-шником. Клавиши очищаются когда inplace-контекст активируется,
			// а блокированность клавиш для выбранного контекста обновляется только тогда, когда контрол получает новый текст
			UpdateInplaceKeyboardLockKeys( ( ctrl as TextBoxBase ).Text );
		}

		/// <summary>
		/// Called on key down in control, handles the Enter key
		/// </summary>
		protected virtual void result_KeyDown( object sender, KeyEventArgs e )
		{
			if ( ( sender as System.Windows.Forms.Control ).IsDisposed ) return;
			if ( e.KeyCode == Keys.Return )
			{
				// Enter saves before raising the event, so handlers of the entered value see the
				// converted, post-processed value.
				SaveControlContext( sender as System.Windows.Forms.Control );
				RaiseOnValueEntered( null );
			}
		}

		/// <summary>
		/// Вызывает сохранение значения из контрола в ассоциированное с ним значение
		/// в слотах текстового блока
		/// </summary>
		/// <param name="ctrl">InplaceEditControl, в котором необходимо сохранить значение</param>
		public override void SaveControlContext( System.Windows.Forms.Control ctrl )
		{
			var ctrlTxt = ctrl as TextBoxBase;
			if ( ctrlTxt == null )
				throw new Exception( LR.Get( "Unsupported control for this kind of inplace control context" ) );

			object val;

			try
			{
				val = ConvertStringToValue( ctrlTxt.Text );
			}
			catch ( FormatException )
			{
				LastValueValid = false;
				return;
			}

			// Вызываем постобработку (неважно задана ли)
			var val2 = CallPostEditAction( val );

			// Обновляем в связанной области памяти (слот/усройство регистров)
			SetTemplateValue( ctrl, val2 );

			//Обновляем отображаемый текст в элементе контрола
			//Чтобы он не сработал ассоциированно со строкой откладываем срабатывание события
			CustomComboBox cmb = ctrl as CustomComboBox;
			// The combo box's own flag is saved and restored, so this programmatic text update
			// does not run its set-text handling and the previous setting survives.
			bool cur = false;
			if ( cmb != null )
			{
				cur = cmb.IgnoreSetTextEvent;
				cmb.IgnoreSetTextEvent = true;
			}
			ctrlTxt.Text = val2.ToString();
			if ( cmb != null )
			{
				cmb.IgnoreSetTextEvent = cur;
			}

			// Text keeps the last saved display text, so a recreated control starts from it when
			// the markup has no template value.
			Text = val2.ToString();
		}

		/// <summary>
		/// Возвращает значение, определяемое этим контекстом
		/// </summary>
		protected object ConvertStringToValue( string s )
		{
			string format = TextBlock.Format;

			return Convertion.ConvertWithFormat( s, GetDataType(), format, LR.Get, ref _regexFormat );
		}

		private Regex _regexFormat;

		/// <summary>
		/// Получает или устанавливает значение свойства, заполненное текстом контрола
		/// (!) Присвоение InplaceControlContext.Value не обновляет данные контрола Text и Input
		/// </summary>
		public override object Value
		{
			get
			{
				return GetTemplateValue();
			}
			set
			{
				// Only the shared active control is updated; assigning Value on an inactive
				// context changes nothing.
				var ctx = InplaceContextStorage.ActiveControlContext;
				var activecontrol = ( InplaceContextStorage.ActiveControl as TextBoxBase );

				// Проверяем на null - неактивный контекст значение не обновляет
				if ( ctx == null || activecontrol == null ) return;

				SetTemplateValue( activecontrol, value );

				// The box text is refreshed only when this context owns the active control; the
				// caret goes to the end with nothing selected.
				if ( ctx.ControlId == ControlId )
				{
					System.Threading.ThreadStart del1 = () =>
					{
						activecontrol.Text = GetTemplateValueString();
						activecontrol.SelectionStart = activecontrol.Text.Length;
						activecontrol.SelectionLength = 0;
					};

					// The refresh is marshalled to the control's UI thread when Value is set from
					// another thread.
					if ( activecontrol.InvokeRequired )
						activecontrol.Invoke( del1 );
					else
						del1();
				}
			}
		}

		protected virtual void _leaveControl( TextBoxBase ctrl )
		{
			try
			{
				if ( ctrl != null )
				{
					LastValueValid = true;
					SaveControlContext( ctrl );
				}
			}
			catch ( Exception )
			{
				LastValueValid = false;
			}

			// Deactivation runs even when saving failed, so focus loss always closes the editor.
			InplaceContextStorage.DeactivateActiveControlContext();
		}

		private void ctrl_Leave( object sender, EventArgs e )
		{
			// Leave and LostFocus can both fire; the first one deactivates, so the second finds a
			// different active control and skips saving again.
			if ( InplaceContextStorage.ActiveControl == sender )
				_leaveControl( sender as TextBoxBase );
			ResetInplaceKeyboardLockKeys();
			DisconnectEvents( sender as TextBoxBase );
		}

		private void ctrl_LostFocus( object sender, EventArgs e )
		{
			if ( InplaceContextStorage.ActiveControl == sender )
				_leaveControl( sender as TextBoxBase );
			ResetInplaceKeyboardLockKeys();
			DisconnectEvents( sender as TextBoxBase );
		}

		private object CallPostEditAction( string action, object value )
		{
			Parsing.ILocalScope scope = null;
			var res = TextMarkup.SessionUtils.ExtractTemplate( action, scope );
			if ( res != null ) return res;
			return value;
		}

		protected object CallPostEditAction( object value )
		{
			Console.WriteLine( "OnEditConvert " + ( value != null ? value.ToString() : null ) );
			string _onEditConvert = TextBlock.GetAttribute( "oneditconvert" );
			if ( string.IsNullOrEmpty( _onEditConvert ) ) return value;
			if ( TextMarkup.SessionUtils == null ) return value;

			// Any "round" prefix goes to rounding; when the precision cannot be parsed it falls
			// through to evaluating the attribute as a template.
			if ( _onEditConvert.StartsWith( "round" ) )
				if ( CallPostEditActionRound( _onEditConvert, ref value ) )
					return value;

			// Сохраниняем значение переменной value до начала работы экшена
			// Дело в том, что есть цепочные экшены, которые вызывают и ожидают вызова ранее сохраненных экшенов
			// (например, площадь = длина * ширина, а длина = дробь * 2). По окончании работы, возвращаем это значение (экшен value не модифицирует)
			object oldValue = null;
			// The flag stops the finally block from restoring a value that was never read, if
			// GetVariable throws.
			bool savedValue = false;
			try
			{
				Parsing.ILocalScope scope = null;
				oldValue = TextMarkup.SessionUtils.GetVariable( "value", scope );
				savedValue = true;
				TextMarkup.SessionUtils.SetVariable( "value", value );
				return CallPostEditAction( _onEditConvert, value );
			}
			finally
			{
				// Возвращаем значение value назад
				if ( savedValue ) TextMarkup.SessionUtils.SetVariable( "value", oldValue );
			}
		}

		private bool CallPostEditActionRound( string action, ref object value )
		{
			// "round" rounds to 0 decimals, "round:2" to 2, and "round:" to 0; text after "round"
			// without a colon is ignored.
			string ac = action.Length > 5 ? action.Substring( 5 ) : string.Empty;

			int precision = 0;

			bool allow = true;

			if ( !string.IsNullOrEmpty( ac ) && ac.StartsWith( ":" ) )
			{
				ac = ac.Length > 1 ? ac.Substring( 1 ) : string.Empty;

				if ( !string.IsNullOrEmpty( ac ) && !ParsePrecisionString( ac, out precision ) )
					allow = false;
			}

			if ( allow )
			{
				try
				{
					// Only string values are rounded; a value that cannot convert to decimal is
					// left unchanged, yet the action still counts as handled.
					var val = (decimal)Convertion.Convert( value as string, typeof( decimal ) );
					value = RoundInternal( val, precision );
				}
				catch
				{ }
			}

			return allow;
		}

		private decimal RoundInternal( decimal value, int precision )
		{
			// AwayFromZero makes 2.5 become 3 and -2.5 become -3, rather than banker's rounding to
			// 2.
			return Math.Round( value, precision, MidpointRounding.AwayFromZero );
		}

		private bool ParsePrecisionString( string precision, out int value )
		{
			return Int32.TryParse( precision, out value );
		}

		// Сбросить блокировку всех клавиш инлайн-клавиатуры
		private void ResetInplaceKeyboardLockKeys()
		{
			try
			{
				CustomSIP.UpdateEnableButtonBlockInInplaceKbd( ( TextBlock as InplaceEditTextBlock ).InplaceKbdLockId, Storage.Markuper.RootTextBlock, null, true );
			}
			catch ( Exception ex )
			{
				Log.Write( "ResetInplaceKeyboardLockKeys", ex );
			}
		}

		// Обновить блокировку ввода text-кнопок инлайн клавиатуры
		private void UpdateInplaceKeyboardLockKeys( string currentText )
		{
			InplaceEditTextBlock iets = TextBlock as InplaceEditTextBlock;

			// Key locking runs only when the lock id, the key list and a lock type are all set.
			if ( string.IsNullOrEmpty( iets.InplaceKbdLockId ) || string.IsNullOrEmpty( iets.InplaceKbdLockKeys ) || iets.InplaceKbdLockType == InplaceKbdLockType.None ) return;

			bool lockKeysEnabled = GetLockInplaceKeyEnabledNonZeroOrEmpty( currentText, iets.InplaceKbdLockType );

			var dict = CreateEnableInplaceKbdKeysDict( iets.InplaceKbdLockKeys, lockKeysEnabled );

			CustomSIP.UpdateEnableButtonBlockInInplaceKbd( iets.InplaceKbdLockId, Storage.Markuper.RootTextBlock, dict, true );
			Storage.MarkuperControl.Invalidate();
		}

		// Пустая строка всегда считается <=0
		private bool GetLockInplaceKeyEnabledNonZeroOrEmpty( string currentText, InplaceKbdLockType lockType )
		{
			if ( lockType == InplaceKbdLockType.None ) return true;
			// Leading zeros are stripped first, so "007" parses as 7; "000" becomes empty, fails
			// to parse, and disables the keys like zero.
			if ( String.IsNullOrEmpty( currentText ) ) return false;
			int firstIndex = 0;
			for ( ; firstIndex < currentText.Length; firstIndex++ )
			{
				if ( currentText[firstIndex] != '0' )
					break;
			}
			if ( firstIndex > 0 )
				currentText = currentText.Substring( firstIndex );
			try
			{
				// Text that is non-numeric or too large for int disables the keys, the same as
				// zero.
				int val = int.Parse( currentText );

				return val != 0;
			}
			catch { return false; }
		}

		private IDictionary<string, bool> CreateEnableInplaceKbdKeysDict( string keys, bool enabled )
		{
			Dictionary<string, bool> dict = new Dictionary<string, bool>( StringComparer.OrdinalIgnoreCase );

			// Keys are trimmed and compared without case; a repeated key simply overwrites with
			// the same value.
			string[] splitted = keys.Split( ',' );

			foreach ( string key in splitted )
			{
				dict[key.Trim()] = enabled;
			}
			return dict;
		}
	}
}
