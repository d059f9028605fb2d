using System;
using System.Text;
using System.Threading;

using Alnotor.Warehouse.Compact.EnvironmentTest;
using Alnotor.Platform.Metadata;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.Execution.Compact;


namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Translates Operation.Invoke to app.Finish method. The runner and its AppSession encloses an app with main application session of the operation.
	/// The Operation.Invoke creates sub application session with the specified funciton arguments and pass result of app.Finish to an result.
	/// </summary>
	public class OperationRunner
	{
		/// <summary>
		/// Session of the enclosing operation; each invocation derives a child session from it and
		/// restores it as active afterwards.
		/// </summary>
		ActionSession _session;//Operation Applicaiton session
		Operation _runningOp;
		System.Threading.ManualResetEvent _runningOpMre;
		object _opResult;

		/// <summary>
		/// Serializes invocations, so _runningOp, _opResult and _runningOpMre describe one
		/// operation at a time.
		/// </summary>
		readonly object _invokeOpLock = new object();

		public OperationRunner(ActionSession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");

			this._session = session;
		}

		/// <summary>
		/// Returns null when the argument count does not match, an argument is a query line,
		/// contexts conflict, folder exchange blocks a server call, or there are no actions.
		/// </summary>
		public object InvokeOperation(Operation operation, object[] args)
		{
			if (operation == null)
				throw new ArgumentNullException("operation");
			if (args == null)
				args = new object[] { };

			// A null args array counts as zero arguments, so it only passes for an operation
			// without parameters.
			if (args.Length != operation.Parameters.Count)
			{
				Log.Write(string.Format(Alnotor.LR.Get("Error when invoke the operation '{0}', the number of input parameters ({1}) does not match the number of operation arguments ({2})."), operation.Name, args.Length, operation.Parameters.Count), Log.LogType.Error);
				return null;//the number of arguments does not agree
			}

			// Проверка запрешённых параметров методов операций.
			// Используется только для поиска ошибок в конфигурации, если случайно передать в метод операции текущую строку запроса вместо выражения, которое возвращает текущую строку
			for (int i = 0; i < args.Length; i++)
			{
				var arg = args[i];
				// A ServerMathItem argument is rejected with a logged error instead of being
				// converted.
				if (arg is ServerMathItem)
				{
					// Запрещаем передавать текущую строку запроса параметром для методов операций.
					Log.Write(string.Format(LR.Get("Invalid operation argument. Do not use the current line (Item) of the conditional query expression as the operation argument. Operation: '{0}', argument: '{1}'"), operation.Name, arg.ToString()), Log.LogType.Error);
					return null;
				}
			}

			// The lock is taken after validation, so rejected calls never block on a running
			// operation.
			lock (this._invokeOpLock)
			{
				var parentAction = ActionsApplication.Current != null ? ActionsApplication.Current.CurrentAction : null;
				var parentActivity = parentAction != null ? parentAction.ParentActivity : null;
				operation.ParentActivity = parentActivity;

                // A parent operation may not start a nested operation whose execution context
                // cannot run from the parent's execution context.
                var parentOperation = ActionsApplication.GetParentOperation(parentActivity);
                if (parentOperation != null)
                {
                    //Check execution context
                    if ((parentOperation.ExecutionContext == Platform.ExecutionContextType.Agnostic && !operation.ExecutionContext.CanRunFromAgnostic())
                        || (parentOperation.ExecutionContext == Platform.ExecutionContextType.Server && !operation.ExecutionContext.CanRunOnServer()))
                    {
                        Alnotor.Log.Write(string.Format(Alnotor.LR.Get("Operation '{0}' (ExecutionContext = '{1}') cannot invoke operation '{2}' (ExecutionContext = '{3}') due to a conflict of execution contexts."), parentOperation.Name, parentOperation.ExecutionContext, operation.Name, operation.ExecutionContext), Alnotor.Log.LogType.Error);
                        return null;
                    }
                }

				// Set before any branch because the finish and return handlers read _runningOp to
				// find the Returns and Events.
				_runningOp = operation;//set the current running operation
				_opResult = null;//reset the current result

				//Execute document-based invokation if server hosted mode and not a UI-only action
				if (_session.Document != null && _session.Document.ServerHosted && operation.ExecutionContext.CanRunOnServer())
				{
					ExecuteServerHostedOperation(true, operation, args);
					_runningOp = null;
					return _opResult;
				}

				//Execute server invokation if pure server exetion only server mode
				if (operation.ExecutionContext == Platform.ExecutionContextType.Server)
				{
					// Folder-based exchange has no server connection, so server-only operations
					// return null here.
					if (MainApp.FolderBasedExchange)
					{
						Log.Write(string.Format(LR.Get("In folder exchange mode, operations performed on the server cannot be invoked. Operation called: '{0}'"), operation.Name));
						return null;
					}

					ExecuteServerHostedOperation(false, operation, args);
					_runningOp = null;
					return _opResult;
				}

				//Execute local invokation, if there are locally executable action to perform
				if (operation.Actions.Count == 0)
					return null;//there are no actions for execution

				//initialize all actions of the current operation
				foreach (Action a in operation.Actions)
					a.StartupInitialize();

				//create child session for the application
				var childSession = CreateChildSession(operation, args);
				foreach (Action a in operation.Actions)
					a.SetSession(childSession);

				//create child application
                var app = new ActionsApplication(ToString(), operation.Actions, childSession, ActionsApplication.Current);
                app.ParentApplicationAction = parentAction;
				app.Cyclic = false;
				app.IsNeedPushTransactionStack = false;
				app.Finished += this.app_Finished;
				//app is test process if current app is test process
				if (parentAction != null)
					app.IsTestProcess = parentAction.IsInTestProccess();

				//start child app
				app.IsAsync = false;

				if (app.IsTestProcess)
					EnvironmentTest.EnvironmentTest.Instance.BeginTestOperation(app);

                // Created before Start so that a finish raised during Start still finds the event
                // and sets it.
                this._runningOpMre = new ManualResetEvent(false);
                try
				{
					app.Start(Thread.CurrentThread);
					//wait for operation complete
					this._runningOpMre.WaitOne();
				}
				finally
				{
					//release resources
					app.Finished -= this.app_Finished;

                    if (_runningOpMre != null)
                        _runningOpMre.Dispose();
                    this._runningOpMre = null;

					if (app.Working)
						app.StopSilent();
					app.Dispose();
					this._runningOp = null;
					_session.SetAsActive();
				}

				return _opResult;
			}
		}

        /// <summary>
        ///  создаёт дочернюю сессию аргументов текущего запроса методов операции
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private ActionSession CreateChildSession(Operation operation, object[] args)
		{
			ActionSession childSession;

            // CF может быть обычным или в режиме теста
            // если происходит обычное выполнение, то в любом случае мы копируем текущий ActionSession
			if (ActionsApplication.Current != null && ActionsApplication.Current.CurrentAction != null && ActionsApplication.Current.CurrentAction.IsInTestProccess())
			{
				// test сессия - создание прокси к текущей тест-сессии
				childSession = new ActionSessionTestProxy(_session.Document, null, _session.UIContext);
			}
			else
			{
				var childUiContext = new Alnotor.Execution.Compact.AppUIContext(_session.UIContext);

				//The session document is same as a current session
				childSession = new ActionSession(this._session, false, _session.Workflow, childUiContext);
			}

			//Pass arguments to the child session
			for (int pi = 0; pi < Math.Min(args.Length, operation.Parameters.Count); pi++)
			{
				var param = operation.Parameters[pi];
				if (param != null)
				{
					var val = args[pi];
					try
					{
                        if (param.FieldNativeType == typeof(string))
                        {
                            // если параметром операции является строка, то пытаемся привести к строке объекты только в том случае, если они могут выдавать строку без визуальных блоков.
                            // для QR-кода или аналогичного визуального блока событие параметра может возвращать кусок визуального блока
                            if (val != null && (!(val is Alnotor.CompactForms.TextBlock) || ((Alnotor.CompactForms.TextBlock)val).CanConvertToSimpleString()))
                                val = Convertion.Convert(val, param.FieldNativeType);
                        }
                        else
                        {
						    if (val != null)
                                val = Convertion.Convert(val, param.FieldNativeType);
                        }
					}
					catch (Exception e)
					{
						// В этой ветке дочернему Action'у будет передаваться аргумент странного типа.
						Log.Write(string.Format(LR.Get("Error when converting the operation argument to the type of the operation parameter. Operation: '{0}', argument: '{1}', value: '{2}'"), operation.Name, param.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
					}

					if (val != null)
					{
                        AssignChange assignChange;
						childSession.SetTemplateValue(param.FieldName, val, out assignChange);//no need in main root session assign change
					}
				}
			}

			return childSession;
		}

		/// <summary>
		/// Run when apllication finished.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void app_Finished(object sender, ActionEventArgs e)
		{
			try
			{
				var childApp = sender as ActionsApplication;
				if (childApp == null)
					return;

				if (childApp.IsTestProcess)
					EnvironmentTest.EnvironmentTest.Instance.EndTestOperation(childApp);

				childApp.Finished -= this.app_Finished;

				// Assumes _runningOp is still set; InvokeOperation clears it only after the wait
				// ends.
				Log.Write(string.Format("Operation AppFinished,\tApplication '{0}',\t Operation {1}", childApp.Name, this._runningOp.Name), Log.LogType.Info);

				switch (e.RequestingState)
				{
					case ApplicationState.Normal:
					case ApplicationState.LocalFinish:
					case ApplicationState.Finish:
					case ApplicationState.DocumentFinish:
						this.ProcessOperationReturnParams(childApp.Session);
						break;

					case ApplicationState.FinishByEvent:
						if (!string.IsNullOrEmpty(e.NextActionName))
							this.ProcessEventReturn(e.NextActionName, childApp.Session);
						break;

					case ApplicationState.Interrupted:
					case ApplicationState.Abort:
					case ApplicationState.Error:
					case ApplicationState.InternalError:
					case ApplicationState.ReleaseDocument:
					// All failure-like states copy ErrorMessage. Only Abort with a configured
					// Abort event that has returns produces a result.
					case ApplicationState.BackFinish:
						this._session["ErrorMessage"] = childApp.Session["ErrorMessage"];
						if (e.RequestingState == ApplicationState.Abort)
						{
							OperationEvent opAbortEvent = this._runningOp.Events.FindByName(OperationEvent.Abort);
							if (opAbortEvent != null && opAbortEvent.Returns.Count > 0)
								this.ProcessEventReturn(OperationEvent.Abort, childApp.Session);
						}
						break;

					default:
						break;
				}
			}
			finally
			{
				var mre = _runningOpMre;
				if (mre != null)
				{
					try
					{
						mre.Set();
					}
					catch (ObjectDisposedException)
					{ }
				}
			}
		}

		/// <summary>
		/// Zero returns leave _opResult null, one return yields the converted value, and several
		/// yield an InvokeResult keyed by field name.
		/// </summary>
		private void ProcessOperationReturnParams(ActionSession childSession)
		{
			if (this._runningOp == null || childSession == null)
				return;

			this._session["Message"] = childSession["Message"];

			if (this._runningOp.Returns.Count == 0)
				return;

			if (this._runningOp.Returns.Count == 1)
			{
				ReturnFieldInfo rfi = this._runningOp.Returns[0];

				object val = childSession[rfi.FieldName];
				// A failed conversion is logged and the unconverted value is still returned.
				try
				{
					Type valNativeType = rfi.FieldNativeType;
					if (valNativeType != null) //return native type
						val = Convertion.Convert(val, valNativeType);
				}
				catch (Exception e)
				{
					Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
				}

				this._opResult = val;
			}
			else
			{
				InvokeResult invResult = new InvokeResult();
				foreach (ReturnFieldInfo rfi in this._runningOp.Returns)
				{
					object val = childSession[rfi.FieldName];

					try
					{
						Type valNativeType = rfi.FieldNativeType;
						if (valNativeType != null) //return native type
							val = Convertion.Convert(val, valNativeType);
					}
					catch (Exception e)
					{
						Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
					}

					invResult.SetField(rfi.FieldName, val);
				}

				this._opResult = invResult;
			}
		}

		private void ProcessEventReturn(string eventName, ActionSession childSession)
		{
			if (this._runningOp == null || childSession == null)
				return;

			this._session["Message"] = childSession["Message"];

			OperationEvent evt = this._runningOp.Events.FindByName(eventName);
			if (evt == null)
				return;

			if (evt.Returns.Count == 0)
				return;

			if (evt.Returns.Count == 1)
			{
				ReturnFieldInfo rfi = evt.Returns[0];

				object val = childSession[rfi.FieldName];
				try
				{
					Type valNativeType = rfi.FieldNativeType;
					if (valNativeType != null) //return native type
						val = Convertion.Convert(val, valNativeType);
				}
				catch (Exception e)
				{
					Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
				}

				this._opResult = val;
			}
			else
			{
				InvokeResult invResult = new InvokeResult();
				foreach (ReturnFieldInfo rfi in evt.Returns)
				{
					object val = childSession[rfi.FieldName];

					try
					{
						Type valNativeType = rfi.FieldNativeType;
						if (valNativeType != null) //return native type
							val = Convertion.Convert(val, valNativeType);
					}
					catch (Exception e)
					{
						Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
					}

					invResult.SetField(rfi.FieldName, val);
				}

				this._opResult = invResult;
			}
		}

		private void ProcessOperationReturnParams(InvokeResult opResult)
		{
			if (this._runningOp == null || opResult == null)
				return;

			// The server result always overwrites ErrorMessage, even when it is null.
			this._session["ErrorMessage"] = opResult.Error;

			if (this._runningOp.Returns.Count == 1)
			{
				ReturnFieldInfo rfi = this._runningOp.Returns[0];
				if (rfi == null)
					return;

				object val = opResult[rfi.FieldName];
				try
				{
					Type valNativeType = rfi.FieldNativeType;
					if (valNativeType != null) //return native type
						val = Convertion.Convert(val, valNativeType);
				}
				catch (Exception e)
				{
					Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
				}

				this._opResult = val;
			}
			else
			{
				InvokeResult invResult = new InvokeResult();
				foreach (ReturnFieldInfo rfi in this._runningOp.Returns)
				{
					object val = opResult.Get(rfi.FieldName);

					try
					{
						Type valNativeType = rfi.FieldNativeType;
						if (valNativeType != null) //return native type
							val = Convertion.Convert(val, valNativeType);
					}
					catch (Exception e)
					{
						Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
					}

					invResult.SetField(rfi.FieldName, val);
				}

				this._opResult = invResult;
			}
		}

		private void ProcessEventReturn(string eventName, InvokeResult opResult)
		{
			if (this._runningOp == null || opResult == null)
				return;

			this._session["ErrorMessage"] = opResult.Error;

			OperationEvent evt = this._runningOp.Events.FindByName(eventName);
			if (evt == null)
				return;

			if (evt.Returns.Count == 0)
				return;

			if (evt.Returns.Count == 1)
			{
				ReturnFieldInfo rfi = evt.Returns[0];
				if (rfi == null)
					return;

				object val = opResult[rfi.FieldName];
				try
				{
					Type valNativeType = rfi.FieldNativeType;
					if (valNativeType != null) //return native type
						val = Convertion.Convert(val, valNativeType);
				}
				catch (Exception e)
				{
					Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
				}

				this._opResult = val;
			}
			else
			{
				InvokeResult invResult = new InvokeResult();
				foreach (ReturnFieldInfo rfi in evt.Returns)
				{
					object val = opResult.Get(rfi.FieldName);

					try
					{
						Type valNativeType = rfi.FieldNativeType;
						if (valNativeType != null) //return native type
							val = Convertion.Convert(val, valNativeType);
					}
					catch (Exception e)
					{
						Log.Write(string.Format(LR.Get("Error when converting operation return value. Operation: '{0}', return param: '{1}', value: '{2}'"), this._runningOp.Name, rfi.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
					}

					invResult.SetField(rfi.FieldName, val);
				}

				this._opResult = invResult;
			}
		}

		/// <summary>
		/// Builds the call arguments from the parameters, calls the server without a timeout (-1),
		/// and maps the result state the same way as app_Finished.
		/// </summary>
		private void ExecuteServerHostedOperation(bool fromServerHostedDoc, Operation operation, object[] args)
		{
			InvokeResult invResult = null;

			var cts = new CancellationTokenSource();
			try
			{
				var timeout = -1;

				var invokeArgs = new InvokeArgs();
				// Indexes Parameters by the args length, which InvokeOperation has already made
				// equal to the parameter count.
				for (int pi = 0; pi < args.Length; pi++)
				{
					var param = operation.Parameters[pi];
					if (param != null)
					{
						var val = args[pi];
						try
						{
							var valNativeType = param.FieldNativeType;
							if (valNativeType != null)//set to convert from an Op argument native type
								val = Convertion.Convert(val, valNativeType);

							if (val != null)
							{
								//transform the data for server-side execution (i.e. pass TextBlocks intact) - since the mobile client might be targeting new server version
								val = OperationAction.TransformDataForServerHostedCall(val);
							}
						}
						catch (Exception e)
						{
							Log.Write(string.Format(LR.Get("Error when converting the operation argument to the type of the operation parameter. Operation: '{0}', argument: '{1}', value: '{2}'"), operation.Name, param.FieldName, (val != null) ? val : "<null>"), e, Log.LogType.Error);
						}

						// Stored even when null or unconverted, so the server receives every
						// parameter name.
						invokeArgs[param.FieldName] = val;
					}
				}

				try
				{
					invResult = DataExchanging.SHExecuteOperation(_session.Document != null ? _session.Document.Id : string.Empty, operation.Name, invokeArgs, fromServerHostedDoc, timeout, cts.Token);
				}
				catch (TimeoutException te)
				{
					// A timeout only records the message; _opResult stays null.
					_session["ErrorMessage"] = te.Message;
					return;
				}
				if (invResult == null)
					return;

				switch (invResult.State)
				{
					case ApplicationState.Normal:
					case ApplicationState.LocalFinish:
					case ApplicationState.Finish:
					case ApplicationState.DocumentFinish:
						ProcessOperationReturnParams(invResult);
						break;

					case ApplicationState.FinishByEvent:
						if (!string.IsNullOrEmpty(invResult.EventName))
							ProcessEventReturn(invResult.EventName, invResult);
						break;

					case ApplicationState.Interrupted:
					case ApplicationState.Abort:
					case ApplicationState.Error:
					case ApplicationState.InternalError:
					case ApplicationState.ReleaseDocument:
					case ApplicationState.BackFinish:
						this._session["ErrorMessage"] = invResult.Error;
						if (invResult.State == ApplicationState.Abort && this._runningOp != null)
						{
							OperationEvent opAbortEvent = this._runningOp.Events.FindByName(OperationEvent.Abort);
							if (opAbortEvent != null && opAbortEvent.Returns.Count > 0)
								this.ProcessEventReturn(OperationEvent.Abort, invResult);
						}
						break;

					default:
						break;
				}
			}
			finally
			{
				if (cts != null)
					cts.Dispose();
			}
		}
	}
}
