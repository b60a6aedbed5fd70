// Stand-in for the host's (ElreVia Test Manager's) component attributes; not the real host.
using System;

namespace PELTELOR.ElreVia.Core.Components
{
	/// <summary>
	/// Names a class by GUID, so the host can find and create it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class TypeGuidAttribute : Attribute
	{
		public TypeGuidAttribute(string stGuid)
		{
			Guid = new Guid(stGuid);
		}

		public Guid Guid { get; }
	}

	/// <summary>
	/// Names a plug-in assembly by GUID.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
	public sealed class PlugInGuidAttribute : Attribute
	{
		public PlugInGuidAttribute(string stGuid)
		{
			Guid = new Guid(stGuid);
		}

		public Guid Guid { get; }
	}
}
