/*
 * An action that does no work: it finishes as soon as it begins, and it reports itself as a
 * transaction notch.
 */
namespace Alnotor.Warehouse.Compact
{
    public class EmptyAction : Action
    {
        public override bool IsTransactionNotch()
        {
            return true;
        }

        protected override void BeginImpl()
        {
            OnFinished();
        }

        protected override void DisposeInternalResources()
        {
        }
    }
}
