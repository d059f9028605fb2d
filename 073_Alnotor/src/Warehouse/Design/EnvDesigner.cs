/*
 * Designer for the warehouse Environment that shapes its property grid. It hides the handler
 * properties, CellSearchOrder and the raw ExitPassword and Id, then re-adds ExitPassword bound to
 * this designer. In advanced edit mode it also re-adds Id and makes OwnerUserMachineName editable.
 * The designer's password and Id getters always return a fixed mask, so stored values are never
 * shown, and values typed in are passed through MD5 helpers before they reach the environment.
 */
using System;
using System.ComponentModel;
using System.Linq;


namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Wrapper for Environment class
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class EnvDesigner: IDesigner
	{
		public EnvDesigner(Alnotor.Warehouse.Environment env, EnvironmentHost host)
		{
			this.env = env;
		    this.envHost = host;
		}

		public object Component
		{
			get { return this.env; }
		}

		/// <summary>
		/// The getter returns only the mask; the setter stores the result of MD5.CreatePassword,
		/// never the plain text.
		/// </summary>
		public string ExitPassword
		{
			get { return "******"; }
			set
			{
				// A null or empty entry is turned into a single space before it is passed to
				// MD5.CreatePassword.
				if (String.IsNullOrEmpty(value))
					value = " ";
				env.ExitPassword = MD5.CreatePassword(value);
			}
		}

		public string Id
		{
			get { return "******"; }
			// The text typed in is not stored as is; the string form of MD5.Digest of it is
			// written to env.Id.
			set { this.env.Id = MD5.Digest(value).ToString(); }
		}

        public string OwnerUserMachineName
        {
            get
            {
                return env.OwnerUserMachineName;
            }
            set
            {
                env.OwnerUserMachineName = value;
            }
        }


		#region FilterProperties

        /// <summary>
        /// If the collection has no OwnerUserMachineName, it returns with nothing changed.
        /// Otherwise it rebuilds the property with the same display name and attributes, minus
        /// every ReadOnlyAttribute, so the value becomes editable.
        /// </summary>
        private void CheckCanEditMachineName(PropertyDescriptorCollectionEx properties)
        {
            PropertyDescriptor pd1 = properties["OwnerUserMachineName"];
    		if (pd1 != null)
    		{
                properties.Remove(pd1);
    		}
            else
            {
                return;
            }

            string dispName1 = pd1.DisplayName;

            // Cast is needed because the attribute collection is not generic; dropping
            // ReadOnlyAttribute is what unlocks editing.
            var attributes1 = pd1.Attributes.Cast<Attribute>().Where(attr => !(attr is System.ComponentModel.ReadOnlyAttribute)).ToArray();

            EnvPropertyDescriptor pdNew1 = new EnvPropertyDescriptor(null, this, "OwnerUserMachineName", dispName1, attributes1);
            properties.Add(pdNew1);
        }

		/// <summary>
		/// All removals run before the additions, so the re-added ExitPassword and Id descriptors
		/// replace the originals instead of sitting beside them.
		/// </summary>
		public void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
            // remove ExitPassword property
    		PropertyDescriptor pd = properties["ExitPassword"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

            // remove Id property
    		pd = properties["Id"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

            // remove OnStartHandler property
    		pd = properties["OnStartHandler"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

            // remove OnLoginHandler property
    		pd = properties["OnLoginHandler"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

            // remove OnFinishHandler property
    		pd = properties["OnFinishHandler"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

            // remove OnUserLoginHandler property
    		pd = properties["OnUserLoginHandler"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

            // remove OnUserUnloginHandler property
    		pd = properties["OnUserUnloginHandler"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

			// remove CellSearchOrder property 
    		pd = properties["CellSearchOrder"]; 
    		if (pd != null) 
    		{
                properties.Remove(pd);
    		}

            // replace ExitPassword property
            EnvPropertyDescriptor pdNew = new EnvPropertyDescriptor(null, this, "ExitPassword");
            properties.Add(pdNew);

            // Id and the editable machine name are offered only in advanced edit mode; otherwise
            // Id stays hidden and the machine name keeps its original descriptor.
            if (this.envHost.AdvancedEditMode)
            {
                // replace Id property
                pdNew = new EnvPropertyDescriptor(null, this, "Id");
                properties.Add(pdNew);

                CheckCanEditMachineName(properties);
            }
		}
		#endregion


		#region private
		/// <summary>
		/// Environment
		/// </summary>
		private Alnotor.Warehouse.Environment env;
	    private EnvironmentHost envHost;
		#endregion
    }
}
