/*
 * Reuses the operations section for test operations. The overrides create TestOperation instead of
 * Operation, accept only objects whose exact type is TestOperation on paste, and use the
 * TestOperations folder service.
 */
using System;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design {
    /// <summary>
    /// Менеджер тестовых операций, определяющий секцию тестовых операций
    /// </summary>
    class TestOperationsManager : OperationsManager {

        public TestOperationsManager(OperationCollection docTypes, EnvironmentHost envHost): base (docTypes, envHost) {
            // Runs after the base constructor and replaces the service that was looked up for
            // ordinary operations.
            this.ProjectFolderService = DocumentTypeOrOperationsProjectFolderService.GetServise(envHost, TypeActivities.TestOperations);
        }

        public override string GetDisplayText() {
            return MultiLang.TR.Translate("BN56fg-2553", "Testing");
        }


        protected override Operation CreateOperationObject() {
            return new TestOperation();
        }

        protected override bool CheckType(object pasteObj, out string operatinType) {
            operatinType = "TestOperation";
            if (pasteObj.GetType() == typeof(TestOperation))
                return true;
            else
                return false;
        }

        public override Type[] SupportedChildTypes {
            // OperationCollection is never listed here, whether or not a folder service exists.
            get { return new Type[] { typeof(TestOperation) }; }
        }

    }
}
