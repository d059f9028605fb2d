/*
 * Base Component for the model types; it is hidden at design time and kept off the toolbox, is
 * tied to a root designer, and holds no state.
 */
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Alnotor.Adc.ComponentModel
{
    [DesignTimeVisible(false)]
    [Designer("Alnotor.Adc.Design.VisualStudio.ModelDesigner, Alnotor.Adc.ComponentModel, Version=1.0.0.0, Culture=neutral, PublicKeyToken=adb566ed20e16793", typeof(IRootDesigner))]
    [ToolboxItem(false)]
    public class Model : Component
    {
        public Model()
        {
        }
    }
}
