/*
 * Keeps process-wide registries for the remoting layer: one of channels, and one mapping request
 * URLs to service types. RegisterService is the only way entries enter the service table. The
 * ServiceCollection given to callers answers lookups but rejects every IDictionary mutation with
 * NotSupportedException. Channel.GetServerObject reads this table through the string indexer to
 * decide which type to instantiate for an incoming URL. Both tables are static and shared by all
 * channels and their threads, and the class cannot be instantiated.
 */
using System;
using System.Net.Sockets;
using System.Collections;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Provides static methods that you use to communicate with remote objects.
	/// </summary>
	public sealed class RemotingServices
	{

		private RemotingServices()
		{
		}

		private static ChannelCollection registeredChannels = new ChannelCollection();
		private static ServiceCollection registeredServices = new ServiceCollection();

		/// <summary>
		/// Returns a collection of the channels that are registered with the channel services.
		/// </summary>
		public static ChannelCollection RegisteredChannels
		{
			get { return registeredChannels; }
		}

		/// <summary>
		/// Registers specified service, designated for particular request url, on webserver.
		/// </summary>
		/// <param name="url">Service request url.</param>
		/// <param name="serviceType">The type of service (should implement  a 'Connect' method)</param>
		public static void RegisterService(string url, Type serviceType)
		{
			if (url == null) throw new ArgumentNullException("url");
			if (serviceType == null) throw new ArgumentNullException("serviceType");
			// Hashtable.Add throws ArgumentException if the URL is already registered, so each URL
			// maps to exactly one type. Keys compare by exact, case-sensitive string equality, so
			// "/svc" and "/Svc" are distinct entries.
			registeredServices.services.Add(url, serviceType);
		}

		/// <summary>
		/// Returns a collection of the services that are registered with the remoting services.
		/// </summary>
		public static ServiceCollection RegisteredServices
		{
			get { return registeredServices; }
		}

		/// <summary>
		/// Collection of registered channels.
		/// </summary>
		public class ChannelCollection : ICollection
		{
			/// <summary>
			/// Internal, so only this assembly can change it; outside callers get enumeration,
			/// count and copy only.
			/// </summary>
			internal ArrayList channels = new ArrayList();

			internal ChannelCollection()
			{
			}

			public bool IsSynchronized
			{
				get { return false; }
			}

			public int Count
			{
				get { return channels.Count; }
			}

			public void CopyTo(Array array, int index)
			{
				channels.CopyTo(array, index);
			}

			public object SyncRoot
			{
				get { return channels.SyncRoot; }
			}

			public IEnumerator GetEnumerator()
			{
				return channels.GetEnumerator();
			}
		}


		/// <summary>
		/// Collection of registered api services.
		/// </summary>
		public class ServiceCollection : IDictionary, ICollection
		{
			internal Hashtable services = new Hashtable();

			internal ServiceCollection()
			{
			}

			public bool Contains(string url)
			{
				return services.Contains(url);
			}

			public Type this[string url]
			{
				get
				{
					// Returns null for an unknown URL, since Hashtable yields null for missing
					// keys; callers must check, as Channel.GetServerObject does.
					return services[url] as Type;
				}
			}

			#region IDictionary Members

			public bool IsReadOnly
			{
				// Reported as read-only because the IDictionary setter and Add, Remove and Clear
				// all throw. IsFixedSize stays false because RegisterService can still grow the
				// table.
				get { return true; }
			}

			public IDictionaryEnumerator GetEnumerator()
			{
				return services.GetEnumerator();
			}

			object IDictionary.this[object key]
			{
				get
				{
					return services[key];
				}
				set
				{
					throw new NotSupportedException();
				}
			}

			void IDictionary.Remove(object key)
			{
				throw new NotSupportedException();
			}

			bool IDictionary.Contains(object key)
			{
				return services.Contains(key);
			}

			void IDictionary.Clear()
			{
				throw new NotSupportedException();
			}

			public ICollection Values
			{
				get { return services.Values; }
			}

			void IDictionary.Add(object key, object value)
			{
				throw new NotSupportedException();
			}

			public ICollection Keys
			{
				get { return services.Keys; }
			}

			public bool IsFixedSize
			{
				get { return false; }
			}

			#endregion

			#region ICollection Members

			public bool IsSynchronized
			{
				get { return false; }
			}

			public int Count
			{
				get { return services.Count; }
			}

			public void CopyTo(Array array, int index)
			{
				services.CopyTo(array, index);
			}

			public object SyncRoot
			{
				get { return services.SyncRoot; }
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return services.GetEnumerator();
			}

			#endregion
		}

	}
}
