/*
 * Wraps one RfidReader and queues each non-empty tag batch as a package. Listeners are told the
 * package id and reader id, and can then claim the package with GetPackage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.ManagedCOMDriver1C
{
	public class ReaderWithQueue : IDisposable
	{
		/// <summary>
		/// Shared by all instances, so successive wrappers get the ids RfidReader#0, RfidReader#1,
		/// and so on.
		/// </summary>
		private static int lastReaderId;
		public ReaderWithQueue(RfidReader reader)
		{
			Reader = reader;
			Reader.TagRead += Reader_TagRead;
			Id = "RfidReader#" + lastReaderId++;
		}

        private List<TagsPackage> _packages = new List<TagsPackage>();
		/// <summary>
		/// Empty or null tag batches are dropped without notice. The event is raised while the lock
		/// is held, so a handler that calls GetPackage on the same thread re-enters the lock and
		/// succeeds.
		/// </summary>
		void Reader_TagRead(object sender, RfidReadEventArgs e)
		{
			lock (_packages)
			{
				if (e.Tags != null && e.Tags.Any())
				{
					var package = new TagsPackage(e.Tags);
					_packages.Add(package);

					OnNewRfidPackageAppeared(package.PackageId, Id);
				}
			}
		}

        public string Id { get; private set; }
        public RfidReader Reader { get; private set; }

        public class PackageEventArgs : EventArgs
        {
			internal PackageEventArgs(string packageId, string readerId)
            {
                this.PackageId = packageId;
                this.ReaderId = readerId;
            }

	        public string PackageId { get; private set; }
	        public string ReaderId { get; private set; }
        }

		/// <summary>
		/// Removing the package means each id can be claimed once. A second call, or an unknown id,
		/// returns null.
		/// </summary>
		public TagsPackage GetPackage(string packageId)
		{
			lock (_packages)
			{
				var item = _packages.FirstOrDefault(x => x.PackageId == packageId);
				if (item == null)
					return null;

				_packages.Remove(item);
				return item;
			}
		}

		public event EventHandler<PackageEventArgs> NewRfidPackageAppeared;
		protected void OnNewRfidPackageAppeared(string packageId, string readerId)
		{
			if (NewRfidPackageAppeared != null)
            {
                PackageEventArgs args = new PackageEventArgs(packageId, readerId);
                NewRfidPackageAppeared(this, args);
            }
		}


		/// <summary>
		/// Queued packages are discarded first. The handler is then detached so no new package
		/// arrives, and only after that is the reader stopped, removed and disposed.
		/// </summary>
		public void Dispose()
		{
			_packages.Clear();
			Reader.TagRead -= Reader_TagRead;
			Reader.LookupTagsEnd();
			RfidReader.RemoveReader(Reader);
			Reader.Dispose();
		}
	}
}
