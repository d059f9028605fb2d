using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Alnotor.Controls;
using AndroidX.Preference;
using Android.Util;
using Java.Lang;

namespace Alnotor.Warehouse.Compact.Preferences
{
	/// <summary>
	/// Кастомная реализация настроек, 
	/// представленных в виде TriStateSwitch с добавлением текста об успешном выборе настроек в итоговой сводке
	/// </summary>
	public class TristatePreference : AndroidX.Preference.Preference,
					Preference.IOnPreferenceChangeListener,
					Preference.IOnPreferenceClickListener,
					ITristateSwitchObserver
	{
		/// <summary>
		/// Объект управления настройкой
		/// </summary>
		TristateSwitch triswitch;
		/// <summary>
		/// Значения выполненных настроек для итоговой сводки
		/// </summary>
		List<string> values = new List<string>();

		public TristatePreference(Context context, IAttributeSet attrs, int defStyleAttr)
				: base(context, attrs, defStyleAttr)
		{
			Init();
		}

		public TristatePreference(Context context, IAttributeSet attrs)
				: base(context, attrs)
		{
			Init();
		}

		public TristatePreference(Context context)
				: base(context)
		{
			Init();
		}

		public TristatePreference(Context context, string leftValue, string middleValue, string rightValue)
				: this(context)
		{
			SetStringValues(leftValue, middleValue, rightValue);
		}

		/// <summary>
		/// Инициализация настройки
		/// </summary>
		private void Init()
		{
			// The layout must contain a TristateSwitch with id tristate1, which OnBindViewHolder
			// casts to without checking.
			WidgetLayoutResource = Resource.Layout.prefSpinner;
			OnPreferenceClickListener = this;
			// These placeholder labels make indexes 0..2 valid before SetStringValues replaces
			// them.
			values.Add("Left");
			values.Add("Middle");
			values.Add("Right");
			PreferenceChange += TristatePreference_PreferenceChange;
		}

		/// <summary>
		/// Обработчик выполнения смены настройки
		/// </summary>
		private void TristatePreference_PreferenceChange(object sender, PreferenceChangeEventArgs e)
		{
			// The event path and OnPreferenceChange both call SaveValue, so one change can persist
			// the same value twice; the writes are identical.
			SaveValue((int)e.NewValue, false);
		}

		/// <summary>
		/// Доп. значение настройки, необходимо для настройки штрихкодов - длина от - до
		/// Определяет второй параметр (длину от - до) в случае если новая продолжительность необходимо расчитывать
		/// в символах ( активно последнее значение в TriSwitch)
		/// </summary>
		public int AdditionalValue { get; set; }

		#region Настройка внешнего вида 
		public override void OnBindViewHolder(PreferenceViewHolder holder)
		{
			base.OnBindViewHolder(holder);

			// Views get recycled, so old observers are removed before this preference registers
			// itself; otherwise one toggle would notify several preferences.
			triswitch = (TristateSwitch)(holder.ItemView.FindViewById(Resource.Id.tristate1));
			triswitch.RemoveSwitchObservers();
			triswitch.AddSwitchObserver(this);
			triswitch.SetSwitchDesign(TriStateDesign.NOSIDEWAYS);
			// The persisted int is cast straight to TristateState, so the stored value must be a
			// valid state number, and 0 is used when nothing is stored.
			triswitch.State = (TristateState)GetPersistedInt(0);
		}
		#endregion Настройка внешнего вида 

		/// <summary>
		/// Задает отображаемые значения для итоговой сводки
		/// </summary>
		public void SetStringValues(string leftValue, string middleValue, string rightValue)
		{
			values.Clear();
			values.Add(leftValue);
			values.Add(middleValue);
			values.Add(rightValue);
			// Refreshes the summary at once so the new labels show without waiting for a change.
			int value = GetPersistedInt(0);
			SetSummaryValue(value);
		}


		/// <summary>
		/// Пока Summary не показывает файл sharedpreferences 
		/// https://code.google.com/p/android/issues/detail?id=195194&thanks=195194&ts=1462184346
		/// Обходим этот запрет. Рассматриваем это как костыль, жаль...
		/// </summary>
		/// <param name="val"></param>
		protected virtual void SetSummaryValue(int val)
		{
			string summ = string.Empty;
			if (val == 0)
			{
				// Position 0 also shows AdditionalValue as a label index; for example,
				// AdditionalValue 2 with labels A, B, C gives "A ( C )". AdditionalValue must stay
				// within 0..2 or the indexer throws.
				summ = TranslateValue(0) + " ( " + TranslateValue(AdditionalValue) + " )";
			}
			else
			{
				summ = TranslateValue(val);
			}
			Summary = summ;
        }

		/// <summary>
		/// Преобразует значение в наименование
		/// </summary>
		protected string TranslateValue(int value)
		{
			// Throws ArgumentOutOfRangeException for values outside 0..values.Count-1.
			return values[value];
		}

        #region Сохранение выбранного параметра

        /// <summary>
        /// Сохраняет значение настройки в постоянное хранилище
        /// </summary>
        /// <param name="value">выбранное значение настройки</param>
        void SaveValue(int value, bool initial = false)
		{
			// Every caller in this class passes false, so the value is always persisted.
			if (!initial)
			{
				// Save the value. It will be accessible by calling GetPersistedInt(), which we
				// do in Value, below:
				PersistInt(value);
			}

			// Update the summary. We do this even if our initial value is restored, in case
			// we are building a "Settings within settings" hierarchy -- whichever time the user
			// drills down into this preference, we want to show the current value.
			SetSummaryValue(value);
		}

		/// <summary>
		/// Возвращает сохраненное в хранилище значение параметра
		/// </summary>
		public int Value
        {
			get { return GetPersistedInt(0); }
			
		}
        #endregion Сохранение выбранного параметра

        #region Обработчики событий для WIDGET`a
        /// <summary>
        /// Задает родительским классам значение, записанное по умолчанию
        /// </summary>
        /// <param name="restorePersistedValue"></param>
        /// <param name="defaultValue"></param>
        protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue)
		{
			// When nothing is restored, defaultValue must be a boxed int; a null or non-integer
			// default makes the cast throw.
			int value = 0;
			if (restorePersistedValue)
			{
				// Resolve our real value
				value = GetPersistedInt(0);
			}
			else
			{
				// Use the default value that was passed to us
				value = (int)defaultValue;
			}

			// Set our state to that value
			SaveValue(value, false);

			// The int is boxed back to a Java object for the base class.
			base.OnSetInitialValue(restorePersistedValue, value);
		}

		public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
		{
			SaveValue((int)newValue, false);
			return true;
		}

		public bool OnPreferenceClick(Preference preference)
		{
			// triswitch is assigned only in OnBindViewHolder, so a click before the view is bound
			// throws a NullReferenceException.
			triswitch.Toggle();
			return true;
		}

		public void OnCheckStateChange(TristateSwitch switchView, TristateState state)
		{
			// Goes through CallChangeListener so that listeners can veto the change before it is
			// persisted.
			CallChangeListener((int)state);
		}
        #endregion Обработчики событий для WIDGET`a
    }
}
