using System;
using System.Collections.Generic;
using Android.Content;

using Console = System.Console;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Sends broadcast intents through a single stored context shared by the whole process.
    /// </summary>
    public class IntentHelper
    {
        Context _context;
        static IntentHelper? _intentHelper;
        static readonly object s_lock = new object();

        private IntentHelper(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            _context = context;
        }

        /// <summary>
        /// The first context passed is kept. Later calls return the same instance and ignore their
        /// argument.
        /// </summary>
        public static IntentHelper GetHelper(Context context)
        {
            if (_intentHelper != null)
                return _intentHelper;

            System.Threading.Monitor.Enter(s_lock);
            var x = new IntentHelper(context);
            System.Threading.Interlocked.Exchange(ref _intentHelper, x);
            System.Threading.Monitor.Exit(s_lock);

            return _intentHelper;
        }

        /// <summary>
        /// Отсылает Broadcast <see cref="Intent"/> из текущего устройства.
        /// </summary>
        /// <param name="intent">
        /// Экземпляр <see cref="Intent"/>.
        /// </param>
        /// <returns>
        /// Возвращает <see langword="true"/> если отправка прошла успешно, иначе — <see langword="false"/>.
        /// </returns>
        public bool SendIntent(Android.Content.Intent intent)
        {
            // A null intent throws; only exceptions from the broadcast itself become false.
            if (intent == null)
                throw new ArgumentNullException("Nothing to send");

            try
            {
                // Logging happens only after SendBroadcast returns, so logged intents are those
                // that did not throw.
                _context.SendBroadcast(intent);

                var message =
                    $"Sent intent Action: {intent.Action} | Extras: {intent.Extras}";

                Log.LogCat(message, "ALNOTORPLATFORM");
                Log.Write(message, Log.LogType.Network);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
                return false;
            }
        }

        /// <summary>
        /// Отсылает Broadcast <see cref="Intent"/> из текущего устройства.
        /// </summary>
        /// <param name="intentAction">Action для <see cref="Intent"/>.</param>
        /// <returns>
        /// Возвращает <see langword="true"/> если отправка прошла успешно, иначе — <see langword="false"/>.
        /// </returns>
        public bool SendIntent(string intentAction)
        {
            Android.Content.Intent intent = new Android.Content.Intent(intentAction);

            return SendIntent(intent);
        }

        /// <summary>
        /// Отсылает Broadcast <see cref="Intent"/> из текущего устройства.
        /// </summary>
        /// <param name="intentAction">Action для <see cref="Intent"/>.</param>
        /// <param name="extra">Ключ экстра для <see cref="Intent"/>.</param>
        /// <param name="value">
        /// Значение экстра для <see cref="Intent"/>.<para/>
        /// Поддерживаемые типы: все числовые типы, enum, bool, string
        /// ... все что поддерживает PutObject.
        /// </param>
        /// <returns>
        /// Возвращает <see langword="true"/> если отправка прошла успешно, иначе — <see langword="false"/>.
        /// </returns>
        public bool SendIntent(string intentAction, string extra, object value)
        {
            Android.Content.Intent intent = new Android.Content.Intent(intentAction);
            // If PutObject rejects the value it returns null, and nothing is sent.
            intent = this.PutObject(intent, extra, value);
            if (intent == null)
                return false;

            return SendIntent(intent);
        }

        /// <summary>
        /// Отсылает Broadcast <see cref="Intent"/> из текущего устройства.
        /// </summary>
        /// <param name="intentAction">Action для <see cref="Intent"/>.</param>
        /// <param name="extras">массив пар для экстра для <see cref="Intent"/>. Строковый ключ и значение.</param>
        /// <returns>
        /// Возвращает <see langword="true"/> если отправка прошла успешно, иначе — <see langword="false"/>.
        /// </returns>
        public bool SendIntent(string intentAction, params KeyValuePair<string, object>[] extras)
        {
            Android.Content.Intent intent = new Android.Content.Intent(intentAction);
            // Extras are applied in order, so a repeated key keeps the last value. Pairs with an
            // empty key or null value are skipped.
            foreach (var extra in extras)
            {
                intent = this.PutObject(intent, extra.Key, extra.Value);
                if (intent == null)
                    return false;
            }

            return SendIntent(intent);
        }

        /// <summary>Записывает объект в экстра <see cref="Intent"/>.</summary>
        /// <param name="intent">Intent</param>
        /// <param name="extra">
        /// Ключ для записи.
        /// </param>
        /// <param name="value">
        /// Значение. <para/>
        /// Поддерживаемые типы: все числовые типы, enum, bool, string
        /// ... все что поддерживает PutObject.
        /// </param>
        /// <returns>
        /// Возвращает <see cref="Intent"/> с установёнными значениями.
        /// </returns>
        public Android.Content.Intent? PutObject(Android.Content.Intent intent, string extra, object value)
        {
            // An empty key or null value leaves the intent unchanged, and sending still goes
            // ahead.
            if (string.IsNullOrEmpty(extra) || value == null)
                return intent;
            Type type = value.GetType();

            try
            {
                // Enum, int, short, byte and sbyte are stored as int extras, long as long, and
                // string as string; every other type is rejected. An enum value that does not fit
                // in int throws OverflowException, which is caught below.
                if (type.IsEnum ||
                    type == typeof(int) ||
                    type == typeof(short) ||
                    type == typeof(byte) ||
                    type == typeof(sbyte))
                {
                    intent.PutExtra(extra, Convert.ToInt32(value));
                    // для теста
                    var ret = intent.GetStringExtra(extra);
                    return intent;
                }
                if (type == typeof(long))
                {
                    intent.PutExtra(extra, (long)value);
                    // для теста
                    var ret = intent.GetStringExtra(extra);
                    return intent;
                }
                if (type == typeof(string))
                {
                    intent.PutExtra(extra, (string)value);
                    // для теста
                    var ret = intent.GetIntExtra(extra, -1);
                    return intent;
                }

                // Unsupported types end in the catch below and yield null.
                throw new ArgumentException("This type is not supported");
            }
            catch (Exception ex)
            {
                // Failures go to the app log, the console and logcat, and the caller gets null
                // instead of the intent.
                Log.Write(ex);
                Console.WriteLine(ex);
                Log.LogCat(ex.ToString(), "ALNOTORPLATFORM");
                return null;
            }
        }
    }
}
