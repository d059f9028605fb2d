using System;

namespace Alnotor.Eaf.Model
{
	/// <summary>
	/// A base class for domain property constraints.
	/// </summary>
	public abstract class DomainPropertyConstraint
	{
		private static DomainPropertyConstraintCollection registeredConstraints;

		static DomainPropertyConstraint()
		{
			registeredConstraints = new DomainPropertyConstraintCollection();
			// Only aliases registered here are recognised by Parse.
			registeredConstraints.Add(new TrimmedStringConstraint());
		}

		/// <summary>
		/// A collection of known constraints.
		/// </summary>
		public static DomainPropertyConstraintCollection RegisteredConstraints
		{
			get
			{
				return registeredConstraints;
			}
		}

		/// <summary>
		/// A short name of the constraints which can be used to convient initialization.
		/// </summary>
		public abstract string Alias
		{
			get;
		}

		/// <summary>
		/// Validates the property value.
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <param name="result">Where to store the results.</param>
		public abstract void Validate(DomainObject obj, DomainPropertyInfo property, object value, ValidationResult result);

		/// <summary>
		/// Gets the type of the property to which this descriptor should be applied.
		/// Can be object to allow any types.
		/// </summary>
		public virtual Type PropertyType
		{
			get { return typeof(object); }
		}

		/// <summary>
		/// Applies some additional formatting to the value. 
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <returns>Formatted value</returns>
		public virtual object Format(DomainObject obj, DomainPropertyInfo property, object value)
		{
			return value;
		}

		/// <summary>
		/// Gets the alias if present.
		/// </summary>
		/// <returns>The alias.</returns>
		public override string ToString()
		{
			return Alias;
		}

		/// <summary>
		/// Parses the string of aliases selecting constraints.
		/// </summary>
		/// <param name="str">A piped (e.g. "Trimmed|NotEmpty|Mail") set of aliases.</param>
		/// <returns>Collection of known constraints preset to the strings.</returns>
		public static DomainPropertyConstraintCollection Parse(string str)
		{
			DomainPropertyConstraintCollection list = new DomainPropertyConstraintCollection();
			if (str == null) return list;
			// For "Trimmed|Unknown" the result holds only the Trimmed constraint; unknown names
			// are skipped without error.
			string[] names = str.Split('|');
			foreach (string name in names)
			{
				// Names are trimmed, so " Trimmed " also matches.
				DomainPropertyConstraint constraint = registeredConstraints[name.Trim()];
				if (constraint != null)
					list.Add(constraint);
			}
			return list;
		}
	}

	/// <summary>
	/// A property constraint class format for a specific class.
	/// </summary>
	/// <typeparam name="T">Property type of the constraint.</typeparam>
	public abstract class DomainPropertyConstraint<T> : DomainPropertyConstraint
	{
		/// <summary>
		/// Validates the property value.
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <param name="result">Where to store the results.</param>
		public abstract void Validate(DomainObject obj, DomainPropertyInfo property, T value, ValidationResult result);

		/// <summary>
		/// Gets the type of the property to which this descriptor should be applied.
		/// </summary>
		public override Type PropertyType
		{
			get { return typeof(T); }
		}

		/// <summary>
		/// Validates the property value.
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <param name="result">Where to store the results.</param>
		public override void Validate(DomainObject obj, DomainPropertyInfo property, object value, ValidationResult result)
		{
			// Throws InvalidCastException when the value is not a T; a null value only casts when
			// T accepts null.
			Validate(obj, property, (T)value, result);
		}

		/// <summary>
		/// Applies some additional formatting to the value. 
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <returns>Formatted value</returns>
		public override object Format(DomainObject obj, DomainPropertyInfo property, object value)
		{
			return Format(obj, property, (T)value);
		}

		/// <summary>
		/// Applies some additional formatting to the value. 
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <returns>Formatted value</returns>
		public virtual object Format(DomainObject obj, DomainPropertyInfo property, T value)
		{
			return value;
		}
	}

	/// <summary>
	/// Trims the string value when accessed for read or when validated.
	/// </summary>
	public class TrimmedStringConstraint : DomainPropertyConstraint<string>
	{
		/// <summary>
		/// Validates the property value.
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <param name="result">Where to store the results.</param>
		public override void Validate(DomainObject obj, DomainPropertyInfo property, string value, ValidationResult result)
		{
			//Nothing to do. Reading the value will trim it.
		}

		public override string Alias
		{
			get { return "Trimmed"; }
		}

		/// <summary>
		/// Applies some additional formatting to the value. 
		/// </summary>
		/// <param name="obj">An entity or its entry which owns the property.</param>
		/// <param name="property">A property metadata object.</param>
		/// <param name="value">Current value of the property.</param>
		/// <returns>Formatted value</returns>
		public override object Format(DomainObject obj, DomainPropertyInfo property, string value)
		{
			// Null passes through unchanged; "  ab " becomes "ab".
			if (value == null)
				return value;
			else
				return value.Trim();
		}

		public TrimmedStringConstraint()
		{
		}
	}
}
