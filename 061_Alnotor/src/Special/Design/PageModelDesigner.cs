/*
 * Designer for a design page itself. The page is passed as both the component and its owning page,
 * so its name comes from the page's own NamingService. That service must already exist when
 * CreateModelDesigner runs. Only the Name property is shown in the grid.
 */
using System.ComponentModel;
using Special.Gui;

namespace Special.Design
{
	/// <summary>
	/// Represents designer for design page.
	/// </summary>
	public class PageModelDesigner : ModelDesignerBase
	{
		public PageModelDesigner(DesignPage page) : base(page, page)
		{
		}
		
        /// <summary>
        /// Does not call the base method, so the page's own properties are not listed; only this
        /// designer's Name is.
        /// </summary>
        public override void FilterProperties(PropertyDescriptorCollection properties)
        {
			PropertyDescriptor pd2 = PropertyDescriptor.GetPropertyDescriptor(this, "Name");
			properties.Add(pd2);
        }
		
        [MultiLang.ml_Description("BLLtSQ-27", "Page Name")]
        [MultiLang.ml_DisplayName("BLLtQA-26", "Name")]
        [System.ComponentModel.Category("Common")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }
    }
}
