using System;
using System.Collections;
using Special.Gui;

namespace Special.Design
{
    /// <summary>
    /// Design page for models and visuals. 
    /// </summary>
    public abstract class DesignPage : IDisposable
    {
        private DesignApplication designApp;
        private ComponentService componentService;
        private TransactionService transactionService = new TransactionService();
        private DesignBlockByVisualDictionary designBlocksByVisual = new DesignBlockByVisualDictionary();
        private SelectionService selectionService;
        private SelectionMode selectionMode;
        private NamingService namingService;
        private PageModelDesigner modelDesigner;
        private PageDesigner activeDesigner;
        private ArrayList activeDesigners = new ArrayList();
        private bool disposed;

        /// <summary>
        /// Designing surface. 
        /// When visual design block is added it will be added to this surface.
        /// </summary>
        public abstract Glyph DesignSurface { get; }

        /// <summary>
        /// The model designer is created last, after every service is in place. Because
        /// CreateModelDesigner is virtual and runs from this constructor, an override runs before
        /// the derived constructor body and cannot rely on fields set there.
        /// </summary>
        public DesignPage(DesignApplication designApp)
        {
            if (designApp == null)
            {
                throw new ArgumentNullException("designApp");
            }

            this.designApp = designApp;
            this.namingService = new NamingService();
            this.componentService = new ComponentService((Special.DataServices.IServiceProvider)designApp.ModelProviders, (Special.DataServices.IServiceProvider)designApp.VisualProviders);
            // Handlers are attached before anything can be added, so every block registered on
            // this page ends up in designBlocksByVisual and gets initialized.
            this.componentService.ComponentAdded += new ComponentServiceEventHandler(componentService_ComponentAdded);
            this.componentService.ComponentRemoved += new ComponentServiceEventHandler(componentService_ComponentRemoved);
            this.selectionService = new SelectionService();
            this.selectionService.ComponentsSelecting += new SelectionServiceEventHandler(selectionService_ComponentsSelecting);

            this.modelDesigner = CreateModelDesigner();
        }

        /// <summary>
        /// Creates model designer for the page.
        /// </summary>
        protected virtual PageModelDesigner CreateModelDesigner()
        {
            return new PageModelDesigner(this);
        }

        /// <summary>
        /// Design application which is using this page.
        /// </summary>
        public DesignApplication DesignApp
        {
            get
            {
                return designApp;
            }
        }

        public ComponentService ComponentService
        {
            get
            {
                return componentService;
            }
        }

        /// <summary>
        /// Transaction service used by this page.
        /// </summary>
        public TransactionService TransactionService
        {
            get
            {
                return transactionService;
            }
        }

        /// <summary>
        /// Selection service used by this page.
        /// </summary>
        public SelectionService SelectionService
        {
            get
            {
                return selectionService;
            }
        }

        public SelectionMode SelectionMode
        {
            get
            {
                return selectionMode;
            }
            set
            {
                selectionMode = value;
            }
        }

        /// <summary>
        /// Naming service used by this page.
        /// </summary>
        public NamingService NamingService
        {
            get
            {
                return namingService;
            }
        }

        /// <summary>
        /// Returns page model designer for the page.
        /// </summary>
        public virtual PageModelDesigner ModelDesigner
        {
            get
            {
                return modelDesigner;
            }
        }

        /// <summary>
        /// Returns visual design block by given visual.
        /// </summary>
        public DesignBlock GetDesignBlockByVisual(Glyph visual)
        {
            return designBlocksByVisual[visual];
        }

        /// <summary>
        /// Returns objects' properties wrappers which are currently selected by selection service.
        /// </summary>
        public ComponentPropertiesWrapper[] GetSelectedComponentsWrappers()
        {
            // One wrapper per selected component, in selection order. A component that is neither
            // a registered block nor a page still gets a wrapper, with an empty property
            // collection.
            ComponentPropertiesWrapper[] wrappers = new ComponentPropertiesWrapper[selectionService.SelectedComponents.Count];

            int i = 0;

            foreach (object component in selectionService.SelectedComponents)
            {
                PropertyDescriptorCollection properties = new PropertyDescriptorCollection();
                DesignBlock designBlock = componentService.DesignBlocks[component];
                
                // We might select pages too and pages are not represented by design blocks.
                
                if (designBlock == null)
                {
                    if (component is DesignPage)
                    {
                        IModelDesigner md = ((DesignPage)component).ModelDesigner;

                        md.FilterProperties(properties);
                    }
                }
                else
                {
                    // The model designer filters first, then the visual designer filters the same
                    // collection.
                    designBlock.ModelDesigner.FilterProperties(properties);
                    designBlock.VisualDesigner.FilterProperties(properties);
                }

                wrappers[i++] = new ComponentPropertiesWrapper(component, properties);
            }

            return wrappers;
        }

        /// <summary>
        /// Places visual in zero position. 
        /// Design block will be created and registred in component service before placing.
        /// </summary>
        public void Place(object component)
        {
            Place(component, 0, 0);
        }

        /// <summary>
        /// Places visual. 
        /// Design block will be created and registred in component service before placing.
        /// </summary>
        public void Place(object component, int x, int y)
        {
            // A component already on the page is only moved, never registered a second time.
            DesignBlock designBlock = componentService.DesignBlocks[component];

            if (designBlock == null)
            {
                // Add new component, if not registered earlier.

                designBlock = componentService.AddComponent(component, this);
            }

            designBlock.VisualDesigner.Visual.SetLocation(x, y);
        }

        /// <summary>
        /// Places designBlock visual.  
        /// </summary>
        public void Place(DesignBlock designBlock)
        {
            if (designBlock == null)
            {
                throw new ArgumentNullException("designBlock");
            }

            // Unlike Place(object, int, int), this overload leaves the visual's location
            // unchanged.
            if (!componentService.DesignBlocks.Contains(designBlock))
            {
                // Add new component, if not registered earlier.

                componentService.AddDesignBlock(designBlock);
            }
        }

        /// <summary>
        /// Removes given component.
        /// </summary>
        public void Remove(object component)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            DesignBlock designBlock = componentService.DesignBlocks[component];

            if (designBlock == null)
            {
                throw new ArgumentException(DesignServices.Resources.GetString("Given component not registered in this page."), "component");
            }

            // This raises ComponentRemoved. Subscribers are notified while the block can still be
            // found by its visual.
            componentService.RemoveComponent(component);

            string componentName = NamingService.GetName(component);
        }

        /// <summary>
        /// Returns currently active page designer.
        /// </summary>
        public PageDesigner ActiveDesigner
        {
            get
            {
                return activeDesigner;
            }
        }

        /// <summary>
        /// Activates page designer and raises appropriate events.
        /// </summary>
        public void ActivateDesigner(PageDesigner pageDesigner)
        {
            if (pageDesigner == null)
            {
                throw new ArgumentNullException("pageDesigner");
            }

            // Listeners see the designer that is about to become active while ActiveDesigner still
            // returns the previous one.
            OnActiveDesignerChanging(pageDesigner);

            // activeDesigners works as a stack with the newest activation last. Adding a designer
            // that is already active pushes it again.
            activeDesigners.Add(pageDesigner);
            activeDesigner = pageDesigner;

            if (activeDesigners.Count > 1)
            {
                // The previous top of the stack is reported as the deactivated designer. With a
                // single entry, none was active.
                OnActiveDesignerChanged(activeDesigners[activeDesigners.Count - 2] as PageDesigner);
            }
            else
            {
                OnActiveDesignerChanged(null);
            }

            if (activeDesigner != null)
            {
                // The designer is told of its activation only after both events have fired.
                activeDesigner.AcceptActivation();
            }
        }

        /// <summary>
        /// Raised when active designer is going to change.
        /// Param activatingDesigner can be null if no designer will be active.
        /// </summary>
        protected virtual void OnActiveDesignerChanging(PageDesigner activatingDesigner)
        {
        }

        /// <summary>
        /// Raised after active designer is changed.
        /// Param deactivatedDesigner can be null if no designer was active.
        /// </summary>
        protected virtual void OnActiveDesignerChanged(PageDesigner deactivatedDesigner)
        {
        }

        /// <summary>
        /// Returns component name for a given component.
        /// Returns null if given component is not a member of this page.
        /// </summary>
        public string GetComponentName(object component)
        {
            // The name is read from the block's model designer, not from NamingService.
            DesignBlock db = componentService.DesignBlocks[component];

            if (db == null)
            {
                return null;
            }

            return db.ModelDesigner.Name;
        }

        /// <summary>
        /// Deactivates page designer and raises appropriate events.
        /// Nothing will happen if given page designer is not active.
        /// </summary>
        public void DeactivateDesigner(PageDesigner pageDesigner)
        {
            if (pageDesigner == null)
            {
                throw new ArgumentNullException("pageDesigner");
            }

            // A designer that was never activated is ignored, not rejected.
            if (!activeDesigners.Contains(pageDesigner))
            {
                return;
            }

            // Events are raised only when the current designer is the one being removed. Removing
            // a designer lower in the stack changes the list silently.
            if ((object)activeDesigner == (object)pageDesigner)
            {
                if (activeDesigners.Count == 1)
                {
                    OnActiveDesignerChanging(null);
                }
                else
                {
                    OnActiveDesignerChanging(activeDesigners[activeDesigners.Count - 2] as PageDesigner);
                }
            }

            // ArrayList.Remove takes out only the first occurrence, so a designer activated twice
            // stays in the list once.
            activeDesigners.Remove(pageDesigner);

            if (pageDesigner != null)
            {
                pageDesigner.AcceptDeactivation();
            }

            // The current designer has been removed, so the most recent remaining activation
            // becomes current, or null if the stack is now empty.
            if ((object)activeDesigner == (object)pageDesigner)
            {
                if (activeDesigners.Count == 0)
                {
                    activeDesigner = null;
                }
                else
                {
                    activeDesigner = activeDesigners[activeDesigners.Count - 1] as PageDesigner;
                }

                OnActiveDesignerChanged(pageDesigner);
            }
        }

        private void componentService_ComponentAdded(ComponentService service, object sender, ComponentServiceEventArgs e)
        {
            // The block is mapped by its visual before its designers initialize, so
            // GetDesignBlockByVisual already finds it during initialization.
            designBlocksByVisual.Add(e.DesignBlock);
            
            e.DesignBlock.ModelDesigner.Initialize();
            e.DesignBlock.VisualDesigner.Initialize();

            // External ComponentAdded subscribers are notified only after both designers are
            // initialized.
            OnComponentAdded(service, e);
        }

        protected virtual void OnComponentAdded(ComponentService service, ComponentServiceEventArgs e)
        {
            if (ComponentAdded != null)
            {
                ComponentAdded(service, this, e);
            }
        }

        /// <summary>
        /// Raised when component is added to components container.
        /// </summary>
        public event ComponentServiceEventHandler ComponentAdded;

        private void componentService_ComponentRemoved(ComponentService service, object sender, ComponentServiceEventArgs e)
        {
            // Subscribers run before the visual mapping is dropped, so lookups by visual still
            // work inside their handlers.
            OnComponentRemoved(service, e);

            designBlocksByVisual.Remove(e.DesignBlock);
        }

        protected virtual void OnComponentRemoved(ComponentService service, ComponentServiceEventArgs e)
        {
            if (ComponentRemoved != null)
            {
                ComponentRemoved(service, this, e);
            }
        }

        /// <summary>
        /// Raised when component is removed from page.
        /// </summary>
        public event ComponentServiceEventHandler ComponentRemoved;

        private void selectionService_ComponentsSelecting(SelectionService service, object sender, SelectionServiceEventArgs e)
        {
            OnComponentSelecting(e);
        }

        protected virtual void OnComponentSelecting(SelectionServiceEventArgs e)
        {
            foreach (object component in e.Components)
            {
                // The page itself may be selected even though it is not a component of the
                // service. Any other unregistered component makes the selection throw inside the
                // ComponentsSelecting event.
                if (component != (object)this && !componentService.Contains(component))
                {
                    // The wording and parameter name depend on whether a single component or an
                    // array was being selected.
                    if (e.Components.Length == 1)
                    {
                        throw new ArgumentException("Desing page does not contain given component", "component");
                    }
                    else
                    {
                        throw new ArgumentException("Desing page does not contain one of the components in given array", "components");
                    }
                }
            }
        }

        protected bool Disposed
        {
            get
            {
                return disposed;
            }
        }

        public virtual void Dispose()
        {
            // The surface is disposed only when it implements IDisposable.
            if ((disposed == false) && (DesignSurface != null) && (DesignSurface is IDisposable))
            {
                ((IDisposable)DesignSurface).Dispose();
            }
        }
    }
}
