// Stand-in for the host's licence component interface; not the real host. No class here implements it.
namespace PELTELOR.ElreVia.TestManagerAP.APTestDriverActivator
{
	public interface IAPTestDriverActivator
	{
		/// <summary>
		/// Signs the given bytes with the activator's private key.
		/// </summary>
		byte[] GetSignature(byte[] data);
	}
}
