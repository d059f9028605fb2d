/*
 * Defines plain data holders for automated tests. A Test has a name and its own list of actions,
 * each action carries an id, and a scan action adds a barcode. TestCollection holds tests on top
 * of ThreadSafeCollection and is exposed to COM with a dual class interface. String getters turn
 * null into an empty string.
 */
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    #region Auto Test Classes

    public class DoScan : TestAction
    {
        private string _barcode;

        public DoScan() { }

        public string Barcode
        {
            // A null or unset barcode reads as an empty string, so callers never get null here.
            get { return _barcode ?? ""; }
            set { _barcode = value; }
        }
    }

    public class Test
    {
        /// <summary>
        /// Reads as "(noname)" until set; assigning null afterwards makes Name read as an empty
        /// string, not this default.
        /// </summary>
        private string _name = "(noname)";
        /// <summary>
        /// Created once and only exposed through a getter, so callers can fill the list but cannot
        /// replace it.
        /// </summary>
        private TestActionCollection _actions = new TestActionCollection();

        public Test() { }
        public string Name
        {
            get { return _name ?? ""; }
            set { _name = value; }
        }

        public TestActionCollection Actions
        {
            get { return _actions; }
        }
    }

    [EntityType(EntityTypeCode.EntityProvider)]
    [LocalizedName("Test[]", "")]
    
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.TestActionCollection")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class TestCollection : ThreadSafeCollection<Test>
    {
        public TestCollection() { }
    }

    public class TestAction
    {
        private string _id;

        public TestAction() { }
        public string Id
        {
            get { return _id ?? ""; }
            set { _id = value; }
        }
    }

    #endregion
}
