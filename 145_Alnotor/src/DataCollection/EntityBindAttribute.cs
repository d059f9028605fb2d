using System;
using System.Reflection;

namespace Alnotor.DataCollection {

	/// <summary>
	/// Support entity naming for common IL used in device and desktop application.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method)]
	public class EntityBindAttribute : Attribute {

		private string entityName;
		private Version version;

		/// <summary>
		/// Initializes a new instance of the <c>EntityBindAttribute</c> class.
		/// </summary>
		/// <param name="entityName">The <c>entity</c> Name.</param>
		public EntityBindAttribute(string entityName) : this(entityName, (Version)null) { }

		/// <summary>
		/// Initializes a new instance of the <c>EntityBindAttribute</c> class.
		/// </summary>
		/// <param name="entityName">The <c>entity</c> Name.</param>
		/// <param name="version">Entity <c>version</c>.</param>
		public EntityBindAttribute(string entityName, string version) : this(entityName, new Version(version)) { }

		/// <summary>
		/// Initializes a new instance of the <c>EntityBindAttribute</c> class.
		/// </summary>
		/// <param name="entityName">The <c>entity</c> Name.</param>
		/// <param name="version">Entity <c>version</c>.</param>
		public EntityBindAttribute(string entityName, Version version) {
			// A name is required; the version may be null.
			if (entityName == null || entityName.Length == 0) {
				throw new ArgumentException("Value cannot be empty or null.", "entityName");
			}
			this.entityName = entityName;
			this.version = version;
		}

		/// <summary>
		/// Entity Name.
		/// </summary>
		public string EntityName {
			get { return this.entityName; }
		}

		/// <summary>
		/// Entity Version.
		/// </summary>
		public Version Version {
			get { return this.version; }
		}

		/// <summary>
		/// Retrive <c>EntityBindAttribute</c> from type definition.
		/// </summary>
		/// <param name="type">Entity type.</param>
		/// <returns>Instance of the <c>EntityBindAttribute</c>.</returns>
		public static EntityBindAttribute GetAttribute(Type type) {
			// Inherited attributes are included; the result is null when the type carries none.
			return Attribute.GetCustomAttribute(type, typeof(EntityBindAttribute), true) as EntityBindAttribute;
		}
	}
}
