/*
 * Another creatable ModelReference with no members of its own; unlike ComModelReference it is
 * hidden at design time, and it names its own root designer.
 */
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Alnotor.Adc.ComponentModel
{
    /// <summary>
    /// Reference to model, compiled for compact framework
    /// </summary>
    [DesignTimeVisible(false)]
    [Designer("Alnotor.Adc.Design.VisualStudio.CompactModelReferenceDesigner, Alnotor.Adc.ComponentModel, Version=1.0.0.0, Culture=neutral, PublicKeyToken=adb566ed20e16793", typeof(IRootDesigner))]
    [ToolboxItem(false)]
    public class CompactModelReference : ModelReference
    {
        public CompactModelReference()
        {
        }
    }

}
