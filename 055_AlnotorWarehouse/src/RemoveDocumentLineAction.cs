/*
 * Removes a document line, a collection of lines, or a counted quantity from them. Begin resolves
 * the target from a session variable and expects the document in the "Document" session variable.
 * It deletes whole items, or, when Quantity is set, an amount in an optional packing. Each change
 * is recorded through ChangesTrackingManager, and the document is stamped as modified with the
 * current user. Flow continues to NextDirection, or to QuantityErrorDirection when part of the
 * requested quantity could not be removed.
 */
using System;

namespace Alnotor.Warehouse
{
	using System.Runtime.InteropServices;
	using Alnotor.Execution;

	/// <summary>
	/// Удаляет линию в документе
	/// </summary>
	[Guid("DE6EE5B8-2543-4afe-93A2-7A911A7BD20C"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.RemoveDocumentLineAction")]
	public class RemoveDocumentLineAction : Action, ISynchronousAction 
	{
		public RemoveDocumentLineAction() { }

		private string sessionVariable = "";
		public string SessionVariable
		{
			get { return this.sessionVariable; }
			set { this.sessionVariable = value; }
		}
	    public string Quantity { get; set; } = "";
        public string Packing { get; set; } = "";
	    public string QuantityErrorDirection { get; set; } = "";

#pragma warning disable CS0618 // Type or member is obsolete
        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
		{
            string variableName;
			if (sessionVariable == null || sessionVariable == string.Empty)
				variableName = SessionKeys.SelectedLine;
			else
				variableName = sessionVariable;

            object variableValue = null;
		    // A value starting with "{" is a template expression and is evaluated. Otherwise the
		    // resolved name is read directly. Error messages always report variableName.
		    if (sessionVariable.StartsWith("{"))
		        variableValue = session.FindTemplateValue(sessionVariable, true);
		    else
		        variableValue = session[variableName];

			if (variableValue == null)
				throw new ApplicationException(string.Format(LR.Get("Переменная сессии {0} отсутствует."), variableName));

            // Only these three types are accepted. Anything else stops the action with an error
            // naming the actual type.
            if (!(variableValue is DocumentItem) && !(variableValue is DocumentItemCollection) &&
                !(variableValue is ServerHostedDocumentItemCollection))
			{
                throw new ApplicationException(string.Format(LR.Get("Переменная сессии {0} содержит объект неподходящего типа {1}."),
					variableName, variableValue.GetType().Name));
			}
			
			Document document = session.GetVariableValue("Document") as Document;
			bool deleteResult = false;
			bool quantityShort = false;

		    // Without Quantity, whole lines are deleted. The change is saved only when the delete
		    // reports success. A false result skips the modified stamp but still proceeds to
		    // NextDirection.
		    if (string.IsNullOrEmpty(this.Quantity))
		    {
		        if (variableValue is DocumentItem)
		        {
		            var delChange = new DeleteLineChange(variableValue as DocumentItem);
		            deleteResult = document.DeleteItem(variableValue as DocumentItem);
		            if (deleteResult)
		                ChangesTrackingManager.SaveForDocument(document, delChange);
		        }
		        else
		        {
		            var delChange = new DeleteLineChange(variableValue as DocumentItemCollection, decimal.Zero, null);
		            deleteResult = document.DeleteItems(variableValue as DocumentItemCollection);
		            if (deleteResult)
		                ChangesTrackingManager.SaveForDocument(document, delChange);
                }
		    }
		    else
		    {
		        // Quantity may be a template or a literal. When the template yields null, the raw
		        // text is converted instead, so "3" deletes 3 units.
		        var quantityObject = session.FindTemplateValue(this.Quantity);
                if (quantityObject == null)
                    quantityObject = this.Quantity;

		        Packing packing = null;
		        if (!string.IsNullOrEmpty(this.Packing))
		        {
		            packing = session.FindTemplateValue(this.Packing, true) as Packing;
                }
		        // Empty id when no packing resolves, passed to the delete calls unchanged.
		        var packingId = packing == null ? "" : packing.Id;

                try
                {
                    // A null conversion result is rejected below. Like every other failure in this
                    // block, it is rewrapped by the catch with the delete-error prefix.
                    var valueToDelete = Convertion.ToDecimal(quantityObject);
                    if (valueToDelete == null)
                        throw new ApplicationException(string.Format(LR.Get("Невозможно распознать удаляемое количество {0}."), this.Quantity));

                    // diff is the amount that could not be removed. Any positive value is stored
                    // in "lastdifference" and sends the flow to QuantityErrorDirection; the
                    // document is still marked modified, since the change has already been saved.
                    decimal diff = 0;
                    if (variableValue is DocumentItem)
                    {
                        var delChange = new DeleteLineChange(variableValue as DocumentItem, valueToDelete, packingId);
		                diff = document.DeleteItem(variableValue as DocumentItem, valueToDelete, packingId);
                        ChangesTrackingManager.SaveForDocument(document, delChange);
		            }
		            else
		            {
                        var delChange = new DeleteLineChange(variableValue as DocumentItemCollection, valueToDelete, packingId);
                        diff = document.DeleteItems(variableValue as DocumentItemCollection, valueToDelete, packingId);
                        ChangesTrackingManager.SaveForDocument(document, delChange);
                    }

                    if (diff > 0)
                    {
                        session["lastdifference"] = diff;
                        quantityShort = true;
                    }

                    deleteResult = true;
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(string.Format(LR.Get("Ошибка удаления строки: {0}"), ex.Message));
                }
            }

		    if (deleteResult)
		    {
			    // The user id comes from the current server session's device info, or from a
			    // default DeviceInfo when there is no session.
			    DeviceInfo deviceInfo = null;
			    ServerSession ss = ServerSession.Get();
			    if (ss != null)
			        deviceInfo = ss.DeviceInfo;
			    if (deviceInfo == null)
			        deviceInfo = new DeviceInfo();

			    // DateTime.Now is local server time, not UTC.
			    document.SetStateModified(deviceInfo.UserId, true, DateTime.Now);
		    }

			// QuantityErrorDirection replaces NextDirection only when a shortfall was recorded.
			// For example, asking to remove 5 where 3 remain stores 2 in lastdifference and takes
			// that route.
			return new ActionResult(quantityShort ? this.QuantityErrorDirection : NextDirection, ApplicationState.Normal);
		}
#pragma warning restore CS0618 // Type or member is obsolete
	}
}
