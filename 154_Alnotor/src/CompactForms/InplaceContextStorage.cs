using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Класс, осуществляющий инициализацию/провязывание InplaceControl контроллов и их значений из разметки
	/// </summary>
	public class InplaceContextStorage : IDisposable, IEnumerable<KeyValuePair<string, IInplaceControlContext>>
	{
		private ITextMarkup _parentMarkup;

		private Dictionary<string, IInplaceControlContext> _dict;
		/// <summary>
		/// Конекст элемента, активного на данный момент (напр. при создании строки в таблице)
		/// </summary>
		private static IInplaceControlContext _activeControlContext;

		/// <summary>
		/// Управляющий элемент, ассоциированный с выделенным контролом
		/// </summary>
		private static System.Windows.Forms.Control _activeControl;

		/// <summary>
		/// Последний активный контекст (даже если он деактивирован)
		/// </summary>
		private static IInplaceControlContext _lastActiveControlContext;

		public InplaceContextStorage( ITextMarkup parentMarkuper ) { _parentMarkup = parentMarkuper; }

		private Dictionary<string, IInplaceControlContext> Contexts
		{
			get
			{
				// Ids are matched without case, so "Qty" and "qty" refer to one context.
				if ( _dict == null ) _dict = new Dictionary<string, IInplaceControlContext>( StringComparer.InvariantCultureIgnoreCase );
				return _dict;
			}
		}

		public bool IsEmpty
		{
			get
			{
				if ( _dict == null ) return true;
				return _dict.Count <= 0;
			}
		}

		// Ссылка на владыку по украшательству
		public System.Windows.Forms.Control MarkuperControl
		{
			get { return _parentMarkup.MarkuperControl; }
		}

		// Ссылка на владыку по украшательству
		public ITextMarkup Markuper
		{
			get { return _parentMarkup; }
		}

		/// <summary>
		/// Возвращает служебный класс, хранящий состояние редактируемого контрола и связанного с ним значения
		/// </summary>
		/// <param name="id">Id текстового блока в разметке</param>
		public IInplaceControlContext GetContext( string id )
		{
			IInplaceControlContext result = null;
			if ( _dict == null ) return null;
			_dict.TryGetValue( id, out result );

			return result;
		}

		/// <summary>
		/// Добавляет связь текстового блока и его контекста в словарь
		/// </summary>
		/// <param name="id">Id текстового блока в разметке</param>
		public void AddContext( string id, IInplaceControlContext context )
		{
			// Если Id дублируются, уничтожаем старый контекст если он IDisposable
			IInplaceControlContext disp = null;
			Contexts.TryGetValue( id, out disp );
			// A duplicate id replaces the earlier context, which is disposed first when it is
			// IDisposable.
			if ( disp != null && disp is IDisposable )
				( disp as IDisposable ).Dispose();

			Contexts[id] = context;
			// Dropping the manager forces the tab order to be rebuilt on next use, so the new
			// context is included.
			_tabOrderManager = null;
		}

		/// <summary>
		/// Очищает словарь
		/// </summary>
		public void Clear()
		{
			if ( _dict != null ) _dict.Clear();
		}

		/// <summary>
		/// Получает активный контекст редактируемого контрола, если такой есть
		/// </summary>
		public static IInplaceControlContext ActiveControlContext
		{
			get { return _activeControlContext; }
		}

		/// <summary>
		/// Получает последний активный контекст редактируемого контрола, если такой есть
		/// </summary>
		public static IInplaceControlContext LastActiveControlContext
		{
			get { return _lastActiveControlContext; }
		}

		public static void ValidateFocusedControl()
		{
			IInplaceControlContext ctx = ActiveControlContext;
			if ( ctx != null )
				ctx.Storage.Markuper.UpdateContextClass( ctx, "hover" );
		}

		/// <summary>
		/// Получает загруженный активный редактируемый контрол, если такой есть
		/// </summary>
		public static System.Windows.Forms.Control ActiveControl
		{
			get { return _activeControl; }
		}

		/// <summary>
		/// Указывает на необходимость загрузки контекста и его инициализации указанными данными (напр. при клике на контроле)
		/// </summary>
		/// <param name="ctx">Контекст для активации</param>
		/// <param name="parentControl">Управляющий контрол, в котором он будет отображен</param>
		public static void ActivateContext( IInplaceControlContext ctx, System.Windows.Forms.Control parentControl )
		{
			lock ( typeof( InplaceContextStorage ) )
			{
				// The previous context is always deactivated and saved first, even when the new
				// one turns out null or disabled.
				DeactivateActiveControlContext();
				// Никогда нет, что бы активировался неактивны контекст
				if ( ctx == null || !ctx.IsEnabled ) return;

				if ( !string.IsNullOrEmpty( ctx.AutoKeyboardType ) )
					CustomSIP.ShowKeyboard( ctx.AutoKeyboardType );

				ThreadStart initCtx = () =>
				{
					InitContextInt( ctx, parentControl );
				};

				// The control is created on the parent's UI thread, because Windows Forms controls
				// must be built on the thread that owns their parent.
				if ( parentControl.InvokeRequired )
					parentControl.Invoke( initCtx );
				else
					initCtx();
			}
		}
		private static void InitContextInt( IInplaceControlContext ctx, System.Windows.Forms.Control parentControl )
		{
			// Элемент с id уже имеет контроллер, а новый хочет просто пересоздать экземпляр
			if ( ctx.InplaceAfterLayout ) return;

			_activeControl = ctx.CreateControlWithContext();
			if ( _activeControl == null ) return;
			ctx.Storage.Markuper.UpdateContextClass( ctx, "hover" );
			// The hover class is applied before parenting and focus; the active fields are set
			// only after Focus, so focus events raised during Focus do not see this control as
			// active.
			_activeControl.Parent = parentControl;
			_activeControl.BringToFront();

			_activeControl.Focus();
			_activeControlContext = ctx;
			_lastActiveControlContext = ctx;
		}

		/// <summary>
		/// Деактивирует активный контекст инплейс-редактирования, если открыт
		/// </summary>
		public static void DeactivateActiveControlContext()
		{
			lock ( typeof( InplaceContextStorage ) )
			{
				// Прячем клавиатуру, если ее открыли.
				// Клавиатура может быть открыта не из контрола инплейс-редактирования (например, может быть прикрепленная к нему)
				CustomSIP.HideKeyboard();

				// The keyboard is hidden even when nothing is active, because it may have been
				// opened by something else.
				if ( _activeControlContext == null ) return;

				var _actv = _activeControl;
				if ( _actv != null )
				{
					ThreadStart freeCtx = () =>
					{
						DeactiveControlInt( _actv );
					};

					if ( _actv.InvokeRequired )
						_actv.Invoke( freeCtx );
					else
						freeCtx();
				}
				_activeControlContext = null;
			}
		}

		private static void DeactiveControlInt( System.Windows.Forms.Control ctrl )
		{
			CustomSIP.HideKeyboard();
			if ( ctrl.IsDisposed ) return;
			if ( _activeControlContext != null )
			{
				string _onLeaveExpr = _activeControlContext.TextBlock.GetAttribute( "onleaveexpression" );
				string _onLeaveDir = _activeControlContext.TextBlock.GetAttribute( "onleave" );

				// Нужен before, поскольку contextclass зависит от того, что получится после сохранения
				_activeControlContext.Storage.Markuper.UpdateContextClass( _activeControlContext, "" );
				_activeControlContext.SaveControlContext( ctrl );

				// The active control is cleared before the leave expression and direction run, so
				// they cannot re-save or re-enter this control.
				_activeControl = null;

				if ( !String.IsNullOrEmpty( _onLeaveExpr ) )
				{
					try { TextMarkup.CoreUtils.EvaluteCode( _onLeaveExpr ); }
					catch ( Exception ex ) { Log.Write( "error calc onleaveexpression", ex ); }
				}

				if ( !String.IsNullOrEmpty( _onLeaveDir ) )
					TextMarkup.CoreUtils.GoToDirection( _onLeaveDir );
			}
			// The control is disposed even when no context is active.
			ctrl.Dispose();
		}

		/// <summary>
		/// Освобождает ресурсы
		/// </summary>
		public void Dispose()
		{
			if ( _dict == null ) return;

			// Для словаря InplaceEditControl, т.к. они содержат IDisposable объекты 
			foreach ( KeyValuePair<string, IInplaceControlContext> kvp in _dict )
			{
				if ( kvp.Value != null && kvp.Value is IDisposable )
					( kvp.Value as IDisposable ).Dispose();
			}
			_dict.Clear();
		}

		IEnumerator<KeyValuePair<string, IInplaceControlContext>> IEnumerable<KeyValuePair<string, IInplaceControlContext>>.GetEnumerator()
		{
			return Contexts.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return Contexts.GetEnumerator();
		}


		// * * * * * (Tabular) Functions * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
		// * * * * * (Tabular) Functions * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
		// * * * * * (Tabular) Functions * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

		/// <summary>
		/// Активировать указанный контекст
		/// </summary>
		/// <param name="ctx">Контекст</param>
		private void ActivateCtxInt( IInplaceControlContext ctx )
		{
			if ( ctx == null )
			{
				DeactivateActiveControlContext();
				return;
			}

			// Moving to the already-active context does nothing, so it is not saved and recreated.
			if ( ActiveControlContext == null || ActiveControlContext.ControlId != ctx.ControlId )
				ActivateContext( ctx, MarkuperControl );
		}

		/// <summary>
		/// Активирует первый доступный контрол редактирования
		/// </summary>
		public static void GoFirstControl()
		{
			if ( ActiveControlContext == null ) return;
			ActiveControlContext.Storage.GoFirstTabOrderContext();
		}

		/// <summary>
		/// Активирует последний доступный контрол редактирования
		/// </summary>
		public static void GoLastControl()
		{
			if ( ActiveControlContext == null ) return;
			ActiveControlContext.Storage.GoLastTabOrderContext();
		}

		/// <summary>
		/// Активирует следующий доступный контрол редактирования
		/// </summary>
		public static void GoNextControl()
		{
			if ( ActiveControlContext == null ) return;
			ActiveControlContext.Storage.GoNextTabOrderContext();
		}

		/// <summary>
		/// Активирует предыдущий доступный контрол редактирования
		/// </summary>
		public static void GoPrevControl()
		{
			if ( ActiveControlContext == null ) return;
			ActiveControlContext.Storage.GoPrevTabOrderContext();
		}

		/// <summary>
		/// Активирует первый доступный контрол редактирования
		/// </summary>
		public void GoFirstTabOrderContext()
		{
			ActivateCtxInt( GetFirstTabOrderContext() );
		}
		/// <summary>
		/// Активирует последний доступный контрол редактирования
		/// </summary>
		public void GoLastTabOrderContext()
		{
			ActivateCtxInt( GetLastTabOrderContext() );
		}
		/// <summary>
		/// Активирует следующий доступный контрол редактирования
		/// </summary>
		public void GoNextTabOrderContext()
		{
			if ( ActiveControlContext == null )
			{
				GoFirstTabOrderContext();
				return;
			}

			ActivateCtxInt( GetNextTabOrderContext( ActiveControlContext ) );
		}
		/// <summary>
		/// Активирует предыдущий доступный контрол редактирования
		/// </summary>
		public void GoPrevTabOrderContext()
		{
			if ( ActiveControlContext == null )
			{
				GoLastTabOrderContext();
				return;
			}

			ActivateCtxInt( GetPrevTabOrderContext( ActiveControlContext ) );
		}



		public IInplaceControlContext GetFirstTabOrderContext()
		{
			return TabManager.GetFirstContext();
		}

		public IInplaceControlContext GetLastTabOrderContext()
		{
			return TabManager.GetLastContext();
		}

		public IInplaceControlContext GetNextTabOrderContext( IInplaceControlContext ctx )
		{
			return TabManager.GetNextContext( ctx );
		}

		public IInplaceControlContext GetPrevTabOrderContext( IInplaceControlContext ctx )
		{
			return TabManager.GetPrevContext( ctx );
		}


		// * * * * * Collection Functions * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
		// * * * * * Collection Functions * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
		// * * * * * Collection Functions * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

		#region TabOrderManager

		private TabOrderManager _tabOrderManager;

		private TabOrderManager TabManager
		{
			get
			{
				if ( _tabOrderManager == null )
				{
					_tabOrderManager = new TabOrderManager();
					_tabOrderManager.Update( this );
				}

				return _tabOrderManager;
			}
		}

		private class TabOrderManager
		{
			private List<TabNode> _tabOrderList;

			public void Update( InplaceContextStorage storage )
			{
				if ( _tabOrderList == null )
					_tabOrderList = new List<TabNode>();
				else
					_tabOrderList.Clear();

				foreach ( var ctxKvp in storage )
				{
					// Contexts with a negative TabIndex are left out of tab navigation.
					if ( ctxKvp.Value.TabIndex >= 0 )
						_tabOrderList.Add( new TabNode()
						{
							Ctx = ctxKvp.Value,
							TabIndex = ctxKvp.Value.TabIndex,
						} );
				}

				// List.Sort is not stable, so contexts with equal TabIndex may come in any order.
				_tabOrderList.Sort( _orderSorter );
			}

			private IInplaceControlContext GetNextEnabledContext( int firstIndex )
			{
				if ( _tabOrderList == null || firstIndex < 0 || firstIndex >= _tabOrderList.Count ) return null;

				for ( int i = 0; i < _tabOrderList.Count; i++ )
				{
					int index = firstIndex + i;
					if ( index >= _tabOrderList.Count ) break;

					IInplaceControlContext ctx = _tabOrderList[index].Ctx;
					// A context without a text block is returned without checking IsEnabled.
					if ( ctx.TextBlock == null ) return ctx;
					if ( ctx.IsEnabled )
						return ctx;
				}
				return null;
			}

			private IInplaceControlContext GetPrevEnabledContext( int firstIndex )
			{
				if ( _tabOrderList == null || firstIndex < 0 || firstIndex >= _tabOrderList.Count ) return null;

				for ( int i = 0; i < _tabOrderList.Count; i++ )
				{
					int index = firstIndex - i;
					if ( index < 0 ) break;

					IInplaceControlContext ctx = _tabOrderList[index].Ctx;
					if ( ctx.TextBlock == null ) return ctx;
					if ( ctx.IsEnabled )
						return ctx;
				}
				return null;
			}

			public IInplaceControlContext GetFirstContext()
			{
				if ( _tabOrderList == null || _tabOrderList.Count <= 0 ) return null;
				return GetNextEnabledContext( 0 );
			}
			public IInplaceControlContext GetLastContext()
			{
				if ( _tabOrderList == null || _tabOrderList.Count <= 0 ) return null;
				return GetPrevEnabledContext( _tabOrderList.Count - 1 );
			}
			public IInplaceControlContext GetNextContext( IInplaceControlContext ctx )
			{
				if ( _tabOrderList == null || _tabOrderList.Count <= 0 ) return null;
				var index = _tabOrderList.FindIndex( nd => nd.Ctx.ControlId == ctx.ControlId );
				if ( index < 0 ) return null;

				// Navigation does not wrap: past the last or before the first entry the result is
				// null, and ActivateCtxInt then only deactivates.
				return GetNextEnabledContext( index + 1 );
			}

			public IInplaceControlContext GetPrevContext( IInplaceControlContext ctx )
			{
				if ( _tabOrderList == null || _tabOrderList.Count <= 0 ) return null;
				var index = _tabOrderList.FindIndex( nd => nd.Ctx.ControlId == ctx.ControlId );
				if ( index < 0 ) return null;

				return GetPrevEnabledContext( index - 1 );
			}

			private int _orderSorter( TabNode node1, TabNode node2 )
			{
				if ( node1.TabIndex < node2.TabIndex )
					return -1;
				if ( node1.TabIndex == node2.TabIndex )
					return 0;
				return 1;
			}

			private class TabNode
			{
				private IInplaceControlContext _ctx;
				private int _tabindex;

				public TabNode()
				{
					TabIndex = -1;
				}

				public IInplaceControlContext Ctx
				{
					get { return _ctx; }
					set { _ctx = value; }
				}

				public int TabIndex
				{
					get { return _tabindex; }
					set { _tabindex = value; }
				}
			}
		}
		#endregion
	}
}
