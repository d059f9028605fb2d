/*
 * Binds one component to its model designer and its visual designer. All three must be non-null,
 * and none can change after construction because only the constructor sets them. Design pages find
 * these blocks by component through the component service and by the visual designer's Visual.
 */
using System;
using System.ComponentModel;

namespace Special.Design
{
	/// <summary>
	/// Aggregates component with it's model and visual designers.
	/// </summary>
    public class DesignBlock
    {
        private object component;
        private IModelDesigner modelDesigner;
        private IVisualDesigner visualDesigner;

        /// <summary>
        /// Initializes a new instance of the DesignBlock class.
        /// </summary>
        public DesignBlock(object component, IModelDesigner modelDesigner, IVisualDesigner visualDesigner)
        {
            // Every argument is checked before any field is set, so a failed call leaves no
            // half-built block.
            if (component == null)
                throw new ArgumentNullException("component");
            if (modelDesigner == null)
                throw new ArgumentNullException("modelDesigner");
            if (visualDesigner == null)
                throw new ArgumentNullException("visualDesigner");

            this.component = component;
            this.modelDesigner = modelDesigner;
            this.visualDesigner = visualDesigner;
        }

        public object Component
        {
            get { return component; }
        }
        public IModelDesigner ModelDesigner
        {
            get { return modelDesigner; }
        }
        public IVisualDesigner VisualDesigner
        {
            get { return visualDesigner; }
        }
    }
}
