/*
 * Runs a configured Operation, looked up by name, as a nested step of the current action flow.
 * BeginImpl resolves the operation from the test or regular environment. If both document and
 * operation are server hosted, it executes the operation through
 * DataExchanging.SHExecuteOperation. Otherwise it builds a child session seeded from the parent
 * session, wraps the operation's actions in a child ActionsApplication and starts it. Inputs go in
 * by same-name copy for parameters absent from InKeys, or from template InValues[i] into
 * InKeys[i]; results come back the same way through Returns and OutKeys/OutValues, and the final
 * application state chooses the finish direction. OnStartupInitialize clears every cached lookup
 * so the next run rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using System.Windows.Forms;
using System.Security.Cryptography;
using Alnotor.Execution;
using System.Threading;

namespace Alnotor.Warehouse.Compact {
	public class OperationAction : Action, IActivityAcceptor, IActionWorkflow {

		#region override

		/// <summary>
		/// Serializes access to App and the child session across BeforeLeave,
		/// DisposeInternalResources and AcceptScannerScan.
		/// </summary>
		private readonly object _lockObj = new object();
		protected ActionsApplication App { get; private set; }


		public override bool Interactive {
			get { return false; }
		}

		/// <summary>
		/// Cached result of the Operation lookup; OnStartupInitialize resets it.
		/// </summary>
		private Operation _operation = null;

		/// <summary> Set by 050's configurations; Action.IsTransactionNotch reads only groups' and visual actions' flag. </summary>
		public bool TransactionNotch { get; set; }

		#endregion

		#region logic

		public OperationAction() {
			OperationName = "";
			AbortDirection = "";
		}

		#region Props

		public string OperationName { get; set; }

		public string AbortDirection { get; set; }

		public string Timeout { get; set; }
		public string TimeoutDirection { get; set; }

		/// <summary>
		/// InKeys and InValues are parallel lists: InKeys[i] names an operation parameter and
		/// InValues[i] is a template evaluated in the parent session. OutKeys and OutValues pair
		/// the same way for returns, and indexing assumes equal lengths.
		/// </summary>
		private StringCollection _inKeys = new StringCollection();
		public StringCollection InKeys {
			get { return _inKeys; }
		}

		private StringCollection _inValues = new StringCollection();
		public StringCollection InValues {
			get { return _inValues; }
		}

		private StringCollection _outKeys = new StringCollection();
		public StringCollection OutKeys {
			get { return _outKeys; }
		}

		private StringCollection _outValues = new StringCollection();
		public StringCollection OutValues {
			get { return _outValues; }
		}

		protected Operation Operation {
			// A found operation is cached and gets this action's parent activity. A failed lookup
			// is not cached, so every later access searches again.
			get {
				if( _operation != null )
					return _operation;
				if( IsInTestProccess() ) {
					_operation = Environment.TestOperations.FindByName( OperationName );

					if( _operation != null ) {
						_operation.ParentActivity = ParentActivity;
						return _operation;
					} else {
						return null;
					}
				} else {
					_operation = Environment.Operations.FindByName( OperationName );
					if( _operation != null ) {
						_operation.ParentActivity = ParentActivity;
					}

					return _operation;
				}
			}
		}

		protected ActionCollection Actions {
			// With no operation, a fresh empty collection is returned. The first access after
			// OnStartupInitialize runs StartupInitialize on each action, once.
			get {
				if( Operation == null )
					return new ActionCollection();
				ActionCollection actions = Operation.Actions;

				if( actions != null && _needStartupInitialize ) {
					foreach( var _action in actions ) {
						( _action as Action ).StartupInitialize();
					}
					_needStartupInitialize = false;
				}

				return actions;
			}
		}

		#endregion

		private void ExecuteServerHostedOperation() {
			try {
				// -1 is passed when no timeout applies. If the Timeout template fails to evaluate
				// or convert, a warning is logged and -1 is kept.
				int executionTimeoutMs = -1;

				if( !string.IsNullOrEmpty( this.Timeout ) ) {
					try {
						executionTimeoutMs = Convertion.ToInt32( this.Session.FindTemplateValue( this.Timeout, true ) );
					} catch( Exception exc ) {
						Log.Write( string.Format( LR.Get( "Couldn't calculate timeout for '{0} ' operation from '{1}' expression" ), OperationName, Timeout ), exc, Log.LogType.Warning );
					}
				}

				var args = this.CreateServerHostedInvokeArgs();
				Alnotor.Execution.OperationResult opResult = null;
				// Kept in a field so AcceptKeyDown can cancel the running call. The finally block
				// disposes it and nulls it, which turns key handling back into a no-op.
				cancelSrc = new CancellationTokenSource();
				try {

					opResult = DataExchanging.SHExecuteOperation( this.Session.Document.Id, this.Operation.Name, args, executionTimeoutMs, cancelSrc.Token );

				} catch( TimeoutException texc ) {
					// On timeout, the message goes to ErrorMessage and the flow takes
					// TimeoutDirection, or AbortDirection when no timeout direction is set.
					Session[ "ErrorMessage" ] = texc.Message;
					OnFinished( string.IsNullOrEmpty( this.TimeoutDirection ) ? this.AbortDirection : this.TimeoutDirection );
					return;
				}

				// A null result finishes through AbortDirection only while an ActionsApplication
				// is current; otherwise the method returns without finishing.
				if( opResult == null ) {
					if( ActionsApplication.Current != null ) {
						OnFinished( AbortDirection );
					}
					return;
				}

				Session[ "ErrorMessage" ] = opResult.Error;

				// Direct returns are those not mapped by OutKeys, and each one is written back
				// under its own name. A null is written only when the field is a ReturnFieldInfo
				// with ReturnNull set, and conversion is skipped for Object-typed fields.
				foreach( FieldInfo ret in this.Operation.Returns ) {
					if( OutKeys.Contains( ret.FieldName ) )
						continue;
					bool returnNull = false;
					if( ret is ReturnFieldInfo )
						returnNull = ( ret as ReturnFieldInfo ).ReturnNull;

					var val = opResult.Results.Get( ret.FieldName );
					if( returnNull || val != null ) {
						Type t = ret.FieldNativeType;
						if( t != null && ret.FieldTypeCode != System.TypeCode.Object ) {
							val = Alnotor.DataCollection.Convertion.Convert( val, t );
						}
						AssignChange change = null;
						if( ( val != null || returnNull ) ) {
							Session.SetTemplateValue( ret.FieldName, val, out change );
						}
					}
				}

				AssignChange outChange = null;
				// Mapped returns default ReturnNull to true, so a plain FieldInfo can write null
				// into OutValues[i]. Each recorded change is saved for the document. Example: with
				// OutKeys[0] = "Qty", the server's Qty result is converted to its field type and
				// assigned to the target named by OutValues[0].
				for( int i = 0; i < OutKeys.Count; i++ ) {
					bool returnNull = true;
					var ret = Operation.Returns.FindByFieldName( OutKeys[ i ] );
					if( ret != null ) {
						if( ret is ReturnFieldInfo )
							returnNull = ( ret as ReturnFieldInfo ).ReturnNull;

						var val = opResult.Results.Get( ret.FieldName );
						if( returnNull || val != null ) {
							Type t = ret.FieldNativeType;
							if( t != null && ret.FieldTypeCode != System.TypeCode.Object ) {
								val = Alnotor.DataCollection.Convertion.Convert( val, t );
							}

							outChange = null;
							Session.SetTemplateValue( OutValues[ i ], val, out outChange );

							if( outChange != null ) {
								ChangesTrackingManager.SaveForDocument( Session.Document, outChange );
							}
						}
					}
				}

				// DocumentFinish is passed on with its state, and normal or finish states take the
				// default path. Abort-like states use AbortDirection when it is set, and any other
				// state is forwarded unchanged.
				switch( opResult.State ) {
				case ApplicationState.DocumentFinish:
					OnFinished( new ActionEventArgs( "", ApplicationState.DocumentFinish ) );
					break;
				case ApplicationState.Normal:
				case ApplicationState.LocalFinish:
				case ApplicationState.Finish:
					OnFinished();
					break;
				case ApplicationState.Abort:
				case ApplicationState.ReleaseDocument:
				case ApplicationState.BackFinish:
					if( String.IsNullOrEmpty( AbortDirection ) ) {
						OnFinished();
					} else {
						OnFinished( AbortDirection );
					}
					break;
				default:
					OnFinished( new ActionEventArgs( "", opResult.State ) );
					break;
				}

			} finally {
				if( this.cancelSrc != null )
					this.cancelSrc.Dispose();
				cancelSrc = null;
			}
		}

		private InvokeArgs CreateServerHostedInvokeArgs() {
			var args = new InvokeArgs();

			// Computed once per run and shared with InitChildSession: every operation parameter
			// whose name is not in InKeys.
			if( this._directParams == null ) {
				List<string> l = new List<string>();
				foreach( FieldInfo param in Operation.Parameters ) {
					if( !InKeys.Contains( param.FieldName ) ) {
						l.Add( param.FieldName );
					}
				}
				_directParams = l.ToArray();
			}

			// Only keys present in the parent session with non-null values become arguments;
			// absent or null ones are left out.
			foreach( string key in _directParams ) {
				if( Session.Contains( key ) ) {
					var val = Session[ key ];
					if( val != null ) {
						args[ key ] = TransformDataForServerHostedCall( val );
					}
				}
			}

			for( int i = 0; i < InKeys.Count; i++ ) {
				object val = Session.FindTemplateValue( InValues[ i ] );
				if( val != null ) {
					FieldInfo param = Operation.Parameters.FindByFieldName( InKeys[ i ] );
					if( param != null && param.FieldTypeCode != System.TypeCode.Object ) {
						val = Alnotor.DataCollection.Convertion.Convert( val, param.FieldNativeType );
					}
					args[ InKeys[ i ] ] = TransformDataForServerHostedCall( val );
				}
			}
			return args;
		}

		private CancellationTokenSource cancelSrc;

		private object TransformDataForServerHostedCall( object val ) {
			// Row collections that are not remote proxies are replaced by the result of Pump()
			// before sending; everything else passes unchanged.
			if( val is RowCollection && !( val as RowCollection ).IsRemoteProxyCollection ) {
				return ( val as RowCollection ).Pump();
			}
			return val;
		}

		void IActivityAcceptor.AcceptKeyDown( KeyEventArgs e ) {
			if( cancelSrc == null )
				return;
			// Cancel, Escape or the configured escape key cancel the pending server call and mark
			// the key handled.
			if( e.KeyCode == Keys.Cancel || e.KeyCode == Keys.Escape || e.KeyData == FormOptions.EscapeKey ) {
				cancelSrc.Cancel();
				e.Handled = true;
			}
		}
		private ActionSession _childSession = null;

		private bool _needStartupInitialize;

		private string[] _directParams = null;

		/// <summary>
		/// Clearing these caches makes the next run re-resolve the operation, rebuild the parameter
		/// and return lists, and re-initialize child actions.
		/// </summary>
		protected override void OnStartupInitialize() {
			base.OnStartupInitialize();

			_childSession = null;
			_directParams = null;
			_directReturns = null;
			_operation = null;

			_needStartupInitialize = true;
		}

		private void InitChildSession() {
			AssignChange change;
			// Test runs get a test proxy session on the same document. Otherwise the child session
			// is nested in the parent session with its own UI context wrapping the parent's.
			if( IsInTestProccess() ) {
				_childSession = new EnvironmentTest.ActionSessionTestProxy( this.Session.Document, null, this.Session.UIContext );
			} else {
				var uiContext = new Alnotor.Execution.Compact.AppUIContext( this.Session.UIContext );
				_childSession = new ActionSession( Session, false, this, uiContext );
			}

			if( _directParams == null ) {
				List<string> l = new List<string>();
				foreach( FieldInfo param in Operation.Parameters ) {
					if( !InKeys.Contains( param.FieldName ) ) {
						l.Add( param.FieldName );
					}
				}
				_directParams = l.ToArray();
			}


			foreach( string key in _directParams ) {
				if( Session.Contains( key ) ) {
					var val = Session[ key ];
					if( val != null ) {
						_childSession.SetTemplateValue( key, val, out change );
					}
				}
			}

			// Each InValues[i] is evaluated in the parent session. Unless the matching parameter
			// is unknown or Object-typed, the value is converted to that parameter's native type,
			// then stored under InKeys[i]; null values are skipped.
			for( int i = 0; i < InKeys.Count; i++ ) {
				object val = Session.FindTemplateValue( InValues[ i ] );
				if( val != null ) {
					FieldInfo param = Operation.Parameters.FindByFieldName( InKeys[ i ] );
					if( param != null && param.FieldTypeCode != System.TypeCode.Object ) {
						val = Alnotor.DataCollection.Convertion.Convert( val, param.FieldNativeType );
					}
					_childSession.SetTemplateValue( InKeys[ i ], val, out change );
				}
			}
		}

		protected override void BeginImpl() {
			// A missing operation is logged and shown as an error balloon. The action then
			// finishes through AbortDirection, or the default path when none is set.
			if( Operation == null ) {
				string message = string.Format( LR.Get( "Operation with name '{0}' does not exist in configuration" ), OperationName );
				Log.Write( message );
				Baloon.ShowError( message );
				if( String.IsNullOrEmpty( AbortDirection ) ) {
					OnFinished();
				} else {
					OnFinished( AbortDirection );
				}
				return;
			}

			// The server path is taken only when both document and operation are server hosted; in
			// every other case the actions run locally.
			if( this.Session.Document != null && this.Session.Document.ServerHosted && this.Operation.ServerHosted ) {
				this.ExecuteServerHostedOperation();
				return;
			}

			// With no actions there is nothing to run, so the action finishes without creating a
			// child session.
			if( Actions.Count == 0 ) {
				OnFinished();
				return;
			}

			// The child session must exist before InitActions binds each action to it and before
			// the application is built on it.
			InitChildSession();
			InitActions();

			// ToString yields the base text plus "|" and the operation name, which becomes the
			// child application's name.
			App = new ActionsApplication( ToString(), Actions, _childSession, false );
			App.ParentApplicationAction = this;
			App.Cyclic = false;

			// Both handlers are removed again in app_Finished.
			App.Flow += new ActionFlowEventHandler( app_Flow );

			App.IsNeedPushTransactionStack = true;
			App.Finished += new ActionEventHandler( app_Finished );
			App.IsTestProcess = IsInTestProccess();
			if( App.IsTestProcess ) {
				EnvironmentTest.EnvironmentTest.Instance.BeginTestOperation( App );
			}
			App.Start( Thread.CurrentThread );
		}

		public override string ToString() {
			return base.ToString() + "|" + Operation.Name;
		}

		private List<FieldInfo> _directReturns = null;

		/// <summary>
		/// Always copies Message from the child session, then applies the same return rules as the
		/// server path, reading values from the child session. The list of direct returns is cached
		/// in _directReturns until the next startup.
		/// </summary>
		private void ProcessReturnParams() {

			Session[ "Message" ] = _childSession[ "Message" ];

			if( _directReturns == null ) {
				_directReturns = new List<FieldInfo>();
				foreach( FieldInfo ret in Operation.Returns ) {
					if( !OutKeys.Contains( ret.FieldName ) ) {
						_directReturns.Add( ret );
					}
				}
			}

			foreach( FieldInfo ret in _directReturns ) {
				bool returnNull = false;
				if( ret is ReturnFieldInfo )
					returnNull = ( ret as ReturnFieldInfo ).ReturnNull;

				var val = _childSession[ ret.FieldName ];
				if( returnNull || val != null ) {
					Type t = ret.FieldNativeType;
					if( t != null && ret.FieldTypeCode != System.TypeCode.Object ) {
						val = Alnotor.DataCollection.Convertion.Convert( val, t );
					}
					AssignChange change;
					Session.SetTemplateValue( ret.FieldName, val, out change );
				}
			}

			AssignChange outChange;
			for( int i = 0; i < OutKeys.Count; i++ ) {
				bool returnNull = true;
				var ret = Operation.Returns.FindByFieldName( OutKeys[ i ] );
				if( ret != null ) {
					if( ret is ReturnFieldInfo )
						returnNull = ( ret as ReturnFieldInfo ).ReturnNull;

					var val = _childSession[ ret.FieldName ];
					if( returnNull || val != null ) {
						Type t = ret.FieldNativeType;
						if( t != null && ret.FieldTypeCode != System.TypeCode.Object ) {
							val = Alnotor.DataCollection.Convertion.Convert( val, t );
						}

						outChange = null;
						Session.SetTemplateValue( OutValues[ i ], val, out outChange );
						if( outChange != null ) {
							ChangesTrackingManager.SaveForDocument( Session.Document, outChange );
						}
					}
				}
			}
		}

		/// <summary>
		/// Ends test tracking, detaches the handlers and logs, then handles the rest through
		/// FormStack.Invoke. Returns are applied only for DocumentFinish and normal or finish
		/// states, while abort and error states copy the child's ErrorMessage instead. States not
		/// listed cause no OnFinished call.
		/// </summary>
		private void app_Finished( object sender, ActionEventArgs e ) {
			if( App.IsTestProcess ) {
				EnvironmentTest.EnvironmentTest.Instance.EndTestOperation( App );
			}

			App.Flow -= new ActionFlowEventHandler( app_Flow );
			App.Finished -= new ActionEventHandler( app_Finished );

			Log.Write( string.Format( "Operation AppFinished,\tApplication '{0}',\t Operation {1}", App.Name, Name + "|" + Operation.Name ), Log.LogType.Info );
			FormStack.Invoke( new ThreadStart( delegate {
				switch( e.RequestingState ) {
				case ApplicationState.DocumentFinish:
					ProcessReturnParams();
					OnFinished( e );
					break;
				case ApplicationState.Normal:
				case ApplicationState.LocalFinish:
				case ApplicationState.Finish:
					ProcessReturnParams();
					OnFinished();
					break;
				case ApplicationState.Abort:
				case ApplicationState.ReleaseDocument:
				case ApplicationState.BackFinish:
					Session[ "ErrorMessage" ] = _childSession[ "ErrorMessage" ];
					if( String.IsNullOrEmpty( AbortDirection ) ) {
						OnFinished();
					} else {
						OnFinished( AbortDirection );
					}
					break;
				case ApplicationState.Interrupted:
				case ApplicationState.Error:
				case ApplicationState.InternalError:
					Session[ "ErrorMessage" ] = _childSession[ "ErrorMessage" ];
					OnFinished( e );
					break;
				}
			} ) );
		}

		/// <summary>
		/// Fullscreen flags of the previous visual action, compared with the next one so that a
		/// layout pass is forced only when they change.
		/// </summary>
		private bool _lastFullscr = false;
		private bool _lastSFullscr = false;

		private void app_Flow( ActionsApplication sender, ActionFlowEventArgs e ) {
			if( e.CheckStopOnly )
				return;
			VisualAction tempNextVisualAction = e.NextAction as VisualAction;
			// Only interactive visual actions trigger this. Layout is suspended here and
			// ResumedLayout is set, while the finally block inside the invoked delegate resumes
			// it.
			if( tempNextVisualAction != null && tempNextVisualAction.Interactive ) {
				intRequestUIContext();
				Session.WorkspaceForm.SuspendLayout();
				e.ResumedLayout = true;
				FormStack.Invoke( new ThreadStart( delegate {
					try {
						// The scanner is turned off for actions that do not need it.
						if( !e.NextAction.NeedScanner )
							CommonDevice.Current.TurnOffScanner();

						Session.WorkspaceForm.InitializeBeforeNewAction( tempNextVisualAction );

						bool needLocateControls = Session.WorkspaceForm.ProcessFooter( Session );

						VisualAction visAct = e.NextAction as VisualAction;

						if( Session.HeaderText != visAct.HeaderText ) {
							needLocateControls |= Session.SetHeaderText( visAct.HeaderText );
						}

						if( Session.FooterText != visAct.FooterText ) {
							needLocateControls |= Session.SetFooterText( visAct.FooterText );
						}

						string backGroundImage = visAct.BackgroundImage;
						if( !string.IsNullOrEmpty( backGroundImage ) ) {
							backGroundImage = ( string )Session.ProcessTemplate( visAct.BackgroundImage );
						}

						Session.WorkspaceForm.BackgroundImageString = backGroundImage;

						// Example: previous action normal, next one FullscreenValue true and
						// ReallyFullscreen false. Because _lastFullscr is false, a relayout is
						// forced, and _lastSFullscr stays false.
						if( visAct.FullscreenValue ) {
							if( !_lastFullscr )
								needLocateControls = true;
							if( visAct.ReallyFullscreen ) {
								if( !_lastSFullscr )
									needLocateControls = true;
								_lastSFullscr = true;
							} else {
								if( _lastSFullscr )
									needLocateControls = true;
								_lastSFullscr = false;
							}
						} else {
							if( _lastFullscr )
								needLocateControls = true;
							_lastSFullscr = false;
						}
						_lastFullscr = visAct.FullscreenValue;

						if( needLocateControls ) {
							Session.WorkspaceForm.LocateControls( visAct );
						}

					} finally {
						Session.WorkspaceForm.ResumeLayout();
					}
				} ) );
			}
		}

		public override void BeforeLeave() {
			base.BeforeLeave();
			// App is read into a local first. A still-working app is stopped silently, then
			// disposed and cleared under the lock.
			var app = App;
			if( app != null ) {
				lock( _lockObj ) {
					if( app.Working ) {
						app.StopSilent();
					}
					app.Dispose();
					App = null;
				}
			}
		}

		protected void InitActions() {
			foreach( Action _action in Actions ) {
				_action.SetSession( _childSession );
			}
		}

		/// <summary>
		/// These workflow members have empty bodies, and GetDocument always returns null.
		/// </summary>
		public void SetSession( SessionPairCollection sessionPairs ) {
		}

		public void SetDocument( Document document ) {
		}

		public Document GetDocument() {
			return null;
		}

		void IActionWorkflow.RequestUIContext() {
			intRequestUIContext();
		}

		private void intRequestUIContext() {
			this.Session.Workflow.RequestUIContext();
		}

		protected override void DisposeInternalResources() {
			int n = 0;
			// Actions are only touched once startup initialization has run, because reading
			// Actions while the flag is set would run StartupInitialize. Each action's leave and
			// disposal is wrapped, so a failure is logged with its index n and the remaining
			// actions still run.
			if( !_needStartupInitialize && Actions != null ) {
				foreach( Action act in Actions ) {
					try {
						if( act is VisualAction ) {
							( ( VisualAction )act ).BeforeLeave( false );
						} else {
							act.BeforeLeave();
						}

						act.DisposeResources();
					} catch( Exception ex ) {
						if( !String.IsNullOrEmpty( act.Name ) ) {
							Log.Write( "DisposingAction error. Number = " + n.ToString() + " name= " + act.Name + "; Operation = " + Session.DocumentType.Name, ex );
						} else {
							Log.Write( "DisposingAction error. Number = " + n.ToString() + "; Operation = " + Session.DocumentType.Name, ex );
						}
					}
					n++;
				}
			}
			lock( _lockObj ) {
				if( App != null ) {
					App.Dispose();
					App = null;
				}
				if( _childSession != null ) {
					_childSession.Dispose();
					_childSession = null;
				}
			}
		}

		void IActivityAcceptor.AcceptScannerScan( ScanEventArgs e ) {
			try {
				lock( _lockObj ) {
					if( App != null ) {
						IActivityAcceptor activityAcceptor = App.CurrentAction as IActivityAcceptor;
						// Scans go to the child application's current action, unless that action
						// is the global current action. Exceptions are logged, not rethrown.
						if( activityAcceptor != null && activityAcceptor != ActionsApplication.GlobalCurrentAction ) {
							activityAcceptor.AcceptScannerScan( e );
						}
					}
				}
			} catch( Exception exc ) {
				Log.Write( "OperationAction.AcceptScannerScan", exc );
			}
		}

		#endregion logic

		public void AcceptKeyUp( KeyEventArgs e ) {

		}

		public void AcceptKeyPress( KeyPressEventArgs e ) {

		}
	}
}
