namespace Alnotor.Warehouse
{
    /// <summary>
    /// The steps of an auto test (Test.Actions).
    /// </summary>
    public class TestActionCollection : ThreadSafeCollection<TestAction>
    {
        public TestActionCollection() { }
    }
}
