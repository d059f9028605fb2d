/*
 * Gives the abstract ModelReference a creatable type that adds no members; its attributes show it
 * at design time but keep it off the toolbox.
 */
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Alnotor.Adc.ComponentModel
{
    [DesignTimeVisible(true)]
    [Designer("Alnotor.Adc.Design.VisualStudio.ComModelReferenceDesigner, Alnotor.Adc.ComponentModel, Version=1.0.0.0, Culture=neutral, PublicKeyToken=adb566ed20e16793", typeof(IRootDesigner))]
    [ToolboxItem(false)]
    public class ComModelReference : ModelReference
    {
        public ComModelReference()
        {
        }
    }
}
