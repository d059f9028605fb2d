/*
 * Guard helpers that check an argument and throw the matching ArgumentException,
 * ArgumentNullException or ArgumentOutOfRangeException when the check fails, and return normally
 * otherwise. Each nested class pairs a Throw method, which always throws, with checks that call
 * it. The string and sequence emptiness checks call ArgumentNull.NotNull first, so null gets its
 * own exception type before emptiness is tested. Messages come from the Resources table, and the
 * range checks pass both the offending value and the bound to the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Core.Properties;

namespace Alnotor.Core
{
	/// <summary>
	/// ThrowHelper для сокращения кода вызова исключений.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	public static class ThrowHelper
	{
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		public static class Argument
		{
			public static void Throw(String paramName, String message)
			{
				throw new ArgumentException(message, paramName);
			}

			public static void NotNullOrEmpty(String paramName, String paramValue)
			{
				// Null is reported as ArgumentNullException here, so only a non-null empty string
				// reaches the ArgumentException below.
				ArgumentNull.NotNull(paramName, paramValue);
				if (String.IsNullOrEmpty(paramValue)) {
					Throw(paramName, Resources.ThrowHelper_Argument_NotNullOrEmpty_ExceptionText);
				}
			}

			/// <summary>
			/// Для Enumerable-параметров
			/// </summary>
			public static void NotNullOrEmpty<TSource>(string paramName, IEnumerable<TSource> paramValue)
			{
				ArgumentNull.NotNull(paramName, paramValue);
				// Any() stops after the first element, so an empty sequence fails and any
				// non-empty one passes without being enumerated further.
				if (!paramValue.Any()) {
					Throw(paramName, Resources.ThrowHelper_Argument_NotNullOrEmptyT_ExceptionText);
				}
			}
		}

		/// <summary>
		/// Методы для вызова исключений при недопустимости null-значений.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		public static class ArgumentNull
		{
			public static void Throw(String paramName)
			{
				throw new ArgumentNullException(paramName);
			}

			/// <summary>
			/// Проверка на null, при фейле - исключение
			/// </summary>
			public static T NotNull<T>(String paramName, T paramValue)
			{
				// For a non-nullable value type T this comparison is always false, so the check
				// never throws; a Nullable<T> without a value does compare equal to null. The
				// value is returned so the check can wrap an assignment.
				if (paramValue == null) {
					Throw(paramName);
				}
				return paramValue;
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		public static class ArgumentOutOfRange
		{
			public static void Throw(String paramName, Object paramValue, String message)
			{
				throw new ArgumentOutOfRangeException(paramName, paramValue, message);
			}

			public static void Equal<T>(String paramName, T paramValue, T rightValue)
			{
				if (!EqualityComparer<T>.Default.Equals(paramValue, rightValue)) {
					Throw(paramName, paramValue, String.Format(Resources.ThrowHelper_ArgumentOutOfRange_Equal_ExceptionText, rightValue));
				}
			}

			public static void NotEqual<T>(String paramName, T paramValue, T wrongValue)
			{
				if (EqualityComparer<T>.Default.Equals(paramValue, wrongValue)) {
					Throw(paramName, paramValue, String.Format(Resources.ThrowHelper_ArgumentOutOfRange_NotEqual_ExceptionText, wrongValue));
				}
			}


			public static void Greater<T>(String paramName, T paramValue, T minValue)
			{
				// This is a strict bound: Compare returns 0 for equal values, so Greater(name, 5,
				// 5) throws while GreaterOrEquals(name, 5, 5) below passes.
				if (Comparer<T>.Default.Compare(paramValue, minValue) <= 0) {
					Throw(paramName, paramValue, String.Format(Resources.ThrowHelper_ArgumentOutOfRange_Greater_ExceptionText, minValue));
				}
			}

			public static void GreaterOrEquals<T>(String paramName, T paramValue, T minValue)
			{
				if (Comparer<T>.Default.Compare(paramValue, minValue) < 0) {
					Throw(paramName, paramValue, String.Format(Resources.ThrowHelper_ArgumentOutOfRange_GreaterOrEquals_ExceptionText, minValue));
				}
			}

			public static void Less<T>(String paramName, T paramValue, T maxValue)
			{
				// This is a strict upper bound that mirrors Greater: Less(name, 10, 10) throws,
				// while LessOrEquals(name, 10, 10) passes.
				if (Comparer<T>.Default.Compare(paramValue, maxValue) >= 0) {
					Throw(paramName, paramValue, String.Format(Resources.ThrowHelper_ArgumentOutOfRange_Less_ExceptionText, maxValue));
				}
			}

			public static void LessOrEquals<T>(String paramName, T paramValue, T maxValue)
			{
				if (Comparer<T>.Default.Compare(paramValue, maxValue) > 0) {
					Throw(paramName, paramValue, String.Format(Resources.ThrowHelper_ArgumentOutOfRange_LessOrEquals_ExceptionText, maxValue));
				}
			}
		}
	}
}
