/*
 * Entity Framework model for a change log: a ChangeTransaction holds many ChangeItems, each naming
 * one entity by type name and id together with its EntityState, and each ChangeItem holds
 * ChangeItemProperty rows with before and after values as strings. LogTrackerContext exposes the
 * three sets over a DbConnection supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Data.Entity;

namespace MelleVia.KIZ.DB.LogTracker
{
	public class ChangeItem
	{
		[Key]
		public int Id { get; set; }

		[MaxLength(200)]
		public string EntityType { get; set; }

		/// <summary>
		/// Indexed so an entity's history can be found by id; a match also needs EntityType, since
		/// the same id can occur for different types.
		/// </summary>
		[Index]
		public int EntityId { get; set; }

		[Required]
		public ChangeTransaction Parent { get; set; }

		public EntityState EntityState { get; set; }

		public virtual ICollection<ChangeItemProperty> ChangeItemProperties { get; set; }
	}

	public class ChangeItemProperty
	{
		[Key]
		public int Id { get; set; }

		[Required]
		public ChangeItem Parent { get; set; }

		[MaxLength(100)]
		public string PropertyName { get; set; }

		[MaxLength()]
		public string BeforeChange { get; set; }

		[MaxLength()]
		public string AfterChange { get; set; }

		public bool IsSimpleType { get; set; }

		public bool InAdminMode { get; set; }
	}

	public class ChangeTransaction
	{
		[Key]
		public int Id { get; set; }

		public DateTime Timestamp { get; set; } = DateTime.Now;

		[MaxLength()]
		public string StackTrace { get; set; }

		public virtual ICollection<ChangeItem> ChangeItems { get; set; } = new List<ChangeItem>();
	}

	public class LogTrackerContext : DbContext
	{
		public LogTrackerContext(DbConnection connection, bool contextOwnsConnection) : base(connection, contextOwnsConnection)
		{
			// Whenever the model no longer matches the database, this initializer drops and
			// recreates it, losing every logged transaction.
			Database.SetInitializer(new DropCreateDatabaseIfModelChanges<LogTrackerContext>());
		}

		public DbSet<ChangeTransaction> ChangeTransactions { get; set; }
		public DbSet<ChangeItem> ChangeItems { get; set; }
		public DbSet<ChangeItemProperty> ChangeItemProperties { get; set; }
	}
}
