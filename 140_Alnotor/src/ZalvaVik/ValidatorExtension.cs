/*
 * Validates an object and every object reachable through its reference-type properties with the
 * data annotation validator. Errors from all levels are collected into one list. The result is
 * true only when every visited object passes. A set of the objects on the current path, compared
 * by reference, stops cycles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace ZalvaVik
{
	internal static class ValidatorExtension
	{
		public static bool TryValidateObjectRecursive(this object obj, List<ValidationResult> results)
		{
			return TryValidateObjectRecursive(obj, results, new HashSet<object>(new ReferenceComparer()));
		}

		private static bool TryValidateObjectRecursive(object obj, List<ValidationResult> results, HashSet<object> ancestors)
		{
			bool incorrect = true;
			if (obj == null)
				throw new ArgumentNullException(nameof(obj));
			// An object already on the current path is treated as valid, which ends a cycle such
			// as a parent and child that point to each other.
			if (!ancestors.Add(obj))
				return true;

			var context = new ValidationContext(obj, serviceProvider: null, items: null);
			if (!Validator.TryValidateObject(obj, context, results, validateAllProperties: true))
				incorrect = false;

			foreach (var property in obj.GetType().GetProperties())
			{
				// Strings, value types and indexers are not descended into.
				if (property.PropertyType == typeof(string) || property.PropertyType.IsValueType || property.GetIndexParameters().Length > 0)
					continue;

				// Only collections of reference-type elements match here, so each element is
				// validated in turn.
				if (property.GetValue(obj) is IEnumerable<object> enumerable)
				{
					foreach (var item in enumerable)
					{
						if (!TryValidateObjectRecursive(item, results, ancestors))
							incorrect = false;
					}
				}
				else
				{
					var childObj = property.GetValue(obj);
					if (childObj != null && !TryValidateObjectRecursive(childObj, results, ancestors))
						incorrect = false;
				}
			}

			// Removal after the visit means an object shared by two branches is validated on each
			// path, not skipped.
			ancestors.Remove(obj);
			return incorrect;
		}

		/// <summary>
		/// Identity comparison keeps cycle tracking correct for types that override Equals or
		/// GetHashCode.
		/// </summary>
		private sealed class ReferenceComparer : IEqualityComparer<object>
		{
			public new bool Equals(object x, object y)
			{
				return ReferenceEquals(x, y);
			}

			public int GetHashCode(object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}
	}
}
