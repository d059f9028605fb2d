/*
 * Designer manager for the node that holds additional operations; its display text is a fixed,
 * translated label.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design {
	class HandlersManager : EnvObjectManager {
        public HandlersManager(DocumentTypeCollection docs, EnvironmentHost envHost) : base(docs, envHost) {
        }

        public override string GetDisplayText() {
            return MultiLang.TR.Translate("BLI4bg-2001", "Additional operations");
        }

    }
}
