/*
 * Sends action-profiling events to an external diagnostics interface, gated by static flags and a
 * one-time check that a library file exists, and also estimates object sizes by reflection.
 * Enabled needs both _enabled and the library file under MainPath, and ActionProfilerEnabled also
 * needs _actionProfilerEnabled. Setting Enabled to true installs CoreUtilsImpl.Instance on
 * ExternalInterface and turns the profiler flag on. BeginAction always raises ActionBegin first,
 * then forwards to the interface only when profiling is on. The EndAction overloads,
 * GetActionPerformanceInfo, WriteToLog and SetNewLog use the same check, and BeginDiagnostics and
 * EndDiagnostics set both flags around the interface's own session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Diagnostics;

namespace Alnotor.Diagnostics
{
	public static class DiagnosticsHelper
	{
        /// <summary>
        /// If wish to check library exists.
        /// </summary>
        private const string DIAGNOSTICS_LIBRARY_NAME = "Alnotor.Diagnostics.Win.dll";

        /// <summary>
        /// Null until HasLibrary is first read. After that the cached answer is kept, so a library
        /// file added or removed later is not noticed.
        /// </summary>
        private static bool? _hasLibrary;

		#region ActionBegin

		public delegate void ActionBeginEventHandler(Warehouse.Compact.Action action);

		public static event ActionBeginEventHandler ActionBegin;

		#endregion ActionBegin

        private static string GetLibraryFileName()
        {
            return Path.Combine(Warehouse.PathConfiguration.MainPath, DIAGNOSTICS_LIBRARY_NAME);
        }

        /// <summary>
        /// Checks if library exists.
        /// </summary>
        public static bool HasLibrary
        {
            get
            {
                if (_hasLibrary.HasValue)
                    return _hasLibrary.Value;

                _hasLibrary = File.Exists(GetLibraryFileName());

                return _hasLibrary.Value;
            }
        }

        private static bool _actionProfilerEnabled = false;

        private static bool _enabled = false;

        public static bool Enabled
        {
            get 
            {
                // With no library file this stays false even after Enabled = true, and that also
                // keeps ActionProfilerEnabled false.
                return _enabled && HasLibrary;
            }
            set
            {
                _enabled = value;
                // Setting false leaves _actionProfilerEnabled as it is, but ActionProfilerEnabled
                // still reads false because it checks Enabled.
                if (_enabled)
                {
                    SetCoreUtilsInt();
                }
            }
        }

        /// <summary>
        /// for test purposes.
        /// </summary>
        public static void SetEnable()
        {
            Enabled = true;
            _actionProfilerEnabled = true;
        }

        public static bool ActionProfilerEnabled
        {
            get
            {
                return Enabled && _actionProfilerEnabled;
            }
            set
            {
                _actionProfilerEnabled = value;
            }
        }

        private static void SetCoreUtilsInt()
        {
            ExternalInterface.CoreUtils = CoreUtilsImpl.Instance;
            // Goes through the property setter, so enabling diagnostics also switches the action
            // profiler on.
            ActionProfilerEnabled = true;
        }

        public static void BeginActionEndWait(Warehouse.Compact.Action action)
        {
            // Checks Enabled, not ActionProfilerEnabled, so end-wait notices are still sent when
            // only the profiler flag is off.
            if (!Enabled)
                return;
            BeginActionEndWaitInt(action);
        }

        private static void BeginActionEndWaitInt(Warehouse.Compact.Action action)
        {
            if (action == null)
                return;

            ExternalInterface.OnActionEndWait(action.Id, action.Name, action.GetType().Name);
        }

        public static void BeginAction(Warehouse.Compact.Action action)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot make it null. Subscribers are called whether or not
            // diagnostics are on, and also for a null action.
            var beginAction = ActionBegin;
            if (beginAction!=null)
            {
                beginAction(action);
            }

            if (!ActionProfilerEnabled)
                return;
            BeginActionInt(action);
        }

        private static void BeginActionInt(Warehouse.Compact.Action action)
        {
            if (action == null)
                return;

            ExternalInterface.OnActionBegin(action.Id, action.Name, action.GetType().Name);
        }

        public static void EndAction(Warehouse.Compact.Action action)
        {
            if (!ActionProfilerEnabled)
                return;
            EndActionInt(action);
        }

        private static void EndActionInt(Warehouse.Compact.Action action)
        {
            if (action == null)
                return;

            ExternalInterface.OnActionEnd(action.Id);
        }

        public static void EndAction(Warehouse.Compact.Action action, ActionPerformanceInfo parentActionPerformanceInfo)
        {
            if (!ActionProfilerEnabled)
                return;
            EndActionInt(action, parentActionPerformanceInfo);
        }

        private static void EndActionInt(Warehouse.Compact.Action action, ActionPerformanceInfo parentActionPerformanceInfo)
        {
            if (action == null)
                return;

            ExternalInterface.OnActionEnd(action.Id, parentActionPerformanceInfo);
        }

        /// <summary>
        /// Null has two meanings here: profiling is off, or there is no action.
        /// </summary>
        public static ActionPerformanceInfo GetActionPerformanceInfo(Warehouse.Compact.Action action)
        {
            if (!ActionProfilerEnabled || action==null)
                return null;

            return ExternalInterface.GetActionPerformanceInfo(action.Id);
        }

        public static int MeasureObjectSize(object obj)
        {
            try
            {
                // The comparer uses reference equality, so two equal but separate strings are each
                // counted, and reference cycles end at the second visit.
                var dictionary = new Dictionary<object, bool>(new IQMeasureObjectSizeInt());
                return MeasureObjectSizeInt(obj, dictionary);

            }
            catch(Exception e)
            {
                // Any failure, such as a field getter that throws, is logged and reported as size
                // 0.
                Log.Write("MeasureObjectSize", e);
            }
            return 0;
        }

        private class IQMeasureObjectSizeInt : IEqualityComparer<object>
        {
            #region IEqualityComparer<object> Members

            public int GetHashCode(object obj)
            {
                return obj.GetHashCode();
            }

            public bool Equals(object x, object y)
            {
                return x == y;
            }

            #endregion IEqualityComparer<object> Members
        }

        /// <summary>
        /// Sets _enabled directly, so the Enabled setter does not run and CoreUtils is not
        /// installed from here.
        /// </summary>
        public static void BeginDiagnostics()
        {
            ExternalInterface.BeginDiagnostics();
            _enabled = true;
            ActionProfilerEnabled = true;
        }

        public static string EndDiagnostics()
        {
            // Both flags are cleared before the report is fetched, so action events raised from
            // here on are not forwarded.
            _enabled = false;
            ActionProfilerEnabled = false;
            return ExternalInterface.EndDiagnostics();
        }

        public static void WriteToLog()
        {
            if (!ActionProfilerEnabled)
                return;
            ExternalInterface.WriteToLog();
        }

        public static void SetNewLog()
        {
            if (!ActionProfilerEnabled)
                return;
            ExternalInterface.SetNewLog();
        }

        /// <summary>
        /// Not gated by any flag, so it reaches the interface even when diagnostics are off.
        /// </summary>
        public static object GetObjectForLockFile()
        {
            return ExternalInterface.GetObjectForLockFile();
        }

        /// <summary>
        /// Rough estimate, not an exact heap size: each reference object counts two pointer sizes
        /// of header (16 bytes on 64-bit, 8 on 32-bit) plus its contents, and value types count
        /// their marshalled size, or the sum of their fields when they cannot be marshalled.
        /// </summary>
        private static int MeasureObjectSizeInt(object obj, Dictionary<object, bool> alreadyCalculated)
        {
            if (obj == null)
                return 0;

            // Value types are never added to alreadyCalculated. Each boxed copy is measured on its
            // own.
            if (obj.GetType().IsValueType)
            {
                try
                {
                    // Marshal.SizeOf throws ArgumentException for structs that cannot be
                    // marshalled, such as ones holding references. The catch then sums the
                    // struct's fields instead.
                    return Marshal.SizeOf(obj);
                }
                catch (ArgumentException)
                {
                    var size = 0;
                    foreach (FieldInfo fi in obj.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
                        size += MeasureObjectSizeInt(fi.GetValue(obj), alreadyCalculated);
                    return size;
                }
            }

            // The header is charged even when the object was already seen. A repeated reference
            // adds 16 bytes on 64-bit but not its contents again.
            var result = (int)IntPtr.Size * 2;
            if (alreadyCalculated.ContainsKey(obj))
                return result;
            alreadyCalculated[obj] = true;

            // для String нужно отдельное измерение, т.к. реализует интерфейс IEnumerable<T>
            if (obj is String)
                result += ((string)obj).Length * 2 + 4;
            else if (obj is ICollection)
                // загружаем размер вложенных объектов
                foreach (object o in (ICollection)obj)
                    result += MeasureObjectSizeInt(o, alreadyCalculated);
            else
                // определяем полные размеры объекта (вместе со скрытыми полями)
                foreach (FieldInfo fi in obj.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
                    result += MeasureObjectSizeInt(fi.GetValue(obj), alreadyCalculated);
            // For example, "abc" on 64-bit gives 16 + 3*2 + 4 = 26. A collection adds only its
            // elements, not its own fields, and any other object adds every instance field, public
            // or not.
            return result;
        }


    }
}
