/*
 * Contract through which a page reports its title, button states and forward text, and receives
 * hooks before forward, on show and on closing.
 */
using System;


namespace Alnotor.ZalvaVik.Desktop
{
    public interface INavigationController
    {
        string PageTitle { get; }
        bool AbortEnabled { get; }

        bool DoSomethingBeforeForward();

        string ForwardButtonText { get; }
        bool ForwardEnabled { get; }
        bool BackEnabled { get; }
        bool FinishEnabled { get; }
        bool SkipVisible { get; }
        bool SkipEnabled { get; }

        void RefreshOnShow();

        /// <summary>
        /// Write-only: the caller hands in a callback for property-change notification.
        /// </summary>
        Action OnPropertiesChanged { set; }

        void OnClosing();

    }
}
