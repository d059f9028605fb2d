/*
 * Static registry shared by all channels: RegisterService maps a request URL to a service type,
 * and Channel.GetServerObject looks the URL up through RegisteredServices to create the service
 * object. ServiceCollection presents the map as a dictionary that can be read and enumerated but
 * not changed. Every IDictionary mutator throws NotSupportedException, so RegisterService is the
 * only way to add an entry. ChannelCollection wraps a list of channels the same way, and neither
 * collection is synchronized.
 */
using System;
using System.Collections;
using System.Web.Services;

namespace Alnotor.DataCollection.Remoting
{
	public sealed class RemotingServices
	{
		public class ChannelCollection : System.Collections.ICollection
		{
			internal ArrayList channels = new ArrayList();

			internal ChannelCollection()
			{
			}

			#region ICollection Members

			public bool IsSynchronized
			{
				get { return false; }
			}

			public int Count
			{
				get { return channels.Count; }
			}

			public void CopyTo(System.Array array, int index)
			{
				channels.CopyTo(array, index);
			}

			public object SyncRoot
			{
				get { return channels.SyncRoot; }
			}

			#endregion
			#region IEnumerable Members

			public System.Collections.IEnumerator GetEnumerator()
			{
				return channels.GetEnumerator();
			}

			#endregion
		}

		public class ServiceCollection : System.Collections.IDictionary
		{
			internal Hashtable services = new Hashtable();

			internal ServiceCollection()
			{
			}

			#region Methods

			public bool Contains( string url )
			{
				return services.Contains(url);
			}
			#endregion
			#region Indexer

			/// <summary>
			/// Returns null for an unregistered URL, which GetServerObject turns into a
			/// WebException. The key must match the request-line path exactly, for example
			/// /testservice/DataCollection.asmx.
			/// </summary>
			public Type this[ string url ]
			{
				get { return (services[url] as Type); }
			}
			#endregion
			#region IDictionary Members

			/// <summary>
			/// Reports read-only because outside code cannot add or remove entries, even though the
			/// registry grows through RegisterService.
			/// </summary>
			public bool IsReadOnly
			{
				get	{ return true; }
			}

			public System.Collections.IDictionaryEnumerator GetEnumerator()
			{
				return services.GetEnumerator();
			}

			object System.Collections.IDictionary.this[object key]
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

			void System.Collections.IDictionary.Remove(object key)
			{
				throw new NotSupportedException();
			}

			bool System.Collections.IDictionary.Contains(object key)
			{
				return services.Contains(key);
			}

			void System.Collections.IDictionary.Clear()
			{
				throw new NotSupportedException();
			}

			public System.Collections.ICollection Values
			{
				get { return services.Values; }
			}

			void System.Collections.IDictionary.Add(object key, object value)
			{
				throw new NotSupportedException();
			}

			public System.Collections.ICollection Keys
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

			public void CopyTo(System.Array array, int index)
			{
				services.CopyTo(array, index);
			}

			public object SyncRoot
			{
				get { return services.SyncRoot; }
			}


			#endregion
			#region IEnumerable Members

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return services.GetEnumerator();
			}

			#endregion
		}

		#region  Members

		private static ChannelCollection registeredChannels = new ChannelCollection();
		private static ServiceCollection registeredServices = new ServiceCollection();

		/// <summary>
		/// The constructor is private so the class is used only through its static members.
		/// </summary>
		private RemotingServices()
		{
		}

		public static ChannelCollection RegisteredChannels
		{
			get { return registeredChannels; }
		}

		public static void RegisterService(string url, Type serviceType)
		{
			if (url == null)
				throw new ArgumentNullException("url");
			if (serviceType == null)
				throw new ArgumentNullException("serviceType");
            // Hashtable.Add throws ArgumentException when the URL is already registered, so each
            // URL maps to one type.
            registeredServices.services.Add(url, serviceType);
		}

		public static ServiceCollection RegisteredServices
		{
			get { return registeredServices; }
		}

		#endregion
	}

}
