/*
 * Groups, under fixed DispIds 100 to 105, one switch, one tag collection and two min/max pairs of
 * counts (tags to read and joined tags) that a COM client sets.
 */
using System.Runtime.InteropServices;
using System;

namespace MelleVia
{
    /// <summary>
    /// Конфигурация и управление виртуальным режимом работы чтецов.
    /// </summary>
    [Guid("C7BDE507-7F3B-4b11-BC23-F60D94AEB41D")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVirtualModeProperties
    {
        /// <summary>
        /// This property is get-only, so callers add to or clear the returned collection rather
        /// than assign a new one.
        /// </summary>
        [DispId(100)]
        RfidTagCollection CustomTags
        {
            get;
        }

        [DispId(101)]
        bool Enabled
        {
            get;
            set;
        }

        [DispId(102)]
        int JoinedTagsMax
        {
            get;
            set;
        }

        [DispId(103)]
        int JoinedTagsMin
        {
            get;
            set;
        }

        [DispId(104)]
        int TagsToReadMax
        {
            get;
            set;
        }

        [DispId(105)]
        int TagsToReadMin
        {
            get;
            set;
        }
    }
}
