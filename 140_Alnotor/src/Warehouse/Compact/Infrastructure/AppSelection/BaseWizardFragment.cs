/*
 * Base AndroidX fragment with three overridable hooks that do nothing by default: OnCancel returns
 * false, and both OwnerForm_OnIMenuItemSelectedEvent and OnDefaultFab_Click are empty, so
 * subclasses override only the ones they need.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using Alnotor.CompactForms;
using AndroidFragment = AndroidX.Fragment.App.Fragment;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
{
    public class BaseWizardFragment : AndroidX.Fragment.App.Fragment
    {
        internal virtual bool OnCancel()
        {
            return false;
        }

        internal virtual void OwnerForm_OnIMenuItemSelectedEvent(object sender, EventArgs e)
        {

        }

        internal virtual void OnDefaultFab_Click(Action defaultClick)
        {

        }
    }
}
