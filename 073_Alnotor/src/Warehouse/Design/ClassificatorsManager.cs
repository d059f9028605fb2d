/*
 * Tree node for a ClassificatorCollection in the design environment: it accepts only Classificator
 * children, shows a localized caption, and leaves all other behaviour to EnvObjectManager.
 */
using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    internal class ClassificatorsManager : EnvObjectManager
    {
        public ClassificatorsManager(ClassificatorCollection clss, EnvironmentHost host) : base(clss, host)
        {
        }

        #region ISupportChilds implementation
        public override Type[] SupportedChildTypes{	get{return new Type[]{ typeof(Classificator) };	}}
        #endregion

        #region ISupportDisplayText implementation
        public override string GetDisplayText(){return Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorsManager.cs:25");}
        #endregion

    }
}
