// Stand-in for the host's (ElreVia Test Manager's) view types; not the real host.
namespace PELTELOR.ElreVia.Core.Views
{
	/// <summary>
	/// The host's main window; the stand-in host has none.
	/// </summary>
	public interface IWinFormWrapper
	{
	}

	public interface IWinFormWrapperProxy
	{
		IWinFormWrapper FrameForm { get; }
	}
}
