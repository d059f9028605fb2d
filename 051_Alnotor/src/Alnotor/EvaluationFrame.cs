namespace Alnotor
{
    /// <summary>
    /// Evaluation context containing our source object.
    /// </summary>
    public class EvaluationFrame
    {
        /// <summary>
        /// The root is fixed at construction and exposed read-only.
        /// </summary>
        private object root;

        /// <summary>
        /// Creates a new instance of evaluation frame.
        /// </summary>
        public EvaluationFrame(object root)
        {
            this.root = root;
        }

        /// <summary>
        /// Gets a root object.
        /// </summary>
        public object RootObject
        {
            get { return root; }
        }
    }

    /// <summary>
    /// Evaluation context containing our source object.
    /// </summary>
    public class EvaluationFrame<T> : EvaluationFrame
    {
        /// <summary>
        /// The typed frame travels alongside the untyped root, so code holding only the base class
        /// can still read RootObject.
        /// </summary>
        private T frame;
        
        /// <summary>
        /// Creates a new instance of evaluation frame.
        /// </summary>
        public EvaluationFrame(object root, T frame) : base(root)
        {
            this.frame = frame;
        }

        /// <summary>
        /// Gets a current frame.
        /// </summary>
        public T Frame
        {
            get { return frame; }
        }
    }
}
