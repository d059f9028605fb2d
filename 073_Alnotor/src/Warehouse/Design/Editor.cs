/*
 * SimpleSite is a minimal ISite that stores services in a dictionary keyed by type and returns
 * null for anything unregistered. ForAddService builds one such site on first request and
 * registers a PropertyValueUIService on it. For each property whose name is in the caller's
 * changingProps list, the service's handler adds an icon item with a tooltip. Clicking that icon
 * invokes the caller's showCompareForm callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
    public sealed class SimpleSite : ISite
    {
        private readonly IContainer container = new Container();
        public IComponent Component { get; set; }

        IContainer ISite.Container
        {
            get { return container; }
        }

        public bool DesignMode { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Created on the first AddService call. It is keyed by the generic argument T, not by the
        /// instance's runtime type, so a lookup must ask for that exact type.
        /// </summary>
        private Dictionary<Type, object> services;

        public void AddService<T>(T service) where T : class
        {
            if (services == null)
                services = new Dictionary<Type, object>();
            services[typeof(T)] = service;
        }

        public void RemoveService<T>() where T : class
        {
            if (services == null)
                return;
            services.Remove(typeof(T));
        }

        /// <summary>
        /// Returns null before any service is added, and for any type that was never registered
        /// under that exact key.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            object result;

            if (services != null && services.TryGetValue(serviceType, out result))
                return result;

            return null;
        }
    }
    public class ForAddService
    {
        static Bitmap img = new System.Drawing.Icon(typeof(EditorMainForm).Assembly.GetManifestResourceStream
            ("Alnotor.Warehouse.Com.Design.Icons.Поиск.ico")).ToBitmap();

        private List<string> changingProps;

        private PropertyValueUIItemInvokeHandler showCompareForm;

        private ISite site;

        /// <summary>
        /// The site and its service are built once and cached, so every later call returns the same
        /// instance.
        /// </summary>
        public ISite GetSite()
        {
            if (site == null)
            {
                SimpleSite newSite = new SimpleSite();
                AddServise(newSite);
                site = newSite;
            }
            return site;
        }
        public virtual void AddServise(SimpleSite newSite)
        {
            IPropertyValueUIService pvSrvc = new PropertyValueUIService();
            pvSrvc.AddPropertyValueUIHandler(new PropertyValueUIHandler(GenericPropertyValueUIHandler));
            // T is inferred from the declared type of pvSrvc, so the service is stored under
            // IPropertyValueUIService.
            newSite.AddService(pvSrvc);
        }

        private void GenericPropertyValueUIHandler(ITypeDescriptorContext context, PropertyDescriptor propDesc, System.Collections.ArrayList itemList)
        {
            // Only the list reference was stored by the constructor, so later edits the caller
            // makes to the list change which properties get the icon.
            if (changingProps.Contains(propDesc.Name))
            {
                var tooltip = TR.Translate("BLI2zg-1968", "Property changed\r\n" +
                        "Click on the icon to display the alignment form");
                itemList.Add(new PropertyValueUIItem(img, showCompareForm, tooltip));
            }
        }
        public ForAddService(List<string> changingProps, PropertyValueUIItemInvokeHandler showCompareForm)
        {
            this.changingProps = changingProps;
            this.showCompareForm = showCompareForm;
        }
    }
}
