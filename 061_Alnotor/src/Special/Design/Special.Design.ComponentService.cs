/*
 * Keeps a registry that ties each design-time component to a DesignBlock holding its model
 * designer and its visual designer. AddComponent builds both designers through the provider
 * collections, while AddDesignBlock registers a block built elsewhere. Both write the same four
 * stores (an ordered list plus three hashtables keyed by component, model designer and visual
 * designer) and undo their own entries if a write throws. RemoveComponent clears one component
 * from all four. The nested collections hold no data and read those stores live, and the events
 * fire only after the stores are updated.
 */
namespace Special.Design
{
	using Special.Collections;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using Special.DataServices;
	using Special.DataServices.Map;

	public class ComponentService
	{
		/// <summary>
		/// Registration order of blocks; the int indexers of all four nested collections read
		/// through this list, so index i in Components, Models and Visuals refers to the same
		/// block.
		/// </summary>
		private ArrayList designBlocksArray = new ArrayList();
		/// <summary>
		/// DesignBlockCollection.Contains tests membership by looking a block up here under its own
		/// component and comparing references.
		/// </summary>
		private Hashtable componentToDesignBlock = new Hashtable();
		/// <summary>
		/// Reverse lookups from either designer back to its block; Hashtable.Add throws on a key
		/// already present, so one designer instance cannot be registered for two blocks.
		/// </summary>
		private Hashtable modelToDesignBlock = new Hashtable();
		private Hashtable visualToDesignBlock = new Hashtable();

		private MdpServiceCollection modelProviders;
		private VdpServiceCollection visualProviders;

		/// <summary>
		/// Wraps the two provider sources in collections that AddComponent queries by component;
		/// the parameterless overload passes null for both.
		/// </summary>
		public ComponentService( Special.DataServices.IServiceProvider modelProviders, Special.DataServices.IServiceProvider visualProviders )
		{
			this.designBlocks = new DesignBlockCollection(this);
			this.components = new ComponentCollection(this);
			this.models = new ModelCollection(this);
			this.visuals = new VisualCollection(this);

			this.modelProviders = new MdpServiceCollection(modelProviders);
			this.visualProviders = new VdpServiceCollection(visualProviders);
		}

		public ComponentService() : this ( null, null ) {}

		public MdpServiceCollection ModelProviders
		{
			get
			{
				return this.modelProviders;
			}
		}

		public VdpServiceCollection VisualProviders
		{
			get
			{
				return this.visualProviders;
			}
		}

		public event ComponentServiceEventHandler ComponentAdded;

		protected virtual void OnComponentAdded( DesignBlock designBlock )
		{
			if( ComponentAdded != null )
				this.ComponentAdded( this, this, new ComponentServiceEventArgs ( designBlock ) );
		}
        
		public event ComponentServiceEventHandler ComponentRemoved;

		protected virtual void OnComponentRemoved( DesignBlock designBlock )
		{
			if( ComponentRemoved != null )
				this.ComponentRemoved( this, this, new ComponentServiceEventArgs ( designBlock ) );
		}

		/// <summary>
		/// Rejects null arguments, an already registered component, and a component for which
		/// either provider collection reports no provider, so nothing is created unless both
		/// designers can be made. The designers are built for the given page, wrapped in a block
		/// and written to all four stores, and ComponentAdded fires only when every write
		/// succeeded.
		/// </summary>
		public DesignBlock AddComponent( object component, DesignPage designPage )
		{
			if( component == null )
				throw new ArgumentNullException("component");

			if( designPage == null )
				throw new ArgumentNullException("designPage");

			if( this.components.Contains( component ) )
				throw new ArgumentException( 
					DesignServices.Resources.GetString( "Given component already contained in current service." ), "component");

			if( !this.modelProviders.ContainsFor( component.GetType() ) )
				throw new ArgumentException( 
					DesignServices.Resources.GetString( "Cannot create model designer for given component." ), "component");

			if( !this.visualProviders.ContainsFor( component.GetType() ) )
				throw new ArgumentException( 
					DesignServices.Resources.GetString( "Cannot create visual designer for given component." ), "component");

			// Both designers are created before any store is touched, so a provider that throws
			// here leaves the service unchanged.
			IModelDesigner  md = this.modelProviders[component].CreateDesigner( component, designPage );
			IVisualDesigner vd = this.visualProviders[component].CreateDesigner( component, designPage );

			DesignBlock dblock = new DesignBlock( component, md, vd );
            
			// If a provider hands back a designer instance already mapped to another block,
			// Hashtable.Add throws; the catch removes what this call wrote and rethrows without
			// raising ComponentAdded.
			try 
			{
				this.designBlocksArray.Add( dblock );
				this.componentToDesignBlock.Add( component, dblock );
				this.modelToDesignBlock.Add( md, dblock );
				this.visualToDesignBlock.Add( vd, dblock );
			}
			catch 
			{
				if( this.designBlocks.Contains( dblock ) )
					this.designBlocksArray.Remove( dblock );
                
				if( this.componentToDesignBlock.Contains( component ))
					this.componentToDesignBlock.Remove( component );

				// The ownership check keeps an entry that belongs to another block: when md was
				// already mapped elsewhere, the failed Add left that mapping in place and it must
				// survive.
				if( this.modelToDesignBlock.Contains( md ) && this.modelToDesignBlock[md] == dblock )
					this.modelToDesignBlock.Remove( md );

				if( this.visualToDesignBlock.Contains( vd ) && this.visualToDesignBlock[vd] == dblock )
					this.visualToDesignBlock.Remove( vd );

				throw;
			}
            
			this.OnComponentAdded( dblock );
            
			return dblock;
		}

		public bool Contains( object component )
		{
			return this.components.Contains( component );
		}

		/// <summary>
		/// Unknown components are ignored. The block found through the component map supplies the
		/// designer keys for the other two maps, and ComponentRemoved is raised last, after all
		/// four stores no longer hold it.
		/// </summary>
		public void RemoveComponent( object component )
		{
			if( this.components.Contains( component ) )
			{
				DesignBlock dblock = this.componentToDesignBlock[component] as DesignBlock;

				this.designBlocksArray.Remove( dblock );
				this.componentToDesignBlock.Remove( component );
				this.modelToDesignBlock.Remove( dblock.ModelDesigner );
				this.visualToDesignBlock.Remove( dblock.VisualDesigner );
				this.OnComponentRemoved( dblock );
			}
		}

		public void AddDesignBlock( DesignBlock designBlock )
		{
			if( designBlock == null )
				throw new ArgumentNullException("designBlock");

			// Contains compares by reference, so a different block for an already registered
			// component passes here; the Add on componentToDesignBlock then throws and the catch
			// removes the list entry.
			if( this.designBlocks.Contains( designBlock ) )
				throw new ArgumentException( 
					DesignServices.Resources.GetString( "Given component already contained in current service." ), "designBlock");

			try 
			{
				this.designBlocksArray.Add( designBlock );
				this.componentToDesignBlock.Add( designBlock.Component, designBlock );
				this.modelToDesignBlock.Add( designBlock.ModelDesigner, designBlock );
				this.visualToDesignBlock.Add( designBlock.VisualDesigner, designBlock );
			}
			catch 
			{
				// The list is trimmed only when its last element is this block, which is where the
				// Add above put it, and each map only when its entry points at this block, so
				// existing registrations survive the rollback.
				if( this.designBlocksArray.Count > 0 && this.designBlocksArray[this.designBlocksArray.Count - 1] == designBlock )
					this.designBlocksArray.RemoveAt( this.designBlocksArray.Count - 1 );
                
				if( this.componentToDesignBlock.Contains( designBlock.Component ) && this.componentToDesignBlock[designBlock.Component] == designBlock )
					this.componentToDesignBlock.Remove( designBlock.Component );

				if( this.modelToDesignBlock.Contains( designBlock.ModelDesigner ) && this.modelToDesignBlock[designBlock.ModelDesigner] == designBlock )
					this.modelToDesignBlock.Remove( designBlock.ModelDesigner );

				if( this.visualToDesignBlock.Contains( designBlock.VisualDesigner ) && this.visualToDesignBlock[designBlock.VisualDesigner] == designBlock )
					this.visualToDesignBlock.Remove( designBlock.VisualDesigner );

				throw;
			}
            
			this.OnComponentAdded( designBlock );
		}

		private DesignBlockCollection designBlocks;
		private ComponentCollection components;
		private ModelCollection models;
		private VisualCollection visuals;
        
		public DesignBlockCollection DesignBlocks
		{
			get 
			{
				return designBlocks;
			}
		}
        
		public ComponentCollection Components
		{
			get 
			{
				return components;
			}
		}

		public ModelCollection Models
		{
			get 
			{
				return models;
			}
		}

		public VisualCollection Visuals
		{
			get 
			{
				return visuals;
			}
		}
        
		/// <summary>
		/// Lookups of an unknown component or designer return null, because the Hashtable indexer
		/// yields null for a missing key; an out-of-range position throws from the list.
		/// </summary>
		public class DesignBlockCollection : ICollection
		{
			ComponentService ctd;
			internal DesignBlockCollection(ComponentService ctd)
			{
				this.ctd = ctd;
			}

			/// <summary>
			/// A block counts only when the component map holds this exact instance for its
			/// component; a separate block for the same component is not contained.
			/// </summary>
			public bool Contains( DesignBlock designBlock )
			{
				if( designBlock == null )
					return false;

				return ctd.componentToDesignBlock[designBlock.Component] == designBlock;
			}

			#region ICollection Members

			public DesignBlock this[int index]
			{
				get
				{
					return ctd.designBlocksArray[index] as DesignBlock;
				}
			}

			public DesignBlock this[object component]
			{
				get
				{
					// Если нам передали в GPC - достаем из него требуемый компонент
					if (component is ComponentPropertiesWrapper)
						component = (component as ComponentPropertiesWrapper).Component;

					return ctd.componentToDesignBlock[component] as DesignBlock;
				}
			}

			public DesignBlock this[IModelDesigner designer]
			{
				get
				{
					return ctd.modelToDesignBlock[designer] as DesignBlock;
				}
			}

			public DesignBlock this[IVisualDesigner designer]
			{
				get
				{
					return ctd.visualToDesignBlock[designer] as DesignBlock;
				}
			}



			/// <summary>
			/// Enumerates in registration order; like any ArrayList enumerator it throws if a block
			/// is added or removed during the loop.
			/// </summary>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return ctd.designBlocksArray.GetEnumerator();
			}

			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			public int Count
			{
				get
				{
					return ctd.designBlocksArray.Count;
				}
			}

			public void CopyTo(Array array, int index)
			{
				ctd.designBlocksArray.CopyTo(array,index);
			}

			public object SyncRoot
			{
				get
				{
					return ctd.designBlocksArray.SyncRoot;
				}
			}

			#endregion
		}

		/// <summary>
		/// Position lookups go through the block list, but enumeration and CopyTo walk the
		/// hashtable's keys, whose order need not match registration order.
		/// </summary>
		public class ComponentCollection : ICollection
		{
			ComponentService ctd;
			internal ComponentCollection(ComponentService ctd)
			{
				this.ctd = ctd;
			}

			public bool Contains( object component )
			{
				return ctd.componentToDesignBlock.ContainsKey( component );
			}

			#region ICollection Members

			public object this[int index]
			{
				get
				{
					return ctd.designBlocks[index].Component;
				}
			}

			/// <summary>
			/// A designer typed only as IDesigner is tried in the model map first, then the visual
			/// map, giving the owning component or null when neither holds it.
			/// </summary>
			public object this[IDesigner designer]
			{
				get
				{
					DesignBlock db = ctd.modelToDesignBlock[designer] as DesignBlock;
					if( db == null )
					{
						db = ctd.visualToDesignBlock[designer] as DesignBlock;
						if( db == null )
							return null;
						else
							return db.Component;
					}
					else
					{
						return db.Component;
					}
				}
			}

			public object this[IModelDesigner designer]
			{
				get
				{
					DesignBlock db = ctd.modelToDesignBlock[designer] as DesignBlock;
					if( db == null )
						return null;
					else
						return db.Component;
				}
			}

			public object this[IVisualDesigner designer]
			{
				get
				{
					DesignBlock db = ctd.visualToDesignBlock[designer] as DesignBlock;
					if( db == null )
						return null;
					else
						return db.Component;
				}
			}
 
			public System.Collections.IEnumerator GetEnumerator()
			{
				return ctd.componentToDesignBlock.Keys.GetEnumerator();
			}

			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			public int Count
			{
				get
				{
					return ctd.componentToDesignBlock.Count;
				}
			}

			public void CopyTo(Array array, int index)
			{
				ctd.componentToDesignBlock.Keys.CopyTo(array,index);
			}

			public object SyncRoot
			{
				get
				{
					return ctd.componentToDesignBlock.SyncRoot;
				}
			}

			#endregion
		}

		/// <summary>
		/// Contains, Count and enumeration use the model map's keys, position goes through the
		/// block list, and a component lookup yields that block's model designer or null.
		/// </summary>
		public class ModelCollection : ICollection
		{
			ComponentService ctd;
			internal ModelCollection(ComponentService ctd)
			{
				this.ctd = ctd;
			}

			public bool Contains( IModelDesigner designer )
			{
				return ctd.modelToDesignBlock.ContainsKey( designer );
			}

			#region ICollection Members

			public IModelDesigner this[int index]
			{
				get
				{
					return ctd.designBlocks[index].ModelDesigner;
				}
			}

			public IModelDesigner this[object component]
			{
				get
				{
					DesignBlock db = ctd.componentToDesignBlock[component] as DesignBlock;

					if( db == null )
						return null;
					else
						return db.ModelDesigner;
				}
			}
 
			public System.Collections.IEnumerator GetEnumerator()
			{
				return ctd.modelToDesignBlock.Keys.GetEnumerator();
			}

			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			public int Count
			{
				get
				{
					return ctd.modelToDesignBlock.Count;
				}
			}

			public void CopyTo(Array array, int index)
			{
				ctd.modelToDesignBlock.Keys.CopyTo(array,index);
			}

			public object SyncRoot
			{
				get
				{
					return ctd.modelToDesignBlock.SyncRoot;
				}
			}

			#endregion
		}

		/// <summary>
		/// Mirrors ModelCollection for visual designers, reading visualToDesignBlock and the block
		/// list the same way.
		/// </summary>
		public class VisualCollection : ICollection
		{
			ComponentService ctd;
			internal VisualCollection(ComponentService ctd)
			{
				this.ctd = ctd;
			}

			public bool Contains( IVisualDesigner designer )
			{
				return ctd.visualToDesignBlock.ContainsKey( designer );
			}

			#region ICollection Members

			public IVisualDesigner this[int index]
			{
				get
				{
					return ctd.designBlocks[index].VisualDesigner;
				}
			}

			public IVisualDesigner this[object component]
			{
				get
				{
					DesignBlock db = ctd.componentToDesignBlock[component] as DesignBlock;

					if( db == null )
						return null;
					else
						return db.VisualDesigner;
				}
			}
 
			public System.Collections.IEnumerator GetEnumerator()
			{
				return ctd.visualToDesignBlock.Keys.GetEnumerator();
			}

			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			public int Count
			{
				get
				{
					return ctd.visualToDesignBlock.Count;
				}
			}

			public void CopyTo(Array array, int index)
			{
				ctd.visualToDesignBlock.Keys.CopyTo(array,index);
			}

			public object SyncRoot
			{
				get
				{
					return ctd.visualToDesignBlock.SyncRoot;
				}
			}

			#endregion
		}
	}

	}
