using System;
using System.Collections.Generic;
using System.Reflection;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Caches the members that property paths resolve to on one type.
	/// </summary>
	public class ReflectionLookup
	{
		private readonly Type type;
		private readonly Dictionary<string, MemberInfo> pathMembers = new Dictionary<string, MemberInfo>();

		public ReflectionLookup(Type type)
		{
			this.type = type;
		}

		public MemberInfo GetPathMember(string path)
		{
			MemberInfo member;
			if (!pathMembers.TryGetValue(path, out member))
			{
				member = type.GetPathMember(path);
				pathMembers.Add(path, member);
			}
			return member;
		}

		public void Clear()
		{
			pathMembers.Clear();
		}
	}

	public class ReflectionLookup<T> : ReflectionLookup
	{
		public ReflectionLookup()
			: base(typeof(T))
		{
		}
	}
}
