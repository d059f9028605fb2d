using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.OS;
using Alnotor.Compact.Core;
using Exception = System.Exception;

namespace Alnotor.Compact.Hardware.Jalrilor
{
    /// <summary>
    /// Управление картой переназначения клавиш на устройствах Jalrilor (добавление/удаление).
    /// Поддерживает провайдерный (предпочтительный) способ через ContentProvider,
    /// с запасным путём через broadcast (для прошивок с кастомной поддержкой).
    /// </summary>
    internal static class JalrilorKeyMapManager
    {
        /// <summary>
        /// Source keycodes of the physical scan keys.
        /// </summary>
        internal static class PhysicalKeys
        {
            public const int Scan0 = 563;
            public const int Scan1 = 564;
            public const int Scan2 = 565;
        }

        // ---- Broadcast API fallback (используется только как запасной путь) ----
        private const string DeviceManagerAction = "com.android.DEVICE_MANAGER";
        private const string ExtraModuleType = "moduleType";
        private const string ModuleTypeKeyMap = "KEYMAP";
        private const string ExtraEnable = "ENABLE";
        private const string ExtraConfig = "Config";
        private const string ConfigSourceKeycode = "SOURCE_KEYCODE";
        private const string ConfigMapType = "MAP_TYPE";
        private const string ConfigMapKeycode = "MAP_KEYCODE";
        private const string ExtraDeletedSourceKeycode = "DELETED_SOURCE_KEYCODE";
        private const string ExtraDeletedSourceKeycodeString = "DELETED_SOURCE_KEYCODE_STRING";

        // ---- ContentProvider API (предпочтительный путь) ----
        private const string KeymapAuthority = "com.hyd.keymap.providers";
        private const string KeymapPath = "keymap";
        /// <summary>
        /// Built from the authority and path constants above.
        /// </summary>
        private static readonly Android.Net.Uri KeymapContentUri = Android.Net.Uri.Parse("content://com.hyd.keymap.providers/keymap");
        private const string ColumnKeycode = "keycode";
        private const string ColumnMapKeycode = "map_keycode";
        private const string ColumnType = "type";

        // Константы типа мапы (битовая маска)
        public const int TypeAc = 1; // Android
        /// <summary>
        /// Every mapping this class writes uses type 2, on both paths.
        /// </summary>
        public const int TypeMap = 2; // Масса (XY_MAP)
        public const int TypeBc = 4; // APIScan

        /// <summary>
        /// Static, so the warning is written at most once per process.
        /// </summary>
        private static bool _automaticKeyMappingUnsupportedWarningLogged = false;
        /// <summary>
        /// Пытается добавить/обновить запись в KeyMap: sourceKeycode -> targetKeycode.
        /// Вначале пытается использовать ContentProvider, при неудаче (если разрешено) — broadcast.
        /// </summary>
        public static bool TryUpsertMap(Context context, int sourceKeycode, int targetKeycode, bool allowBroadcastFallback = false)
        {
            if (context == null)
            {
                return false;
            }

            // The provider is tried first; broadcast is used only when allowed and the provider
            // failed.
            if (TryUpsertMapViaProvider(context, sourceKeycode, targetKeycode))
            {
                return true;
            }

            // The broadcast path returns true once sent, so success there does not confirm the
            // device applied it.
            return allowBroadcastFallback && TryUpsertMapViaBroadcast(context, sourceKeycode, targetKeycode);
        }

        /// <summary>
        /// Включает или выключает функцию переназначения клавиш на устройстве.
        /// Работает только через broadcast API.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="enabled">true - включить, false - выключить</param>
        /// <returns>true если команда отправлена успешно, false если произошла ошибка</returns>
        public static bool TrySetKeyMapEnabled(Context context, bool enabled)
        {
            if (context == null)
            {
                return false;
            }

            try
            {
                Intent intent = new Intent(DeviceManagerAction);
                intent.PutExtra(ExtraModuleType, ModuleTypeKeyMap);
                // Sending the broadcast does not confirm a receiver exists; true only means no
                // exception.
                intent.PutExtra(ExtraEnable, enabled);
                context.SendBroadcast(intent);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Text);
                
                LogAutomaticKeyMappingUnsupportedOnce();
                
                return false;
            }
        }

        /// <summary>
        /// Пытается удалить запись из KeyMap по исходному коду клавиши.
        /// Вначале пытается использовать ContentProvider, при неудаче (если разрешено) — broadcast.
        /// </summary>
        public static bool TryDelete(Context context, int sourceKeycode, bool allowBroadcastFallback = false)
        {
            if (context == null)
            {
                return false;
            }

            if (TryDeleteViaProvider(context, sourceKeycode))
            {
                return true;
            }

            return allowBroadcastFallback && TryDeleteViaBroadcast(context, sourceKeycode);
        }

        /// <summary>
        /// Удаляет для набора исходных кодов (использует ContentProvider с запасным broadcast).
        /// Возвращает true только если все операции успешны или запасной путь пропущен.
        /// </summary>
        public static bool TryDelete(Context context, IEnumerable<int> sourceKeycodes, bool allowBroadcastFallback = false)
        {
            if (context == null)
            {
                return false;
            }

            // Every code is tried even after a failure, because &= does not short-circuit.
            var allSuccessful = true;
            foreach (var code in sourceKeycodes)
            {
                allSuccessful &= TryDelete(context, code, allowBroadcastFallback);
            }

            return allSuccessful;
        }

        // ======= Path: ContentProvider =======
        private static bool TryUpsertMapViaProvider(Context context, int sourceKeycode, int targetKeycode)
        {
            try
            {
                // Проверяем существующую запись; если есть — удаляем и вставляем новую
                TryDeleteViaProvider(context, sourceKeycode);

                ContentValues values = new ContentValues();
                values.Put(ColumnKeycode, sourceKeycode);
                values.Put(ColumnMapKeycode, targetKeycode);
                values.Put(ColumnType, TypeMap);

                // A null insert result or a null resolver counts as failure.
                return context.ContentResolver?.Insert(KeymapContentUri, values) != null;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Text);
                LogAutomaticKeyMappingUnsupportedOnce();
                return false;
            }
        }

        private static bool TryDeleteViaProvider(Context context, int sourceKeycode)
        {
            try
            {
                int? deleted = context.ContentResolver?.Delete(KeymapContentUri, "keycode = ?", new[] { sourceKeycode.ToString() });
                // Any non-null count, including zero rows deleted, counts as success, so TryDelete
                // never falls back to broadcast after a delete that ran.
                return deleted != null;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Text);
                LogAutomaticKeyMappingUnsupportedOnce();
                return false;
            }
        }

        // ======= Path: Broadcast fallback =======
        private static bool TryUpsertMapViaBroadcast(Context context, int sourceKeycode, int targetKeycode)
        {
            try
            {
                // Добавление/обновление записи — отправляем в модуль KEYMAP c ENABLE=true и Bundle(Config)
                Intent intent = new Android.Content.Intent(DeviceManagerAction);
                intent.PutExtra(ExtraModuleType, ModuleTypeKeyMap);
                intent.PutExtra(ExtraEnable, true);

                Bundle config = new Bundle();
                config.PutInt(ConfigSourceKeycode, sourceKeycode);
                config.PutInt(ConfigMapType, TypeMap);
                config.PutInt(ConfigMapKeycode, targetKeycode);
                intent.PutExtra(ExtraConfig, config);

                context.SendBroadcast(intent);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Text);
                LogAutomaticKeyMappingUnsupportedOnce();
                return false;
            }
        }

        // ВАЖНО: модуль KEYMAP в DeviceManager ожидает ключ EXTRA_DELETED_SOURCE_KEYCODE,
        // где лежит Integer исходного кода.
        private static bool TryDeleteViaBroadcast(Context context, int sourceKeycode)
        {
            try
            {
                // Удаление записи — отправляем ENABLE=false и указываем DELETED_SOURCE_KEYCODE (Integer)
                Intent intent = new Intent(DeviceManagerAction);
                intent.PutExtra(ExtraModuleType, ModuleTypeKeyMap);
                intent.PutExtra(ExtraEnable, false);
                // Passed as an int extra so the receiver gets an Integer.
                intent.PutExtra(ExtraDeletedSourceKeycode, sourceKeycode); // putExtra(String, int) → Integer в Bundle

                context.SendBroadcast(intent);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Text);

                LogAutomaticKeyMappingUnsupportedOnce();
                
                return false;
            }
        }

        private static void LogAutomaticKeyMappingUnsupportedOnce()
        {
            if (_automaticKeyMappingUnsupportedWarningLogged)
            {
                return;
            }

            // The flag is set before writing, so only the first failure logs the warning.
            _automaticKeyMappingUnsupportedWarningLogged = true;

            Log.Write("This device likely doesn’t support automatic key mapping (possibly due to older firmware). Please configure scan keys manually.", Log.LogType.Warning);
        }
        /// <summary>
        /// Deletes several codes in one broadcast, with no provider path.
        /// </summary>
        public static bool TryDeleteViaBroadcast(Context context, string sourceKeycodesCommaSeparated)
        {
            if (context == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(sourceKeycodesCommaSeparated))
            {
                // An empty list means nothing to delete, so it counts as success.
                return true;
            }

            try
            {
                Intent intent = new Intent(DeviceManagerAction);
                intent.PutExtra(ExtraModuleType, ModuleTypeKeyMap);
                intent.PutExtra(ExtraEnable, false);
                // Текущая реализация драйвера ожидает строку, поэтому отправляем как есть
                intent.PutExtra(ExtraDeletedSourceKeycodeString, sourceKeycodesCommaSeparated);
                context.SendBroadcast(intent);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Text);
                LogAutomaticKeyMappingUnsupportedOnce();
                return false;
            }
        }
    }
}
